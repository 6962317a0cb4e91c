/*
 * Loads daily task definitions from a tab-separated asset into a dictionary keyed by task ID. Each
 * data line yields a CDayTaskData with five scalar columns and two JSON integer arrays, GoodID and
 * GoodNum. LoadResource passes LoadConfig to the downloader, and the chosen overload rebuilds the
 * table and broadcasts EN_CONFIG_COMPLETE. After that, the getters return single tasks or the full
 * list.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Text;

using LitJson;
using Calratec;

/// <summary>
/// 游戏通用配置类
/// </summary>
public class CDayTaskConfig : ISingleton<CDayTaskConfig> {

    /// <summary>
    /// Maps task ID to task; each successful load clears and refills it.
    /// </summary>
    private Dictionary<int,CDayTaskData> TaskTable_;
    public string strAssetPath_ = "DayTask_Config";
	// Use this for initialization
	public CDayTaskConfig()  {

        TaskTable_ = new Dictionary<int, CDayTaskData>();
	}

	public void LoadResource()
	{
		CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_,LoadConfig,false);
	}

    void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // On a failed download the old table is left untouched and no event is sent.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            return;
        }

        TaskTable_.Clear();

        MemoryStream bytestream = new MemoryStream(asset);

        StreamReader streamReader = new StreamReader(bytestream, Encoding.UTF8);
        // Skips the header line.
        streamReader.ReadLine();
        while (!streamReader.EndOfStream)
        {
            string readLine = streamReader.ReadLine();

            if (readLine == null || readLine == string.Empty || readLine.Length == 0)
            {
                continue;
            }

            int readSize = 0;

            // Columns are ID, Name, Desc, Kind, Data, GoodID JSON and GoodNum JSON. A line with
            // fewer than seven fields throws IndexOutOfRangeException and stops the load before
            // the broadcast.
            string[] strRecord = readLine.Split('\t');

            CDayTaskData ItemData = new CDayTaskData();

            ItemData.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            ItemData.Name = CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]);
            ItemData.Desc = CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]);
            ItemData.Kind = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            ItemData.Data = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));

            // [101,102] yields {101, 102}, and a non-array value leaves the list empty.
            JsonData jsonTmp = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            ItemData.GoodID = new List<int>();
            if (jsonTmp.IsArray)
            {
                for (int j = 0; j < jsonTmp.Count; ++j)
                {
                    int value = CGlobleConfig.ChangeType<int>((jsonTmp[j]));
                    ItemData.GoodID.Add(value);
                }
            }
            // A lone 0, as in [0], means none and is stored as null, so callers must null-check
            // GoodID.
            if (ItemData.GoodID.Count == 1 && ItemData.GoodID[0] == 0)
            {
                ItemData.GoodID = null;
            }

            JsonData jsonTmp1 = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            ItemData.GoodNum = new List<int>();
            if (jsonTmp1.IsArray)
            {
                for (int j = 0; j < jsonTmp1.Count; ++j)
                {
                    int value = CGlobleConfig.ChangeType<int>(jsonTmp1[j]);
                    ItemData.GoodNum.Add(value);
                }
            }
            // GoodNum is treated the same way, independently of GoodID. For example, GoodID [5]
            // with GoodNum [0] leaves GoodID = {5} and GoodNum = null.
            if (ItemData.GoodNum.Count == 1 && ItemData.GoodNum[0] == 0)
            {
                ItemData.GoodNum = null;
            }
           
            // A repeated task ID throws on Add and ends the load.
            TaskTable_.Add(ItemData.ID, ItemData);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
        return;
    }
    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
	{
		if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
		{
			return;
		}
		
		TaskTable_.Clear();
		
		TextAsset ScriptAssets = (TextAsset)asset.mainAsset;
		MemoryStream bytestream = new MemoryStream(ScriptAssets.bytes);
		// Unload(false) frees the bundle but keeps objects already loaded from it, such as
		// ScriptAssets, and bytestream was built from its bytes just before.
		asset.Unload(false);
		
		StreamReader streamReader = new StreamReader(bytestream, Encoding.UTF8);
		streamReader.ReadLine();
		while (!streamReader.EndOfStream)
		{
			string readLine = streamReader.ReadLine();
			
			if (readLine == null || readLine == string.Empty || readLine.Length == 0) 
			{
				continue;
			}
			
			int readSize = 0;
			
			string[] strRecord = readLine.Split('\t');

            CDayTaskData ItemData = new CDayTaskData();
            
            ItemData.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            ItemData.Name = CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]);
            ItemData.Desc = CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]);
            ItemData.Kind = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            ItemData.Data = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));

            JsonData jsonTmp = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            ItemData.GoodID = new List<int>();
            if (jsonTmp.IsArray)
            {
                for (int j = 0; j < jsonTmp.Count; ++j)
                {
                    int value = CGlobleConfig.ChangeType<int>((jsonTmp[j]));
                    ItemData.GoodID.Add(value);
                }
            }
            if (ItemData.GoodID.Count == 1 && ItemData.GoodID[0] == 0)
            {
                ItemData.GoodID = null;
            }

            JsonData jsonTmp1 = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            ItemData.GoodNum = new List<int>();
            if (jsonTmp1.IsArray)
            {
                for (int j = 0; j < jsonTmp1.Count; ++j)
                {
                    int value = CGlobleConfig.ChangeType<int>(jsonTmp1[j]);
                    ItemData.GoodNum.Add(value);
                }
            }
            if (ItemData.GoodNum.Count == 1 && ItemData.GoodNum[0] == 0)
            {
                ItemData.GoodNum = null;
            }
   
			TaskTable_.Add(ItemData.ID,ItemData);
		}
		
		Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
		return;
	}
	
    /// <summary>
    /// Returns the task for itemId, or logs a warning and returns null when it is absent.
    /// </summary>
    public CDayTaskData GetDayTasklByItemID(int itemId)
    {
        if (TaskTable_ == null)
        {
            return null;
        }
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

    /// <summary>
    /// Returns a new list with each task once, in dictionary enumeration order; Contains skips any
    /// value already added.
    /// </summary>
    public List<CDayTaskData> GetDayTaskList()
    {
        List<CDayTaskData> types = new List<CDayTaskData>();

        foreach (KeyValuePair<int, CDayTaskData> param in TaskTable_)
        {
            if (!types.Contains(param.Value))
            {
                types.Add(param.Value);
            }
        }
        return types;
      
    }
}
