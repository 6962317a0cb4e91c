// Part of the plain stand-in for the Unity engine (and the phone): renderers, particles, immediate-mode GUI
// (draws nothing), the Java bridge (no Java VM), socket policy, attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] mats = new Material[0];

        public bool enabled { get; set; } = true;
        public Material[] materials { get { return (Material[])mats.Clone(); } set { mats = value == null ? new Material[0] : (Material[])value.Clone(); } }
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
        public Material material { get { return mats.Length > 0 ? mats[0] : null; } set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
        public Material sharedMaterial { get { return material; } set { material = value; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
        public float lengthScale { get; set; } = 2f;
        public float velocityScale { get; set; }
    }

    public sealed class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
    }

    // Playback clock only: a system plays for startDelay + duration (+ startLifetime for its last particles), or loops.
    public sealed class ParticleSystem : Component
    {
        float startedAt, stoppedTime;
        bool playing, paused;

        public bool playOnAwake { get; set; } = true;
        public bool loop { get; set; } = true;
        public float startDelay { get; set; }
        public float duration { get; set; } = 5f;
        public float startLifetime { get; set; } = 5f;
        public float playbackSpeed { get; set; } = 1f;

        float Elapsed { get { return (Time.time - startedAt) * playbackSpeed; } }
        bool Running { get { return playing && (loop || Elapsed < startDelay + duration + startLifetime); } }

        public bool isPlaying { get { return Running; } }
        public bool isPaused { get { return paused; } }
        public bool isStopped { get { return !Running && !paused; } }

        public float time
        {
            get
            {
                if (!playing) return stoppedTime;
                float t = Math.Max(Elapsed - startDelay, 0);
                return loop ? (duration > 0 ? t % duration : 0) : Math.Min(t, duration);
            }
            set
            {
                stoppedTime = value;
                startedAt = Time.time - (value + startDelay) / (playbackSpeed == 0 ? 1 : playbackSpeed);
            }
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            if (!playing || !Running)
            {
                startedAt = Time.time - (paused ? stoppedTime + startDelay : 0);
            }
            playing = true;
            paused = false;
            if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false);
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            stoppedTime = time;
            playing = paused = false;
            if (withChildren) foreach (ParticleSystem p in Children()) p.Stop(false);
        }

        public void Pause()
        {
            stoppedTime = time;
            playing = false;
            paused = true;
        }

        public void Clear()
        {
        }

        IEnumerable<ParticleSystem> Children()
        {
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) yield return p;
        }
    }

    public sealed class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public sealed class GUIStyle
    {
        public int fontSize { get; set; }
        public bool wordWrap { get; set; }
        public TextAnchor alignment { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;

        public static void Label(Rect position, string text)
        {
        }

        public static bool Button(Rect position, string text)
        {
            return false;
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }
    }

    public static class GUILayout
    {
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
        {
        }
    }

    // The phone's Java side: nothing answers; calls are logged in Calls ("Class.method") for the host to see.
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> Calls = new List<string>();
        readonly string className;

        static AndroidJavaObject()
        {
            Engine.Resetting += Calls.Clear;
        }

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Calls.Add(className + "." + methodName);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Calls.Add(className + "." + methodName);
            return Make<ReturnType>(methodName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Calls.Add(className + "." + methodName);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Calls.Add(className + "." + methodName);
            return Make<ReturnType>(methodName);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return Make<FieldType>(fieldName);
        }

        // A Java object result stands for the named Java object; other results are default values.
        static T Make<T>(string name)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default(T);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public static class Security
    {
        public static bool PrefetchSocketPolicy(string ip, int atPort)
        {
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
