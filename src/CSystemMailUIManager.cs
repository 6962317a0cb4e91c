using System;
using System.Collections.Generic;
using UnityEngine;
using Calratec;
public partial class CSystemMailUIManager : CBaseWindow
{
    private void OnEnable()
    {
        Messenger.AddListener<GameObject>(DeleteGridItemByObj, ESystemEventType.EN_MAIL_GRID_ITEM);
        Messenger.AddListener<CMailData>(UpdataGridItemList, ESystemEventType.EN_MAIL_UPDATA_ISCHECK);
        Messenger.AddListener<GameObject>(SetSelectMail, EUIEventType.EN_UI_MAIL_SELECTMAIL);
        UIEventListener.Get(CloseButton).onPress += OnCloseButtonClick;
        UIEventListener.Get(CloseButton).onClick += OnCloseButtonClick;
        AnimationStart(true);
    }
    private void OnDisable()
    {
        Messenger.RemoveListener<GameObject>(DeleteGridItemByObj, ESystemEventType.EN_MAIL_GRID_ITEM);
        Messenger.RemoveListener<CMailData>(UpdataGridItemList, ESystemEventType.EN_MAIL_UPDATA_ISCHECK);
        Messenger.RemoveListener<GameObject>(SetSelectMail, EUIEventType.EN_UI_MAIL_SELECTMAIL);
        UIEventListener.Get(CloseButton).onPress -= OnCloseButtonClick;
        UIEventListener.Get(CloseButton).onClick -= OnCloseButtonClick;
    }
    private void Start()
    {
        InitializeList(ISingleton<CSystemMailDataManager>.Instance().MailDataList, ItemGridList);
        SpringPanel_ = ScrollPanel.GetComponent<SpringPanel>();
        ScrollPanel.GetComponent<UIPanel>().depth = this.gameObject.GetComponent<UIPanel>().depth + 2;
        if (SpringPanel_ == null)
        {
            SpringPanel_ = ScrollPanel.AddComponent<SpringPanel>();
        }
    }
    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_MAIL_PANEL, true);
        ISingleton<CSystemMailDataManager>.Destroy();
    }

    /// <summary>
    /// 读取数据
    /// </summary>
    /// <param name="list"></param>
    /// <param name="grid"></param>
    private void InitializeList(List<CMailData> list, GameObject grid)
    {
        if (list != null && grid != null && GridItem != null)
        {
            list = SetAchievementSortFlag(list);
            grid.transform.localPosition = new Vector3(0, 110, 0);
            for (int i = 0; i < list.Count; i++)
            {
                GameObject itemobj = GameObject.Instantiate(GridItem) as GameObject;
                CSystemMailGridItemManager manager = itemobj.GetComponent<CSystemMailGridItemManager>();
                manager.SetInformation(list[i]);
                Vector3 pos = GridItem.transform.localPosition;
                Vector3 scal = GridItem.transform.localScale;
                itemobj.name = list[i].SortFlag + list[i].ID.ToString();
                itemobj.transform.parent = grid.transform;
                itemobj.transform.localScale = scal;
                itemobj.transform.localPosition = pos;
                itemobj.SetActive(true);
            }
            UIGrid_ = grid.GetComponent<UIGrid>();
            UIGrid_.repositionNow = true;
            GridList = UIGrid_.GetChildList();
        }
    }
    /// <summary>
    /// 检测是否需要排序 0 未读排再前面
    /// </summary>
    private List<CMailData> SetAchievementSortFlag(List<CMailData> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].IsCheck)
            {
                list[i].SortFlag = 1;
            }
            else
            {
                list[i].SortFlag = 0;
            }
        }
        return list;
    }

    private void OnCloseButtonClick(GameObject obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        TweenEnd();
    }
    private void OnCloseButtonClick(GameObject obj, bool press)
    {
        if (obj == CloseButton)
        {
            CGlobleConfig.OnPressHandleEvent(obj, press);
        }
    }
    /// <summary>
    /// 移除列表的子物品
    /// </summary>
    /// <param name="obj"></param>
    private void DeleteGridItemByObj(GameObject obj)
    {
        if (GridList.Contains(obj.transform))
        {
            GridList.Remove(obj.transform);
            Destroy(obj);
            UIGrid_.repositionNow = true;
        }
    }
    /// <summary>
    /// 更新列表的子物品
    /// 排序前检测是否已经读取 放在(0)(1)放在后端
    /// </summary>
    /// <param name="data"></param>
    private void UpdataGridItemList(CMailData data)
    {
        if (GridList != null)
        {
            if (data.IsCheck)
            {
                data.SortFlag = 1;
            }
            else
            {
                data.SortFlag = 0;
            }
            if (data.OBj != null)
            {
                if (GridList.Contains(data.OBj.transform))
                {
                    data.OBj.name = data.SortFlag.ToString();
                    CSystemMailGridItemManager tran = data.OBj.GetComponent<CSystemMailGridItemManager>();
                    tran.SetInformation(data);
                    UIGrid_.repositionNow = true;
                }
            }
        }
    }

    private void SetSelectMail(GameObject obj)
    {
        if (SelectMailObj_ == obj)
        {
            return;
        }
        SelectMailObj_ = obj;
        if (SelectMailClone == null)
        {
            SelectMailClone = GameObject.Instantiate(SelectMail) as GameObject;
        }
        SelectMailClone.transform.parent = SelectMailObj_.transform;
        SelectMailClone.transform.localPosition = new Vector3(0, 4.0f, 0);
        SelectMailClone.transform.localScale = Vector3.one;
        SelectMailClone.SetActive(true);
    }
}
