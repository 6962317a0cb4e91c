/*
 * Holds the achievement screen's state in three parts. Five category lists are taken from the
 * static achievement config when the singleton is built. A per-ID progress table is loaded from
 * saved game data by InitData. Counters are raised by the screen's grid items as they show
 * completed or claimed achievements. InitData must run before GetNumberByKind or any use of
 * AchievementList_, because the table is null until it is assigned.
 */
using System.Collections.Generic;
using Calratec;
public class CSystemAchievementDataManager : ISingleton<CSystemAchievementDataManager>
{
    public List<CAchievementModelData> SummonerList;
    public List<CAchievementModelData> GameList;
    public List<CAchievementModelData> LevelList;
    public List<CAchievementModelData> TreasureList;
    public List<CAchievementModelData> SpecialList;

    public int SummonerCount;
    public int GameCount;
    public int LevelCount;
    public int TreasureCount;
    public int SpecialCount;

    /// <summary>
    /// Five slots in category order: summoner, game, level, treasure, special. A grid item adds one
    /// to its category's slot whenever it shows a completed but unclaimed achievement.
    /// </summary>
    public List<int> FinishAchievementCount;

    /// <summary>
    /// Keyed by achievement ID. Grid items read Number and write IsComplete and IsGetDiamond here,
    /// and their indexer lookups throw if an ID has no entry.
    /// </summary>
    public Dictionary<int, CAchievementCompleteData> AchievementList_;

    public CSystemAchievementDataManager()
    {
        FinishAchievementCount = new List<int>(5) { 0, 0, 0, 0, 0 };
        //加载静态数据
        SummonerList = ISingleton<CAchievementConfig>.Instance().SummonerList_;
        GameList = ISingleton<CAchievementConfig>.Instance().GameList_;
        LevelList = ISingleton<CAchievementConfig>.Instance().LevelList_;
        TreasureList = ISingleton<CAchievementConfig>.Instance().TreasureList_;
        SpecialList = ISingleton<CAchievementConfig>.Instance().SpecialList_;
    }

    /// <summary>
    /// 初始成就数据
    /// </summary>
    public void InitData()
    {
        //加载动态数据
        AchievementList_ = CGameData.Instance().GetAchievementData();
    }

    /// <summary>
    /// 获取对应条件的数值
    /// </summary>
    /// <param name="kind"></param>
    /// <returns></returns>
    public int GetNumberByKind(int kind)
    {
        // An ID with no saved entry counts as zero progress.
        if (AchievementList_.ContainsKey(kind))
        {
            return AchievementList_[kind].Number;
        }
        return 0;
    }

    /// <summary>
    /// 获取召唤师能力（解锁对应召唤师个数）
    /// </summary>
    /// <returns></returns>
    public int GetSummonerAllNumber()
    {
        // Returns the number of achievements in the category's config list, or 0 when the config
        // supplied no list. The other four methods below work the same way.
        if (SummonerList != null)
            return SummonerList.Count;
        return 0;
    }

    /// <summary>
    /// 获取游戏能力（游戏获得钻石总数）
    /// </summary>
    /// <returns></returns>
    public int GetGameAllNumber()
    {
        if (GameList != null)
            return GameList.Count;
        return 0;
    }

    /// <summary>
    /// 获取成长能力（任意塔等级总和）
    /// </summary>
    /// <returns></returns>
    public int GetLevelAllNumber()
    {
        if (LevelList != null)
            return LevelList.Count;
        return 0;
    }

    /// <summary>
    /// 获取珍宝能力（拥有的珍宝数量）
    /// </summary>
    /// <returns></returns>
    public int GetTreasureAllNumber()
    {
        if (TreasureList != null)
            return TreasureList.Count;
        return 0;
    }

    /// <summary>
    /// 获取特殊能力（完成特殊成就数量）
    /// </summary>
    /// <returns></returns>
    public int GetSpecialAllNumber()
    {
        if (SpecialList != null)
            return SpecialList.Count;
        return 0;
    }

    /// <summary>
    /// 获取一共完成成就数量
    /// </summary>
    /// <returns></returns>
    public int GetAllNumber()
    {
        return ISingleton<CAchievementConfig>.Instance().GetAchievementCount();
    }

    /// <summary>
    /// 获取一共达到成就要求数量
    /// </summary>
    /// <returns></returns>
    public int GetAllCount()
    {
        // Sums the five claimed counters, which grid items raise each time they show an
        // achievement whose reward was already taken.
        return SummonerCount + GameCount + LevelCount + TreasureCount + SpecialCount;
    }
}
