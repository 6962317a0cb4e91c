/*
 * Fills a panel comparing a tower before and after it gains one star, and scales its effect
 * objects in each time the panel is shown. SetAdvancedInfo lights the current star count on the
 * first row and one more on the second, then writes the attack and skill bonus lines for both
 * levels. The close button hides the GameObject, which runs OnDisable to unhook the button and
 * reset the effects.
 */
using Calratec;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSystemIllustratedAdvancedManager : MonoBehaviour
{
    public UILabel Attack_1;
    public UILabel Attack_2;
    public UILabel Attack_3;
    public UnityEngine.GameObject CloseBtn;
    public List<UnityEngine.GameObject> EffectList;
    public UILabel Skill_1;
    public UILabel Skill_2;
    public UILabel Skill_3;
    public List<UnityEngine.GameObject> StarList_1;
    public UIGrid StarGrid_1;
    public List<UnityEngine.GameObject> StarList_2;
    public UIGrid StarGrid_2;
    public UISprite TowerIcon_1;
    public UISprite TowerIcon_2;

    private void OnButtonClickCallBack(UnityEngine.GameObject Obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        if ((UnityEngine.Object) Obj == this.CloseBtn)
        {
            base.gameObject.SetActive(false);
        }
    }

    private void OnDisable()
    {
        UIEventListener.Get(this.CloseBtn).onClick = (UIEventListener.VoidDelegate) Delegate.Remove(UIEventListener.Get(this.CloseBtn).onClick, new UIEventListener.VoidDelegate(this.OnButtonClickCallBack));
        for (int i = 0; i < this.EffectList.Count; i++)
        {
            // Scale is reset to zero so the scale tween in the next OnEnable starts from hidden.
            this.EffectList[i].transform.localScale = Vector3.zero;
            this.EffectList[i].SetActive(false);
        }
    }

    private void OnEnable()
    {
        UIEventListener.Get(this.CloseBtn).onClick = (UIEventListener.VoidDelegate) Delegate.Combine(UIEventListener.Get(this.CloseBtn).onClick, new UIEventListener.VoidDelegate(this.OnButtonClickCallBack));
        for (int i = 0; i < this.EffectList.Count; i++)
        {
            // The timing argument grows by 0.2 per entry starting at 0.3, so the first three
            // effects get 0.3, 0.5 and 0.7.
            CGlobleConfig.AddToweenScale(this.EffectList[i], Vector3.zero, Vector3.one, 0.5f, (i * 0.2f) + 0.3f, UITweener.Method.Linear, UITweener.Style.Once);
            this.EffectList[i].SetActive(true);
        }
    }

    public void SetAdvancedInfo(CTowerData data)
    {
        this.TowerIcon_1.spriteName = "texture_goods_" + data.templeteID + "_0";
        for (int i = 0; i < this.StarList_1.Count; i++)
        {
            if (i < data.TowerStar)
            {
                this.StarList_1[i].SetActive(true);
            }
            else
            {
                this.StarList_1[i].SetActive(false);
            }
        }
        this.StarGrid_1.gameObject.SetActive(true);
        // Shifts the grid right 10 units per hidden star: with 5 star slots and TowerStar 3 the x
        // offset is 20.
        this.StarGrid_1.transform.localPosition = new Vector3((float) ((this.StarList_1.Count - data.TowerStar) * 10), -58f, 0f);
        this.StarGrid_1.repositionNow = true;
        this.TowerIcon_2.spriteName = "texture_goods_" + data.templeteID + "_0";
        for (int j = 0; j < this.StarList_2.Count; j++)
        {
            // The second row shows one star more than the tower has now, and its grid offset below
            // uses one fewer hidden star.
            if (j < (data.TowerStar + 1))
            {
                this.StarList_2[j].SetActive(true);
            }
            else
            {
                this.StarList_2[j].SetActive(false);
            }
        }
        this.StarGrid_2.gameObject.SetActive(true);
        this.StarGrid_2.transform.localPosition = new Vector3((float) ((this.StarList_2.Count - data.TowerStar - 1) * 10), -58f, 0f);
        this.StarGrid_2.repositionNow = true;
        this.Attack_1.text = data.GetTemplete().AttackDesc_1_ + "：";
        // Bonuses are the template's per-star number times the stars above one: with AttackNumber_
        // 5 and TowerStar 3 the current line reads "+ 10" and the next-level line "+ 15". At one
        // star the current line is "+ 0".
        this.Attack_2.text = "+ " + (data.GetTemplete().AttackNumber_ * (data.TowerStar - 1)) + data.GetTemplete().AttackDesc_2_;
        this.Attack_3.text = "+ " + (data.GetTemplete().AttackNumber_ * data.TowerStar) + data.GetTemplete().AttackDesc_2_;
        this.Skill_1.text = data.GetTemplete().SkillDesc_1_ + "：";
        // Skill lines use the same formula with SkillNumber_.
        this.Skill_2.text = "+ " + (data.GetTemplete().SkillNumber_ * (data.TowerStar - 1)) + data.GetTemplete().SkillDesc_2_;
        this.Skill_3.text = "+ " + (data.GetTemplete().SkillNumber_ * data.TowerStar) + data.GetTemplete().SkillDesc_2_;
    }
}
