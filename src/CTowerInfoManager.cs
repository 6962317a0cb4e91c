/*
 * Fills the tower detail panel from a tower template. It shows the name, then the element with the
 * player's crystal bonus percentage taken from PropertyAddList. Stars are lit from the player's
 * own tower data, and the attack description and first skill come from the template.
 * PropertyAddList must have at least six entries and SkillList_ at least one, because both are
 * indexed directly.
 */
using System.Collections.Generic;
using UnityEngine;
using Calratec;

public class CTowerInfoManager : MonoBehaviour {
    public UILabel ModelName;
    public UILabel TowerElement;
    public List<GameObject> StarList;
    public UILabel TowerAttack;
    public UILabel TowerSkill;

    public void IntiInfo(CTowerTemplete towerTemplete)
    {
        ModelName.text = towerTemplete.StrName_;
        // Elements map to bonus slots in order: 金 0, 木 1, 土 2, 水 3, 火 4, 仙 5. Any other attribute
        // shows "无" with no percentage.
        if(towerTemplete.Attribute_ == EAttackAttribute.EN_ATTRIBUTE_JIN)
        {
            TowerElement.text = "五行：金（+" + CGameData.Instance().GetCrystalData().PropertyAddList[0] + "%）";
        }
        else if (towerTemplete.Attribute_ == EAttackAttribute.EN_ATTRIBUTE_MU)
        {
            TowerElement.text = "五行：木（+" + CGameData.Instance().GetCrystalData().PropertyAddList[1] + "%）";
        }
        else if (towerTemplete.Attribute_ == EAttackAttribute.EN_ATTRIBUTE_TU)
        {
            TowerElement.text = "五行：土（+" + CGameData.Instance().GetCrystalData().PropertyAddList[2] + "%）";
        }
        else if (towerTemplete.Attribute_ == EAttackAttribute.EN_ATTRIBUTE_SHUI)
        {
            TowerElement.text = "五行：水（+" + CGameData.Instance().GetCrystalData().PropertyAddList[3] + "%）";
        }
        else if (towerTemplete.Attribute_ == EAttackAttribute.EN_ATTRIBUTE_HUO)
        {
            TowerElement.text = "五行：火（+" + CGameData.Instance().GetCrystalData().PropertyAddList[4] + "%）";
        }
        else if (towerTemplete.Attribute_ == EAttackAttribute.EN_ATTRIBUTE_XIAN)
        {
            TowerElement.text = "五行：仙（+" + CGameData.Instance().GetCrystalData().PropertyAddList[5] + "%）";
        }
        else
        {
            TowerElement.text = "五行：无";
        }
        CTowerData towerData = CGameData.Instance().GetTowerData(towerTemplete.ID_);
        // Stars are only updated when the player has data for this tower; otherwise they keep
        // their previous on/off state.
        if(towerData != null)
        {
            for (int i = 0; i < StarList.Count; i++)
            {
                // Lights the first TowerStar icons; a 3-star tower with five icons shows icons 0–2
                // and hides 3–4.
                if (i < towerData.TowerStar)
                {
                    StarList[i].SetActive(true);
                }
                else
                {
                    StarList[i].SetActive(false);
                }
            }
        }
        TowerAttack.text = "伤害：" + towerTemplete.TowerAttackData_.DetailDesc_;
        // Only the first skill's name and description are shown, joined by a full-width colon.
        TowerSkill.text = towerTemplete.SkillList_[0].strName_ +"："+ towerTemplete.SkillList_[0].strDesc_;
    }
}
