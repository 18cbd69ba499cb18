using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Quanenex;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The scenes the code loads, registered in build order (Splash is index 0), each built the way
    /// its scene file would hold it.
    /// </summary>
    public static partial class Scenes
    {
        public const string Challenge = "ChallangeBattle";

        /// <summary>The scripts the scene being built holds, one per type.</summary>
        private static readonly System.Collections.Generic.Dictionary<Type, MonoBehaviour> s_Made = new System.Collections.Generic.Dictionary<Type, MonoBehaviour>();

        public static void Register()
        {
            SceneManager.AddScene("Splash", Splash);
            SceneManager.AddScene("Tutorial", Tutorial);
            SceneManager.AddScene("UI", UI);
            SceneManager.AddScene("Battle", Battle);
            SceneManager.AddScene(Challenge, ChallengeBattle);
        }

        /// <summary>Loads Splash and runs its first frame.</summary>
        public static void Start()
        {
            SceneManager.LoadScene("Splash");
            Engine.Step();
        }

        private static void Splash()
        {
            Camera();
            Build.Data(Build.Add<SplashManager>());
        }

        private static Camera Camera()
        {
            Camera camera = Build.Add<Camera>(null, "Main Camera");
            camera.tag = "MainCamera";
            return camera;
        }

        /// <summary>
        /// Every script that a manager or a screen names by type, made as its own object under it
        /// unless the scene has one already (then the same object is handed on); screens get a hidden
        /// Background (see Build.Panel). What is made is filled the same way in turn. Battle units and
        /// spells are prefabs, never scene objects.
        /// </summary>
        private static void Members(MonoBehaviour owner, bool panels)
        {
            foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!typeof(MonoBehaviour).IsAssignableFrom(field.FieldType) || field.FieldType.Assembly != typeof(BaseClass).Assembly || field.GetValue(owner) as UnityEngine.Object != null
                    || typeof(BasicBehaviour).IsAssignableFrom(field.FieldType) || typeof(SpellBehavior).IsAssignableFrom(field.FieldType)
                    || field.FieldType.IsAbstract || field.IsDefined(typeof(HideInInspector), true))
                {
                    continue;
                }
                if (!s_Made.TryGetValue(field.FieldType, out MonoBehaviour made))
                {
                    made = panels ? Build.Panel(field.FieldType, owner.transform, field.Name) : (MonoBehaviour)Build.Object(field.Name, owner.transform).AddComponent(field.FieldType);
                    s_Made[field.FieldType] = made;
                    Build.Data(made);
                    Members(made, panels);
                }
                field.SetValue(owner, made);
            }
        }
    }
}
