/*
 * Holds the single player save record: bought and free diamonds, lives with a regeneration
 * countdown, totals, tower ownership and chips. SetInstance installs a loaded record and pulls in
 * its companion records (scene progress, achievements, day tasks, crystal data, game logs, shop
 * log, order IDs, newbie guide) from the CGameDataConfig singleton, and SaveTime writes them all
 * back. Game logs live in numbered files: the writer starts a new file once one reaches 100
 * entries, and the reader deletes emptied files and advances until it reaches the writer. Lives
 * regenerate through UpdateTime while playing and through IsHaveFreeLottery for time spent away.
 * The Get*CanDevelop methods count pending items for menu badges.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Calratec
{
    /// <summary>
    /// The whole object is passed to CGameDataConfig.WritePlayerData, while each companion record
    /// is written by its own call. Most members reach Achievement_, DayTask_, CrystalData_ or the
    /// log records, which are null until SetInstance has run.
    /// </summary>
    public class CGameData
    {
        /// <summary>
        /// Assigned only by SetInstance and cleared by Destroy; the constructor never sets it, so
        /// Instance() returns null before loading.
        /// </summary>
        private static CGameData Instance_;

        //玩家基础数据
        private ObscuredInt BuyDiamond_;                                 //玩家充值获得的钻石
        /// <summary>
        /// CoustDiamond spends these before bought diamonds.
        /// </summary>
        private ObscuredInt FreeDiamond_;                                //玩家免费的钻石
        /// <summary>
        /// Regeneration stops at 5, yet a new record starts at 15, above that cap. UserLife and
        /// AddLife only bring it back toward 5 under the rules described there.
        /// </summary>
        private ObscuredInt LifeNum_;                                    //玩家生命数
        /// <summary>
        /// Raised only by AddMaxEnergyNum, which clamps it at 5.
        /// </summary>
        public int MaxEnergyNum;                                         //玩家拥有的最大体力数
        /// <summary>
        /// Seconds left until the next life. Zero means no countdown is running; 600 is a full
        /// interval.
        /// </summary>
        private ObscuredFloat LifeRecoverTime_;                          //幸存者回复时间
        /// <summary>
        /// While true, UserLife refills lives to 5 instead of subtracting.
        /// </summary>
        private ObscuredBool bIsGetLimitedTime_;
        public bool IsDownLoadLater;
        public bool IsDownLoadTower;

        //每日任务最近更新做时间
        public String DataTime;

        //最近一次做每日任务的时间
        public String DayTaskTime;

        //玩家统计数据
        private ObscuredInt TotalDiamond_;                               //总共材料
        private ObscuredInt TotalBoss_;                                  //击杀总共精英怪
        private ObscuredInt TotalBattlaGold_;                            //总共战斗金币
        private ObscuredInt TotalEnemyNumber_;                           //击杀总共怪物数量
        private ObscuredInt TotalNatureNumber_;                          //回收幸存者总数
        /// <summary>
        /// Kept free of duplicates by AddLookEnemy; lookups are linear Contains scans.
        /// </summary>
        public List<int>  AllGetLookEnemy_;                            // 已经查看过的怪物

        //玩家Tower数据
        public List<CTowerData> TowerList_;

        /*下载给玩家的数据信息*/
        public int DownLoadGift;                            //玩家下载游戏的奖励标示符


        /// <summary>
        /// Cache of template IDs for owned towers. It is rebuilt from the IsHave_ flags in
        /// SetSceneProgress and SetHaveTowerList and appended by AddTower. ResetTowerData changes
        /// only TowerList_, so this list keeps its old IDs until it is rebuilt.
        /// </summary>
        private List<int> IsHaveTowerList = new List<int>();

        /*玩家存储记录信息*/

        private int CurChoseSceneIndex_;    //玩家选择的场景
        private int CurChoseLevelIndex_;    //玩家选择的难度

        /// <summary>
        /// The only companion record built by the constructor; the others come from storage in
        /// SetInstance.
        /// </summary>
        public CPlayerData PlayerDeviceData_;
        CTangSengData CrystalData_;

        CPlayerSceneProgress SceneProgress_;                     //玩家关卡进度数据
        /// <summary>
        /// The read and write managers are the same object whenever the read and write indices are
        /// equal. Entries written then are the ones the reader sees.
        /// </summary>
        CGameLogManager ReadGameLogMgr_;        //玩家数阅读据日志
        CGameLogManager WriteGameLogMgr_;       //玩家数编辑据日志
        /// <summary>
        /// Holds CurReadLogIndex and CurWriteLogIndex. The read index only advances while it is
        /// below the write index, so it never passes it.
        /// </summary>
        CPlayerGameLog GameLogList_;                    //玩家日志列表
        CPlayerGameShopLog PlayerGameShopLog_;
        /// <summary>
        /// Points at the CAchievementDataManager singleton itself, so changes through either
        /// reference affect the same list.
        /// </summary>
        CAchievementDataManager Achievement_;

        CNewbieGuideProgress NewbieGuideProgress_;        // 玩家新手引导进度

        /// <summary>
        /// Like Achievement_, this is the CDayTaskDataManager singleton.
        /// </summary>
        CDayTaskDataManager DayTask_;



        /// <summary>
        /// Sets defaults for a new player and builds one CTowerData per tower template, so the
        /// tower template config must already be loaded. Companion records are not loaded here;
        /// SetInstance does that.
        /// </summary>
        public CGameData()
        {
            FreeDiamond_ = 100;
            BuyDiamond_ = 0;
            LifeNum_ = 15;
            MaxEnergyNum = 3;
            LifeRecoverTime_ = 0;
            IsDownLoadLater = false;
            IsDownLoadTower = false;
            // Both stamps are written in the sortable "s" form, which DateTime.Parse reads under
            // any culture, so a stamp still parses after the device language changes.
            DataTime  = System.DateTime.Now.ToString("s");
            DayTaskTime = System.DateTime.Now.ToString("s");

            //玩家Tower初始化
            TowerList_ = new List<CTowerData>();
            IsHaveTowerList = new List<int>();
            List<CTowerTemplete> towerList = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTemplete();
            for(int i=0;i<towerList.Count;i++)
            {
                // Templates with ID 0 get no tower entry.
                if(towerList[i].ID_ == 0)
                    continue;

                CTowerData towerData = new CTowerData();
                towerData.TowerStar = towerList[i].InitialStar_;
                towerData.templeteID = towerList[i].ID_;
                towerData.ChipNumber_ = 0;
                towerData.NeedChipNum_ = towerList[i].GetNeedNumber_;
                // Starting ownership follows list position, not ID: only the template at index 1
                // of the config list begins owned.
                towerData.IsHave_ = i==1?true:false;
                TowerList_.Add(towerData);
            }

            AllGetLookEnemy_ = new List<int>();

            PlayerDeviceData_ = new CPlayerData();
        }

        /// <summary>
        /// Returns null until SetInstance has been called, and again after Destroy.
        /// </summary>
        public static CGameData Instance()
        {
            return Instance_;
        }

        /// <summary>
        /// Order matters here. Instance_ is assigned first because SetDayTaskData may save it.
        /// SetGameLogList must run before the log managers because they need its indices.
        /// SetSceneProgress rebuilds the owned-tower cache from the TowerList_ that was loaded.
        /// </summary>
        public static void SetInstance(CGameData data)
        {
            Instance_ = data;
            Instance_.SetSceneProgress();
            Instance_.SetAchievementData();
            Instance_.SetDayTaskData();
            Instance_.SetReadCrystalData();
            Instance_.SetDayCheckData();
            Instance_.SetGameLogList();
            Instance_.SetPlayerGameShopLog();
            Instance_.SetLastOrderID();
            // When the indices are equal, reading and writing share one file, so the write manager
            // becomes an alias of the read manager instead of a second copy loaded from the same
            // file.
            if (Instance_.GameLogList_.CurReadLogIndex == Instance_.GameLogList_.CurWriteLogIndex)
            {
                Instance_.SetReadGameLogMgr();
                Instance_.WriteGameLogMgr_ = Instance_.ReadGameLogMgr_; 
            }
            else
            {
                Instance_.SetReadGameLogMgr();
                Instance_.SetWriteGameLogMgr();
            }
            
            Instance_.SetNewbieGuideProgress();

        }

        /// <summary>
        /// Clears the static and drops this object's references to the companion records, then
        /// forces a GC.Collect. The singleton managers that Achievement_ and DayTask_ point to
        /// still hold their own lists.
        /// </summary>
        public void Destroy()
        {
            Instance_ = null;
            SceneProgress_ = null;
            Achievement_ = null;
            PlayerDeviceData_ = null;
            CrystalData_ = null;
            GameLogList_ = null;
            ReadGameLogMgr_ = null;
            WriteGameLogMgr_ = null;
            NewbieGuideProgress_ = null;
            System.GC.Collect();
        }

        //玩家钻石操作函数
        public int BuyDiamond
        {
            get
            {
                // ObscuredInt converts implicitly, so every property here stores and returns plain
                // values while the backing field stays obscured in memory.
                return BuyDiamond_;
            }
            set
            {
                BuyDiamond_ = value;
            }
        }

        public int FreeDiamond
        {
            get 
            { 
                return FreeDiamond_; 
            }
            set
            {
                FreeDiamond_ = value;
            }
        }

        //玩家幸存者操作函数
        public int LifeNum
        {
            get 
            { 
                return LifeNum_; 
            }
            set
            {
                LifeNum_ = value;
            }
        }

        public float LifeRecoverTime
        {
            get 
            { 
                return LifeRecoverTime_; 
            }

            set
            {
                LifeRecoverTime_ = value;
            }
        }

        public bool IsGetLimitedTime
        {
            get
            {
                return bIsGetLimitedTime_;
            }
            set
            {
                bIsGetLimitedTime_ = value;
            }
        }

        //玩家统计数据操作函数

        public int TotalDiamond
        {
            get { return TotalDiamond_; }
            set
            {
                TotalDiamond_ = value;
            }
        }

        public int TotalBoss
        {
            get { return TotalBoss_; }
            set
            {
                TotalBoss_ = value;
            }
        }

        public int TotalBattleGold
        {
            get { return TotalBattlaGold_; }
            set
            {
                TotalBattlaGold_ = value;
            }
        }

        public int TotalEnemyNumber
        {
            get { return TotalEnemyNumber_; }
            set
            {
                TotalEnemyNumber_ = value;
            }
        }

        public int TotalNatureNumber
        {
            get { return TotalNatureNumber_; }
            set
            {
                TotalNatureNumber_ = value;
            }
        }

        #region 玩家播放器保存数据
        public CPlayerData GetPlayerDeviceData()
        {
            return PlayerDeviceData_;
        }
        #endregion
        #region 玩家天蚕数据修改函数
        //初始化玩家天蚕数据
        public void SetReadCrystalData()
        {
            // InitTemplete and InitSkill must follow the read; they prepare the loaded crystal
            // record before use.
            CrystalData_ = ISingleton<CGameDataConfig>.Instance().ReadCrystalData();
            CrystalData_.InitTemplete();
            CrystalData_.InitSkill();
        }

        public CTangSengData GetCrystalData()
        {
            return CrystalData_;
        }


        #endregion

        #region 玩家读取角色存储记录修改函数

        public CGameLogManager GetReadGameLogMgr()
        {
            return ReadGameLogMgr_;
        }

        public void SetReadGameLogMgr()
        {
            // Needs GameLogList_ to be loaded first, since the file is chosen by CurReadLogIndex.
            ReadGameLogMgr_ = ISingleton<CGameDataConfig>.Instance().ReadGameLog(GameLogList_.CurReadLogIndex);
        }

        #endregion

        #region 玩家编辑角色存储记录修改函数

        public CGameLogManager GetWriteGameLogMgr()
        {
            return WriteGameLogMgr_;
        }

        public void SetWriteGameLogMgr()
        {
            // Loads the file at CurWriteLogIndex; SaveWriteGameLogData calls this after moving to
            // a new file.
            WriteGameLogMgr_ = ISingleton<CGameDataConfig>.Instance().ReadGameLog(GameLogList_.CurWriteLogIndex);
        }

        #endregion

        #region 玩家游戏日志列表修改函数

        public CPlayerGameLog GetGameLogList()
        {
            return GameLogList_;
        }

        public void SetGameLogList()
        {
            GameLogList_ = ISingleton<CGameDataConfig>.Instance().ReadGameLogList();
        }

        #endregion

        #region 玩家游戏玩家商店日志修改函数

        public void SetPlayerGameShopLog()
        {
            PlayerGameShopLog_ = ISingleton<CGameDataConfig>.Instance().ReadGameShopLog();
        }

        public CPlayerGameShopLog GetPlayerGameShopLog()
        {
            return PlayerGameShopLog_;
        }

        #endregion

        #region 玩家成就系统数据修改函数

        public Dictionary<Int32, CAchievementCompleteData> GetAchievementData()
        {
            // Returns the live dictionary, so changes made through it are what SaveTime writes.
            return Achievement_.AchievementList_;
        }

        public void SetAchievementData()
        {
            // The stored dictionary replaces the singleton's list, then Achievement_ takes the
            // singleton as a whole.
            ISingleton<CAchievementDataManager>.Instance().AchievementList_ = ISingleton<CGameDataConfig>.Instance().ReadAchievementData();
            Achievement_ = ISingleton<CAchievementDataManager>.Instance();
        }

        #endregion

        #region 玩家新手引导数据修改函数

        public CNewbieGuideProgress GetNewbieGuideProgress()
        {
            return NewbieGuideProgress_;
        }

        public void SetNewbieGuideProgress()
        {
            NewbieGuideProgress_ = ISingleton<CGameDataConfig>.Instance().ReadNewbieGuideProgress();
        }

        public void SetLastOrderID()
        {
            // Replaces the order manager's queue with the order IDs saved earlier.
            ISingleton<CGameOrderManager>.Instance().QueueInfos = ISingleton<CGameDataConfig>.Instance().ReadLastOrderIds();
        }

        #endregion

        #region 玩家每日任务系统数据修改函数

        public Dictionary<Int32, CDayTaskCompleteData> GetDayTaskData()
        {
            return DayTask_.DayTaskList_;
        }

        /// <summary>
        /// Recomputes IsComplete for every task by comparing progress against the config target.
        /// For example, CurNum 3 against Data 5 gives false, and 5 against 5 gives true. Every task
        /// is also marked as claimed, so GetDayTaskCanDevelop returns 0 afterwards.
        /// </summary>
        public void ResetDayTask()
        {
            foreach (KeyValuePair<Int32, CDayTaskCompleteData> kv in DayTask_.DayTaskList_)
            {
                CDayTaskData taskdata = ISingleton<CDayTaskConfig>.Instance().GetDayTasklByItemID(kv.Key);
                if (kv.Value.CurNum >= taskdata.Data)
                {
                    kv.Value.IsComplete = true;
                }
                else
                {
                    kv.Value.IsComplete = false;
                }
                kv.Value.IsGetDiamond = true;
            }
        }

        /// <summary>
        /// Day tasks roll over at 05:00 local time. On the same date it returns true only if the
        /// last stamp was before 5 and now is 5 or later. On a later date it returns true once the
        /// hour is 5 or more, or earlier if a 05:00 rollover passed since the stamp. For example,
        /// a stamp of 23:00 with now at 04:00 the next day gives
        /// false, and at 06:00 gives true. A current date earlier than the stamp gives false.
        /// DateTime.Parse throws if DayTaskTime cannot be parsed.
        /// </summary>
        public Boolean IsChangeDayTaskData()
        {
            DateTime time = DateTime.Parse(DayTaskTime);
            DateTime curtime = DateTime.Now;

            if (time.Date == curtime.Date)
            {
                if (time.Hour < 5 && curtime.Hour >= 5)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (curtime.Date > time.Date)
            {
                if (curtime.Hour < 5)
                {

                    return time < curtime.Date.AddDays(-1).AddHours(5);
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// On rollover the new stamp is saved before the day file is deleted, so the next load does
        /// not roll over again. Reading after DeleteDayFile means ReadDayTaskData finds no stored
        /// day file. Both branches end with DayTask_ pointing at the CDayTaskDataManager singleton.
        /// </summary>
        public void SetDayTaskData()
        {
            if (IsChangeDayTaskData() == true)
            {
                DayTaskTime = System.DateTime.Now.ToString("s");
                ISingleton<CGameDataConfig>.Instance().WritePlayerData(Instance_);
                ISingleton<CGameDataConfig>.Instance().DeleteDayFile();
                ISingleton<CDayTaskDataManager>.Instance().DayTaskList_ = ISingleton<CGameDataConfig>.Instance().ReadDayTaskData();
                DayTask_ = ISingleton<CDayTaskDataManager>.Instance();
            }
            else
            {
                ISingleton<CDayTaskDataManager>.Instance().DayTaskList_ = ISingleton<CGameDataConfig>.Instance().ReadDayTaskData();
                DayTask_ = ISingleton<CDayTaskDataManager>.Instance();
            }
        }

        #endregion
 
        #region 玩家签到系统数据修改函数

        public void SetDayCheckData()
        {
        }

        #endregion

        #region 玩家关卡进度数据修改函数

        /// <summary>
        /// Besides loading progress, this rebuilds the owned-tower cache in a new list. Any list
        /// obtained earlier from GetHaveTowerList no longer follows it, unlike with
        /// SetHaveTowerList, which refills the same list.
        /// </summary>
        public void SetSceneProgress()
        {
            SceneProgress_ = ISingleton<CGameDataConfig>.Instance().ReadSceneProgressData();

            IsHaveTowerList = new List<int>();
            for (int i = 0; i < TowerList_.Count; i++)
            {
                if (TowerList_[i].IsHave_ == true)
                {
                    IsHaveTowerList.Add(TowerList_[i].templeteID);
                }
            }

        }

        public CPlayerSceneProgress GetSceneProgress()
        {
            return SceneProgress_;
        }


        #endregion

        #region 玩家查看的怪物列表图鉴

        /// <summary>
        /// Adding an ID that is already listed changes nothing.
        /// </summary>
        public void AddLookEnemy(int id)
        {
            if (!AllGetLookEnemy_.Contains(id))
            {
                AllGetLookEnemy_.Add(id);
            }
        }

        public bool IsGetLookEnemy(int id)
        {
            if (AllGetLookEnemy_.Contains(id))
            {
                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Each call raises the cap by one and clamps it at 5: 4 becomes 5, and 5 goes to 6 and
        /// back to 5.
        /// </summary>
        public void AddMaxEnergyNum(int number = 1)
        {
            MaxEnergyNum++;
            if (MaxEnergyNum >= 5)
            {
                MaxEnergyNum = 5;
            }
        }

        //战斗中退出保存存储静态数据
        public void SaveTime()
        { 
            ISingleton<CGameDataConfig>.Instance().WritePlayerData(Instance_);
            ISingleton<CGameDataConfig>.Instance().WriteSceneProgressData(SceneProgress_);
            ISingleton<CGameDataConfig>.Instance().WriteAchievementData(Achievement_.AchievementList_);
            ISingleton<CGameDataConfig>.Instance().WriteDayTaskData(DayTask_.DayTaskList_);
            ISingleton<CGameDataConfig>.Instance().WriteCrystalData(CrystalData_);
            ISingleton<CGameDataConfig>.Instance().WritePlayerGameShopLog(PlayerGameShopLog_);
            SaveWriteGameLogData();
            ISingleton<CGameDataConfig>.Instance().WritePlayerGameLogList(GameLogList_);
            ISingleton<CGameDataConfig>.Instance().WriteNewbieGuideProgress(NewbieGuideProgress_);
        }

        /// <summary>
        /// Saves the read manager to its file. The path is GetGamelogPath, then the index, then the
        /// CheckIsLogin text. Nothing more happens until LogList is empty. If the reader has
        /// reached the writer, upload completion is broadcast and the reader aliases the writer.
        /// Otherwise the emptied file is deleted and the index advances. For example, with read 2
        /// and write 4, file 2 is deleted, read becomes 3, the list is saved and file 3 is loaded.
        /// When the advance reaches the writer, the list is not saved here.
        /// </summary>
        public void SaveReadGameLogData()
        {
            ISingleton<CGameDataConfig>.Instance().WriteGameLogData(ReadGameLogMgr_, ISingleton<CGameDataConfig>.Instance().GetGamelogPath() + GameLogList_.CurReadLogIndex + ISingleton<CGameDataConfig>.Instance().CheckIsLogin());
            if (ReadGameLogMgr_.LogList.Count == 0)
            {
                if (GameLogList_.CurReadLogIndex == GameLogList_.CurWriteLogIndex)
                {
                    Messenger.Broadcast((System.Enum)ESystemEventType.EN_UPLOAD_LOG_INFO_COMPLETE);
                    ReadGameLogMgr_ = WriteGameLogMgr_;
                }
                else if (GameLogList_.CurReadLogIndex < GameLogList_.CurWriteLogIndex)
                {
                    ISingleton<CGameDataConfig>.Instance().DeleteLogFile(GameLogList_.CurReadLogIndex);

                    GameLogList_.CurReadLogIndex = GameLogList_.CurReadLogIndex + 1;
                    if (GameLogList_.CurReadLogIndex == GameLogList_.CurWriteLogIndex)
                    {
                        ReadGameLogMgr_ = WriteGameLogMgr_;
                    }
                    else if (GameLogList_.CurReadLogIndex < GameLogList_.CurWriteLogIndex)
                    {
                        ISingleton<CGameDataConfig>.Instance().WritePlayerGameLogList(GameLogList_);
                        Instance_.SetReadGameLogMgr();
                    }
                }
            }
        }

        /// <summary>
        /// Always saves the current write file. Once it holds 100 or more entries, the write index
        /// advances, the index list is saved and an empty-or-stored manager is loaded for the new
        /// index. For example, 100 entries in file 7 are written to file 7, and logging continues
        /// in file 8. A reader that aliased the old manager keeps that object, now with read 7
        /// below write 8.
        /// </summary>
        public void SaveWriteGameLogData()
        {
            if (WriteGameLogMgr_.LogList.Count < 100)
            {
                ISingleton<CGameDataConfig>.Instance().WriteGameLogData(WriteGameLogMgr_, ISingleton<CGameDataConfig>.Instance().GetGamelogPath() + GameLogList_.CurWriteLogIndex + ISingleton<CGameDataConfig>.Instance().CheckIsLogin());
            }
            else
            {
                ISingleton<CGameDataConfig>.Instance().WriteGameLogData(WriteGameLogMgr_, ISingleton<CGameDataConfig>.Instance().GetGamelogPath() + GameLogList_.CurWriteLogIndex + ISingleton<CGameDataConfig>.Instance().CheckIsLogin());
                GameLogList_.CurWriteLogIndex = GameLogList_.CurWriteLogIndex + 1;

                ISingleton<CGameDataConfig>.Instance().WritePlayerGameLogList(GameLogList_);
                Instance_.SetWriteGameLogMgr();
            }
        }


        

        #region 玩家钻石修改函数
        //设置玩家钻石数
        public void SetAllDiamond(int buydiamond, int freediamond)
        {
            BuyDiamond_ = buydiamond;
            FreeDiamond_ = freediamond;
        }

        //玩家拥有的所有钻石数
        public int GetAllDiamond()
        {            
            return BuyDiamond_ + FreeDiamond_;
        }

        //向自由钻石中添加钻石数量
        public void AddDiamond(int diamond, Boolean isfree = true)
        {
            if (isfree)
            {
                FreeDiamond_ = FreeDiamond_ + diamond;
            }
            else
            {
                BuyDiamond_ = BuyDiamond_ + diamond;
            }

            //调用成就系统
            Messenger.Broadcast((Enum)ESystemEventType.EN_DIAMOND_NUMBER_CHANGE);

            Achievement_.AddDataforType(EAchievementKind.EN_GET_DIAMOND, diamond);
        }


        //自动消费钻石， 返回消耗的免费钻石数量
        public int CoustDiamond(int diamond)
        {
            int returnNum = 0;      //返回值

            if (diamond > FreeDiamond_)
            {
                //花掉了自由钻石和购买钻石，返回消耗的免费钻石数量
                returnNum = FreeDiamond_;

                BuyDiamond_ = BuyDiamond_ + FreeDiamond_ - diamond;
                FreeDiamond_ = 0;
            }
            else
            {
                returnNum = diamond;
                FreeDiamond_ = FreeDiamond_ - diamond;
            }

            Messenger.Broadcast((Enum)ESystemEventType.EN_DIAMOND_NUMBER_CHANGE);

            // The day task counts the whole amount spent, bought and free alike.
            DayTask_.AddDataforType(EDayTaskType.EN_COUST_DAMOND, diamond);
            
            return returnNum;
        }





        #endregion


        /// <summary>
        /// Each call takes one unit off the countdown; after a reset to 600, a life takes 600
        /// calls. At full lives the timer dips to -1 and is put back to 0. Below 5 lives, a timer
        /// at 0 gives a life on the very next call. Each life gained writes a resource-change log
        /// entry, saves the player data and log file, sends the log and restarts the countdown.
        /// DataTime is stamped on every call, so IsHaveFreeLottery measures only the time since the
        /// last tick.
        /// </summary>
        public void UpdateTime()
        {
            //玩家士兵数量恢复时间计算
            if ((float)LifeRecoverTime_ >= 0)
            {
                LifeRecoverTime_ -= (float)1;
            }

            if ((float)LifeRecoverTime_ < 0)
            {
                if (LifeNum_ >= CGlobleConfig.maxLifeNum)
                {
                    LifeRecoverTime_ = 0;
                    Messenger.Broadcast((Enum)ESystemEventType.EN_LIFE_NUM_CHANGE);
                    return;
                }

                LifeNum_ = LifeNum_ + 1;
                CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(2, System.String.Empty, "[]", 0, 1, "[]", String.Empty); 
                ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
                CGameData.Instance().SaveWriteGameLogData();
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();

                Messenger.Broadcast((Enum)ESystemEventType.EN_LIFE_NUM_CHANGE);

                LifeRecoverTime_ = CGlobleConfig.MaxLifeTime;
            }

            DataTime = System.DateTime.Now.ToString("s");
            
        }

        /// <summary>
        /// Adds num with no cap in both cases. Returns true when lives were already full, so 15 + 1
        /// gives 16; otherwise 4 + 3 gives 7, stops the countdown if 5 is reached and returns false.
        /// </summary>
        public bool AddLife(int num = 1)
        {
            if ((int)LifeNum_ >= CGlobleConfig.maxLifeNum)
            {
                LifeNum_ = (int)LifeNum_ + num;
                LifeRecoverTime_ = 0;
                Messenger.Broadcast((Enum)ESystemEventType.EN_LIFE_NUM_CHANGE);
                return true;
            }
            else
            {
                LifeNum_ = (int)LifeNum_ + num;
                if (LifeNum >= CGlobleConfig.maxLifeNum)
                {
                    LifeRecoverTime_ = (float)0;
                }
                Messenger.Broadcast((Enum)ESystemEventType.EN_LIFE_NUM_CHANGE);
                return false;
            }
        }

        //玩家减少士兵数量
        public void UserLife(int num = 1)
        {
            if ((bool)bIsGetLimitedTime_)
            {
                LifeNum_ = CGlobleConfig.maxLifeNum;
            }
            else
            {
                LifeNum_ = LifeNum_ - num;
                if (LifeNum_ >= CGlobleConfig.maxLifeNum)
                {
                    LifeRecoverTime_ = 0;
                }
                else if (LifeNum_ == 4)
                {
                    LifeRecoverTime_ = CGlobleConfig.MaxLifeTime;
                }
                else if (LifeRecoverTime_ == 0)
                {
                    LifeRecoverTime_ = CGlobleConfig.MaxLifeTime;
                }

                DataTime = System.DateTime.Now.ToString("s");
                if (LifeNum_ <= 0)
                    LifeNum_ = 0;
            }
            Messenger.Broadcast((Enum)ESystemEventType.EN_LIFE_NUM_CHANGE);
        }

        //玩家计算幸存者恢复时间
        public void IsHaveFreeLottery()
        {
            if (LifeNum_ >= CGlobleConfig.maxLifeNum)
            {
                LifeRecoverTime_ = 0;
                return;
            }

            DateTime time = DateTime.Parse(DataTime);
            TimeSpan timecost = DateTime.Now.Subtract(time).Duration();
            DataTime = System.DateTime.Now.ToString("s");

            if (timecost.Days > 0)
            {
                LifeNum_ = CGlobleConfig.maxLifeNum;
                LifeRecoverTime_ = 0;
            }
            else
            {
                if (timecost.Hours*3600 > CGlobleConfig.MaxLifeTime * (CGlobleConfig.maxLifeNum - LifeNum))
                {
                    LifeNum_ = CGlobleConfig.maxLifeNum;
                    LifeRecoverTime_ = 0;
                }
                else
                {
                    // Only the hours, minutes and seconds parts count, which is enough because a
                    // gap of whole days has already refilled.
                    int costseconds = (int)(timecost.Hours * 3600 + timecost.Minutes * 60 + timecost.Seconds);

                    int intervial = costseconds;
                    // The first case covers a gap that reaches the countdown but is under 600.
                    // With 100s left and a 300s gap, one life is added and the timer becomes 400.
                    // If no countdown was running, the timer is set to 600 minus the gap and no
                    // life is added.
                    if (intervial >= (float)LifeRecoverTime_ && intervial < CGlobleConfig.MaxLifeTime)
                    {
                        if (LifeRecoverTime_ != 0)
                        {
                            LifeNum_ = LifeNum_ + 1;
                            LifeRecoverTime_ = (float)(CGlobleConfig.MaxLifeTime - intervial) + (float)LifeRecoverTime_;
                        }
                        else
                        {
                            LifeRecoverTime_ = (float)(CGlobleConfig.MaxLifeTime - intervial);
                        }
                    }
                    else if (intervial < LifeRecoverTime_)
                    {
                        LifeRecoverTime_ = (float)LifeRecoverTime_ - intervial;
                    }
                    else if (intervial >= CGlobleConfig.MaxLifeTime)
                    {
                        LifeNum_ = LifeNum_ + intervial / CGlobleConfig.MaxLifeTime;
                        if (intervial % CGlobleConfig.MaxLifeTime > (float)LifeRecoverTime_)
                        {
                            LifeNum_ = (int)LifeNum_ + 1;
                            LifeRecoverTime_ = CGlobleConfig.MaxLifeTime - (intervial % CGlobleConfig.MaxLifeTime) + (float)LifeRecoverTime_;
                        }
                        else
                        {
                            LifeRecoverTime_ = (float)LifeRecoverTime_ - intervial % CGlobleConfig.MaxLifeTime;
                        }
                    }
                }

                // Recovery stops at 5, as a longer gap refills to 5, and the timer is cleared.
                // Only this partial-day path saves.
                if (LifeNum_ >= CGlobleConfig.maxLifeNum)
                {
                    LifeNum_ = CGlobleConfig.maxLifeNum;
                    LifeRecoverTime_ = 0;
                }
                ISingleton<CGameDataConfig>.Instance().WritePlayerData(Instance_);
            }
        }

        public int GetChoseSceneId()
        {
            return CurChoseSceneIndex_;
        }

        public void  SetChoseSceneId(int index)
        {
            CurChoseSceneIndex_ = index;
        }

        public int GetChoseLevelId()
        {
            return CurChoseLevelIndex_;
        }

        public void SetChoseLevelId(int index)
        {
            CurChoseLevelIndex_ = index;
        }

        #region 玩家Tower数据

        /// <summary>
        /// Returns the live cache, which SetHaveTowerList refills in place.
        /// </summary>
        public List<int> GetHaveTowerList()
        {
            return IsHaveTowerList;
        }

        /// <summary>
        /// Clears and refills the same list instance, so earlier references see the new contents.
        /// </summary>
        public void SetHaveTowerList()
        {
            IsHaveTowerList.Clear();
            for(int i=0;i<TowerList_.Count;i++)
            {
                if(TowerList_[i].IsHave_ == true)
                {
                    IsHaveTowerList.Add(TowerList_[i].templeteID);
                }
            }
        }

        /// <summary>
        /// Adds chips to every entry with this template ID, with no cap against NeedChipNum_; an
        /// unknown ID changes nothing.
        /// </summary>
        public void AddTowerChip(int towerid, int number = 1)
        {
            for (int i = 0; i < TowerList_.Count; i++)
            {
                if (TowerList_[i].templeteID == towerid)
                {
                    TowerList_[i].ChipNumber_ += number;
                }
            }
        }

        /// <summary>
        /// Marks the tower owned and adds its ID to the cache only once. An unknown ID does
        /// nothing.
        /// </summary>
        public void AddTower(int towerid)
        {
            for (int i = 0; i < TowerList_.Count; i++)
            {
                if (TowerList_[i].templeteID == towerid)
                {
                    TowerList_[i].IsHave_ = true;
                    if (!IsHaveTowerList.Contains(towerid))
                    {
                        IsHaveTowerList.Add(towerid);
                    }
                }
            }
        }

        /// <summary>
        /// Clears ownership and chips on every entry. IsHaveTowerList and NeedChipNum_ stay as they
        /// are.
        /// </summary>
        public void ResetTowerData()
        {
            for (int i = 0; i < TowerList_.Count; i++)
            {
                TowerList_[i].IsHave_ = false;
                TowerList_[i].ChipNumber_ = 0;
            }
        }

        /// <summary>
        /// Returns the shared entry itself, so edits to it change TowerList_. Returns null for an
        /// unknown ID.
        /// </summary>
        public CTowerData GetTowerData(int towerid)
        {
            for (int i = 0; i < TowerList_.Count; i++)
            {
                if (towerid == TowerList_[i].templeteID)
                {
                    return TowerList_[i];
                }
            }
            return null;
        }

        #endregion

        #region 玩家统计数据函数
        /// <summary>
        /// The total counters only add; negative arguments are applied as given.
        /// </summary>
        public void AddTotalDiamond(int diamond)
        {
            TotalDiamond_ = TotalDiamond_ + diamond;
        }

        public void AddTotalBoss(int number = 1)
        {
            TotalBoss_ = TotalBoss_ + number;
        }

        public void AddTotalBattleGold(int number)
        {
            TotalBattlaGold_ = TotalBattlaGold_ + number;
        }

        public void AddTotalEnemy(int number = 1)
        {
            TotalEnemyNumber_ = TotalEnemyNumber_ + number;
        }

        public void AddTotalNature(int number = 1)
        {
            TotalNatureNumber_ = TotalNatureNumber_ + number;
        }

        #endregion

        //幸存者模块数据更新
        public int  GetTangSengDevelop()
        {
            int develop = 0;

            if (CrystalData_.PropertyCount != 0)
            {
                develop++;
            }

            if (CrystalData_.Strength == 0)
            {
                develop++;
            }

            return develop;
        }

        //校园集合模块数据更新
        public int GetTowerListCanDevelop(Boolean isSellChip = true)
        {
            int develop = 0;

            for (int i = 0; i < TowerList_.Count; i++)
            {
                if (TowerList_[i].CanHave())
                {
                    develop++;
                }
                if (TowerList_[i].CanAdvanced())
                {
                    develop++;
                }
            }

            return develop;
        }

        //每日任务数据更新
        public int  GetDayTaskCanDevelop()
        {
            int develop = 0;

            foreach (KeyValuePair<Int32, CDayTaskCompleteData> kv in DayTask_.DayTaskList_)
            {
                if(kv.Value.IsComplete && !kv.Value.IsGetDiamond)
                {
                    develop++;
                }
            }

            return develop;
        }

        //每日签到数据更新
        public int GetDayCheckCanDevelop()
        {
            int develop = 0;
            return develop;
        }

        //成就数据更新
        public int GetAchievementCanDevelop()
        {
            int develop = 0;
            

            foreach (KeyValuePair<Int32, CAchievementCompleteData> kv in Achievement_.AchievementList_)
            {
                if (kv.Value.IsComplete && !kv.Value.IsGetDiamond)
                {
                    develop++;
                }
            }

            return develop;
        }

        //邮件数据更新
        public int GetMailCountCanDevelop()
        {
            int develop = 0;

            // Every mail in the manager's list counts, whatever its state.
            develop = ISingleton<CSystemMailDataManager>.Instance().MailDataList.Count;

            return develop;
        }

        /// <summary>
        /// One point for a flash sale that is currently selling and not marked passed, plus one for
        /// each undelivered order.
        /// </summary>
        public int GetShopCanDevelop()
        {
            int develop = 0;
            FlashSaleTime flashSaleTime = ISingleton<CSystemShopDataManager>.Instance().GetFlashSaleData();
            if (flashSaleTime != null &&  !ISingleton<CSystemShopDataManager>.Instance().IsPassSelling && flashSaleTime.Type == ShopFlashSaleType.Selling)
            {
                develop = 1;
            }
            develop += ISingleton<CGameOrderManager>.Instance().NotDeliverNtOrderInfos.Count;
            return develop;
        }

        public int GetRechargeCanDevelop()
        {
            // Reads the shop log through the static Instance() rather than this object, so it
            // needs SetInstance to have run.
            if (Instance().GetPlayerGameShopLog().IsReceiveRecharge == false && Instance().GetPlayerGameShopLog().IsRecharge == true)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// Checks every reward type from TYPE_ONE up to, but not including, TYPE_MAX, counting
        /// those that can be received and are not yet completed.
        /// </summary>
        public int GetEveryDayRewardCanDevelop()
        {
            int develop = 0;
            for (int i = (int)EveryDayRewardType.EN_EVERY_DAY_REWARD_TYPE_ONE; i < (int)EveryDayRewardType.EN_EVERY_DAY_REWARD_TYPE_MAX; i++)
            {
                if (ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetIsCompleted(i) == false && ISingleton<CSystemEveryDayRewardDataManager>.Instance().IsCanReceive(i) == true)
                {
                    develop++;
                }
            }
            return develop;
        }

    }
}
