// Stand-in for the Unity engine: audio without sound (AudioSource keeps its state and its time advances with the frames; a placeholder clip lasts 1 s).
using System;
using System.Linq;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal float seconds = 1f;

        public float length { get { return seconds; } }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public sealed class AudioSource : Behaviour
    {
        [NonSerialized] bool playing;

        public float volume { get; set; } = 1f;
        public float time { get; set; }
        public AudioClip clip { get; set; }
        public bool isPlaying { get { return playing; } }
        public bool loop { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public bool playOnAwake { get; set; } = true;

        public void Play()
        {
            playing = clip != null;
        }

        public void Stop()
        {
            playing = false;
            time = 0f;
        }

        public void Pause()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }

        /// <summary>Moves the playing sources on; a clip that ends loops or stops.</summary>
        internal static void AdvanceAll(float seconds)
        {
            foreach (AudioSource a in Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<AudioSource>()))
            {
                if (!a.playing || !a.enabled)
                {
                    continue;
                }
                a.time += seconds;
                if (a.clip == null)
                {
                    a.Stop();
                }
                else if (a.time >= a.clip.length)
                {
                    if (a.loop)
                    {
                        a.time %= a.clip.length;
                    }
                    else
                    {
                        a.Stop();
                    }
                }
            }
        }
    }
}
