/*
 * Shows a window listing the towers the player owns that still hold chips, and sells a chosen set
 * of them for diamonds. Start gets that list from the illustrated data manager and clones one row
 * per tower. The manager's selected-debris list is priced by GetSelectedDebrisCount for the sell
 * dialog. Confirming the dialog credits diamonds, zeroes the selected towers' chips, clears the
 * selection and closes the window. OnEnable and OnDisable pair up the click hooks and set the look
 * camera's depth to 0 and then back to 1.
 */
using Calratec;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSystemDebrisListUIManager : CBaseWindow
{
    public UIPanel ListPanel;
    public UnityEngine.GameObject SelectAllButton;
    public UnityEngine.GameObject SureSellButton;
    public UnityEngine.GameObject CloseButton;
    public UnityEngine.GameObject TowerItem;

    private List<CTowerData> DebrisTowerList;

    /// <summary>
    /// Starts with an empty list so the Count check in the select-all handler works even before
    /// Start replaces it.
    /// </summary>
    public CSystemDebrisListUIManager()
    {
        this.DebrisTowerList = new List<CTowerData>();
    }

    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        // The window is closed here, after the closing animation ends, so the close button only
        // has to start that animation through TweenEnd.
        ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_DEBRISLIST_PANEL, true);
    }

    private void InitData(List<CTowerData> towerList)
    {
        // Clones are attached to the template's own parent, so they sit beside it in the same
        // container.
        Transform parent = this.TowerItem.transform.parent;
        for (int i = 0; i < towerList.Count; i++)
        {
            UnityEngine.GameObject obj2 = UnityEngine.Object.Instantiate(this.TowerItem) as UnityEngine.GameObject;
            // The clone is named after its template ID padded to at least two digits: ID 7 gives
            // "07", and ID 12 stays "12".
            obj2.name = towerList[i].templeteID.ToString().PadLeft(2, '0');
            obj2.SetActive(true);
            obj2.transform.parent = parent;
            obj2.transform.localScale = Vector3.one;
            // A clone without a CSystemDebrisItem is still added but shows no tower data.
            CSystemDebrisItem component = obj2.GetComponent<CSystemDebrisItem>();
            if (component != null)
            {
                component.SetTowerInfo(towerList[i]);
            }
        }
    }

    private void OnButtonClickCallBack(UnityEngine.GameObject obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        if ((UnityEngine.Object) obj == this.SelectAllButton)
        {
            // Nothing is broadcast when the list loaded in Start is empty.
            if (DebrisTowerList.Count > 0)
            {
                Messenger.Broadcast(EUIEventType.EN_UI_ILLUSTRATED_SELECTALL);
            }
        }
        else if ((UnityEngine.Object) obj == this.SureSellButton)
        {
            // The dialog opens only when the selection is worth more than zero, which also rules
            // out an empty selection.
            if (ISingleton<CSystemIllustratedDataManager>.Instance().GetSelectedDebrisCount() > 0)
            {
                CSimpleDialog component = ISingleton<CDialogManager>.Instance().CreateNormalDialog(base.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                // The price is shown with an "x" prefix, e.g. "x40" for four chips of a
                // non-special tower.
                component.ShowDebrisSell("x" + ISingleton<CSystemIllustratedDataManager>.Instance().GetSelectedDebrisCount(), "提示");
                component.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                component.DestoryOnClick(true);
                component.delegate_ = new CSimpleDialog.OnClickDialogDelegate(this.OnDialogClickHandleEvent);
            }
        }
        else if ((UnityEngine.Object) obj == this.CloseButton)
        {
            this.TweenEnd();
        }
    }

    private void OnDialogClickHandleEvent(int index)
    {
        // Index 1 runs the sale. Diamonds are added before SetSellSelectedDebris because the price
        // is computed from ChipNumber_, which that call sets to 0; swapping the two would credit
        // nothing.
        if (index == 1)
        {
            CGameData.Instance().AddDiamond(ISingleton<CSystemIllustratedDataManager>.Instance().GetSelectedDebrisCount(), true);
            ISingleton<CSystemIllustratedDataManager>.Instance().SetSellSelectedDebris();
            ISingleton<CSystemIllustratedDataManager>.Instance().SelectedDebrisList.Clear();
            Messenger.Broadcast(EUIEventType.EN_UI_ILLUSTRATED_COMPLETE);
            ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_DEBRISLIST_PANEL, true);
        }
        else if (index == 2)
        {
            // Index 2 only puts the look camera back to the depth that OnEnable sets.
            CGlobleConfig.LookCamera.depth = 0f;
        }
    }

    private void OnDisable()
    {
        CGlobleConfig.LookCamera.depth = 1f;
        // Delegate.Remove with a new delegate to the same method undoes the Combine done in
        // OnEnable, so re-enabling does not stack duplicate handlers.
        UIEventListener.Get(this.SelectAllButton).onClick = (UIEventListener.VoidDelegate) Delegate.Remove(UIEventListener.Get(this.SelectAllButton).onClick, new UIEventListener.VoidDelegate(this.OnButtonClickCallBack));
        UIEventListener.Get(this.SureSellButton).onClick = (UIEventListener.VoidDelegate) Delegate.Remove(UIEventListener.Get(this.SureSellButton).onClick, new UIEventListener.VoidDelegate(this.OnButtonClickCallBack));
        UIEventListener.Get(this.CloseButton).onClick = (UIEventListener.VoidDelegate) Delegate.Remove(UIEventListener.Get(this.CloseButton).onClick, new UIEventListener.VoidDelegate(this.OnButtonClickCallBack));
    }

    private void OnEnable()
    {
        CGlobleConfig.LookCamera.depth = 0f;
        UIEventListener.Get(this.SelectAllButton).onClick = (UIEventListener.VoidDelegate) Delegate.Combine(UIEventListener.Get(this.SelectAllButton).onClick, new UIEventListener.VoidDelegate(this.OnButtonClickCallBack));
        UIEventListener.Get(this.SureSellButton).onClick = (UIEventListener.VoidDelegate) Delegate.Combine(UIEventListener.Get(this.SureSellButton).onClick, new UIEventListener.VoidDelegate(this.OnButtonClickCallBack));
        UIEventListener.Get(this.CloseButton).onClick = (UIEventListener.VoidDelegate) Delegate.Combine(UIEventListener.Get(this.CloseButton).onClick, new UIEventListener.VoidDelegate(this.OnButtonClickCallBack));
        base.AnimationStart(true);
    }

    private void Start()
    {
        // Puts the list panel one depth above this window's own panel so NGUI draws it on top.
        this.ListPanel.depth = base.gameObject.GetComponent<UIPanel>().depth + 1;
        this.DebrisTowerList = ISingleton<CSystemIllustratedDataManager>.Instance().GetDebrisTower();
        if (this.DebrisTowerList.Count > 0)
        {
            this.InitData(this.DebrisTowerList);
        }
    }
}
