/*
 * Decides how a player is logged in, either as a device-bound visitor or through a channel
 * account, and then loads the matching save into CGameData. It keeps a choice between local saved
 * data and server data. The constructor routes five network reply types to private handlers. Those
 * handlers and the public entry points (GotoLogin, YouKeLogin, NetEaseLogin, SendCheckLogin,
 * GetYouKeOrLogin) share LoginId_, IsNewAccoundId, IsHaveLastLogin_ and the global
 * CGlobleConfig.IsLoginNetEase flag. Most paths end the same way: they install a CGameData
 * instance read from CGameDataConfig, broadcast a start-game or scene-info event, and upload the
 * pending game log.
 */
using System;
using UnityEngine;
using Sellelio.Unity.Net.Client;
using pb_message;
using Calratec;

public class CSystemLoginDataManager : ISingleton<CSystemLoginDataManager>
{
    //男/女
    public string UID = "test-uid-0001";
    /// <summary>
    /// SessionID and DeviceID, together with UID, start as the first of the two fixed credential
    /// sets that TestNetEaseUser switches between; no other method in this class reads these three
    /// fields.
    /// </summary>
    public string SessionID = "<SESSION_ID_1>";
    public string DeviceID = "test-device-0001-sandbox-d";

    /// <summary>
    /// Holds the server player id of the current login, parsed from replies or taken from the
    /// last-login record. The value -1 sends SendLoginToServer down its fresh-local-profile branch
    /// instead of a server login.
    /// </summary>
    public int LoginId_ = 0;
    public bool IsEnterGame_ = false; //是否进入游戏
    public bool IsHaveServerData_ = false;
    /// <summary>
    /// Set only by OnCheckUserLoginHandleEvent, true when the server returned player id -1.
    /// NetEaseLogin reads it to choose its branch, and OnLoginCompleteHandleEvent reads it to
    /// decide whether to mark the tutorial as finished.
    /// </summary>
    public bool IsNewAccoundId = false;
    /// <summary>
    /// Most successful paths set this true. GotoLogin clears it when no last-login record exists,
    /// and YouKeLogin branches on it when no matching local log is found.
    /// </summary>
    public bool IsHaveLastLogin_ = false; //是否有上次的登陆日志

    public CSystemLoginDataManager()
    {
        // Each handler is registered when the instance is constructed, so replies of these five
        // command types only reach this class once the singleton has been created.
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_REGISTER, OnRegisterHandleEvent);  
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOGIN, OnLoginCompleteHandleEvent); 
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_CHECK_USER, OnCheckUserLoginHandleEvent);
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_CHECK_LOGTIME, OnCheckGameLogHandleEvent);
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_GET_VISITOR_PID, OnGetVisitorPidHandleEvent);
    }

    /// <summary>
    /// Toggle for TestNetEaseUser. It starts false, so the first call takes the else branch and
    /// selects the same set the fields were initialised with. The second call switches to the other
    /// set, and later calls alternate.
    /// </summary>
    private bool IsCheck = false;
    //选择登录账号
    public void TestNetEaseUser()
    {
        if (IsCheck == true)
        {
             IsCheck = false;
            //v帐号
            UID = "test-uid-0002";
            SessionID = "<SESSION_ID_2>";
            DeviceID = "test-device-0002-sandbox-d";
        }else
        {
            IsCheck = true;
            //男/女
            UID = "test-uid-0001";
            SessionID = "<SESSION_ID_1>";
            DeviceID = "test-device-0001-sandbox-d";
        }
    }
    
    /// <summary>
    /// Handles the server's answer to a visitor player-id lookup. The id arrives as a string, and
    /// "-1" means the server has no player for this device.
    /// </summary>
    private void OnGetVisitorPidHandleEvent(ProtobufCommand command)
    {
        //得到用户信息成功后，发送验证   
        Debug.Log("获取的游客ID=====" + ((GetVisitorPidMsg)command.Object).player_id + "       " + LoginId_);

        // The string is compared before any int.Parse call, so "-1" never reaches parsing on this
        // branch. A non-numeric id other than "-1" would make int.Parse in the else branch throw.
        if (((GetVisitorPidMsg)command.Object).player_id.Equals("-1"))
        {
            Debug.Log("当前服务器上没有");
            CGlobleConfig.IsLoginNetEase = false;
            // A result of zero or more reuses the saved player data and uploads its log. Only a
            // negative result also stamps the creation and login times and adds the three
            // first-run log entries before uploading.
            if (ISingleton<CGameDataConfig>.Instance().IsHaveGameLog() >= 0)
            {
                Debug.Log("有日志，进行上传日志校验日志是否合法");

                // CGameData is installed before the broadcast, so listeners of EN_GOTO_START_GAME
                // see the loaded save.
                CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
                Messenger.Broadcast(ESystemEventType.EN_GOTO_START_GAME);
                IsHaveLastLogin_ = true;
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            }
            else
            {
                CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
                // Times are written as "yyyy-MM-dd HH:mm:ss" in 24-hour local time.
                // OnCheckGameLogHandleEvent later reads log CreateTime values back with
                // DateTime.Parse.
                CGameData.Instance().GetPlayerDeviceData().CreateTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                CGameData.Instance().GetPlayerDeviceData().LoginTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                IsHaveLastLogin_ = true;

                //添加"创建账户日志"，"激活游戏日志"，"创建角色日志"
                CGameData.Instance().GetWriteGameLogMgr().CreateCreateAccountLog(CGlobleConfig.strUdid, CGlobleConfig.strUdid);
                CGameData.Instance().GetWriteGameLogMgr().CreateActivationLog();
                CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();
                Messenger.Broadcast(ESystemEventType.EN_GOTO_START_GAME);                
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            }
        }
        else
        {
            CGlobleConfig.IsLoginNetEase = false;
            LoginId_ = int.Parse(((GetVisitorPidMsg)command.Object).player_id);
            // This test needs a strictly positive result, unlike the >= 0 test in the "-1" branch
            // above, so a result of zero falls through to the clear-and-login path.
            if (ISingleton<CGameDataConfig>.Instance().IsHaveGameLog() > 0)
            {
                //有日志数据
                if (LoginId_ == ISingleton<CGameDataConfig>.Instance().ReadPlayerData().PlayerDeviceData_.UseID)
                {
                    //有数据，获取服务器日志时间，进行比较
                    SendGameLogTimeToServer();
                }
                else
                {
                    ISingleton<CGameDataConfig>.Instance().ClearData();
                    // Re-parses the same reply field, so LoginId_ keeps the value already set
                    // above.
                    LoginId_ = int.Parse(((GetVisitorPidMsg)command.Object).player_id);
                    SendLoginToServer();
                }
            }
            else
            {
                //无日志数据,进行登录获取服务器数据
                ISingleton<CGameDataConfig>.Instance().ClearData();
                LoginId_ = int.Parse(((GetVisitorPidMsg)command.Object).player_id);
                SendLoginToServer();
            }
        }
    }
    //注册       
    private void OnRegisterHandleEvent(ProtobufCommand command)
    {
        // Copies the new player id into both LoginId_ and the device data of the current
        // CGameData, so a CGameData instance must already be installed when this reply arrives.
        Player Msg = (Player)command.Object;
        Debug.Log("Msg.id ====" + Msg.id);
        LoginId_ = int.Parse(Msg.id);
        CGameData.Instance().GetPlayerDeviceData().UseID = int.Parse(Msg.id);
        CGameData.Instance().GetPlayerDeviceData().Account_id = Msg.account_id;
        CGameData.Instance().GetPlayerDeviceData().Old_Account_id = Msg.old_accountid;
        IsHaveLastLogin_ = true;
        Debug.Log("CGameData.Instance().GetPlayerDeviceData().Account_id       " + CGameData.Instance().GetPlayerDeviceData().Account_id);
        Debug.Log("注册日志上传成功!");
        CGlobleConfig.IsLoginSuccess = true;
        // Marks the login as successful, then calls ClearScenGameLog on the network data manager.
        ISingleton<CNetWorkDataManager>.Instance().ClearScenGameLog();
    }

    //检测验证登录       
    private void OnCheckUserLoginHandleEvent(ProtobufCommand command)
    {
        //验证成功后，进行登录
        CheckUserMsg Msg = (CheckUserMsg)command.Object;
        Debug.Log("Msg == " + Msg.code + "   " + Msg.player_id + "   " + Msg.subcode + "   " + Msg.status);
        // Only code "200" is acted on. Any other code leaves every field unchanged and broadcasts
        // nothing, so the login flow does not advance past this reply.
        if (Msg.code == "200")
        {
            Debug.Log("验证成功!玩家进行登录或者注册");
            LoginId_ = int.Parse(Msg.player_id);
            Debug.Log("LoginId ==  " + LoginId_);

            int AccoundId = ISingleton<CGameDataConfig>.Instance().ReadPlayerData().GetPlayerDeviceData().UseID;
            // Example: a stored UseID of 42 and a server id of 57 means a different account is now
            // signed in, so the flag is set and the local save is wiped. A stored -1 means no
            // local account exists and is never cleared here.
            if (AccoundId != -1 && LoginId_ != AccoundId)
            {
                CGlobleConfig.IsLoginNetEase = true;
                ISingleton<CGameDataConfig>.Instance().ClearData();
            }
            // Both branches broadcast the same event and differ only in IsNewAccoundId, which
            // carries the server's "no player" (-1) answer forward to NetEaseLogin.
            if(LoginId_ == -1)
            {
                IsNewAccoundId = true;
                Messenger.Broadcast(ESystemEventType.EN_USER_CHECK_DONE);
            }
            else
            {
                IsNewAccoundId = false;
                Messenger.Broadcast(ESystemEventType.EN_USER_CHECK_DONE);
            }
        }
    }   

    //登录回调 
    private void OnLoginCompleteHandleEvent(ProtobufCommand command)
    {
        Debug.Log("登录成功");
        // The log state is sampled before the CGameData instance is replaced, and it is used below
        // to decide the tutorial flag.
        int ret = ISingleton<CGameDataConfig>.Instance().IsHaveGameLog();
        CGlobleConfig.IsLoginSuccess = true;
        Player Msg = (Player)command.Object;
        // The previous CGameData is destroyed before a fresh instance is read from storage, so the
        // fields below overwrite a freshly read save rather than a stale one.
        if(CGameData.Instance() != null)
        {
            CGameData.Instance().Destroy();
        }
        CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
        // An existing account (the server returned a real id) combined with an IsHaveGameLog
        // result of -1 marks the newbie guide as already finished.
        if (IsNewAccoundId == false && ret == -1)
        {
            //当前是老用户
            //此时当前登录的PID为老用户自己所属的PID
            CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide = true;
        }
        LoginId_ = int.Parse(Msg.id);
        // The SDK session is copied only for channel logins; visitor logins keep whatever
        // SessionId the save held.
        if (CGlobleConfig.IsLoginNetEase == true)
        {
            CGameData.Instance().GetPlayerDeviceData().SessionId = BrivoRix.Unity3d.SdkU3d.getPropStr("SESSION");
        }

        CGameData.Instance().GetPlayerDeviceData().UseID = LoginId_;
        CGameData.Instance().GetPlayerDeviceData().Account_id = Msg.account_id;
        CGameData.Instance().GetPlayerDeviceData().Old_Account_id = Msg.old_accountid;
        CGameData.Instance().BuyDiamond = Msg.yuanbao;
        CGameData.Instance().FreeDiamond = Msg.free_yuanbao;

        // Unspent points are the level minus every allocated point. Example: level 10 with metals
        // 2, wood 1, soil 0, water 0, fire 1 and immortal 1 gives 10 − 5 = 5.
        CGameData.Instance().GetCrystalData().PropertyCount = (Msg.level - Msg.metals - Msg.wood - Msg.water - Msg.fire - Msg.soil - Msg.immortal);
        CGameData.Instance().GetCrystalData().Level = Msg.level;
        CGameData.Instance().GetCrystalData().Exp = Msg.exp;
        // The slot order is metals, wood, soil, water, fire, immortal. This differs from the
        // reply's field order, so any code indexing PropertyAddList must use this mapping.
        CGameData.Instance().GetCrystalData().PropertyAddList[0] = Msg.metals;
        CGameData.Instance().GetCrystalData().PropertyAddList[1] = Msg.wood;
        CGameData.Instance().GetCrystalData().PropertyAddList[2] = Msg.soil;
        CGameData.Instance().GetCrystalData().PropertyAddList[3] = Msg.water;
        CGameData.Instance().GetCrystalData().PropertyAddList[4] = Msg.fire;
        CGameData.Instance().GetCrystalData().PropertyAddList[5] = Msg.immortal;
        CGameData.Instance().GetCrystalData().Strength = Msg.hungry;
        CGameData.Instance().LifeNum = Msg.power;
        CGameData.Instance().DataTime = Msg.off_line_time;
        CGameData.Instance().DownLoadGift = Msg.down_load_step;
        Debug.Log("当前体力：    " + CGameData.Instance().LifeNum + "  消化时间:" + CGameData.Instance().DataTime);

        Debug.Log("喂食时间:" + Msg.feed_time  + "    Strength:  " + CGameData.Instance().GetCrystalData().Strength);
        CGameData.Instance().GetCrystalData().DataTime = Msg.feed_time;
        CGameData.Instance().GetCrystalData().BuyStengthNumber = Msg.feed_times;
        CGameData.Instance().MaxEnergyNum = Msg.max_energy_num;

        Debug.Log("msg.unlockCustom == " + Msg.unlock_custom);
        // The server's unlock count is one ahead of the win level. Example: unlock_custom 5 stores
        // WinLevel 4, and then UpdateWinLevel runs on that value.
        CGameData.Instance().GetSceneProgress().WinLevel = (Msg.unlock_custom - 1);
        CGameData.Instance().GetSceneProgress().UpdateWinLevel();

        // These two calls run only after every crystal field above has been filled from the reply.
        CGameData.Instance().GetCrystalData().SetLastLevel();
        CGameData.Instance().GetCrystalData().InitSkill();

        // The last step asks the server for the player's scene progress, after all player fields
        // are in place.
        ISingleton<CNetWorkDataManager>.Instance().GetPlayerSceneProcess();
    }
    /// <summary>
    /// Builds a login request with a fixed channel string and the current local time. It is sent
    /// with command id 1001 and the given player id.
    /// </summary>
    public void SendLogin(int loginid)
    {
        LoginReq Msg = new LoginReq();
        Msg.channel = "netease";
        Msg.c_time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        int ID = 1001;
        CNetWorkManager.GetInstance().SendObject<LoginReq>(Msg, ID, loginid);
    }
    /// <summary>
    /// Sends nothing; it only sets the global mode. An argument of 1 selects visitor login, and any
    /// other value selects channel login.
    /// </summary>
    public void Login(int uid)
    {
        if (uid == 1)
        {
            //登录游客号
            CGlobleConfig.IsLoginNetEase = false;
            Debug.Log("正在申请游客登录");
        }
        else
        {
            CGlobleConfig.IsLoginNetEase = true;
            Debug.Log("正在申请易信登录");
        }
    }

    /// <summary>
    /// Builds the account check request entirely from SDK properties. It also stores the composed
    /// account id and session id in CGlobleConfig for later use.
    /// </summary>
    public void SendCheckLogin()
    {
        CGlobleConfig.IsLoginNetEase = true;
        Debug.Log("发送验证");
        //发送验证
        CheckUserReq Msg = new CheckUserReq();

        Msg.app_channel = BrivoRix.Unity3d.SdkU3d.getChannel();
        Msg.channel = BrivoRix.Unity3d.SdkU3d.getChannel();
        Msg.channel_gameid = "g0";
        Msg.deviceid = BrivoRix.Unity3d.SdkU3d.getPropStr("DEVICE_ID");
        Msg.platform = BrivoRix.Unity3d.SdkU3d.getPlatform();
        string channel = BrivoRix.Unity3d.SdkU3d.getChannel();  //渠道类型,wangyi
        string uin = (BrivoRix.Unity3d.SdkU3d.getPropStr("UIN") != null ? BrivoRix.Unity3d.SdkU3d.getPropStr("UIN") : "0");    //用户id
        if (uin == string.Empty)
        {
            uin = "0";
        }
        string plt = BrivoRix.Unity3d.SdkU3d.getPlatform() != null ? BrivoRix.Unity3d.SdkU3d.getPlatform() : string.Empty; //平台类型, ios
        string devId = BrivoRix.Unity3d.SdkU3d.getPropStr("DEVICE_ID") != null ? BrivoRix.Unity3d.SdkU3d.getPropStr("DEVICE_ID") : "0"; //设备id            
        string str_accId = uin + "@" + plt + "." + channel + ".win.163.com";
        Msg.sdk_uid = str_accId;

        Msg.sessionid = BrivoRix.Unity3d.SdkU3d.getPropStr("SESSION");
        Msg.version = "1.0";

        CGlobleConfig.strAccoundid = Msg.sdk_uid;
        CGlobleConfig.strSessionid = Msg.sessionid;
        Debug.Log("SendCheckLogin strAccoundid:" + CGlobleConfig.strAccoundid);
        int ID = 1012;
        // -1 is passed as the player id because no id is known until the check reply returns one.
        CNetWorkManager.GetInstance().SendObject<CheckUserReq>(Msg, ID, -1);
    }

    /// <summary>
    /// True keeps the existing visitor save under the channel login; false discards it and starts a
    /// fresh profile with first-run log entries.
    /// </summary>
    public void GetYouKeOrLogin(bool flag)
    {
        if (flag == true)
        {
            Debug.Log("确定使用游客信息");
            CGlobleConfig.IsLoginNetEase = false;
            // The save is loaded into memory before ClearData runs. The session keeps playing the
            // visitor data while the stored copy is cleared, and SaveTime then writes again.
            CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
            CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();
            ISingleton<CGameDataConfig>.Instance().ClearData();
            
            CGlobleConfig.IsLoginNetEase = true;
            CGameData.Instance().SaveTime();
            // Without a network, the start event is not broadcast and the log is only saved
            // locally through SaveWriteGameLogData.
            if (CNetWorkManager.GetInstance().IsHaveNetWork())
            {
                IsHaveLastLogin_ = true;                
                Messenger.Broadcast(ESystemEventType.EN_GOTO_START_GAME);
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
                Debug.Log("上传用户日志");
            }
            else
            {
                Debug.Log("没有网络登录游戏");
                CGameData.Instance().SaveWriteGameLogData();
            }
        }
        else
        {
            Debug.Log("不使用游客信息,自己创建存档");
            CGlobleConfig.IsLoginNetEase = true;
            // Clearing happens before the read, so ReadPlayerData returns the cleared save, and
            // that becomes the new profile.
            ISingleton<CGameDataConfig>.Instance().ClearData();
            CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
            CGameData.Instance().GetPlayerDeviceData().CreateTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            CGameData.Instance().GetPlayerDeviceData().LoginTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            IsHaveLastLogin_ = true;

            string channel = BrivoRix.Unity3d.SdkU3d.getChannel();  //渠道类型,wangyi
            string uin = (BrivoRix.Unity3d.SdkU3d.getPropStr("UIN") != null ? BrivoRix.Unity3d.SdkU3d.getPropStr("UIN") : "0");    //用户id
            if (uin == string.Empty)
            {
                uin = "0";
            }

            string plt = BrivoRix.Unity3d.SdkU3d.getPlatform() != null ? BrivoRix.Unity3d.SdkU3d.getPlatform() : string.Empty; //平台类型, ios
            string devId = BrivoRix.Unity3d.SdkU3d.getPropStr("DEVICE_ID") != null ? BrivoRix.Unity3d.SdkU3d.getPropStr("DEVICE_ID") : "0"; //设备id
            string str_accId = uin + "@" + plt + "." + channel + ".win.163.com";

            //添加"创建账户日志"，"激活游戏日志"，"创建角色日志"
            CGameData.Instance().GetWriteGameLogMgr().CreateCreateAccountLog(str_accId, str_accId);
            CGameData.Instance().GetWriteGameLogMgr().CreateActivationLog();
            CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();
            
            IsHaveLastLogin_ = true;                      
            Messenger.Broadcast(ESystemEventType.EN_GOTO_START_GAME);
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            Debug.Log("上传用户日志");
        }
    }

    /// <summary>
    /// A LoginId_ of -1 means the server has no player, so a new local profile is built and its
    /// first-run logs are uploaded. Any other id is sent to the server through SendLogin.
    /// </summary>
    public void SendLoginToServer()
    {
        if(LoginId_ == -1)
        {
            // The old instance is destroyed and the store cleared before reading, so nothing from
            // a previous player carries over.
            if (CGameData.Instance() != null)
            {
                CGameData.Instance().Destroy();
            }

            ISingleton<CGameDataConfig>.Instance().ClearData();
            CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
            CGameData.Instance().GetPlayerDeviceData().CreateTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            CGameData.Instance().GetPlayerDeviceData().LoginTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_ = true;


            string channel = BrivoRix.Unity3d.SdkU3d.getChannel();  //渠道类型,wangyi
            string uin = (BrivoRix.Unity3d.SdkU3d.getPropStr("UIN") != null ? BrivoRix.Unity3d.SdkU3d.getPropStr("UIN") : "0");    //用户id
            if (uin == string.Empty)
            {
                uin = "0";
            }

            string plt = BrivoRix.Unity3d.SdkU3d.getPlatform() != null ? BrivoRix.Unity3d.SdkU3d.getPlatform() : string.Empty; //平台类型, ios
            string devId = BrivoRix.Unity3d.SdkU3d.getPropStr("DEVICE_ID") != null ? BrivoRix.Unity3d.SdkU3d.getPropStr("DEVICE_ID") : "0"; //设备id
            string str_accId = uin + "@" + plt + "." + channel + ".win.163.com";

            //添加"创建账户日志"，"激活游戏日志"，"创建角色日志"
            CGameData.Instance().GetWriteGameLogMgr().CreateCreateAccountLog(str_accId, str_accId);
            CGameData.Instance().GetWriteGameLogMgr().CreateActivationLog();
            CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();

            IsHaveLastLogin_ = true;          
            Messenger.Broadcast(ESystemEventType.EN_GOTO_START_GAME);
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            Debug.Log("上传用户日志");
        }else
        {
            SendLogin(LoginId_);
        }
    }
    /// <summary>
    /// Broadcasts the check-done event directly, without contacting the server.
    /// </summary>
    public void LoginLocal()
    {
        Messenger.Broadcast(ESystemEventType.EN_USER_CHECK_DONE);
    }

    /// <summary>
    /// Chooses between the local log and the server data by comparing the newest local log entry
    /// with the server's log time.
    /// </summary>
    public void OnCheckGameLogHandleEvent(ProtobufCommand command)
    {
        //得到游戏日志验证结果
        GetCTimeMsg Msg = (GetCTimeMsg)command.Object;
        Debug.Log("服务器日志时间为：" + Msg.c_time);
        DateTime sertime = DateTime.Parse(Msg.c_time);
        int index = ISingleton<CGameDataConfig>.Instance().ReadGameLog(0).LogList.Count;
        // An empty local log list always defers to the server and returns before any index is
        // read, which avoids LogList[-1].
        if(index == 0)
        {
            ReadyUseLocalOrServer(false);
            return;
        }
        string clocktime = ISingleton<CGameDataConfig>.Instance().ReadGameLog(0).LogList[index - 1].CreateTime;
        // Only a strictly newer local entry wins. Example: local 12:00:05 against server 12:00:00
        // gives 5 seconds, so local data is kept. Equal times give 0, so server data is used.
        if (DateTime.Parse(clocktime).Subtract(sertime).TotalSeconds > 0)
        {
            ReadyUseLocalOrServer(true) ;
        }else
        {
            ReadyUseLocalOrServer(false);
        }
    }

    //發送給服務器，檢驗日志與服務里是否一樣
    private void SendGameLogTimeToServer()
    {
        ISingleton<CNetWorkDataManager>.Instance().GetServerLogTime();
    }

    //得到之前的日志与服务器的时间之后
    public void ReadyUseLocalOrServer(bool IsLocal)
    {
        Debug.Log("检验出是否用本地日志!");
        if (IsLocal == true)
        {
            Debug.Log("用本地日志");
            Debug.Log("上传本地日志");
            CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
            IsHaveLastLogin_ = true;
            Messenger.Broadcast(ESystemEventType.EN_GOTO_START_GAME);
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
        }
        else
        {
            Debug.Log("不使用本地日志,则进行登录获取服务器数据");
            SendLoginToServer();
        }
    }


    public void YouKeLogin()
    {
        Debug.Log("检验是否有本地游客登录");

        // Order-channel setup runs on every call, but product registration depends on
        // CGlobleConfig.IsRegisterProduct, which this class never sets.
        ISingleton<CGameOrderManager>.Instance().InitOrderChannelID();
        if (!CGlobleConfig.IsRegisterProduct)
        {
            ISingleton<CGameOrderManager>.Instance().RegisterProductbyChannel();
        }
        CGlobleConfig.IsLoginNetEase = false;
        // Both conditions must hold: a positive log state, and a stored UseID equal to LoginId_
        // (which GotoLogin fills from the last-login record).
        if ((ISingleton<CGameDataConfig>.Instance().IsHaveGameLog() > 0) && (ISingleton<CGameDataConfig>.Instance().ReadPlayerData().GetPlayerDeviceData().UseID == LoginId_) )
        {
            Debug.Log("有本地日志");
            if (CNetWorkManager.GetInstance().IsHaveNetWork())
            {
                //根据UID拿到服务器PID
                ISingleton<CNetWorkDataManager>.Instance().GetServerYouKePlayerId(CGlobleConfig.strUdid, ISingleton<CGameDataConfig>.Instance().ReadPlayerData().GetPlayerDeviceData().UseID);
            }
            else
            {
                Debug.Log("网络异常，进行登录");
                CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
                CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();
                CGameData.Instance().GetPlayerDeviceData().CreateTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                CGameData.Instance().GetPlayerDeviceData().LoginTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // Offline paths broadcast EN_GET_SCENE_INFO_COMPLETE instead of EN_GOTO_START_GAME
                // and upload nothing.
                Messenger.Broadcast(ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);
            }
        }
        else
        {
            Debug.Log("本地没有日志");
            // A log state of exactly zero counts as a previous local login, even if GotoLogin
            // found no last-login record.
            if(ISingleton<CGameDataConfig>.Instance().IsHaveGameLog() == 0)
            {
                IsHaveLastLogin_ = true;
            }
            if (IsHaveLastLogin_)
            {
                Debug.Log("在本地登录过");
                if (CNetWorkManager.GetInstance().IsHaveNetWork())
                {
                    CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
                    CGameData.Instance().GetPlayerDeviceData().LoginTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();
                    Messenger.Broadcast(ESystemEventType.EN_GOTO_START_GAME);
                    ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
                }
                else
                {
                    Debug.Log("网络异常，进行登录");
                    CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
                    CGameData.Instance().GetPlayerDeviceData().LoginTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();
                    Messenger.Broadcast(ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);
                }
            }
            else
            {
                Debug.Log("在本地没有登录过");
                if (CNetWorkManager.GetInstance().IsHaveNetWork())
                {
                    Debug.Log("有网络，发送验证，判断服务器上面是否有账户记录");
                    IsHaveLastLogin_ = true;
                    CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
                    CGameData.Instance().GetPlayerDeviceData().CreateTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    CGameData.Instance().GetPlayerDeviceData().LoginTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    // NowTime on the network data manager is reset only on the two first-login
                    // branches.
                    ISingleton<CNetWorkDataManager>.Instance().NowTime = System.DateTime.Now;

                    CGameData.Instance().GetWriteGameLogMgr().CreateCreateAccountLog(CGlobleConfig.strUdid, CGlobleConfig.strUdid);
                    CGameData.Instance().GetWriteGameLogMgr().CreateActivationLog();
                    CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();

                    IsHaveLastLogin_ = true;
                    Messenger.Broadcast(ESystemEventType.EN_GOTO_START_GAME);
                    ISingleton<CNetWorkDataManager>.Instance().SendGameLog();

                }
                else
                {
                    Debug.Log("没有网络，进行本地登录");
                    CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
                    CGameData.Instance().GetPlayerDeviceData().CreateTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    CGameData.Instance().GetPlayerDeviceData().LoginTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    ISingleton<CNetWorkDataManager>.Instance().NowTime = System.DateTime.Now;

                    CGameData.Instance().GetWriteGameLogMgr().CreateCreateAccountLog(CGlobleConfig.strUdid, CGlobleConfig.strUdid);
                    CGameData.Instance().GetWriteGameLogMgr().CreateActivationLog();
                    CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();
                    Messenger.Broadcast(ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);

                }
            }
        }
    }

    /// <summary>
    /// Has three outcomes: a matching local log compares timestamps with the server, a known
    /// account without a matching log reuses or downloads data, and a new account may adopt the
    /// visitor save.
    /// </summary>
    public void NetEaseLogin()
    {
        Debug.Log("有渠道登录信息");
        Debug.Log("是否有该帐号对应的本地渠道日志");
        ISingleton<CGameOrderManager>.Instance().InitOrderChannelID();
        if (!CGlobleConfig.IsRegisterProduct)
        {
            ISingleton<CGameOrderManager>.Instance().RegisterProductbyChannel();
        }
        CGlobleConfig.IsLoginNetEase = true;
        Debug.Log(ISingleton<CGameDataConfig>.Instance().ReadPlayerData().GetPlayerDeviceData().UseID);
        if ((ISingleton<CGameDataConfig>.Instance().IsHaveGameLog() > 0) && (ISingleton<CGameDataConfig>.Instance().ReadPlayerData().GetPlayerDeviceData().UseID == LoginId_))
        {
            Debug.Log("有对应的日志,判断当前本地日志跟网络渠道日志，哪个新？");
            if (CNetWorkManager.GetInstance().IsHaveNetWork())
            {
                Debug.Log("发送最新的日志时间给服务端进行验证");
                SendGameLogTimeToServer();
            }
            else
            {
                Debug.Log("网络异常，本地进入游戏");
                CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
                // The loaded save's UseID is overwritten with the channel id, so later uploads
                // carry the current account.
                CGameData.Instance().GetPlayerDeviceData().UseID = LoginId_;
                CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();
                Messenger.Broadcast(ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);
            }
        }
        else if(IsNewAccoundId == false)
        {
            Debug.Log("是否上次有在这里登录过？");
            if (IsHaveLastLogin_)
            {
                Debug.Log("上次登录过，但是当前没有日志,进行请求每日签到，邮件，商城等");
                CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
                CGameData.Instance().GetPlayerDeviceData().UseID = LoginId_;
                CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();
                Messenger.Broadcast(ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);
            }
            else
            {
                Debug.Log("本地没有登录记录，就下载服务器数据");
                SendLoginToServer();
            }
        }
        else
        {
            Debug.Log("是新用户，检验是否有游客日志");
            CGlobleConfig.IsLoginNetEase = false;
            // The visitor mode flag stays false only while the prompt is pending. A negative log
            // state restores channel mode and logs in through SendLoginToServer.
            if (ISingleton<CGameDataConfig>.Instance().IsHaveGameLog() >= 0)
            {
                Debug.Log("有游客日志，提示玩家是否使用游客日志登录");
                Messenger.Broadcast(ESystemEventType.EN_USER_YOUKE_TO_LOGIN);                
            }
            else
            {
                CGlobleConfig.IsLoginNetEase = true;
                Debug.Log("没有游客日志,进行登录获取服务器数据");
                SendLoginToServer();
            }
        }
    }

    /// <summary>
    /// Returns the last login's player id only when it was a channel login. Visitor logins and a
    /// missing record both return 0, but only a missing record (UserID 0) clears IsHaveLastLogin_.
    /// </summary>
    public int GotoLogin()
    {
        CLastLoginData data = ISingleton<CGameDataConfig>.Instance().ReadLastLoginData();

        Debug.Log("判断是否有上次的登录信息");
        Debug.Log(data.UserID);
        if (data.UserID != 0)
        {
            Debug.Log("有登录信息！判断上次登录的是否是渠道帐号信息");
            if (data.IsLoginNetEase == true)
            {
                // Both non-zero branches copy UserID into LoginId_, so YouKeLogin and NetEaseLogin
                // can compare it with the stored UseID.
                LoginId_ = data.UserID;
                CGlobleConfig.IsLoginNetEase = data.IsLoginNetEase;
                IsHaveLastLogin_ = true;
                return LoginId_;
            }
            else
            {
                LoginId_ = data.UserID;
                IsHaveLastLogin_ = true;
                CGlobleConfig.IsLoginNetEase = false;
                Debug.Log("上次登录的为游客登录");
                return 0;                
            }
        }
        else
        {
            Debug.Log("没有上次登录的信息");
            IsHaveLastLogin_ = false;
            return 0;
        }
    }
}
