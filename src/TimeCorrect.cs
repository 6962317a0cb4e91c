/*
 * Keeps a running game clock and shows it on screen, followed by the public IP location once one
 * is known. Start sets the clock from local time and marks it as obtained, so the first Update
 * starts ShowNowTime, which adds one second per second and writes the value into the shop log and
 * CNetWorkDataManager. The shop-limit event can replace the clock value while it runs, using
 * server time. Web lookups for time or public IP go through the DownLoad coroutine, and each
 * parser falls back to a second page or to the local clock when it fails. The novice-reward events
 * switch a once-per-second UpDateTime call on and off.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using Calratec;

/// <summary>
/// 获取正确的时间
/// </summary>
[AddComponentMenu("PelroLix/TimeCorrect")]
public class TimeCorrect : MonoBehaviour
{
    /// <summary>
    /// 网络状态
    /// </summary>
    string NetWorkState;
    /// <summary>
    /// 内外网信息
    /// </summary>
    string Info;
    /// <summary>
    /// 内网IP
    /// </summary>
    List<LanIPInfo> lanIPInfo = new List<LanIPInfo>();
    /// <summary>
    /// 外网IP
    /// </summary>
    WanIPInfo wanIPInfo = new WanIPInfo();
    /// <summary>
    /// 获取时间
    /// </summary>
    TimeInfo timeInfo = new TimeInfo();
    // Use this for initialization
    void Start()
    {
        timeInfo.time = DateTime.Now;
        timeInfo.isGetTime = true;

        // Each listener added here has a matching RemoveListener in OnDestroy, so none outlives
        // the component.
        Messenger.AddListener(OnShopLimitInfoHandleEvent, ESystemEventType.EN_GET_SHOP_LIMIT_ITEM_COMPLETE);

        //新手奖励到期
        Messenger.AddListener(OnStartNovicesRewardTime, EUIEventType.EN_UI_NOVICESREWARD_STARTTIME);
        Messenger.AddListener(OnEndNovicesRewardTime, EUIEventType.EN_UI_NOVICESREWARD_ENDTIME);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener(OnShopLimitInfoHandleEvent, ESystemEventType.EN_GET_SHOP_LIMIT_ITEM_COMPLETE);

        Messenger.RemoveListener(OnStartNovicesRewardTime, EUIEventType.EN_UI_NOVICESREWARD_STARTTIME);
        Messenger.RemoveListener(OnEndNovicesRewardTime, EUIEventType.EN_UI_NOVICESREWARD_ENDTIME);
    }

    void OnShopLimitInfoHandleEvent()
    {
        // The running ShowNowTime loop reads timeInfo.time on every tick, so it carries on from
        // this server value without restarting.
        timeInfo.time = ISingleton<CNetWorkDataManager>.Instance().NowTime;
        Calratec.CGameData.Instance().GetPlayerGameShopLog().NowDateTime = this.timeInfo.time;
        timeInfo.isGetTime = true;
    }

    void OnStartNovicesRewardTime()
    {
        // The reward data is set up before Update starts calling UpDateTime once per second.
        ISingleton<CSystemNovicesRewardDataManager>.Instance().InitData();
        isNovicesRewardTimeStart = true;
    }
    void OnEndNovicesRewardTime()
    {
        isNovicesRewardTimeStart = false;
    }

    /// <summary>
    /// isTimeStart is only ever set to false, so the clock coroutine starts at most once per
    /// component.
    /// </summary>
    bool isTimeStart = true;
    bool isNovicesRewardTimeStart = false;
    float deltatime_;

    void Update()
    {
        if (timeInfo.isGetTime && isTimeStart)
        {
            isTimeStart = false;
            StartCoroutine(ShowNowTime());
        }

        if (isNovicesRewardTimeStart)
        {
            // The check comes before the add, so the first UpDateTime call waits until at least 1
            // s has built up; with 0.4 s frames it fires on the fourth frame, and the 0.2 s over
            // is dropped by the reset to 0.
            if (deltatime_ >= 1f)
            {
                deltatime_ = 0f;
                ISingleton<CSystemNovicesRewardDataManager>.Instance().UpDateTime();
            }
            deltatime_ += Time.deltaTime;
        }
    }

    void OnGUI()
    {
        if (timeInfo.isGetTime)
        {
            // Info is rebuilt from the clock every frame, with the address added after it.
            Info = timeInfo.time.ToString("yyyy-MM-dd HH:mm:ss") + " ";
        }
        // Address stays empty until one of the public-IP lookups succeeds.
        if (wanIPInfo.isGetIP && wanIPInfo.Address.Length > 0)
        {
            Info += wanIPInfo.Address;
        }
        GUIStyle style = new GUIStyle();
        style.fontSize = 16;
        style.normal.textColor = Color.white;
        GUILayout.Label(Info, style);
    }
    /// <summary>
    /// 检测网络状态
    /// </summary>
    public void GetNetWorkState()
    {
        // Each NetworkReachability value maps to a readable status string.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NetWorkState = "无网络连接";
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            NetWorkState = "运营商网络连接";
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            NetWorkState = "局域网或Wifi网络连接";
        }
    }
    /// <summary>
    /// 获取本地信息
    /// </summary>
    public void GetLanIPInfo()
    {
        try
        {
            NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();  //获取所有网络接口
            foreach (NetworkInterface adapter in adapters)  //遍历网络接口
            {
                if (adapter.Supports(NetworkInterfaceComponent.IPv4))      //如果支持IPv4
                {
                    UnicastIPAddressInformationCollection UnicastIPInfoCol = adapter.GetIPProperties().UnicastAddresses;
                    if (UnicastIPInfoCol.Count > 0)
                    {
                        foreach (UnicastIPAddressInformation UnicatIPInfo in UnicastIPInfoCol)
                        {
                            // Only IPv4 addresses are kept, and each one adds an entry, so an
                            // adapter with two IPv4 addresses appears twice.
                            if (UnicatIPInfo.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                string address = adapter.GetPhysicalAddress().ToString();
                                if (address.Length > 0)
                                {
                                    // Inserting at 2, 5, 8, 11 and 14 counts in the colons already
                                    // added, so AABBCCDDEEFF becomes AA:BB:CC:DD:EE:FF.
                                    for (int i = 1; i < 6; i++)//12个字母每两个加个:号
                                    {
                                        address = address.Insert(3 * i - 1, ":");
                                    }
                                }
                                LanIPInfo lan = new LanIPInfo();
                                lan.Name = adapter.Name;   //获取适配器的名称
                                lan.LanIP = UnicatIPInfo.Address.ToString();  //获取适配器所绑定的内网IP
                                lan.Mac = address;
                                this.lanIPInfo.Add(lan);
                            }
                        }
                    }
                }
            }
            if (lanIPInfo.Count == 0)
            {
                IPAddress ip = new IPAddress(Dns.GetHostEntry(Dns.GetHostName()).AddressList[0].GetAddressBytes());
            }
        }
        catch (Exception e)
        {
            // Any failure while going through the adapters is logged, and the entries gathered so
            // far stay in lanIPInfo.
            Debug.Log("获取内网信息失败\n" + e);
        }
    }
    /// <summary>
    /// 获取公网IP--138
    /// </summary>
    private void GetWanIP_138IP()
    {
        // This starts the public-IP chain: this page first, then the second page if anything
        // fails.
        string path = @"http://www.ip138.com/ips138.asp";
        DownLoad(path, OnDownLoad_138IP);
    }
    private void OnDownLoad_138IP(string data, EDownLoadResult result)  //回调
    {
        // A failed download passes null data with a FAILED result, which reaches the else branch
        // through the result check.
        if (data != string.Empty && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            try
            {
                int index = data.IndexOf("您的IP地址是：[") + 9;  
                // Reading 15 characters covers the longest dotted IPv4 text; the closing bracket
                // found inside them gives the real length, which is then cut from the page.
                string ipWan = data.Substring(index, 15);  
                int end = ipWan.IndexOf("]");
                ipWan = data.Substring(index, end);

                index = data.IndexOf("来自：") + 3;
                // The location runs from after its marker up to the next <br/>; a missing marker
                // or end tag throws and goes to the catch.
                string adress = data.Substring(index);
                int end1 = adress.IndexOf("<br/>");
                adress = data.Substring(index, end1);    

                wanIPInfo.WanIP = ipWan;
                wanIPInfo.Address = adress;
                wanIPInfo.isGetIP = true;
            }
            catch (Exception e)
            {
                Debug.Log("查询IP138获取公网信息失败\n" + e);
                wanIPInfo.WanIP = string.Empty;
                wanIPInfo.Address = string.Empty;
                wanIPInfo.isGetIP = false;
                // On any parse failure the WAN fields are cleared and the second page is tried.
                GetWanIP_QQIP();
            }
        }
        else
        {
            Debug.Log("查询IP138获取公网信息失败\n");
            wanIPInfo.WanIP = string.Empty;
            wanIPInfo.Address = string.Empty;
            wanIPInfo.isGetIP = false;
            GetWanIP_QQIP();
        }
    }
    /// <summary>
    /// 获取公网IP----QQIP
    /// </summary>
    private void GetWanIP_QQIP()
    {
        string path = @"http://ip.qq.com";
        DownLoad(path, OnDownLoad_QQIP);
    }
    private void OnDownLoad_QQIP(string data, EDownLoadResult result)
    {
        if (data != string.Empty && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            try
            {
                int index = data.IndexOf("您当前的IP为：") + 26;
                // This uses the same 15-character window, here ending at the first '<'.
                string ipWan = data.Substring(index, 15);
                int end = ipWan.IndexOf("<");
                ipWan = data.Substring(index, end);

                index = data.IndexOf("该IP所在地为：") + 14;
                string adress = data.Substring(index);
                int end1 = adress.IndexOf("</span>");
                adress = data.Substring(index, end1);
                // Non-breaking-space entities in the location are changed into plain spaces.
                adress = adress.Replace("&nbsp;", " "); 

                wanIPInfo.WanIP = ipWan;
                wanIPInfo.Address = adress;
                wanIPInfo.isGetIP = true;
            }
            catch (Exception e)
            {
                Debug.Log("查询QQIP获取公网信息失败\n" + e);
                wanIPInfo.WanIP = string.Empty;
                wanIPInfo.Address = string.Empty;
                // This is the last IP source: on failure isGetIP stays false and nothing is added
                // to the on-screen text.
                wanIPInfo.isGetIP = false;
            }
        }
        else
        {
            Debug.Log("查询QQIP获取公网信息失败\n");
            wanIPInfo.WanIP = string.Empty;
            wanIPInfo.Address = string.Empty;
            wanIPInfo.isGetIP = false;
        }
    }
    private void GetTime_BaiduTime()      //获取百度时间 
    {
        // This starts the time chain: this page first, then the second page, and finally the local
        // clock.
        string path = @"http://open.baidu.com/special/time/";
        DownLoad(path, OnDownLoad_BaiduTime);
    }
    /// <summary>
    /// 获取百度时间
    /// </summary>
    /// <param name="data"></param>
    /// <param name="result"></param>
    private void OnDownLoad_BaiduTime(string data, EDownLoadResult result)
    {
        if (data != string.Empty && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            try
            {
                System.Text.RegularExpressions.Match match;
                // The pattern needs exactly 13 digits inside the call's brackets.
                match = System.Text.RegularExpressions.Regex.Match(data, "window.baidu_time\\(([0-9]{13})\\);");
                // 取得毫秒级时间
                string mathTime = match.Value.Substring(18);
                mathTime = mathTime.Substring(0, mathTime.Length - 2);
                // 转换成秒
                long yoursecond = Convert.ToInt64(mathTime) / 1000;
                DateTime dt_1970 = Convert.ToDateTime("1970-1-1 00:00:00");  //转换成C#的时间类型
                // The seconds are added to the Unix epoch and the result is moved forward 8 hours;
                // 1000000000000 ms gives 1000000000 s before the shift, and the integer division
                // drops anything below a second.
                dt_1970 = dt_1970.AddSeconds(yoursecond).AddHours(8);
                timeInfo.time = dt_1970;
                timeInfo.isGetTime = true;
            }
            catch (Exception e)
            {
                Debug.Log("获取百度时间失败\n" + e);
                timeInfo.isGetTime = false;
                // On failure the second time page is tried, and if that fails too the chain ends
                // on the local clock.
                GetTime_BeijingTime();
            }
        }
        else
        {
            timeInfo.isGetTime = false;
            GetTime_BeijingTime();
        }
    }

    private void GetTime_BeijingTime()      //获取北京时间 
    {
        string path = @"http://www.beijing-time.org/time.asp";
        DownLoad(path, OnDownLoad_BeijingTime);
    }
    /// <summary>
    /// 获取北京时间
    /// </summary>
    /// <param name="data"></param>
    /// <param name="result"></param>
    private void OnDownLoad_BeijingTime(string data, EDownLoadResult result)
    {
        if (data != string.Empty && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            try
            {
                // The body is read as ';'-separated assignments; after CRLF is removed, entries 1,
                // 2, 3, 5, 6 and 7 must hold the year, month, day, hour, minute and second keys,
                // and entry 4 is skipped.
                string[] strTime = data.Split(';');
                for (int i = 0; i < strTime.Length; i++)
                {
                    strTime[i] = strTime[i].Replace("\r\n", string.Empty);
                }
                string year = strTime[1].Substring(strTime[1].IndexOf("nyear=") + 6);
                string month = strTime[2].Substring(strTime[2].IndexOf("nmonth=") + 7);
                string day = strTime[3].Substring(strTime[3].IndexOf("nday=") + 5);
                string hour = strTime[5].Substring(strTime[5].IndexOf("nhrs=") + 5);
                string minute = strTime[6].Substring(strTime[6].IndexOf("nmin=") + 5);
                string second = strTime[7].Substring(strTime[7].IndexOf("nsec=") + 5);
                // The parts are joined as year-month-day hour:minute:second for DateTime.Parse; a
                // missing key or index throws and goes to the catch.
                timeInfo.time = DateTime.Parse(year + "-" + month + "-" + day + " " + hour + ":" + minute + ":" + second);
                timeInfo.isGetTime = true;
            }
            catch (Exception e)
            {
                Debug.Log("获取北京时间失败\n" + e);
                // Every failure here still sets isGetTime true with the local time, so this chain
                // always ends with a running clock.
                timeInfo.time = DateTime.Now;
                timeInfo.isGetTime = true;
            }
        }
        else
        {
            timeInfo.time = DateTime.Now;
            timeInfo.isGetTime = true;
        }
    }
    public void DownLoad(string path, Action<string, EDownLoadResult> onComplete)
    {
        StartCoroutine(DownLoadWeb(path, onComplete));
    }
    private IEnumerator DownLoadWeb(string path, Action<string, EDownLoadResult> onComplete)
    {
        WWW bundle = new WWW(path);
        yield return bundle;

        if (bundle.isDone && string.IsNullOrEmpty(bundle.error))
        {
            // The bytes are decoded with the platform's default encoding before the callback
            // parses them, and the WWW object is disposed only on this success path.
            string data = Encoding.Default.GetString(bundle.bytes);
            onComplete(data, EDownLoadResult.EN_DOWNLOAD_SUCESS);
            bundle.Dispose();
        }
        else
        {
            // On failure the callback gets null data with EN_DOWNLOAD_FAILED.
            onComplete(null, EDownLoadResult.EN_DOWNLOAD_FAILED);
        }
    }
    private IEnumerator ShowNowTime()
    {
        System.DateTime ts = timeInfo.time;
        // This endless loop ends only when isGetTime has become false, which it checks once per
        // second.
        for (int i = 0; ; i++)
        {
            if (timeInfo.isGetTime == true)
            {
                yield return new WaitForSeconds(1f);
                // The clock moves one second per WaitForSeconds(1f), which counts scaled time, so
                // it slows down or stops with Time.timeScale.
                timeInfo.time = timeInfo.time.AddSeconds(1);
                // The shop-log update is skipped when CGameData has no instance, but the network
                // manager gets the value every time.
                if (Calratec.CGameData.Instance() != null)
                {
                    Calratec.CGameData.Instance().GetPlayerGameShopLog().NowDateTime = this.timeInfo.time;
                }
                ISingleton<CNetWorkDataManager>.Instance().NowTime = timeInfo.time;
            }
            else
            {
                break;
            }
        }
    }
}
