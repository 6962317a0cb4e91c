/*
 * Loads product definitions from the "Order_mm_Config" bundle into a PID-keyed dictionary and
 * serves lookups from it. LoadResource asks the downloader for the bundle, and the AssetBundle
 * overload of LoadConfig, chosen by the delegate's type, receives it. That overload empties the
 * table, skips the header, turns each remaining non-empty row into a COrderData and finishes by
 * broadcasting EN_CONFIG_COMPLETE with this instance. Both getters read that one dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;


public class COrderMMConfig : ISingleton<COrderMMConfig>
{
        public string strAssetPath_ = "Order_mm_Config";
        
        /// <summary>
        /// Shared by the loader and both getters; its contents change only inside LoadConfig.
        /// </summary>
        private Dictionary<int, Calratec.COrderData> OrderTable_;
        public COrderMMConfig()
        {
                OrderTable_ = new Dictionary<int, Calratec.COrderData>();
        }
        public void LoadResource()
        {
                CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new Action<AssetBundle, EDownLoadResult>(LoadConfig), false);
        }
        /// <summary>
        /// Takes the config text as bytes; a null buffer or a non-success result leaves the table
        /// as it was.
        /// </summary>
        private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
        {
                if (null == asset || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
                {
                        return;
                }

                OrderTable_.Clear();
                // The bytes are decoded as UTF-8 line by line through a StreamReader.
                MemoryStream stream = new MemoryStream(asset);
                StreamReader sr = new StreamReader(stream, Encoding.UTF8);
                sr.ReadLine();

                while (!sr.EndOfStream)
                {
                        string content = sr.ReadLine();

                        if (null == content || content == string.Empty || content.Length == 0)
                        {
                                continue;
                        }

                        int index = 0;
                        string[] lines = content.Split('\t');

                        Calratec.COrderData item = new Calratec.COrderData();

// The row "300\tgift\t0\tsale\ttip\tstarter\t1.0\t3" maps to PID 300, PType (ProductType)0, PPrice
// 1.0f and Pamount 3. Strings fill PName, PLabel, PayTips and OrderName in that order.
item.PID = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));
item.PName = (CUtilityFunction.StringIsNullOrEmpty(lines[index++]));
int pType = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));
item.PType = (ProductType)pType;
item.PLabel = (CUtilityFunction.StringIsNullOrEmpty(lines[index++]));
item.PayTips = (CUtilityFunction.StringIsNullOrEmpty(lines[index++]));
item.OrderName = (CUtilityFunction.StringIsNullOrEmpty(lines[index++]));
item.PPrice = (float.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));
item.Pamount = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));

OrderTable_.Add( item.PID, item);
                }
                
                Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
        }
      private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
        {
                if (null == asset || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
                {
                        return;
                }

                // A reload starts from an empty table, so IDs kept from an earlier file neither
                // linger nor collide in Add.
                OrderTable_.Clear();

                TextAsset txt= (TextAsset)asset.mainAsset;

                MemoryStream stream = new MemoryStream(txt.bytes);
                StreamReader sr = new StreamReader(stream, Encoding.UTF8);
                // Skips the header before any row is parsed.
                sr.ReadLine();

                while (!sr.EndOfStream)
                {
                        string content = sr.ReadLine();

                        // Blank lines are passed over, so a trailing newline causes no parse
                        // error.
                        if (null == content || content == string.Empty || content.Length == 0)
                        {
                                continue;
                        }

                        int index = 0;
                        string[] lines = content.Split('\t');

                        Calratec.COrderData item = new Calratec.COrderData();

item.PID = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));
item.PName = (CUtilityFunction.StringIsNullOrEmpty(lines[index++]));
int pType = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));
item.PType = (ProductType)pType;
item.PLabel = (CUtilityFunction.StringIsNullOrEmpty(lines[index++]));
item.PayTips = (CUtilityFunction.StringIsNullOrEmpty(lines[index++]));
item.OrderName = (CUtilityFunction.StringIsNullOrEmpty(lines[index++]));
// float.Parse follows the current culture's number format when reading the price.
item.PPrice = (float.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));
item.Pamount = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));

// Any parse failure, short row or repeated PID throws before this point or here, ending the load
// without the broadcast.
OrderTable_.Add( item.PID, item);
                }
                
                // This instance is sent as the payload so listeners can tell which config
                // finished.
                Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
        }
	/// <summary>
	/// Logs a warning and yields null whenever the PID is not present.
	/// </summary>
	public Calratec.COrderData GetOrderByItemID(int itemId)
	{
		if (null == OrderTable_)
		{
			return null;
		}
		
		if (OrderTable_.ContainsKey(itemId))
		{
			return OrderTable_[itemId];
		}
		
		Logger.w( "the order" + itemId + " is error!");
		return null;
	}
	/// <summary>
	/// Returns the dictionary itself, so a later load changes what callers holding it see.
	/// </summary>
	public Dictionary<int, Calratec.COrderData> GetOrderTable()
	{
		return OrderTable_;
	}
}
