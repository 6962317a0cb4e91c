/*
 * Loads tip texts from the tab-separated asset named by strAssetPath_ and hands back a random tip
 * or one at a fixed position. LoadResource starts the download with a LoadConfig overload as the
 * callback. Unlike the other loaders here, both overloads log an error when the download fails.
 * Each keeps only the second column of every row, in file order, then broadcasts
 * EN_CONFIG_COMPLETE.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Calratec;

public class CTipsConfig : ISingleton<CTipsConfig>
{
    /// <summary>
    /// Holds tip texts only, in file order. The ID column is not kept.
    /// </summary>
    List<string> TipsTable_;
    public string strAssetPath_ = "Tips_config";
    public CTipsConfig()
    {
        TipsTable_ = new List<string>();
    }
    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, LoadConfig, false);
    }

    void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        if (null == asset || EDownLoadResult.EN_DOWNLOAD_SUCESS != reuslt)
        {
            Logger.e("没有找到文件" + strAssetPath_);
            return;
        }
        TipsTable_.Clear();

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
            string[] items = line.Split('\t');
            // Skips the ID column and stores only the second, so each row needs at least two
            // columns or IndexOutOfRangeException ends the load.
            index++;    // id
            string temstr = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            TipsTable_.Add(temstr);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);

        // end configtemplete read
    }
    void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (null == asset || EDownLoadResult.EN_DOWNLOAD_SUCESS != reuslt)
        {
            Logger.e("没有找到文件" + strAssetPath_);
            return;
        }
        TipsTable_.Clear();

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
            index++;    // id
            string temstr = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            TipsTable_.Add(temstr);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);

        // end configtemplete read
    }
    
    public string GetRandomTips()
    {
        int max = TipsTable_.Count;
        if (max == 0)
            return string.Empty;
        // The integer Random.Range excludes its maximum, so with 5 tips the index is 0 to 4.
        int index = UnityEngine.Random.Range(0, max);
        return TipsTable_[index];
    }
    public string GetTips()
    {
        // Always the eleventh loaded row. With fewer than 11 tips this throws
        // ArgumentOutOfRangeException.
        return TipsTable_[10];
    }
}
