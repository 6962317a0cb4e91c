// Starts the game as example/ does (fresh engine, fresh persistent folder, the start scene) and plays console commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    static readonly string root = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
    static Dictionary<FieldInfo, object> statics;
    public static int Port;

    // Before any test: the phone package is a copy the tests may alter, the persistent folder a fresh one each start,
    // the game server a free loopback port (offline unless a test listens there).
    [ModuleInitializer]
    internal static void Settings()
    {
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        Port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
        Environment.SetEnvironmentVariable("GAME_SERVER_PORT", Port.ToString());
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(root, "phone"));
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", Path.Combine(root, "persistent"));
        Example.StartScene.Settings();
    }

    // A fresh start; a table given replaces that bundle's text in the phone package.
    public static void Start(string table = null, string text = null)
    {
        if (Directory.Exists(root)) Directory.Delete(root, true);
        string assets = Path.Combine(root, "phone", "assets");
        Directory.CreateDirectory(assets);
        foreach (string f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "phone", "assets"))) File.Copy(f, Path.Combine(assets, Path.GetFileName(f)));
        if (table != null)
        {
            var m = new MemoryStream();
            using (var zip = new ZipArchive(m, ZipArchiveMode.Create, true))
            using (var w = new StreamWriter(zip.CreateEntry(table + ".txt").Open())) w.Write(text);
            byte[] b = m.ToArray();
            for (int i = 0; i < b.Length; i++) b[i] ^= 0x21;
            File.WriteAllBytes(Path.Combine(assets, table + ".sellelio"), b);
        }
        Engine.Reset();
        FreshStatics();
        Example.StartScene.Build();
    }

    public static readonly string Records = Path.Combine(Path.GetTempPath(), "game-server-" + Environment.ProcessId);

    // The game-server stand-in in-process on the tests' loopback port (fresh records unless asked).
    public static GameServer.Server Online(bool fresh = true)
    {
        if (fresh && Directory.Exists(Records)) Directory.Delete(Records, true);
        return new GameServer.Server(Port, Records).Start();
    }

    // Frames until ok (at most 20 s of real time; the engine paces frames so replies arrive between them).
    public static bool Until(Func<bool> ok)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!ok() && clock.ElapsedMilliseconds < 20000) Engine.Step();
        return ok();
    }

    public const string UI = "UI Root/";

    // A new player online, the tutorial behind it (its guides saved as done), on the world screen.
    public static void ToWorld()
    {
        Start();
        bool done = false;
        Messenger.AddListener(() => done = true, ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);
        Assert.True(Until(() => done && GameObject.Find(UI + "prefab_ui_login_panel(Clone)/EnterGameButton") != null));
        Calratec.CNewbieGuideProgress guide = Calratec.CGameData.Instance().GetNewbieGuideProgress();
        guide.CompleteAllNewbieGuide();
        guide.IsOverNewbieGuide = true;
        Run("click " + UI + "prefab_ui_login_panel(Clone)/EnterGameButton");
        Assert.True(Until(() => GameObject.Find(UI + "prefab_ui_world_panel(Clone)") != null));
    }

    public const string Select = UI + "prefab_ui_selecttower_panel(Clone)/";

    // From the world screen: chapter 1, level 1, the selection panel (Recommend pressed if asked; its slots returned),
    // chosen run on it, Start and the short-team dialog's Yes, until the battlefield is built.
    public static string ToFirstLevel(bool recommend = false, Action chosen = null)
    {
        string slots = Run("click " + UI + "prefab_ui_world_panel(Clone)/ScrollView/Grid/0\nwait 3\nclick " + UI + "prefab_ui_scenelevel_panel(Clone)/ScrollView/Map/Level0/item\nwait 3\n"
            + (recommend ? "click " + Select + "Recommend\nwait 1\n" : "") + "dump " + Select + "Slots");
        chosen?.Invoke();
        Run("click " + Select + "Start\nwait 1\nclick " + Select + "prefab_ui_dialog_panel(Clone)/Button01");
        Assert.True(Until(() => CGlobleConfig.IsCreateTower_));
        return slots;
    }

    public static string Run(string commands)
    {
        var output = new StringWriter();
        PlayerConsole.Run(new StringReader(commands), output);
        return output.ToString();
    }

    // Frames (of at most 20 s) until the object at path is shown.
    public static bool Until(string path) => Engine.RunUntil(() => GameObject.Find(path) != null, 600);

    public static bool Created<T>() where T : new() => typeof(ISingleton<T>).GetField("instance_", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null) != null;

    // The game's own statics as a new process has them (the engine's are Engine.Reset's).
    static void FreshStatics()
    {
        MessengerInternal.eventTable.Clear();
        Type[] types = typeof(CGameMain).Assembly.GetTypes();
        if (statics == null)
        {
            statics = new Dictionary<FieldInfo, object>();
            foreach (Type t in types)
                if (!t.ContainsGenericParameters)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) statics[f] = f.GetValue(null);
        }
        foreach (var s in statics) s.Key.SetValue(null, s.Value);
        foreach (Type t in types)
            if (t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(ISingleton<>)) t.BaseType.GetProperty("instance").SetValue(null, null);
    }
}
