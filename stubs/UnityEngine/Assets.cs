// Stand-in for UnityEngine's assets: Sprite, Texture, Texture2D, Material, Shader, ScriptableObject (engine stand-in; not Unity's code).
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        internal byte[] m_Data;

        Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // Keeps the bytes; the size is read from a PNG header when there is one.
        public bool LoadImage(byte[] data)
        {
            m_Data = data;
            if (data != null && data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            }
            // Any non-empty array counts as loaded here, even bytes that are no image, unlike
            // Unity, whose LoadImage returns false when it cannot decode the data.
            return data != null && data.Length > 0;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
        }
    }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset { get; set; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            // No Awake or OnEnable is sent to the new object here, unlike Unity, which calls both
            // when it creates a ScriptableObject.
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }
    }
}
