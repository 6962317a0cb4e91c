/*
 * Loads a skill list from the tab-separated asset named by strAssetPath_ into a list kept in file
 * order, and hands out the whole list or one entry by position. LoadResource starts the download
 * with a LoadConfig overload as the callback. Both overloads, one for raw bytes and one for an
 * AssetBundle, parse the same 12 columns, refill TangsengSkillTable_ in place and broadcast
 * EN_CONFIG_COMPLETE. The accessors return entries straight from that list, without copying.
 */
using System;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Calratec;

public class CTangSengSkillConfig : ISingleton<CTangSengSkillConfig>
{
    /// <summary>
    /// A list rather than a dictionary, so rows keep their file order and rows with duplicate IDs
    /// are all kept. GetTangSengSkillByIndex relies on these positions.
    /// </summary>
    List<CTangSengSkill> TangsengSkillTable_;
    public string strAssetPath_ = "TangSengSkill_Config";
    public CTangSengSkillConfig()
    {
        TangsengSkillTable_ = new List<CTangSengSkill>();
    }
    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, LoadConfig, false);
    }

    void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        if (null == asset || EDownLoadResult.EN_DOWNLOAD_SUCESS != reuslt)
        {
            return;
        }
        // The list is cleared in place only after the failure check. A failed download therefore
        // keeps the old rows, and any reference already handed out by GetTangSengSkillList sees
        // the refill.
        TangsengSkillTable_.Clear();

        MemoryStream stream = new MemoryStream(asset);
        StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8);
        //去掉第一行
        reader.ReadLine();
        while (!reader.EndOfStream)
        {
            string line = reader.ReadLine();
            if (null == line || line == string.Empty || line.Length == 0)
                continue;
            int index = 0;
            // Columns are id, name, two descriptions, required level, four values, then the
            // attack, hit and continuous prefab names. A row with fewer than 12 columns throws
            // IndexOutOfRangeException mid-load, and no event is sent.
            string[] items = line.Split('\t');
            CTangSengSkill skill = new CTangSengSkill();
            skill.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            skill.strName = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            skill.strDesc1 = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            skill.strDesc2 = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            skill.NeedLevel = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            // ValueList is not allocated here. The CTangSengSkill constructor must therefore
            // supply an array of at least four floats, or these writes throw.
            skill.ValueList[0] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            skill.ValueList[1] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            skill.ValueList[2] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            skill.ValueList[3] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            skill.SkillAttackPrefab_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            skill.SkillHitPrefab_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            skill.SkillContiPrefab_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            TangsengSkillTable_.Add(skill);
        }

        // Reached only after every row has parsed. The payload is this config object.
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);

        // end configtemplete read
    }

    void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (null == asset || EDownLoadResult.EN_DOWNLOAD_SUCESS != reuslt)
        {
            return;
        }
        TangsengSkillTable_.Clear();

        TextAsset textAsset = (TextAsset)asset.mainAsset;
        MemoryStream stream = new MemoryStream(textAsset.bytes);
        StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8);
        //去掉第一行
        reader.ReadLine();
        while (!reader.EndOfStream)
        {
            string line = reader.ReadLine();
            if (null == line || line == string.Empty || line.Length == 0)
                continue;
            int index = 0;
            string[] items = line.Split('\t');
            CTangSengSkill skill = new CTangSengSkill();
            skill.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            skill.strName = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            skill.strDesc1 = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            skill.strDesc2 = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            skill.NeedLevel = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            skill.ValueList[0] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            skill.ValueList[1] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            skill.ValueList[2] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            skill.ValueList[3] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            skill.SkillAttackPrefab_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            skill.SkillHitPrefab_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            skill.SkillContiPrefab_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            TangsengSkillTable_.Add(skill);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);

        // end configtemplete read
    }

    /// <summary>
    /// Returns the live list, not a copy. Changes callers make alter the table itself, and a reload
    /// clears and refills this same object.
    /// </summary>
    public List<CTangSengSkill> GetTangSengSkillList()
    {
        return TangsengSkillTable_;
    }

    /// <summary>
    /// The index is the zero-based row position after the header, so 0 is the first data row. Any
    /// index outside 0..Count-1 throws ArgumentOutOfRangeException.
    /// </summary>
    public CTangSengSkill GetTangSengSkillByIndex(int index)
    {
        return TangsengSkillTable_[index];
    }
}
