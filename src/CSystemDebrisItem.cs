/*
 * Shows one selectable chip entry in a grid. SetTowerInfo fills the icon and chip count from a
 * tower record and clears any selection. Clicks toggle the entry, and the select-all broadcast
 * selects it. IsSelected is mirrored into the illustrated-data manager, which is handed the tower
 * on each select and unselect.
 */
using UnityEngine;
using Calratec;

public class CSystemDebrisItem : MonoBehaviour {
    public UISprite Head;

    public UILabel DebrisNumber;

    public GameObject Selected;

    private CTowerData TowerData;

    private bool IsSelected;

    public CSystemDebrisItem() {
    }

    public void SetTowerInfo(CTowerData tower) {
        this.TowerData = tower;

        // Icon name is built from the tower template ID plus a _0 suffix, so template 7 gives
        // texture_goods_7_0.
        Head.spriteName = "texture_goods_" + tower.templeteID + "_0";

        Head.MakePixelPerfect();

        DebrisNumber.text = (tower.ChipNumber_).ToString();

        IsSelected = false;
        Selected.SetActive(false);
    }

    void OnEnable() {
        // Both handlers exist only while the entry is enabled, and OnDisable removes them, so
        // hidden entries do not react to select-all.
        Messenger.AddListener(SetSelected, EUIEventType.EN_UI_ILLUSTRATED_SELECTALL);
        UIEventListener.Get(this.gameObject).onClick += OnButtonClickCallBack;
    }

    void OnDisable() {
        Messenger.RemoveListener(SetSelected, EUIEventType.EN_UI_ILLUSTRATED_SELECTALL);
        UIEventListener.Get(this.gameObject).onClick -= OnButtonClickCallBack;
    }

    private void OnButtonClickCallBack(GameObject obj) {
        if (obj == this.gameObject) {
            if (this.IsSelected) {
                this.SetUnSelect();
            } else {
                this.SetSelected();
            }
        }
    }

    private void SetSelected() {
        // This guard keeps select-all idempotent, so an entry that is already selected is not
        // added to the manager a second time.
        if (IsSelected) {
            return;
        }

        this.Head.color = Color.gray;

        this.IsSelected = true;
        this.Selected.SetActive(true);

        ISingleton<CSystemIllustratedDataManager>.Instance().AddSelectDebris(this.TowerData);
    }

    /// <summary>
    /// 取消选中
    /// </summary>
    private void SetUnSelect() {
        if (!IsSelected) {
            return;
        }

        this.Head.color = Color.white;

        this.IsSelected = false;
        this.Selected.SetActive(false);

        ISingleton<CSystemIllustratedDataManager>.Instance().RemoveSelectDebris(TowerData);
    }
}
