/*
 * Pause panel shown during a level. Enabling it pauses background audio, freezes scaled game time
 * with Time.timeScale = 0, hooks the three buttons and starts the window animation. Disabling it
 * resumes the battle through CSystemBattlenDataManager and unhooks the buttons. A click only
 * records which button was pressed and starts the closing tween, and OnTweenEndCallBack then acts
 * on that stored button. Home and Restart both record the battle as ended with zero stars and end
 * the game, then load the world UI or the scene and tower-select UI; Continue closes only this
 * window.
 */
using System;
using Calratec;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏中设置面板
/// </summary>

public class CSystemGameSettingUIManager : CBaseWindow
{

    public GameObject HomeButton;
    public GameObject RestartButton;
    public GameObject ContinueButton;
    public List<UISprite> PowerHearts = new List<UISprite>();
    public UILabel LevelText;
    void Start()
    {
        // Hearts are capped at 5, and every sprite past that count is hidden: LifeNum 7 shows five
        // hearts, LifeNum 2 shows only the first two.
        int heartCounts = CGameData.Instance().LifeNum;
        if(heartCounts>5)
        {
            heartCounts = 5;
        }
        for(int i=0;i<PowerHearts.Count;i++)
        {
            PowerHearts[i].gameObject.SetActive((i < heartCounts ? true : false));
        }
        // Scene 0 shows just "0"; any other scene shows "SceneID-Level", so scene 2, level 3 reads
        // "2-3".
        if(ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID==0)
        {
            LevelText.text = "0";
        }
        else
        {
            LevelText.text=ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID+"-" + ISingleton<CGameSceneControl>.Instance().SceneData_.Level;
        }
    }

    void OnEnable()
    {
        ISingleton<CAudioManager>.Instance().SetBackgroundPause();
        // Handlers are added here and removed in OnDisable, so showing and hiding the panel
        // repeatedly does not stack duplicate click handlers.
        UIEventListener.Get(HomeButton).onClick += new UIEventListener.VoidDelegate(OnCallBackHandleEvent);
        UIEventListener.Get(RestartButton).onClick += new UIEventListener.VoidDelegate(OnCallBackHandleEvent);
        UIEventListener.Get(ContinueButton).onClick += new UIEventListener.VoidDelegate(OnCallBackHandleEvent);
        // Scaled time stays frozen for as long as the panel is open.
        Time.timeScale = 0;
        AnimationStart(false);
    }

    void OnDisable()
    {
        ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
        // Removing through a new delegate instance still works, because C# delegates compare equal
        // when their target and method match.
        UIEventListener.Get(HomeButton).onClick -= new UIEventListener.VoidDelegate(OnCallBackHandleEvent);
        UIEventListener.Get(RestartButton).onClick -= new UIEventListener.VoidDelegate(OnCallBackHandleEvent);
        UIEventListener.Get(ContinueButton).onClick -= new UIEventListener.VoidDelegate(OnCallBackHandleEvent);
    }

    /// <summary>
    /// Set by the most recent click and read only once the closing tween has ended.
    /// </summary>
    private GameObject SelectButton_;
    override public void OnTweenEndCallBack()
    {
        if (HomeButton==SelectButton_)     //玩家选择结束
        {
            // Home and Restart run the same logging sequence: end time, zero stars, zero task
            // change, guard log, saved time, then sending the game log.
            ISingleton<CGameSceneControl>.Instance().BattleData.setCustomEndInfo(System.DateTime.Now);
            ISingleton<CGameSceneControl>.Instance().BattleData.SetCustomStar(0, 0, 0);
            ISingleton<CGameSceneControl>.Instance().BattleData.SetCustomTaskChange(0);
            CGameData.Instance().GetWriteGameLogMgr().CreateGuardLog(ISingleton<CGameSceneControl>.Instance().BattleData);
            CGameData.Instance().SaveTime();
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            ISingleton<CAudioManager>.Instance().PlayBackgroundAudio("logo_bg");
            ISingleton<CGameSceneControl>.Instance().EndGame();
            ISingleton<CUIWindowManager>.Instance().CloseActiveWindow(true);
            ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
            ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_WORLD_PANEL, true,false);
        }
        else if(RestartButton == SelectButton_)
        {
            ISingleton<CGameSceneControl>.Instance().BattleData.setCustomEndInfo(System.DateTime.Now);
            ISingleton<CGameSceneControl>.Instance().BattleData.SetCustomStar(0, 0, 0);
            ISingleton<CGameSceneControl>.Instance().BattleData.SetCustomTaskChange(0);
            CGameData.Instance().GetWriteGameLogMgr().CreateGuardLog(ISingleton<CGameSceneControl>.Instance().BattleData);
            CGameData.Instance().SaveTime();
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            ISingleton<CAudioManager>.Instance().PlayBackgroundAudio("logo_bg");
            // The tower selection is read from CGameSceneControl before EndGame is called on it
            // below.
            ISingleton<CSystemSelectTowerDataManager>.Instance().SetSelectTowerList(ISingleton<CGameSceneControl>.Instance().SelectTowerList_);
            ISingleton<CGameSceneControl>.Instance().EndGame();
            ISingleton<CUIWindowManager>.Instance().CloseActiveWindow(true);
            int SceneID = Calratec.CGameData.Instance().GetChoseSceneId();
            ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
            ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SCENE_PANEL, true,false);
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Scene,EUIWindowID.EN_UIWID_SELECTTOWER_PANEL, 0);            
            // Level is treated as 1-based here, so level 3 selects item index 2.
            ISingleton<CSystemChoseSceneDataManager>.Instance().OnChoseSceneItem(ISingleton<CGameSceneControl>.Instance().SceneData_.Level-1);
        }
        else if(ContinueButton == SelectButton_)
        {
            //继续游戏 
            ISingleton<CAudioManager>.Instance().SetBackgroundPause();
            BeiYing_.SetActive(true);
            // If closing this window deactivates the object, OnDisable resumes the battle and
            // unhooks the buttons.
            ISingleton<CUIWindowManager>.Instance().CloseWindow(windowID_, false);
        }
    }

    /// <summary>
    /// Shared by all three buttons: it plays the click sound, stores the sender, and defers the
    /// real action until the tween finishes.
    /// </summary>
    private void OnCallBackHandleEvent(GameObject Obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        SelectButton_ = Obj;
        TweenEnd();
    }



}
