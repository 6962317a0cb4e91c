// Part of the plain stand-in for the Unity engine: legacy Animation with named clips of a length (no poses).
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        public float length { get; internal set; }
        public WrapMode wrapMode { get; set; }
    }

    // Time runs with Time.time while enabled; a clip that does not loop stops and rewinds once past its end.
    public sealed class AnimationState
    {
        float at, since, rate = 1f;
        bool on;

        internal AnimationState(AnimationClip clip, WrapMode mode)
        {
            this.clip = clip;
            wrapMode = mode;
        }

        public AnimationClip clip { get; private set; }
        public string name => clip.name;
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length => clip.length;
        float Now => at + (Time.time - since) * rate;

        public bool enabled
        {
            get { Check(); return on; }
            set { at = time; since = Time.time; on = value; }
        }

        public float speed
        {
            get => rate;
            set { at = time; since = Time.time; rate = value; }
        }

        public float time
        {
            get { Check(); return on ? Now : at; }
            set { at = value; since = Time.time; }
        }

        public float normalizedTime
        {
            get => length > 0 ? time / length : 1f;
            set => time = value * length;
        }

        void Check()
        {
            if (on && wrapMode != WrapMode.Loop && wrapMode != WrapMode.PingPong && wrapMode != WrapMode.ClampForever && (rate >= 0 ? Now >= length : Now <= 0))
            {
                on = false;
                at = 0;
            }
        }
    }

    public sealed class Animation : Behaviour
    {
        static readonly ConditionalWeakTable<Animation, Dictionary<string, AnimationState>> states = new ConditionalWeakTable<Animation, Dictionary<string, AnimationState>>();
        List<AnimationClip> clips = new List<AnimationClip>();
        WrapMode mode;

        public WrapMode wrapMode
        {
            get => mode;
            set { mode = value; foreach (AnimationState s in States().Values) s.wrapMode = value; }
        }

        // Play state belongs to this instance (kept outside its fields, so a clone starts fresh).
        Dictionary<string, AnimationState> States() => states.GetValue(this, a =>
        {
            var d = new Dictionary<string, AnimationState>();
            foreach (AnimationClip c in a.clips) d[c.name] = new AnimationState(c, c.wrapMode != WrapMode.Default ? c.wrapMode : a.mode);
            return d;
        });

        public AnimationState this[string name] => name != null && States().TryGetValue(name, out AnimationState s) ? s : null;

        public bool isPlaying => new List<AnimationState>(States().Values).Exists(s => s.enabled);

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip.name != newName) clip = new AnimationClip { name = newName, length = clip.length, wrapMode = clip.wrapMode };
            clips = new List<AnimationClip>(clips) { clip };
            States()[newName] = new AnimationState(clip, clip.wrapMode != WrapMode.Default ? clip.wrapMode : mode);
        }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            foreach (AnimationState o in States().Values)
            {
                if (o != s && o.layer == s.layer && o.enabled)
                {
                    o.enabled = false;
                    o.time = 0;
                }
            }
            if (!s.enabled) s.enabled = true;
            return true;
        }

        /// <summary>
        /// Switches at once, the same as Play. Unity instead fades the named clip in and the others
        /// on its layer out over a fade length, 0.3 seconds by default.
        /// </summary>
        public void CrossFade(string animation) => Play(animation);

        public bool IsPlaying(string name) => this[name] != null && this[name].enabled;

        public void Stop()
        {
            foreach (AnimationState s in States().Values)
            {
                s.enabled = false;
                s.time = 0;
            }
        }

        /// <summary>
        /// Does nothing here, since the clips carry no poses. Unity's Sample applies the current
        /// state of every enabled clip to the object.
        /// </summary>
        public void Sample()
        {
        }
    }
}
