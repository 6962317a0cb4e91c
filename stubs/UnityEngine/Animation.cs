// Part of the plain stand-in for the Unity engine: legacy Animation with named clips of a length (no poses).
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        public float length { get; internal set; }
        public WrapMode wrapMode { get; set; }
        public float frameRate { get; set; } = 30f;
    }

    public sealed class AnimationState
    {
        float at, since;
        float speedValue = 1f;
        bool on;

        internal AnimationState(AnimationClip clip, string name, WrapMode mode)
        {
            this.clip = clip;
            this.name = name;
            wrapMode = mode;
        }

        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public int layer { get; set; }
        public float weight { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip.length; } }

        bool Ends { get { return wrapMode != WrapMode.Loop && wrapMode != WrapMode.PingPong && wrapMode != WrapMode.ClampForever; } }

        public bool enabled
        {
            get { Check(); return on; }
            set { float t = time; on = value; at = t; since = Time.time; }
        }

        public float speed
        {
            get { return speedValue; }
            set { float t = time; speedValue = value; at = t; since = Time.time; }
        }

        public float time
        {
            get { Check(); return on ? at + (Time.time - since) * speedValue : at; }
            set { at = value; since = Time.time; }
        }

        public float normalizedTime
        {
            get { return length > 0 ? time / length : 1f; }
            set { time = value * length; }
        }

        // A clip that does not loop stops and rewinds once its time passes the end.
        void Check()
        {
            if (on && Ends && (speedValue >= 0 ? at + (Time.time - since) * speedValue >= length : at + (Time.time - since) * speedValue <= 0))
            {
                on = false;
                at = 0;
            }
        }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        static readonly ConditionalWeakTable<Animation, Dictionary<string, AnimationState>> states = new ConditionalWeakTable<Animation, Dictionary<string, AnimationState>>();
        List<AnimationClip> clips = new List<AnimationClip>();
        WrapMode mode;

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;

        public WrapMode wrapMode
        {
            get { return mode; }
            set { mode = value; foreach (AnimationState s in States().Values) s.wrapMode = value; }
        }

        Dictionary<string, AnimationState> States()
        {
            return states.GetValue(this, a =>
            {
                var d = new Dictionary<string, AnimationState>();
                foreach (AnimationClip c in a.clips) d[c.name] = new AnimationState(c, c.name, c.wrapMode != WrapMode.Default ? c.wrapMode : a.mode);
                return d;
            });
        }

        public AnimationState this[string name]
        {
            get { AnimationState s; return name != null && States().TryGetValue(name, out s) ? s : null; }
        }

        public bool isPlaying
        {
            get { foreach (AnimationState s in States().Values) if (s.enabled) return true; return false; }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip.name != newName) clip = new AnimationClip { name = newName, length = clip.length, wrapMode = clip.wrapMode };
            clips = new List<AnimationClip>(clips) { clip };
            if (this.clip == null) this.clip = clip;
            States()[newName] = new AnimationState(clip, newName, clip.wrapMode != WrapMode.Default ? clip.wrapMode : mode);
        }

        public int GetClipCount()
        {
            return States().Count;
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            foreach (AnimationState o in States().Values)
            {
                if (o != s && o.layer == s.layer && o.enabled) { o.enabled = false; o.time = 0; }
            }
            if (!s.enabled) s.enabled = true;
            return true;
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.enabled;
        }

        public void Stop()
        {
            foreach (AnimationState s in States().Values) { s.enabled = false; s.time = 0; }
        }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s != null) { s.enabled = false; s.time = 0; }
        }

        public void Sample()
        {
        }

        public IEnumerator GetEnumerator()
        {
            return States().Values.GetEnumerator();
        }
    }
}
