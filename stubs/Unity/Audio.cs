/*
 * Stand-in for the Unity engine's audio: no sound. AudioSource keeps its clip, volume and playing
 * state; a played clip ends after its length in game time.
 */
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        private float _startedAt = -1f;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        public bool isPlaying
        {
            get
            {
                if (_startedAt < 0f || clip == null)
                {
                    return false;
                }
                return loop || Time.time - _startedAt < clip.length;
            }
        }

        public void Play()
        {
            _startedAt = Time.time;
        }

        public void PlayDelayed(float delay)
        {
            Play();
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
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }
}
