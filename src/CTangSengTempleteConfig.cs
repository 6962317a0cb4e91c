/*
 * Builds per-level templates from the tab-separated asset named by strAssetPath_ and answers
 * queries by level or by a property value. LoadResource hands a LoadConfig overload to
 * CDownLoadResources as the callback. Each overload reads six columns per row, including a JSON
 * array of ints, into an STangSengStruct. It wraps that struct in a CTangSengTemplete, stores it
 * under its level, and finally broadcasts EN_CONFIG_COMPLETE. The two lookups read TangSengTable_
 * and return null or 0 when nothing matches.
 */
using System;
using System.IO;
using System.Collections.Generic;
using LitJson;
using Calratec;
using UnityEngine;

public class CTangSengTempleteConfig : ISingleton<CTangSengTempleteConfig>
{
    /// <summary>
    /// Keyed by the level exposed by each constructed template.
    /// </summary>
    Dictionary<int, CTangSengTemplete> TangSengTable_;
    public string strAssetPath_ = "TangSeng_Config";

    public CTangSengTempleteConfig()
    {
        TangSengTable_ = new Dictionary<int, CTangSengTemplete>();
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
        // Cleared only after a successful download, so a failure keeps the earlier levels.
        TangSengTable_.Clear();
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
            // Columns are level, experience, max strength, max property, a JSON tower list and a
            // skill id. Fewer than six throw IndexOutOfRangeException partway through the load.
            string[] items = line.Split('\t');
            STangSengStruct stangstruct = new STangSengStruct();
            stangstruct.level = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            stangstruct.Exp = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            stangstruct.MaxStrength = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            stangstruct.MaxProperty = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));

            string temStr = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            // The fifth column is parsed as JSON. Text that is not valid JSON makes JsonMapper
            // throw and stops the load with the table partly filled.
            JsonData jsontowerlist = JsonMapper.ToObject(temStr);
            List<int> templist = new List<int>();
            // Anything other than a JSON array, such as a lone number, leaves TowerList empty
            // rather than failing.
            if (jsontowerlist.IsArray)
            {
                for (int i = 0; i < jsontowerlist.Count; ++i)
                {
                    // Each element is converted through CGlobleConfig.ChangeType<int>, so
                    // "[1,3,5]" gives a three-element list in that order.
                    int type = CGlobleConfig.ChangeType<int>(jsontowerlist[i]);
                    templist.Add(type);
                }
            }
            stangstruct.TowerList = templist;

            stangstruct.Skillid = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));

            // These three effect names are fixed for every row and do not come from the file.
            stangstruct.hurtEffect_ = "wounded";
            stangstruct.LightEffect_ = "tangseng_light";
            stangstruct.TalkEffect_ = "tangseng_talk";

            CTangSengTemplete templete = new CTangSengTemplete(stangstruct);

            // If two rows produce the same level, Add throws ArgumentException.
            TangSengTable_.Add(templete.level, templete);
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
        TangSengTable_.Clear();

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
            STangSengStruct stangstruct = new STangSengStruct();
            stangstruct.level = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            stangstruct.Exp = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            stangstruct.MaxStrength = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));
            stangstruct.MaxProperty = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));

            string temStr = CUtilityFunction.StringIsNullOrEmpty(items[index++]);
            JsonData jsontowerlist = JsonMapper.ToObject(temStr);
            List<int> templist = new List<int>();
            if (jsontowerlist.IsArray)
            {
                for (int i = 0; i < jsontowerlist.Count; ++i)
                {
                    int type = CGlobleConfig.ChangeType<int>(jsontowerlist[i]);
                    templist.Add(type);
                }
            }
            stangstruct.TowerList = templist;

            stangstruct.Skillid = int.Parse(CUtilityFunction.StringIsNullOrEmpty(items[index++]));

            stangstruct.hurtEffect_ = "wounded";
            stangstruct.LightEffect_ = "tangseng_light";
            stangstruct.TalkEffect_ = "tangseng_talk";

            CTangSengTemplete templete = new CTangSengTemplete(stangstruct);

            TangSengTable_.Add(templete.level, templete);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);

        // end configtemplete read
    }

    /// <summary>
    /// A level that was never loaded returns null without logging.
    /// </summary>
    public CTangSengTemplete GetTangSengByLevel(int level)
    {
        if(TangSengTable_.ContainsKey(level))
        {
            return TangSengTable_[level];
        }
        return null;
    }

    /// <summary>
    /// Returns the level of the first entry, in dictionary enumeration order, whose MaxProperty is
    /// at least prop+1, that is, strictly greater than prop. With levels 1 and 2 at MaxProperty 100
    /// and 200: prop 99 gives 1, prop 100 gives 2 and prop 200 gives 0. The result depends on rows
    /// reaching the table in ascending MaxProperty order.
    /// </summary>
    public int GetTangSengLevelByProperty(int prop)
    {
        foreach (KeyValuePair<int, CTangSengTemplete> de in TangSengTable_)
        {
            if (de.Value.MaxProperty >= prop+1)
            {
                return de.Value.level;
            }
        }
        return 0;
    }
}
