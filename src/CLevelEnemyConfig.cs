/*
 * Loads per-level enemy spawn rows from a downloaded tab-separated asset into a dictionary keyed
 * by row ID, attaching each row's enemy template from the CEnemyTempleteConfig singleton while
 * parsing. After a successful load it broadcasts EN_CONFIG_COMPLETE. GetEnemyByItemID returns one
 * row. GetLevelEnemyBySceneID groups rows into waves by decoding scene and wave numbers from the
 * row ID. Because the template lookup runs at parse time, only templates that table already holds
 * get attached.
 */
using Calratec;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LitJson;
using UnityEngine;

public class CLevelEnemyConfig : ISingleton<CLevelEnemyConfig>
{
    public string strAssetPath_ = "LevelEnemy_config";
    Dictionary<int, CEnemyData> LevelEnemyTable_ = new Dictionary<int, CEnemyData>();

    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, LoadConfig, false);
    }

    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // Failure leaves the previous rows in place and sends no completion event.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        LevelEnemyTable_.Clear();
        MemoryStream stream = new MemoryStream(asset);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);
        reader.ReadLine();   //清除掉第一行数据
        while (!reader.EndOfStream)
        {
            string reader_line = reader.ReadLine();
            if (reader_line == null || reader_line == string.Empty || reader_line.Length == 0)         // 为空就跳过这一行不处理。
                continue;

            int iValue = 0;
            // Cells in order: ID, template ID, road ID, appear time, amount, interval time, silver
            // coin, HP, energy flag; nine are required.
            string[] proper_value = reader_line.Split('\t');

            CEnemyData enemyData = new CEnemyData();
            enemyData.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            enemyData.enemyTempleteId_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            // Read at parse time, so the template table must already hold this ID for templete_ to
            // be filled. A null result leaves templete_ at its default.
            CEnemyTemplete templete = ISingleton<CEnemyTempleteConfig>.Instance().GetEnemyTempleteByItemID(enemyData.enemyTempleteId_);
            if (templete != null)
                enemyData.templete_ = templete;
            enemyData.EnemyRoadId_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            // float.Parse here passes no culture, so it follows the current culture's decimal
            // separator.
            enemyData.AppearTime_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            enemyData.Amount_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            enemyData.IntervalTime_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            enemyData.SilverCoin_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            enemyData.Hp_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            // Only the exact value 1 sets the flag; 0, 2 or -1 all give false.
            enemyData.IsGetEnergy_ = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++])) == 1);
            // Duplicate IDs make Add throw and stop the load before the broadcast.
            LevelEnemyTable_.Add(enemyData.ID, enemyData);
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        LevelEnemyTable_.Clear();
        // The main asset must be a TextAsset, or reading bytes throws NullReferenceException.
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
            string[] proper_value = reader_line.Split('\t');

            CEnemyData enemyData = new CEnemyData();
            enemyData.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            enemyData.enemyTempleteId_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            // Template attachment works as in the byte-array overload, with the same load-order
            // dependency.
            CEnemyTemplete templete = ISingleton<CEnemyTempleteConfig>.Instance().GetEnemyTempleteByItemID(enemyData.enemyTempleteId_);
            if (templete != null)
                enemyData.templete_ = templete;
            enemyData.EnemyRoadId_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            enemyData.AppearTime_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            enemyData.Amount_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            enemyData.IntervalTime_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            enemyData.SilverCoin_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            enemyData.Hp_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++]));
            enemyData.IsGetEnergy_ = (int.Parse(CUtilityFunction.StringIsNullOrEmpty(proper_value[iValue++])) == 1);
            LevelEnemyTable_.Add(enemyData.ID, enemyData);
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    /// <summary>
    /// Returns the spawn row for itemId, or logs a warning and returns null when it is absent.
    /// </summary>
    public CEnemyData GetEnemyByItemID(int itemId)
    {
        if (LevelEnemyTable_ == null)
            return null;

        if (LevelEnemyTable_.ContainsKey(itemId))
            return LevelEnemyTable_[itemId];
        else
        {
            Logger.w("The Enemy " + itemId + " Is Error!");
            return null;
        }
    }

    /// <summary>
    /// Builds one wave entry per wave up to maxwave, each holding the rows whose ID decodes to this
    /// scene and that wave: scene = ID / 1000, wave = (ID % 1000) / 10, and the last digit is
    /// ignored. For sceneid 12, key 12034 gives 12034 / 1000 = 12 and 34 / 10 = 3, so it lands in
    /// the third wave (j = 2). Waves with no rows still get an empty list; a maxwave of 0 or less
    /// returns an empty list.
    /// </summary>
    public List<ClevelEnemyData> GetLevelEnemyBySceneID(int sceneid, int maxwave)
    {
        List<ClevelEnemyData> data = new List<ClevelEnemyData>();

        int id = sceneid;
        for(int j = 0; j < maxwave; j++)
        {
            ClevelEnemyData leveldata = new ClevelEnemyData();
            leveldata.EnemyList = new List<CEnemyData>();
            // The whole table is scanned once per wave, so cost grows with maxwave times row
            // count.
            foreach (KeyValuePair<int, CEnemyData> enemy in LevelEnemyTable_)
            {
                // IDs of 10 or below are skipped before decoding.
                if (enemy.Key <= 10)
                    continue;
                if (enemy.Key / 1000 != id)
                    continue;
                if ((enemy.Key % 1000) / 10 != (j + 1))
                    continue;
                leveldata.EnemyList.Add(enemy.Value);
            }
            data.Add(leveldata);
        }
        return data;
    }
}
