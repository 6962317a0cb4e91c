/*
 * Loads a tab-separated tower table into an in-memory dictionary keyed by the integer in each
 * row's first column, then answers lookups from it. LoadResource asks the download singleton for
 * the asset named by strAssetPath_ and passes a LoadConfig callback. Either LoadConfig overload
 * clears the table, skips the header row and blank rows, and turns every other row into a
 * CTowerTemplete. It then broadcasts EN_CONFIG_COMPLETE with this object as the argument. While a
 * row is parsed, it also pulls its skill list and attack data from two other config singletons by
 * the same id. The getters only read the dictionary and never change it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using System.Globalization;
using Calratec;

public class CTowerTempleteConfig : ISingleton<CTowerTempleteConfig>
{
    /// <summary>
    /// Maps each row's id to its built template. Only the LoadConfig overloads fill it, and they
    /// clear it first, so a second successful load replaces the old data rather than merging with
    /// it.
    /// </summary>
    private Dictionary<int, Calratec.CTowerTemplete> TowerTempleteTable_;
    /// <summary>
    /// The name handed to the downloader. It is read when LoadResource runs, so changing it later
    /// does not affect a download already requested.
    /// </summary>
    public string strAssetPath_ = "Tower_config";

    /// <summary>
    /// The dictionary is created here so the getters work before any load: GetTowerTempleteByItemID
    /// logs and returns null, and the list getters return empty lists.
    /// </summary>
    public CTowerTempleteConfig()
    {
        TowerTempleteTable_ = new Dictionary<int, Calratec.CTowerTemplete>();
    }

    /// <summary>
    /// Requests the download and returns. The table stays as it was until the downloader calls
    /// LoadConfig back, and which overload gets bound depends on the delegate type
    /// AssetBundleDownload takes.
    /// </summary>
    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, LoadConfig);
    }

    /// <summary>
    /// Parses the raw bytes as UTF-8 text, one row per line, with 46 tab-separated columns read
    /// strictly by position. On a null buffer or any result other than EN_DOWNLOAD_SUCESS it
    /// returns before clearing, so the previous table survives and no completion broadcast is sent.
    /// A row with fewer than 46 columns throws IndexOutOfRangeException, and a non-numeric number
    /// column throws FormatException. Either way, parsing stops with the earlier rows already in
    /// the table and no broadcast. Columns past the 46th are ignored.
    /// </summary>
    void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            return;
        }

        // Clearing happens only after the result check passes, so a failed download keeps the old
        // data.
        TowerTempleteTable_.Clear();
        MemoryStream ms = new MemoryStream(asset);
        StreamReader reader = new StreamReader(ms, System.Text.Encoding.UTF8);
        // The first line is a header and is discarded. With an empty buffer this returns null, the
        // loop never runs, and the now-empty table is still broadcast as complete.
        reader.ReadLine();
        while (!reader.EndOfStream)
        {
            string str = reader.ReadLine();

            // Blank lines are skipped rather than split into a single empty column, which would
            // fail the int.Parse of the id.
            if (str == null || str == string.Empty || str.Length == 0)
            {
                continue;
            }

            // nIndex walks the columns left to right, and each assignment below takes the next
            // one. Inserting, removing or reordering a column therefore means changing every later
            // assignment here and the same sequence in the AssetBundle overload.
            int nIndex = 0;
            string[] dataString = str.Split('\t');

            // Fields are collected in an STowerTemplete first and wrapped in a CTowerTemplete only
            // after all 46 columns and both lookups are done.
            Calratec.STowerTemplete pTemplete = new STowerTemplete();
            pTemplete.id = int.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]));
            pTemplete.strdesc = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.strname = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.getneednumber = int.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]));
            // The fifth column is cast straight to EAttackAttribute. C# enum casts accept any
            // integer, so an undefined value is stored without error.
            pTemplete.attribute = ((EAttackAttribute)(int.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]))));
            // Floats use the invariant culture, so a value written as 1.5 parses the same on
            // devices whose locale uses a comma as the decimal mark. The int.Parse calls pass no
            // culture and use the current one.
            pTemplete.atkpower_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.atkpower_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.atkpower_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.atkrange_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.atkrange_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.atkrange_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.attackinterval_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.attackinterval_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.attackinterval_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.attackhz_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.attackhz_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.attackhz_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.creatprice_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.creatprice_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.creatprice_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.atkdelaytime = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.prefabname = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.skinname_1 = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.skinname_2 = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.skinname_3 = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.strgetdesc = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.isspecial = int.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]));
            pTemplete.cooltime = int.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]));
            pTemplete.attacktype = int.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]));
            pTemplete.selectvoice = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.skillvoice = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.skilleffect = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.attackeffect = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.initialstar = int.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]));
            pTemplete.taskkillstrange = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.modelzoom_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.modelzoom_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.modelzoom_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.attackstarhurt = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.skillstarhurt = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);

            pTemplete.attackdesc_1 = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.attacknumber = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.attackdesc_2 = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);

            pTemplete.skilldesc_1 = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.skillnumber = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.skilldesc_2 = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);

            // Both lookups run once per row, at parse time, against whatever CSkillTempleteConfig
            // and CTowerAttackConfig return for this id at that moment.
            pTemplete.skilllist = ISingleton<CSkillTempleteConfig>.Instance().GetSkillTempleteByTowerId(pTemplete.id);
            pTemplete.towerattackdata = ISingleton<CTowerAttackConfig>.Instance().GetTowerAttackByItemID(pTemplete.id);

            Calratec.CTowerTemplete pBase = new Calratec.CTowerTemplete(pTemplete);
            // Dictionary.Add throws ArgumentException when an id is already present, so a repeated
            // id stops parsing at that row with no broadcast. Ids must be unique across the table.
            TowerTempleteTable_.Add(pTemplete.id, pBase);
        }

        // Sent only after every row has parsed, with this instance as the argument.
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Does the same parsing as the byte[] overload, but the text comes from the bundle's mainAsset
    /// cast to TextAsset. A main asset of another type throws InvalidCastException at the cast. The
    /// column order here must stay identical to the other overload.
    /// </summary>
    void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            return;
        }

        // As in the byte[] overload, clearing waits until the null and result checks pass.
        TowerTempleteTable_.Clear();
        TextAsset txt_asset = ((TextAsset)(asset.mainAsset));

        MemoryStream ms = new MemoryStream(txt_asset.bytes);
        StreamReader reader = new StreamReader(ms, System.Text.Encoding.UTF8);
        // The header row is discarded here too; an empty text asset leaves an empty table that is
        // still broadcast.
        reader.ReadLine();
        while (!reader.EndOfStream)
        {
            string str = reader.ReadLine();

            if (str == null || str == string.Empty || str.Length == 0)
            {
                continue;
            }

            int nIndex = 0;
            string[] dataString = str.Split('\t');

            Calratec.STowerTemplete pTemplete = new STowerTemplete();
            pTemplete.id = int.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]));
            pTemplete.strdesc = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.strname = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.getneednumber = int.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]));
            pTemplete.attribute = ((EAttackAttribute)(int.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]))));
            pTemplete.atkpower_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.atkpower_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.atkpower_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.atkrange_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.atkrange_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.atkrange_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.attackinterval_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.attackinterval_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.attackinterval_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.attackhz_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.attackhz_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.attackhz_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.creatprice_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.creatprice_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.creatprice_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.atkdelaytime = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.prefabname = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.skinname_1 = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.skinname_2 = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.skinname_3 = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.strgetdesc = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.isspecial = int.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]));
            pTemplete.cooltime = int.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]));
            pTemplete.attacktype = int.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]));
            pTemplete.selectvoice = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.skillvoice = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.skilleffect = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.attackeffect = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.initialstar = int.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]));
            pTemplete.taskkillstrange = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.modelzoom_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.modelzoom_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.modelzoom_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.attackstarhurt = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.skillstarhurt = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);

            pTemplete.attackdesc_1 = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.attacknumber = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.attackdesc_2 = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);

            pTemplete.skilldesc_1 = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);
            pTemplete.skillnumber = float.Parse(CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]), CultureInfo.InvariantCulture);
            pTemplete.skilldesc_2 = CUtilityFunction.StringIsNullOrEmpty(dataString[nIndex++]);

            pTemplete.skilllist = ISingleton<CSkillTempleteConfig>.Instance().GetSkillTempleteByTowerId(pTemplete.id);
            pTemplete.towerattackdata = ISingleton<CTowerAttackConfig>.Instance().GetTowerAttackByItemID(pTemplete.id);

            Calratec.CTowerTemplete pBase = new Calratec.CTowerTemplete(pTemplete);
            TowerTempleteTable_.Add(pTemplete.id, pBase);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    /// <summary>
    /// Returns the template stored for itemId. When the id is absent, including when no load has
    /// completed, it logs a warning through Logger.w and returns null, so callers must check the
    /// result.
    /// </summary>
    public CTowerTemplete GetTowerTempleteByItemID(int itemId)
    {
        if (TowerTempleteTable_ == null)
            return null;

        if (TowerTempleteTable_.ContainsKey(itemId))
        {
            return TowerTempleteTable_[itemId];
        }
        Logger.w("The Tower " + itemId + " Is Error!");
        return null;
    }

    /// <summary>
    /// Copies the dictionary's values into a new list on each call. Adding to or removing from that
    /// list leaves the table alone, but the CTowerTemplete objects are shared with it. Order
    /// follows Dictionary enumeration, which the type does not promise matches row order.
    /// </summary>
    public List<CTowerTemplete> GetTowerTemplete()
    {
        List<Calratec.CTowerTemplete> towerlist = new List<CTowerTemplete>();
        foreach (var e in TowerTempleteTable_)
        {
            towerlist.Add(e.Value);
        }

        return towerlist;
    }
    /// <summary>
    /// Works like GetTowerTemplete but collects the ids, in dictionary enumeration order, into a
    /// fresh list on each call.
    /// </summary>
    public List<int> GetTowerTempleteId()
    {
        List<int> towerlist = new List<int>();
        foreach (var e in TowerTempleteTable_)
        {
            towerlist.Add(e.Key);
        }

        return towerlist;
    }

}
