/*
 * Stand-in for the Unity engine's audio: no sound. AudioSource keeps its clip, volume and playing
 * state; a played clip ends after its length in game time.
 */
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
        public int samples { get; set; }
        public int frequency { get; set; } = 44100;
    }

    public class AudioSource : Behaviour
    {
        private float _startedAt = -1f;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public float time { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public int priority { get; set; } = 128;
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        public AudioClip lastPlayedOneShot { get; private set; }

        public bool isPlaying
        {
            get
            {
                if (_startedAt < 0f)
                {
                    return false;
                }
                return loop || clip == null || Time.time - _startedAt < clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch));
            }
        }

        public void Play()
        {
            _startedAt = Time.time;
        }

        public void Play(ulong delay)
        {
            Play();
        }

        public void PlayDelayed(float delay)
        {
            Play();
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastPlayedOneShot = clip;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            lastPlayedOneShot = clip;
        }

        public void Stop()
        {
            _startedAt = -1f;
        }

        public void Pause()
        {
            _startedAt = -1f;
        }

        public void UnPause()
        {
            Play();
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly System.Collections.Generic.Dictionary<string, float> _values = new System.Collections.Generic.Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            _values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return _values.TryGetValue(name, out value);
        }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; set; }
    }
}
