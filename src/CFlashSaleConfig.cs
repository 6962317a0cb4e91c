/*
 * Loads flash sale entries. It downloads a tab-separated text asset and parses each row into a
 * CFlashSaleData holding four leading values and a list of exactly four PropData. Each entry is
 * stored by ID. LoadResource gives a LoadConfig overload to the downloader as its callback, which
 * fills the table and then broadcasts EN_CONFIG_COMPLETE with this instance. Callers read either
 * one entry by ID or the whole dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using Calratec;

public class CFlashSaleConfig : ISingleton<CFlashSaleConfig> 
{
    private Dictionary<int, CFlashSaleData> FlashSaleTable_;
    public string strAssetPath_ = "FlashSale_config";
    public CFlashSaleConfig()
    {
        FlashSaleTable_ = new Dictionary<int, CFlashSaleData>();
    }

    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, LoadConfig);
    }


    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // On failure it returns silently, without a broadcast, keeping whatever the table held
        // before.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        FlashSaleTable_.Clear();
        MemoryStream ms = new MemoryStream(asset);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        string line;

        //抛弃第一行数据
        sr.ReadLine();

        while (!sr.EndOfStream)
        {
            line = sr.ReadLine();
            if (line == null || line == string.Empty || line.Length == 0)
            {
                continue;
            }
            int n = 0;
            // Each row needs 20 fields: ID, StartDay, SellHour, Duration, then four groups of ID,
            // Number, Diamond and SMSAgent.
            string[] strs = line.Split(new char[]{'\t'});
            CFlashSaleData templete = new CFlashSaleData();
            templete.ID_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.StartDay_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.SellHour_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.Duration_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            List<PropData> proplist = new List<PropData>();
            // The group count is fixed at four, so prop i reads zero-based columns 4+4i through
            // 7+4i; for i = 2 that is columns 12 to 15. A row with fewer groups throws
            // IndexOutOfRangeException, and fields after the twentieth are ignored.
            for (int i = 0; i < 4;i++ )
            {
                PropData prop = new PropData();
                prop.ID_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
                prop.Number_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
                prop.Diamond_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
                prop.SMSAgent_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
                proplist.Add(prop);
            }
            templete.PropList_ = proplist;
            // Add throws ArgumentException on a repeated ID, ending the load before the broadcast.
            FlashSaleTable_.Add(templete.ID_, templete);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        FlashSaleTable_.Clear();
        // The bundle's mainAsset must be a TextAsset, or this cast throws InvalidCastException.
        TextAsset mainAsset = (TextAsset)asset.mainAsset;
        MemoryStream ms = new MemoryStream(mainAsset.bytes);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        string line;

        //抛弃第一行数据
        sr.ReadLine();

        while (!sr.EndOfStream)
        {
            line = sr.ReadLine();
            if (line == null || line == string.Empty || line.Length == 0)
            {
                continue;
            }
            int n = 0;
            string[] strs = line.Split(new char[] { '\t' });
            CFlashSaleData templete = new CFlashSaleData();
            templete.ID_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.StartDay_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.SellHour_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.Duration_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            List<PropData> proplist = new List<PropData>();
            for (int i = 0; i < 4; i++)
            {
                PropData prop = new PropData();
                prop.ID_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
                prop.Number_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
                prop.Diamond_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
                prop.SMSAgent_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
                proplist.Add(prop);
            }
            templete.PropList_ = proplist;
            FlashSaleTable_.Add(templete.ID_, templete);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Returns null and logs a warning when the ID is missing.
    /// </summary>
    public CFlashSaleData GetFlashSaleByItemID(int itemId)
    {
        if (null == FlashSaleTable_)
        {
            return null;
        }

        if (FlashSaleTable_.ContainsKey(itemId))
            return FlashSaleTable_[itemId];

        Logger.w("the FlashSale " + itemId + " is error!");
        return null;

    }

    /// <summary>
    /// Hands out the live dictionary rather than a copy. Changes a caller makes alter the config
    /// itself, and the next successful load clears and refills the very instance the caller holds.
    /// </summary>
    public Dictionary<int, CFlashSaleData> GetFlashSaleTable()
    {
        return FlashSaleTable_;
    }
}
