/*
 * Loads task definitions from the tab-separated asset named by strAssetPath_ into a dictionary
 * keyed by task ID, and returns one by ID. LoadResource starts the download with a LoadConfig
 * overload as the callback. Whether it gets raw bytes or an AssetBundle, each overload skips the
 * header, parses seven columns per row, refills TaskTable_ and broadcasts EN_CONFIG_COMPLETE.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Calratec;

public class CTaskConfig : ISingleton<CTaskConfig>
{
    /// <summary>
    /// Keyed by the task ID from the first column.
    /// </summary>
    Dictionary<int, CTaskData> TaskTable_;
    public string strAssetPath_ = "Task_Config";
    public CTaskConfig()
    {
        TaskTable_ = new Dictionary<int, CTaskData>();
    }
    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, LoadConfig, false);
    }

    void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        if (null == asset || EDownLoadResult.EN_DOWNLOAD_SUCESS != reuslt)
        {
            return;
        }
        // Reached only on success, so a failed download keeps the previous tasks.
        TaskTable_.Clear();

        MemoryStream stream = new MemoryStream(asset);
        StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8);
        //去掉第一行
        reader.ReadLine();
        while (!reader.EndOfStream)
        {
            string line = reader.ReadLine();
            if (null == line || line == string.Empty || line.Length == 0)
                continue;
            int index = 0;
            // Columns are id, description, type number, two integer task data fields, completion
            // time and diamond count. Missing columns throw IndexOutOfRangeException, and no event
            // is sent.
            string[] items = line.Split('\t');
            CTaskData skill = new CTaskData();
            skill.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            skill.Desc = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            int temValue = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            // The integer is cast to ETaskType without a check, so a number with no matching
            // member is kept as that raw value.
            skill.Type = (ETaskType)temValue;
            skill.TaskData1_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            skill.TaskData2_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            // Parsed with the invariant culture, so "2.5" means 2.5 seconds' worth of value on any
            // locale.
            skill.CompleteTime_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), System.Globalization.CultureInfo.InvariantCulture);
            skill.GetDiamond_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            // Two rows with one ID make Add throw, which ends the load early.
            TaskTable_.Add(skill.ID, skill);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);

        // end configtemplete read
    }

    void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (null == asset || EDownLoadResult.EN_DOWNLOAD_SUCESS != reuslt)
        {
            return;
        }
        TaskTable_.Clear();

        TextAsset textAsset = (TextAsset)asset.mainAsset;
        MemoryStream stream = new MemoryStream(textAsset.bytes);
        StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8);
        //去掉第一行
        reader.ReadLine();
        while (!reader.EndOfStream)
        {
            string line = reader.ReadLine();
            if (null == line || line == string.Empty || line.Length == 0)
                continue;
            int index = 0;
            string[] items = line.Split('\t');
            CTaskData skill = new CTaskData();
            skill.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            skill.Desc = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            int temValue = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            skill.Type = (ETaskType)temValue;
            skill.TaskData1_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            skill.TaskData2_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            skill.CompleteTime_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), System.Globalization.CultureInfo.InvariantCulture);
            skill.GetDiamond_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            TaskTable_.Add(skill.ID, skill);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);

        // end configtemplete read
    }

    /// <summary>
    /// A missing ID logs a warning and returns null. Callers must check the result before using it.
    /// </summary>
    public CTaskData GetTasklByItemID(int itemId)
    {
        if (null == TaskTable_)
            return null;
        if (TaskTable_.ContainsKey(itemId))
        {
            return TaskTable_[itemId];
        }
        else
        {
            Logger.w("the Task" + itemId + " is error!");
        }
        return null;
    }
}
