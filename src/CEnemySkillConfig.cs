/*
 * Loads the enemy skill table. It downloads a tab-separated text asset named by strAssetPath_ and
 * turns each data row into a CEnemySkillData stored by ID. The row's fourth column is read as a
 * JSON array of floats. LoadResource hands a LoadConfig overload to the downloader as its
 * callback. After parsing, the callback broadcasts EN_CONFIG_COMPLETE with this instance, and only
 * from then on does GetEnemySkillByItemID find entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using Calratec;
using LitJson;

public class CEnemySkillConfig : ISingleton<CEnemySkillConfig>
{
    private Dictionary<int, CEnemySkillData> EnemySkillTable_;
    public string strAssetPath_ = "EnemySkill_config";
    public CEnemySkillConfig()
    {
        EnemySkillTable_ = new Dictionary<int, CEnemySkillData>();
    }

    public void LoadResource()
    {
        // The method group binds to the LoadConfig overload matching the downloader's callback
        // type; nothing is parsed until that callback runs.
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, LoadConfig);
    }

    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // Failure returns silently, with no log and no broadcast, and the previous table is kept.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;


        EnemySkillTable_.Clear();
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
            // Eight columns in order: ID, Name, TriggerNumber, JSON parameters, attack, hit and
            // continuous prefab names, then Desc. A row with fewer fields throws
            // IndexOutOfRangeException and ends the load before the broadcast.
            string[] strs = line.Split(new char[] { '\t' });
            CEnemySkillData templete = new CEnemySkillData();
            templete.ID_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.Name_ = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.TriggerNumber_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            string strParameterJson = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);

            // LitJson throws on text that is not valid JSON, which also ends the load without a
            // broadcast. For example, "[1.5,2,3]" yields three floats, one per element, each
            // converted by CGlobleConfig.ChangeType. A JSON object or scalar fails the IsArray
            // check and leaves the list empty.
            JsonData parameterJd = JsonMapper.ToObject(strParameterJson);
            List<float> parameterList = new List<float>();
            if (parameterJd.IsArray)
            {
                for (int i = 0; i < parameterJd.Count; ++i)
                {
                    float tmp = CGlobleConfig.ChangeType<float>(parameterJd[i]);
                    parameterList.Add(tmp);
                }
            }
            templete.ParameterList_ = parameterList;

            templete.SkillAttackPrefab_ = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.SkillHitPrefab_ = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.SkillContiPrefab_ = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);

            templete.Desc_ = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            // Add throws ArgumentException on a repeated ID, so IDs must be unique within the
            // file.
            EnemySkillTable_.Add(templete.ID_, templete);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;


        EnemySkillTable_.Clear();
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
            CEnemySkillData templete = new CEnemySkillData();
            templete.ID_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.Name_ = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.TriggerNumber_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            string strParameterJson = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);

            JsonData parameterJd = JsonMapper.ToObject(strParameterJson);
            List<float> parameterList = new List<float>();
            if (parameterJd.IsArray)
            {
                for (int i = 0; i < parameterJd.Count; ++i)
                {
                    float tmp = CGlobleConfig.ChangeType<float>(parameterJd[i]);
                    parameterList.Add(tmp);
                }
            }
            templete.ParameterList_ = parameterList;

            templete.SkillAttackPrefab_ = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.SkillHitPrefab_ = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.SkillContiPrefab_ = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);

            templete.Desc_ = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            EnemySkillTable_.Add(templete.ID_, templete);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Returns null and logs a warning when the ID is missing, including before a successful load.
    /// </summary>
    public CEnemySkillData GetEnemySkillByItemID(int itemId)
    {
        if (null == EnemySkillTable_)
        {
            return null;
        }

        if (EnemySkillTable_.ContainsKey(itemId))
            return EnemySkillTable_[itemId];

        Logger.w("the EnemySkill " + itemId + " is error!");
        return null;

    }
}
