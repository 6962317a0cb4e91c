/*
 * Level record made mostly of public fields: scene ID, level, tower limit, type, wave count, time
 * limit, difficulty factor, boss count, a CSceneMap layout, and lists of nature, required,
 * recommended and reward IDs, tasks and enemies. Only the gold amount is held as ObscuredInt,
 * reached through the GetGold property at the end of the class.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Calratec
{
    /// <summary>
    /// 关卡数据结构
    /// </summary>
    public class CSceneData
    {    
        #region Public Data

        // 唯一标识符
        public int ID;

        // 场景ID
        public int SceneID;

        // 场景等级
        public int Level;

        // 当前最大塔数
        public int MaxTower;

        // 场景类型
        public ESceneType SceneType;

        //本张地图是否随机塔
        public bool isRandomTower;

        // 场景最大波数
        public int MaxWave;

        // 关卡时间限制
        public float LimitTime_;

        // 最大可领取
        private ObscuredInt getGold_;

        // 怪物屬性增幅
        public float MapDiff;

        // 随机Boss数量
        public int RandomBossNum;

        /// <summary>
        /// Every list field here stays null until assigned, because nothing in the class creates
        /// them.
        /// </summary>
        public List<int> NatureList_;

        public CSceneMap SceneMap_;

        public string strDesc;

        public List<int> MustTowerList_;

        public List<int> RewardList_;

        public List<CTaskData> TaskList_;

        #region 地图传送点
        public List<int> TransmitPoints_;
        #endregion
        #region Logic Circle
        //回合制新增属性
        public int RoadLength_ = 0;
        #region 推荐塔

        /// <summary>
        /// Four separate recommendation lists, written with the fully qualified List type.
        /// </summary>
        public System.Collections.Generic.List<int> RecommendTower_1_;
        public System.Collections.Generic.List<int> RecommendTower_2_;
        public System.Collections.Generic.List<int> RecommendTower_3_;
        public System.Collections.Generic.List<int> RecommendTower_4_;
        #endregion
        #endregion

        public List<ClevelEnemyData> EnemyList_;

        #endregion

        /// <summary>
        /// Property over getGold_, converting implicitly between ObscuredInt and int.
        /// </summary>
        public int GetGold
        {
            get { return getGold_; }
            set { getGold_ = value; }
        }
    }
}
