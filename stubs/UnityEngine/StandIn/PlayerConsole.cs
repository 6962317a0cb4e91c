// Part of the plain stand-in for the Unity engine and the phone: the player's console (screen and touch).
// Commands, one a line: click|press|drag <path>, tap <path>, touch <x> <y>, key <KeyCode>, pause, resume,
// wait <seconds>, dump [path], sdk logout (the sign-in SDK's own user centre signs the player out), quit.
// Each command is followed by a few frames.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine.StandIn
{
    public static class PlayerConsole
    {
        public static int FramesPerCommand = 3;
        static bool paused;
        static MethodInfo notify;

        static PlayerConsole()
        {
            Engine.Resetting += () => paused = false;
        }

        public static void Run(TextReader input, TextWriter output)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                output.WriteLine("> " + line);
                try
                {
                    if (!Execute(line, output) || Engine.QuitRequested) break;
                }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
                {
                    output.WriteLine("bad command: " + e.Message);
                }
                output.Flush();
            }
        }

        // Runs one command; false after quit.
        public static bool Execute(string line, TextWriter output)
        {
            string[] w = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            string arg = w.Length > 1 ? w[1].Trim() : "";
            GameObject go = null;
            float dx = 0, dy = 0;
            if (w[0] == "click" || w[0] == "press" || w[0] == "drag" || w[0] == "tap" || (w[0] == "dump" && arg.Length > 0))
            {
                string path = arg;
                string[] p = arg.Split(' ');
                if (w[0] == "drag" && p.Length >= 3 && Try(p[p.Length - 2], out dx) && Try(p[p.Length - 1], out dy)) path = string.Join(" ", p, 0, p.Length - 2);
                go = GameObject.Find(path);
                if (go == null)
                {
                    output.WriteLine("no active object " + path);
                    return true;
                }
            }
            switch (w[0])
            {
                case "click":
                    Notify(go, "OnPress", true);
                    Frames(1);
                    Notify(go, "OnPress", false);
                    Notify(go, "OnClick", null);
                    break;
                case "press":
                    Notify(go, "OnPress", true);
                    Frames(FramesPerCommand);
                    Notify(go, "OnPress", false);
                    break;
                case "drag":
                    Notify(go, "OnPress", true);
                    for (int i = 0; i < 5; i++)
                    {
                        Notify(go, "OnDrag", new Vector2(dx / 5, dy / 5));
                        Frames(1);
                    }
                    Notify(go, "OnPress", false);
                    break;
                case "tap":
                    Camera cam = CameraOf(go);
                    if (cam == null)
                    {
                        output.WriteLine("no camera shows " + arg);
                        return true;
                    }
                    Touch(cam.WorldToScreenPoint(go.transform.position));
                    break;
                case "touch":
                    string[] xy = arg.Split(' ');
                    Touch(new Vector2(F(xy[0]), F(xy[1])));
                    break;
                case "key":
                    Input.SimulateKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                    break;
                case "pause":
                case "resume":
                    paused = w[0] == "pause";
                    Engine.SendToAll("OnApplicationPause", paused);
                    Engine.SendToAll("OnApplicationFocus", !paused);
                    return true;
                case "wait":
                    Frames((int)Math.Round(F(arg) * 30));
                    return true;
                case "dump":
                    if (go != null) Dump(go, output);
                    else foreach (GameObject root in Object.FindObjectsOfType<GameObject>()) if (root.transform.parent == null) Dump(root, output);
                    return true;
                case "sdk":
                    if (arg != "logout") goto default;
                    PrefabLoader.Find("BrivoRix.Unity3d.SdkU3d").GetMethod("ntLogout").Invoke(null, null);
                    break;
                case "quit":
                    Application.Quit();
                    return false;
                default:
                    output.WriteLine("unknown command " + w[0]);
                    return true;
            }
            Frames(FramesPerCommand);
            return true;
        }

        static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        static bool Try(string s, out float f) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);

        static void Frames(int n)
        {
            if (!paused) Engine.Run(n);
        }

        static void Touch(Vector2 pos)
        {
            Input.SimulateTouch(pos, TouchPhase.Began);
            Frames(1);
            Input.SimulateTouch(pos, TouchPhase.Ended);
        }

        static Camera CameraOf(GameObject go)
        {
            Camera best = null;
            foreach (Camera c in Camera.allCameras) if ((c.cullingMask & (1 << go.layer)) != 0) best = c;
            return best ?? Camera.main;
        }

        // NGUI's event entry (UICamera.Notify in the plug-in replacement), else the message itself.
        static void Notify(GameObject go, string message, object arg)
        {
            if (notify == null)
            {
                Type t = PrefabLoader.Find("UICamera");
                notify = t == null ? null : t.GetMethod("Notify", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(GameObject), typeof(string), typeof(object) }, null);
            }
            if (notify != null) notify.Invoke(null, new[] { go, message, arg });
            else go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        // The active hierarchy under go, with label texts, sprite names and toggle states.
        public static void Dump(GameObject go, TextWriter output, int depth = 0)
        {
            var sb = new StringBuilder(new string(' ', depth * 2)).Append(go.name);
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c == null) continue;
                Type t = c.GetType();
                if (Is(t, "UILabel")) sb.Append(" label=\"").Append(("" + Get(c, "text")).Replace("\n", "\\n")).Append('"');
                else if (Is(t, "UISprite")) sb.Append(" sprite=").Append(Get(c, "spriteName"));
                else if (Is(t, "UIToggle")) sb.Append(" toggle=").Append(Get(c, "value"));
            }
            output.WriteLine(sb);
            Transform tr = go.transform;
            for (int i = 0; i < tr.childCount; i++)
            {
                if (tr.GetChild(i).gameObject.activeSelf) Dump(tr.GetChild(i).gameObject, output, depth + 1);
            }
        }

        static bool Is(Type t, string name)
        {
            for (; t != null; t = t.BaseType) if (t.Name == name) return true;
            return false;
        }

        static object Get(object o, string member)
        {
            PropertyInfo p = o.GetType().GetProperty(member, BindingFlags.Instance | BindingFlags.Public);
            if (p != null) return p.GetValue(o);
            FieldInfo f = o.GetType().GetField(member, BindingFlags.Instance | BindingFlags.Public);
            return f == null ? null : f.GetValue(o);
        }
    }
}
