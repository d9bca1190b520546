// Stand-in for the Unity engine's audio types: plain holders of what the scripts set and read; nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object { }

    // A source plays from Play until Stop or Pause (clips have no length here).
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f, spatialBlend;
        // Kept within 0..1, as Unity does.
        public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }
        float level = 1f;
        public bool loop;
        [System.NonSerialized] bool playing;

        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
        public static float volume = 1f;
        internal static void Reset() { pause = false; volume = 1f; }
    }
}
