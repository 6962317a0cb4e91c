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
        public Material[] materials { get => (Material[])mats.Clone(); set => mats = value == null ? new Material[0] : (Material[])value.Clone(); }
        /// <summary>
        /// Unlike Unity, where reading material gives this renderer its own copy of the first
        /// material, this getter returns the shared first entry itself, and sharedMaterials reads
        /// and writes the same array as materials.
        /// </summary>
        public Material material { get => mats.Length > 0 ? mats[0] : null; set => mats = new[] { value }; }
        public Material[] sharedMaterials { get => materials; set => materials = value; }
        public Material sharedMaterial { get => material; set => material = value; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
        public float lengthScale { get; set; } = 2f;
    }

    public sealed class ParticleEmitter : Component
    {
    }

    // Playback clock only: a system plays for startDelay + duration (+ startLifetime for its last particles), or loops.
    public sealed class ParticleSystem : Component
    {
        float startedAt, stoppedTime;
        bool playing;

        public bool playOnAwake { get; set; } = true;
        public bool loop { get; set; } = true;
        public float startDelay { get; set; }
        public float duration { get; set; } = 5f;
        public float startLifetime { get; set; } = 5f;

        float Elapsed => Time.time - startedAt;
        public bool isPlaying => playing && (loop || Elapsed < startDelay + duration + startLifetime);
        public bool isStopped => !isPlaying;

        public float time
        {
            get => !playing ? stoppedTime : loop && duration > 0 ? Math.Max(Elapsed - startDelay, 0) % duration : Math.Min(Math.Max(Elapsed - startDelay, 0), duration);
            set
            {
                stoppedTime = value;
                startedAt = Time.time - value - startDelay;
            }
        }

        void OnEnable()
        {
            if (playOnAwake) Play();
        }

        public void Play()
        {
            if (!isPlaying) startedAt = Time.time;
            playing = true;
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this && !p.isPlaying) p.Play();
        }

        public void Stop()
        {
            stoppedTime = time;
            playing = false;
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this && p.playing) p.Stop();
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
        public static Color contentColor { get; set; } = Color.white;

        public static void Label(Rect position, string text)
        {
        }

        // True in the frame in which a touch (the console's touch x y) lands inside position; GUI y counts from the screen's top.
        public static bool Button(Rect position, string text) => Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));

        /// <summary>
        /// The scroll position comes back unchanged, so nothing ever scrolls in this stub, unlike
        /// Unity, where dragging or the mouse wheel moves it.
        /// </summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) => scrollPosition;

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

    // The phone's Java side: nothing answers; calls are logged in Calls ("Class.method") for the host to see;
    // the activity's OnExitGame finishes the app.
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
            if (methodName == "OnExitGame") Application.Quit();
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args) => CallStatic<ReturnType>(methodName, args);

        public void CallStatic(string methodName, params object[] args) => Call(methodName, args);

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Make<ReturnType>(methodName);
        }

        public FieldType GetStatic<FieldType>(string fieldName) => Make<FieldType>(fieldName);

        // A Java object result stands for the named Java object; other results are default values.
        static T Make<T>(string name) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default(T);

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
        /// <summary>
        /// Gives true without contacting any server, unlike Unity, which fetches the policy from
        /// the given host and port.
        /// </summary>
        public static bool PrefetchSocketPolicy(string ip, int atPort) => true;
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
