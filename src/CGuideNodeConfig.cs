/*
 * Loads the guide-node table into a dictionary keyed by node ID, one row per tab-separated line of
 * a downloaded text asset, and serves lookups by ID. LoadResource starts the download with
 * LoadConfig as the callback. On success the parser clears the table, refills it row by row, then
 * broadcasts EN_CONFIG_COMPLETE with this instance.
 */
using Calratec;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LitJson;
using UnityEngine;

public class CGuideNodeConfig : ISingleton<CGuideNodeConfig>
{
    public string strAssetPath_ = "GuideNode_Config";
    Dictionary<int, CGuideNodeData> GuideNodeDataTable_ = new Dictionary<int, CGuideNodeData>();

    public void LoadResource()
    {
        // The downloader calls back into the LoadConfig overload whose signature matches its
        // delegate.
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, LoadConfig, false);
    }

    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // On a null asset or an unsuccessful result the method exits early: the old table is kept
        // and no completion event fires.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        GuideNodeDataTable_.Clear();
        MemoryStream stream = new MemoryStream(asset);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);
        reader.ReadLine();   //清除掉第一行数据
        while (!reader.EndOfStream)
        {
            string reader_line = reader.ReadLine();
            if (reader_line == null || reader_line == string.Empty || reader_line.Length == 0)         // 为空就跳过这一行不处理。
                continue;

            int iValue = 0;
            // Eight cells in fixed order: ID, type, frame type, name, tower ID, frame position,
            // guide text, control. A row shorter than that throws before reaching Add and stops
            // the load.
            string[] proper_value = reader_line.Split('\t');

            CGuideNodeData guideNodeData = new CGuideNodeData();
            guideNodeData.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            // The enum casts do not check that the number names a defined member, so unknown codes
            // load without complaint.
            guideNodeData.Type = (GuideNodeType)int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            guideNodeData.FrameType = (GuideNodeFrameType)int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            guideNodeData.Name = CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]);
            guideNodeData.TowerID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            guideNodeData.FramePosition = (GuideNodeFramePosition)int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            guideNodeData.GuideText = CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]);
            // Control is stored as the cell text; no further parsing happens here.
            guideNodeData.Control = CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]);
  
            // A second row with the same ID makes Add throw, which aborts the remaining rows and
            // the broadcast.
            GuideNodeDataTable_.Add(guideNodeData.ID, guideNodeData);
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        GuideNodeDataTable_.Clear();
        // Requires the bundle's main asset to be a TextAsset; any other type makes textconfig null
        // and the next line throws.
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
            // Parsing matches the byte-array overload cell for cell.
            string[] proper_value = reader_line.Split('\t');

            CGuideNodeData guideNodeData = new CGuideNodeData();
            guideNodeData.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            guideNodeData.Type = (GuideNodeType)int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            guideNodeData.FrameType = (GuideNodeFrameType)int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            guideNodeData.Name = CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]);
            guideNodeData.TowerID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            guideNodeData.FramePosition = (GuideNodeFramePosition)int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            guideNodeData.GuideText = CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]);
            guideNodeData.Control = CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]);
            
            GuideNodeDataTable_.Add(guideNodeData.ID, guideNodeData);
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    /// <summary>
    /// Returns the node for itemId, or logs a warning and returns null when that ID is absent.
    /// </summary>
    public CGuideNodeData GetGuideNodeDataByItemID(int itemId)
    {
        if (GuideNodeDataTable_ == null)
            return null;

        if (GuideNodeDataTable_.ContainsKey(itemId))
            return GuideNodeDataTable_[itemId];
        else
        {
            Logger.w("The GuideNode " + itemId + " Is Error!");
            return null;
        }
    }

}
