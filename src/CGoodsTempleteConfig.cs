/*
 * Loads goods templates. It downloads a tab-separated text asset, parses each row's first four
 * columns into an SGoodsTemplete, wraps it in a CGoodsTemplete and stores it by id. The LoadConfig
 * callback that LoadResource hands to the downloader fills the table and then broadcasts
 * EN_CONFIG_COMPLETE with this instance. Lookups go either by id through the dictionary or by
 * tower id through a scan of all entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using Calratec;

public class CGoodsTempleteConfig : ISingleton<CGoodsTempleteConfig> 
{
    private Dictionary<int, CGoodsTemplete> GoodsTempleteTable_;
    public string strAssetPath_ = "Goods_Config";
    public CGoodsTempleteConfig()
    {
        GoodsTempleteTable_ = new Dictionary<int, CGoodsTemplete>();
    }

    public void LoadResource()
    {
        
        // The method group binds to the LoadConfig overload matching the downloader's callback
        // type; parsing happens only when that callback runs.
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, LoadConfig);
    }


    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // On failure it returns with no log and no broadcast, and the table keeps its earlier
        // contents.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        GoodsTempleteTable_.Clear();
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
            // Columns are id, name, description, then an integer data value. Only the first four
            // fields are read, and a row with fewer throws IndexOutOfRangeException.
            string[] strs = line.Split(new char[]{'\t'});
            SGoodsTemplete templete;
            templete = new SGoodsTemplete();
            templete.id = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.strName = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.strDesc = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.data = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));

            CGoodsTemplete Goodstempletet = new CGoodsTemplete(templete);
            // Add throws ArgumentException on a repeated id, ending the load before the broadcast.
            GoodsTempleteTable_.Add(templete.id, Goodstempletet);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        GoodsTempleteTable_.Clear();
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
            SGoodsTemplete templete;
            templete = new SGoodsTemplete();
            templete.id = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.strName = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.strDesc = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.data = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));

            CGoodsTemplete Goodstempletet = new CGoodsTemplete(templete);
            GoodsTempleteTable_.Add(templete.id, Goodstempletet);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }


    /// <summary>
    /// Returns null and logs a warning when the id is absent.
    /// </summary>
    public CGoodsTemplete GetGoodsTempleteByItemID(int itemId)
    {
        if(null==GoodsTempleteTable_)
        {
            return null;
        }
        
        if (GoodsTempleteTable_.ContainsKey(itemId))
            return GoodsTempleteTable_[itemId];

        Logger.w("The Goods " + itemId + " Is Error!");
        return null;

    }

    /// <summary>
    /// Linear scan comparing each template's Data_ with towerid. If several goods match, which one
    /// comes back depends on dictionary enumeration order. Unlike the by-id lookup, it returns null
    /// without logging when nothing matches.
    /// </summary>
    public CGoodsTemplete GetGoodsTempleteByTowerid(int towerid)
    {
        if (null == GoodsTempleteTable_)
        {
            return null;
        }
        foreach (var i in GoodsTempleteTable_)
        {
            if (i.Value.Data_ == towerid)
            {
                return i.Value;
            }
        }

        return null;
    }

    
}
