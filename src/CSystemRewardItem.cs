/*
 * One reward row for reward type 0, 1 or 2. InitData takes the map's fragment list and title for
 * the index, asks the data manager whether the reward can be received (which also fills the
 * progress text), and sets the buttons and fragment items to match. Clicking Receive grants one
 * tower chip for the selected fragment, marks the type completed and broadcasts the claim so the
 * fragment items update. The fragment item pool grows on demand and hides any extras.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSystemRewardItem : MonoBehaviour
{
    public UILabel RewardName;
    public UILabel Schedule;
    public GameObject Unfinished;
    public GameObject Receive;
    public GameObject Completed;

    public UIGrid DebrisGrid;
    public CSystemRewardDebrisItem RewardDebrisItem;

    int RewardType;
    List<CSystemRewardDebrisItem> RewardDebrisItemList_ = new List<CSystemRewardDebrisItem>();
    /// <summary>
    /// Assigned from the map data's list, so it refers to that list rather than a copy.
    /// </summary>
    List<int> RewardDebrisList = new List<int>();

    void OnEnable()
    {
        UIEventListener.Get(Receive).onClick += OnButtonClick;
    }

    void OnDisable()
    {
        UIEventListener.Get(Receive).onClick -= OnButtonClick;
    }

    public void InitData(int index)
    {
        RewardType = index;
        Calratec.CMapData Mapdata_ = ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetMapData();
        if (Mapdata_ != null)
        {
            // An index outside 0 to 2 keeps the previous list and title.
            if (index == 0)
            {
                RewardDebrisList = Mapdata_.UnlockDerisList_1;
                RewardName.text = "[b]基本通关奖励[-]";
            }
            else if (index == 1)
            {
                RewardDebrisList = Mapdata_.UnlockDerisList_2;
                RewardName.text = "[b]满星通关奖励[-]";
            }
            else if (index == 2)
            {
                RewardDebrisList = Mapdata_.UnlockDerisList_3;
                RewardName.text = "[b]额外任务通关奖励[-]";
            }

            // IsCanReceive has to run before GetScheduleNumber below, because it writes the
            // Progress text that call returns.
            if (ISingleton<CSystemEveryDayRewardDataManager>.Instance().IsCanReceive(index))
            {
                Schedule.gameObject.SetActive(false);
                SetButtonState(true, ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetIsCompleted(RewardType));
                UpdateRewardDebrisInfo(index, true);
            }
            else
            {
                Schedule.gameObject.SetActive(true);
                Schedule.text = ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetScheduleNumber(index);
                SetButtonState(false, ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetIsCompleted(RewardType));
                UpdateRewardDebrisInfo(index, false);
            }
        }
    }

    void OnButtonClick(GameObject obj)
    {
        if (obj == Receive)
        {
            if (ISingleton<CSystemEveryDayRewardDataManager>.Instance().IsCanReceive(RewardType) && !ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetIsCompleted(RewardType))
            {
                // Returns 0 when nothing was selected, which fails the check below, so nothing is
                // granted.
                int id = ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetSelectReceive(RewardType);
                if (id > 400)
                {
                    // The chip id is the fragment id modulo 400; for example, 412 grants one of
                    // chip 12.
                    Calratec.CGameData.Instance().AddTowerChip(id%400, 1);
                    ISingleton<CSystemEveryDayRewardDataManager>.Instance().SetIsCompleted(RewardType, true);
                    SetButtonState(true, ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetIsCompleted(RewardType));
                    // True tells the fragment item with this id to clear its markers.
                    Messenger.Broadcast<int, int, bool>(EUIEventType.EN_UI_EVERYDAYREWARD_UPDATESTATE, RewardType, id, true);
                }
            }
        }
    }

    /// <summary>
    /// Not receivable shows Unfinished; receivable and claimed shows Completed; receivable and
    /// unclaimed shows the Receive button.
    /// </summary>
    void SetButtonState(bool isReceive, bool isCompleted)
    {
        if (isReceive)
        {
            if (isCompleted)
            {
                Unfinished.SetActive(false);
                Receive.SetActive(false);
                Completed.SetActive(true);
            }
            else
            {
                Unfinished.SetActive(false);
                Receive.SetActive(true);
                Completed.SetActive(false);
            }
        }
        else
        {
            Unfinished.SetActive(true);
            Receive.SetActive(false);
            Completed.SetActive(false);
        }
    }

    void UpdateRewardDebrisInfo(int index, bool isReceive)
    {
        // The pool only grows. For example, a list of 5 with 3 pooled items creates 2 more, and a
        // later list of 2 hides the rest.
        if (RewardDebrisList.Count > RewardDebrisItemList_.Count)
        {
            // i is the number of missing items and j counts the clones made.
            for (int i = RewardDebrisList.Count - RewardDebrisItemList_.Count, j = 0; j < i; j++)
            {
                GameObject Obj = Instantiate(RewardDebrisItem.gameObject) as GameObject;
                // The suffix is the current pool size, so clone names stay sequential across
                // calls.
                Obj.name = Obj.name + RewardDebrisItemList_.Count;
                Obj.transform.parent = DebrisGrid.transform;
                Obj.transform.localScale = Vector3.one;
                Obj.transform.localPosition = Vector3.zero;
                Obj.SetActive(true);
                CSystemRewardDebrisItem RewardDebrisItemObj = Obj.GetComponent<CSystemRewardDebrisItem>();
                if (RewardDebrisItemObj != null)
                {
                    RewardDebrisItemList_.Add(RewardDebrisItemObj);
                }
            }
        }

        for (int i = 0; i < RewardDebrisItemList_.Count; i++)
        {
            if (i < RewardDebrisList.Count)
            {
                // A saved position past the end of the list is reset to 0, so a list of 3 with
                // saved position 4 selects the first item.
                if (Calratec.CGameData.Instance().GetPlayerGameShopLog().GetRewardPosition(RewardType) > RewardDebrisList.Count - 1)
                {
                    Calratec.CGameData.Instance().GetPlayerGameShopLog().SetRewardPosition(RewardType, 0);
                }
                RewardDebrisItemList_[i].gameObject.SetActive(true);
                // The loop index is passed as the position that SetRewardPosition stores when the
                // item is selected.
                RewardDebrisItemList_[i].InitData(index, RewardDebrisList[i], isReceive, i);
            }
            else
            {
                RewardDebrisItemList_[i].gameObject.SetActive(false);
            }
        }
        DebrisGrid.repositionNow = true;
    }
}
