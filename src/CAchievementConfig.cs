/*
 * Loads the achievement table from a tab-separated text asset. Each data line becomes one
 * CAchievementModelData, which is stored in an ID-keyed dictionary and also in one of five lists
 * chosen by its Type column. LoadResource starts the download and passes LoadConfig as the
 * callback. Whichever overload runs clears all six collections, rebuilds them, and broadcasts
 * EN_CONFIG_COMPLETE with this object. The lookups read those collections and expect a finished
 * load; before one, they see empty collections rather than null, because the constructor creates
 * them.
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
public class CAchievementConfig : ISingleton<CAchievementConfig> {
	
    /// <summary>
    /// Maps ID to record for every parsed line, including lines whose Type matches none of the five
    /// lists.
    /// </summary>
    private Dictionary<int, CAchievementModelData> AchievementTable_;
    /// <summary>
    /// These five public lists split the records by Type and keep file order. LoadConfig fills
    /// them, and each successful reload clears them first.
    /// </summary>
    public List<CAchievementModelData> SummonerList_;
    public List<CAchievementModelData> GameList_;
    public List<CAchievementModelData> LevelList_;
    public List<CAchievementModelData> TreasureList_;
    public List<CAchievementModelData> SpecialList_;
	/// <summary>
	/// Asset name handed to the downloader; because it is public, it can be set before LoadResource
	/// is called.
	/// </summary>
	public string strAssetPath_ = "Achievement_Config";
	// Use this for initialization
	public CAchievementConfig()  {

        AchievementTable_ = new Dictionary<int, CAchievementModelData>();
        SummonerList_ = new List<CAchievementModelData>();
        GameList_ = new List<CAchievementModelData>();
        LevelList_ = new List<CAchievementModelData>();
        TreasureList_ =new List<CAchievementModelData>();
        SpecialList_ = new List<CAchievementModelData>();
	}

	public void LoadResource()
	{
		// The compiler picks the LoadConfig overload whose signature matches the callback
		// parameter of AssetBundleDownload.
		CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_,LoadConfig,false);
	}

	void LoadConfig(byte[] asset,EDownLoadResult reuslt)
	{
        // A failed or empty download returns before anything is cleared, so the previously loaded
        // data stays and no completion event is sent.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            return;
        }

        AchievementTable_.Clear();
        SummonerList_.Clear();
        GameList_.Clear();
        LevelList_.Clear();
        TreasureList_.Clear();
        SpecialList_.Clear();

        MemoryStream bytestream = new MemoryStream(asset);

        StreamReader streamReader = new StreamReader(bytestream, Encoding.UTF8);
        // Discards the first line, which holds the column headers.
        streamReader.ReadLine();
        while (!streamReader.EndOfStream)
        {
            string readLine = streamReader.ReadLine();

            // Blank lines, such as one left by a trailing newline, are skipped.
            if (readLine == null || readLine == string.Empty || readLine.Length == 0)
            {
                continue;
            }

            int readSize = 0;

            CAchievementModelData ItemData = new CAchievementModelData();

            // Columns in order are ID, Name, Desc, Type, Kind, Level, Argument JSON, RewardKind
            // and Jewel. A line with fewer than nine fields throws IndexOutOfRangeException and
            // aborts the load, leaving the collections partly filled and sending no event.
            string[] strRecord = readLine.Split('\t');

            ItemData.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            ItemData.Name = CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]);
            ItemData.Desc = CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]);
            ItemData.Type = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            ItemData.Kind = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            ItemData.Level = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));

            // The Argument cell is JSON: [3,5] yields {3, 5}, and any non-array value leaves an
            // empty list.
            JsonData jsonTmp = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            ItemData.Argument = new List<int>();
            if (jsonTmp.IsArray)
            {
                for (int j = 0; j < jsonTmp.Count; ++j)
                {
                    int value = CGlobleConfig.ChangeType<int>((jsonTmp[j]));
                    ItemData.Argument.Add(value);
                }
            }
            // A lone zero, as in [0], marks no arguments and becomes null, so readers must check
            // Argument for null as well as for empty.
            if (ItemData.Argument.Count == 1 && ItemData.Argument[0] == 0)
            {
                ItemData.Argument = null;
            }
            ItemData.RewardKind = CGlobleConfig.ChangeType<int>(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            ItemData.Jewel = CGlobleConfig.ChangeType<int>(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            // Type values that match none of these cases end up only in AchievementTable_.
            switch ((EAchievementType)ItemData.Type)
            {
                case EAchievementType.EA_SUMMONER:
                    SummonerList_.Add(ItemData);
                    break;
                case EAchievementType.EA_GAME:
                    GameList_.Add(ItemData);
                    break;
                case EAchievementType.EA_LEVEL:
                    LevelList_.Add(ItemData);
                    break;
                case EAchievementType.EA_TREASURE:
                    TreasureList_.Add(ItemData);
                    break;
                case EAchievementType.EA_SPECIAL:
                    SpecialList_.Add(ItemData);
                    break;
                default:
                    break;
            }
            // A repeated ID makes Dictionary.Add throw, which stops the load at that line with no
            // broadcast.
            AchievementTable_.Add(ItemData.ID, ItemData);
        }

        // This is reached only after every line has parsed; listeners receive this instance as the
        // argument.
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
        return;
	}
	/// <summary>
	/// Parses the same way as the byte[] overload, but takes the text from the bundle's mainAsset.
	/// That asset must be a TextAsset, or the cast throws InvalidCastException.
	/// </summary>
	private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
	{
		if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
		{
			return;
		}
		
		AchievementTable_.Clear();
		SummonerList_.Clear();
		GameList_.Clear();
		LevelList_.Clear();
		TreasureList_.Clear();
		SpecialList_.Clear();
		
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
			
			CAchievementModelData ItemData = new CAchievementModelData();
			
			string[] strRecord = readLine.Split('\t');
			
            ItemData.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            ItemData.Name = CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]);
            ItemData.Desc = CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]);
            ItemData.Type = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            ItemData.Kind = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            ItemData.Level = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));

			JsonData jsonTmp = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            ItemData.Argument = new List<int>();
			if(jsonTmp.IsArray)
			{
                for (int j = 0; j < jsonTmp.Count; ++j)
				{
					int value = CGlobleConfig.ChangeType<int>((jsonTmp[j]));
                    ItemData.Argument.Add(value);
				}
			}
            if (ItemData.Argument.Count == 1 && ItemData.Argument[0] == 0)
            {
                ItemData.Argument = null;
            }
            ItemData.RewardKind = CGlobleConfig.ChangeType<int>(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            ItemData.Jewel = CGlobleConfig.ChangeType<int>(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]));
            switch ((EAchievementType)ItemData.Type)
            {
                case EAchievementType.EA_SUMMONER:
                    SummonerList_.Add(ItemData);
                    break;
                case EAchievementType.EA_GAME:
                    GameList_.Add(ItemData);
                    break;
                case EAchievementType.EA_LEVEL:
                    LevelList_.Add(ItemData);
                    break;
                case EAchievementType.EA_TREASURE:
                    TreasureList_.Add(ItemData);
                    break;
                case EAchievementType.EA_SPECIAL:
                    SpecialList_.Add(ItemData);
                    break;
                default:
                    break;
            }
			AchievementTable_.Add(ItemData.ID,ItemData);
		}
		
		Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
		return;
	}
    /// <summary>
    /// Returns the record for itemId, or logs a warning and returns null when that ID was not
    /// loaded.
    /// </summary>
    public CAchievementModelData GetAchievementByItemID(int itemId)
    {
        if (AchievementTable_ == null)
        {
            return null;
        }
        if (AchievementTable_.ContainsKey(itemId))
        {
            return AchievementTable_[itemId];
        }
        else
        {
            Logger.w("the Achievement" + itemId + " is error!");
        }
        return null;
    }

    public int GetAchievementCount()
    {
        return AchievementTable_ != null ? AchievementTable_.Count : 0;
    }
    /// <summary>
    /// Takes no type argument and returns a new list of every stored record once, in dictionary
    /// enumeration order; Contains skips any value already added.
    /// </summary>
    public List<CAchievementModelData> GetAchievementByType()
    {
        List<CAchievementModelData> types = new List<CAchievementModelData>();
        foreach (KeyValuePair<int, CAchievementModelData> param in AchievementTable_)
        {
            if (!types.Contains(param.Value))
            {
                types.Add(param.Value);
            }
        }
        return types;
    }
}
