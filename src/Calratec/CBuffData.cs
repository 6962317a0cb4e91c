/*
 * Describes one buff as a set of public fields with defaults: the sending object, timing values, a
 * range shape, rate values, effect prefab names and an optional follow-up buff.
 */
using UnityEngine;
using LitJson;

namespace Calratec
{
    /// <summary>
    /// 效果数据 
    /// </summary>
    public class CBuffData
    {
        //发送者
        public CObject FromAction_ = null;
        //持续时间
        public float ContinueTime_ = 0;

        public EBuffType Type_ = EBuffType.Normal;

        public EBuffContinueKind BCKind_ = EBuffContinueKind.None;

        public EBuffRangeType RangeType_ = EBuffRangeType.Single;

        public float Range_ = 0;

        public bool IsRate_ = false;

        public float Rate_ = 0;

        public float SkillRate_ = 0;

        public float IntervalTime_ = 0;

        public float OnceTime_ = 0;

        /// <summary>
        /// Null by default; when set, it points to another CBuffData, so buffs can form a chain
        /// that ends where this field is null.
        /// </summary>
        public CBuffData NextBuffData_ = null;

        public Vector3 Offset;

        public bool isRotate_ = false;
        public Vector3 Angle;
        //buff行为(破冰塔)
        public CBuffAction CurBuffAction_ = null;
        //怪物技能.
        public EEnemySkillType EnemyBuff_ = EEnemySkillType.None;

        /// <summary>
        /// Starts at 1 rather than 0, unlike the other numeric fields here.
        /// </summary>
        public float BuffValue_ = 1;

        /// <summary>
        /// The three prefab names start as the empty string rather than null.
        /// </summary>
        public string SkillAttackPrefab_ = string.Empty;

        public string SkillHitPrefab_ = string.Empty;

        public string SkillContiPrefab_ = string.Empty;

        public GameObject Obj = null;

        public float NatrueRate_ = 0;

        public bool IsSKillBuff_ = false;
    }
}
