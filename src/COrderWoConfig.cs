/*
 * Loads a tab-separated order table from a downloaded asset into a dictionary keyed by product ID,
 * and answers lookups from it. LoadResource asks CDownLoadResources for the asset and passes
 * LoadConfig as the callback. C# binds whichever overload matches the callback's delegate type, so
 * it receives either raw bytes or an AssetBundle whose main asset is text. Both overloads parse
 * the same eight-column rows. A completed parse refills the table and broadcasts
 * EN_CONFIG_COMPLETE with this instance, so lookups made before the first such event find nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Calratec;

public class COrderWoConfig : ISingleton<COrderWoConfig>
{
    /// <summary>
    /// Created once in the constructor and afterwards only cleared in place, so a reference
    /// obtained from GetOrderTable keeps pointing at the live table and sees later reloads.
    /// </summary>
    Dictionary<int,COrderData> OrderTable_;
    public string strAssetPath_ = "Order_wo_Config";

    public COrderWoConfig()
    {
        OrderTable_ = new Dictionary<int, COrderData>();
    }

    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, LoadConfig, false);
    }

    /// <summary>
    /// A null asset or any result other than success returns before Clear, so a failed download
    /// leaves the previous table untouched and sends no completion event.
    /// </summary>
    void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;
        OrderTable_.Clear();

        {
            MemoryStream mss_ = new MemoryStream(asset);
            StreamReader configSr = new StreamReader(mss_, Encoding.UTF8);

            // The first line is a header row and is read only to discard it.
            configSr.ReadLine();
            while (!configSr.EndOfStream)
            {
                string str = configSr.ReadLine();

                if(str == null || str == string.Empty || str.Length == 0)
                {
                    continue;
                }
                int offset = 0;
                // Fields are read by position: PID, name, type, label, pay tips, order name,
                // price, amount. A row with fewer than eight tab-separated fields throws
                // IndexOutOfRangeException, and extra fields are ignored.
                string[] colonArray = str.Split('\t');
                COrderData data = new COrderData();

                data.PID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                data.PName = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                int type = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                data.PType = (ProductType)type;
                data.PLabel = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                data.PayTips = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                data.OrderName = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                // No culture is passed, so the price is parsed with the current thread culture's
                // decimal format.
                data.PPrice = float.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                data.Pamount = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                // Add throws on a repeated PID, which ends the load with earlier rows already
                // stored and no broadcast sent.
                OrderTable_.Add(data.PID, data);
            }
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if(asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;
        OrderTable_.Clear();

        // Parsing is the same as in the byte overload, but the text comes from the bundle's main
        // asset, which must be a TextAsset or the cast throws.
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
                COrderData data = new COrderData();

                data.PID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                data.PName = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                int type = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                data.PType = (ProductType)type;
                data.PLabel = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                data.PayTips = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                data.OrderName = CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]);
                data.PPrice = float.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                data.Pamount = int.Parse(CUtilityFunction.StringIsNullOrEmpty(colonArray[offset++]));
                OrderTable_.Add(data.PID, data);
            }
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Returns null after logging a warning when the PID is absent, which includes every call made
    /// before loading completes.
    /// </summary>
    public COrderData GetOrderByItemID(int itemId)
    {
        if (OrderTable_ == null)
            return null;
        if(OrderTable_.ContainsKey(itemId))
        {
            return OrderTable_[itemId];
        }
        Logger.w("the order"+ itemId + " is error!");
        return null;
    }

    public Dictionary<int, COrderData> GetOrderTable()
    {
        return OrderTable_;
    }

}
