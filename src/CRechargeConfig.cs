/*
 * Loads a tab-separated recharge table from a downloaded asset into a dictionary keyed by each
 * row's index column, and exposes it by key or as a list. LoadResource hands LoadConfig to
 * CDownLoadResources, and the overload matching the callback's delegate type gets either raw bytes
 * or an AssetBundle with a TextAsset main asset. Both overloads parse the same nine-column rows,
 * one of which holds a JSON array. After all rows parse, the refilled table is announced by
 * broadcasting EN_CONFIG_COMPLETE with this instance.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using LitJson;
using Calratec;

public class CRechargeConfig : ISingleton<CRechargeConfig>
{
    /// <summary>
    /// Keyed by Index_ (the fourth column), not by position in the file. It is created once in the
    /// constructor and afterwards only cleared in place.
    /// </summary>
    Dictionary<int, CRechargeData> RechargeTable_;
    public string strAssetPath_ = "Recharge_config";    

    public CRechargeConfig()
    {
        RechargeTable_ = new Dictionary<int, CRechargeData>();
    }

    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, LoadConfig, false);
    }

    void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // A null asset or an unsuccessful result returns before Clear, keeping the previous table
        // and sending no event.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;
        RechargeTable_.Clear();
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
                // Expected columns are name, two descriptions, index, price, ingot count, a JSON
                // array of buy types, then two rebates. A row with fewer than nine fields throws
                // IndexOutOfRangeException.
                string[] colonArray = str.Split('\t');
                CRechargeData data = new CRechargeData();
                data.Name_ = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                data.Desc_1_ = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                data.Desc_2_ = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                data.Index_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                // Price_ is parsed as an int, so a cell such as "6.5" throws FormatException.
                data.Price_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                data.IngotNum_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                string strArray = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                // Column seven is parsed with LitJson: "[1,3]" yields a BuyTypeList_ of {1, 3},
                // while a JSON value that is not an array leaves the list empty.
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
                data.BuyTypeList_ = List_1;
                data.Rebate_1_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                data.Rebate_2_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                // Add throws on a repeated index, ending the load with earlier rows kept and no
                // broadcast.
                RechargeTable_.Add(data.Index_, data);
            }
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if(asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;
        RechargeTable_.Clear();

        // In the AssetBundle variant, row parsing is identical, and the text is read from the main
        // asset cast to TextAsset.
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
                CRechargeData data = new CRechargeData();
                data.Name_ = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                data.Desc_1_ = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                data.Desc_2_ = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                data.Index_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                data.Price_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                data.IngotNum_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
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
                data.BuyTypeList_ = List_1;
                data.Rebate_1_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                data.Rebate_2_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                RechargeTable_.Add(data.Index_, data);
            }
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Looks up by Index_, and logs a warning and returns null when the key is absent.
    /// </summary>
    public CRechargeData GetRechargeByItemID(int itemId)
    {
        if (RechargeTable_ == null)
            return null;
        if (RechargeTable_.ContainsKey(itemId))
        {
            return RechargeTable_[itemId];
        }
        Logger.w("the Recharge " + itemId + " is error!");
        return null;
    }

    /// <summary>
    /// Builds a new list on each call, so callers may add or remove entries freely, but the
    /// elements are the same CRechargeData objects held in the table. Order follows Dictionary
    /// enumeration, which is not guaranteed to match file order.
    /// </summary>
    public List<CRechargeData> GetCRechargeList()
    {
        List<CRechargeData> tmpList = new List<CRechargeData>();
        foreach (var tmp in this.RechargeTable_)
        {
            tmpList.Add(tmp.Value);
        }
        return tmpList;
    }

}
