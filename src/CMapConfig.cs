/*
 * Loads map rows from a downloaded tab-separated asset into a dictionary keyed by map ID, and
 * exposes lookup, count and list queries. Each row gets three JSON integer lists and a level list
 * fetched from the CSceneDataConfig singleton at parse time, so LevelList_ reflects what that
 * table holds when this one loads. A successful load clears the old maps before parsing and
 * broadcasts EN_CONFIG_COMPLETE after the last row.
 */
using Calratec;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LitJson;
using UnityEngine;

public class CMapConfig : ISingleton<CMapConfig>
{
    public string strAssetPath_ = "Map_config";
    Dictionary<int, CMapData> MapTable_ = new Dictionary<int, CMapData>();

    public void LoadResource()
    {
        // LoadConfig is passed as a method group; the overload matching the downloader's delegate
        // is the one called.
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, LoadConfig, false);
    }

    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // A null asset or failed download returns without clearing, which keeps earlier maps and
        // skips the broadcast.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        MapTable_.Clear();
        MemoryStream stream = new MemoryStream(asset);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);
        reader.ReadLine();   //清除掉第一行数据
        while (!reader.EndOfStream)
        {
            string reader_line = reader.ReadLine();
            if (reader_line == null || reader_line == string.Empty || reader_line.Length == 0)         // 为空就跳过这一行不处理。
                continue;

            int iValue = 0;
            // Cells: 0 ID, 1 name, 2 MaxLevel, 3 NeedLevel, 4 UnlockPrice_, 5 to 7 three JSON
            // lists. Anything after cell 7 is ignored, and fewer than eight cells throws.
            string[] proper_value = reader_line.Split('\t');

            CMapData mapData = new CMapData();
            mapData.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            mapData.strName = CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]);
            mapData.MaxLevel = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            mapData.NeedLevel = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            mapData.UnlockPrice_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            // Each list is created before its cell is parsed, so a non-array cell still leaves an
            // empty, non-null list.
            mapData.UnlockDerisList_1 = new List<int>();
            // JSON such as [5,9] yields UnlockDerisList_1 {5, 9}; the same pattern fills lists 2
            // and 3 from cells 6 and 7.
            JsonData jSonDeris1 = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            if (jSonDeris1.IsArray)
            {
                for (int i = 0; i < jSonDeris1.Count; i++)
                {
                    int temp = CGlobleConfig.ChangeType<int>(jSonDeris1[i]);
                    mapData.UnlockDerisList_1.Add(temp);
                }
            }
            mapData.UnlockDerisList_2 = new List<int>();
            JsonData jSonDeris2 = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            if (jSonDeris2.IsArray)
            {
                for (int i = 0; i < jSonDeris2.Count; i++)
                {
                    int temp = CGlobleConfig.ChangeType<int>(jSonDeris2[i]);
                    mapData.UnlockDerisList_2.Add(temp);
                }
            }
            mapData.UnlockDerisList_3 = new List<int>();
            JsonData jSonDeris3 = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            if (jSonDeris3.IsArray)
            {
                for (int i = 0; i < jSonDeris3.Count; i++)
                {
                    int temp = CGlobleConfig.ChangeType<int>(jSonDeris3[i]);
                    mapData.UnlockDerisList_3.Add(temp);
                }
            }

            // The scene table is queried by this map's ID at parse time, so that table needs its
            // data before this load for the list to be filled.
            mapData.LevelList_ = ISingleton<CSceneDataConfig>.Instance().GetSceneListBySceneId(mapData.ID);

            // Add throws on a duplicate map ID, which stops the load before the broadcast.
            MapTable_.Add(mapData.ID, mapData);
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        MapTable_.Clear();
        // Requires a TextAsset main asset; otherwise textconfig is null and reading bytes throws.
        var textconfig = asset.mainAsset as TextAsset;
        MemoryStream stream = new MemoryStream(textconfig.bytes);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);
        reader.ReadLine();   //清除掉第一行数据
        while (!reader.EndOfStream)
        {
            string reader_line = reader.ReadLine();
            if (reader_line == null || reader_line == string.Empty || reader_line.Length == 0)         // 为空就跳过这一行不处理。
                continue;

            int iValue = 0;
            // Cell handling is identical to the byte-array overload, including the scene-list
            // lookup.
            string[] proper_value = reader_line.Split('\t');

            CMapData mapData = new CMapData();
            mapData.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            mapData.strName = CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]);
            mapData.MaxLevel = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            mapData.NeedLevel = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            mapData.UnlockPrice_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            mapData.UnlockDerisList_1 = new List<int>();
            JsonData jSonDeris1 = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            if (jSonDeris1.IsArray)
            {
                for (int i = 0; i < jSonDeris1.Count; i++)
                {
                    int temp = CGlobleConfig.ChangeType<int>(jSonDeris1[i]);
                    mapData.UnlockDerisList_1.Add(temp);
                }
            }
            mapData.UnlockDerisList_2 = new List<int>();
            JsonData jSonDeris2 = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            if (jSonDeris2.IsArray)
            {
                for (int i = 0; i < jSonDeris2.Count; i++)
                {
                    int temp = CGlobleConfig.ChangeType<int>(jSonDeris2[i]);
                    mapData.UnlockDerisList_2.Add(temp);
                }
            }
            mapData.UnlockDerisList_3 = new List<int>();
            JsonData jSonDeris3 = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            if (jSonDeris3.IsArray)
            {
                for (int i = 0; i < jSonDeris3.Count; i++)
                {
                    int temp = CGlobleConfig.ChangeType<int>(jSonDeris3[i]);
                    mapData.UnlockDerisList_3.Add(temp);
                }
            }

            mapData.LevelList_ = ISingleton<CSceneDataConfig>.Instance().GetSceneListBySceneId(mapData.ID);

            MapTable_.Add(mapData.ID, mapData);
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    /// <summary>
    /// Returns the map, or logs a warning and returns null for an unknown ID.
    /// </summary>
    public CMapData GetMapByItemID(int itemId)
    {
        if (MapTable_ == null)
            return null;

        if (MapTable_.ContainsKey(itemId))
            return MapTable_[itemId];
        else
        {
            Logger.w("The Map " + itemId + " Is Error!");
            return null;
        }
    }

    /// <summary>
    /// Counts loaded maps; it is 0 before any rows have been added.
    /// </summary>
    public int GetMapCount()
    {
        return MapTable_.Count;
    }

    /// <summary>
    /// Builds a new list each call, so adding to or removing from it does not change the table.
    /// </summary>
    public List<CMapData> GetMapList()
    {
        var list = new List<CMapData>();
        foreach(var reward in MapTable_)
        {
            list.Add(reward.Value);
        }
        return list;
    }
}
