/*
 * Singleton that holds the tower list, the enemies the player has seen and the towers selected for
 * selling chips, and answers filtered queries over them. Queries return empty lists until InitData
 * has filled TowerList and EnemyList. Each query builds a new list and uses Contains to skip
 * repeated entries. The selection is changed through AddSelectDebris and RemoveSelectDebris,
 * priced by GetSelectedDebrisCount, and emptied of chips by SetSellSelectedDebris.
 */
using Calratec;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSystemIllustratedDataManager : ISingleton<CSystemIllustratedDataManager>
{
    public IllustratedKind Kind;
    public List<CEnemyTemplete> EnemyList;
    public List<CTowerData> SelectedDebrisList;
    public IllustratedType Type;
    public List<CTowerData> TowerList;

    public CSystemIllustratedDataManager()
    {
        this.TowerList = new List<CTowerData>();
        this.EnemyList = new List<CEnemyTemplete>();
        this.SelectedDebrisList = new List<CTowerData>();
    }

    /// <summary>
    /// Ignores a tower that is already selected, so it cannot be priced twice.
    /// </summary>
    public void AddSelectDebris(CTowerData towerData)
    {
        if (!this.SelectedDebrisList.Contains(towerData))
        {
            this.SelectedDebrisList.Add(towerData);
        }
    }

    public List<CTowerData> GetDebrisTower()
    {
        if (this.TowerList != null)
        {
            List<CTowerData> list = new List<CTowerData>();
            for (int i = 0; i < this.TowerList.Count; i++)
            {
                // Keeps only towers the player owns that still hold at least one chip.
                if (this.TowerList[i].IsHave_ && (this.TowerList[i].ChipNumber_ > 0) && !list.Contains(this.TowerList[i]))
                {
                    list.Add(this.TowerList[i]);
                }
            }
            return list;
        }
        // Returns null only when TowerList is null; an empty TowerList gives an empty list.
        return null;
    }

    public List<CEnemyTemplete> GetEnemyType(EnemyType type)
    {
        List<CEnemyTemplete> list = new List<CEnemyTemplete>();
        for (int i = 0; i < this.EnemyList.Count; i++)
        {
            if ((this.EnemyList[i].EnemyType_ == type) && !list.Contains(this.EnemyList[i]))
            {
                list.Add(this.EnemyList[i]);
            }
        }
        return list;
    }

    public List<CEnemyTemplete> GetBossType()
    {
        List<CEnemyTemplete> list = new List<CEnemyTemplete>();
        for (int i = 0; i < this.EnemyList.Count; i++)
        {
            // Both boss kinds are gathered into one list.
            if ((this.EnemyList[i].EnemyType_ == EnemyType.EnemyBoss) || (this.EnemyList[i].EnemyType_ == EnemyType.TowerBoss))
            {
                if (!list.Contains(this.EnemyList[i]))
                {
                    list.Add(this.EnemyList[i]);
                }
            }
        }
        return list;
    }

    public int GetSelectedDebrisCount()
    {
        if ((this.SelectedDebrisList != null) && (this.SelectedDebrisList.Count > 0))
        {
            int num = 0;
            for (int i = 0; i < this.SelectedDebrisList.Count; i++)
            {
                // The price per chip depends on IsSpecial_: 10 when it is 0, 30 when it is 1, and
                // nothing for any other value. Example: 4 chips of a normal tower plus 2 of a
                // special one give 40 + 60 = 100.
                if (this.SelectedDebrisList[i].GetTemplete().IsSpecial_ == 0)
                {
                    num += this.SelectedDebrisList[i].ChipNumber_ * 10;
                }
                else if (this.SelectedDebrisList[i].GetTemplete().IsSpecial_ == 1)
                {
                    num += this.SelectedDebrisList[i].ChipNumber_ * 30;
                }
            }
            return num;
        }
        return 0;
    }

    public List<CTowerData> GetTowerType(TowerType type)
    {
        List<CTowerData> list = new List<CTowerData>();
        for (int i = 0; i < this.TowerList.Count; i++)
        {
            // Compares the template's integer AttackType_ with the enum's numeric value.
            if ((this.TowerList[i].GetTemplete().AttackType_ == ((int) type)) && !list.Contains(this.TowerList[i]))
            {
                list.Add(this.TowerList[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// Returns the first tower whose templeteID matches, or null when none does.
    /// </summary>
    public CTowerData GetTowerData(int id)
    {
        for (int i = 0; i < this.TowerList.Count; i++)
        {
            if (id == this.TowerList[i].templeteID)
            {
                return this.TowerList[i];
            }
        }
        return null;
    }

    public void InitData()
    {
        this.TowerList = CGameData.Instance().TowerList_;
        List<CEnemyTemplete> enemyTemplete = ISingleton<CEnemyTempleteConfig>.Instance().GetEnemyTemplete();
        if (enemyTemplete != null)
        {
            for (int i = 0; i < enemyTemplete.Count; i++)
            {
                // RandomBoss entries and enemies not yet seen are left out. EnemyList is never
                // cleared, so a repeated call only adds newly seen enemies.
                if (((enemyTemplete[i].EnemyType_ != EnemyType.RandomBoss) && CGameData.Instance().IsGetLookEnemy(enemyTemplete[i].ID_)) && !this.EnemyList.Contains(enemyTemplete[i]))
                {
                    this.EnemyList.Add(enemyTemplete[i]);
                }
            }
        }
    }

    public void RemoveSelectDebris(CTowerData towerData)
    {
        if (this.SelectedDebrisList.Contains(towerData))
        {
            this.SelectedDebrisList.Remove(towerData);
        }
    }

    public void SetSellSelectedDebris()
    {
        if ((this.SelectedDebrisList != null) && (this.SelectedDebrisList.Count > 0))
        {
            for (int i = 0; i < this.SelectedDebrisList.Count; i++)
            {
                // Only the chip counts change; the towers stay in SelectedDebrisList until a
                // caller clears it.
                this.SelectedDebrisList[i].ChipNumber_ = 0;
            }
        }
    }
}
