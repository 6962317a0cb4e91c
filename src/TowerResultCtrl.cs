/*
 * Accumulates statistics for one battle run in a CBattleData object. It records start and end
 * times, result and stars, per-hero build and skill tallies, goods gained, currency spent and
 * earned, and flags for three extra tasks. SetCustomsInfo must run before setCustomEndInfo,
 * because the duration is computed from the stored start time. Per-id tallies are kept in lists
 * that are searched linearly and merged by id. CheroSkill, CTowerInfo and CGetEnergyCost are plain
 * records held by CBattleData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Calratec;

/// <summary>
/// No method here resets the counters or lists, so they hold totals from the object's creation
/// onward.
/// </summary>
public class CBattleData
{
    public int customs_id;
    public string customs_style;
    public int customs_star;
    public int end_state;
    public System.DateTime start_time;
    public System.DateTime end_time;
    public int MaxAttackValue;
    public double duration;
    public int cost_yuanbao;
    public int cost_free_yuanabo;
    public int get_free_yuanbao;
    public int get_task_yuanbao;
    public int BuyEnegyNum;
    public int build_num = 0;
    public int levelup_num = 0;
    public int sell_num = 0;
    public int skill_num = 0;
    public int killmon_num = 0;
    public int killboss_num = 0;
    /// <summary>
    /// Created along with the object; none of the methods in this class write to it.
    /// </summary>
    public CGetEnergyCost pantao = new CGetEnergyCost();
    public int destory_num = 0;
    public List<CTowerInfo> heroinfomation = new List<CTowerInfo>();
    public List<Calratec.CSellGoods> GetGoodsList = new List<Calratec.CSellGoods>();
    /// <summary>
    /// One slot per extra task, indexed 0 to 2 by SetTaskComplete. A value of 1 means received and
    /// 0 means anything else.
    /// </summary>
    public int[] extra_task = new int[3];
    public List<CheroSkill> hero_skill_account = new List<CheroSkill>();
    public int scene_id;
    public int Achievement_customs_star;
    public int Achievement_extra_task;

    public void SetCustomsInfo(int id, int Sceneid, string mode, System.DateTime starttime)
    {
        scene_id = Sceneid;
        customs_id = id;
        customs_style = mode;
        start_time = starttime;
    }

    /// <summary>
    /// Duration is end minus start in seconds, with the fractional part kept: a start of 10:00:00
    /// and an end of 10:02:30 give 150.0. If SetCustomsInfo was never called, start_time is
    /// DateTime.MinValue and the result is enormous.
    /// </summary>
    public void setCustomEndInfo( System.DateTime endtime)
    {
        end_time = endtime;
        duration = end_time.Subtract(start_time).TotalSeconds;
    }

    public void SetCustomStar(int state, int star, int change)
    {
        end_state = state;
        customs_star = star;
        Achievement_customs_star = change;
    }

    public void SetCustomTaskChange(int change)
    {
        Achievement_extra_task = change;
    }

    /// <summary>
    /// Bumps the overall build count, then adds one to the entry with a matching hero_id or appends
    /// a new entry with count 1. For example, building ids 5, 5, 7 gives build_num 3 with entries
    /// 5:2 and 7:1.
    /// </summary>
    public void CreateTower(int id)
    {
        build_num++;
        for (int i = 0; i < heroinfomation.Count; i++)
        {
            if (heroinfomation[i].hero_id == id)
            {
                heroinfomation[i].hero_num += 1;
                return;
            }
        }
        CTowerInfo c_info = new CTowerInfo();
        c_info.hero_id = id;
        c_info.hero_num = 1;
        heroinfomation.Add(c_info);
    }

    public void UpgradeTower()
    {
        levelup_num++;
    }
    /// <summary>
    /// Follows the same pattern as CreateTower: skill_num counts every use, and hero_skill_account
    /// counts uses per hero_id.
    /// </summary>
    public void UseSkillTower(int id)
    {
        skill_num++;
        for (int i = 0; i < hero_skill_account.Count; i++)
        {
            if (hero_skill_account[i].hero_id == id)
            {
                hero_skill_account[i].skill_account += 1;
                return;
            }
        }
        CheroSkill skill_info = new CheroSkill();
        skill_info.hero_id = id;
        skill_info.skill_account = 1;
        hero_skill_account.Add(skill_info);
    }

    /// <summary>
    /// Counts into sell_num; destory_num is bumped only by DestroyNatureInfo.
    /// </summary>
    public void DestroyTower()
    {
        sell_num++;
    }

    public void KillEnemy()
    {
        killmon_num++;
    }

    public void KillBoss()
    {
        killboss_num++;
    }
    /// <summary>
    /// Keeps the largest value seen. Because MaxAttackValue starts at 0, zero or negative values
    /// never change it.
    /// </summary>
    public void SetAttackValue(int value)
    {
        if (value > MaxAttackValue)
        {
            MaxAttackValue = value;
        }
    }
    public void DestroyNatureInfo()
    {
        destory_num++;
    }
 
    /// <summary>
    /// Merges by item_id: a repeat id adds number to the existing entry instead of appending a row.
    /// </summary>
    public  void  AddGoods(int id,int number)
    {
        for (int i = 0; i < GetGoodsList.Count; i++)
        {
            if (GetGoodsList[i].item_id == id)
            {
                GetGoodsList[i].item_num += number;
                return;
            }
        }
        Calratec.CSellGoods cSellGoods = new Calratec.CSellGoods();
        cSellGoods.item_id = id;
        cSellGoods.item_num = number;
        GetGoodsList.Add(cSellGoods);

    }

    public void AddBuyEnergy(int number = 1)
    {
        BuyEnegyNum += number;
    }
    public void AddCostYuanBao(int number)
    {
        cost_yuanbao += number;
    }
    public void AddCostFreeYuanBao(int number)
    {
        cost_free_yuanabo += number;
    }
    public void AddGainYuanBao(int number)
    {
        get_free_yuanbao += number;
    }

    public void AddTaskYuanBao(int number)
    {
        get_task_yuanbao += number;
    }

    /// <summary>
    /// An index outside 0 to 2 throws IndexOutOfRangeException. Any state other than TASK_RECEIVED
    /// writes 0, so a later call can clear an earlier 1.
    /// </summary>
    public void SetTaskComplete(int index,int state)
    {
        if (state == (int)Calratec.ETaskState.TASK_RECEIVED)
            extra_task[index] = 1;
        else
            extra_task[index] = 0;
    }
}


/// <summary>
/// Holds one entry per hero_id in hero_skill_account; skill_account is the number of uses counted
/// by UseSkillTower.
/// </summary>
public class CheroSkill
{
    public int hero_id;
    public int skill_account;
}

/// <summary>
/// Holds one entry per hero_id in heroinfomation; hero_num is how many times CreateTower saw that
/// id.
/// </summary>
public class CTowerInfo
{
    public int hero_id;
    public int hero_num;
}

public class CGetEnergyCost
{
    public int pick_pantao;     //摘桃子数量
    public int buy_pantao;      //购买桃子数
    public int use_pantao;      //用掉桃子数
    public int lose_pantao;     //丢失桃子数
    public int left_pantao;     //剩余桃子数
}
