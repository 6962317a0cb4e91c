/*
 * Holds the player's save-state objects: newbie-guide progress, account fields, log indices, a
 * shop and novice-reward log, and per-scene level progress. The guide and reward lists are seeded
 * from config singletons at construction. Their lookup methods add a missing id as an unfinished
 * entry, so reading can grow these lists. Completing a guide or reward re-checks whether every
 * entry is done, then saves through CGameDataConfig the object that CGameData returns. Scene
 * progress is derived from one overall win-level count.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using BrivoRix.Unity3d;
using System;
using System.Collections.Generic;

namespace Calratec
{
    /// <summary>
    /// Tracks which guide ids are complete. IsOverNewbieGuide is only ever set to true in this
    /// class and is never set back to false.
    /// </summary>
    public class CNewbieGuideProgress
    {
        //游戏新手引导
        public List<CNewbieGuide> NewbieGuideList;
        //是否全部过了新手引导
        public bool IsOverNewbieGuide;

        /// <summary>
        /// Seeds one incomplete entry per guide id from CGuideModelConfig, in the config's order.
        /// </summary>
        public CNewbieGuideProgress()
        {
            NewbieGuideList = new List<CNewbieGuide>();
            List<int> idList = ISingleton<CGuideModelConfig>.Instance().GetGuideModelList();
            for (int i = 0; i < idList.Count; i++)
            {
                CNewbieGuide temp = new CNewbieGuide();
                temp.ID = idList[i];
                temp.isComplete = false;
                NewbieGuideList.Add(temp);
            }
        }

        /// <summary>
        /// Rebuilds the list from the config ids with every entry set to isComplete, dropping ids
        /// that were added outside the config. It neither updates IsOverNewbieGuide nor saves.
        /// </summary>
        public void CompleteAllNewbieGuide(bool isComplete = true)
        {
            NewbieGuideList.Clear();
            List<int> idList = ISingleton<CGuideModelConfig>.Instance().GetGuideModelList();
            for (int i = 0; i < idList.Count; i++)
            {
                CNewbieGuide temp = new CNewbieGuide();
                temp.ID = idList[i];
                temp.isComplete = isComplete;
                NewbieGuideList.Add(temp);
            }
        }

        public void SetNewbieGuideComplete(int id)
        {
            // Marks the id done, or appends it as done if it is unknown.
            CNewbieGuide tmp = IsContain(id);
            if (tmp != null)
            {
                tmp.isComplete = true;
            }
            else
            {
                tmp = new CNewbieGuide();
                tmp.ID = id;
                tmp.isComplete = true;
                NewbieGuideList.Add(tmp);
            }

            // The check runs before the save, so the saved object already carries any change to
            // IsOverNewbieGuide. The save writes the instance held by CGameData, not necessarily
            // this one.
            CheckOverNewbieGuide();
            ISingleton<CGameDataConfig>.Instance().WriteNewbieGuideProgress(CGameData.Instance().GetNewbieGuideProgress());
        }

        /// <summary>
        /// Answers whether a guide is done. An unknown id is appended as unfinished and false is
        /// returned, so this lookup can change the list.
        /// </summary>
        public bool GetNewbieGuideComplete(int id)
        {
            //保证新手引导很多时候呼叫此函数
            if (id == -1)
            {
                // Returns true for -1 without searching or touching the list.
                return true;
            }

            CNewbieGuide tmp = IsContain(id);
            if (tmp != null)
            {
                return tmp.isComplete;
            }
            else
            {
                tmp = new CNewbieGuide();
                tmp.ID = id;
                tmp.isComplete = false;
                NewbieGuideList.Add(tmp);
            }
            return false;
        }
        private CNewbieGuide IsContain(int id)
        {
            // Linear search in list order that returns the first entry with this id, or null.
            for (int i = 0; i < NewbieGuideList.Count; i++)
            {
                if (NewbieGuideList[i].ID == id)
                {
                    return NewbieGuideList[i];
                }
            }
            return null;
        }

        //检测是否所有的引导已经完成
        private void CheckOverNewbieGuide()
        {
            // Counts the completed entries. With an empty list, 0 equals 0 and the flag is set as
            // well.
            int iCount = 0;
            for (int i = 0; i < NewbieGuideList.Count; i++)
            {
                if (NewbieGuideList[i].isComplete == true)
                {
                    iCount++;
                }
            }
            if (iCount == NewbieGuideList.Count)
            {
                IsOverNewbieGuide = true;
            }
        }
    }

    public class CNewbieGuide
    {
        public int ID;
        public bool isComplete;
    }

    public class CPlayerIosOrderMessage
    {
        /// <summary>
        /// Created empty by the constructor, so it is never null on a fresh instance.
        /// </summary>
        public List<NtOrderInfo> IosList;
        public CPlayerIosOrderMessage()
        {
            IosList = new List<NtOrderInfo>();
        }
    }

    public class CPlayerData
    {
        /// <summary>
        /// All three timestamps start as the local time of construction, stored as formatted text.
        /// UseID starts at -1 and both account ids at the empty string, while SessionId stays null.
        /// </summary>
        public CPlayerData()
        {
            CreateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            LoginTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            LastLogoutTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            UseID = -1;
            Account_id = string.Empty;
            Old_Account_id = string.Empty;
            UseID = -1;
        }

        public void ForTest()
        {

        }


        public string Account_id;
        public string Old_Account_id;
        public int UseID;
         public string SessionId;
        public String CreateTime;
        public String LastLogoutTime;
        public String LoginTime;
    }

    /// <summary>
    /// Keeps read and write log positions as ObscuredInt behind plain int properties.
    /// </summary>
    public class CPlayerGameLog
    {
        public CPlayerGameLog()
        {
        }

        public int CurReadLogIndex
        {
            get { return CurReadLogIndex_; }
            set { CurReadLogIndex_ = value; }
        }

        public int CurWriteLogIndex
        {
            get { return CurWriteLogIndex_; }
            set { CurWriteLogIndex_ = value; }
        }

        private ObscuredInt CurReadLogIndex_;

        private ObscuredInt CurWriteLogIndex_;
    }

    public class CPlayerGameShopLog
    {
        /// <summary>
        /// Seeds one unreceived entry per novice reward id from the config. NovicesRewardTime is
        /// taken from the first id's WaitTime times 60, so a WaitTime of 5 gives 300. If the list
        /// is empty or that lookup is null, NovicesRewardTime keeps its default of 0.
        /// </summary>
        public CPlayerGameShopLog()
        {
            GetShopList = new List<CShopLog>();
            GetNovicesRewardList = new List<CNovicesRewardLog>();
            // GameStartDateTime is parsed from a fixed string, while NowDateTime takes the current
            // local time.
            GameStartDateTime = DateTime.Parse("2015-4-2 00:00:00");
            NowDateTime = DateTime.Now;

            List<int> needList = ISingleton<CNovicesRewardConfig>.Instance().GetNovicesRewardModelList();
            for (int i = 0; i < needList.Count; i++)
            {
                CNovicesRewardLog temp = new CNovicesRewardLog();
                temp.id = needList[i];
                temp.isReceive = false;
                GetNovicesRewardList.Add(temp);

                if (i == 0)
                {
                    CNovicesRewardData data = ISingleton<CNovicesRewardConfig>.Instance().GetNovicesRewardByItemID(needList[i]);
                    if (data != null)
                    {
                        NovicesRewardTime = data.WaitTime * 60;
                    }
                }
            }

            // The keys are strings because every reward-position lookup converts the int type with
            // ToString.
            RewardPosition.Add("0", 0);
            RewardPosition.Add("1", 0);
            RewardPosition.Add("2", 0);
        }

        public bool IsBuyOneFood
        {
            get { return IsBuyOneFood_; }
            set { IsBuyOneFood_ = value; }
        }

        public bool IsRecharge
        {
            get { return IsRecharge_; }
            set { IsRecharge_ = value; }
        }

        public bool IsReceiveRecharge
        {
            get { return IsReceiveRecharge_; }
            set { IsReceiveRecharge_ = value; }
        }

        public bool IsNovicesReward
        {
            get { return IsNovicesReward_; }
            set { IsNovicesReward_ = value; }
        }

        public float NovicesRewardTime
        {
            get { return NovicesRewardTime_; }
            set { NovicesRewardTime_ = value; }
        }

        private ObscuredBool IsBuyOneFood_ = false; //是否购买过新手礼包
        private ObscuredBool IsRecharge_ = false;  //是否进行过充值
        private ObscuredBool IsReceiveRecharge_ = false;  //是否领取过1元人物的奖励了
        private ObscuredBool IsNovicesReward_ = false; //是否领取过所有新手奖励
        private ObscuredFloat NovicesRewardTime_ = 0;

        public DateTime GameStartDateTime;  //游戏开始时间
        public DateTime NowDateTime;  //上次时间

        public List<CShopLog> GetShopList;  //领取过的便利礼包
        public List<CNovicesRewardLog> GetNovicesRewardList;  //领取过的新手杀礼包
        /// <summary>
        /// Initialised at its declaration, which runs before the constructor body adds the three
        /// default keys.
        /// </summary>
        public Dictionary<string, int> RewardPosition = new Dictionary<string, int>();

        /// <summary>
        /// Adds number to an existing entry's count or appends a new entry. Calling AddShop(7)
        /// twice leaves one entry for id 7 with number 2.
        /// </summary>
        public void AddShop(int id, int number = 1)
        {
            int index = Contain(id);
            if (index > -1)
            {
                GetShopList[index].number += number;
            }
            else
            {
                CShopLog temp = new CShopLog();
                temp.id = id;
                temp.number = number;
                GetShopList.Add(temp);
            }
        }
        /// <summary>
        /// Returns -1 for an id that was never added, so that case differs from any stored count.
        /// Unlike the reward lookup, it adds nothing.
        /// </summary>
        public int GetShop(int id)
        {
            for (int i = 0; i < GetShopList.Count; i++)
            {
                if (GetShopList[i].id == id)
                {
                    return GetShopList[i].number;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the list index of the first entry with this id, or -1, for AddShop to update in
        /// place.
        /// </summary>
        private int Contain(int id)
        {
            for (int i = 0; i < GetShopList.Count; i++)
            {
                if (GetShopList[i].id == id)
                {
                    return i;
                }
            }
            return -1;
        }

        //新手礼包
        public void SetNovicesRewardComplete(int id)
        {
            // Marks the reward received, or appends it as received. Then it re-checks the whole
            // list and saves the shop log held by CGameData.
            CNovicesRewardLog tmp = IsContain(id);
            if (tmp != null)
            {
                tmp.isReceive = true;
            }
            else
            {
                tmp = new CNovicesRewardLog();
                tmp.id = id;
                tmp.isReceive = true;
                GetNovicesRewardList.Add(tmp);
            }
            CheckOverNovicesReward();
            ISingleton<CGameDataConfig>.Instance().WritePlayerGameShopLog(CGameData.Instance().GetPlayerGameShopLog());
        }

        /// <summary>
        /// Works like GetNewbieGuideComplete but without the -1 shortcut: an unknown id is appended
        /// as not received and false is returned.
        /// </summary>
        public bool GetNovicesRewardComplete(int id)
        {
            CNovicesRewardLog tmp = IsContain(id);
            if (tmp != null)
            {
                return tmp.isReceive;
            }
            else
            {
                tmp = new CNovicesRewardLog();
                tmp.id = id;
                tmp.isReceive = false;
                GetNovicesRewardList.Add(tmp);
            }
            return false;
        }

        /// <summary>
        /// Public, unlike the guide version. Returns the first entry with this id, or null.
        /// </summary>
        public CNovicesRewardLog IsContain(int id)
        {
            for (int i = 0; i < GetNovicesRewardList.Count; i++)
            {
                if (GetNovicesRewardList[i].id == id)
                {
                    return GetNovicesRewardList[i];
                }
            }
            return null;
        }

        //检测是否所有的新手奖励已经领取
        private void CheckOverNovicesReward()
        {
            // IsNovicesReward_ becomes true once every entry is received; an empty list also
            // qualifies. Nothing in this class sets it back to false.
            int iCount = 0;
            for (int i = 0; i < GetNovicesRewardList.Count; i++)
            {
                if (GetNovicesRewardList[i].isReceive == true)
                {
                    iCount++;
                }
            }
            if (iCount == GetNovicesRewardList.Count)
            {
                IsNovicesReward_ = true;
            }
        }

        /// <summary>
        /// Overwrites the value under the type's string key, or adds the key. SetRewardPosition(1,
        /// 4) sets key "1" to 4.
        /// </summary>
        public void SetRewardPosition(int type, int index)
        {
            if (RewardPosition.ContainsKey(type.ToString()) == true)
            {
                foreach (KeyValuePair<string, int> kvp in RewardPosition)
                {
                    if (kvp.Key == type.ToString())
                    {
                        // Returns right after the write, so the enumeration does not go on over
                        // the changed dictionary.
                        RewardPosition[type.ToString()] = index;
                        return;
                    }
                }
            }
            else
            {
                RewardPosition.Add(type.ToString(), index);
            }
        }

        /// <summary>
        /// Returns the stored value for the type. An unknown type is added with 0, and 0 is
        /// returned, so reading can grow the dictionary.
        /// </summary>
        public int GetRewardPosition(int type)
        {
            if (RewardPosition.ContainsKey(type.ToString()) == true)
            {
                foreach (KeyValuePair<string, int> kvp in RewardPosition)
                {
                    if (kvp.Key == type.ToString())
                    {
                        return kvp.Value;
                    }
                }
            }
            else
            {
                RewardPosition.Add(type.ToString(), 0);
            }
            return 0;
        }
    }

    public class CShopLog
    {
        public int id;
        public int number;
    }

    public class CNovicesRewardLog
    {
        public int id;
        public bool isReceive;
    }

    public class CPlayerSceneProgress
    {
        /// <summary>
        /// Rebuilt in place by UpdateWinLevel, which clears it first.
        /// </summary>
        public List<CSceneMedal> ProgressList_ = new List<CSceneMedal>();

        /// <summary>
        /// Builds the scene list right away from zero wins, so CMapConfig must be ready when this
        /// object is created.
        /// </summary>
        public CPlayerSceneProgress()
        {
            iWinLevel_ = 0;

            UpdateWinLevel();
        }

        public int WinScene
        {
            get { return iWinScene_; }
            set { iWinScene_ = value; }
        }
        public int WinLevel
        {
            get { return iWinLevel_; }
            set { iWinLevel_ = value; }
        }

        public int MaxScene
        {
            get { return iMaxScene_; }
            set { iMaxScene_ = value; }
        }

        private ObscuredInt iWinScene_;
        private ObscuredInt iWinLevel_;

        private ObscuredInt iMaxScene_;



        /// <summary>
        /// Rebuilds every scene from iWinLevel_ alone. The scene number is iWinLevel_ / 20, so 45
        /// wins gives 2. Scenes 0 to 2 become unlocked, and every later scene is locked with blank
        /// level entries. Medal and task totals restart at 0.
        /// </summary>
        public void UpdateWinLevel()
        {
            iWinScene_ = iWinLevel_ / 20;

            iMaxScene_ = ISingleton<CMapConfig>.Instance().GetMapCount();

            ProgressList_.Clear();
            for (int i = 0; i < iMaxScene_; i++)
            {
                CSceneMedal temp = new CSceneMedal();
                temp.ID = i + 1;
                // Each scene's level count comes from its map's MaxLevel, while the scene number
                // above uses a fixed 20.
                temp.Maxlv = ISingleton<CMapConfig>.Instance().GetMapByItemID(i + 1).MaxLevel;
                if (iWinScene_ >= i)
                {
                    // Wins left for this scene, capped at its level count. With 45 wins and 20
                    // levels per scene, scene 0 gets 45 capped to 20, scene 1 gets 25 capped to
                    // 20, and scene 2 gets 5.
                    int lv = iWinLevel_ - i * temp.Maxlv;
                    if (lv > temp.Maxlv)
                    {
                        lv = temp.Maxlv;
                    }
                    temp.winlv = lv;
                    temp.winM = 0;
                    temp.winT = 0;
                    temp.unlock = true;
                    for (int l = 0; l < temp.Maxlv; l++)
                    {
                        CLevelProcess le = new CLevelProcess();
                        le.Diff = 1f;
                        if (temp.winlv >= l + 1)
                        {
                            le.unlock = true;
                            le.isCpl = true;
                            le.isreward = true;

                            // winM was just set to 0, so every won level here gets
                            // EN_MEDAL_NORMAL.
                            if (temp.winM > l)
                            {
                                le.isGM = EMedalType.EN_MEDAL_GOLD;
                            }
                            else
                            {
                                le.isGM = EMedalType.EN_MEDAL_NORMAL;
                            }
                            le.Task[0] = false;
                            le.Task[1] = false;
                            le.Task[2] = false;
                        }
                        else
                        {
                            // Levels not yet won in an unlocked scene keep unlock false and get no
                            // medal.
                            le.isGM = EMedalType.EN_MEDAL_NONE;
                        }
                        temp.progress.Add(le);
                    }
                }
                else
                {
                    temp.winlv = 0;
                    temp.winM = 0;
                    temp.unlock = false;
                    for (int l = 0; l < temp.Maxlv; l++)
                    {
                        // Locked scenes still get one entry per level, so indexing into progress
                        // by level stays in range.
                        CLevelProcess le = new CLevelProcess();
                        temp.progress.Add(le);
                    }
                }

                ProgressList_.Add(temp);
            }
        }

        public CSceneMedal GetChoseSceneMedal(int index)
        {
            // Only the upper bound is checked, so index must not be negative.
            if (index < ProgressList_.Count)
            {
                return ProgressList_[index];
            }
            return null;
        }

        public CLevelProcess GetLevelProgress(int scenid, int index)
        {
            // Only the scene index is checked; index must already be within that scene's progress
            // list.
            if (scenid < ProgressList_.Count)
            {
                return ProgressList_[scenid].progress[index];
            }
            return null;
        }

        /// <summary>
        /// Applies one level result. It counts a first gold medal, a first completion and a first
        /// full task set toward the scene totals, keeps the better medal, and unlocks the next
        /// scene once the scene's wins reach its level count.
        /// </summary>
        public void UpdateLevelProcess(int sceneindex, int levelindex, EMedalType type, bool[] task, bool iscomplete)
        {
            if (sceneindex >= ProgressList_.Count)
            {
                return;
            }
            if (levelindex >= ProgressList_[sceneindex].progress.Count)
            {
                return;
            }

            CLevelProcess processItem = ProgressList_[sceneindex].progress[levelindex];

            //奖牌增加
            if (processItem.isGM != EMedalType.EN_MEDAL_GOLD && type == EMedalType.EN_MEDAL_GOLD)
            {
                // Counted only the first time this level gets gold, so replaying a gold level adds
                // nothing.
                ProgressList_[sceneindex].winM++;
            }

            //胜局增加
            if (processItem.isCpl == false && iscomplete == true)
            {
                // Only the first completion raises winlv and the overall win count. A later call
                // with iscomplete false clears isCpl but leaves both counts unchanged.
                ProgressList_[sceneindex].winlv++;
                iWinLevel_ = iWinLevel_ + 1;
            }
            processItem.isCpl = iscomplete;
            // The medal only rises in enum order, so a worse result never lowers it.
            if (type > processItem.isGM)
            {
                processItem.isGM = type;
            }

            // flag counts the tasks done before this call, and count the tasks done now. Stored
            // [true,true,false] and new [true,true,true] give flag 2 and count 3, so winT rises by
            // one. task may hold at most three entries, the size of Task.
            int count = 0;
            int flag = 0;
            for (int l = 0; l < task.Length; l++)
            {
                if (processItem.Task[l] == true)
                {
                    flag++;
                }
                if (task[l] == true)
                {
                    count++;
                }
                processItem.Task[l] = task[l];
            }
            if (count == task.Length && flag != task.Length)
            {
                ProgressList_[sceneindex].winT++;
            }

            //解锁下一片场景
            if (ProgressList_[sceneindex].winlv >= ProgressList_[sceneindex].Maxlv && sceneindex < (int)iMaxScene_ - 1)
            {
                // The last scene has no next scene, hence the bound sceneindex < iMaxScene_ - 1.
                ProgressList_[sceneindex + 1].unlock = true;
            }
        }

        public void SetRewards(int sceneindex, int levelindex)
        {
            // Neither index is checked here, so both must be valid.
            CLevelProcess processItem = ProgressList_[sceneindex].progress[levelindex];
            processItem.isreward = true;
        }

        /// <summary>
        /// Resets the scene with the matching ID from WinLevel, using 20 levels per scene. With
        /// WinLevel 45, index 1 gets winlv 20 with every level complete, and index 2 gets 45 - 40 =
        /// 5 with its first five levels complete. isCpl flags that are already set are never
        /// cleared.
        /// </summary>
        public void UpdateSceneInfo(int id, int medal_count, int task_amount)
        {
            for (int i = 0; i < ProgressList_.Count; i++)
            {

                if (id == ProgressList_[i].ID)
                {
                    if (WinLevel >= (i * 20))
                    {
                        ProgressList_[i].unlock = true;
                        if (WinLevel > ((i + 1) * 20))
                        {
                            ProgressList_[i].winlv = 20;
                            for (int j = 0; j < ProgressList_[i].progress.Count; j++)
                            {
                                ProgressList_[i].progress[j].isCpl = true;
                            }
                        }
                        else
                        {
                            ProgressList_[i].winlv = WinLevel - i * 20;
                            for (int j = 0; j < ProgressList_[i].progress.Count; j++)
                            {
                                if (j < ProgressList_[i].winlv)
                                    ProgressList_[i].progress[j].isCpl = true;
                            }
                        }
                    }
                    else
                    {
                        // Too few wins: the scene's winlv becomes 0, and every scene except ID 1
                        // is locked.
                        ProgressList_[i].winlv = 0;
                        if (id != 1)
                        {
                            ProgressList_[i].unlock = false;
                        }
                    }

                    // Medal and task totals are replaced by the passed counts, not added to.
                    ProgressList_[i].winM = medal_count;
                    ProgressList_[i].winT = task_amount;
                    break;
                }
            }

        }

        public void UpdateCustomStarInfo(int customid, int star, bool isget, bool unlock)
        {
            // customid is split using 20 levels per scene, so 47 gives scene 2, level 7. The scene
            // totals winlv, winM and winT are not touched.
            int idx = customid / 20;
            int idy = customid % 20;
            ProgressList_[idx].progress[idy].isreward = isget;
            // star is stored as the medal by a cast. A star of 0 marks the level incomplete, and
            // any other value marks it complete.
            ProgressList_[idx].progress[idy].isGM = (EMedalType)star;
            if (star == 0)
            {
                ProgressList_[idx].progress[idy].isCpl = false;
            }
            else
            {
                ProgressList_[idx].progress[idy].isCpl = true;
            }
        }

        public void UpdateCustomInfoTaskInfo(int customid, int index, bool flag = false)
        {
            // Uses the same 20-per-scene split; index must be 0 to 2 to fit Task.
            int idx = customid / 20;
            int idy = customid % 20;
            ProgressList_[idx].progress[idy].Task[index] = flag;
        }
    }

    /// <summary>
    /// Per-scene totals kept as ObscuredInt behind int properties. UpdateLevelProcess counts won
    /// levels in winlv, gold medals in winM and fully tasked levels in winT.
    /// </summary>
    public class CSceneMedal
    {
        public int ID;
        public bool unlock;
        private ObscuredInt winlv_ = 0;
        private ObscuredInt winM_ = 0;
        private ObscuredInt winT_ = 0;
        private ObscuredInt maxlv_ = 0;
        public int winlv { get { return winlv_; } set { winlv_ = value; } }
        public int winM { get { return winM_; } set { winM_ = value; } }
        public int winT { get { return winT_; } set { winT_ = value; } }
        public int Maxlv { get { return maxlv_; } set { maxlv_ = value; } }
        public List<CLevelProcess> progress = new List<CLevelProcess>();
    }

    //关卡处理(等级数据中暂不做处理)
    public class CLevelProcess
    {
        /// <summary>
        /// Starts at 1f, and UpdateWinLevel sets it to 1f again for scenes that are already won.
        /// </summary>
        public float Diff = 1f;
        public bool unlock;
        public bool isreward;
        public bool isCpl;
        public EMedalType isGM;
        /// <summary>
        /// Three task flags per level, which callers index from 0 to 2.
        /// </summary>
        public bool[] Task = new bool[3];
    }
}
