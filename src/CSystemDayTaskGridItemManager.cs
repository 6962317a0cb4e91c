/*
 * Runs one row of the daily task list. SetInformation fills the icon, texts, reward slots and a
 * capped progress label, then shows the claim or progress button. Clicking claim stores the task
 * id in CSystemDayTaskDataManager and either sends a request or, offline, finishes at once. Every
 * row hears the completion event, but only the matching row marks the reward taken, broadcasts
 * itself for removal, and logs, saves and shows the rewards. The progress button jumps to the
 * screen the task concerns.
 */
using LitJson;
using System.Collections.Generic;
using Calratec;
using UnityEngine;

public class CSystemDayTaskGridItemManager : MonoBehaviour
{
    /// <summary>
    /// Start reads index 0 as the claim button and index 1 as the progress button, so the list
    /// needs at least two entries.
    /// </summary>
    public List<GameObject> StatusList = new List<GameObject>();
    public UISprite LevelIco = null;
    public UILabel Name = null;
    public UILabel Describe = null;
    public UILabel ProgressLabel = null;
    public List<UILabel> RewardCount = null;
    /// <summary>
    /// //奖励的种类
    /// </summary>
    public List<UISprite> RewardKind = null;
    public UISprite ItemSprite = null;

    private GameObject StatusGet = null;
    private GameObject StatusPorgress = null;

    //dayTask中的数据
    private CDayTaskData DayTaskData;
    /// <summary>
    /// Set by SetProgressShow and read right after it in SetInformation, so it holds the result for
    /// the task last drawn.
    /// </summary>
    private bool isComplete_;
    
    private void Start()
    {
        StatusGet = StatusList[0];
        StatusPorgress = StatusList[1];
        if (StatusGet != null)
        {
            UIEventListener.Get(StatusGet).onClick += OnButtonClickHandleEvent;
        }
        if (StatusPorgress != null)
        {
            UIEventListener.Get(StatusPorgress).onClick += OnButtonClickHandleEvent;
        }

        // The newbie guide callback reuses the click handler, so a guide step passing one of this
        // row's buttons acts like a real click. Other objects are ignored.
        Messenger.AddListener<GameObject>(OnButtonClickHandleEvent, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        // Every row subscribes to this event, and OnGetTaskCompleteHandleEvent filters by the
        // stored DayTaskId.
        Messenger.AddListener(OnGetTaskCompleteHandleEvent, ESystemEventType.EN_DAYTASK_GET_COMPLETE);
    }
    public void SetInformation(CDayTaskData dayTask)
    {
        DayTaskData = dayTask;
        // -1 matches no index, so both buttons start hidden, and a claimed task keeps them hidden.
        SetStatusListShow(-1);
        if (DayTaskData != null)
        {
            //当前完成数
            int CurNum = ISingleton<CSystemDayTaskDataManager>.Instance().GetDayTaskCompleteDataByKey(DayTaskData.ID).CurNum;
            SetIcoShow(DayTaskData.ID);
            SetListShow(DayTaskData.Name, DayTaskData.Desc);
            setRewradShow(DayTaskData.GoodID, DayTaskData.GoodNum);
            // SetProgressShow must run before SetStatusShow because it computes isComplete_. The
            // value is then written back to the completion record, where the list window's
            // SetAchievementSortFlag reads it the next time it builds the list.
            SetProgressShow(DayTaskData.Data, CurNum);
            SetStatusShow(isComplete_);//设置按钮状态
            //保存进度
            ISingleton<CSystemDayTaskDataManager>.Instance().GetDayTaskCompleteDataByKey(DayTaskData.ID).IsComplete = isComplete_;
        }
    }
    //设置奖励列表
    private void setRewradShow(List<int> kind, List<int> count)
    {
        for (int i = 0; i < kind.Count; i++)
        {
            // IDs of 400 and above use the remainder with a _0 suffix, so 405 gives
            // texture_goods_5_0, while 101 gives texture_goods_101. RewardKind and RewardCount
            // need at least kind.Count slots, and count must be as long as kind. Slots past
            // kind.Count are left as they were.
            if (kind[i] >= 400)
            {
                RewardKind[i].spriteName = "texture_goods_" + kind[i] % 400 + "_0";
            }
            else
            {
                RewardKind[i].spriteName = "texture_goods_" + kind[i];
            }
            RewardCount[i].text = "x" + count[i];
            RewardKind[i].gameObject.SetActive(true);
            RewardCount[i].gameObject.SetActive(true);
        }
    }
    //设置ico图片
    private void SetIcoShow(int id)
    {
        if (LevelIco != null)
        {
            LevelIco.spriteName = "texture_daytask_" + id;
        }
    }
    //设置title标题等信息
    private void SetListShow(string name, string describe)
    {
        if (Name != null && Describe != null)
        {
            Name.text = name;
            Describe.text = describe;
        }
    }
    //设置进度状态
    private void SetProgressShow(int arg, int value)
    {
        // The shown value is capped at the target, so 7 of 5 reads 5/5 in the two NGUI colours.
        // With a target of 0 the float division gives NaN, NaN < 1 is false, and the task counts
        // as complete.
        if (value >= arg)
        {
            value = arg;
        }
        ProgressLabel.text = "（[C6FD20]" + value + "[FFFFFF]/" + arg + "）";
        float Pro = value * 1f / arg;
        if (Pro < 1)
        {
            isComplete_ = false;
        }
        else
        {
            isComplete_ = true;
        }
    }
    //设置界面是由那几个按钮组成
    private void SetStatusListShow(int index)
    {
        for (int i = 0; i < StatusList.Count; i++)
        {
            // Only the index passed is active, and any index outside the list hides every entry.
            StatusList[i].SetActive((i == index));
        }
    }
    private void SetStatusShow(bool isComplete)
    {
        if (isComplete)
        {
            // A task that is complete and already claimed shows neither button.
            if (ISingleton<CSystemDayTaskDataManager>.Instance().GetDayTaskCompleteDataByKey(DayTaskData.ID).IsGetDiamond)
            {
            }
            else
            {
                SetStatusListShow(0);
                //新手引导
                if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
                {
                    // While the newbie guide is unfinished, the claim button is registered as the
                    // guide target.
                    ISingleton<CUIWindowManager>.Instance().AddGuideObj("DayTask_getButton", StatusGet);
                }
            }
        }
        else
        {
            //进度
            SetStatusListShow(1);
        }
    }
    private void OnButtonClickHandleEvent(GameObject Obj)
    {
        if (Obj == StatusGet)
        {
            // DayTaskId is stored on both paths so the completion handler can recognise this row.
            // Offline, the completion runs directly without a server reply.
            if (CNetWorkManager.GetInstance().IsHaveNetWork())
            {
                ISingleton<CSystemDayTaskDataManager>.Instance().DayTaskId = DayTaskData.ID;
                ISingleton<CNetWorkDataManager>.Instance().SendGetDayTaskData(DayTaskData.ID);
            }
            else if (CNetWorkManager.GetInstance().IsHaveNetWork() == false)
            {
                ISingleton<CSystemDayTaskDataManager>.Instance().DayTaskId = DayTaskData.ID;
                OnGetTaskCompleteHandleEvent();
            }
        }
        else if (Obj == StatusPorgress)
        {
            ISingleton<CAudioManager>.Instance().PlayAudio("button");
            GotoOtherUIView(DayTaskData.ID);
        }
    }
    private void ShowGetGoodsList()
    {
        //奖励的物品列表
        List<CGoodsData> goodslist = new List<CGoodsData>();
        //充值钱包
        List<CSellGoods> NewGetGoodsList = new List<CSellGoods>();//NewGetGoodsList  添加得除了100元宝
        int diamond_num = 0;
        // GoodID and GoodNum are parallel lists. Amounts for ID 101 are summed into diamond_num,
        // every other reward becomes a CSellGoods entry, and all rewards go into goodslist for
        // display.
        for (int i = 0; i < DayTaskData.GoodID.Count; i++)
        {
            CGoodsData newGoodsData = new CGoodsData();
            newGoodsData.ID = DayTaskData.GoodID[i];
            newGoodsData.Number = DayTaskData.GoodNum[i];
            newGoodsData.GetTemplete();

            goodslist.Add(newGoodsData);
            //充值，如果物品是元宝则不记录钱包
            if (newGoodsData.ID == 101)
            {
                diamond_num += newGoodsData.Number;
            }
            else
            {
                CSellGoods newGoods = new CSellGoods()
                {
                    item_id = newGoodsData.ID,
                    item_num = newGoodsData.Number
                };
                NewGetGoodsList.Add(newGoods);
            }
        }
        // Three logs are written: task completion, resource change type 6 keyed by the task id,
        // and a yuanbao gain of diamond_num even when it is 0. Player data and logs are then saved
        // and the log is sent before the list panel opens.
        CGameData.Instance().GetWriteGameLogMgr().CreateDailyTaskCompleteLog(DayTaskData.ID);
        CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(6, DayTaskData.ID.ToString(), JsonMapper.ToJson(new List<CSellGoods>()), 0, 0, JsonMapper.ToJson(NewGetGoodsList), string.Empty);
        CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoGainLog("DailyTask", DayTaskData.ID.ToString(), diamond_num);

        //写入游戏数据
        CGameDataConfig gameDataConfig = ISingleton<CGameDataConfig>.Instance();
        gameDataConfig.WritePlayerData(CGameData.Instance());
        //保存游戏日志数据
        CGameData.Instance().SaveWriteGameLogData();
        ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
        ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(goodslist);

        ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODSLIST_PANEL);
    }
    /// <summary>
    /// 界面跳转
    /// </summary>
    private void GotoOtherUIView(int id)
    {
        switch (id)
        {
            // Tasks 1 to 3 preload main scene resources (build id 1) and the scene panel, then
            // clear the child-panel flag. Task 4 closes this list and opens the develop panel.
            // Task 5 opens shop page 1 and closes the list. Task 6 and any other id do nothing.
            case 1:
            case 2:
            case 3:
                // 预下载主场景UI资源
                ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);  // 主场景buildId
                ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SCENE_PANEL, true, false);  // 下载资源
                ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = false;
                break;
            case 4://探索--矿藏
                ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_DAYTASK_PANEL, true);
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_DEVELOP_PANEL);
                break;
            case 5://元宝
                ISingleton<CSystemShopDataManager>.Instance().EnterShop(1);
                ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_DAYTASK_PANEL, true);
                break;
            case 6:
                break;
        }
    }
    private void OnGetTaskCompleteHandleEvent()
    {
        // Every row receives this event, so only the row whose task matches the stored DayTaskId
        // continues.
        if (DayTaskData.ID != ISingleton<CSystemDayTaskDataManager>.Instance().DayTaskId)
        {
            return;
        }
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        ISingleton<CSystemDayTaskDataManager>.Instance().GetDayTaskCompleteDataByKey(DayTaskData.ID).IsGetDiamond = true;
        // IsGetDiamond is set before the broadcast that makes the list window remove and destroy
        // this row. Unity defers Destroy to the end of the frame, so ShowGetGoodsList can still
        // use DayTaskData afterwards.
        Messenger.Broadcast<GameObject>(ESystemEventType.EN_DAYTASK_GRID_ITEM, this.gameObject);
        ShowGetGoodsList();
    }
    //销毁委托
    private void OnDestroy()
    {
        // Unsubscribing matters because rows are destroyed one by one as rewards are claimed,
        // while the messenger events stay live.
        if (StatusGet != null)
        {
            UIEventListener.Get(StatusGet).onClick -= OnButtonClickHandleEvent;
        }
        if (StatusPorgress != null)
        {
            UIEventListener.Get(StatusPorgress).onClick -= OnButtonClickHandleEvent;
        }
        Messenger.RemoveListener<GameObject>(OnButtonClickHandleEvent, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        Messenger.RemoveListener(OnGetTaskCompleteHandleEvent, ESystemEventType.EN_DAYTASK_GET_COMPLETE);
    }
}
