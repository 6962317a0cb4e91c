/*
 * Loads the tower skill table from a tab-separated text asset into a dictionary keyed by tower id,
 * and answers lookups against it. LoadResource asks CDownLoadResources for the asset named by
 * strAssetPath_ and passes a LoadConfig overload as the callback. Both overloads parse the same
 * 17-column layout, rebuild SkillTempleteTable_ and then broadcast EN_CONFIG_COMPLETE. One
 * overload takes raw bytes and the other takes an AssetBundle. Lookups read the table directly, so
 * until a load succeeds they see an empty table.
 */
using System;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Calratec;

public class CSkillTempleteConfig : ISingleton<CSkillTempleteConfig>
{
    /// <summary>
    /// Keyed by each row's TowerID_ from the first column. The constructor creates it, so before
    /// any load it is empty rather than null.
    /// </summary>
    Dictionary<int, CSkillDataTemplete> SkillTempleteTable_;
    public string strAssetPath_ = "TowerSkill_config";
    public CSkillTempleteConfig()
    {
        SkillTempleteTable_ = new Dictionary<int, CSkillDataTemplete>();
    }
    public void LoadResource()
    {
        // The method group LoadConfig binds to whichever overload matches the callback type
        // AssetBundleDownload declares. Parsing happens later in that callback, not here.
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, LoadConfig, false);
    }

    void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // Returning before Clear means a failed or null download keeps the previously loaded rows
        // and sends no completion event.
        if (null == asset || EDownLoadResult.EN_DOWNLOAD_SUCESS != reuslt)
        {
            return;
        }
        SkillTempleteTable_.Clear();

        MemoryStream stream = new MemoryStream(asset);
        StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8);
        //去掉第一行
        reader.ReadLine();
        // If the asset holds only the header, or nothing at all, the loop body never runs and the
        // event below still fires with an empty table.
        while (!reader.EndOfStream)
        {
            string line = reader.ReadLine();
            // Blank lines, such as one left by a trailing newline, are skipped. A line holding
            // only tabs is not skipped, and it reaches int.Parse.
            if (null == line || line == string.Empty || line.Length == 0)
                continue;
            int index = 0;
            // Columns in order are tower id, name, description, rate, ten values, then the attack,
            // hit and continuous prefab names: 17 in all. Extra columns are ignored. Fewer columns
            // throw IndexOutOfRangeException, which leaves the table partly filled and sends no
            // event.
            string[] items = line.Split('\t');
            CSkillDataTemplete templete = new CSkillDataTemplete();
            templete.TowerID_ = int.Parse( CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.strName_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            templete.strDesc_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            // These parses use the current culture, so the decimal separator follows the device
            // locale. The AssetBundle overload below parses the same columns with the invariant
            // culture.
            templete.NatrueRate_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.ValueList = new float[10];
            templete.ValueList[0] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.ValueList[1] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.ValueList[2] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.ValueList[3] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.ValueList[4] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.ValueList[5] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.ValueList[6] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.ValueList[7] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.ValueList[8] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.ValueList[9] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.SkillAttackPrefab_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            templete.SkillHitPrefab_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            templete.SkillContiPrefab_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            // Dictionary.Add throws ArgumentException when two rows share a tower id, and that
            // aborts the rest of the load.
            SkillTempleteTable_.Add(templete.TowerID_, templete);
        }

        // Every config loader sends this same event type with itself as the payload, so a listener
        // tells them apart by the object passed.
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);

        // end configtemplete read
    }

    void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (null == asset || EDownLoadResult.EN_DOWNLOAD_SUCESS != reuslt)
        {
            return;
        }
        SkillTempleteTable_.Clear();

        // The bundle's main asset is cast to TextAsset, and its bytes are then read exactly as in
        // the byte-array overload.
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
            CSkillDataTemplete templete = new CSkillDataTemplete();
            templete.TowerID_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.strName_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            templete.strDesc_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            // InvariantCulture makes '.' the decimal separator whatever the locale, so "1.5" gives
            // 1.5f.
            templete.NatrueRate_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            templete.ValueList = new float[10];
            templete.ValueList[0] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            templete.ValueList[1] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            templete.ValueList[2] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            templete.ValueList[3] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            templete.ValueList[4] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            templete.ValueList[5] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            templete.ValueList[6] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            templete.ValueList[7] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            templete.ValueList[8] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            templete.ValueList[9] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            templete.SkillAttackPrefab_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            templete.SkillHitPrefab_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            templete.SkillContiPrefab_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            SkillTempleteTable_.Add(templete.TowerID_, templete);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);

        // end configtemplete read
    }

    /// <summary>
    /// Looks up by dictionary key, which is the column-one tower id. A missing id logs a warning
    /// and returns null, so callers must handle null.
    /// </summary>
    public CSkillDataTemplete GetSkillTempleteByItemID(int itemId)
    {
        if (null == SkillTempleteTable_)
            return null;
        if (SkillTempleteTable_.ContainsKey(itemId))
        {
            return SkillTempleteTable_[itemId];
        }
        else
        {
            Logger.w("The Skill " + itemId + " Is Error!");
        }
        return null;
    }
    /// <summary>
    /// Scans every entry comparing TowerID_ and returns a new list on each call. Rows are stored
    /// under their own TowerID_, so after a load this finds the same entry as
    /// GetSkillTempleteByItemID: zero or one element. An unknown id gives an empty list with no
    /// warning.
    /// </summary>
    public List<CSkillDataTemplete> GetSkillTempleteByTowerId(int towerid)
    {
        List<CSkillDataTemplete> list = new List<CSkillDataTemplete>();
        foreach (var templete in SkillTempleteTable_)
        {
            if (templete.Value.TowerID_ == towerid)
            {
                list.Add(templete.Value);
            }
        }
        return list;
    }
}
