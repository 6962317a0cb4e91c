/*
 * Loads the enemy template table. It downloads a tab-separated text asset, parses each data row
 * into an SEnemyTemplete, wraps it in a CEnemyTemplete and stores the wrapper by id. LoadResource
 * passes a LoadConfig overload to the downloader as its callback. Once every row is parsed, the
 * callback broadcasts EN_CONFIG_COMPLETE with this instance. GetEnemyTempleteByItemID looks up one
 * template and GetEnemyTemplete copies all of them into a fresh list. Both read the dictionary the
 * callback filled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;

using Calratec;

public class CEnemyTempleteConfig : ISingleton<CEnemyTempleteConfig> 
{
    /// <summary>
    /// Keyed by the first column. It is filled only by LoadConfig and is cleared at the start of
    /// each successful download, before parsing begins.
    /// </summary>
    private Dictionary<int, CEnemyTemplete> EnemyTempleteTable_;
    public string strAssetPath_ = "Enemy_config";
    public CEnemyTempleteConfig()
    {
        EnemyTempleteTable_ = new Dictionary<int, CEnemyTemplete>();
    }

    public void LoadResource()
    {
        // The method group binds to the LoadConfig overload whose signature matches the
        // downloader's callback type; the table stays empty until that callback runs.
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, LoadConfig);
    }


    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // On failure it returns without logging or broadcasting, and the earlier table is left as
        // it was.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        EnemyTempleteTable_.Clear();
        MemoryStream ms = new MemoryStream(asset);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        string line;

        //抛弃第一行数据
        sr.ReadLine();

        while (!sr.EndOfStream)
        {
            line = sr.ReadLine();
            if (line == null || line == string.Empty || line.Length == 0)
            {
                continue;
            }
            int n = 0;
            // Twenty columns in fixed order, from id to skillName. The sequence of n++ reads below
            // is the column order, so moving or inserting a column in the file means moving the
            // matching line here. A row with fewer fields throws IndexOutOfRangeException.
            string[] strs = line.Split(new char[]{'\t'});
            SEnemyTemplete templete;
            templete = new SEnemyTemplete();
            templete.id = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.strName = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.enemyType = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.towerID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.attribute = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.skillid = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            // float.Parse here uses the current culture, so how a value such as 1.5 is read
            // depends on the device locale's decimal separator.
            templete.speed = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.hurtvalue = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.modelScale = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.prefabName = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.skinName = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.strDesc = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.scalevalue = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.bloodCoefficient = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.speedCoefficient = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.illustratedModelScale = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.limitLevel = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.LimitBloodValue = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.deadvoice = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.skillName = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);

            // The parsed struct is handed to the CEnemyTemplete constructor, and the table stores
            // that wrapper rather than the struct.
            CEnemyTemplete Enemytempletet = new CEnemyTemplete(templete);
            // Add throws ArgumentException on a duplicate id, aborting the load before the
            // broadcast.
            EnemyTempleteTable_.Add(templete.id, Enemytempletet);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        EnemyTempleteTable_.Clear();
        // The bundle's mainAsset must be a TextAsset, or this cast throws InvalidCastException.
        TextAsset mainAsset = (TextAsset)asset.mainAsset;
        MemoryStream ms = new MemoryStream(mainAsset.bytes);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        string line;

        //抛弃第一行数据
        sr.ReadLine();

        while (!sr.EndOfStream)
        {
            line = sr.ReadLine();
            if (line == null || line == string.Empty || line.Length == 0)
            {
                continue;
            }
            int n = 0;
            string[] strs = line.Split(new char[] { '\t' });
            SEnemyTemplete templete;
            templete = new SEnemyTemplete();
            templete.id = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.strName = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.enemyType = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.towerID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.attribute = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.skillid = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            // Floats in this overload parse with InvariantCulture, so "1.5" reads as one and a
            // half on any device locale. "1,5" reads as 15 because the comma counts as a group
            // separator.
            templete.speed = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]), CultureInfo.InvariantCulture);
            templete.hurtvalue = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.modelScale = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]), CultureInfo.InvariantCulture);
            templete.prefabName = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.skinName = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.strDesc = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.scalevalue = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]), CultureInfo.InvariantCulture);
            templete.bloodCoefficient = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]), CultureInfo.InvariantCulture);
            templete.speedCoefficient = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]), CultureInfo.InvariantCulture);
            templete.illustratedModelScale = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]), CultureInfo.InvariantCulture);
            templete.limitLevel = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.LimitBloodValue = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]), CultureInfo.InvariantCulture);
            templete.deadvoice = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.skillName = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);

            CEnemyTemplete Enemytempletet = new CEnemyTemplete(templete);
            EnemyTempleteTable_.Add(templete.id, Enemytempletet);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }


    /// <summary>
    /// Returns null and logs a warning when the id is absent.
    /// </summary>
    public CEnemyTemplete GetEnemyTempleteByItemID(int itemId)
    {
        if(null==EnemyTempleteTable_)
        {
            return null;
        }
        
        if (EnemyTempleteTable_.ContainsKey(itemId))
            return EnemyTempleteTable_[itemId];

        Logger.w("The Enemy " + itemId + " Is Error!");
        return null;

    }

    /// <summary>
    /// Builds a new list on every call, in the dictionary's enumeration order. Adding to or
    /// removing from the list leaves the table untouched, and an empty table yields an empty list.
    /// </summary>
    public List<CEnemyTemplete> GetEnemyTemplete()
    {
        List<CEnemyTemplete> EnemyTempletelist = new List<CEnemyTemplete>();
        foreach (var i in EnemyTempleteTable_)
        {
            EnemyTempletelist.Add(i.Value);
        }
        return EnemyTempletelist;
    }
}
