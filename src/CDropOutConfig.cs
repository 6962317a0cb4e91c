/*
 * Holds the drop-out table. It downloads a tab-separated text asset named by strAssetPath_ and
 * parses each data row into a CDropOutData. Each row is kept in an ID-keyed dictionary and also in
 * at most one of four type lists. LoadResource starts the download and gives a LoadConfig overload
 * to CDownLoadResources as the callback. That callback fills the collections and then broadcasts
 * EN_CONFIG_COMPLETE with this instance, so GetDropOutByItemID and the public lists have data only
 * after that event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using Calratec;

public class CDropOutConfig : ISingleton<CDropOutConfig>
{
    /// <summary>
    /// Every parsed row lands here, keyed by its first column, whatever its Type. A later row with
    /// a repeated ID replaces the earlier one, because the loader assigns through the indexer
    /// rather than Add.
    /// </summary>
    private Dictionary<int, CDropOutData> DropOutTable_;
    /// <summary>
    /// Rows whose Type casts to EN_DROPOUT_BOSS. The three sibling lists below take the other
    /// recognised types, so a row sits in at most one list.
    /// </summary>
    public List<CDropOutData> BossList_;
    public List<CDropOutData> RandomBossList_;
    public List<CDropOutData> NatureList_;
    public List<CDropOutData> EnemyList_;
    /// <summary>
    /// Asset name passed to the downloader and quoted in the load-failure log.
    /// </summary>
    public string strAssetPath_ = "DropOut_config";
    public CDropOutConfig()
    {
        DropOutTable_ = new Dictionary<int, CDropOutData>();
        BossList_ = new List<CDropOutData>();
        RandomBossList_ = new List<CDropOutData>();
        NatureList_ = new List<CDropOutData>();
        EnemyList_ = new List<CDropOutData>();
    }

    /// <summary>
    /// Only starts the download; the collections are filled later inside the callback. Callers
    /// should wait for EN_CONFIG_COMPLETE rather than read right after this returns. The method
    /// group binds to whichever LoadConfig overload matches the callback type AssetBundleDownload
    /// takes.
    /// </summary>
    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, LoadConfig);
    }


    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // A null payload or any result other than success logs the asset name and returns. The
        // existing data is kept and no completion event is broadcast for this config.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            Logger.e("没有找到文件" + strAssetPath_);
            return;
        }

        DropOutTable_.Clear();
        
        MemoryStream ms = new MemoryStream(asset);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        string line;

        //抛弃第一行数据
        sr.ReadLine();

        // A file holding only the header row leaves the table empty but still reaches the
        // completion broadcast.
        while (!sr.EndOfStream)
        {
            line = sr.ReadLine();
            if (line == null || line == string.Empty || line.Length == 0)
            {
                continue;
            }
            int n = 0;
            // Columns in order are ID, Type, Name, Kind, Number, Probability. A row with fewer
            // than six tab-separated fields throws IndexOutOfRangeException. A non-numeric value
            // in a numeric field throws from int.Parse. Either one ends the whole load before the
            // broadcast.
            string[] strs = line.Split(new char[]{'\t'});
            CDropOutData templete = new CDropOutData();
            templete.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            // The row is registered under its ID before the remaining columns are parsed. Because
            // this goes through the indexer, a later row with the same ID wins.
            DropOutTable_[templete.ID] = templete;
            templete.Type = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.Name = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.Kind = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.Number = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.Probability = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));

            var type = templete.Type;
            //分类加入
            if (null != templete && 0 != type)
            {
                // Type 0 is filtered out by the guard above, and values matching none of the four
                // cases fall to default. Both kinds of row stay reachable by ID only.
                switch ((EDropOutType)type)
                {
                    case EDropOutType.EN_DROPOUT_BOSS:
                        BossList_.Add(templete);
                        break;
                    case EDropOutType.EN_DROPOUT_RANDOMBOSS:
                        RandomBossList_.Add(templete);
                        break;
                    case EDropOutType.EN_DROPOUT_NATURE:
                        NatureList_.Add(templete);
                        break;
                    case EDropOutType.EN_DROPOUT_ENEMY:
                        EnemyList_.Add(templete);
                        break;
                    default:
                        break;
                }
            }
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            Logger.e("没有找到文件" + strAssetPath_);
            return;
        }

        // The lists are appended to during parsing, so clearing them here, alongside the
        // dictionary, keeps a repeated load from duplicating list entries.
        DropOutTable_.Clear();
        BossList_.Clear();
        RandomBossList_.Clear();
        NatureList_.Clear();
        EnemyList_.Clear();

        // The bundle's mainAsset is cast to TextAsset; a bundle whose main asset is of another
        // type throws InvalidCastException here.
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
            CDropOutData templete = new CDropOutData();
            templete.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            DropOutTable_[templete.ID] = templete;
            templete.Type = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.Name = CUtilityFunction.StringIsNullOrEmpty(strs[n++]);
            templete.Kind = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.Number = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));
            templete.Probability = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[n++]));

            var type = templete.Type;
            //分类加入
            if (null != templete && 0 != type)
            {
                switch ((EDropOutType)type)
                {
                    case EDropOutType.EN_DROPOUT_BOSS:
                        BossList_.Add(templete);
                        break;
                    case EDropOutType.EN_DROPOUT_RANDOMBOSS:
                        RandomBossList_.Add(templete);
                        break;
                    case EDropOutType.EN_DROPOUT_NATURE:
                        NatureList_.Add(templete);
                        break;
                    case EDropOutType.EN_DROPOUT_ENEMY:
                        EnemyList_.Add(templete);
                        break;
                    default:
                        break;
                }
            }
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Returns the row for the ID. When the ID is absent, including before any load has succeeded,
    /// it logs an error and returns null.
    /// </summary>
    public CDropOutData GetDropOutByItemID(int itemId)
    {
        if (null == DropOutTable_)
        {
            return null;
        }
        if (DropOutTable_.ContainsKey(itemId))
            return DropOutTable_[itemId];

        Logger.e("the DropOut " + itemId + " is error!");
        return null;

    }
}
