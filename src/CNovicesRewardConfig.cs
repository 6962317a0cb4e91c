/*
 * Loads the "NovicesReward_config" bundle as tab-separated rows of reward data keyed by ID and
 * offers lookup, key listing and direct access to the table. LoadResource passes the AssetBundle
 * overload of LoadConfig to the downloader. That method empties the table, skips the header,
 * parses four integer columns per row and then raises EN_CONFIG_COMPLETE with this instance so
 * listeners know the table is ready. The getters read the same dictionary, so their results
 * reflect whichever load finished last.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;


public class CNovicesRewardConfig : ISingleton<CNovicesRewardConfig>
{
        public string strAssetPath_ = "NovicesReward_config";
        
        private Dictionary<int, Calratec.CNovicesRewardData> NovicesRewardTable_;
        public CNovicesRewardConfig()
        {
                NovicesRewardTable_ = new Dictionary<int, Calratec.CNovicesRewardData>();
        }
        public void LoadResource()
        {
                CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new Action<AssetBundle, EDownLoadResult>(LoadConfig), false);
        }
        /// <summary>
        /// Byte-buffer variant of the loader; a null buffer or failed result leaves the existing
        /// table untouched.
        /// </summary>
        private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
        {
                if (null == asset || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
                {
                        return;
                }

                NovicesRewardTable_.Clear();
                MemoryStream stream = new MemoryStream(asset);
                StreamReader sr = new StreamReader(stream, Encoding.UTF8);
                // Discards the header line before the row loop; a blank header would still be
                // consumed here.
                sr.ReadLine();

                while (!sr.EndOfStream)
                {
                        string content = sr.ReadLine();

                        // Blank lines, including a trailing newline at the end of the file, are
                        // skipped rather than parsed.
                        if (null == content || content == string.Empty || content.Length == 0)
                        {
                                continue;
                        }

                        int index = 0;
                        string[] lines = content.Split('\t');

                        Calratec.CNovicesRewardData item = new Calratec.CNovicesRewardData();

item.ID = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));
item.WaitTime = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));
item.GoodsID = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));
item.Number = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));

NovicesRewardTable_.Add( item.ID, item);
                }
                
                Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
        }
      private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
        {
                if (null == asset || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
                {
                        return;
                }

                // A reload starts from an empty table, so stale rows cannot survive and repeated
                // IDs from the earlier load do not collide.
                NovicesRewardTable_.Clear();

                TextAsset txt= (TextAsset)asset.mainAsset;

                MemoryStream stream = new MemoryStream(txt.bytes);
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

                        Calratec.CNovicesRewardData item = new Calratec.CNovicesRewardData();

item.ID = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));
item.WaitTime = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));
item.GoodsID = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));
item.Number = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(lines[index++])));

// A duplicate ID in the file makes Add throw, which ends the load early with no broadcast.
NovicesRewardTable_.Add( item.ID, item);
                }
                
                // The instance is sent as the payload because other config classes raise this same
                // event type.
                Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
        }
	/// <summary>
	/// Looks up by reward ID, logging a warning and returning null when the ID is missing.
	/// </summary>
	public Calratec.CNovicesRewardData GetNovicesRewardByItemID(int itemId)
	{
		if (null == NovicesRewardTable_)
		{
			return null;
		}
		
		if (NovicesRewardTable_.ContainsKey(itemId))
		{
			return NovicesRewardTable_[itemId];
		}
		
		Logger.w( "the NovicesReward " + itemId + " is error!");
		return null;
	}
	/// <summary>
	/// Builds a new list holding each key once, in the dictionary's enumeration order; changing the
	/// list does not touch the table.
	/// </summary>
	public List<int> GetNovicesRewardModelList()
	{
		List<int> retList = new List<int>();
		
		foreach( KeyValuePair<int, Calratec.CNovicesRewardData> pair in NovicesRewardTable_)
		{
			if (!retList.Contains(pair.Key))
			{
				retList.Add(pair.Key);
			}
		}
		return retList;
	}
	/// <summary>
	/// Returns the live dictionary, not a copy, so edits by a caller change what
	/// GetNovicesRewardByItemID sees, and the next load clears and refills this same object.
	/// </summary>
	public Dictionary<int, Calratec.CNovicesRewardData> GetFlashSaleTable()
	{
		return NovicesRewardTable_;
	}
}
