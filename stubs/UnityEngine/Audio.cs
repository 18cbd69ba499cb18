// Stand-in for UnityEngine's AudioSource, AudioClip and UnityEngine.Audio's AudioMixer: silent placeholders that keep their state
// (engine stand-in; not Unity's code).
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        bool m_Playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool isPlaying => m_Playing && isActiveAndEnabled;

        public void Play() { m_Playing = clip != null; }
        public void Stop() { m_Playing = false; }
        public void PlayOneShot(AudioClip clip) { }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly System.Collections.Generic.Dictionary<string, float> m_Values = new System.Collections.Generic.Dictionary<string, float>();

        /// <summary>
        /// Always true in this stub, unlike Unity, which returns false when the name is not an
        /// exposed mixer parameter.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            m_Values[name] = value;
            return true;
        }
    }
}
