/*
 * Shows a buff's visual effect and deals its damage when the effect reports back. A buff either
 * follows a target GameObject or sits at a fixed world position. In both cases an empty GameObject
 * is created when the resource is not in the loaded asset bundles, and DownloadCompleteHandleEvent
 * then adds a CEffect, starts playback and may run the first damage pass. Callbacks through
 * EffectPlayInterface reach EffectPlayCompleteHandleEvent, which damages everything in range for a
 * group continuing buff. EndBuffCompleteHandleEvent removes the effect from the target's effect
 * list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Calratec
{
    public class CBuffAction : CObject, ResourceDownLoadInterface,EffectPlayInterface
    {
        /// <summary>
        /// Shared buff description; the target-following constructor also writes this action into
        /// its CurBuffAction_.
        /// </summary>
        public CBuffData Data_;
        private CEffect Effect_;
        /// <summary>
        /// Set only by the target-following constructor; parenting, BuffSingle and Destroy all look
        /// it up.
        /// </summary>
        public GameObject Target_;
        private Vector3 Angle_;
        private bool IsRotate_;

        //TOWER BUFF
        public CBuffAction(string resource, CBuffData data, GameObject pos, Vector3 offset, Vector3 angle)
        {
            this.Interface_ = this;
            DownloadType = 1;
            ResourceName = resource;
            Data_ = data;
            Data_.CurBuffAction_ = this;
            IsRotate_ = data.isRotate_;
            initPosition = pos.transform.position + offset;
            Angle_ = angle;
            Target_ = pos;
            // Without a loadable resource, an empty GameObject with the resource name is created
            // and setup runs at once; otherwise InitObj is left to supply Obj.
            if (resource == null || ISingleton<CSceneResourceDataManager>.Instance().GetAssetBundleObj(resource) == null)
            {
                GameObject newObj = new GameObject(resource);
                Obj = newObj;
                this.DownloadCompleteHandleEvent();
            }
            else
            {
                InitObj();
            } 
        }


        //ENEMY  BUFF

        public CBuffAction(string resource, CBuffData data, Vector3 pos, Vector3 offset, Vector3 angle)
        {
            this.Interface_ = this;
            DownloadType = 1;
            ResourceName = resource;
            Data_ = data;
            IsRotate_ = data.isRotate_;
            // No Target_ is set here, so this buff stays at pos + offset, and a Group buff
            // measures its range from this point.
            initPosition = pos + offset;
            Angle_ = angle;
            if (resource == null || ISingleton<CSceneResourceDataManager>.Instance().GetAssetBundleObj(resource) == null)
            {
                GameObject newObj = new GameObject(resource);
                Obj = newObj;
                this.DownloadCompleteHandleEvent();
            }
            else
            {
                InitObj();
            } 
        }

        #region ResourceDownLoadInterface implementation

        public void DownloadCompleteHandleEvent()
        {           
            // Effect_ must exist before SetPosition, which starts playback through it.
            Effect_ = Obj.AddComponent<CEffect>();
            Effect_.EffectInterface_ = this;
            SetPosition(initPosition);
            // Detaches from any parent first, so only Single-range buffs end up attached to the
            // target.
            Obj.transform.parent = null;
            if (Data_.RangeType_ == EBuffRangeType.Single)
            {
                if (Target_ != null)
                {
                    Obj.transform.parent = Target_.transform;
                }
                if (IsRotate_ == true)
                {
                    if (Target_ != null)
                    {
                        Obj.transform.parent = Target_.transform;
                        // Resetting the local rotation before applying Angle_ makes the angle
                        // relative to the target rather than added to an earlier rotation.
                        Obj.transform.localRotation = Quaternion.identity;
                        Obj.transform.Rotate(Angle_);
                    }
                }              
            }
            // A Normal buff runs its damage pass immediately; a Continue buff does so only with a
            // positive IntervalTime_, which gives the first tick at spawn.
            if (Data_.Type_ == EBuffType.Normal)
            {
                EffectPlayCompleteHandleEvent();
            }
            else if (Data_.Type_ == EBuffType.Continue)
            {
                if (Data_.IntervalTime_ > 0)
                {
                    EffectPlayCompleteHandleEvent();
                }
            }

        }

        void SetBuffScale(float size)
        {
            DyncmicParticleScaler d = this.Obj.GetComponent<DyncmicParticleScaler>();
            if (d == null)
            {
                d = this.Obj.AddComponent<DyncmicParticleScaler>();
            }
            // Particle scale is the component's base times size, and the effect's height is scaled
            // too; e.g. size 2 with base 1 and initPosition.y 0.5 gives particleScale 2 at y 1.
            float fScale = size * d.ParticleScaleBase;
            d.particleScale = fScale;
            Obj.transform.position = new Vector3(initPosition.x, initPosition.y * size, initPosition.z);
        }

        void SetBuffDerection()
        {
            float a = 90;
            // Matches the effect to the target's facing: with no x component it pitches 0 for
            // forward +z and 180 otherwise; else it yaws +90 for positive x and -90 for negative
            // x.
            if (Target_.transform.forward.x == 0)
            {
                a = Target_.transform.forward.z > 0 ? 0 : 180;
                Obj.transform.Rotate(new Vector3(a, 0, 0));
            }
            else
            {
                a = Target_.transform.forward.x > 0 ? a : -a;
                Obj.transform.Rotate(new Vector3(0, a, 0));
            }
        }

        #endregion

        #region EffectPlayInterface implementation
        /// <summary>
        /// 回调------对象销毁 结束Buff
        /// </summary>
        public void EndBuffCompleteHandleEvent()
        {
            Destroy();
        }
        /// <summary>
        /// 回调-----就算结果 产生伤害
        /// </summary>
        public void EffectPlayCompleteHandleEvent()
        {
            // Group Normal buffs do nothing here, so callers deal their damage themselves with
            // DamageByRangeGroup, as the towers and CheckBuff do.
            if (Data_.RangeType_ == EBuffRangeType.Single)
            {
                BuffSingle();
            }
            else if (Data_.RangeType_ == EBuffRangeType.Group)
            {
                if (Data_.Type_ == EBuffType.Continue)
                {
                    BuffGroup();
                }
            }
        }
        #endregion

        private void BuffSingle()
        {
            // Only the chained NextBuffData_ is applied here, not the buff's own value. A Single
            // chain hits the looked-up enemy, and a Group chain hits around the target's current
            // position.
            if (Target_ == null)
            {
                return;
            }
            CEnemyAction action = ISingleton<CObjectDataManager>.Instance().GetEnemyByObj(Target_.gameObject);
            if (Data_.NextBuffData_ != null)
            {
                if (Data_.NextBuffData_.RangeType_ == EBuffRangeType.Single)
                {
                    ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(action, Data_.NextBuffData_, Data_.FromAction_);
                }
                else if (Data_.NextBuffData_.RangeType_ == EBuffRangeType.Group)
                {
                    List<CObject> list = ISingleton<CObjectDataManager>.Instance().GetCanAttackList();
                    ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(list, Data_.NextBuffData_, Data_.NextBuffData_.Range_,Target_.transform.position,Data_.FromAction_);
                }
            }
        }

        void BuffGroup()
        {
            List<CObject> list = ISingleton<CObjectDataManager>.Instance().GetCanAttackList();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Obj == null)
                {
                    continue;
                }
                // Range is measured from initPosition, the spawn point, even if a followed target
                // has moved, and the edge itself is excluded.
                float f = Mathf.Abs(Vector3.Distance(initPosition, list[i].Obj.transform.position));
                if (f < Data_.Range_)
                {
                    // The chain is applied once per object in range, so a Group chain fires again
                    // for every object inside Range_, each time around Target_, or around
                    // initPosition when there is no Target_.
                    if (Data_.NextBuffData_ != null)
                    {

                        if (Data_.NextBuffData_.RangeType_ == EBuffRangeType.Single)
                        {                       
                            ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(list[i], Data_.NextBuffData_, Data_.FromAction_);
                        }
                        else if (Data_.NextBuffData_.RangeType_ == EBuffRangeType.Group)
                        {
                             List<CObject> temlist = ISingleton<CObjectDataManager>.Instance().GetCanAttackList();
                            ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(temlist, Data_.NextBuffData_, Data_.NextBuffData_.Range_,Target_ != null ? Target_.transform.position : initPosition,Data_.FromAction_);
                        }
                    }
                    // Each object in range gets its own Single-range copy of the buff, broadcast
                    // as EN_TOWER_SKILL_BUFF; the copy's chain is cleared, and the chain was
                    // applied above.
                    SBattleDamage battleData=new SBattleDamage();
                    // CNatureAction targets take only LifeDec buffs, scaled by NatrueRate_ and
                    // with no SkillRate_; e.g. BuffValue_ 40 at rate 0.02 gives 0.8, which is
                    // under 1 and is not sent.
                    if (list[i] is CNatureAction)
                    {
                        if(Data_.BCKind_==EBuffContinueKind.LifeDec)
                        {
                             battleData = new SBattleDamage();
                        battleData.FromAction = Data_.FromAction_;
                        battleData.Buff = new CBuffData();
                        battleData.Buff.Type_ = Data_.Type_;                               //BUFF类型 直接 持续 连续
                        battleData.Buff.BCKind_ = Data_.BCKind_;                       //持续性 BUFF类型  减速......
                        battleData.Buff.RangeType_ = EBuffRangeType.Single;                 //范围型
                        battleData.Buff.IsRate_ = Data_.IsRate_;                             //BUFF类型  持续......
                        battleData.Buff.Rate_ = Data_.Rate_;                                 //持续性BUFF 降低率 10%降低
                        battleData.Buff.BuffValue_ = Data_.BuffValue_ * Data_.NatrueRate_;                          //技能伤害计算  攻击力*技能比例 
                        battleData.Buff.ContinueTime_ = Data_.ContinueTime_;                 //BUFF持续时间 
                        battleData.Buff.IntervalTime_ = Data_.IntervalTime_;
                        if (battleData.Buff.IntervalTime_ > 0)
                        {
                            battleData.Buff.ContinueTime_ = 1;//持续性的BUFF必须先给怪物生成BUFF
                        }
                        battleData.ToAction = list[i];
                        battleData.Buff.SkillHitPrefab_ = Data_.SkillHitPrefab_;             //特效的预设名称           
                        battleData.Buff.SkillContiPrefab_ = Data_.SkillContiPrefab_;
                        battleData.Buff.Offset = Data_.Offset;
                        battleData.Buff.NatrueRate_ = Data_.NatrueRate_;
                        battleData.Buff.SkillRate_ = 0;
                        battleData.Buff.IsSKillBuff_=Data_.IsSKillBuff_;
                        battleData.Buff.NextBuffData_ = null;
                        if (battleData.Buff.BuffValue_>=1)
                        {
                            Messenger.Broadcast(ETowerEventType.EN_TOWER_SKILL_BUFF, battleData);
                        }
                        }
                                        
                    }
                    else
                    {
                        // Every other object gets the full value and skill rate, sent with no
                        // minimum.
                        battleData = new SBattleDamage();
                        battleData.FromAction = Data_.FromAction_;
                        battleData.Buff = new CBuffData();
                        battleData.Buff.Type_ = Data_.Type_;                               //BUFF类型 直接 持续 连续
                        battleData.Buff.BCKind_ = Data_.BCKind_;                       //持续性 BUFF类型  减速......
                        battleData.Buff.RangeType_ = EBuffRangeType.Single;                 //范围型
                        battleData.Buff.IsRate_ = Data_.IsRate_;                             //BUFF类型  持续......
                        battleData.Buff.Rate_ = Data_.Rate_;                                 //持续性BUFF 降低率 10%降低
                        battleData.Buff.BuffValue_ = Data_.BuffValue_;                          //技能伤害计算  攻击力*技能比例 
                        battleData.Buff.ContinueTime_ = Data_.ContinueTime_;                 //BUFF持续时间 
                        battleData.Buff.IntervalTime_ = Data_.IntervalTime_;
                        if (battleData.Buff.IntervalTime_ > 0)
                        {
                            battleData.Buff.ContinueTime_ = 1;//持续性的BUFF必须先给怪物生成BUFF
                        }
                        battleData.ToAction = list[i];
                        battleData.Buff.SkillHitPrefab_ = Data_.SkillHitPrefab_;             //特效的预设名称           
                        battleData.Buff.SkillContiPrefab_ = Data_.SkillContiPrefab_;
                        battleData.Buff.Offset = Data_.Offset;
                        battleData.Buff.NatrueRate_ = Data_.NatrueRate_;
                        battleData.Buff.SkillRate_ = Data_.SkillRate_;
                        battleData.Buff.IsSKillBuff_=Data_.IsSKillBuff_;
                        battleData.Buff.NextBuffData_ = null;
                        Messenger.Broadcast(ETowerEventType.EN_TOWER_SKILL_BUFF, battleData);
                    }
                }
            }
        }
            
        #region EffectPlayInterface implementation

        public void SetPosition(Vector3 pos)
        {
            // Normal buffs play once for OnceTime_; Continue buffs loop for ContinueTime_ and tick
            // every IntervalTime_, and a ContinueTime_ of 0 is passed as 998.
            if (Data_.Type_ == EBuffType.Normal)
            {
                Effect_.PlayOnce(pos, Data_.OnceTime_);
            }
            else if (Data_.Type_ == EBuffType.Continue)
            {
                if (Data_.ContinueTime_ == 0)
                {
                    Effect_.PlayLoop(pos, 998, Data_.IntervalTime_);
                }
                else
                {
                    Effect_.PlayLoop(pos, Data_.ContinueTime_, Data_.IntervalTime_);
                }
            }  
        }

        public override void Destroy()
        {
            if (Obj != null)
            {
                UnityEngine.GameObject.Destroy(Obj);
            }
            // The effect is removed by ResourceName from the target's ExistEffect_ list whenever
            // the target is registered, even when Obj is already gone.
            CObject action = ISingleton<CObjectDataManager>.Instance().GetActionByObj(Target_);
            if (action != null)
            {
                action.ExistEffect_.RemoveEffect(this.ResourceName);
            }           
        #endregion       
        }
    }
}
