/*
 * Provides combat math and dispatches skill buffs for towers. Ishappen rolls a probability, and
 * GetHurtStrike and TowerSkillDamage derive damage factors. The two DamageByRange methods copy the
 * fields of a CBuffData into a new buff for each target and broadcast it inside an SBattleDamage
 * as EN_TOWER_SKILL_BUFF. In both paths, CNatureAction targets get scaled or filtered buffs. The
 * class keeps no state of its own.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Calratec;

namespace Calratec
{
    public class CSkillDataManager : ISingleton<CSkillDataManager>
    {
        public CSkillDataManager()
        { }

        /// <summary>
        /// Scales prop to parts per 100000 and compares it with a uniform integer from 0 to 99999,
        /// since int Random.Range excludes its upper bound. Example: prop 0.25 gives 25000, which
        /// is true for 25000 of the rolls, or 25%. A prop of 1 or more is always true, and 0 or
        /// less is never true.
        /// </summary>
        public bool Ishappen(float prop)
        {
            int num = (int)(100000f * prop);
            int num2 = UnityEngine.Random.Range(0, 100000);
            if (num > num2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Example: 3 gives 2.
        /// </summary>
        public int CritHurt(int critvalue)
        {
            return critvalue - 1;
        }

        /// <summary>
        /// The factor is 200 divided by defense reduced by the fraction precent and by count, with
        /// the divisor floored at 150, so the factor is at most about 1.33. Example: defense 100,
        /// precent 0.5 and count 10 give 240 and a factor of about 0.83. Defense 0 with count 100
        /// gives 100, which is clamped to 150.
        /// </summary>
        public float GetHurtStrike(int defense, float precent, int count)
        {
            float num = 200.0f / Math.Max(150f, 200 + defense * (1.0f - precent) - count);
            return num;
        }

        /// <summary>
        /// Goes through the singleton instance rather than this, and GetHurt returns its input
        /// unchanged, so the result equals damage.
        /// </summary>
        public int CheckHurt(int damage)
        {
            int num = 0;
            num = ISingleton<CSkillDataManager>.Instance().GetHurt(damage);
            return num;
        }

        public int GetHurt(int hurt)
        {
            return hurt;
        }

        /// <summary>
        /// Builds a new buff from data's fields for one target and forces Range_ to 0.04 and
        /// RangeType_ to Single. NextBuffData_ ends up as the same object that data refers to.
        /// </summary>
        public void DamageByRangeSinge(CObject target, CBuffData data, CObject from)
        {
            SBattleDamage sBattleDamage = new SBattleDamage();
            sBattleDamage.FromAction = from;
            sBattleDamage.ToAction = target;
            sBattleDamage.Buff = new CBuffData();
            sBattleDamage.Buff.Type_ = data.Type_;
            sBattleDamage.Buff.BCKind_ = data.BCKind_;
            sBattleDamage.Buff.BuffValue_ = data.BuffValue_;
            sBattleDamage.Buff.ContinueTime_ = data.ContinueTime_;
            sBattleDamage.Buff.FromAction_ = data.FromAction_;
            sBattleDamage.Buff.IntervalTime_ = data.IntervalTime_;
            sBattleDamage.Buff.IsRate_ = data.IsRate_;
            sBattleDamage.Buff.Rate_ = data.Rate_;
            sBattleDamage.Buff.OnceTime_ = data.OnceTime_;
            sBattleDamage.Buff.Range_ = 0.04f;
            sBattleDamage.Buff.SkillAttackPrefab_ = data.SkillAttackPrefab_;
            sBattleDamage.Buff.SkillContiPrefab_ = data.SkillContiPrefab_;
            sBattleDamage.Buff.SkillHitPrefab_ = data.SkillHitPrefab_;
            sBattleDamage.Buff.RangeType_ = EBuffRangeType.Single;
            sBattleDamage.Buff.Obj = data.Obj;
            sBattleDamage.Buff.Offset = data.Offset;
            sBattleDamage.Buff.Angle = data.Angle;
            sBattleDamage.Buff.CurBuffAction_ = data.CurBuffAction_;
            sBattleDamage.Buff.EnemyBuff_ = data.EnemyBuff_;
            sBattleDamage.Buff.Obj = data.Obj;
            sBattleDamage.Buff.NatrueRate_ = data.NatrueRate_;
            sBattleDamage.Buff.SkillRate_ = data.SkillRate_;
            sBattleDamage.Buff.IsSKillBuff_ = data.IsSKillBuff_;
            sBattleDamage.Buff.NextBuffData_ = new CBuffData();
            sBattleDamage.Buff.NextBuffData_ = data.NextBuffData_;
            // Skill buffs on CNatureAction targets are scaled by NatrueRate_ and have SkillRate_
            // set to zero. For example, BuffValue_ 10 with NatrueRate_ 0.05 gives 0.5.
            if (sBattleDamage.Buff.IsSKillBuff_ && target is CNatureAction)
            {
                sBattleDamage.Buff.BuffValue_ = sBattleDamage.Buff.BuffValue_ * data.NatrueRate_;
                sBattleDamage.Buff.SkillRate_ = 0f;
            }
            // Sent only when the buff has at least one point of value or a positive duration, so
            // the 0.5 example with ContinueTime_ 0 is dropped.
            if (sBattleDamage.Buff.BuffValue_ >= 1f || sBattleDamage.Buff.ContinueTime_ > 0f)
            {
                Messenger.Broadcast<SBattleDamage>((Enum)ETowerEventType.EN_TOWER_SKILL_BUFF, sBattleDamage);
            }
        }

        /// <summary>
        /// Only targets strictly closer than range to pos are hit, so a target exactly at range is
        /// excluded.
        /// </summary>
        public void DamageByRangeGroup(List<CObject> AttackList, CBuffData data, float range, Vector3 pos, CObject from)
        {
            for (int i = 0; i < AttackList.Count; i++)
            {
                // Starting at range means a null entry, or one with no Obj, fails the num < range
                // test and is skipped without being dereferenced.
                float num = range;
                if (AttackList[i] != null && AttackList[i].Obj != null)
                {
                    num = Vector3.Distance(AttackList[i].Obj.transform.position, pos);
                }
                if (num < range)
                {
                    // CNatureAction targets only receive Normal buffs of kind LifeDec, with no
                    // follow-up buff and SkillRate_ set to zero.
                    if (AttackList[i] is CNatureAction)
                    {
                        if (data.Type_ == EBuffType.Normal && data.BCKind_ == EBuffContinueKind.LifeDec)
                        {
                            SBattleDamage sBattleDamage = new SBattleDamage();
                            sBattleDamage.FromAction = from;
                            sBattleDamage.ToAction = AttackList[i];
                            sBattleDamage.Buff = new CBuffData();
                            sBattleDamage.Buff.Type_ = data.Type_;
                            sBattleDamage.Buff.BCKind_ = data.BCKind_;
                            sBattleDamage.Buff.BuffValue_ = data.BuffValue_;
                            sBattleDamage.Buff.ContinueTime_ = data.ContinueTime_;
                            sBattleDamage.Buff.FromAction_ = data.FromAction_;
                            sBattleDamage.Buff.IntervalTime_ = data.IntervalTime_;
                            sBattleDamage.Buff.IsRate_ = data.IsRate_;
                            sBattleDamage.Buff.Range_ = 0.04f;
                            sBattleDamage.Buff.OnceTime_ = data.OnceTime_;
                            sBattleDamage.Buff.SkillAttackPrefab_ = data.SkillAttackPrefab_;
                            sBattleDamage.Buff.SkillContiPrefab_ = data.SkillContiPrefab_;
                            sBattleDamage.Buff.SkillHitPrefab_ = data.SkillHitPrefab_;
                            sBattleDamage.Buff.RangeType_ = EBuffRangeType.Single;
                            sBattleDamage.Buff.Offset = data.Offset;
                            sBattleDamage.Buff.Angle = data.Angle;
                            sBattleDamage.Buff.CurBuffAction_ = data.CurBuffAction_;
                            sBattleDamage.Buff.EnemyBuff_ = data.EnemyBuff_;
                            sBattleDamage.Buff.Obj = data.Obj;
                            sBattleDamage.Buff.NatrueRate_ = data.NatrueRate_;
                            sBattleDamage.Buff.SkillRate_ = 0f;
                            sBattleDamage.Buff.IsSKillBuff_ = data.IsSKillBuff_;
                            sBattleDamage.Buff.NextBuffData_ = null;
                            if (sBattleDamage.Buff.IsSKillBuff_)
                            {
                                // Scaling reads from data, so it gives the same value as the
                                // single-target formula.
                                sBattleDamage.Buff.BuffValue_ = data.BuffValue_ * data.NatrueRate_;
                            }
                            // Uses the same threshold as the single-target path.
                            if (sBattleDamage.Buff.BuffValue_ >= 1f || sBattleDamage.Buff.ContinueTime_ > 0f)
                            {
                                Messenger.Broadcast<SBattleDamage>((Enum)ETowerEventType.EN_TOWER_SKILL_BUFF,
                                                                   sBattleDamage);
                            }
                        }
                    }
                    else
                    {
                        // Other targets get an unscaled copy that is broadcast with no threshold
                        // check, so even a buff with zero value and zero duration is sent.
                        SBattleDamage sBattleDamage2 = new SBattleDamage();
                        sBattleDamage2.FromAction = from;
                        sBattleDamage2.ToAction = AttackList[i];
                        if (sBattleDamage2.Buff == null)
                        {
                            sBattleDamage2.Buff = new CBuffData();
                        }
                        sBattleDamage2.Buff.Type_ = data.Type_;
                        sBattleDamage2.Buff.BCKind_ = data.BCKind_;
                        sBattleDamage2.Buff.BuffValue_ = data.BuffValue_;
                        sBattleDamage2.Buff.ContinueTime_ = data.ContinueTime_;
                        sBattleDamage2.Buff.FromAction_ = data.FromAction_;
                        sBattleDamage2.Buff.IntervalTime_ = data.IntervalTime_;
                        sBattleDamage2.Buff.IsRate_ = data.IsRate_;
                        sBattleDamage2.Buff.OnceTime_ = data.OnceTime_;
                        sBattleDamage2.Buff.Range_ = 0.04f;
                        sBattleDamage2.Buff.SkillAttackPrefab_ = data.SkillAttackPrefab_;
                        sBattleDamage2.Buff.SkillContiPrefab_ = data.SkillContiPrefab_;
                        sBattleDamage2.Buff.SkillHitPrefab_ = data.SkillHitPrefab_;
                        sBattleDamage2.Buff.RangeType_ = EBuffRangeType.Single;
                        sBattleDamage2.Buff.Offset = data.Offset;
                        sBattleDamage2.Buff.Angle = data.Angle;
                        sBattleDamage2.Buff.CurBuffAction_ = data.CurBuffAction_;
                        sBattleDamage2.Buff.EnemyBuff_ = data.EnemyBuff_;
                        sBattleDamage2.Buff.Obj = data.Obj;
                        sBattleDamage2.Buff.NatrueRate_ = data.NatrueRate_;
                        sBattleDamage2.Buff.SkillRate_ = data.SkillRate_;
                        sBattleDamage2.Buff.BuffValue_ = data.BuffValue_;
                        sBattleDamage2.Buff.IsSKillBuff_ = data.IsSKillBuff_;
                        sBattleDamage2.Buff.NextBuffData_ = new CBuffData();
                        sBattleDamage2.Buff.NextBuffData_ = data.NextBuffData_;
                        Messenger.Broadcast<SBattleDamage>((Enum)ETowerEventType.EN_TOWER_SKILL_BUFF,
                                                           sBattleDamage2);
                    }
                }
            }
        }

        /// <summary>
        /// The base is iWave plus 3 times the scene type divided by 3 in integer division. Example:
        /// scene type value 5 gives 1, so the base is iWave + 3. At wave 2 with value10 2 and
        /// value1 1.5, that is 4 × 5² × 1.5 = 150. Scene types 0 to 2 add nothing, and 3 to 5 add
        /// 3.
        /// </summary>
        public float TowerSkillDamage(int level, float value1, float value10)
        {
            int num = (int)ISingleton<CGameSceneControl>.instance.SceneData_.SceneType;
            int iWave = ISingleton<CGameSceneControl>.Instance().iWave;
            float num2 = 4f * Mathf.Pow(iWave + 3 * (num / 3), value10) * value1;
            // Scene ID 0 multiplies the result by 100.
            if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID == 0)
            {
                num2 *= 100f;
            }
            return num2;
        }
    }
}
