/*
 * Drives one row of the achievement list. SetInformation fills the row from a config entry: icon,
 * texts, reward sprite and count, and a clamped progress label. It then shows one of three status
 * objects (claimed, claim button or in progress), chosen from the progress ratio and the saved
 * claim flag. Progress is worked out first because it sets isComplete_, which the status choice
 * reads and which is written back to the shared achievement table. Clicking the claim button marks
 * the reward as taken, renames the row, broadcasts an update, writes logs, saves and opens the
 * received-goods window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LitJson;
using Calratec;

public class CSystemAchievementGridItemManager : MonoBehaviour 
{
    //解锁后
    public UISprite LevelIco;
    public UILabel Name;
    public UILabel Describe;
    public UILabel ProgressLabel;
    public UILabel RewardCount;
    public UISprite RewardKind;
    public UISprite ItemSprite;

    //状态列表
    private GameObject StatusFinish;
    private GameObject StatusGet;
    private GameObject StatusPorgress;

    public List<GameObject> StatusList = new List<GameObject>();
    public CAchievementModelData AchievementModel;
    /// <summary>
    /// Result of the last SetProgressShow call. SetInformation does not reset it, so when the
    /// target list is null the row keeps the previous value.
    /// </summary>
    private bool isComplete_;

    void OnEnable()
    {
        StatusFinish = StatusList[0];
        StatusGet = StatusList[1];
        StatusPorgress = StatusList[2];

        // Both the newbie-guide message and the button click go to the same handler, which acts
        // only when the sender is this row's StatusGet. OnDisable removes both, so re-enabling the
        // row does not stack handlers.
        Messenger.AddListener<GameObject>(OnButtonClickHandleEvent, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        if (StatusGet != null)
        {
            UIEventListener.Get(StatusGet).onClick += OnButtonClickHandleEvent;
        }
    }

    /// <summary>
    /// 设置成就列表信息
    /// </summary>
    /// <param name="achievementModel"></param>
    public void SetInformation(CAchievementModelData achievementModel)
    {
        AchievementModel = achievementModel;
        // Index -1 matches no slot, so every status object is hidden until SetStatusShow picks
        // one.
        SetStatusListShow(-1);
        if (AchievementModel != null)
        {
            int num = ISingleton<CSystemAchievementDataManager>.Instance().GetNumberByKind(AchievementModel.ID);
            

            SetIcoShow(AchievementModel.ID);
            SetListShow(AchievementModel.Name, AchievementModel.Desc);
            setRewradShow(AchievementModel.RewardKind, achievementModel.Jewel);
            // Must run before SetStatusShow and the write-back below, because it computes
            // isComplete_.
            SetProgressShow(AchievementModel.Type, AchievementModel.Argument, num);
            SetStatusShow(isComplete_);
            // Stores completion in the shared table, where special achievements later count the
            // completed level achievements. The indexer throws if the ID has no entry.
            ISingleton<CSystemAchievementDataManager>.Instance().AchievementList_[AchievementModel.ID].IsComplete = isComplete_;
        }
    }

    /// <summary>
    /// 设置奖励显示
    /// </summary>
    private void setRewradShow(int kind, int count)
    {
        // The reward item ID must resolve to a template. Consume and food items use their ID in
        // the sprite name, and tower and tower-chip items use Data_ plus "_0". Any other type
        // leaves the previous sprite in place.
        CGoodsTemplete goodsTemplete = ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(kind);
        if (goodsTemplete.Type_ == EGoodsType.EN_GOODS_CONSUME || goodsTemplete.Type_ == EGoodsType.EN_GOODS_FOOD)
        {
            RewardKind.spriteName = "texture_goods_" + goodsTemplete.ID_;
        }
        else if (goodsTemplete.Type_ == EGoodsType.EN_GOODS_TOWER || goodsTemplete.Type_ == EGoodsType.EN_GOODS_TOWERCHIP)
        {
            RewardKind.spriteName = "texture_goods_" + goodsTemplete.Data_ + "_0";
        }
        // For example, a count of 50 shows as x50.
        RewardCount.text = "x" + count;
    }

    /// <summary>
    /// 设置图标显示
    /// </summary>
    private void SetIcoShow(int id)
    {
        if (LevelIco != null)
        {
            LevelIco.spriteName = "textrue_achievement_" + id;
        }
    }

    /// <summary>
    /// 设置列表文字显示
    /// </summary>
    private void SetListShow(string name, string describe)
    {
        if (Name != null && Describe != null)
        {
            Name.text = name;
            Describe.text = describe;
        }
    }

    /// <summary>
    /// 设置进度显示
    /// </summary>
    /// <param name="type">成就类型</param>
    /// <param name="arg">目标值</param>
    /// <param name="value">当前值</param>
    private void SetProgressShow(int type, List<int> arg, int value)
    {
        if (arg != null)
        {
            // Ratio of current value to target. It stays 0 for a type with no case, or for a
            // target list of the wrong length, and that leaves the row incomplete.
            float info = 0;
            switch ((EAchievementType)type)
            {
                case EAchievementType.EA_SUMMONER:
                    if (arg.Count == 1)
                    {
                        // The value is clamped so the label never exceeds the target. With target
                        // 10 and value 14, the label reads 10/10 and the ratio is 1, so the row is
                        // complete. With value 3, it reads 3/10 and the ratio is 0.3. The
                        // bracketed hex codes are NGUI colour tags around the current value.
                        if (value >= arg[0])
                        {
                            value = arg[0];
                        }
                        ProgressLabel.text = "（[C6FD20]" + value + "[FFFFFF]/" + arg[0] + "）";
                        info = value * 1.00f / arg[0];
                    }
                    break;
                case EAchievementType.EA_GAME:
                    if (arg.Count == 1)
                    {
                        if (value >= arg[0])
                        {
                            value = arg[0];
                        }
                        ProgressLabel.text = "（[C6FD20]" + value + "[FFFFFF]/" + arg[0] + "）";
                        info = value * 1.00f / arg[0];
                    }
                    break;
                case EAchievementType.EA_LEVEL:
                    if (arg.Count == 1)
                    {
                        if (value >= arg[0])
                        {
                            value = arg[0];
                        }
                        ProgressLabel.text = "（[C6FD20]" + value + "[FFFFFF]/" + arg[0] + "）";
                        info = value * 1.00f / arg[0];
                    }
                    break;
                case EAchievementType.EA_TREASURE:
                    if (arg.Count == 1)
                    {
                        if (value >= arg[0])
                        {
                            value = arg[0];
                        }
                        ProgressLabel.text = "（[C6FD20]" + value + "[FFFFFF]/" + arg[0] + "）";
                        info = value * 1.00f / arg[0];
                    }
                    break;
                case EAchievementType.EA_SPECIAL:
                    if (arg.Count > 0)
                    {
                        // Special progress ignores both the passed value and the numbers inside
                        // arg. It counts level achievements whose IsComplete flag is set in the
                        // table, and the target is the number of entries in arg. For example, 3
                        // completed level achievements against 5 entries shows 3/5. Every
                        // LevelList ID must be in the table.
                        int levelcount = ISingleton<CSystemAchievementDataManager>.Instance().LevelList.Count;
                        int levelsum = 0;
                        for(int i = 0; i < levelcount; i++)
                        {
                            if (ISingleton<CSystemAchievementDataManager>.Instance().AchievementList_[ISingleton<CSystemAchievementDataManager>.Instance().LevelList[i].ID].IsComplete)
                            {
                                levelsum++;
                            }
                        }
                        value = levelsum;
                        if (value >= arg.Count)
                        {
                            value = arg.Count;
                        }
                        ProgressLabel.text = "（[C6FD20]" + value + "[FFFFFF]/" + arg.Count + "）";
                        info = value * 1.00f / arg.Count;
                    }
                    break;
                default:
                    break;
            }

            // A ratio of 1 or more counts as complete.
            if (info < 1)
            {
                isComplete_ = false;
            }
            else
            {
                isComplete_ = true;
            }
        }
    }
    /// <summary>
    /// 领取成就更新
    /// </summary>
    /// <param name="type"></param>
    private void GetDiamondUpdate(int type)
    {
        // Called from SetStatusShow each time a claimed achievement is shown, so the category
        // counter grows by one per display. Types outside the five categories change nothing.
        switch ((EAchievementType)type)
        {
            case EAchievementType.EA_SUMMONER:
                ISingleton<CSystemAchievementDataManager>.Instance().SummonerCount += 1;
                break;
            case EAchievementType.EA_GAME:
                ISingleton<CSystemAchievementDataManager>.Instance().GameCount += 1;
                break;
            case EAchievementType.EA_LEVEL:
                ISingleton<CSystemAchievementDataManager>.Instance().LevelCount += 1;
                break;
            case EAchievementType.EA_TREASURE:
                ISingleton<CSystemAchievementDataManager>.Instance().TreasureCount += 1;
                break;
            case EAchievementType.EA_SPECIAL:
                ISingleton<CSystemAchievementDataManager>.Instance().SpecialCount += 1;
                break;
        }
    }
    /// <summary>
    /// 完成成就更新
    /// </summary>
    /// <param name="type"></param>
    private void FinishDiamondUpdate(int type)
    {
        // Counterpart of GetDiamondUpdate for completed but unclaimed rows. It raises
        // FinishAchievementCount slots 0 to 4 in category order.
        switch ((EAchievementType)type)
        {
            case EAchievementType.EA_SUMMONER:
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[0] += 1;
                break;
            case EAchievementType.EA_GAME:
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[1] += 1;
                break;
            case EAchievementType.EA_LEVEL:
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[2] += 1;
                break;
            case EAchievementType.EA_TREASURE:
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[3] += 1;
                break;
            case EAchievementType.EA_SPECIAL:
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[4] += 1;
                break;
        }
    }


    /// <summary>
    /// 是否完成成就
    /// </summary>
    private void SetStatusListShow(int index)
    {
        // Activates only the object at index and deactivates all the others. An index outside the
        // list hides them all.
        for (int i = 0; i < StatusList.Count; i++)
        {
            StatusList[i].SetActive(i == index);
        }
    }

    /// <summary>
    /// 设置显示状态
    /// </summary>
    /// <param name="isComplete"></param>
    private void SetStatusShow(bool isComplete)
    {
        // Shows slot 0 when the achievement is completed and claimed, slot 1 (the claim button)
        // when completed but unclaimed, and slot 2 when still in progress. Every branch sets the
        // same background sprite.
        if (isComplete)
        {
            if (ISingleton<CSystemAchievementDataManager>.Instance().AchievementList_[AchievementModel.ID].IsGetDiamond)
            {
                GetDiamondUpdate(AchievementModel.Type);
                SetStatusListShow(0);
                ItemSprite.spriteName = "texture_common_back_3";
            }
            else
            {
                Debug.Log(AchievementModel.Desc);

                // While the newbie guide is unfinished, the claim button is registered with the
                // window manager under the Achievement_GetButton guide key.
                if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
                {
                    ISingleton<CUIWindowManager>.Instance().AddGuideObj("Achievement_GetButton", StatusList[1]);
                }

                FinishDiamondUpdate(AchievementModel.Type);
                SetStatusListShow(1);
                ItemSprite.spriteName = "texture_common_back_3";
            }
        }
        else
        {
            SetStatusListShow(2);
            ItemSprite.spriteName = "texture_common_back_3";
        }
    }

    /// <summary>
    /// 领取按钮点击事件
    /// </summary>
    /// <param name="Obj"></param>
    private void OnButtonClickHandleEvent(GameObject Obj)
    {
        // Every enabled row receives the guide broadcast, so this check ignores events meant for
        // other rows.
        if (Obj == StatusGet)
        {
           
            ISingleton<CAudioManager>.Instance().PlayAudio("button");

            // The claim flag is set before ShowGetGoodsList saves the achievement data, so the
            // save records the reward as taken.
            ISingleton<CSystemAchievementDataManager>.Instance().AchievementList_[AchievementModel.ID].IsGetDiamond = true;
            AchievementModel.SortFlag = 2;
            // The name encodes sort flag, kind and level as decimal digits. Sort flag 2, kind 4
            // and level 3 give (2+1)*1000+4*10+3 = 3043. The fields stay distinct only while level
            // is below 10 and kind*10+level is below 1000.
            gameObject.name = ((AchievementModel.SortFlag + 1) * 1000 + AchievementModel.Kind * 10 + AchievementModel.Level).ToString();
            // Listeners receive the achievement type, which tells them which category changed.
            Messenger.Broadcast<int>(ESystemEventType.EN_UPDATA_CHIVEVMENT_GRIDITEM, AchievementModel.Type);

            ShowGetGoodsList();
        }
    }

    /// <summary>
    /// 显示领取的道具列表
    /// </summary>
    private void ShowGetGoodsList()
    {
        // A one-entry goods list holding the reward item ID and count. It is used both for the
        // logs and for the received-goods window.
        List<CGoodsData> goodsList = new List<CGoodsData>();
        CGoodsData goodsData = new CGoodsData();
        goodsData.ID = AchievementModel.RewardKind;
        goodsData.Number = AchievementModel.Jewel;
        goodsData.GetTemplete();
        goodsList.Add(goodsData);

        //请求写接口
        CGameData.Instance().GetWriteGameLogMgr().CreateAchievementCompleteLog(AchievementModel.ID);

        //添加元宝流水日志
        if (goodsData.ID == 101)
        {
            // Reward item 101 is logged as a YuanBao gain, with Achievement as the source and the
            // achievement ID. Every other item goes to the resource change log.
            CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoGainLog("Achievement", AchievementModel.ID.ToString(), goodsData.Number);
        }
        else
        {
            List<CSellGoods> goodsCostList = new List<CSellGoods>();
            CSellGoods sellGoods = new CSellGoods();
            sellGoods.item_id = goodsData.ID;
            sellGoods.item_num = goodsData.Number;
            goodsCostList.Add(sellGoods);

            // The gained item is passed as a JSON array that LitJson serializes from the single
            // CSellGoods entry. The remaining arguments are an empty array text, zeros and an
            // empty string.
            CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(5,
                AchievementModel.ID.ToString(),
                "[]",
                0,
                0,
                JsonMapper.ToJson(goodsCostList),
                string.Empty);
        }

        // Saving runs in this order: player data, then achievement data including the new claim
        // flag, then the pending log data. After that the logs are sent.
        ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
        ISingleton<CGameDataConfig>.Instance().WriteAchievementData(CGameData.Instance().GetAchievementData());
        CGameData.Instance().SaveWriteGameLogData();
        ISingleton<CNetWorkDataManager>.Instance().SendGameLog();

        // The goods list is handed over before the window is queued for display.
        ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(goodsList);
        ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODSLIST_PANEL, 0);
    }

    void OnDisable()
    {
        // Mirrors OnEnable. StatusGet still holds the object assigned there, so the same handler
        // is removed.
        Messenger.RemoveListener<GameObject>(OnButtonClickHandleEvent, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        if (StatusGet != null)
        {
            UIEventListener.Get(StatusGet).onClick -= OnButtonClickHandleEvent;
        }
    }
}
