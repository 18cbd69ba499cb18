// Stand-in for UnityEngine.SceneManagement: scenes are registered builders; loading rebuilds (engine stand-in; not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Load calls only record a pending build index. LoadPending, run at frame start, destroys
    /// every scene root, marks the new scene active and runs its registered builder; it holds back
    /// while an async request has allowSceneActivation false.
    /// </summary>
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1,
    }

    public struct Scene
    {
        internal string m_Name;
        internal int m_Index;

        public string name => m_Name;
        public int buildIndex => m_Name == null ? -1 : m_Index;
    }

    public static class SceneManager
    {
        static readonly List<KeyValuePair<string, Action>> s_Scenes = new List<KeyValuePair<string, Action>>();
        static Scene s_Active;
        static int s_Pending = -1;
        static AsyncOperation s_PendingOp;

        // Stand-in: registers a scene; its build index is the order of registration. A name registered again
        // keeps its index and takes the new builder.
        public static void AddScene(string name, Action build)
        {
            int index = IndexOf(name);
            if (index >= 0)
            {
                s_Scenes[index] = new KeyValuePair<string, Action>(name, build);
            }
            else
            {
                s_Scenes.Add(new KeyValuePair<string, Action>(name, build));
            }
        }

        public static Scene GetActiveScene()
        {
            return s_Active;
        }

        public static void LoadScene(string sceneName)
        {
            Request(IndexOf(sceneName), sceneName, null);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Request(sceneBuildIndex, "#" + sceneBuildIndex, null);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        /// <summary>
        /// The mode is ignored, so an Additive load also destroys the current scene roots, unlike
        /// Unity, which keeps them.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            Request(IndexOf(sceneName), sceneName, op);
            return op;
        }

        static int IndexOf(string name)
        {
            return s_Scenes.FindIndex(s => s.Key == name);
        }

        static void Request(int index, string label, AsyncOperation op)
        {
            if (index < 0 || index >= s_Scenes.Count)
            {
                Debug.LogError("Scene '" + label + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            s_Pending = index;
            s_PendingOp = op;
            if (op != null)
            {
                op.m_Progress = 0.9f;
            }
        }

        // Called by Engine.Step at the start of a frame.
        internal static void LoadPending()
        {
            if (s_Pending < 0 || s_PendingOp != null && !s_PendingOp.allowSceneActivation)
            {
                return;
            }
            int index = s_Pending;
            AsyncOperation op = s_PendingOp;
            s_Pending = -1;
            s_PendingOp = null;
            foreach (GameObject root in Engine.SceneRoots())
            {
                Engine.DestroyNow(root);
            }
            s_Active = new Scene { m_Name = s_Scenes[index].Key, m_Index = index };
            Engine.Build(s_Scenes[index].Value);
            if (op != null)
            {
                op.m_IsDone = true;
            }
        }

        internal static void Clear()
        {
            s_Active = default(Scene);
            s_Pending = -1;
            s_PendingOp = null;
        }
    }
}
