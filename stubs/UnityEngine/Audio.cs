// Part of the plain stand-in for the Unity engine (and the phone): audio play state only, no sound device.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
        public int frequency { get; internal set; } = 44100;
        public int samples => (int)(length * frequency);

        // Length from a RIFF/WAVE header; other formats are not decoded and count as length 0.
        internal static AudioClip FromBytes(string name, byte[] b)
        {
            var clip = new AudioClip { name = name };
            if (b != null && b.Length >= 44 && b[0] == 'R' && b[1] == 'I' && b[8] == 'W')
            {
                clip.frequency = BitConverter.ToInt32(b, 24);
                int rate = BitConverter.ToInt32(b, 28);
                if (rate > 0) clip.length = (float)BitConverter.ToInt32(b, 40) / rate;
            }
            return clip;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public static readonly List<string> Played = new List<string>();
        float startedAt, offset;
        bool playing;

        static AudioSource()
        {
            Engine.Resetting += Played.Clear;
        }

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;

        float Elapsed => offset + (playing ? Time.realtimeSinceStartup - startedAt : 0f);

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Elapsed < clip.length); }
        }

        public float time
        {
            get { float e = Elapsed; return clip == null || clip.length <= 0 ? 0f : loop ? e % clip.length : Math.Min(e, clip.length); }
            set { offset = value; startedAt = Time.realtimeSinceStartup; }
        }

        public int timeSamples
        {
            get { return clip == null ? 0 : (int)(time * clip.frequency); }
            set { time = clip == null ? 0f : (float)value / clip.frequency; }
        }

        void OnEnable()
        {
            if (playOnAwake && clip != null) Play();
        }

        public void Play()
        {
            if (clip == null) return;
            offset = playing ? 0f : offset;
            playing = true;
            startedAt = Time.realtimeSinceStartup;
            Played.Add(clip.name);
        }

        /// <summary>
        /// Only records the clip's name: nothing sounds, volumeScale is unused, and isPlaying and
        /// time do not change. Unity plays the clip once alongside the source's own clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip != null) Played.Add(clip.name);
        }

        public void Stop()
        {
            playing = false;
            offset = 0;
        }

        public void Pause()
        {
            offset = Elapsed;
            playing = false;
        }
    }
}
