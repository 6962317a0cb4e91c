/*
 * Loads the guide-model table from a downloaded tab-separated text asset into a dictionary keyed
 * by ID, and answers lookups by ID, by ID listing and by trigger type. LoadResource hands the
 * LoadConfig method group to the downloader. Whichever overload the callback binds to parses every
 * row, replaces the table contents and broadcasts EN_CONFIG_COMPLETE with this instance. The query
 * methods read that shared dictionary, so they see an empty table until a load has added rows.
 */
using Calratec;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LitJson;
using UnityEngine;

public class CGuideModelConfig : ISingleton<CGuideModelConfig>
{
    /// <summary>
    /// Asset name passed to the downloader; it is public, so setting it before LoadResource changes
    /// which asset is fetched.
    /// </summary>
    public string strAssetPath_ = "GuideModel_Config";
    Dictionary<int, CGuideModelData> GuideModelDataTable_ = new Dictionary<int, CGuideModelData>();

    public void LoadResource()
    {
        // The LoadConfig overload bound here is the one whose parameter types match the
        // downloader's callback delegate; both overloads parse the same way.
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, LoadConfig, false);
    }

    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // A missing asset or a failed download returns before Clear, so the previous table stays
        // as it was and no completion event is sent.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        GuideModelDataTable_.Clear();
        MemoryStream stream = new MemoryStream(asset);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);
        reader.ReadLine();   //清除掉第一行数据
        while (!reader.EndOfStream)
        {
            string reader_line = reader.ReadLine();
            if (reader_line == null || reader_line == string.Empty || reader_line.Length == 0)         // 为空就跳过这一行不处理。
                continue;

            int iValue = 0;
            // Cells are read by position: 0 model name, 1 ID, 2 pre-task, 3 trigger, 4 data, 5
            // JSON node list. Extra cells are ignored. A row with fewer than six cells throws
            // IndexOutOfRangeException, which ends the load without the broadcast.
            string[] proper_value = reader_line.Split('\t');

            CGuideModelData guideModelData = new CGuideModelData();
            guideModelData.ModelName = CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]);
            guideModelData.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            guideModelData.PreTask = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            // The enum cast accepts any integer, including ones that name no GuideModelTriggerType
            // member.
            guideModelData.Trigger = (GuideModelTriggerType)int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            guideModelData.Data = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            string listStr = CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]);
            // Cell 5 holds JSON text; for example [101,102] gives GuideNodeList {101, 102}, while
            // a value that is not an array leaves the list empty.
            JsonData listProper = JsonMapper.ToObject(listStr);
            List<int> list = new List<int>();
            if (listProper.IsArray)
            {
                for (int i = 0; i < listProper.Count; i++)
                {
                    int temp = CGlobleConfig.ChangeType<int>(listProper[i]);
                    list.Add(temp);
                }
            }
            guideModelData.GuideNodeList = list;
            
            // Dictionary.Add throws on a repeated ID, so IDs must be unique within the file.
            GuideModelDataTable_.Add(guideModelData.ID, guideModelData);
        }
        // Reached only after every row parsed; listeners receive this instance as the argument.
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        GuideModelDataTable_.Clear();
        // The bundle's main asset must be a TextAsset; otherwise the as-cast gives null and
        // reading bytes throws.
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
            // Uses the same cell layout as the byte-array overload, so keep the two in step when
            // columns change.
            string[] proper_value = reader_line.Split('\t');

            CGuideModelData guideModelData = new CGuideModelData();
            guideModelData.ModelName = CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]);
            guideModelData.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            guideModelData.PreTask = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            guideModelData.Trigger = (GuideModelTriggerType)int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            guideModelData.Data = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            string listStr = CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]);
            JsonData listProper = JsonMapper.ToObject(listStr);
            List<int> list = new List<int>();
            if (listProper.IsArray)
            {
                for (int i = 0; i < listProper.Count; i++)
                {
                    int temp = CGlobleConfig.ChangeType<int>(listProper[i]);
                    list.Add(temp);
                }
            }
            guideModelData.GuideNodeList = list;
            
            GuideModelDataTable_.Add(guideModelData.ID, guideModelData);
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    /// <summary>
    /// Returns the row for itemId, or logs a warning and returns null when that ID was not loaded,
    /// so callers must handle null.
    /// </summary>
    public CGuideModelData GetGuideModelDataByItemID(int itemId)
    {
        if (GuideModelDataTable_ == null)
            return null;

        if (GuideModelDataTable_.ContainsKey(itemId))
            return GuideModelDataTable_[itemId];
        else
        {
            Logger.w("The GuideModel " + itemId + " Is Error!");
            return null;
        }
    }

    /// <summary>
    /// Collects the IDs of all loaded guide models, in the dictionary's enumeration order.
    /// </summary>
    public List<int> GetGuideModelList()
    {
        List<int> list = new List<int>();
        foreach(KeyValuePair<int, CGuideModelData> data in GuideModelDataTable_)
        {
            if(!list.Contains(data.Key))
                list.Add(data.Key);
        }
        return list;
    }

    /// <summary>
    /// Gathers every loaded model whose Trigger equals the given type; the list is empty when none
    /// match or nothing is loaded.
    /// </summary>
    public List<CGuideModelData> GetGuideModelToTrigger(GuideModelTriggerType trigger)
    {
        List<CGuideModelData> list = new List<CGuideModelData>();
        foreach (KeyValuePair<int, CGuideModelData> data in GuideModelDataTable_)
        {
            if (trigger != data.Value.Trigger)
                continue;

            list.Add(data.Value);
        }
        return list;
    }

}
