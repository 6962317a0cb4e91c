/*
 * Loads an integer matrix keyed by two IDs from a tab-separated asset. The first line lists column
 * IDs after a corner cell. Each later line starts with a row ID followed by one value per column,
 * and the result is stored as row ID to (column ID to value). GetBuffIsExist reads one cell,
 * taking the row ID as New and the column ID as exist, and defaults to 1 when either is missing.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Text;

using LitJson;

/// <summary>
/// 游戏通用配置类
/// </summary>
public class CBuffExistConfig : ISingleton<CBuffExistConfig> {

    /// <summary>
    /// Maps row ID to a dictionary of column ID to value.
    /// </summary>
    private Dictionary<int, Dictionary<int, int>> BuffList_;
    public string strAssetPath_ = "BuffExist_Config";

    /// <summary>
    /// Holds the column IDs from the header line in column order; data cell i maps to ExistList_[i
    /// - 1].
    /// </summary>
    List<int> ExistList_ = new List<int>();
    List<int> NewList_ = new List<int>();
	// Use this for initialization
	public CBuffExistConfig()  {

        BuffList_ = new Dictionary<int, Dictionary<int, int>>();
	}

	public void LoadResource()
	{
		CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_,LoadConfig,false);
    }

    void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            return;
        }

        BuffList_.Clear();

        int sign = 0;

        MemoryStream bytestream = new MemoryStream(asset);

        StreamReader streamReader = new StreamReader(bytestream, Encoding.UTF8);
        while (!streamReader.EndOfStream)
        {
            string readLine = streamReader.ReadLine();
            // sign counts every line, blank ones included, so the header must be the very first
            // line of the asset. If that line is blank, no header is read.
            sign++;
            if (readLine == null || readLine == string.Empty || readLine.Length == 0)
            {
                continue;
            }

            string[] strRecord = readLine.Split('\t');

            if (sign == 1)
            {
                // Index 0 of the header is the corner cell and is skipped.
                for (int i = 1; i < strRecord.Length; ++i)
                {
                    int id = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[i]));
                    ExistList_.Add(id);
                }
            }
            else
            {
                int id = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[0]));

                Dictionary<int,int> temp = new Dictionary<int,int>();
                for (int i = 1; i < strRecord.Length; ++i)
                {
                    int value = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[i]));
                    // Example: header cells x, 10, 20 and row cells 5, 0, 2 give BuffList_[5] =
                    // {10: 0, 20: 2}. A row with more cells than there are header IDs throws
                    // ArgumentOutOfRangeException, and a repeated header ID throws on Add.
                    temp.Add(ExistList_[i - 1], value);
                }
                // A repeated row ID throws and ends the load before the broadcast.
                BuffList_.Add(id, temp);
            }
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
        return;
	}
	/// <summary>
	/// Parses the same way, with the text taken from the bundle's mainAsset cast to TextAsset.
	/// </summary>
	private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
	{
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            return;
        }

        BuffList_.Clear();
        int sign = 0;
		
		TextAsset ScriptAssets = (TextAsset)asset.mainAsset;
		MemoryStream bytestream = new MemoryStream(ScriptAssets.bytes);
		
		StreamReader streamReader = new StreamReader(bytestream, Encoding.UTF8);
        while (!streamReader.EndOfStream)
        {
            string readLine = streamReader.ReadLine();
            sign++;
            if (readLine == null || readLine == string.Empty || readLine.Length == 0)
            {
                continue;
            }

            string[] strRecord = readLine.Split('\t');

            if (sign == 1)
            {
                for (int i = 1; i < strRecord.Length; ++i)
                {
                    int id = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[i]));
                    ExistList_.Add(id);
                }
            }
            else
            {
                int id = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[0]));

                Dictionary<int, int> temp = new Dictionary<int, int>();
                for (int i = 1; i < strRecord.Length; ++i)
                {
                    int value = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[i]));
                    temp.Add(ExistList_[i - 1], value);
                }
                BuffList_.Add(id, temp);
            }
        }

		Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
		return;
	}

    /// <summary>
    /// Looks up row New, then column exist. With the example above, GetBuffIsExist(20, 5) returns
    /// 2. A missing row or column yields 1.
    /// </summary>
    public int GetBuffIsExist(int exist, int New)
    {
        if (BuffList_.ContainsKey(New))
        {
            if (BuffList_[New].ContainsKey(exist))
            {
                return BuffList_[New][exist];
            }
        }
        return 1;
    }
}
