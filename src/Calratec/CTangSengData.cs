/*
 * Holds one character's level, experience, strength, recovery countdown, property points, unlocked
 * towers, skill flags and strength goods, with most numbers stored as ObscuredInt or
 * ObscuredFloat. Each point of strength turns into MaxGetExp experience after MaxEatTime seconds.
 * This happens either tick by tick in UpdateRecoverTime or as a catch-up from DataTime in
 * ResetStrength, and Upgrade then converts experience into levels using the per-level template.
 * Templete_ stays null until InitTemplete runs, so InitTemplete must be called before any method
 * that reads the template.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Calratec
{
    public class CTangSengData
    {
        #region Data
        private ObscuredInt level_;
        private ObscuredInt exp_;
        private ObscuredInt strength_;
        private ObscuredFloat recoverTime_;

        public List<int> TowerList;

        public string DataTime;
        public bool[] SkillUnlockList;
        private ObscuredInt buyStengthNumber_;
        private ObscuredInt propertyCount_;

        public int[] PropertyAddList;

        public List<CGoodsData> GoodsList;

        private CTangSengTemplete Templete_;
        private List<CTangSengSkill> SkillList_;

        /// <summary>
        /// Plain int, set only by the constructor and SetLastLevel.
        /// </summary>
        private int LastLevel = 1;
        #endregion

        /// <summary>
        /// Starts at level 1 with no experience or strength, a full countdown and one property
        /// point. Templete_ and SkillList_ stay null here, so InitTemplete has to follow before
        /// use.
        /// </summary>
        public CTangSengData()
        {
            LastLevel = 1;
            Level = 1;
            Exp =0;
            BuyStengthNumber = 0;
            Strength=0;
            // Stored in the sortable "s" format, which DateTime.Parse in ResetStrength and
            // IsHaveCanUpgrade reads back.
            DataTime = DateTime.Now.ToString("s");
            RecoverTime_ = CGlobleConfig.MaxEatTime;
            PropertyCount = 1;
            TowerList = new List<int>();
            GoodsList = new List<CGoodsData>();

            // Three starting goods: 201 with a count of 3, and 202 and 203 with a count of 0. The
            // value GetTemplete returns is not kept.
            CGoodsData temp1 =new CGoodsData();
            temp1.ID = 201;
            temp1.Number = 3;
            temp1.GetTemplete();
            GoodsList.Add(temp1);
            CGoodsData temp2 = new CGoodsData();
            temp2.ID = 202;
            temp2.Number = 0;
            temp2.GetTemplete();
            GoodsList.Add(temp2);
            CGoodsData temp3 = new CGoodsData();
            temp3.ID = 203;
            temp3.Number = 0;
            temp3.GetTemplete();
            GoodsList.Add(temp3);
            
            // Four skill flags and six property slots. UpdateSkillLock and Upgrade index the flags
            // by skill ID - 1, so skill IDs must lie in 1 to 4.
            SkillUnlockList = new bool[4];
            PropertyAddList = new int[6];
        }

        #region Property
        /// <summary>
        /// 等级
        /// </summary>
        public int Level
        {
            get { return level_; }
            set { level_ = value; }
        }
        /// <summary>
        /// 经验
        /// </summary>
        public int Exp
        {
            get { return exp_; }
            set {  exp_ = value; }
        }
        /// <summary>
        ///体力值 
        /// </summary>
        public int Strength
        {
            get { return strength_; }
            set {  strength_ = value; }
        }
        /// <summary>
        /// 体力回复间隔时间 
        /// </summary>
        public float RecoverTime_
        {
            get { return recoverTime_; }
            set { recoverTime_ = value; }
        }
        /// <summary>
        /// 体力劵购买次数 
        /// </summary>
        public int BuyStengthNumber
        {
            get { return buyStengthNumber_; }
            set {  buyStengthNumber_ = value; }
        }
        /// <summary>
        /// 属性点
        /// </summary>
        public int PropertyCount
        {
            get { return propertyCount_; }
            set { propertyCount_ = value; }
        }

        /// <summary>
        /// 之前等级
        /// </summary>
        public void SetLastLevel()
        {
            // Only ResetStrength calls this here, so GetLastLevel returns the level from before
            // the most recent ResetStrength.
            LastLevel = level_;
        }

        public int GetLastLevel()
        {
            return LastLevel;
        }
        #endregion

        #region Implement

        public CTangSengTemplete GetTemplete()
        {
            return Templete_;
        }

        public void InitTemplete()
        {
            // Loads the template for the current Level. Its towers are merged into TowerList
            // without duplicates and are never removed, and skill flags are refreshed even when no
            // template is found.
            Templete_ = ISingleton<CTangSengTempleteConfig>.Instance().GetTangSengByLevel(Level);

            if (Templete_ != null)
            {
                for (int i = 0; i < Templete_.TowerList.Count; i++)
                {
                    if (!TowerList.Contains(Templete_.TowerList[i]))
                        TowerList.Add(Templete_.TowerList[i]);
                }
            }
            UpdateSkillLock();
        }

        public List<CTangSengSkill> GetSkillList()
        {
            return SkillList_;
        }

        /// <summary>
        /// 解锁技能
        /// </summary>
        public void InitSkill()
        {
            SkillList_ = ISingleton<CTangSengSkillConfig>.Instance().GetTangSengSkillList();
        }

        /// <summary>
        /// Clears the existing list in place and refills the three goods, all with a count of 0,
        /// whereas the constructor gives 201 a count of 3.
        /// </summary>
        public void ResetGoodsList()
        {
            GoodsList.Clear();

            CGoodsData temp1 = new CGoodsData();
            temp1.ID = 201;
            temp1.Number = 0;
            temp1.GetTemplete();
            GoodsList.Add(temp1);
            CGoodsData temp2 = new CGoodsData();
            temp2.ID = 202;
            temp2.Number = 0;
            temp2.GetTemplete();
            GoodsList.Add(temp2);
            CGoodsData temp3 = new CGoodsData();
            temp3.ID = 203;
            temp3.Number = 0;
            temp3.GetTemplete();
            GoodsList.Add(temp3);
        }

        /// <summary>
        /// Forecast of ResetStrength that applies the same elapsed-time rules without changing any
        /// state. It reports whether the digested experience would reach the current level's
        /// threshold, and only the next level is checked.
        /// </summary>
        public bool IsHaveCanUpgrade()
        {
            DateTime saveTime = DateTime.Parse(DataTime);
            // Duration makes the gap absolute here, so a DataTime in the future counts as elapsed
            // time; ResetStrength keeps the sign instead.
            TimeSpan sp = DateTime.Now.Subtract(saveTime).Duration();

            double offtime = sp.TotalSeconds;
            double maxTime = Strength * CGlobleConfig.MaxEatTime;

            if (offtime > maxTime)
            {
                return Level < CGlobleConfig.MaxLevel && Templete_.Exp > 0 && Exp + CGlobleConfig.MaxGetExp * Strength >= Templete_.Exp;
            }
            else if (offtime >= RecoverTime_)
            {
                // One digestion happens at RecoverTime_, then one per full MaxEatTime after it.
                // For example, with MaxEatTime 600, RecoverTime_ 100 and 1500 seconds elapsed, num
                // = (int)(1400 / 600) + 1 = 3.
                int num = (int)((offtime - RecoverTime_) / CGlobleConfig.MaxEatTime) + 1;
                int exp = CGlobleConfig.MaxGetExp * num;

                if (Level >= CGlobleConfig.MaxLevel || Templete_.Exp <= 0)
                {
                    return false;
                }
                else if (Exp + exp >= Templete_.Exp)
                {
                    return true;
                }
                
            }
            return false;
        }

        /// <summary>
        /// 重置体力值
        /// </summary>
        public void ResetStrength()
        {
            // Catches up on the time passed since DataTime. It records the previous level and
            // stamps DataTime with now, then does one of three things: digests all strength,
            // digests the whole intervals that passed, or only shortens the countdown.
            SetLastLevel();
            double offtime = 0;
            DateTime saveTime = DateTime.Parse(DataTime);
            TimeSpan sp = DateTime.Now.Subtract(saveTime).Duration();
            DataTime = DateTime.Now.ToString("s");
            // A saved time later than now gives a negative offset. If that offset reaches the last
            // branch, the method returns with DataTime already reset to now.
            if (saveTime > DateTime.Now)
            {
                offtime = -sp.TotalSeconds;
            }
            else

            {
                offtime = sp.TotalSeconds;
            }

            // With zero strength maxTime is 0, so any positive gap takes the first branch, which
            // adds no experience and refills the countdown.
            double maxTime = Strength * CGlobleConfig.MaxEatTime;

            if (offtime > maxTime)
            {
                int num = CGlobleConfig.MaxGetExp * Strength;
                Exp += num;
                // Upgrade runs before Strength is set to 0, so a level-up log written inside it
                // still sees the old strength.
                Upgrade();
                Strength = 0;
                RecoverTime_ = CGlobleConfig.MaxEatTime;
                CGameData.Instance().GetWriteGameLogMgr().CreateDigestionLog(Strength,Exp);
                CGameData.Instance().SaveWriteGameLogData();
            }
            else if (offtime >= RecoverTime_)
            {
                int num = (int) ((offtime -  RecoverTime_)/ CGlobleConfig.MaxEatTime) + 1;
                int exp = CGlobleConfig.MaxGetExp * num;
                Exp += exp;
                Strength -= num;
                Debug.Log("消化");
                CGameData.Instance().GetWriteGameLogMgr().CreateDigestionLog(Strength,Exp);
                CGameData.Instance().SaveWriteGameLogData();
               

                // The new countdown is what remains of the interval in progress. With the numbers
                // above, 600 - (1400 % 600) = 400 seconds.
                RecoverTime_ = (float)(CGlobleConfig.MaxEatTime - (offtime - RecoverTime_) % CGlobleConfig.MaxEatTime);
                Upgrade();
            }
            else
            {
                if (offtime < 0)
                {
                    return;
                }
                RecoverTime_ -= (float)offtime;
            }
        }

        /// <summary>
        /// 更新时间回复体力
        /// </summary>
        public void UpdateRecoverTime()
        {
            RecoverTime_--;

            if (RecoverTime_ <= 0)
            {
                if (Strength > 0)
                {
                    Strength--;
                    RecoverTime_ = CGlobleConfig.MaxEatTime;

                    // Experience is only added below level 60, but strength is still consumed
                    // above it.
                    if (level_ < 60)
                    {
                        Exp += CGlobleConfig.MaxGetExp;
                        if (Exp >= Templete_.Exp)
                        {
                            Upgrade();

                            Messenger.Broadcast(ESystemEventType.EN_TANGSENG_PROPERTY_CHANGE);
                        }
                    }

                    CGameData.Instance().GetWriteGameLogMgr().CreateDigestionLog(Strength,Exp);
                    CGameData.Instance().SaveWriteGameLogData();

                    Messenger.Broadcast(ESystemEventType.EN_TANGSENG_EXP_CHANGE);
                    Messenger.Broadcast(ESystemEventType.EN_TANGSENG_STRENGTH_CHANGE);
                    // Stamping DataTime after each digestion makes a later ResetStrength measure
                    // only the time since this point.
                    DataTime = System.DateTime.Now.ToString("s");
                }
                else
                {
                    // With no strength left the countdown is held at 0, so every later tick lands
                    // here again. The first tick after strength is added digests at once.
                    RecoverTime_ = 0;
                }
            }
        }

        /// <summary>
        /// Turns stored experience into levels. While Exp reaches the current template's Exp, it
        /// subtracts that amount, raises Level, reloads the template, unlocks the level's skill,
        /// broadcasts and grants one property point. A template Exp of 0 marks the top. For
        /// example, level 1 needing 100 and level 2 needing 200 with Exp 250 ends at level 2 with
        /// Exp 150.
        /// </summary>
        public void Upgrade()
        {
            int lastLevel = level_;
            if (Templete_.Exp == 0)
            {
                return;
            }
            while (Exp >= Templete_.Exp)
            {
                Exp -= Templete_.Exp;
                Level += 1;
                InitTemplete();
                // The new level needs no experience, so the leftover Exp stays and the loop ends
                // after this level's rewards.
                if (Templete_.Exp == 0)
                {
                    if (Templete_.Skillid != 0)
                    {
                        SkillUnlockList[Templete_.Skillid - 1] = true;
                        Messenger.Broadcast(ESystemEventType.EN_TANGSENG_SKILL_CHANGE);
                    }
                    Messenger.Broadcast(ESystemEventType.EN_TANGSENG_LEVEL_CHANGE);

                    AddProperty(1);
                    break;
                }
                if (Templete_.Skillid != 0)
                {
                    SkillUnlockList[Templete_.Skillid - 1] = true;
                    Messenger.Broadcast(ESystemEventType.EN_TANGSENG_SKILL_CHANGE);
                }
                Messenger.Broadcast(ESystemEventType.EN_TANGSENG_LEVEL_CHANGE);
                AddProperty(1);
                //技能解锁

                UpdateSkillLock();
            }
            if (lastLevel != Level)
            {
                CGameData.Instance().GetWriteGameLogMgr().CreateLevelUpLog(Level - lastLevel,Level - lastLevel,Strength,Exp);
                ISingleton<CGameDataConfig>.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());
                CGameData.Instance().SaveWriteGameLogData();
            }
        } 

        /// <summary>
        /// Reloads the skill list and sets the flag of every skill whose NeedLevel is at most
        /// Level. Flags are never cleared, and a skill ID outside 1 to the flag count throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void UpdateSkillLock()
        {
            SkillList_ = ISingleton<CTangSengSkillConfig>.Instance().GetTangSengSkillList();

            for (int i = 0; i < SkillList_.Count; i++)
            {
                if (SkillList_[i].NeedLevel <= Level)
                {
                    SkillUnlockList[SkillList_[i].ID - 1] = true;
                }
            }
        }

        //使用体力资源
        public int UseGoods(int index)
        {
            // Returns -1 when strength is exactly at the cap, 0 when the index is past the list or
            // the count is 0, and otherwise the goods' strength amount. A negative index throws
            // ArgumentOutOfRangeException from the list.
            if (index < GoodsList.Count)
            {

                if (Strength == Templete_.MaxStrength)
                {
                    return -1;
                }
                else if (GoodsList[index].Number > 0)
                {
                    GoodsList[index].Number -- ;
                    
                    AddStrength(GoodsList[index].GetTemplete().Data_);
                    // The result is the template amount, not the gain after clamping: at strength
                    // 8, a cap of 10 and an amount of 5, it returns 5 while strength rises by 2.
                    int result = GoodsList[index].GetTemplete().Data_;
                    
                    List<CSellGoods> itemdatalist = new List<CSellGoods>();
                    
                    CSellGoods sell = new CSellGoods();
                    sell.item_id = GoodsList[index].ID;
                    sell.item_num = 1;
                    itemdatalist.Add(sell);

                    // Records one unit of this goods ID as used, then writes the data, saves and
                    // sends the game log, and counts daily task progress before the broadcast.
                    CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(12, string.Empty,
                        LitJson.JsonMapper.ToJson(itemdatalist), 0, 0, "[]", string.Empty);
                    // 写模型

                    ISingleton<CGameDataConfig>.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());
                    CGameData.Instance().SaveWriteGameLogData();

                    ISingleton<CNetWorkDataManager>.Instance().SendGameLog();

                    ISingleton<CDayTaskDataManager>.Instance().AddDataforType(EDayTaskType.EN_TANGSENG_BAOSHI,1);
                    Messenger.Broadcast(ESystemEventType.EN_TANGSENG_GOODS_CHANGE);
                    return result;

                    
                }
                
            
            }
            return 0;

        }
        //获取资源
        public void AddGoods(int id,int num)
        {
            // Adds num to every entry with this ID; a new entry is appended only when none exists,
            // and it skips the GetTemplete call the other builders make. Counts are not clamped,
            // so a negative num can take them below zero.
            bool flag = false;
            for (int i = 0; i < GoodsList.Count; i++)
            {
                if (GoodsList[i].ID == id)
                {
                    flag = true;
                    GoodsList[i].Number += num;
                }
            }
            if (!flag)
            {
                CGoodsData temp = new CGoodsData();
                temp.ID = id;
                temp.Number = num;
                GoodsList.Add(temp);
                
            }
        }

        //增加体力
        /// <summary>
        /// 增加体力，不超过体力上限
        /// </summary>
        public void AddStrength(int value)
        {
            // Clamps at the template's MaxStrength and logs the actual change, so 8 + 5 with a cap
            // of 10 logs 2. There is no lower clamp.
            int oldStrength = Strength;
            Strength += value;
            if (Strength > Templete_.MaxStrength)
            {
                Strength = Templete_.MaxStrength;
            }

            CGameData.Instance().GetWriteGameLogMgr().CreateFeedCompleteLog(Strength - oldStrength);

            Messenger.Broadcast(ESystemEventType.EN_TANGSENG_STRENGTH_CHANGE);
        }
        
        /// <summary>
        /// 判断体力是否已达上限
        /// </summary>
        public bool IsMaxStrength()
        {
            return Strength == Templete_.MaxStrength ? true : false;
        }
        /// <summary>
        /// 增加属性点
        /// </summary>
        public void AddProperty(int count = 1)
        {
            PropertyCount += count;
            Messenger.Broadcast(ESystemEventType.EN_TANGSENG_PROPERTY_CHANGE);
        }
        /// <summary>
        /// 扣除属性点
        /// </summary>
        public void DeleteProperty(int count = 1)
        {
            PropertyCount -= count;
            // Going below zero clamps the count to 0 without a broadcast; any other change is
            // broadcast.
            if (PropertyCount < 0)
            { PropertyCount = 0; }
            else
            {
                Messenger.Broadcast(ESystemEventType.EN_TANGSENG_PROPERTY_CHANGE);
            }
        }
        #endregion

    }
}
