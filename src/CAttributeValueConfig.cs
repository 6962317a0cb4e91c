/*
 * Loads a grid of float multipliers from a tab-separated asset. Each data line gives six floats
 * and is stored in MapTable_ under the next row number, starting at zero. LoadResource hands
 * LoadConfig to the downloader, and the chosen overload rebuilds the table and broadcasts
 * EN_CONFIG_COMPLETE. GetMapByItemID reads one cell of that grid, keyed by an attack and a defense
 * attribute, and falls back to 1.0f when the row is missing.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

using LitJson;

/// <summary>
/// 游戏通用配置类
/// </summary>
public class CAttributeValueConfig : ISingleton<CAttributeValueConfig> {

    /// <summary>
    /// Maps row index to six values. The key is the count at insert time, so rows are keyed 0, 1, 2
    /// and so on in file order, and skipped blank lines take no key.
    /// </summary>
    private Dictionary<int, List<float>> MapTable_;
    public string strAssetPath_ = "Attribute_config";
	// Use this for initialization
	public CAttributeValueConfig()  {

        MapTable_ = new Dictionary<int, List<float>>();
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

        MapTable_.Clear();

        MemoryStream bytestream = new MemoryStream(asset);

        StreamReader streamReader = new StreamReader(bytestream, Encoding.UTF8);
        // Skips the header line.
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

            List<float> temp = new List<float>();

            // InvariantCulture makes the period the decimal separator whatever the device locale,
            // so 1.5 parses as 1.5 everywhere. Each line needs at least six tab fields; fewer
            // throw IndexOutOfRangeException, and any extra fields are ignored.
            float value = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]), CultureInfo.InvariantCulture);
            temp.Add(value);

            value = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]), CultureInfo.InvariantCulture);
            temp.Add(value);

            value = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]), CultureInfo.InvariantCulture);
            temp.Add(value);

            value = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]), CultureInfo.InvariantCulture);
            temp.Add(value);

            value = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]), CultureInfo.InvariantCulture);
            temp.Add(value);

            value = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]), CultureInfo.InvariantCulture);
            temp.Add(value);

            MapTable_.Add(MapTable_.Count,temp);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
        return;
	}

	/// <summary>
	/// Parses the same way over the bundle's mainAsset bytes; a mainAsset that is not a TextAsset
	/// makes the cast throw.
	/// </summary>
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

            List<float> temp = new List<float>();

            float value = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]), CultureInfo.InvariantCulture);
            temp.Add(value);

            value = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]), CultureInfo.InvariantCulture);
            temp.Add(value);

            value = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]), CultureInfo.InvariantCulture);
            temp.Add(value);

            value = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]), CultureInfo.InvariantCulture);
            temp.Add(value);

            value = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]), CultureInfo.InvariantCulture);
            temp.Add(value);

            value = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecord[readSize++]), CultureInfo.InvariantCulture);
            temp.Add(value);

            MapTable_.Add(MapTable_.Count,temp);
        }
		Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
		return;
	}

    /// <summary>
    /// Both enums are read as 1-based: the defense value picks the row and the attack value picks
    /// the column. For example, to = 2 and from = 3 reads MapTable_[1][2]. A missing row returns
    /// the neutral 1.0f, but a column outside 0..5 throws ArgumentOutOfRangeException.
    /// </summary>
    public float GetMapByItemID(EAttackAttribute from, EDefenseAttribute to)
    {
        int indexto = (int)to - 1;
        int indexfrom = (int)from - 1;
        if (MapTable_.ContainsKey(indexto))
        {
            List<float> temp = MapTable_[indexto];
            return temp[indexfrom];
        }

        return 1.0f;
    }
}
