/*
 * Loads the scene table from a downloaded tab-separated asset, turning each row in one pass into a
 * CSceneData with scalar fields, JSON id lists, a map object and resolved task and enemy data.
 * Each row is stored keyed by its ID column. LoadResource passes LoadConfig to CDownLoadResources,
 * and the overload matching the callback's delegate type receives raw bytes or an AssetBundle;
 * both parse the same 23 columns. Task entries come from CTaskConfig and enemy lists from
 * CLevelEnemyConfig during parsing, so those configs need to be loaded first. EN_CONFIG_COMPLETE
 * is broadcast with this instance once every row is stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using LitJson;
using Calratec;

public class CSceneDataConfig : ISingleton<CSceneDataConfig>
{
    /// <summary>
    /// Keyed by ID (column 0). SceneID (column 1) is a separate value that several rows may share,
    /// and GetSceneListBySceneId groups rows by it.
    /// </summary>
    Dictionary<int, CSceneData> SceneTable_;
    public string strAssetPath_ = "Scene_config";

    public CSceneDataConfig()
    {
        SceneTable_ = new Dictionary<int, CSceneData>();
    }

    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, LoadConfig, false);
    }

    /// <summary>
    /// A null asset or an unsuccessful result returns before Clear, keeping the previous table and
    /// sending no event.
    /// </summary>
    void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;
        SceneTable_.Clear();
        {
            MemoryStream mss_ = new MemoryStream(asset);
            StreamReader configSr = new StreamReader(mss_, Encoding.UTF8);
            // Discards the header row.
            configSr.ReadLine();
            while (!configSr.EndOfStream)
            {
                string str = configSr.ReadLine();
                if(str == null || str == string.Empty || str.Length == 0)
                {
                    continue;
                }
                int offset = 0;
                // Columns are consumed in a fixed order through offset, which reaches 23 for a
                // complete row. A row with fewer fields throws IndexOutOfRangeException partway
                // through, and extra fields are ignored.
                string[] colonArray = str.Split('\t');
                CSceneData data = new CSceneData();
                data.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                data.SceneID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                data.Level = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                data.MaxTower = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                // The cast from int to ESceneType does not check that the number names a defined
                // member, so any integer is accepted.
                data.SceneType = (ESceneType)(int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++])));
                // The cell is parsed as an int first, so "0" gives false, "1" or "2" gives true,
                // and "true" throws FormatException.
                data.isRandomTower = System.Convert.ToBoolean(int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++])));
                data.MaxWave = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                // InvariantCulture makes "1.5" read as 1.5 even on a device whose locale writes
                // decimals with a comma. MapDiff below is parsed the same way.
                data.LimitTime_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]), System.Globalization.CultureInfo.InvariantCulture);
                data.GetGold = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                data.MapDiff = float.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]), System.Globalization.CultureInfo.InvariantCulture);
                data.RandomBossNum = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                string strArray = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                // Column 11 is a JSON array of ints: "[2,4]" gives NatureList_ {2, 4}, and any
                // JSON value that is not an array gives an empty list rather than an error.
                JsonData arrayNode = JsonMapper.ToObject(strArray);
                
                List<int> List_1 = new List<int>();
                if (arrayNode.IsArray)
                {
                    for (int i = 0; i < arrayNode.Count; i++)
                    {
                        int tempMaxRate = CGlobleConfig.ChangeType<int>(arrayNode[i]);
                        List_1.Add(tempMaxRate);
                    }
                }
                data.NatureList_ = List_1;

                string strMap = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                // Column 12 is a JSON object that LitJson maps directly onto a new CSceneMap.
                data.SceneMap_ = JsonMapper.ToObject<CSceneMap>(strMap);
                data.strDesc = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);

                // Columns 14 and 15 hold the ids for MustTowerList_ and RewardList_, read with the
                // same array rule as column 11.
                string strMust = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                JsonData jsonMust = JsonMapper.ToObject(strMust);
                List<int> Lsit_2 = new List<int>();
                if (jsonMust.IsArray)
                {
                    for (int i = 0; i < jsonMust.Count; i++)
                    {
                        int tempMust = CGlobleConfig.ChangeType<int>(jsonMust[i]);
                        Lsit_2.Add(tempMust);
                    }
                }
                data.MustTowerList_ = Lsit_2;

                string strReward = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                JsonData jsonReward = JsonMapper.ToObject(strReward);
                List<int> Lsit_3 = new List<int>();
                if (jsonReward.IsArray)
                {
                    for (int i = 0; i < jsonReward.Count; i++)
                    {
                        int tempMust = CGlobleConfig.ChangeType<int>(jsonReward[i]);
                        Lsit_3.Add(tempMust);
                    }
                }
                data.RewardList_ = Lsit_3;

                // Column 16 lists task ids, each resolved now through CTaskConfig. The CTaskData
                // returned at this moment is what gets stored, so tasks loaded into CTaskConfig
                // later do not reach this scene until the scene config is reloaded.
                string strTask = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                JsonData arrayTask = JsonMapper.ToObject(strTask);
                
                List<CTaskData> TaskList = new List<CTaskData>();
                if (arrayTask.IsArray)
                {
                    for (int i = 0; i < arrayTask.Count; i++)
                    {
                        int tempTask = CGlobleConfig.ChangeType<int>(arrayTask[i]);
                        // Each returned value is added without checking, so TaskList_ always has
                        // exactly one entry per element of the JSON array.
                        CTaskData taskData = ISingleton<CTaskConfig>.Instance().GetTasklByItemID(tempTask);
                        TaskList.Add(taskData);
                    }
                }
                data.TaskList_ = TaskList;     

                // Column 17 is another int array, stored as TransmitPoints_.
                string strAvertisValue = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                JsonData arrayAvertis = JsonMapper.ToObject(strAvertisValue);

                List<int> tmpTransmitPoint = new List<int>();
                if (arrayAvertis.IsArray)
                {
                    for (int i = 0; i < arrayAvertis.Count; i++)
                    {
                        int AdValue = CGlobleConfig.ChangeType<int>(arrayAvertis[i]);
                        tmpTransmitPoint.Add(AdValue);
                    }
                }
                data.TransmitPoints_ = tmpTransmitPoint;

                // Column 18 is a plain integer, not JSON.
                data.RoadLength_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                
                // Columns 19 to 22 give four separate recommended-tower id lists, filled in order
                // from RecommendTower_1_ to RecommendTower_4_. A cell of "[]" yields an empty
                // list.
                string strTower1 = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                JsonData arrayTower1 = JsonMapper.ToObject(strTower1);
                List<int> List_Tower1 = new List<int>();
                if (arrayTower1.IsArray)
                {
                    for (int i = 0; i < arrayTower1.Count; i++)
                    {
                        int tempMaxRate = CGlobleConfig.ChangeType<int>(arrayTower1[i]);
                        List_Tower1.Add(tempMaxRate);
                    }
                }
                data.RecommendTower_1_ = List_Tower1;

                string strTower2 = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                JsonData arrayTower2 = JsonMapper.ToObject(strTower2);
                List<int> List_Tower2 = new List<int>();
                if (arrayTower2.IsArray)
                {
                    for (int i = 0; i < arrayTower2.Count; i++)
                    {
                        int tempMaxRate = CGlobleConfig.ChangeType<int>(arrayTower2[i]);
                        List_Tower2.Add(tempMaxRate);
                    }
                }
                data.RecommendTower_2_ = List_Tower2;

                string strTower3 = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                JsonData arrayTower3 = JsonMapper.ToObject(strTower3);
                List<int> List_Tower3 = new List<int>();
                if (arrayTower3.IsArray)
                {
                    for (int i = 0; i < arrayTower3.Count; i++)
                    {
                        int tempMaxRate = CGlobleConfig.ChangeType<int>(arrayTower3[i]);
                        List_Tower3.Add(tempMaxRate);
                    }
                }
                data.RecommendTower_3_ = List_Tower3;

                string strTower4 = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                JsonData arrayTower4 = JsonMapper.ToObject(strTower4);
                List<int> List_Tower4 = new List<int>();
                if (arrayTower4.IsArray)
                {
                    for (int i = 0; i < arrayTower4.Count; i++)
                    {
                        int tempMaxRate = CGlobleConfig.ChangeType<int>(arrayTower4[i]);
                        List_Tower4.Add(tempMaxRate);
                    }
                }
                data.RecommendTower_4_ = List_Tower4;

                // The enemy list is requested with this row's ID and MaxWave (column 6), so both
                // must already be parsed here. As with tasks, the result reflects
                // CLevelEnemyConfig's contents at load time.
                data.EnemyList_ = ISingleton<CLevelEnemyConfig>.Instance().GetLevelEnemyBySceneID(data.ID, data.MaxWave);
                // A repeated ID makes Add throw, which ends the load with earlier rows stored and
                // no broadcast.
                SceneTable_.Add(data.ID, data);
            }
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// This AssetBundle overload does the same 23-column parsing and differs only in where the text
    /// comes from.
    /// </summary>
    void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if(asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;
        SceneTable_.Clear();

        // The main asset must be a TextAsset: another type makes the cast throw
        // InvalidCastException, and a null main asset fails on config.bytes.
        TextAsset config = (TextAsset)asset.mainAsset;
        {
            MemoryStream mss_ = new MemoryStream(config.bytes);
            StreamReader configSr = new StreamReader(mss_, Encoding.UTF8);

            configSr.ReadLine();
            while (!configSr.EndOfStream)
            {
                string str = configSr.ReadLine();
                if(str == null || str == string.Empty || str.Length == 0)
                {
                    continue;
                }
                int offset = 0;
                string[] colonArray = str.Split('\t');
                CSceneData data = new CSceneData();
                // Worked example: a row whose first fields are 101, 1, 3, 5 yields ID 101, SceneID
                // 1, Level 3 and MaxTower 5, and offset has reached 4 before SceneType is read.
                data.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                data.SceneID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                data.Level = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                data.MaxTower = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                data.SceneType = (ESceneType)(int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++])));
                data.isRandomTower = System.Convert.ToBoolean(int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++])));
                data.MaxWave = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                data.LimitTime_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]), System.Globalization.CultureInfo.InvariantCulture);
                data.GetGold = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                data.MapDiff = float.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]), System.Globalization.CultureInfo.InvariantCulture);
                data.RandomBossNum = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                string strArray = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                JsonData arrayNode = JsonMapper.ToObject(strArray);
                
                List<int> List_1 = new List<int>();
                if (arrayNode.IsArray)
                {
                    for (int i = 0; i < arrayNode.Count; i++)
                    {
                        int tempMaxRate = CGlobleConfig.ChangeType<int>(arrayNode[i]);
                        List_1.Add(tempMaxRate);
                    }
                }
                data.NatureList_ = List_1;

                string strMap = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                data.SceneMap_ = JsonMapper.ToObject<CSceneMap>(strMap);
                data.strDesc = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);

                string strMust = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                JsonData jsonMust = JsonMapper.ToObject(strMust);
                List<int> Lsit_2 = new List<int>();
                if (jsonMust.IsArray)
                {
                    for (int i = 0; i < jsonMust.Count; i++)
                    {
                        int tempMust = CGlobleConfig.ChangeType<int>(jsonMust[i]);
                        Lsit_2.Add(tempMust);
                    }
                }
                data.MustTowerList_ = Lsit_2;

                string strReward = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                JsonData jsonReward = JsonMapper.ToObject(strReward);
                List<int> Lsit_3 = new List<int>();
                if (jsonReward.IsArray)
                {
                    for (int i = 0; i < jsonReward.Count; i++)
                    {
                        int tempMust = CGlobleConfig.ChangeType<int>(jsonReward[i]);
                        Lsit_3.Add(tempMust);
                    }
                }
                data.RewardList_ = Lsit_3;

                string strTask = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                JsonData arrayTask = JsonMapper.ToObject(strTask);
                
                List<CTaskData> TaskList = new List<CTaskData>();
                if (arrayTask.IsArray)
                {
                    for (int i = 0; i < arrayTask.Count; i++)
                    {
                        int tempTask = CGlobleConfig.ChangeType<int>(arrayTask[i]);
                        CTaskData taskData = ISingleton<CTaskConfig>.Instance().GetTasklByItemID(tempTask);
                        TaskList.Add(taskData);
                    }
                }
                data.TaskList_ = TaskList;     

                string strAvertisValue = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                JsonData arrayAvertis = JsonMapper.ToObject(strAvertisValue);

                List<int> tmpTransmitPoint = new List<int>();
                if (arrayAvertis.IsArray)
                {
                    for (int i = 0; i < arrayAvertis.Count; i++)
                    {
                        int AdValue = CGlobleConfig.ChangeType<int>(arrayAvertis[i]);
                        tmpTransmitPoint.Add(AdValue);
                    }
                }
                data.TransmitPoints_ = tmpTransmitPoint;

                data.RoadLength_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                
                string strTower1 = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                JsonData arrayTower1 = JsonMapper.ToObject(strTower1);
                List<int> List_Tower1 = new List<int>();
                if (arrayTower1.IsArray)
                {
                    for (int i = 0; i < arrayTower1.Count; i++)
                    {
                        int tempMaxRate = CGlobleConfig.ChangeType<int>(arrayTower1[i]);
                        List_Tower1.Add(tempMaxRate);
                    }
                }
                data.RecommendTower_1_ = List_Tower1;

                string strTower2 = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                JsonData arrayTower2 = JsonMapper.ToObject(strTower2);
                List<int> List_Tower2 = new List<int>();
                if (arrayTower2.IsArray)
                {
                    for (int i = 0; i < arrayTower2.Count; i++)
                    {
                        int tempMaxRate = CGlobleConfig.ChangeType<int>(arrayTower2[i]);
                        List_Tower2.Add(tempMaxRate);
                    }
                }
                data.RecommendTower_2_ = List_Tower2;

                string strTower3 = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                JsonData arrayTower3 = JsonMapper.ToObject(strTower3);
                List<int> List_Tower3 = new List<int>();
                if (arrayTower3.IsArray)
                {
                    for (int i = 0; i < arrayTower3.Count; i++)
                    {
                        int tempMaxRate = CGlobleConfig.ChangeType<int>(arrayTower3[i]);
                        List_Tower3.Add(tempMaxRate);
                    }
                }
                data.RecommendTower_3_ = List_Tower3;

                string strTower4 = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                JsonData arrayTower4 = JsonMapper.ToObject(strTower4);
                List<int> List_Tower4 = new List<int>();
                if (arrayTower4.IsArray)
                {
                    for (int i = 0; i < arrayTower4.Count; i++)
                    {
                        int tempMaxRate = CGlobleConfig.ChangeType<int>(arrayTower4[i]);
                        List_Tower4.Add(tempMaxRate);
                    }
                }
                data.RecommendTower_4_ = List_Tower4;

                data.EnemyList_ = ISingleton<CLevelEnemyConfig>.Instance().GetLevelEnemyBySceneID(data.ID, data.MaxWave);
                SceneTable_.Add(data.ID, data);
            }
        }
        // Sent only after the loop finishes, so listeners see a table that holds every row in the
        // file.
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Despite the parameter name, the key searched is the ID column, not SceneID. A missing key is
    /// logged through Debug.Log and null is returned, which is also what happens before loading
    /// completes.
    /// </summary>
    public CSceneData GetSceneByScenId(int SceneId)
    {
        if (SceneTable_ == null)
            return null;
        if(SceneTable_.ContainsKey(SceneId))
        {
            return SceneTable_[SceneId];
        }
        UnityEngine.Debug.Log("No Found the sceneid " + SceneId + "!");
        return null;
    }

    /// <summary>
    /// Scans every row and collects those whose SceneID equals the argument, so the cost grows with
    /// table size. For example, rows with ID 101 and 102 that both carry SceneID 1 are both
    /// returned for sceneid 1. A new list is built on each call, empty when nothing matches, in
    /// Dictionary enumeration order rather than file order.
    /// </summary>
    public List<CSceneData> GetSceneListBySceneId(int sceneid)
    {
        List<CSceneData> tmpList = new List<CSceneData>();

        foreach (var tmp in this.SceneTable_)
        {
            if (tmp.Value.SceneID == sceneid)
            {
                tmpList.Add(tmp.Value);
            }
        }
        return tmpList;
    }

}
