/*
 * Loads a tab-separated nature table from the "Nature_config" asset bundle into a dictionary keyed
 * by ID and answers lookups from it. LoadResource starts the download and hands over the
 * AssetBundle overload of LoadConfig as the callback. That method clears the table, skips the
 * header row, builds one CNatureData per non-empty row by column position, then broadcasts
 * EN_CONFIG_COMPLETE with this instance. Until a load has finished the table is empty, so every
 * lookup returns null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;


public class CNatureDataConfig : ISingleton<CNatureDataConfig>
{
        public string strAssetPath_ = "Nature_config";
        
        private Dictionary<int, Calratec.CNatureData> NatureTable_;
        public CNatureDataConfig()
        {
                NatureTable_ = new Dictionary<int, Calratec.CNatureData>();
        }
        public void LoadResource()
        {
                // The delegate type Action<AssetBundle, EDownLoadResult> is what selects the
                // AssetBundle overload of LoadConfig rather than the byte[] one.
                CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new Action<AssetBundle, EDownLoadResult>(LoadConfig), false);
        }
        /// <summary>
        /// Parses a raw byte buffer by the same rules as the bundle overload; a null buffer or any
        /// non-success result returns early, keeping the old table and sending no broadcast.
        /// </summary>
        private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
        {
                if (null == asset || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
                {
                        return;
                }

                NatureTable_.Clear();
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

                        Calratec.CNatureData item = new Calratec.CNatureData();

item.ID = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));
item.Name_ = (CUtilityFunction.StringIsNullOrEmpty(lines[index++]));
item.PrefabName = (CUtilityFunction.StringIsNullOrEmpty(lines[index++]));
item.HP = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));
item.GoldCoin = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));
item.Size = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));

NatureTable_.Add( item.ID, item);
                }
                
                Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
        }
      private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
        {
                if (null == asset || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
                {
                        return;
                }

                // Clearing first makes a reload replace the data instead of merging with it;
                // without this, every ID loaded before would make Add throw.
                NatureTable_.Clear();

                // The bundle's main asset must be a TextAsset; otherwise the cast throws
                // InvalidCastException.
                TextAsset txt= (TextAsset)asset.mainAsset;

                MemoryStream stream = new MemoryStream(txt.bytes);
                StreamReader sr = new StreamReader(stream, Encoding.UTF8);
                // Drops the first line as a header, so a file that holds only a header leaves the
                // table empty but still broadcasts.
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

                        Calratec.CNatureData item = new Calratec.CNatureData();

// Fields are read strictly by position: ID, Name_, PrefabName, HP, GoldCoin, Size. The row
// "7\tPine\tpine_01\t120\t15\t2" gives ID 7, HP 120, GoldCoin 15 and Size 2, and a row with fewer
// than six fields throws at the array index.
item.ID = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));
item.Name_ = (CUtilityFunction.StringIsNullOrEmpty(lines[index++]));
item.PrefabName = (CUtilityFunction.StringIsNullOrEmpty(lines[index++]));
item.HP = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));
item.GoldCoin = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));
item.Size = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));

// Add throws on a repeated ID, and int.Parse throws on a non-numeric field. Either one stops the
// load, keeps the rows read so far and sends no broadcast.
NatureTable_.Add( item.ID, item);
                }
                
                Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
        }
	/// <summary>
	/// Returns the stored CNatureData for the ID, or logs a warning and returns null when the ID is
	/// absent, which is the case for every ID before the first load.
	/// </summary>
	public Calratec.CNatureData GetNatureByItemID(int itemId)
	{
		if (null == NatureTable_)
		{
			return null;
		}
		
		if (NatureTable_.ContainsKey(itemId))
		{
			return NatureTable_[itemId];
		}
		
		Logger.w( "the Enemy " + itemId + " is error!");
		return null;
	}
}
