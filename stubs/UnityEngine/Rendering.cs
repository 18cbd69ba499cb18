// Stand-in for UnityEngine's Camera, Canvas, CanvasGroup, Renderer, SpriteRenderer and ParticleSystem (engine stand-in; not Unity's code).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        // The enabled camera tagged MainCamera, else the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Object o in Engine.FindObjects(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (!c.enabled)
                    {
                        continue;
                    }
                    if (c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                    first = first ?? c;
                }
                return first;
            }
        }

        // Screen and world points are the same on x and y: a tap at (x, y) lands at world (x, y).
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position;
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        public static void ForceUpdateCanvases()
        {
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class ParticleSystem : Component
    {
        // A view on the system, as Unity's module structs are.
        public struct EmissionModule
        {
            internal ParticleSystem m_System;

            public bool enabled
            {
                get { return m_System.m_Emitting; }
                set { m_System.m_Emitting = value; }
            }
        }

        bool m_Playing;
        internal bool m_Emitting = true;

        public bool isPlaying => m_Playing;
        public EmissionModule emission => new EmissionModule { m_System = this };

        public void Play() { m_Playing = true; }
        public void Play(bool withChildren) { m_Playing = true; }
        public void Stop() { m_Playing = false; }
        public bool IsAlive(bool withChildren) { return m_Playing; }
    }
}
