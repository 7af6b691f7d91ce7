// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public float volume { get; set; }
        public float time { get; set; }
        public AudioClip clip { get; set; }
        public bool isPlaying { get { throw new System.NotImplementedException(); } }
        public bool loop { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public bool playOnAwake { get; set; }
        public void Play() { throw new System.NotImplementedException(); }
        public void Stop() { throw new System.NotImplementedException(); }
        public void Pause() { throw new System.NotImplementedException(); }
        public void PlayOneShot(AudioClip clip) { throw new System.NotImplementedException(); }
    }
}
