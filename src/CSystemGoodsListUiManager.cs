/*
 * Window listing several received goods. After the open animation, SetInfo builds one grid cell
 * per entry in the goods data manager's list, then credits the whole list through GetGoodsList.
 * The close button scales on press and plays the close tween on click, whose end closes the
 * window.
 */
using UnityEngine;
using System.Collections.Generic;
using Calratec;

public class CSystemGoodsListUiManager : CBaseWindow {
    public GameObject CloseButton;
    public UIGrid Grid_;
    public UIPanel ScrollPanel_;
    public GameObject GoodsPrefab_;

    public CSystemGoodsListUiManager() {
    }

    private void OnEnable() {
        UIEventListener.Get(this.CloseButton).onPress += OnCloseButtonClick;
        UIEventListener.Get(this.CloseButton).onClick += OnButtonClickCallBack;

        AnimationStart(false);
    }

    private void OnDisable() {
        UIEventListener.Get(this.CloseButton).onPress -= OnCloseButtonClick;
        UIEventListener.Get(this.CloseButton).onClick -= OnButtonClickCallBack;
    }

    public override void OnAnimationStartCallBack() {
        base.OnAnimationStartCallBack();
        SetInfo();
    }

    public override void OnTweenEndCallBack() {
        ISingleton<CUIWindowManager>.Instance().CloseWindow(this.windowID_, true);

        base.OnTweenEndCallBack();
    }

    private void OnButtonClickCallBack(GameObject Obj) {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        TweenEnd();
    }

    private void SetInfo() {
        // The list must be set with SetGoodsList before the window opens; a null list throws at
        // Count.
        List<CGoodsData> list = ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList_;

        for (int i = 0; i < list.Count; i++) {
            GameObject obj = Instantiate(this.GoodsPrefab_) as GameObject;
            obj.transform.parent = Grid_.transform;
            obj.SetActive(true);
            obj.transform.localScale = Vector3.one;

            if (list[i].GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWERCHIP) {
                // Chip icons are named from the tower ID in Data_ plus _0; other goods use their
                // own ID, so ID 101 gives texture_goods_101.
                obj.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "texture_goods_" + list[i].GetTemplete().Data_ + "_0";
            } else {
                obj.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "texture_goods_" + list[i].ID;
            }

            obj.transform.FindChild("number").GetComponent<UILabel>().text = "X" + list[i].Number;

            obj.name = i.ToString();
        }

        // Asks the grid to lay out the newly added cells on its next update.
        Grid_.repositionNow = true;

        // Rewards are credited when the list is shown, not when the window closes.
        ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList();
    }

    /// <summary>
    /// 按下关闭按钮
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="press"></param>
    private void OnCloseButtonClick(GameObject obj, bool press) {
        if (obj == this.CloseButton) {
            CGlobleConfig.OnPressHandleEvent(obj, press);
        }
    }
}
