/*
 * Runs the defeat settlement window. On enable it marks the game as no longer started, broadcasts
 * the battle-over event, wires the help, retry and home buttons to one shared handler and starts
 * the window animation. When the opening animation reports back, a random tip is shown. The
 * handler remembers which button was pressed. Help only swaps the tip, while retry and home call
 * TweenEnd, and OnTweenEndCallBack reads the remembered button to choose where to go before saving
 * time, sending the game log and restoring the menu music.
 */
using UnityEngine;

/// <summary>
/// 失败结算界面
/// </summary>
public class CSystemFailSettleUIManager : CBaseWindow
{
    public UILabel TipsLabel_;
    public GameObject HelpButton;
    public GameObject ReBackButton;
    public GameObject HomeButton;

    private GameObject SelectButton_;


    private void OnEnable()
    {
        CGlobleConfig.isStartGame_ = false;
        Messenger.Broadcast(ESystemEventType.EN_OVER_BATTLE);
        UIEventListener. Get(HelpButton).onClick +=OnButtonCallBack;
        UIEventListener.Get(ReBackButton).onClick += OnButtonCallBack;
        UIEventListener.Get(HomeButton).onClick += OnButtonCallBack;
        AnimationStart(false);
        
    }

    public override void OnAnimationStartCallBack()
    {
        base.OnAnimationStartCallBack();
        ShowTips();
        
    }

    private void OnDisable()
    {
        // Removes the same three handlers that OnEnable adds, so enabling the window again does
        // not stack a second subscription and run the handler twice per click.
        UIEventListener.Get(HelpButton).onClick -= OnButtonCallBack;
        UIEventListener.Get(ReBackButton).onClick -= OnButtonCallBack;
        UIEventListener.Get(HomeButton).onClick -= OnButtonCallBack;
    }

    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        //清空选中防御塔
        ISingleton<CSystemSelectTowerDataManager>.Instance().SetSelectTowerList(null);
        if (SelectButton_ == HelpButton)
        {
        }
        else if (SelectButton_ == ReBackButton)
        {
            // For retry, the selection cleared just above is refilled from the battle's own tower
            // list. That list is read before EndGame runs, so the next attempt starts with the
            // same towers.
            ISingleton<CSystemSelectTowerDataManager>.Instance().SetSelectTowerList(ISingleton<CGameSceneControl>.Instance().SelectTowerList_);
            ISingleton<CGameSceneControl>.Instance().EndGame();
            ISingleton<CUIWindowManager>.Instance().CloseActiveWindow(true);
            int szaseIndex = Calratec.CGameData.Instance().GetChoseSceneId();
            //打开旅途界面
            ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
            ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SCENE_PANEL, true);
            
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SELECTTOWER_PANEL, 0);
            // Level minus one is passed as the item index, so finishing level 3 reselects item 2.
            ISingleton<CSystemChoseSceneDataManager>.Instance().OnChoseSceneItem(ISingleton<CGameSceneControl>.Instance().SceneData_.Level - 1);
        }
        else if (SelectButton_ == HomeButton)
        {
            ISingleton<CGameSceneControl>.Instance().EndGame();
            ISingleton<CUIWindowManager>.Instance().CloseActiveWindow(true);
            //打开世界界面
            ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
            ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_WORLD_PANEL, true);
        }

        ISingleton<CAudioManager>.Instance().PlayBackgroundAudio("logo_bg");
        //结束计时
        Calratec.CGameData.Instance().SaveTime();
        ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
    }

    private void OnButtonCallBack(GameObject button)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        SelectButton_ = button;
        // Help never leaves the window; each press just draws another random tip.
        if (button != HelpButton)
        {
            TweenEnd();
        }
        else
        {
            ShowTips();
        }
    }

    //显示随机小贴士
    private void ShowTips()
    {
        TipsLabel_.text = ISingleton<CTipsConfig>.Instance().GetRandomTips();
    }
}
