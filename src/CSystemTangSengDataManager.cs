/*
 * Keeps the player's relic data taken from game data and lists owned towers by attack attribute.
 * Both InitData and SaveData rebuild the template and skill, and SaveData also stamps the time in
 * the sortable "s" format.
 */
using System;
using System.Collections.Generic;
using Calratec;
using LitJson;

public class CSystemTangSengDataManager : ISingleton<CSystemTangSengDataManager>
{
    /// <summary>
    /// 唐僧遗物数据
    /// </summary>
    public CTangSengData TangSengData_;
    public int ChoseIndex_ = 0;

    /// <summary>
    /// 游戏初始化
    /// </summary>
    public void InitData()
    {
        TangSengData_ = CGameData.Instance().GetCrystalData();
        TangSengData_.InitTemplete();
        TangSengData_.InitSkill();
        // Sorts with the default comparer of the list's element type.
        TangSengData_.GoodsList.Sort();
    }

    /// <summary>
    /// 保存数据
    /// </summary>
    public void SaveData()
    {
        TangSengData_.DataTime = DateTime.Now.ToString("s"); //保存时间
        TangSengData_.InitTemplete();
        TangSengData_.InitSkill();
    }


    public List<CTowerData> GetTowerList(EAttackAttribute type)
    {
        List<CTowerData> towerList = new List<CTowerData>();

        for (int i = 0; i < Calratec.CGameData.Instance().TowerList_.Count; i++)
        {
            // A tower is included only if it is owned and its template attribute equals the
            // requested type.
            if (Calratec.CGameData.Instance().TowerList_[i].IsHave_ &&
                Calratec.CGameData.Instance().TowerList_[i].GetTemplete().Attribute_ == type)
            {
                towerList.Add(Calratec.CGameData.Instance().TowerList_[i]);
            }
        }

        return towerList;
    }
}
