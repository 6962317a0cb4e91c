// Part of the plain stand-in for the Unity engine (and the phone): cameras and the phone's screen (no rendering).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// The size starts at a fixed 1280 by 720 and changes only through SetResolution, unlike
        /// Unity, which reports the device's real screen size.
        /// </summary>
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public sealed class Camera : Behaviour
    {
        public float depth { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public int cullingMask { get; set; } = -1;
        /// <summary>
        /// Always the screen's ratio and read-only here, while Unity's aspect can also be set.
        /// </summary>
        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main => Enabled().Find(c => c.tag == "MainCamera");
        public static Camera[] allCameras => Enabled().ToArray();

        static List<Camera> Enabled()
        {
            var list = new List<Camera>();
            foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled) list.Add(c);
            list.Sort((a, b) => a.depth.CompareTo(b.depth));
            return list;
        }

        // Half height of the view at distance z.
        float Half(float z) => orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360.0) * z;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Quaternion q = transform.rotation;
            Vector3 d = position - transform.position;
            float lz = Vector3.Dot(d, q * Vector3.forward), hy = Half(lz), hx = hy * aspect;
            return new Vector3((Vector3.Dot(d, q * Vector3.right) / hx + 1f) * Screen.width / 2f, (Vector3.Dot(d, q * Vector3.up) / hy + 1f) * Screen.height / 2f, lz);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float hy = Half(position.z), hx = hy * aspect;
            Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * hx, (position.y / Screen.height * 2f - 1f) * hy, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(near, orthographic ? transform.rotation * Vector3.forward : near - transform.position);
        }
    }
}
