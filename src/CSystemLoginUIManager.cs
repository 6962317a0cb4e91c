/*
 * Drives the login screen. Start wires the buttons to two handlers, subscribes to the system
 * events that carry login forward, and picks the screen state from whether a session has already
 * entered the game. The events chain: login done sends a check, and check done may start the
 * SDK-side login. Scene info complete then marks the session logged in and saves last-login data,
 * while logout-done resets flags and buttons. The enter-game click either loads the "Audio2"
 * bundle first or goes straight to the newbie scene or the world panel. OnDestroy removes every
 * listener that Start adds.
 */
using UnityEngine;
using System;

public class CSystemLoginUIManager : CBaseWindow
{
    public GameObject EnterYouKeGameButton_;  //进入西游游客
    public GameObject EnterYiXinGameButton_;  //进入易信版
    public GameObject EnterGameButton_;       //进入游戏的按钮
    public GameObject ReturnLoginButton_;     //切换账号
    public GameObject SettingButton_;
    public GameObject HelpButton_;       
    /// <summary>
    /// Guards OnGetSceneDataHandleEvent so its login-success work runs once per session; LogOut and
    /// LoginOutCallBack set it back to false.
    /// </summary>
    private bool IsGetInfoComplete_ = false;
    /// <summary>
    /// Starts at -1, so the first dialog index (0 or 1) always differs from it; OnDialogCallBack
    /// then ignores a repeat of the last index it handled.
    /// </summary>
    private int ClickIndex_ = -1;
	// Use this for initialization
	void Start ()
	{
	    // Only the two login buttons get onPress handlers, which resolve to the (GameObject, bool)
	    // overload; all six buttons get onClick.
	    UIEventListener.Get(EnterYouKeGameButton_).onPress += OnButtonCallBack;
        UIEventListener.Get(EnterYiXinGameButton_).onPress += OnButtonCallBack;
        UIEventListener.Get(EnterYouKeGameButton_).onClick += OnButtonCallBack; 
        UIEventListener.Get(EnterYiXinGameButton_).onClick += OnButtonCallBack; 
        UIEventListener.Get(EnterGameButton_).onClick += OnButtonCallBack;   
        UIEventListener.Get(ReturnLoginButton_).onClick += OnButtonCallBack; 
        UIEventListener.Get(SettingButton_).onClick += OnButtonCallBack; 
        UIEventListener.Get(HelpButton_).onClick += OnButtonCallBack; 

        // Each listener added here has a matching RemoveListener in OnDestroy; a listener added
        // without one would keep calling into this component after it is destroyed.
        Messenger.AddListener(LonginDoneCallBack, ESystemEventType.EN_USER_LOGIN_DONE);
        Messenger.AddListener(LoginOutCallBack, ESystemEventType.EN_USER_LOGOUT_DONE);
        Messenger.AddListener(OnCheckLoginCompleteCallBack, ESystemEventType.EN_USER_CHECK_DONE);
        Messenger.AddListener(OnUserYouKeToLoginCallBack, ESystemEventType.EN_USER_YOUKE_TO_LOGIN);
         Messenger.AddListener(OnGetRecordHandleEvent, ESystemEventType.EN_GET_RECORD_COMPLETE);
        Messenger.AddListener(OnGetSceneDataHandleEvent, ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);
        Messenger.AddListener(OnLogUploadHandleEvent, ESystemEventType.EN_UPLOAD_LOG_INFO_COMPLETE);
	    Messenger.AddListener(OnGoToStartGameHandleEvent, ESystemEventType.EN_GOTO_START_GAME);
        // The settings-accounts event calls LogOut directly, so it only resets flags and buttons
        // and skips the logout logging done in LoginOutCallBack.
        Messenger.AddListener(LogOut, EUIEventType.EN_UI_SETTING_ACCOUNTS);

	    ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_NEWBIEGUIDE_PANEL, 100);
        
        //的背景音乐
        ISingleton<CAudioManager>.Instance().PlayBackgroundAudio("logo_bg");
	    // IsEnterGame_ is set by LoginIn and cleared by LogOut; when it is already true, the
	    // screen goes straight to the enter-game state without a new login.
	    if (ISingleton<CSystemLoginDataManager>.Instance().IsEnterGame_)
	    {
	        ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_ = true;
            Calratec.CGameData.Instance().SaveTime();
            LoginIn();
	    }
        else
        {
            // LogOut shows both login buttons, and the two SetActive(false) calls below hide them
            // again, so no button is visible until a login event calls LoginIn.
            LogOut();
        
            if (CNetWorkManager.GetInstance().IsHaveNetWork())
            {
                // The update panel is queued only when a network connection is reported.
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Login, EUIWindowID.EN_UIWID_UPDATE_PANEL);
            }
              EnterYouKeGameButton_.SetActive(false);
              EnterYiXinGameButton_.SetActive(false);
            // GotoLogin runs first for its result; both branches then start YouKeLogin.
            if (ISingleton<CSystemLoginDataManager>.Instance().GotoLogin() <= 0)
            {
                ISingleton<CSystemLoginDataManager>.Instance().YouKeLogin();
            }
            else
            {
                       ISingleton<CSystemLoginDataManager>.Instance().YouKeLogin();
            }
        }
    }
    void OnDestroy()
    {
        UIEventListener.Get(EnterYouKeGameButton_).onPress -= OnButtonCallBack;
        UIEventListener.Get(EnterYiXinGameButton_).onPress -= OnButtonCallBack;
        UIEventListener.Get(EnterYouKeGameButton_).onClick -= OnButtonCallBack; 
        UIEventListener.Get(EnterYiXinGameButton_).onClick -= OnButtonCallBack; 
        UIEventListener.Get(EnterGameButton_).onClick -= OnButtonCallBack;   
        UIEventListener.Get(ReturnLoginButton_).onClick -= OnButtonCallBack; 
        UIEventListener.Get(SettingButton_).onClick -= OnButtonCallBack; 
        UIEventListener.Get(HelpButton_).onClick -= OnButtonCallBack; 

        Messenger.RemoveListener(LonginDoneCallBack, ESystemEventType.EN_USER_LOGIN_DONE);
        Messenger.RemoveListener(LoginOutCallBack, ESystemEventType.EN_USER_LOGOUT_DONE);

        Messenger.RemoveListener(OnCheckLoginCompleteCallBack, ESystemEventType.EN_USER_CHECK_DONE);
        Messenger.RemoveListener(OnUserYouKeToLoginCallBack, ESystemEventType.EN_USER_YOUKE_TO_LOGIN);

        Messenger.RemoveListener(OnGetRecordHandleEvent, ESystemEventType.EN_GET_RECORD_COMPLETE);
        Messenger.RemoveListener(OnGetSceneDataHandleEvent, ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);
        Messenger.RemoveListener(OnLogUploadHandleEvent, ESystemEventType.EN_UPLOAD_LOG_INFO_COMPLETE);
        Messenger.RemoveListener(OnGoToStartGameHandleEvent, ESystemEventType.EN_GOTO_START_GAME);
        Messenger.RemoveListener(LogOut, EUIEventType.EN_UI_SETTING_ACCOUNTS);
        
    }

    /// <summary>
    /// Press events from the two login buttons are passed on unchanged to
    /// CGlobleConfig.OnPressHandleEvent.
    /// </summary>
    private void OnButtonCallBack(GameObject obj, bool press)
    {
        CGlobleConfig.OnPressHandleEvent(obj, press);
    }

    /// <summary>
    /// Plays the button sound on every click, then compares obj by reference with each button
    /// field; an object matching none of them only plays the sound.
    /// </summary>
    private void OnButtonCallBack(GameObject obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        if (EnterYouKeGameButton_ == obj)
        {
            CGlobleConfig.IsLoginSuccess = false;
            CGlobleConfig.IsLoginNetEase = false;
            // A result of 0 or more sets IsHaveLastLogin_, which OnLogUploadHandleEvent later
            // reads to decide whether to call LoginIn.
            if (ISingleton<Calratec.CGameDataConfig>.Instance().IsHaveGameLog() >= 0)
            {
                ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_ = true;
            }
            else
            {
                ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_ = false;
            }
            ISingleton<CSystemLoginDataManager>.Instance().YouKeLogin();
        }
        else if (EnterYiXinGameButton_ == obj)
        {
            // Set before GotoLogin and ntLogin, so OnCheckLoginCompleteCallBack and
            // OnGetSceneDataHandleEvent see the SDK path.
            CGlobleConfig.IsLoginNetEase = true;

            if (ISingleton<CSystemLoginDataManager>.Instance().GotoLogin() > 0)
            {
                ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_ = true;
            }
            else
            {
                ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_ = false;
            }

            CGlobleConfig.IsLoginSuccess = false;
            // The outcome arrives later through the login-done event rather than as a return
            // value.
            BrivoRix.Unity3d.SdkU3d.ntLogin();
        }
        else if (SettingButton_ == obj)
        {
            ISingleton<CUIWindowManager>.Instance()
                .AddShowWindow(EUIWindowType.EN_UI_Login, EUIWindowID.EN_UIWID_SETTING_PANEL);
        }
        else if (HelpButton_ == obj)
        {
            ISingleton<CUIWindowManager>.Instance()
               .AddShowWindow(EUIWindowType.EN_UI_Login, EUIWindowID.EN_UIWID_HELP_PANEL);
        }
        else if (ReturnLoginButton_ == obj)
        {
            // The SDK logout is followed by the logout-done event, which runs LoginOutCallBack.
            BrivoRix.Unity3d.SdkU3d.ntLogout();
        }
        else if (EnterGameButton_ == obj)
        {
            // The undelivered-order request is sent only on the SDK login path.
            if (CGlobleConfig.IsLoginNetEase)
            {
                ISingleton<CNetWorkDataManager>.Instance().SendGetNotDeliverOrderID();
            }
            //经验宝石和技能导师活动打开
            Messenger.Broadcast(EUIEventType.EN_UI_NOVICESREWARD_STARTTIME);

            // A missing "DownloadTower" key reads as 0; only the value 1 loads the "Audio2" bundle
            // first, and OnAudioCompleteCallBack then repeats the branch below.
            if (PlayerPrefs.GetInt("DownloadTower", 0) == 1)
            {
                CDownLoadResources.Instance().AssetBundleDownload("Audio2", OnAudioCompleteCallBack, true);

            }
            else
            {
                // When the guide is not over and step 4 is not complete, scene 0 starts with a
                // tower list of just [20]. If scene 0 is not found, the click does nothing beyond
                // the sound.
                if (!Calratec.CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide && !Calratec.CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(4))
                {
                    Calratec.CSceneData scede = ISingleton<CSceneDataConfig>.Instance().GetSceneByScenId(0);
                    if (scede != null)
                    {
                        // Every guide step is marked complete before StartGame, so later clicks
                        // take the world-panel branch.
                        Calratec.CGameData.Instance().GetNewbieGuideProgress().CompleteAllNewbieGuide(false);
                        System.Collections.Generic.List<int> goodsID = new System.Collections.Generic.List<int>();
                        goodsID.Add(20); //火焰箭
                        ISingleton<CGameSceneControl>.Instance().SelectTowerList_ = goodsID;
                        ISingleton<CGameSceneControl>.Instance().SceneData_ = scede;
                        ISingleton<CUIWindowManager>.Instance().CloseActiveWindow();
                        ISingleton<CGameSceneControl>.Instance().StartGame();
                    }
                }
                else
                {
                    // The active window is closed before the world panel resources start to load.
                    ISingleton<CUIWindowManager>.Instance().CloseActiveWindow();

                    //加载支援炮塔
                    ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
                    ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_WORLD_PANEL, true, false);
                }
            }
  
        }
    }

    /// <summary>
    /// Registers each asset in the bundle under its name and unloads the bundle with false, which
    /// keeps the loaded assets. It then takes the same newbie-or-world branch as the click handler;
    /// a failed or empty result stops the flow here.
    /// </summary>
    private void OnAudioCompleteCallBack(SAssetResult obj, EDownLoadResult result)
    {
        if (obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            var newObj = obj.AssetBundleObj.LoadAll();
            for (int i = 0; i < newObj.Length; i++)
            {
                ISingleton<Calratec.CSceneResourceDataManager>.Instance().AddAudioResource(newObj[i].name, newObj[i]);
            }

            obj.AssetBundleObj.Unload(false);
            if (!Calratec.CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide && !Calratec.CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(4))
            {
                Calratec.CSceneData scede = ISingleton<CSceneDataConfig>.Instance().GetSceneByScenId(0);
                if (scede != null)
                {
                    Calratec.CGameData.Instance().GetNewbieGuideProgress().CompleteAllNewbieGuide(false);
                    System.Collections.Generic.List<int> goodsID = new System.Collections.Generic.List<int>();
                    goodsID.Add(20); //火焰箭
                    ISingleton<CGameSceneControl>.Instance().SelectTowerList_ = goodsID;
                    ISingleton<CGameSceneControl>.Instance().SceneData_ = scede;
                    ISingleton<CUIWindowManager>.Instance().CloseActiveWindow();
                    ISingleton<CGameSceneControl>.Instance().StartGame();
                }
            }
            else
            {
                ISingleton<CUIWindowManager>.Instance().CloseActiveWindow();

                //加载支援炮塔
                ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
                ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_WORLD_PANEL, true, false);
            }
     
            
        }
    }

    /// <summary>
    /// Shows the enter, setting and help buttons and hides both login buttons; ReturnLoginButton_
    /// keeps whatever state it had.
    /// </summary>
    private void LoginIn()
    {
        ISingleton<CSystemLoginDataManager>.Instance().IsEnterGame_ = true;
        EnterGameButton_.SetActive(true);
        SettingButton_.SetActive(true);
        HelpButton_.SetActive(true);
        EnterYouKeGameButton_.SetActive(false);
        EnterYiXinGameButton_.SetActive(false);
    }

    /// <summary>
    /// Clears IsGetInfoComplete_ and both session flags, hides the four in-game buttons and shows
    /// the two login buttons.
    /// </summary>
    private void LogOut()
    {
        IsGetInfoComplete_ = false;
        ISingleton<CSystemLoginDataManager>.Instance().IsEnterGame_ = false;
        ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_ = false;
        EnterGameButton_.SetActive(false);
        ReturnLoginButton_.SetActive(false);
        SettingButton_.SetActive(false);
        HelpButton_.SetActive(false);
        EnterYouKeGameButton_.SetActive(true);
        EnterYiXinGameButton_.SetActive(true);
    }

    /// <summary>
    /// The first step after login-done: SendCheckLogin leads to the check-done event.
    /// </summary>
    private void LonginDoneCallBack()
    {
        ISingleton<CSystemLoginDataManager>.Instance().SendCheckLogin();
    }

    /// <summary>
    /// Hides the login buttons for every check result; only the SDK path continues to NetEaseLogin.
    /// </summary>
    private void OnCheckLoginCompleteCallBack()
    {
        EnterYouKeGameButton_.SetActive(false);
        EnterYiXinGameButton_.SetActive(false);
        if (CGlobleConfig.IsLoginNetEase)
        {
            ISingleton<CSystemLoginDataManager>.Instance().NetEaseLogin();
        }
    }

    /// <summary>
    /// Index 1 calls GetYouKeOrLogin(true) and any other index calls it with false; a repeated
    /// index returns early.
    /// </summary>
    private void OnDialogCallBack(int index)
    {
        if (ClickIndex_ == index)
            return;
        ClickIndex_ = index;

        Debug.Log("Index == " + index);
        //1为西游游客登陆 0为关闭对话框
        if (index == 1)
        {
            ISingleton<CSystemLoginDataManager>.Instance().GetYouKeOrLogin(true);
        }
        else
        {
            ISingleton<CSystemLoginDataManager>.Instance().GetYouKeOrLogin(false);
        }
    }

    /// <summary>
    /// Same effect as a dialog index of 0.
    /// </summary>
    private void OnUserYouKeToLoginCallBack()
    {
        ISingleton<CSystemLoginDataManager>.Instance().GetYouKeOrLogin(false);
    }

    /// <summary>
    /// 获取账号信息回来时
    /// </summary>
    private void OnGetRecordHandleEvent()
    {
        ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Login, EUIWindowID.EN_UIWID_SETTING_PANEL);
    }

    /// <summary>
    /// 得到玩家当前地图进度
    /// </summary>
    private void OnGetSceneDataHandleEvent()
    {
        // Runs once until a logout resets the flag, even when the event is also broadcast from
        // OnLogUploadHandleEvent.
        if (!IsGetInfoComplete_)
        {
             Debug.Log("OnGetSceneDataHandleEvent      登录成功！");
            IsGetInfoComplete_ = true;
            LoginIn();
            CGlobleConfig.IsLoginSuccess = true;

            Calratec.CLastLoginData data = new Calratec.CLastLoginData();
            data.IsLoginNetEase = CGlobleConfig.IsLoginNetEase;
            // The saved last-login record pairs the device data's UseID with the current login
            // path.
            data.UserID = Calratec.CGameData.Instance().GetPlayerDeviceData().UseID;
            ISingleton<Calratec.CGameDataConfig>.Instance().WriteLastLoginData(data);

            if (ISingleton<CSystemLoginDataManager>.Instance().IsNewAccoundId)
            {
                // The session id is taken from the SDK's "SESSION" property only for a new account
                // id.
                Calratec.CGameData.Instance().GetPlayerDeviceData().SessionId = BrivoRix.Unity3d.SdkU3d.getPropStr("SESSION");
            }
            Calratec.CGameData.Instance().GetCrystalData().InitTemplete();
            Calratec.CGameData.Instance().GetCrystalData().InitSkill();
            Calratec.CGameData.Instance().GetCrystalData().ResetStrength();
            Calratec.CGameData.Instance().SaveTime();
            // Both preferences read as false when the key is missing, because the default is 0.
            Calratec.CGameData.Instance().IsDownLoadTower = (PlayerPrefs.GetInt("DownloadTower", 0) == 1);
            Calratec.CGameData.Instance().IsDownLoadLater = (PlayerPrefs.GetInt("DownloadLater", 0) == 1);
            Debug.Log(" CGameData.Instance().IsDownLoadTower ==" + Calratec.CGameData.Instance().IsDownLoadTower);
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();

            // These are copied after the session may have been replaced above, so the globals hold
            // the final values.
            CGlobleConfig.strAccoundid = Calratec.CGameData.Instance().PlayerDeviceData_.Account_id;
            CGlobleConfig.strSessionid = Calratec.CGameData.Instance().GetPlayerDeviceData().SessionId;
            Debug.Log("OnGetSceneDataHandleEvent strAccoundid:" + CGlobleConfig.strAccoundid);
        }
    }

    /// <summary>
    /// 得到商店数据更新完成
    /// </summary>
    private void OnGetLimitShopItemHandleEvent()
    {

        // Repeats the world-panel branch of the enter-game click.
        ISingleton<CUIWindowManager>.Instance().CloseActiveWindow();

        //加载支援炮塔
        ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
        ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_WORLD_PANEL, true, false);
    }

    /// <summary>
    /// Writes and sends a logout role log, saves a last-login record with UserID 0 and the SDK path
    /// off, and then resets the screen through LogOut.
    /// </summary>
    private void LoginOutCallBack()
    {
        IsGetInfoComplete_ = false;
        CGlobleConfig.IsLoginSuccess = false;
        ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_ = false;
        ISingleton<CSystemLoginDataManager>.Instance().IsEnterGame_ = false;
        Debug.Log("EnterGame False");
        Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateLogOutRoleLog();
        Calratec.CGameData.Instance().SaveWriteGameLogData();
        ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
        Calratec.CLastLoginData data = new Calratec.CLastLoginData();
        data.UserID = 0;
        data.IsLoginNetEase = false;
        ISingleton<Calratec.CGameDataConfig>.Instance().WriteLastLoginData(data);
        LogOut();
    }

    /// <summary>
    /// 游戏日志上传完成
    /// </summary>
    private void OnLogUploadHandleEvent()
    {
        Debug.Log("OnLogUploadHandleEvent" + ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_);
    
        // Only a session marked as having a last login moves on to LoginIn and the scene-info
        // broadcast.
        if (ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_)
        {
            LoginIn();
            // Sending the broadcast runs OnGetSceneDataHandleEvent in this class, which finishes
            // login when IsGetInfoComplete_ is still false.
            Messenger.Broadcast(ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);
        }
    }

    /// <summary>
    /// Switches to the logged-in button state with no other side effect.
    /// </summary>
    private void OnGoToStartGameHandleEvent()
    {
        LoginIn();
    }
}
