/*
 * A Unity component that runs the game for the whole session. Awake starts loading and sets two
 * timers: one each second for energy recovery, and one that first fires after 20 s and then every
 * 100 s to drop and reopen the server connection. Update drives the network manager every frame.
 * Pause and resume save and compare the wall-clock time in PlayerPrefs, so a pause longer than 300
 * s writes a logout log. BundleManager is a single-instance loader that caches loaded assets by
 * path and queues at most five requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Calratec;

public class CGameMain : MonoBehaviour
{
    private CGameInit gameInit_;
    private CGameDestroy gameDestroy_;

    public Transform UIRoot_;

    void Awake()
    {
        // Keeps this object across scene loads, so the timers and network updates keep running
        // after a scene changes.
        DontDestroyOnLoad(this);

        //游戏初始化
        gameInit_ = new CGameInit();
        gameDestroy_ = new CGameDestroy();
        // Table loading is still in progress when this returns, so the timers start before the
        // tables are finished.
        if (gameInit_.Init() == false)
        {
            Debug.Log("游戏初始化失败!");
        }
        else
        {
            gameObject.AddComponent<CNetWorkErrorCallBack>();
            Debug.Log("游戏初始化成功！");
            // InvokeRepeating finds methods by their string name, so renaming UpdateCrystalData or
            // CheckNetwork stops the timer without any compile error.
            InvokeRepeating("UpdateCrystalData", 1f, 1f);
            //防止socket超时断链
            InvokeRepeating("CheckNetwork", 20f, 100f);
        }
    }

    /// <summary>
    /// Forces a reconnect on every tick, even while the link is up, so the socket never sits idle
    /// long enough to time out.
    /// </summary>
    void CheckNetwork()
    {
        CNetWorkManager.GetInstance().Disconnect();
        CNetWorkManager.GetInstance().ConnectNetWork();
    }
    void Update()
    {
        CNetWorkManager.GetInstance().DoFixUpdate();
    }

    /// <summary>
    /// 定时更新消息数据:更新水晶恢复时间
    /// </summary>
    void UpdateCrystalData()
    {
        // Login is checked first so CGameData is not read before a player is loaded; the recovery
        // time only updates while Strength is above zero.
        if (CGlobleConfig.IsLoginSuccess && CGameData.Instance().GetCrystalData().Strength > 0)
        {
            CGameData.Instance().GetCrystalData().UpdateRecoverTime();
        }
    }
    /// <summary>
    /// 游戏系统销毁：主要是自己创建的全局管理器的销毁，如CNetWorkManager、CUIWindowManager等
    /// </summary>
    void OnDestroy()
    {
        Debug.Log("DestroyAll");

        //销毁系统全局管理器
        gameDestroy_.DestroyAll();
        //销毁网络管理器
        CNetWorkManager.GetInstance().DoDestory();
        // Runs after the managers are torn down, so assets they no longer reference can be freed.
        Resources.UnloadUnusedAssets();
    }

    void OnApplicationPause(bool ispause)
    {
        if (ispause)
        {
            // Stores local time as text in the sortable "s" form, which the resume branch parses
            // back under any culture.
            PlayerPrefs.SetString("S_GameTime", DateTime.Now.ToString("s"));
        }
        else
        {
            // If nothing was saved, this falls back to now, which gives a zero-length pause and no
            // log.
            string value = PlayerPrefs.GetString("S_GameTime", DateTime.Now.ToString());
            DateTime time = DateTime.Parse(value);
            // Duration() makes the span positive, so a clock moved backwards still counts as a
            // pause. Example: paused at 10:00:00 and resumed at 10:06:00 gives 360 s, which is
            // over 300, so the log is written.
            TimeSpan stay = DateTime.Now.Subtract(time).Duration();
            if (stay.TotalSeconds > 300)
            {
                Debug.Log("编写登出日志");
                // A UserID of 0 means no account has logged in, and then no log is written.
                if (ISingleton<CGameDataConfig>.Instance().ReadLastLoginData().UserID != 0)
                {
                    if (CGameData.Instance() != null)
                    {
                        CGameData.Instance().GetWriteGameLogMgr().CreateLogOutRoleLog();
                    }
                    else//未登陆时点击马上登录，会导致没有数据，所以要做个错误处理
                    {
                        // With no game data in memory, the saved player data is loaded only to
                        // write the log and is destroyed right after.
                        CGlobleConfig.IsLoginNetEase = ISingleton<CGameDataConfig>.Instance().ReadLastLoginData().IsLoginNetEase;
                        CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
                        CGameData.Instance().GetWriteGameLogMgr().CreateLogOutRoleLog();
                        CGameData.Instance().Destroy();
                    }
                }//没有登录帐号，就会导致没有数据，这种不写日志
            }
        }
    }

    void OnApplicationQuit()
    {
        Debug.Log("OnApplicationQuit");
    }
}

/// <summary>
/// Loads asset bundles from a fixed StreamingAssets path and caches each main asset under its full
/// path, together with its last-use time and use count.
/// </summary>
public class BundleManager : MonoBehaviour
{
    private Queue<BundleRequest> _requestQueue;
    private BundleRequest _currentRequest;
    private Dictionary<string, Bundle> _cache;
    private bool _isBusy;
    private class BundleRequest
    {
        public string path;
        public System.Action<UnityEngine.Object> callback;
        public System.Type type;
    }
    private class Bundle
    {
        public UnityEngine.Object res;

        /// <summary>
        /// nealyTime holds the Time.time of the last load or cache hit; count goes up each time the
        /// asset is handed out.
        /// </summary>
        public float nealyTime;
        public int count;
    }


    private static BundleManager _instance = null;
    /// <summary>
    /// Keeps the first instance; any later one destroys its own GameObject, so Instance keeps
    /// pointing at the first.
    /// </summary>
    private void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        _requestQueue = new Queue<BundleRequest>(5);
        _cache = new Dictionary<string, Bundle>();
        // Starts true with an empty queue; Down sets it back to true when the queue is empty and
        // false otherwise, and Load sets it false when the first request arrives.
        _isBusy = true;
    }

    public static BundleManager Instance
    {
        get { return _instance; }
    }
    private void FixedUpdate()
    {
        // When the plugin flag is set, one cached asset is destroyed, unreferenced assets are
        // unloaded and a garbage collection is forced.
        if (PluginManager.needClear)
        {
            // Every bundle gets the same sort key, so the order is the dictionary's own and
            // "first" is whichever entry it yields first.
            var list = _cache.Values.OrderByDescending(bundle => 1f);
            Bundle first = list.FirstOrDefault();
            if (first != null)
            {
                GameObject.Destroy(first.res);
                _cache.Remove(_cache.First(pair => pair.Value == first).Key);
            }
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            PluginManager.CheckNeedClear();
        }
    }

    IEnumerator Down()
    {
        // Reads _currentRequest.path, so _currentRequest must be set before this coroutine runs.
        WWW www = new WWW(_currentRequest.path);
        yield return www;
        // On error nothing is cached and the callback is not called, so the requester gets no
        // reply.
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            Bundle bundle = new Bundle();
            bundle.nealyTime = Time.time;
            bundle.count++;
            bundle.res = www.assetBundle.mainAsset;
            www.assetBundle.Unload(false);
            // A later load of the same path replaces the cached entry.
            _cache[_currentRequest.path] = bundle;
            if (_currentRequest.callback != null)
            {
                _currentRequest.callback(bundle.res);
            }
        }
        www.Dispose();
        www = null;
        if (_requestQueue.Count == 0)
        {
            _isBusy = true;
        }
        else
        {
            _isBusy = false;
        }
    }

    public void Load(string name, Type type, Action<UnityEngine.Object> callback)
    {
        // The cache key is this full path, so the same name always reaches the same entry; type is
        // stored with the request but plays no part in the lookup.
        string path = "assets/StreamingAssets/asset/" + name;
        Bundle bundle = null;

        if (_cache.TryGetValue(path, out bundle))
        {
            // The time and count are updated only when a callback is given.
            if (callback != null)
            {
                bundle.nealyTime = Time.time;
                bundle.count++;
                callback(bundle.res);
            }

            return;

        }

        // When five requests are already waiting, this one is dropped without calling back.
        if (_requestQueue.Count == 5)
        {
            return;
        }
        _requestQueue.Enqueue(new BundleRequest
        {
            path = path,
            type = type,
            callback = callback
        });
        // Clears _isBusy only for the first request into an empty queue.
        if (_requestQueue.Count == 1 && _isBusy)
        {
            _isBusy = false;
        }
    }
}
