// Stand-in for Unity's audio (AudioSource, AudioClip, UnityEngine.Audio.AudioMixer): nothing is
// heard; a source says what it plays on the player log and counts as playing for its clip's length
// of game time; a mixer keeps the values set on it. Written from what src/ calls.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A sound of a given length; the start makes its placeholder clips with Create.</summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }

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

        public void Stop() { endTime = float.NegativeInfinity; }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Keeps each exposed value set on it (volumes in dB).</summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            Debug.Log("audio: mixer " + name + " = " + value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return values.TryGetValue(name, out value);
        }
    }
}
