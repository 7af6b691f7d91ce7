// Stand-in for the Unity engine: audio without sound (AudioSource keeps its state and its time advances with the frames; a placeholder clip lasts 1 s; `screen` lists what plays).
using System;
using System.Collections.Generic;
using System.Globalization;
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
        [NonSerialized] bool playing, paused;
        /// <summary>The one-shots playing, each with its time played.</summary>
        [NonSerialized] readonly List<KeyValuePair<AudioClip, float>> shots = new List<KeyValuePair<AudioClip, float>>();

        public float volume { get; set; } = 1f;
        public float time { get; set; }
        public AudioClip clip { get; set; }
        public bool isPlaying { get { return playing || (!paused && shots.Count > 0); } }
        public bool loop { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public bool playOnAwake { get; set; } = true;

        public void Play()
        {
            playing = clip != null;
            paused = false;
        }

        public void Stop()
        {
            playing = paused = false;
            time = 0f;
            shots.Clear();
        }

        public void Pause()
        {
            playing = false;
            paused = true;
        }

        /// <summary>Plays the clip once beside the source's own, for the clip's length.</summary>
        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
            {
                shots.Add(new KeyValuePair<AudioClip, float>(clip, 0f));
            }
        }

        /// <summary>The enabled sources of active objects, less the paused ones.</summary>
        static IEnumerable<AudioSource> Live()
        {
            return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<AudioSource>()).Where(a => a.enabled && !a.paused).ToList();
        }

        /// <summary>`screen`'s lines: each clip playing on an active source, with the source's volume.</summary>
        internal static IEnumerable<string> Playing()
        {
            foreach (AudioSource a in Live())
            {
                string volume = " volume " + a.volume.ToString("0.##", CultureInfo.InvariantCulture);
                if (a.playing && a.clip != null)
                {
                    yield return "audio " + a.name + " " + a.clip.name + volume + (a.loop ? " loop" : "");
                }
                foreach (KeyValuePair<AudioClip, float> shot in a.shots)
                {
                    yield return "audio " + a.name + " " + shot.Key.name + volume + " one-shot";
                }
            }
        }

        /// <summary>Moves the playing sources on; a clip that ends loops or stops.</summary>
        internal static void AdvanceAll(float seconds)
        {
            foreach (AudioSource a in Live())
            {
                for (int i = a.shots.Count - 1; i >= 0; i--)
                {
                    KeyValuePair<AudioClip, float> shot = a.shots[i];
                    a.shots[i] = new KeyValuePair<AudioClip, float>(shot.Key, shot.Value + seconds);
                    if (shot.Value + seconds >= shot.Key.length)
                    {
                        a.shots.RemoveAt(i);
                    }
                }
                if (!a.playing)
                {
                    continue;
                }
                a.time += seconds;
                if (a.clip != null && a.loop)
                {
                    a.time %= a.clip.length;
                }
                else if (a.clip == null || a.time >= a.clip.length)
                {
                    a.playing = false;
                    a.time = 0f;
                }
            }
        }
    }
}
