/*
 * Loads lottery rows from a downloaded tab-separated asset into a dictionary keyed by ID, then
 * serves a lookup by ID and six float getters. Each row carries a special-piece ID list, a
 * probability, OnceDiamond_ and TenDiamond_ costs, and six music values. All six music getters
 * read the row with ID 1, so that row must be present after loading. Each successful download
 * clears and refills the table and then broadcasts EN_CONFIG_COMPLETE.
 */
using Calratec;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using LitJson;
using UnityEngine;

public class CLotteryConfig : ISingleton<CLotteryConfig>
{
    public string strAssetPath_ = "Lottery_config";
    Dictionary<int, CLotteryData> LotteryTable_ = new Dictionary<int, CLotteryData>();

    public void LoadResource()
    {
        // The downloader invokes whichever LoadConfig overload matches its callback type.
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, LoadConfig, false);
    }

    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // A null asset or failed result returns early, leaving the old table untouched and sending
        // no completion event.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        LotteryTable_.Clear();
        MemoryStream stream = new MemoryStream(asset);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);
        reader.ReadLine();   //清除掉第一行数据
        while (!reader.EndOfStream)
        {
            string reader_line = reader.ReadLine();
            if (reader_line == null || reader_line == string.Empty || reader_line.Length == 0)         // 为空就跳过这一行不处理。
                continue;

            int iValue = 0;
            // Cells: 0 ID, 1 JSON special-piece list, 2 probability, 3 OnceDiamond_, 4
            // TenDiamond_, 5 to 10 background, voice, effect, dead, skill and attack music. A row
            // needs all eleven cells or indexing throws.
            string[] proper_value = reader_line.Split('\t');

            CLotteryData lotteryData = new CLotteryData();
            lotteryData.ID_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            string listStr = CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]);
            // A JSON array such as [3,7] becomes SpecialPieces_ {3, 7}; a scalar or object leaves
            // the list empty.
            JsonData listProper = JsonMapper.ToObject(listStr);
            List<int> list = new List<int>();
            if (listProper.IsArray)
            {
                for (int i = 0; i < listProper.Count; i++)
                {
                    int temp = CGlobleConfig.ChangeType<int>(listProper[i]);
                    list.Add(temp);
                }
            }
            lotteryData.SpecialPieces_ = list;
            // InvariantCulture makes "0.25" parse as 0.25 whatever the device's regional settings,
            // whereas a culture using a comma as decimal separator would read it differently.
            lotteryData.Probability_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]), CultureInfo.InvariantCulture);
            lotteryData.OnceDiamond_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            lotteryData.TenDiamond_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            lotteryData.BackgroundMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]), CultureInfo.InvariantCulture);
            lotteryData.VoiceMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]), CultureInfo.InvariantCulture);
            lotteryData.EffectMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]), CultureInfo.InvariantCulture);
            lotteryData.DeadMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]), CultureInfo.InvariantCulture);
            lotteryData.SkillMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]), CultureInfo.InvariantCulture);
            lotteryData.AttackMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]), CultureInfo.InvariantCulture);
            // Add throws on a repeated ID, which cuts the load short before the broadcast.
            LotteryTable_.Add(lotteryData.ID_, lotteryData);
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        LotteryTable_.Clear();
        // The main asset has to be a TextAsset; any other type leaves textconfig null and throws
        // on bytes.
        var textconfig = asset.mainAsset as TextAsset;
        MemoryStream stream = new MemoryStream(textconfig.bytes);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);
        reader.ReadLine();   //清除掉第一行数据
        while (!reader.EndOfStream)
        {
            string reader_line = reader.ReadLine();
            if (reader_line == null || reader_line == string.Empty || reader_line.Length == 0)         // 为空就跳过这一行不处理。
                continue;

            int iValue = 0;
            // The cell layout matches the byte-array overload exactly, including the
            // invariant-culture float parsing.
            string[] proper_value = reader_line.Split('\t');

            CLotteryData lotteryData = new CLotteryData();
            lotteryData.ID_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            string listStr = CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]);
            JsonData listProper = JsonMapper.ToObject(listStr);
            List<int> list = new List<int>();
            if (listProper.IsArray)
            {
                for (int i = 0; i < listProper.Count; i++)
                {
                    int temp = CGlobleConfig.ChangeType<int>(listProper[i]);
                    list.Add(temp);
                }
            }
            lotteryData.SpecialPieces_ = list;
            lotteryData.Probability_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]), CultureInfo.InvariantCulture);
            lotteryData.OnceDiamond_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            lotteryData.TenDiamond_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            lotteryData.BackgroundMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]), CultureInfo.InvariantCulture);
            lotteryData.VoiceMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]), CultureInfo.InvariantCulture);
            lotteryData.EffectMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]), CultureInfo.InvariantCulture);

            lotteryData.DeadMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]), CultureInfo.InvariantCulture);
            lotteryData.SkillMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]), CultureInfo.InvariantCulture);
            lotteryData.AttackMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]), CultureInfo.InvariantCulture);
            LotteryTable_.Add(lotteryData.ID_, lotteryData);
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    /// <summary>
    /// Returns the row, or logs a warning and returns null for an unknown ID.
    /// </summary>
    public CLotteryData GetLotteryByItemID(int itemId)
    {
        if (LotteryTable_ == null)
            return null;

        if (LotteryTable_.ContainsKey(itemId))
            return LotteryTable_[itemId];
        else
        {
            Logger.w("the Lottery " + itemId + " is error!");
            return null;
        }
    }

    /// <summary>
    /// Reads row 1 through the indexer, which throws KeyNotFoundException when no row 1 is loaded,
    /// including before the first load finishes. The initial 0 is always overwritten.
    /// </summary>
    public float BackgrondMusic()
    {
        float temp = 0;
        temp = LotteryTable_[1].BackgroundMusic;
        return temp;
    }

    /// <summary>
    /// Same rule as the other getters: row 1 must be loaded or the indexer throws.
    /// </summary>
    public float VoiceMusic()
    {
        float temp = 0f;
        temp = LotteryTable_[1].VoiceMusic;
        return temp;
    }

    /// <summary>
    /// Taken from the SkillMusic cell of row 1.
    /// </summary>
    public float SkillMusic()
    {
        float temp = 0f;
        temp = LotteryTable_[1].SkillMusic;
        return temp;
    }

    /// <summary>
    /// Taken from the AttackMusic cell of row 1.
    /// </summary>
    public float AttackMusic()
    {
        float temp = 0f;
        temp = LotteryTable_[1].AttackMusic;
        return temp;
    }

    /// <summary>
    /// Taken from the DeadMusic cell of row 1.
    /// </summary>
    public float DeadMusic()
    {
        float temp = 0f;
        temp = LotteryTable_[1].DeadMusic;
        return temp;
    }

    /// <summary>
    /// Taken from the EffectMusic cell of row 1.
    /// </summary>
    public float EffectMusic()
    {
        float temp = 0f;
        temp = LotteryTable_[1].EffectMusic;
        return temp;
    }
}
