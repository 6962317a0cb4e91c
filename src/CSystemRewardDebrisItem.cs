/*
 * One selectable fragment icon inside a reward row. Selecting it stores the fragment id in the
 * data manager and its position in the shop log, then broadcasts UPDATESTATE with false so the
 * other items of the same type clear their markers. After a claim, the row broadcasts with true,
 * and the item whose id was claimed clears its markers.
 */
using UnityEngine;

public class CSystemRewardDebrisItem : MonoBehaviour
{
    public UISprite Hero;
    public GameObject Selected;
    public GameObject UnSelect;

    int HeroID_;
    int RewardType;

    bool IsSelect_ = false;

    int Position_;

    void OnEnable()
    {

        Messenger.AddListener<int, int, bool>(SetDebrisUnSelect, EUIEventType.EN_UI_EVERYDAYREWARD_UPDATESTATE);
        UIEventListener.Get(gameObject).onClick += OnButtonClick;
    }

    void OnDisable()
    {
        Messenger.RemoveListener<int, int, bool>(SetDebrisUnSelect, EUIEventType.EN_UI_EVERYDAYREWARD_UPDATESTATE);
        UIEventListener.Get(gameObject).onClick -= OnButtonClick;
    }

    public void InitData(int index, int id, bool isReceive, int position)
    {
        RewardType = index;
        Position_ = position;
        // Only ids above 400 set the icon; for example, 405 gives sprite "texture_goods_5_0". For
        // other ids, HeroID_ keeps its earlier value.
        if (id > 400)
        {
            HeroID_ = id;
            Hero.spriteName = "texture_goods_" + HeroID_ % 400 + "_0";
        }

        // A receivable reward shows neither marker until something is selected; otherwise the
        // unselected marker shows.
        if (isReceive)
        {
            Selected.SetActive(false);
            UnSelect.SetActive(false);
        }
        else
        {
            Selected.SetActive(false);
            UnSelect.SetActive(true);
        }
        // Restores the selection saved in the shop log for this reward type.
        if (position == Calratec.CGameData.Instance().GetPlayerGameShopLog().GetRewardPosition(RewardType))
        {
            SetDebrisSelect();
        }
    }

    void OnButtonClick(GameObject obj)
    {
        if (obj == gameObject && !IsSelect_)
        {
            SetDebrisSelect();
        }
    }

    void SetDebrisSelect()
    {
        // Selection is allowed only while the reward can be received and has not been claimed.
        if (ISingleton<CSystemEveryDayRewardDataManager>.Instance().IsCanReceive(RewardType) && !ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetIsCompleted(RewardType))
        {
            Selected.SetActive(true);
            IsSelect_ = true;
            ISingleton<CSystemEveryDayRewardDataManager>.Instance().SetSelectReceive(RewardType, HeroID_);
            Calratec.CGameData.Instance().GetPlayerGameShopLog().SetRewardPosition(RewardType, Position_);
            // False marks this as a new selection rather than a completed claim, so the handlers
            // below clear the other items.
            Messenger.Broadcast<int, int, bool>(EUIEventType.EN_UI_EVERYDAYREWARD_UPDATESTATE, RewardType, HeroID_, false);
        }
    }

    void SetDebrisUnSelect(int type, int id, bool isOneSelf)
    {
        // Broadcasts reach every item, so items from other reward rows ignore them.
        if (type != RewardType)
        {
            return;
        }

        // True comes from a claim: only the claimed item clears, and only once completion is
        // recorded.
        if (isOneSelf)
        {
            if (HeroID_ == id && ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetIsCompleted(RewardType))
            {
                IsSelect_ = false;
                Selected.SetActive(false);
                UnSelect.SetActive(false);
            }
        }
        else
        {
            // False comes from a selection: every other item of the same type clears its markers.
            if (HeroID_ != id && ISingleton<CSystemEveryDayRewardDataManager>.Instance().IsCanReceive(RewardType))
            {
                IsSelect_ = false;
                Selected.SetActive(false);
                UnSelect.SetActive(false);
            }
        }
    }
}
