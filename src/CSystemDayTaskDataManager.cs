/*
 * Holds the daily task configuration list, loaded once in the constructor, and a dictionary of
 * per-task completion records keyed by task ID. InitData takes that dictionary from CGameData,
 * regenerating it first whenever CGameData reports a change.
 */
using System.Collections.Generic;
using UnityEngine;
using Calratec;

public class CSystemDayTaskDataManager : ISingleton<CSystemDayTaskDataManager>
{
    public Dictionary<int, CDayTaskCompleteData> DayTaskCompletDataList = null;
    //所有任务数据列表
    public List<CDayTaskData> DayTaskDataList = null;
    //当前密码数
    public int SummonerCount = 0;
    //记录点击任务的id
    public int DayTaskId = 0;

    public CSystemDayTaskDataManager()
    {
        DayTaskDataList = ISingleton<CDayTaskConfig>.Instance().GetDayTaskList();
    }
    /// <summary>
    /// 初始化成就数据
    /// </summary>
    public void InitData()
    {
        if (CGameData.Instance().IsChangeDayTaskData())
        {
            CGameData.Instance().SetDayTaskData();
        }
        DayTaskCompletDataList = CGameData.Instance().GetDayTaskData();
    }
    /// <summary>
    /// 获取任务完成表的个数
    /// </summary>
    public int GetDayTaskNumber()
    {
        // Returns the configured task count, but 0 until InitData has assigned the completion
        // dictionary.
        if (DayTaskCompletDataList != null)
        {
            return DayTaskDataList.Count;
        }
        return 0;
    }
    /// <summary>
    /// 根据任务ID任务完成表的数据
    /// </summary>
    /// <param name="id"></param>
    public CDayTaskCompleteData GetDayTaskCompleteDataByKey(int id)
    {
        // A missing id logs a debug message and returns null, so callers must check the result.
        if (DayTaskCompletDataList.ContainsKey(id))
        {
            return DayTaskCompletDataList[id];
        }
        Debug.Log("CDayTaskCompleteData  出错");
        return null;
    }
}
