/*
 * Loads tower attack data from the tab-separated asset named by strAssetPath_ into a dictionary
 * keyed by ID, and returns entries by that ID. LoadResource passes a LoadConfig overload to
 * CDownLoadResources as the callback. Both overloads read 14 columns per row after the header and
 * rebuild TowerAttackTable_, then broadcast EN_CONFIG_COMPLETE. They differ only in the source of
 * the bytes and in how the floats are parsed.
 */
using System;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Calratec;

public class CTowerAttackConfig : ISingleton<CTowerAttackConfig>
{
    /// <summary>
    /// Keyed by Id_ from the first column of each row.
    /// </summary>
    Dictionary<int, CTowerAttackData> TowerAttackTable_;
    public string strAssetPath_ = "TowerAttack_config";
    public CTowerAttackConfig()
    {
        TowerAttackTable_ = new Dictionary<int, CTowerAttackData>();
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
        // Runs only after the success check, so a failed download leaves the earlier entries in
        // place.
        TowerAttackTable_.Clear();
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
            // Columns are id, detail description, nine values, then the attack, hurt and
            // continuous effect names: 14 in all. Extra columns are ignored. Fewer throw
            // IndexOutOfRangeException, and no completion event is sent.
            string[] items = line.Split('\t');
            CTowerAttackData templete = new CTowerAttackData();
            templete.Id_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.DetailDesc_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            // Sized for exactly nine values, which the next nine lines fill in order from the
            // third column.
            templete.ValueList_ = new float[9];
            // These use the current culture, so on a locale whose decimal separator is a comma,
            // "1.5" is not read as one and a half. The AssetBundle overload uses the invariant
            // culture instead.
            templete.ValueList_[0] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.ValueList_[1] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.ValueList_[2] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.ValueList_[3] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.ValueList_[4] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.ValueList_[5] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.ValueList_[6] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.ValueList_[7] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.ValueList_[8] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.AttackEffect_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            templete.HurtEffect_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            templete.ContiEffect_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            // Two rows with the same Id_ make Add throw ArgumentException, which stops the load
            // partway through.
            TowerAttackTable_.Add(templete.Id_, templete);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);

        // end configtemplete read
    }

    void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (null == asset || EDownLoadResult.EN_DOWNLOAD_SUCESS != reuslt)
        {
            return;
        }
        TowerAttackTable_.Clear();

        // The main asset must be a TextAsset. Its bytes are then parsed the same way as the raw
        // byte array.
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
            CTowerAttackData templete = new CTowerAttackData();
            templete.Id_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            templete.DetailDesc_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            templete.ValueList_ = new float[9];
            // InvariantCulture fixes '.' as the decimal separator, so "0.75" gives 0.75f
            // everywhere.
            templete.ValueList_[0] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            templete.ValueList_[1] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            templete.ValueList_[2] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            templete.ValueList_[3] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            templete.ValueList_[4] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            templete.ValueList_[5] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            templete.ValueList_[6] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            templete.ValueList_[7] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            templete.ValueList_[8] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]), CultureInfo.InvariantCulture);
            templete.AttackEffect_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            templete.HurtEffect_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            templete.ContiEffect_ = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            TowerAttackTable_.Add(templete.Id_, templete);
        }

        // Fired only after all rows parsed, with this config as the payload.
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);

        // end configtemplete read
    }

    /// <summary>
    /// An unknown ID logs a warning and returns null. Callers must check for null before reading
    /// ValueList_ or the effect names.
    /// </summary>
    public CTowerAttackData GetTowerAttackByItemID(int itemId)
    {
        if (null == TowerAttackTable_)
            return null;
        if (TowerAttackTable_.ContainsKey(itemId))
        {
            return TowerAttackTable_[itemId];
        }
        else
        {
            Logger.w("The Tower Attack" + itemId + " Is Error!");
        }
        return null;
    }
}
