// Part of the plain stand-in for the Unity engine (and the phone): cameras and the phone's screen (no rendering).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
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
        public float farClipPlane { get; set; } = 1000f;
        public int cullingMask { get; set; } = -1;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (Camera c in Enabled()) if (c.tag == "MainCamera") return c;
                return null;
            }
        }

        public static Camera[] allCameras { get { return Enabled().ToArray(); } }

        static List<Camera> Enabled()
        {
            var list = new List<Camera>();
            foreach (Object o in FindObjectsOfType(typeof(Camera)))
            {
                var c = (Camera)o;
                if (c.enabled && c.gameObject.activeInHierarchy) list.Add(c);
            }
            list.Sort((a, b) => a.depth.CompareTo(b.depth));
            return list;
        }

        // Half size of the view at distance 1 (perspective) or of the whole view (orthographic), vertically.
        float Half(float z)
        {
            return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360.0) * z;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Quaternion q = transform.rotation;
            Vector3 d = position - transform.position;
            float lx = Geo.Dot(d, Geo.Rot(q, Geo.X)), ly = Geo.Dot(d, Geo.Rot(q, Geo.Y)), lz = Geo.Dot(d, Geo.Rot(q, Geo.Z));
            float hy = Half(lz), hx = hy * aspect;
            return new Vector3((lx / hx + 1f) * Screen.width / 2f, (ly / hy + 1f) * Screen.height / 2f, lz);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float hy = Half(position.z), hx = hy * aspect;
            Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * hx, (position.y / Screen.height * 2f - 1f) * hy, position.z);
            return transform.position + Geo.Rot(transform.rotation, local);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 dir = orthographic ? Geo.Rot(transform.rotation, Geo.Z) : Geo.Norm(near - transform.position);
            return new Ray(near, dir);
        }
    }
}
