/*
 * Loads goods entries from a tab-separated asset whose columns are a row ID, a goods ID and a
 * count. Rows whose row ID is below 7 go into MapTable_, and the rest are appended to GoodsList_
 * in file order. GetDayCheckData returns all of MapTable_ plus one chosen GoodsList_ entry. Each
 * successful load broadcasts EN_CONFIG_COMPLETE.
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
public class CDayCheckConfig : ISingleton<CDayCheckConfig> {
    /// <summary>
    /// Goods from rows whose first column is below 7; every call to GetDayCheckData returns all of
    /// them.
    /// </summary>
    private List<CGoodsData> MapTable_;
    /// <summary>
    /// Goods from rows whose first column is 7 or more, indexed from 0 in file order.
    /// </summary>
    private List<CGoodsData> GoodsList_;
    public string strAssetPath_ = "DayCheck_config";
    // Use this for initialization
    public CDayCheckConfig()
    {

        MapTable_ = new List<CGoodsData>();
        GoodsList_ = new List<CGoodsData>();
    }

    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, LoadConfig, false);
    }

    void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            return;
        }

        MapTable_.Clear();

        MemoryStream bytestream = new MemoryStream(asset);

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


            CGoodsData good = new CGoodsData();

            int id = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            // The first column only chooses the list and is not stored. For example, id 3 goes to
            // MapTable_, while id 7 becomes GoodsList_[0] if it is the first such row.
            good.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            good.Number = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            good.GetTemplete();

            if (id < 7)
            {
                MapTable_.Add(good);
            }
            else
            {
                GoodsList_.Add(good);
            }
          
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

        MapTable_.Clear();

        TextAsset ScriptAssets = (TextAsset)asset.mainAsset;
        MemoryStream bytestream = new MemoryStream(ScriptAssets.bytes);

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


            CGoodsData good = new CGoodsData();

            int id = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            good.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            good.Number = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            good.GetTemplete();

            if (id < 7)
            {
                MapTable_.Add(good);
            }
            else
            {
                GoodsList_.Add(good);
            }

        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
        return;
    }

    /// <summary>
    /// Returns a new list of every MapTable_ item followed by GoodsList_[index]. With six rows
    /// below 7 and index 1, that is seven items, the last taken from the second row at 7 or above.
    /// index must lie within 0..GoodsList_.Count - 1, or ArgumentOutOfRangeException is thrown.
    /// </summary>
    public List<CGoodsData> GetDayCheckData(int index)
    {
        List<CGoodsData> goodlist = new List<CGoodsData>();
        foreach ( CGoodsData temp in MapTable_)
        {
            goodlist.Add(temp);
        }
        goodlist.Add(GoodsList_[index]);
        return goodlist;
    }
}
