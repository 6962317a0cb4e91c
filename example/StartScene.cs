// The host's part: the start scene's objects, built in code in the order the engine wakes them.
using System;
using System.IO;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Build runs Settings first and then wakes each root in a fixed order, so it is meant to run
    /// once, before anything reads the game's settings or objects.
    /// </summary>
    public static class StartScene
    {
        // Points the data, Resources and persistent folders at the build output, and the game server at this machine, unless set.
        public static void Settings()
        {
            // AppContext.BaseDirectory is the running program's folder, so by default the data
            // folders sit beside the build output, e.g. "<output>/phone" and
            // "<output>/persistent".
            string dir = AppContext.BaseDirectory;
            Default("GAME_DATA_PATH", Path.Combine(dir, "phone"));
            Default("GAME_RESOURCES_PATH", Path.Combine(dir, "Resources"));
            Default("GAME_PERSISTENT_PATH", Path.Combine(dir, "persistent"));
            Default("GAME_SERVER_HOST", "127.0.0.1");
            // Host and download address both point at the local machine; a value already in the
            // environment wins over every default here.
            Default("GAME_DOWNLOAD_URL", "http://127.0.0.1:7092/");
        }

        static void Default(string name, string value)
        {
            // An empty variable counts as unset, so GAME_SERVER_HOST="" is also replaced by
            // 127.0.0.1. Only this process's environment changes.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(name))) Environment.SetEnvironmentVariable(name, value);
        }

        /// <summary>
        /// Every object starts inactive, so components added afterwards get no Awake or OnEnable
        /// until the caller activates it. That is how Build controls the wake order. A null parent
        /// leaves it at the root, and a null layer keeps the default layer.
        /// </summary>
        static GameObject Make(string name, Transform parent = null, string layer = null)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            if (parent != null) go.transform.parent = parent;
            if (layer != null) go.layer = LayerMask.NameToLayer(layer);
            return go;
        }

        /// <summary>
        /// The camera object is activated before the Camera is added, so the component wakes at
        /// once. It draws only the layers named in shows, and a higher depth draws later: scene 0,
        /// light and look 1, UI 2, add-UI 3.
        /// </summary>
        static Camera Cam(string name, Transform parent, string layer, float depth, params string[] shows)
        {
            GameObject go = Make(name, parent, layer);
            go.SetActive(true);
            Camera c = go.AddComponent<Camera>();
            c.orthographic = true;
            c.depth = depth;
            c.cullingMask = LayerMask.GetMask(shows);
            return c;
        }

        // Each root is built inactive and then activated (Awake, OnEnable): the cameras and the callback object
        // before CameraManager and CSdkManager wake, the listeners before CGameMain.Awake starts the table chain.
        public static void Build()
        {
            // Settings comes before any object is made, so the environment defaults are in place
            // before any component wakes.
            Settings();
            GameObject uiRoot = Make("UI Root", null, "layer_ui");
            uiRoot.AddComponent<UIRoot>();
            uiRoot.AddComponent<UIPanel>();
            Camera uiCam = Cam("Camera", uiRoot.transform, "layer_ui", 2, "layer_ui");
            uiCam.gameObject.AddComponent<UICamera>();
            Make("Panel", uiRoot.transform, "layer_ui").SetActive(true);
            // The toast clone is parented under the still-inactive UI Root, and the same instance
            // is handed to CUIPushManager further down.
            var ad = (CSystemAchievenmentAdManager)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/prefab_ui_achievement_toast", typeof(CSystemAchievenmentAdManager)));
            ad.transform.parent = uiRoot.transform;
            uiRoot.SetActive(true);

            GameObject cams = Make("CameraManager");
            var cm = cams.AddComponent<CameraManager>();
            // The scene camera draws the world layers at depth 0, beneath every other camera. The
            // "MainCamera" tag makes it the camera that Camera.main returns.
            cm.SceneCamera = Cam("SceneCamera", cams.transform, "layer_scene", 0, "Default", "layer_scene", "layer_enemy", "layer_tower_mesh", "layer_nature", "layer_road");
            cm.SceneCamera.tag = "MainCamera";
            // The battlefield lies on the x-z plane (flat tower-box colliders): the scene camera looks down on it.
            cm.SceneCamera.transform.position = new Vector3(0, 20, 0);
            // Euler(90, 0, 0) pitches the camera to look straight down the y axis from 20 units
            // up.
            cm.SceneCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
            cm.UICamera = uiCam;
            cm.LightCamera = Cam("LightCamera", cams.transform, "layer_light", 1, "layer_light");
            cm.LookCamera = Cam("LookCamera", cams.transform, "layer_look", 1, "layer_look");
            cm.UiAddCamera = Cam("UiAddCamera", cams.transform, "layer_add_ui", 3, "layer_add_ui");
            // All four camera fields are filled before this activation, so CameraManager wakes
            // with them set.
            cams.SetActive(true);

            Make("GameRoot").SetActive(true);
            // Each Add makes its own root object and wakes it at once, so "RObj" is awake before
            // CSdkManager.
            Add<BrivoRix.Unity3d.SdkCallbackReceiver>("RObj");
            Add<CSdkManager>("CSdkManager");
            Add<TimeCorrect>("TimeCorrect");
            // The prefab field is assigned after Add has already activated the object, so it is
            // set only after CUIPushManager's Awake and OnEnable have run.
            Add<CUIPushManager>("CUIPushManager").AchievenmentPrefab = ad;
            Add<CGameOrderCallBackManager>("CGameOrderCallBackManager");

            GameObject logo = Make("Logo", uiRoot.transform, "layer_ui");
            GameObject health = Make("health", logo.transform, "layer_ui");
            health.SetActive(true);
            // health is activated first but stays inactive in the hierarchy until logo is
            // activated on the next line.
            logo.AddComponent<CSystemLogoUIManager>().health = health;
            logo.SetActive(true);

            GameObject main = Make("CGameMain");
            // UIRoot_ is set while the object is inactive, so it is already filled when
            // CGameMain.Awake runs, after every other main object has woken.
            main.AddComponent<CGameMain>().UIRoot_ = uiRoot.transform;
            main.SetActive(true);

            // Setting GAME_DEBUG_TOOLS=1: the debug tools on one object under UI Root.
            if (Environment.GetEnvironmentVariable("GAME_DEBUG_TOOLS") != "1") return;
            GameObject tools = Make("DebugTools", uiRoot.transform, "layer_ui");
            // The labels are active children, but they wake only when tools is activated at the
            // end.
            tools.AddComponent<LoggerMono>().Logger_ = Label("Log", tools.transform);
            tools.AddComponent<CTestNetWork>().DownloadProcess_ = Label("NetState", tools.transform);
            tools.AddComponent<LogOut>();
            tools.AddComponent<FPS>();
            tools.AddComponent<DevelopGM>();
            tools.SetActive(true);
        }

        static UILabel Label(string name, Transform parent)
        {
            GameObject go = Make(name, parent, "layer_ui");
            go.SetActive(true);
            return go.AddComponent<UILabel>();
        }

        /// <summary>
        /// Unlike Make, this returns the component with its object already active, so its Awake has
        /// run before the caller sees it.
        /// </summary>
        static T Add<T>(string name) where T : Component
        {
            GameObject go = Make(name);
            T c = go.AddComponent<T>();
            go.SetActive(true);
            return c;
        }
    }
}
