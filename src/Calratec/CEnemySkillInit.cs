/*
 * Turns an enemy's configured skill into buff messages at set moments of its life: before and
 * after it is hit, before, during and after death, and for standing halo effects. Each public
 * stage method looks up the skill record by the enemy's SkillType_, applies the shared use-count
 * gate, then picks a private Init method by skill type. Every Init method fills a new
 * SBattleDamage with a CBuffData, sometimes chained through NextBuffData_, and broadcasts it
 * through Messenger, so the listeners of those events apply the effect. Group skills read the live
 * enemy list from CObjectDataManager, and FindHalo, CheckHalo and CheckCureOtherEnemy keep halo
 * buffs in step as that list changes.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Calratec
{
    /// <summary>
    /// Reached as a singleton through ISingleton and holds no fields of its own, so every call
    /// works only from its arguments, the skill config and the shared managers.
    /// </summary>
    public class CEnemySkillInit : ISingleton<CEnemySkillInit>
    {
        /// <summary>
        /// ////////////////////////////受击前////////////////////////////
        /// </summary>
        public bool BeforeInjuryInit(CEnemyAction enemyAction, SBattleDamage enemySkillType)
        {
            // The record is keyed by the enemy's own skill type, so a High variant reads its own
            // record and runs the same case code as the base skill, differing only through its
            // parameters and prefabs.
            CEnemySkillData enemySkill = GetCEnemySkillData(enemyAction.SkillType_);
            if (enemySkill != null)
            {
                // An AllSkillUseNum_ of -1 passes whatever CurSkillUseNum_ holds; otherwise the
                // limit must be positive and above the count used. With a limit of 3, a used count
                // of 2 passes and 3 fails, and a limit of 0 never passes. CurSkillUseNum_ is read
                // here but never changed in this class.
                if (enemyAction.AllSkillUseNum_ == -1 || (enemyAction.AllSkillUseNum_ > 0 && enemyAction.AllSkillUseNum_ > enemyAction.CurSkillUseNum_))
                {
                    switch (enemyAction.SkillType_)
                    {
                        case EEnemySkillType.Dodge:
                        case EEnemySkillType.HighDodge:
                            {
                                // Both the parameter-count guard and the Ishappen result on the
                                // first parameter must hold; if either fails, nothing is broadcast
                                // and the caller gets false.
                                if (enemySkill.ParameterList_.Count > 0 && ISingleton<CSkillDataManager>.Instance().Ishappen(enemySkill.ParameterList_[0]))
                                {
                                    // The enemy is both source and target, as with every self
                                    // skill in this class.
                                    InitDodge(enemyAction, enemyAction, enemySkill);
                                    return true;
                                }
                                else
                                    return false;
                            }
                        case EEnemySkillType.Shield:
                        case EEnemySkillType.HighShield:
                            {
                                // Shield has no condition beyond the use-count gate, so it fires
                                // on every call while that gate passes.
                                InitShield(enemyAction, enemyAction, enemySkill);
                                return true;
                            }
                        case EEnemySkillType.AttributeImmune:
                            {
                                // Only damage whose source is a tower can be resisted; damage from
                                // any other source type returns false.
                                if (enemySkillType.FromAction is CTowerAction)
                                {
                                    CTowerAction attr = enemySkillType.FromAction as CTowerAction;
                                    // Immunity holds only when the tower template's attribute
                                    // equals the enemy template's attribute, compared as ints; a
                                    // differing attribute returns false with nothing broadcast.
                                    if (attr != null && (int)attr.Data.GetTemplete().Attribute_ == (int)enemyAction.Data_.templete_.Attribute_)
                                    {
                                        // The tower is passed on so the buff can record it as
                                        // FromAction_.
                                        InitAttributeImmune(enemyAction, enemyAction, enemySkill, attr);
                                        return true;
                                    }
                                }
                                return false;
                            }
                        default:
                            // Skill types handled at other stages land here and return false.
                            return false;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// ////////////////////////////受击后////////////////////////////
        /// </summary>
        public bool AfterInjuryInit(CEnemyAction enemyAction, SBattleDamage enemySkillType)
        {
            // Same lookup and gate as BeforeInjuryInit; the HP tests below read the enemy's
            // current HP.
            CEnemySkillData enemySkill = GetCEnemySkillData(enemyAction.SkillType_);
            if (enemySkill != null)
            {
                if (enemyAction.AllSkillUseNum_ == -1 || (enemyAction.AllSkillUseNum_ > 0 && enemyAction.AllSkillUseNum_ > enemyAction.CurSkillUseNum_))
                {
                    switch (enemyAction.SkillType_)
                    {
                        case EEnemySkillType.Teleport:
                            {
                                // Teleport has no condition beyond the gate, so it fires on every
                                // call while the gate passes.
                                InitTeleport(enemyAction, enemyAction, enemySkill);
                                return true;
                            }
                        case EEnemySkillType.Enrage:
                        case EEnemySkillType.HighEnrage:
                            {
                                // Fires only while HP is strictly below HPMax times the first
                                // parameter: with HPMax 1000 and 0.3 it fires at HP 299 but not at
                                // 300. The first parameter is spent on this threshold, which is
                                // why InitEnrage takes its rate from the second.
                                if (enemySkill.ParameterList_.Count > 0 && enemyAction.HP < enemyAction.HPMax * enemySkill.ParameterList_[0])
                                {
                                    InitEnrage(enemyAction, enemyAction, enemySkill);
                                    return true;
                                }
                                else
                                    return false;
                            }
                        case EEnemySkillType.Defense:
                        case EEnemySkillType.HighDefense:
                            {
                                // Same threshold test as Enrage; because the first parameter is
                                // the threshold, InitDefense reads its reduction rate from the
                                // second.
                                if (enemySkill.ParameterList_.Count > 0 && enemyAction.HP < enemyAction.HPMax * enemySkill.ParameterList_[0])
                                {
                                    InitDefense(enemyAction, enemyAction, enemySkill);
                                    return true;
                                }
                                else
                                    return false;
                            }
                        case EEnemySkillType.ScorpionVenom:
                            {
                                // The enemy is the source and whatever dealt the damage becomes
                                // the target, so the venom buff is aimed at the attacker.
                                InitScorpionVenom(enemyAction, enemySkillType.FromAction, enemySkill);
                                return true;
                            }
                        case EEnemySkillType.Submerge:
                            {
                                // Same HP threshold on the first parameter; the duration comes
                                // from the third and fourth parameters, read in InitSubmerge.
                                if (enemySkill.ParameterList_.Count > 0 && enemyAction.HP < enemyAction.HPMax * enemySkill.ParameterList_[0])
                                {
                                    // Only a tower attacker can trigger the submerge; any other
                                    // attacker returns false even below the threshold.
                                    CTowerAction attacker = enemySkillType.FromAction as CTowerAction;
                                    if (attacker != null)
                                    {
                                        // The attacking tower is passed along because InitSubmerge
                                        // names it as the source of the Hide buff.
                                        InitSubmerge(enemyAction, enemyAction, enemySkill, attacker);
                                        return true;
                                    }
                                }
                                return false;
                            }
                        default:
                            return false;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// ////////////////////////////死亡前////////////////////////////
        /// </summary>
        public bool BeforeDeadInit(CEnemyAction enemyAction, SBattleDamage enemySkillType)
        {
            // Same lookup and gate for the stage just before death; only Kaiten and Unyielding
            // respond here.
            CEnemySkillData enemySkill = GetCEnemySkillData(enemyAction.SkillType_);
            if (enemySkill != null)
            {
                if (enemyAction.AllSkillUseNum_ == -1 || (enemyAction.AllSkillUseNum_ > 0 && enemyAction.AllSkillUseNum_ > enemyAction.CurSkillUseNum_))
                {
                    switch (enemyAction.SkillType_)
                    {
                        case EEnemySkillType.Kaiten:
                            {
                                // Returns true even when InitKaiten sends nothing because the
                                // skill has fewer than two parameters.
                                InitKaiten(enemyAction, enemyAction, enemySkill);
                                return true;
                            }
                        case EEnemySkillType.Unyielding:
                            {
                                // Sends an Undead buff on the enemy itself, lasting for the
                                // road-length formula worked out in InitUnyielding.
                                InitUnyielding(enemyAction, enemyAction, enemySkill);
                                return true;
                            }
                        default:
                            return false;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// ////////////////////////////死亡在时////////////////////////////
        /// </summary>
        public bool IsExistInDeadInit(CEnemyAction enemyAction)
        {
            // Answers whether InDeadInit would act, with the same lookup, gate and skill list, but
            // broadcasts nothing, so a caller can ask before triggering. The two switches must
            // list the same skill types or the answer and the action disagree.
            CEnemySkillData enemySkill = GetCEnemySkillData(enemyAction.SkillType_);
            if (enemySkill != null)
            {
                if (enemyAction.AllSkillUseNum_ == -1 || (enemyAction.AllSkillUseNum_ > 0 && enemyAction.AllSkillUseNum_ > enemyAction.CurSkillUseNum_))
                {
                    switch (enemyAction.SkillType_)
                    {
                        case EEnemySkillType.Metamorphosis:
                            {
                                return true;
                            }
                        case EEnemySkillType.Nirvana:
                        case EEnemySkillType.HighNirvana:
                            {
                                return true;
                            }
                        case EEnemySkillType.Resurgence:
                        case EEnemySkillType.HighResurgence:
                            {
                                return true;
                            }
                        default:
                            return false;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// ////////////////////////////死亡在时////////////////////////////
        /// </summary>
        public bool InDeadInit(CEnemyAction enemyAction)
        {
            // Acting twin of IsExistInDeadInit; each case sends a Resurrection chain built in the
            // matching Init method.
            CEnemySkillData enemySkill = GetCEnemySkillData(enemyAction.SkillType_);
            if (enemySkill != null)
            {
                if (enemyAction.AllSkillUseNum_ == -1 || (enemyAction.AllSkillUseNum_ > 0 && enemyAction.AllSkillUseNum_ > enemyAction.CurSkillUseNum_))
                {
                    switch (enemyAction.SkillType_)
                    {
                        case EEnemySkillType.Metamorphosis:
                            {
                                // Metamorphosis sends a four-link chain: Resurrection,
                                // TeleportStart, a flat life refill to HPMax and a speed rate.
                                InitMetamorphosis(enemyAction, enemyAction, enemySkill);
                                return true;
                            }
                        case EEnemySkillType.Nirvana:
                        case EEnemySkillType.HighNirvana:
                            {
                                // Nirvana sends Resurrection followed by a life rate from the
                                // first parameter.
                                InitNirvana(enemyAction, enemyAction, enemySkill);
                                return true;
                            }
                        case EEnemySkillType.Resurgence:
                        case EEnemySkillType.HighResurgence:
                            {
                                // Resurgence sends a continuing Resurrection lasting the first
                                // parameter, then a life rate from the second.
                                InitResurgence(enemyAction, enemyAction, enemySkill);
                                return true;
                            }
                        default:
                            return false;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// ////////////////////////////死亡后////////////////////////////
        /// </summary>
        public bool AfterDeadInit(CEnemyAction enemyAction)
        {
            // Same lookup and gate for the stage after death; Treasure acts on the dead enemy,
            // Blessing on the others.
            CEnemySkillData enemySkill = GetCEnemySkillData(enemyAction.SkillType_);
            if (enemySkill != null)
            {
                if (enemyAction.AllSkillUseNum_ == -1 || (enemyAction.AllSkillUseNum_ > 0 && enemyAction.AllSkillUseNum_ > enemyAction.CurSkillUseNum_))
                {
                    switch (enemyAction.SkillType_)
                    {
                        case EEnemySkillType.Treasure:
                        case EEnemySkillType.HighTreasure:
                            {
                                // The gold amount is the first parameter, applied with the dead
                                // enemy as both source and target.
                                InitTreasure(enemyAction, enemyAction, enemySkill);
                                return true;
                            }
                        case EEnemySkillType.Blessing:
                            {
                                // The live list from CObjectDataManager; the loop skips the dead
                                // enemy by reference, and if it is the only entry nothing is sent
                                // yet the method still returns true.
                                System.Collections.Generic.List<CEnemyAction> listEnemy = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
                                for (int i = 0; i < listEnemy.Count; i++)
                                {
                                    if (listEnemy[i] != enemyAction)
                                    {
                                        InitBlessing(enemyAction, listEnemy[i], enemySkill);
                                    }
                                }
                                return true;
                            }
                        default:
                            return false;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// ////////////////////////////光环技能////////////////////////////
        /// </summary>
        public bool HaloInit(CEnemyAction enemyAction)
        {
            // Sends the standing effects, whose ContinueTime_ is 0, split by target: Rebirth,
            // Armor and Bully go to the carrier only, Cure to every enemy in the list including
            // the carrier, GreatLordFate and WarDrum to every enemy except the carrier.
            CEnemySkillData enemySkill = GetCEnemySkillData(enemyAction.SkillType_);
            if (enemySkill != null)
            {
                if (enemyAction.AllSkillUseNum_ == -1 || (enemyAction.AllSkillUseNum_ > 0 && enemyAction.AllSkillUseNum_ > enemyAction.CurSkillUseNum_))
                {
                    switch (enemyAction.SkillType_)
                    {
                        case EEnemySkillType.Rebirth:
                        case EEnemySkillType.HighRebirth:
                            {
                                // A repeating life rate on the carrier itself.
                                InitRebirth(enemyAction, enemyAction, enemySkill);
                                return true;
                            }
                        case EEnemySkillType.Cure:
                        case EEnemySkillType.HighCure:
                            {
                                System.Collections.Generic.List<CEnemyAction> listEnemy = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
                                for (int i = 0; i < listEnemy.Count; i++)
                                {
                                    // The carrier is not skipped, so it heals itself too; InitCure
                                    // gives it a different prefab from the others.
                                    InitCure(enemyAction, listEnemy[i], enemySkill);
                                }
                                return true;
                            }
                        case EEnemySkillType.Armor:
                        case EEnemySkillType.HighArmor:
                            {
                                // A flat damage reduction on the carrier itself.
                                InitArmor(enemyAction, enemyAction, enemySkill);
                                return true;
                            }
                        case EEnemySkillType.Bully:
                            {
                                InitBully(enemyAction, enemyAction, enemySkill);
                                return true;
                            }
                        case EEnemySkillType.GreatLordFate:
                            {
                                System.Collections.Generic.List<CEnemyAction> listEnemy = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
                                for (int i = 0; i < listEnemy.Count; i++)
                                {
                                    // The carrier is skipped, so the Undead buff goes only to the
                                    // other enemies.
                                    if (listEnemy[i] != enemyAction)
                                    {
                                        InitGreatLordFate(enemyAction, listEnemy[i], enemySkill);
                                    }
                                }
                                return true;
                            }
                        case EEnemySkillType.WarDrum:
                            {
                                System.Collections.Generic.List<CEnemyAction> listEnemy = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
                                for (int i = 0; i < listEnemy.Count; i++)
                                {
                                    if (listEnemy[i] != enemyAction)
                                    {
                                        // Each InitWarDrum call also tries to play the attack
                                        // effect on the carrier, but OnPlaySkillAttackBuff spawns
                                        // it only once thanks to the ExistEffect_ check.
                                        InitWarDrum(enemyAction, listEnemy[i], enemySkill);
                                    }
                                }
                                return true;
                            }
                        default:
                            return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Gives one enemy the halo of an enemy already in the list. It scans in list order and
        /// stops at the first enemy carrying GreatLordFate or WarDrum, so only one halo is applied
        /// even when several carriers exist, and returns false when none is found. Unlike HaloInit
        /// it applies no use-count gate.
        /// </summary>
        public bool FindHalo(CEnemyAction enemyAction)
        {
            System.Collections.Generic.List<CEnemyAction> listEnemy = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
            for (int i = 0; i < listEnemy.Count; i++)
            {
                CEnemySkillData enemySkill = GetCEnemySkillData(listEnemy[i].SkillType_);
                if (enemySkill != null)
                {
                    // The carrier is the source, as in HaloInit, so the buff matches one sent when
                    // the carrier's halo started.
                    if (listEnemy[i].SkillType_ == EEnemySkillType.GreatLordFate)
                    {
                        InitGreatLordFate(listEnemy[i], enemyAction, enemySkill);
                        return true;
                    }

                    if (listEnemy[i].SkillType_ == EEnemySkillType.WarDrum)
                    {
                        InitWarDrum(listEnemy[i], enemyAction, enemySkill);
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 检查是否存在在场光环BUFF
        /// </summary>
        public void CheckHalo(CEnemyAction enemyAction)
        {
            // Only the halo types listed in IsExistHalo are checked; any other skill type returns
            // at once.
            if (IsExistHalo(enemyAction.SkillType_))
            {
                bool isHalo = false;
                System.Collections.Generic.List<CEnemyAction> listEnemy = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
                for (int i = 0; i < listEnemy.Count; i++)
                {
                    // Equality is on the exact skill type, so a HighCure carrier does not count as
                    // another Cure carrier, and the reverse.
                    if (listEnemy[i] != enemyAction && listEnemy[i].SkillType_ == enemyAction.SkillType_)
                    {
                        isHalo = true;
                        break;
                    }
                }
                // Removal is broadcast only when no other enemy carries the same skill: with two
                // WarDrum carriers, removing one leaves the buff on the rest.
                if (!isHalo)
                {
                    for (int i = 0; i < listEnemy.Count; i++)
                    {
                        if (listEnemy[i] != enemyAction)
                        {
                            // One delete message goes to each enemy in the list other than the one
                            // passed in, naming the halo's skill type.
                            Messenger.Broadcast<EEnemySkillType, CEnemyAction>(EEnemyEventType.EN_ENEMY_DELETE_HALOSKILL, enemyAction.SkillType_, listEnemy[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lists the skill types CheckHalo treats as shared halos; Rebirth, Armor and Bully, though
        /// also sent from HaloInit, are not listed and target only the carrier.
        /// </summary>
        private bool IsExistHalo(EEnemySkillType skillType)
        {
            switch (skillType)
            {
                case EEnemySkillType.GreatLordFate:
                case EEnemySkillType.WarDrum:
                case EEnemySkillType.Cure:
                case EEnemySkillType.HighCure:
                    return true;
                default:
                    return false;
            }
        }
        //////////////////////////////////////////////一心不可二用//////////////////////////////////////////////
        /// <summary>
        /// ////////////////////////////闪现////////////////////////////
        /// </summary>
        private void InitTeleport(CObject from, CObject to, CEnemySkillData EnemySkill)
        {
            // Every Init method follows this shape: a new SBattleDamage carries source, target and
            // one CBuffData, and the filled record is broadcast once at the end.
            SBattleDamage damage = new SBattleDamage();
            damage.FromAction = from;
            damage.ToAction = to;
            damage.Buff = new CBuffData();
            damage.Buff.Type_ = EBuffType.Normal;
            damage.Buff.BCKind_ = EBuffContinueKind.TeleportForward;
            damage.Buff.RangeType_ = EBuffRangeType.Single;
            damage.Buff.IsRate_ = false;
            // Distance is road length times the first parameter plus the second: with iRoadLength
            // 50, 0.1 and 2 it is 7. With fewer than two parameters BuffValue_ keeps its default.
            if (EnemySkill.ParameterList_.Count > 1)
                damage.Buff.BuffValue_ = ISingleton<CGameSceneControl>.Instance().iRoadLength * EnemySkill.ParameterList_[0] + EnemySkill.ParameterList_[1];
            damage.Buff.ContinueTime_ = -1.0f;
            damage.Buff.SkillHitPrefab_ = EnemySkill.SkillHitPrefab_;
            damage.Buff.OnceTime_ = 1f;
            damage.Buff.isRotate_ = true;
            // A 180 degree turn about the Y axis, used together with isRotate_ set just above.
            damage.Buff.Angle = new Vector3(0f, 180f, 0f);
            // The config ID is cast back to the skill enum; GetCEnemySkillData looks records up by
            // the enum's int value, so the buff names the same skill that fired.
            damage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, damage);
        }
        /// <summary>
        /// ////////////////////////////重生(转换)////////////////////////////
        /// </summary>
        private void InitMetamorphosis(CObject from, CObject to, CEnemySkillData EnemySkill)
        {
            // Builds a chain through NextBuffData_ whose links run Resurrection, TeleportStart,
            // LifeInc, SpeedInc; only the head is broadcast, and the later links ride inside it.
            SBattleDamage damage = new SBattleDamage();
            damage.FromAction = from;
            damage.ToAction = to;
            damage.Buff = new CBuffData();
            damage.Buff.Type_ = EBuffType.Normal;
            damage.Buff.BCKind_ = EBuffContinueKind.Resurrection;
            damage.Buff.RangeType_ = EBuffRangeType.Single;
            damage.Buff.IsRate_ = false;
            damage.Buff.ContinueTime_ = -1.0f;
            damage.Buff.SkillHitPrefab_ = EnemySkill.SkillHitPrefab_;
            damage.Buff.OnceTime_ = 1f;
            damage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            damage.Buff.NextBuffData_ = new CBuffData();
            damage.Buff.NextBuffData_.Type_ = EBuffType.Normal;
            damage.Buff.NextBuffData_.BCKind_ = EBuffContinueKind.TeleportStart;
            damage.Buff.NextBuffData_.RangeType_ = EBuffRangeType.Single;
            damage.Buff.NextBuffData_.IsRate_ = false;
            damage.Buff.NextBuffData_.ContinueTime_ = -1.0f;
            damage.Buff.NextBuffData_.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            damage.Buff.NextBuffData_.NextBuffData_ = new CBuffData();
            damage.Buff.NextBuffData_.NextBuffData_.Type_ = EBuffType.Normal;
            damage.Buff.NextBuffData_.NextBuffData_.BCKind_ = EBuffContinueKind.LifeInc;
            damage.Buff.NextBuffData_.NextBuffData_.RangeType_ = EBuffRangeType.Single;
            damage.Buff.NextBuffData_.NextBuffData_.IsRate_ = false;
            // This LifeInc is a flat amount, not a rate, equal to the target's HPMax when the
            // target is an enemy; for any other target BuffValue_ keeps its default.
            CEnemyAction Enemy = to as CEnemyAction;
            if (Enemy != null)
                damage.Buff.NextBuffData_.NextBuffData_.BuffValue_ = Enemy.HPMax;
            damage.Buff.NextBuffData_.NextBuffData_.ContinueTime_ = -1.0f;
            damage.Buff.NextBuffData_.NextBuffData_.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            damage.Buff.NextBuffData_.NextBuffData_.NextBuffData_ = new CBuffData();
            damage.Buff.NextBuffData_.NextBuffData_.NextBuffData_.Type_ = EBuffType.Continue;
            damage.Buff.NextBuffData_.NextBuffData_.NextBuffData_.BCKind_ = EBuffContinueKind.SpeedInc;
            damage.Buff.NextBuffData_.NextBuffData_.NextBuffData_.RangeType_ = EBuffRangeType.Single;
            damage.Buff.NextBuffData_.NextBuffData_.NextBuffData_.IsRate_ = true;
            // Only the last link is a Continue buff; its speed rate is the first parameter, left
            // at its default when the list is empty.
            if (EnemySkill.ParameterList_.Count > 0)
                damage.Buff.NextBuffData_.NextBuffData_.NextBuffData_.Rate_ = EnemySkill.ParameterList_[0];
            damage.Buff.NextBuffData_.NextBuffData_.NextBuffData_.ContinueTime_ = 0f;
            damage.Buff.NextBuffData_.NextBuffData_.NextBuffData_.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
            damage.Buff.NextBuffData_.NextBuffData_.NextBuffData_.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, damage);
        }
        /// <summary>
        /// ////////////////////////////宝箱(增加金币)////////////////////////////
        /// </summary>
        private void InitTreasure(CObject from, CObject to, CEnemySkillData EnemySkill)
        {
            // AddGold uses a flat BuffValue_ from the first parameter, which keeps its default
            // when the list is empty.
            SBattleDamage damage = new SBattleDamage();
            damage.FromAction = from;
            damage.ToAction = to;
            damage.Buff = new CBuffData();
            damage.Buff.Type_ = EBuffType.Normal;
            damage.Buff.BCKind_ = EBuffContinueKind.AddGold;
            damage.Buff.RangeType_ = EBuffRangeType.Single;
            damage.Buff.IsRate_ = false;
            if (EnemySkill.ParameterList_.Count > 0)
                damage.Buff.BuffValue_ = EnemySkill.ParameterList_[0];
            damage.Buff.ContinueTime_ = -1.0f;
            damage.Buff.SkillHitPrefab_ = EnemySkill.SkillHitPrefab_;
            // Raises the hit effect one unit on Y.
            damage.Buff.Offset = new Vector3(0f, 1f, 0f);
            damage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, damage);
        }
        /// <summary>
        /// ////////////////////////////涅磐(复活)////////////////////////////
        /// </summary>
        private void InitNirvana(CObject from, CObject to, CEnemySkillData EnemySkill)
        {
            // Two-link chain: a Resurrection head and a LifeInc link.
            SBattleDamage damage = new SBattleDamage();
            damage.FromAction = from;
            damage.ToAction = to;
            damage.Buff = new CBuffData();
            damage.Buff.Type_ = EBuffType.Normal;
            damage.Buff.BCKind_ = EBuffContinueKind.Resurrection;
            damage.Buff.RangeType_ = EBuffRangeType.Single;
            damage.Buff.IsRate_ = false;
            damage.Buff.ContinueTime_ = -1.0f;
            damage.Buff.SkillHitPrefab_ = EnemySkill.SkillHitPrefab_;
            damage.Buff.OnceTime_ = 1.0f;
            damage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            damage.Buff.NextBuffData_ = new CBuffData();
            damage.Buff.NextBuffData_.Type_ = EBuffType.Normal;
            damage.Buff.NextBuffData_.BCKind_ = EBuffContinueKind.LifeInc;
            damage.Buff.NextBuffData_.RangeType_ = EBuffRangeType.Single;
            // IsRate_ makes the life gain a rate, taken from the first parameter.
            damage.Buff.NextBuffData_.IsRate_ = true;
            if (EnemySkill.ParameterList_.Count > 0)
                damage.Buff.NextBuffData_.Rate_ = EnemySkill.ParameterList_[0];
            damage.Buff.NextBuffData_.ContinueTime_ = -1.0f;
            damage.Buff.NextBuffData_.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, damage);
        }

        /// <summary>
        /// ////////////////////////////再生(延续X(*过场*)秒复活)////////////////////////////
        /// </summary>
        private void InitResurgence(CObject from, CObject to, CEnemySkillData EnemySkill)
        {
            // Unlike Nirvana, the head is a Continue buff whose length is the first parameter and
            // carries the continuing prefab, while the hit prefab sits on the second link.
            SBattleDamage damage = new SBattleDamage();
            damage.FromAction = from;
            damage.ToAction = to;
            damage.Buff = new CBuffData();
            damage.Buff.Type_ = EBuffType.Continue;
            damage.Buff.BCKind_ = EBuffContinueKind.Resurrection;
            damage.Buff.RangeType_ = EBuffRangeType.Single;
            damage.Buff.IsRate_ = false;
            if (EnemySkill.ParameterList_.Count > 0)
                damage.Buff.ContinueTime_ = EnemySkill.ParameterList_[0];
            damage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
            damage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            damage.Buff.NextBuffData_ = new CBuffData();
            damage.Buff.NextBuffData_.Type_ = EBuffType.Normal;
            damage.Buff.NextBuffData_.BCKind_ = EBuffContinueKind.LifeInc;
            damage.Buff.NextBuffData_.RangeType_ = EBuffRangeType.Single;
            damage.Buff.NextBuffData_.IsRate_ = true;
            // The life rate comes from the second parameter; with only one parameter the delay is
            // set and the rate keeps its default.
            if (EnemySkill.ParameterList_.Count > 1)
                damage.Buff.NextBuffData_.Rate_ = EnemySkill.ParameterList_[1];
            damage.Buff.NextBuffData_.ContinueTime_ = -1.0f;
            damage.Buff.NextBuffData_.SkillHitPrefab_ = EnemySkill.SkillHitPrefab_;
            damage.Buff.NextBuffData_.OnceTime_ = 1.0f;
            damage.Buff.NextBuffData_.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, damage);
        }
        //////////////////////////////////////////////光环技能(每隔X(*过场*)秒触发一次(开场也载入一次)////////////////////////////
        /// <summary>
        /// ////////////////////////////大师的感召(涂Buff)////////////////////////////
        /// </summary>
        private void InitRebirth(CObject from, CObject to, CEnemySkillData EnemySkill)
        {
            // A repeating life rate on the carrier, with the interval from the first parameter and
            // the rate from the second.
            SBattleDamage damage = new SBattleDamage();
            damage.FromAction = from;
            damage.ToAction = to;
            damage.Buff = new CBuffData();
            damage.Buff.Type_ = EBuffType.Continue;
            damage.Buff.BCKind_ = EBuffContinueKind.LifeInc;
            damage.Buff.RangeType_ = EBuffRangeType.Single;
            damage.Buff.IsRate_ = true;
            if (EnemySkill.ParameterList_.Count > 1)
            {
                damage.Buff.Rate_ = EnemySkill.ParameterList_[1];
                // In EN_SCENE_LIMITTIME scenes the rate is cut to 40 percent: 0.25 becomes 0.1.
                // The scaling sits inside the count check, so it applies only when a rate was
                // read.
                if (ISingleton<CGameSceneControl>.instance.SceneData_.SceneType == ESceneType.EN_SCENE_LIMITTIME)
                {
                    damage.Buff.Rate_ *= 0.4f;
                }
            }
            damage.Buff.ContinueTime_ = 0f;
            // The interval between ticks is the first parameter.
            damage.Buff.IntervalTime_ = EnemySkill.ParameterList_[0];
            damage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
            damage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, damage);
        }
        /// <summary>
        ///  ////////////////////////////妙手回春(全体奶)////////////////////////////
        /// </summary>
        private void InitCure(CEnemyAction from, CEnemyAction to, CEnemySkillData EnemySkill)
        {
            // Same life rate and scene scaling as InitRebirth, but sent once per target by
            // HaloInit and by CheckCureOtherEnemy.
            SBattleDamage damage = new SBattleDamage();
            damage.FromAction = from;
            damage.ToAction = to;
            damage.Buff = new CBuffData();
            damage.Buff.Type_ = EBuffType.Continue;
            damage.Buff.BCKind_ = EBuffContinueKind.LifeInc;
            damage.Buff.RangeType_ = EBuffRangeType.Single;
            damage.Buff.IsRate_ = true;
            if (EnemySkill.ParameterList_.Count > 1)
            {
                damage.Buff.Rate_ = EnemySkill.ParameterList_[1];
                if (ISingleton<CGameSceneControl>.instance.SceneData_.SceneType == ESceneType.EN_SCENE_LIMITTIME)
                {
                    damage.Buff.Rate_ *= 0.4f;
                }
            }
            damage.Buff.ContinueTime_ = 0f;
            damage.Buff.IntervalTime_ = EnemySkill.ParameterList_[0];
            // Reference equality decides the look: the carrier gets the continuing prefab, every
            // other enemy gets the hit prefab in the SkillContiPrefab_ slot.
            if (from == to)
                damage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
            else
                damage.Buff.SkillContiPrefab_ = EnemySkill.SkillHitPrefab_;
            damage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, damage);
        }
        /// <summary>
        /// ////////////////////////////闪避(自己)////////////////////////////
        /// </summary>
        private void InitDodge(CObject from, CObject to, CEnemySkillData EnemySkill)
        {
            // Carries BCKind None and no values, so the skill is known only through EnemyBuff_ and
            // the hit prefab.
            SBattleDamage damage = new SBattleDamage();
            damage.FromAction = from;
            damage.ToAction = to;
            damage.Buff = new CBuffData();
            damage.Buff.Type_ = EBuffType.Normal;
            damage.Buff.BCKind_ = EBuffContinueKind.None;
            damage.Buff.RangeType_ = EBuffRangeType.Single;
            damage.Buff.IsRate_ = false;
            damage.Buff.ContinueTime_ = -1.0f;
            damage.Buff.SkillHitPrefab_ = EnemySkill.SkillHitPrefab_;
            damage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, damage);
        }

        /// <summary>
        /// ////////////////////////////激昂(自身血量低于阈值时)////////////////////////////
        /// </summary>
        private void InitEnrage(CObject from, CObject to, CEnemySkillData EnemySkill)
        {
            // Speed rate from the second parameter, since the first is the HP threshold tested in
            // AfterInjuryInit.
            SBattleDamage damage = new SBattleDamage();
            damage.FromAction = from;
            damage.ToAction = to;
            damage.Buff = new CBuffData();
            damage.Buff.Type_ = EBuffType.Continue;
            damage.Buff.BCKind_ = EBuffContinueKind.SpeedInc;
            damage.Buff.RangeType_ = EBuffRangeType.Single;
            damage.Buff.IsRate_ = true;
            if (EnemySkill.ParameterList_.Count > 1)
                damage.Buff.Rate_ = EnemySkill.ParameterList_[1];
            damage.Buff.ContinueTime_ = 0f;
            damage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
            damage.Buff.Offset = new Vector3(0f, 1f, 0f);
            damage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, damage);
        }
        /// <summary>
        /// 防御(自身)
        /// </summary>
        private void InitDefense(CObject from, CObject to, CEnemySkillData EnemySkill)
        {
            // DamageDec as a rate from the second parameter; InitArmor sends the same kind as a
            // flat value instead.
            SBattleDamage damage = new SBattleDamage();
            damage.FromAction = from;
            damage.ToAction = to;
            damage.Buff = new CBuffData();
            damage.Buff.Type_ = EBuffType.Continue;
            damage.Buff.BCKind_ = EBuffContinueKind.DamageDec;
            damage.Buff.RangeType_ = EBuffRangeType.Single;
            damage.Buff.IsRate_ = true;
            if (EnemySkill.ParameterList_.Count > 1)
                damage.Buff.Rate_ = EnemySkill.ParameterList_[1];
            damage.Buff.ContinueTime_ = 0f;
            damage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
            damage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, damage);
        }
        /// <summary>
        /// ////////////////////////////护盾(自身)////////////////////////////
        /// </summary>
        private void InitShield(CEnemyAction from, CEnemyAction to, CEnemySkillData EnemySkill)
        {
            // Like InitDodge it sends BCKind None with no values, adding a OnceTime_ of 1; it
            // reads no parameters.
            SBattleDamage damage = new SBattleDamage();
            damage.FromAction = from;
            damage.ToAction = to;
            damage.Buff = new CBuffData();
            damage.Buff.Type_ = EBuffType.Normal;
            damage.Buff.BCKind_ = EBuffContinueKind.None;
            damage.Buff.RangeType_ = EBuffRangeType.Single;
            damage.Buff.IsRate_ = false;
            damage.Buff.ContinueTime_ = -1.0f;
            damage.Buff.SkillHitPrefab_ = EnemySkill.SkillHitPrefab_;
            damage.Buff.OnceTime_ = 1f;
            damage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, damage);
        }
        /// <summary>
        /// ////////////////////////////护甲(自身)////////////////////////////
        /// </summary>
        private void InitArmor(CObject from, CObject to, CEnemySkillData EnemySkill)
        {
            // Flat DamageDec from the first parameter, sent from HaloInit to the carrier only.
            SBattleDamage damage = new SBattleDamage();
            damage.FromAction = from;
            damage.ToAction = to;
            damage.Buff = new CBuffData();
            damage.Buff.Type_ = EBuffType.Continue;
            damage.Buff.BCKind_ = EBuffContinueKind.DamageDec;
            damage.Buff.RangeType_ = EBuffRangeType.Single;
            damage.Buff.IsRate_ = false;
            if (EnemySkill.ParameterList_.Count > 0)
                damage.Buff.BuffValue_ = EnemySkill.ParameterList_[0];
            damage.Buff.ContinueTime_ = 0f;
            damage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
            damage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, damage);
        }
        /// <summary>
        /// ////////////////////////////暴虐(主动伤害)////////////////////////////
        /// </summary>
        private void InitBully(CObject from, CObject to, CEnemySkillData EnemySkill)
        {
            // Flat DamageInc from the first parameter, sent from HaloInit to the carrier only.
            SBattleDamage damage = new SBattleDamage();
            damage.FromAction = from;
            damage.ToAction = to;
            damage.Buff = new CBuffData();
            damage.Buff.Type_ = EBuffType.Continue;
            damage.Buff.BCKind_ = EBuffContinueKind.DamageInc;
            damage.Buff.RangeType_ = EBuffRangeType.Single;
            damage.Buff.IsRate_ = false;
            if (EnemySkill.ParameterList_.Count > 0)
                damage.Buff.BuffValue_ = EnemySkill.ParameterList_[0];
            damage.Buff.ContinueTime_ = 0f;
            damage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
            damage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, damage);
        }
        /// <summary>
        ///  ////////////////////////////陨火免疫(自身)////////////////////////////
        /// </summary>
        private void InitAttributeImmune(CEnemyAction from, CEnemyAction to, CEnemySkillData EnemySkill, CObject fromHurt)
        {
            SBattleDamage damage = new SBattleDamage();
            damage.FromAction = from;
            damage.ToAction = to;
            damage.Buff = new CBuffData();
            // FromAction_ on the buff records the tower that hit, while the damage record's source
            // and target are both the enemy.
            damage.Buff.FromAction_ = fromHurt;
            damage.Buff.Type_ = EBuffType.Normal;
            damage.Buff.BCKind_ = EBuffContinueKind.None;
            damage.Buff.RangeType_ = EBuffRangeType.Single;
            damage.Buff.IsRate_ = false;
            damage.Buff.ContinueTime_ = -1.0f;
            // The enemy's attribute is appended after an underscore using the enum's name, so each
            // attribute selects its own prefab name.
            damage.Buff.SkillHitPrefab_ = EnemySkill.SkillHitPrefab_ + "_" + from.Data_.templete_.Attribute_;
            damage.Buff.OnceTime_ = 1f;
            damage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, damage);
        }
        /// <summary>
        /// 回天转盘
        /// </summary>
        private void InitKaiten(CObject from, CObject to, CEnemySkillData EnemySkill)
        {
            //冻结自己
            SBattleDamage damage = new SBattleDamage();
            damage.FromAction = from;
            damage.ToAction = to;
            damage.Buff = new CBuffData();
            damage.Buff.Type_ = EBuffType.Continue;
            damage.Buff.BCKind_ = EBuffContinueKind.SpeedStop_2;
            damage.Buff.RangeType_ = EBuffRangeType.Single;
            damage.Buff.IsRate_ = false;
            // Both buffs are built and sent only with at least two parameters; otherwise nothing
            // goes out and BeforeDeadInit still returns true.
            if (EnemySkill.ParameterList_.Count > 1)
            {
                // Freeze time is road length times the first parameter plus the second:
                // iRoadLength 40, 0.05 and 1 give 3.
                damage.Buff.ContinueTime_ = ISingleton<CGameSceneControl>.Instance().iRoadLength * EnemySkill.ParameterList_[0] + EnemySkill.ParameterList_[1];
                damage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
                damage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;

                //加无敌BUFF
                SBattleDamage damage2 = new SBattleDamage();
                damage2.FromAction = from;
                damage2.ToAction = to;
                damage2.Buff = new CBuffData();
                damage2.Buff.Type_ = EBuffType.Continue;
                // DamageToLife is given the same length as the freeze.
                damage2.Buff.BCKind_ = EBuffContinueKind.DamageToLife;
                damage2.Buff.RangeType_ = EBuffRangeType.Single;
                damage2.Buff.IsRate_ = false;
                if (EnemySkill.ParameterList_.Count > 0)
                    damage2.Buff.ContinueTime_ = ISingleton<CGameSceneControl>.Instance().iRoadLength * EnemySkill.ParameterList_[0] + EnemySkill.ParameterList_[1];
                damage2.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
                // The freeze is broadcast first, then DamageToLife, both on the same event.
                Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, damage);
                Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, damage2);
            }
        }
        /// <summary>
        /// 蝎毒
        /// </summary>
        private void InitScorpionVenom(CObject from, CObject to, CEnemySkillData EnemySkill)
        {
            // The target is the attacker passed in by AfterInjuryInit, and the record goes out on
            // EN_ENEMY_SKILL_TO_TOWER_BUFF rather than the enemy buff event.
            SBattleDamage damage = new SBattleDamage();
            damage.FromAction = from;
            damage.ToAction = to;
            damage.Buff = new CBuffData();
            damage.Buff.Type_ = EBuffType.Continue;
            damage.Buff.BCKind_ = EBuffContinueKind.DestroyTower;
            damage.Buff.RangeType_ = EBuffRangeType.Single;
            damage.Buff.IsRate_ = false;
            // ContinueTime_ is the first parameter as it stands, without the road-length formula.
            if (EnemySkill.ParameterList_.Count > 0)
                damage.Buff.ContinueTime_ = EnemySkill.ParameterList_[0];
            damage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
            damage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_TO_TOWER_BUFF, damage);
        }
        /// <summary>
        /// 释放技能 隐身
        /// </summary>
        private void InitSubmerge(CObject from, CObject to, CEnemySkillData EnemySkill, CObject fromhurt)
        {
            SBattleDamage damage = new SBattleDamage();
            // The damage record names the attacking tower as its source and the enemy as its
            // target.
            damage.FromAction = fromhurt;
            damage.ToAction = to;
            damage.Buff = new CBuffData();
            damage.Buff.Type_ = EBuffType.Continue;
            damage.Buff.BCKind_ = EBuffContinueKind.Hide;
            damage.Buff.RangeType_ = EBuffRangeType.Single;
            damage.Buff.IsRate_ = false;
            // Length uses the third and fourth parameters, since the first is the HP threshold;
            // with fewer than four parameters ContinueTime_ keeps its default.
            if (EnemySkill.ParameterList_.Count > 3)
                damage.Buff.ContinueTime_ = ISingleton<CGameSceneControl>.Instance().iRoadLength * EnemySkill.ParameterList_[2] + EnemySkill.ParameterList_[3];
            damage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, damage);
        }
        /// <summary>
        /// 释放技能 不死
        /// </summary>
        private void InitUnyielding(CObject from, CObject to, CEnemySkillData EnemySkill)
        {
            // Undead for road length times the first parameter plus the second; InitGreatLordFate
            // sends the same kind with ContinueTime_ 0.
            SBattleDamage damage = new SBattleDamage();
            damage.FromAction = from;
            damage.ToAction = to;
            damage.Buff = new CBuffData();
            damage.Buff.Type_ = EBuffType.Continue;
            damage.Buff.BCKind_ = EBuffContinueKind.Undead;
            damage.Buff.RangeType_ = EBuffRangeType.Single;
            damage.Buff.IsRate_ = false;
            if (EnemySkill.ParameterList_.Count > 1)
                damage.Buff.ContinueTime_ = ISingleton<CGameSceneControl>.Instance().iRoadLength * EnemySkill.ParameterList_[0] + EnemySkill.ParameterList_[1];
            damage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
            damage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, damage);
        }
        /// <summary>
        /// 释放技能 获得(活着)此类技能的敌人将不渐生
        /// </summary>
        private void InitGreatLordFate(CObject from, CObject to, CEnemySkillData EnemySkill)
        {
            // Sent to each other enemy from HaloInit and to a single enemy from FindHalo;
            // CheckHalo broadcasts its removal once no other carrier is in the list.
            SBattleDamage damage = new SBattleDamage();
            damage.FromAction = from;
            damage.ToAction = to;
            damage.Buff = new CBuffData();
            damage.Buff.Type_ = EBuffType.Continue;
            damage.Buff.BCKind_ = EBuffContinueKind.Undead;
            damage.Buff.RangeType_ = EBuffRangeType.Single;
            damage.Buff.IsRate_ = false;
            damage.Buff.ContinueTime_ = 0f;
            damage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
            damage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, damage);
        }

        private void InitBlessing(CObject from, CObject to, CEnemySkillData EnemySkill)
        {
            // Invincible buff that AfterDeadInit sends to every other enemy when the carrier dies,
            // lasting road length times the first parameter plus the second.
            SBattleDamage damage = new SBattleDamage();
            damage.FromAction = from;
            damage.ToAction = to;
            damage.Buff = new CBuffData();
            damage.Buff.Type_ = EBuffType.Continue;
            damage.Buff.BCKind_ = EBuffContinueKind.Invincible;
            damage.Buff.RangeType_ = EBuffRangeType.Single;
            damage.Buff.IsRate_ = false;
            if (EnemySkill.ParameterList_.Count > 1)
                damage.Buff.ContinueTime_ = ISingleton<CGameSceneControl>.Instance().iRoadLength * EnemySkill.ParameterList_[0] + EnemySkill.ParameterList_[1];
            damage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
            damage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, damage);
        }
        /// <summary>
        /// 战鼓
        /// </summary>
        private void InitWarDrum(CObject from, CObject to, CEnemySkillData EnemySkill)
        {
            // Speed rate from the first parameter, sent to each other enemy from HaloInit or to
            // one enemy from FindHalo.
            SBattleDamage damage = new SBattleDamage();
            damage.FromAction = from;
            damage.ToAction = to;
            damage.Buff = new CBuffData();
            damage.Buff.Type_ = EBuffType.Continue;
            damage.Buff.BCKind_ = EBuffContinueKind.SpeedInc;
            damage.Buff.RangeType_ = EBuffRangeType.Single;
            damage.Buff.IsRate_ = true;
            if (EnemySkill.ParameterList_.Count > 0)
                damage.Buff.Rate_ = EnemySkill.ParameterList_[0];
            damage.Buff.ContinueTime_ = 0f;
            damage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
            damage.Buff.SkillAttackPrefab_ = EnemySkill.SkillAttackPrefab_;
            damage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            // The attack effect and UI message are raised on the carrier named in FromAction
            // before the buff broadcast.
            OnPlaySkillAttackBuff(damage);
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, damage);
        }

        public CEnemySkillData GetCEnemySkillData(EEnemySkillType enemySkillType)
        {
            // The enum's int value is the config item ID; a null result makes every stage method
            // return false.
            return ISingleton<CEnemySkillConfig>.Instance().GetEnemySkillByItemID((int)enemySkillType);
        }

        public void CheckCureOtherEnemy(CEnemyAction enemyAction)
        {
            // Re-sends the Cure buff from a Cure or HighCure carrier to every enemy in the list,
            // itself included, without the use-count gate HaloInit applies.
            if (enemyAction.SkillType_ == EEnemySkillType.Cure || enemyAction.SkillType_ == EEnemySkillType.HighCure)
            {
                CEnemySkillData enemySkill = GetCEnemySkillData(enemyAction.SkillType_);
                if (enemySkill != null)
                {
                    System.Collections.Generic.List<CEnemyAction> listEnemy = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
                    for (int i = 0; i < listEnemy.Count; i++)
                    {
                        InitCure(enemyAction, listEnemy[i], enemySkill);
                    }
                }
            }
        }

        //触发技能攻击Buff特效
        private void OnPlaySkillAttackBuff(SBattleDamage battleDamage)
        {
            // The UI message goes out on every call, even when the effect is already playing.
            Messenger.Broadcast<EEnemySkillType, CObject>(EEnemyEventType.EN_ENEMY_SKILL_TO_UI, battleDamage.Buff.EnemyBuff_, battleDamage.FromAction);
            // ExistEffect_ stops the effect from spawning twice on the same carrier: the first
            // buffed enemy spawns it and later calls only send the UI message.
            if (battleDamage != null && !battleDamage.FromAction.ExistEffect_.isExist(battleDamage.Buff.SkillAttackPrefab_))
            {
                CBuffAction buffAction = new CBuffAction(battleDamage.Buff.SkillAttackPrefab_, battleDamage.Buff, battleDamage.FromAction.Obj
                        , battleDamage.Buff.Offset, battleDamage.Buff.Angle);
                // Recording the prefab name right after spawning is what makes the check above
                // skip later calls.
                battleDamage.FromAction.ExistEffect_.AddEffect(battleDamage.Buff.SkillAttackPrefab_);
            }
        }
    }
}
