/*
 * Draws one tower cell in the illustrated grid according to its collection state and reports
 * clicks on it. SetTowerInfo stores the tower and its state and switches the widgets. Owned towers
 * show in full colour with name and stars, towers being collected show as a black silhouette with
 * a chip progress bar, and unknown ones show only a blank background. A click plays the tower's
 * select voice and broadcasts the tower, its state and this GameObject. The same handler also
 * listens for the newbie-guide callback event and acts only when that event carries this cell's
 * GameObject.
 */
using Calratec;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSystemIllustratedTowerItem : MonoBehaviour
{
    public UISprite Bg;
    public UnityEngine.GameObject Bg_Guang;
    public UISprite Head;
    public UISprite Progress;
    public List<UnityEngine.GameObject> StarList;
    public UIGrid StarGrid;
    public UILabel TowerName;
    private IllustratedTowerState TowerState;
    private CTowerData TowerData;

    private void OnButtonClickCallBack(UnityEngine.GameObject obj)
    {
        if ((UnityEngine.Object) obj == base.gameObject)
        {
            ISingleton<CAudioManager>.Instance().PlayVioce(this.TowerData.GetTemplete().SelectVoice_);
            Messenger.Broadcast<CTowerData, IllustratedTowerState, UnityEngine.GameObject>(EUIEventType.EN_UI_ILLUSTRATED_TOWERINFO, this.TowerData, this.TowerState, base.gameObject);
        }
    }

    private void OnDisable()
    {
        // Removes the listener and the click hook added in OnEnable.
        Messenger.RemoveListener<UnityEngine.GameObject>(new Callback<UnityEngine.GameObject>(this.OnButtonClickCallBack), new Enum[] { EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK });
        UIEventListener.Get(base.gameObject).onClick = (UIEventListener.VoidDelegate) Delegate.Remove(UIEventListener.Get(base.gameObject).onClick, new UIEventListener.VoidDelegate(this.OnButtonClickCallBack));
    }

    private void OnEnable()
    {
        Messenger.AddListener<UnityEngine.GameObject>(new Callback<UnityEngine.GameObject>(this.OnButtonClickCallBack), new Enum[] { EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK });
        UIEventListener.Get(base.gameObject).onClick = (UIEventListener.VoidDelegate) Delegate.Combine(UIEventListener.Get(base.gameObject).onClick, new UIEventListener.VoidDelegate(this.OnButtonClickCallBack));
    }

    public void SetTowerInfo(CTowerData tower, IllustratedTowerState State)
    {
        this.TowerData = tower;
        this.TowerState = State;
        if ((State == IllustratedTowerState.Possess) || (State == IllustratedTowerState.Advanced))
        {
            this.Bg.spriteName = "texture_common_figure_1";
            this.Head.gameObject.SetActive(true);
            this.Head.spriteName = "texture_goods_" + tower.templeteID + "_0";
            this.Head.color = Color.white;
            this.Head.MakePixelPerfect();
            this.Progress.gameObject.SetActive(false);
            this.TowerName.gameObject.SetActive(true);
            this.TowerName.text = tower.GetTemplete().StrName_;
            for (int i = 0; i < this.StarList.Count; i++)
            {
                if (i < tower.TowerStar)
                {
                    this.StarList[i].SetActive(true);
                }
                else
                {
                    this.StarList[i].SetActive(false);
                }
            }
            this.StarGrid.gameObject.SetActive(true);
            // Shifts the grid right 7.5 units per hidden star: with 5 slots and TowerStar 2 the x
            // offset is 22.5.
            this.StarGrid.transform.localPosition = new Vector3((float) ((this.StarList.Count - tower.TowerStar) * 7.5f), 28f, 0f);
            this.StarGrid.repositionNow = true;
            // The glow marks a tower below 5 stars whose chips have reached the amount
            // GetHeroDebrisMax returns for its current star.
            if ((tower.TowerStar < 5) && (tower.ChipNumber_ >= CGlobleConfig.GetHeroDebrisMax(tower.TowerStar)))
            {
                this.Bg_Guang.SetActive(true);
            }
            else
            {
                this.Bg_Guang.SetActive(false);
            }
        }
        else if ((State == IllustratedTowerState.Compose) || (State == IllustratedTowerState.Collect))
        {
            this.Bg.spriteName = "texture_common_figure_1";
            this.TowerName.gameObject.SetActive(false);
            this.Progress.gameObject.SetActive(true);
            // The fill is the share of the needed chips held: 6 of 20 gives 0.3.
            this.Progress.fillAmount = (tower.ChipNumber_ * 1f) / ((float) tower.NeedChipNum_);
            this.Head.gameObject.SetActive(true);
            this.Head.spriteName = "texture_goods_" + tower.templeteID + "_0";
            // The black tint shows the icon only as a silhouette.
            this.Head.color = Color.black;
            this.Head.MakePixelPerfect();
            this.StarGrid.gameObject.SetActive(false);
            if (tower.ChipNumber_ >= tower.NeedChipNum_)
            {
                this.Bg_Guang.SetActive(true);
            }
            else
            {
                this.Bg_Guang.SetActive(false);
            }
        }
        else if (State == IllustratedTowerState.UnKnown)
        {
            // An unknown tower shows only a different background, with every other widget and the
            // glow hidden. A state outside all listed ones leaves the widgets as they were.
            this.Bg.spriteName = "texture_common_figure_4";
            this.Head.gameObject.SetActive(false);
            this.Progress.gameObject.SetActive(false);
            this.TowerName.gameObject.SetActive(false);
            this.StarGrid.gameObject.SetActive(false);
            this.Bg_Guang.SetActive(false);
        }
    }
}
