/*
 * Runs the victory settlement window. On enable it ends the battle state and routes the close,
 * share, continue and home buttons and the newbie-guide callback message to one handler. It fills
 * the level name, medal stars, task rows and reward slots from scene and battle data, and hides
 * continue after the final level. After the opening animation it starts guide steps if the guide
 * is unfinished. Close leads through TweenEnd to this window closing itself. Continue and home go
 * through OnLogUploadCompleteHandleEvent to open the next screen, then save time and send the game
 * log.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSystemWinSettleUIManager : CBaseWindow
{
    public GameObject CloseButton;

    //结算图标
    public UISprite MedalSp_;
    //闯关名字
    public UILabel LevelNameLabel_;
    public GameObject[] WinStarList;
    //任务信息
    public CSystemSettleTaskManager[] TaskList;


    public CSystemSettleGoodsManager[] GoodsList;

    public GameObject ShareButton;

    //下一关按钮
    public GameObject ContinueButton;
    public GameObject HomeButton;

    /// <summary>
    /// Stores the last pressed button; OnLogUploadCompleteHandleEvent branches on it, so it must be
    /// set before that call.
    /// </summary>
    private GameObject selectButton;

    /// <summary>
    /// Number of stars to reveal, from 0 to 3. SetSettleInfo sets it from the medal type and
    /// ShowStar reads it.
    /// </summary>
    private int StarNum;
    
    private void OnEnable()
    {
        CGlobleConfig.isStartGame_ = false;
        Messenger.Broadcast(ESystemEventType.EN_OVER_BATTLE);
        // A button delivered through the guide callback message goes through the same handler as a
        // real click.
        Messenger.AddListener<GameObject>(OnButtonCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        UIEventListener.Get(CloseButton).onClick += OnButtonCallBack;
        UIEventListener.Get(ShareButton).onClick += OnButtonCallBack;
        UIEventListener.Get(ContinueButton).onClick += OnButtonCallBack;
        UIEventListener.Get(HomeButton).onClick += OnButtonCallBack;
        SetSettleInfo();
        //判断是否为最后一章的最后一关
        int szaseIndex = Calratec.CGameData.Instance().GetChoseSceneId();
        // The map looked up is the chosen scene index plus one. If the current level equals that
        // map's level count and the map id is 6, continue is hidden. For example, index 5 on a
        // 12-level map at level 12 hides it.
        if (ISingleton<CGameSceneControl>.Instance().SceneData_.Level == ISingleton<CMapConfig>.Instance().GetMapByItemID(szaseIndex + 1).LevelList_.Count
           && szaseIndex + 1 == 6)
        {
            ContinueButton.SetActive(false);
        }
        AnimationStart(false);
    }

    private void OnDisable()
    {
        Messenger.RemoveListener<GameObject>(OnButtonCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        UIEventListener.Get(CloseButton).onClick -= OnButtonCallBack;
        UIEventListener.Get(ShareButton).onClick -= OnButtonCallBack;
        UIEventListener.Get(ContinueButton).onClick -= OnButtonCallBack;
        UIEventListener.Get(HomeButton).onClick -= OnButtonCallBack;
    }

    public override void OnAnimationStartCallBack()
    {
        base.OnAnimationStartCallBack();

        if (!Calratec.CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
        {
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("winsettle_HomeButton", HomeButton);
            // The level-guide trigger is tried only when the completion trigger returns false.
            if (!ISingleton<CSystemNewbieGuideDataManager>.Instance().InitNewbieGuide(GuideModelTriggerType.Settlement_Complete))
            {
                ISingleton<CSystemNewbieGuideDataManager>.Instance().InitNewbieGuide(GuideModelTriggerType.Settlement_TSLevel);
            }
        }
    }

    public override void OnTweenEndCallBack()
    {
        // After the base callback, this window closes itself by its own windowID_ rather than
        // closing the active window, and the menu music returns.
        base.OnTweenEndCallBack();
        //关闭当前界面
        ISingleton<CUIWindowManager>.Instance().CloseWindow(windowID_, true);
        ISingleton<CAudioManager>.Instance().PlayBackgroundAudio("logo_bg");
    }

    private void OnButtonCallBack(GameObject button)
    {
        selectButton = button;
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        //清空选中防御塔
        ISingleton<CSystemSelectTowerDataManager>.Instance().SetSelectTowerList(null);
        // The tower selection was cleared above for every press, including share and close.
        if (button == CloseButton)
        {
            TweenEnd();
        }
        else if (button == ShareButton)
        {

        }
        else if (button == ContinueButton)
        {
            // Navigation runs first, then time is saved and the log sent; continue and home use
            // the same order.
            OnLogUploadCompleteHandleEvent();
            //继续是打开对应章节选择界面
            //结束计时
            Calratec.CGameData.Instance().SaveTime();
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            ISingleton<CAudioManager>.Instance().PlayBackgroundAudio("logo_bg");
        }
        else if (button == HomeButton)
        {
            OnLogUploadCompleteHandleEvent();
            //返回
            //结束计时
            Calratec.CGameData.Instance().SaveTime();
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            ISingleton<CAudioManager>.Instance().PlayBackgroundAudio("logo_bg");
        }

    }

    System.Collections.IEnumerator ShowStar()
    {
        // Stars appear half a second apart. A silver medal (StarNum 2) lights the first star at
        // 0.5 s and the second at 1.0 s, and the third wait passes with nothing shown. WinStarList
        // needs at least three entries.
        yield return new WaitForSeconds(0.5f);
        if (StarNum >= 1)
        {
            WinStarList[0].SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);
        if (StarNum >= 2)
        {
            WinStarList[1].SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);
        if (StarNum >= 3)
        {
            WinStarList[2].SetActive(true);
        }
    }

    //设置界面数据
    private void SetSettleInfo()
    {
        //添加关卡名
        LevelNameLabel_.text = ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID.ToString() + "-" + ISingleton<CGameSceneControl>.Instance().SceneData_.Level.ToString();
        // StarNum is set here before the coroutine starts below: normal, silver and gold give 1, 2
        // and 3 stars, and any other medal gives none.
        switch (ISingleton<CGameSceneControl>.Instance().BattleWinType_)
        {
            case EMedalType.EN_MEDAL_NORMAL:
                StarNum = 1;
                break;
            case EMedalType.EN_MEDAL_SILVER:
                StarNum = 2;
                break;
            case EMedalType.EN_MEDAL_GOLD:
                StarNum = 3;
                break;
            default:
                StarNum = 0;
                break;
        }

        StartCoroutine(ShowStar());

        //添加任务进度
        for (int i = 0; i < TaskList.Length; i++)
        {
            CSystemSettleTaskManager task = TaskList[i];
            // Rows are matched by position, so scene task i pairs with progress entry i. Both
            // lists need at least as many entries as TaskList. A task counts as complete only when
            // isComplete_ is 2.
            task.SetTaskInfo(ISingleton<CGameSceneControl>.Instance().SceneData_.TaskList_[i].Desc, ISingleton<CGameSceneControl>.Instance().SceneData_.TaskList_[i].Type, ISingleton<CGameSceneControl>.Instance().SceneData_.TaskList_[i].GetDiamond_, ISingleton<CGameSceneControl>.Instance().SceneData_.TaskList_[i].TaskData1_, ISingleton<CSystemSceneTaskDataManager>.Instance().progressList_[i].isComplete_ == 2);
        }
        //添加道具
        //获得的道具信息
        for (int i = 0; i < GoodsList.Length; i++)
        {
            // Slots fill in order. Battle goods come first, then the slot at index Count holds
            // item 101 with the free yuanbao amount if it is positive, and the rest stay blank.
            // For example, 6 slots, 2 goods and 30 yuanbao give goods in slots 0-1, item 101 x30
            // in slot 2 and empty slots 3-5. If goods fill every slot, the extra entry is not
            // shown.
            if (i < ISingleton<CGameSceneControl>.Instance().BattleData.GetGoodsList.Count)
            {
                //设置显示
                Calratec.CGoodsData goods = new Calratec.CGoodsData();
                goods.ID = ISingleton<CGameSceneControl>.Instance().BattleData.GetGoodsList[i].item_id;
                goods.Number = ISingleton<CGameSceneControl>.Instance().BattleData.GetGoodsList[i].item_num;
                GoodsList[i].SetGoodsInfo(true, goods);
            }
            else if (i == ISingleton<CGameSceneControl>.Instance().BattleData.GetGoodsList.Count)
            {
                Calratec.CGoodsData goods = new Calratec.CGoodsData();
                goods.ID = 101;
                goods.Number = ISingleton<CGameSceneControl>.Instance().BattleData.get_free_yuanbao;
                if (goods.Number > 0)
                {
                    GoodsList[i].SetGoodsInfo(true, goods);
                }
                else
                {
                    GoodsList[i].SetGoodsInfo(false, null);
                }
            }
            else
            {
                GoodsList[i].SetGoodsInfo(false, null);
            }
        }

    }

    private void OnLogUploadCompleteHandleEvent()
    {
        // Both branches end the game and close the active window before requesting the next UI.
        if (selectButton == ContinueButton)
        {
            ISingleton<CGameSceneControl>.Instance().EndGame();
            ISingleton<CUIWindowManager>.Instance().CloseActiveWindow(true);
            int szaseIndex = Calratec.CGameData.Instance().GetChoseSceneId();
            // On the chapter's last level, chapter 2 goes to the world map unless IsDownLoadLater
            // is set. Otherwise the next chapter's scene panel and tower selection open at its
            // item 0.
            if (ISingleton<CGameSceneControl>.Instance().SceneData_.Level == ISingleton<CMapConfig>.Instance().GetMapByItemID(szaseIndex + 1).LevelList_.Count)
            {
                //打开地图界面
                if (!Calratec.CGameData.Instance().IsDownLoadLater && ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID == 2)
                {
                    ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
                    ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_WORLD_PANEL, true);
                }
                else
                {
                    ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
                    ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SCENE_PANEL, true);
                    ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SELECTTOWER_PANEL, 0);
                    ISingleton<CSystemChoseSceneDataManager>.Instance().SetChoseSceneId(szaseIndex + 1);
                    ISingleton<CSystemChoseSceneDataManager>.Instance().OnChoseSceneItem(0);
                }
            }
            else
            {
                //先判断下一关是否隐藏
                //是否跳塔相关界面
                ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
                ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SCENE_PANEL, true);
                // Otherwise the scene panel always opens, and the next scene is looked up by this
                // scene's ID plus one.
                Calratec.CSceneData scene = ISingleton<CSceneDataConfig>.Instance().GetSceneByScenId(ISingleton<CGameSceneControl>.Instance().SceneData_.ID + 1);
                if (scene != null)
                {
                    // Tower selection opens only if that scene has rewards and its progress entry,
                    // indexed by SceneID - 1 and Level - 1, has isreward set. If none of these
                    // conditions holds, only the scene panel shows.
                    if (scene.RewardList_.Count != 0 && Calratec.CGameData.Instance().GetSceneProgress().GetLevelProgress(scene.SceneID - 1, scene.Level - 1).isreward)
                    {
                        if (!Calratec.CGameData.Instance().IsDownLoadTower)
                        {
                            // Without IsDownLoadTower, only chapter 1 levels below 10 go on to
                            // tower selection. The item index passed is the current Level
                            // unchanged, so finishing level 4 selects item 4, the fifth counting
                            // from zero.
                            if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID == 1 && ISingleton<CGameSceneControl>.Instance().SceneData_.Level < 10)
                            {
                                //关闭当前结算界面
                                //打开对应场景的选塔界面
                                ISingleton<CSystemChoseSceneDataManager>.Instance().OnChoseSceneItem(ISingleton<CGameSceneControl>.Instance().SceneData_.Level);
                                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SELECTTOWER_PANEL, 0);
                            }
                        }
                        else
                        {
                            //关闭当前结算界面
                            //打开对应场景的选塔界面
                            ISingleton<CSystemChoseSceneDataManager>.Instance().OnChoseSceneItem(ISingleton<CGameSceneControl>.Instance().SceneData_.Level);
                            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SELECTTOWER_PANEL, 0);
                        }
                    }
                }
            }
        }
        else if (selectButton == HomeButton)
        {
            // Home ends the game and opens the world panel regardless of progress.
            ISingleton<CGameSceneControl>.Instance().EndGame();
            ISingleton<CUIWindowManager>.Instance().CloseActiveWindow(true);
            //打开世界界面
            ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
            ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_WORLD_PANEL, true);
        }
    }
}
