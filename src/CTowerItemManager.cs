/*
 * Drives one entry in the pre-battle tower list: SetTowerInfo fills in the icon, the star row and
 * the starting selection, and a click shows the tower's info and selects it. A newbie-guide
 * callback that names this object does the same. Selection is shared with
 * CSystemSelectTowerDataManager: its isCanSelectTower flag gates clicks, and AddSelectTower and
 * RemoveSelectTower update its selected set. Other screens can select or unselect an entry by
 * broadcasting a tower ID. Every enabled entry receives that broadcast, and only the one with the
 * matching TowerID acts on it.
 */
using Calratec;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CTowerItemManager : MonoBehaviour
{
    public UISprite Tower;
    public UISprite Selected;
    public List<GameObject> StarList;
    public UIGrid StarGrid;
    public int TowerID;
    private int Attribute;
    private bool isSelected;
    private bool MustTower;
    public bool IsOldTower;

    /// <summary>
    /// Listeners are added here and removed in OnDisable, so a hidden entry gets no broadcasts.
    /// Removal finds them because new delegates over the same instance and method compare equal.
    /// </summary>
    private void OnEnable()
    {
        Messenger.AddListener<GameObject>(new Callback<GameObject>(this.OnButtonClickCallBack), EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        Messenger.AddListener<int>(new Callback<int>(this.SetTowerUnSelect), EUIEventType.EN_UI_SELECTTOWER_UPDATETOWER);
        Messenger.AddListener<int>(new Callback<int>(this.SetTowerSelected), EUIEventType.EN_UI_SELECTTOWER_SET);
        UIEventListener.Get(base.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnButtonClickCallBack);
    }

    private void OnDisable()
    {
        Messenger.RemoveListener<GameObject>(new Callback<GameObject>(this.OnButtonClickCallBack), EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        Messenger.RemoveListener<int>(new Callback<int>(this.SetTowerUnSelect), EUIEventType.EN_UI_SELECTTOWER_UPDATETOWER);
        Messenger.RemoveListener<int>(new Callback<int>(this.SetTowerSelected), EUIEventType.EN_UI_SELECTTOWER_SET);
        UIEventListener.Get(base.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(base.gameObject).onClick, new UIEventListener.VoidDelegate(this.OnButtonClickCallBack));
    }

    public void SetTowerInfo(int num, bool isMustTower)
    {
        this.TowerID = num;
        this.Attribute = (int)ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(num).Attribute_;
        CTowerData towerData = CGameData.Instance().GetTowerData(num);
        if (towerData != null)
        {
            // Shows the first TowerStar star objects and hides the rest; when there is no tower
            // data, the stars keep whatever state they already had.
            for (int i = 0; i < this.StarList.Count; i++)
            {
                if (i < towerData.TowerStar)
                {
                    this.StarList[i].SetActive(true);
                }
                else
                {
                    this.StarList[i].SetActive(false);
                }
            }
            // Shifts the star row right by 7.5 units for each hidden star: with 5 slots and 3
            // stars, x is (5 - 3) * 7.5 = 15.
            this.StarGrid.transform.localPosition = new Vector3((float)(this.StarList.Count - towerData.TowerStar) * 7.5f, 28f, 0f);
            this.StarGrid.repositionNow = true;
        }
        // A required tower starts out selected and shows its own flag sprite, so a click on it
        // never reaches SetTowerSelected.
        if (isMustTower)
        {
            this.MustTower = true;
            this.isSelected = true;
            this.Selected.gameObject.SetActive(true);
            this.Selected.spriteName = "texture_selecttower_MastSelectFlag";
        }
        else
        {
            this.isSelected = false;
            this.Selected.gameObject.SetActive(false);
        }
        this.Tower.spriteName = "texture_goods_" + this.TowerID + "_0";
    }

    public void OnButtonClickCallBack(GameObject obj)
    {
        // The newbie-guide broadcast reaches every entry, so the object check keeps only the one
        // it targets; nothing happens while the shared flag is false.
        if (obj == base.gameObject && ISingleton<CSystemSelectTowerDataManager>.Instance().isCanSelectTower==true)
        {
            Messenger.Broadcast<int, GameObject>(EUIEventType.EN_UI_SELECTTOWER_TOWERINFO, this.TowerID, obj);
            if (!this.isSelected && !ISingleton<CSystemSelectTowerDataManager>.Instance().isSelectedOver())
            {
                this.SetTowerSelected(this.TowerID);
            }
        }
    }

    private void SetTowerSelected(int num)
    {
        if (num == this.TowerID)
        {
            // Clearing the shared flag makes OnButtonClickCallBack on every entry ignore clicks
            // until the flag is set true again.
            ISingleton<CSystemSelectTowerDataManager>.Instance().isCanSelectTower = false;
            ISingleton<CAudioManager>.Instance().PlayAudio("select");
            if (this.IsOldTower)
            {
                this.IsOldTower = false;
            }
            else
            {
                CTowerTemplete towerTempleteByItemID = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(this.TowerID);
            }
            this.isSelected = true;
            this.Selected.gameObject.SetActive(true);
            this.Selected.spriteName = "texture_selecttower_SelectFlag";
            ISingleton<CSystemSelectTowerDataManager>.Instance().AddSelectTower(num);
            // The selected tower's icon object goes out with the broadcast, so listeners can tell
            // which icon was just added.
            Messenger.Broadcast<GameObject>(EUIEventType.EN_UI_SELECTTOWER_UPDATESELECTED, this.Tower.gameObject);
        }
    }

    private void SetTowerUnSelect(int num)
    {
        if (num == this.TowerID)
        {
            ISingleton<CAudioManager>.Instance().PlayAudio("cancel");
            this.isSelected = false;
            this.Selected.gameObject.SetActive(false);
            ISingleton<CSystemSelectTowerDataManager>.Instance().RemoveSelectTower(num);
            Messenger.Broadcast(EUIEventType.EN_UI_UNSELECTTOWER_UPDATESELECTED);
        }
    }
}
