/*
 * Builds the daily task window. On enable it loads completion data, gives each task a sort flag,
 * and instantiates one row under the grid for each task not yet claimed. Rows broadcast themselves
 * once claimed, and DeleteGridItemByObj destroys them and repositions the grid. Closing plays the
 * end tween, after which the window is closed and the data manager singleton destroyed.
 */
using System.Collections.Generic;
using Calratec;
using UnityEngine;

/// <summary>
/// 任务界面系统
/// </summary>
public class CSystemDayTaskUIManger : CBaseWindow
{
    //CloseButton
    public GameObject CloseButton = null;
    //ItemGridList
    public GameObject ItemGridList = null;
    //GridItem预设
    public GameObject GridItem = null;
    public GameObject ScrollPanel = null;

    private SpringPanel SpringPanel_;
    private UIGrid UIgrid_;
    private Transform GridFirstChild_;
    //储存子物体
    private List<GameObject> GridList = new List<GameObject>();

    private void OnEnable()
    {
        Messenger.AddListener<GameObject>(DeleteGridItemByObj, ESystemEventType.EN_DAYTASK_GRID_ITEM);
        ISingleton<CSystemDayTaskDataManager>.Instance().InitData();
        InitializeList(ISingleton<CSystemDayTaskDataManager>.Instance().DayTaskDataList, ItemGridList);
        this.AnimationStart(true);
    }
    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_DAYTASK_PANEL, true);
        ISingleton<CSystemDayTaskDataManager>.Destroy();
    }
    private void OnDisable()
    {
        Messenger.RemoveListener<GameObject>(DeleteGridItemByObj, ESystemEventType.EN_DAYTASK_GRID_ITEM);
    }
    private void Start()
    {
        SpringPanel_ = ScrollPanel.GetComponent<SpringPanel>();
        // The scroll panel draws two depth levels above the window's own panel, and a SpringPanel
        // is added when it has none.
        ScrollPanel.GetComponent<UIPanel>().depth = gameObject.GetComponent<UIPanel>().depth + 2;
        if (SpringPanel_ == null)
        {
            SpringPanel_ = ScrollPanel.AddComponent<SpringPanel>();
        }
        UIEventListener.Get(CloseButton).onClick += OnCloseButtonClick;
    }
    private void InitializeList(List<CDayTaskData> list, GameObject grid)
    {
        // Nothing is built unless the list, grid and row prefab are all set. The tasks first
        // receive flags from SetAchievementSortFlag, and the grid is reset to local (0, 110, 0).
        if (list != null && grid != null && GridItem != null)
        {
            //设置任务的状态下标
            list = SetAchievementSortFlag(list);

            grid.transform.localPosition = new Vector3(0, 110, 0);
            // 预先加载该场景中所有DayTask实例
            for (int i = 0; i < list.Count; i++)
            {
                // The dictionary indexer throws if a configured task has no completion record.
                // Tasks already claimed get no row.
                CDayTaskCompleteData taskCompleteData = ISingleton<CSystemDayTaskDataManager>.Instance().DayTaskCompletDataList[list[i].ID];
                if (taskCompleteData.IsGetDiamond)
                {
                    continue;
                }
                GameObject item = Instantiate(GridItem) as GameObject;
                CSystemDayTaskGridItemManager tempGM = item.GetComponent<CSystemDayTaskGridItemManager>();
                tempGM.SetInformation(list[i]);

                // 把数据全部传其引用值
                Vector3 localPosition = GridItem.transform.localPosition;
                Vector3 localScale = GridItem.transform.localScale;

                // 克隆其他数据
                item.name = list[i].SortFlag.ToString();
                // Rows are named by SortFlag, so a grid that orders children by name lists
                // claimable rows (0) before in-progress rows (2), and duplicate names are
                // expected.
                item.transform.parent = grid.transform;
                // Assigning transform.parent keeps world values, so the prefab's local scale and
                // position are applied again after reparenting.
                item.transform.localScale = localScale;
                item.transform.localPosition = localPosition;
                item.SetActive(true);
                GridList.Add(item);
            }
            UIgrid_ = grid.GetComponent<UIGrid>();
            UIgrid_.repositionNow = true;
            if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
            {
                // During the newbie guide, the claim button of the first grid child becomes the
                // guide target.
                GridFirstChild_ = UIgrid_.GetChild(0);
                if (GridFirstChild_ != null)
                {
                    CSystemDayTaskGridItemManager tempGM = GridFirstChild_.gameObject.GetComponent<CSystemDayTaskGridItemManager>();
                    if (tempGM != null)
                    {
                        ISingleton<CUIWindowManager>.Instance().AddGuideObj("DayTask_getButton", tempGM.StatusList[0]);
                    }
                }
            }
        }
    }
    //重新排序
    private List<CDayTaskData> SetAchievementSortFlag(List<CDayTaskData> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            CDayTaskCompleteData completeData = ISingleton<CSystemDayTaskDataManager>.Instance().DayTaskCompletDataList[list[i].ID];
            // Complete and claimed gives 1, complete but unclaimed gives 0, and incomplete gives
            // 2. IsComplete comes from the stored record, which a row updates only when it is
            // drawn.
            if (completeData.IsComplete)
            {
                if (completeData.IsGetDiamond)
                {
                    list[i].SortFlag = 1;
                }
                else
                {
                    list[i].SortFlag = 0;
                }
            }
            else
            {
                list[i].SortFlag = 2;
            }
        }
        // The shared config objects are modified in place, and the same list is returned.
        return list;
    }
    //关闭界面
    private void OnCloseButtonClick(GameObject obj)
    {
        if (obj == CloseButton)
        {
            ISingleton<CAudioManager>.Instance().PlayAudio("button");
            ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = false;
            TweenEnd();
        }
    }
    private void OnDestroy()
    {
        UIEventListener.Get(CloseButton).onClick -= OnCloseButtonClick;
    }
    /// <summary>
    /// 删除已经领取的元素
    /// </summary>
    private void DeleteGridItemByObj(GameObject obj)
    {
        // Only rows created by this window are removed, and the grid is told to reposition so the
        // remaining rows close the gap.
        if (GridList.Contains(obj))
        {
            GridList.Remove(obj);
            Destroy(obj);
            ItemGridList.GetComponent<UIGrid>().repositionNow = true;
        }
    }
}
