// Stand-in for Unity's audio (AudioSource, AudioClip, UnityEngine.Audio.AudioMixer): nothing is
// heard; a source says what it plays on the player log and counts as playing for its clip's length
// of game time; a mixer says on the player log what is set on it. Written from what src/ calls.
namespace UnityEngine
{
    /// <summary>A sound of a given length; the start makes its placeholder clips with Create.</summary>
    public class AudioClip : Object
    {
        internal float length { get; private set; }

        AudioClip() { }

        public static AudioClip Create(string name, float length)
        {
            var clip = new AudioClip { length = length };
            clip.name = name;
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float endTime = float.NegativeInfinity;

        /// <summary>True from Play until the clip's length of game time (Time.time) has passed.</summary>
        public bool isPlaying { get { return clip != null && Time.time < endTime; } }

        public void Play()
        {
            Debug.Log("audio: play " + (clip != null ? clip.name : "(no clip)"));
            endTime = clip != null ? Time.time + clip.length : float.NegativeInfinity;
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Prints each exposed value set on it (volumes in dB).</summary>
    public class AudioMixer : Object
    {
        public bool SetFloat(string name, float value)
        {
            Debug.Log("audio: mixer " + name + " = " + value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return true;
        }
    }
}
