// Part of the plain stand-in for the Unity engine (and the phone): touches, mouse and keys fed by the host.
// What the host feeds is seen by the scripts from the next frame on (Time.frameCount + 1).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly List<KeyValuePair<int, Touch>> fed = new List<KeyValuePair<int, Touch>>();
        static readonly Dictionary<KeyCode, int> keyDown = new Dictionary<KeyCode, int>();
        static readonly Dictionary<string, KeyValuePair<int, float>> axes = new Dictionary<string, KeyValuePair<int, float>>();
        static readonly int[] downAt = { -1, -1, -1 }, upAt = { -1, -1, -1 };

        static Input()
        {
            Engine.Resetting += () =>
            {
                fed.Clear();
                keyDown.Clear();
                axes.Clear();
                downAt[0] = downAt[1] = downAt[2] = upAt[0] = upAt[1] = upAt[2] = -1;
                mousePosition = Vector3.zero;
            };
        }

        static int Next => Time.frameCount + 1;

        /// <summary>
        /// The flag is stored but never read, so every fed finger is still reported, whereas Unity
        /// reports only one touch while it is false.
        /// </summary>
        public static bool multiTouchEnabled { get; set; }
        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => Touches().Count;

        public static Touch GetTouch(int index) => Touches()[index];

        static List<Touch> Touches()
        {
            int now = Time.frameCount;
            fed.RemoveAll(f => f.Key < now && (f.Value.phase == TouchPhase.Ended || f.Value.phase == TouchPhase.Canceled));
            var list = new List<Touch>();
            foreach (var f in fed)
            {
                if (f.Key > now) continue;
                Touch t = f.Value;
                if (f.Key < now)
                {
                    t.phase = TouchPhase.Stationary;
                    t.deltaPosition = Vector2.zero;
                }
                list.Add(t);
            }
            return list;
        }

        public static bool GetKeyDown(KeyCode key) => keyDown.TryGetValue(key, out int f) && f == Time.frameCount;

        public static bool GetMouseButton(int button)
        {
            int now = Time.frameCount;
            return downAt[button] >= 0 && downAt[button] <= now && !(upAt[button] >= downAt[button] && upAt[button] <= now);
        }

        public static bool GetMouseButtonDown(int button) => downAt[button] == Time.frameCount;

        public static bool GetMouseButtonUp(int button) => upAt[button] == Time.frameCount;

        /// <summary>
        /// A fed value lasts for one frame only and reads 0 at any other time, and an unknown axis
        /// name also gives 0. Unity smooths axis values over frames and throws for an axis that is
        /// not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) && v.Key == Time.frameCount ? v.Value : 0f;

        // Host side: a touch of one finger in screen pixels; finger 0 also drives the mouse, as on a phone.
        public static void SimulateTouch(Vector2 position, TouchPhase phase, int fingerId = 0)
        {
            Vector2 delta = Vector2.zero;
            int i = fed.FindIndex(f => f.Value.fingerId == fingerId);
            if (i >= 0)
            {
                delta = new Vector2(position.x - fed[i].Value.position.x, position.y - fed[i].Value.position.y);
                fed.RemoveAt(i);
            }
            // tapCount is always 1 here, while Unity counts quick repeated taps.
            fed.Add(new KeyValuePair<int, Touch>(Next, new Touch { fingerId = fingerId, position = position, deltaPosition = delta, deltaTime = Time.deltaTime, tapCount = 1, phase = phase }));
            if (fingerId == 0)
            {
                SimulateMouse(position, 0, phase == TouchPhase.Began ? true : phase == TouchPhase.Ended || phase == TouchPhase.Canceled ? false : (bool?)null);
            }
        }

        // Host side: moves the mouse, and presses (true) or releases (false) a button.
        public static void SimulateMouse(Vector3 position, int button, bool? press)
        {
            mousePosition = position;
            if (press == true) downAt[button] = Next;
            else if (press == false) upAt[button] = Next;
        }

        public static void SimulateKeyDown(KeyCode key)
        {
            keyDown[key] = Next;
        }

        public static void SimulateAxis(string axisName, float value)
        {
            axes[axisName] = new KeyValuePair<int, float>(Next, value);
        }
    }
}
