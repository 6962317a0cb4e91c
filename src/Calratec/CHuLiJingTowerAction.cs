/*
 * Drives a tower whose normal attack fires a homing bullet that may carry a MoveBack_1 buff. When
 * such a bullet lands, CreatOtherBuffContinue puts an Immune_MoveBack_1 buff on the tower's
 * current attackTarget. The skill runs in two steps: AttackSkill starts the animation and raises
 * the skill layer, then AttackDamage(true) calls FirstAttack. FirstAttack restores the layer and
 * makes two group passes over the attackable list within a level-scaled radius. The first pass
 * deals damage with a chained MoveBack_2 buff, and the second applies Immune_MoveBack_1.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Calratec
{
    public class CHuLiJingTowerAction : CTowerAction, AttackRuleInterface
    {
        /// <summary>
        /// Reused by every FirstAttack cast; its fields and NextBuffData_ are overwritten each
        /// time.
        /// </summary>
        private CBuffData buffData = new CBuffData();

        public CHuLiJingTowerAction(CTowerData towerData,
                             Vector3 position,
                              int level = 1,
                              int type = 2)
            : base(towerData, position, level, type)
        {
            AttackInterface_ = this;
        }

        public override void Start()
        {
            InitData();
            base.Start();
        }

        public void StartAttackByRule()
        {
            StartAttack(0.2f);
        }

        public void AttackDamage(bool is_skill)
        {
            if (is_skill)
            {
                FirstAttack();
            }
            else
            {
                AttackNormal();
            }
        }

        private void AttackNormal()
        {
            var bIsSuccess = false;
            CBulletData data = new CBulletData();
            data.HurtValue_ = AttackValue;
            // The bullet carries a very small hit range.
            data.Range_ = 0.05f;
            data.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            data.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[3] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
            data.FromAction_ = this;
            data.BuffData_ = null;
            // Rolls the chance in ValueList_[0]. On success the bullet carries the knockback buff
            // and is flagged to trigger CreatOtherBuffContinue when it hits.
            if (ISingleton<CSkillDataManager>.Instance().Ishappen(Data.GetTemplete().TowerAttackData_.ValueList_[0]))
            {
                data.BuffData_ = AttackNormalBuff();
                bIsSuccess = true;
            }
            CHuLiJingBulletAction act = new CHuLiJingBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet",
                                         data,
                                        BulletRoot.transform.position,
                                        BulletRoot.transform.rotation,
                                        attackTarget, this, bIsSuccess);

            ISingleton<CObjectDataManager>.Instance().AddAction(act);
        }


        /// <summary>
        /// Uses the tower's attackTarget at the moment the bullet lands, not the object the bullet
        /// was launched at.
        /// </summary>
        public void CreatOtherBuffContinue()
        {
            CBuffData data = new CBuffData();
            data.FromAction_ = this;
            data.Type_ = EBuffType.Continue;
            data.RangeType_ = EBuffRangeType.Single;
            data.BCKind_ = EBuffContinueKind.Immune_MoveBack_1;
            data.IsRate_ = false;
            // Lasts SkillList_[0].ValueList[2], the same duration FirstAttack uses for its group
            // immunity pass.
            data.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[2];
            data.IntervalTime_ = 0.0f;

            CObject act = ISingleton<CObjectDataManager>.Instance().GetActionByObj(attackTarget);
            if (act != null)
            {
                ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(act, data, this);
            }
        }


        public void AttackSkill()
        {
            StartSkill(0.8f);
            towerAction_.OnSkill1(1f);
            PlayEffect(0, true);
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }

        private void FirstAttack()
        {
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();

            // Recreates the buff if the field was cleared, so the field writes below never hit
            // null.
            if (buffData == null)
            {
                buffData = new CBuffData();
            }
            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Normal;
            buffData.RangeType_ = EBuffRangeType.Group;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            buffData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            buffData.BuffValue_ =(int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data.GetTemplete().SkillList_[0].ValueList[0], Data.GetTemplete().SkillList_[0].ValueList[9]);
            buffData.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            buffData.IsRate_ = false;
            // Radius = (ValueList[3] × level + ValueList[4]) × 2.13; with 0.5, level 2 and 1 this
            // is 2 × 2.13 = 4.26.
            buffData.Range_ = (Data.GetTemplete().SkillList_[0].ValueList[3] * Level_+Data.GetTemplete().SkillList_[0].ValueList[4])*2.13f;
            buffData.IsSKillBuff_ = bIsSkillAttack_;


            // A fresh chained buff on each cast: a single-target MoveBack_2 lasting ValueList[5],
            // with its effect prefab raised one unit.
            buffData.NextBuffData_ = new CBuffData();
            buffData.NextBuffData_.FromAction_ = this;
            buffData.NextBuffData_.Type_ = EBuffType.Continue;
            buffData.NextBuffData_.RangeType_ = EBuffRangeType.Single;
            buffData.NextBuffData_.BCKind_ = EBuffContinueKind.MoveBack_2;
            buffData.NextBuffData_.BuffValue_ = 0;
            buffData.NextBuffData_.IsRate_ = false;
            buffData.NextBuffData_.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[5];
            buffData.NextBuffData_.SkillContiPrefab_ = Data.GetTemplete().SkillList_[0].SkillContiPrefab_;
            buffData.NextBuffData_.Offset = new Vector3(0, 1, 0);
            buffData.NextBuffData_.IsSKillBuff_ = bIsSkillAttack_;

			// One list is fetched and shared by both passes, so both consider the same candidates.
			List<CObject> objList = ISingleton<CObjectDataManager>.Instance().GetCanAttackList();


			ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(objList, buffData, buffData.Range_, Obj.transform.position, this);

            CBuffData data2 = new CBuffData();
            data2.FromAction_ = this;
            data2.Type_ = EBuffType.Continue;
            data2.RangeType_ = EBuffRangeType.Group;
            data2.BCKind_ = EBuffContinueKind.Immune_MoveBack_1;
            data2.IsRate_ = false;
            data2.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[2];
            data2.IntervalTime_ = 0.0f;
            data2.IsSKillBuff_ = bIsSkillAttack_;

			// The second pass reuses the first pass's radius and centre; only the buff differs.
			ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(objList, data2, buffData.Range_, Obj.transform.position, this);
        }

        private CBuffData AttackNormalBuff()
        {
            CBuffData data = new CBuffData();
            data.FromAction_ = this;
            data.Type_ = EBuffType.Continue;
            data.RangeType_ = EBuffRangeType.Single;
            data.BCKind_ = EBuffContinueKind.MoveBack_1;
            data.IsRate_ = false;
            // Duration = ValueList_[1] + level × ValueList_[4]; for example, 1 + 2 × 0.5 = 2.
            data.ContinueTime_ = Data.GetTemplete().TowerAttackData_.ValueList_[1] + Level_ * Data.GetTemplete().TowerAttackData_.ValueList_[4];
            data.IntervalTime_ = 0.0f;
            data.SkillContiPrefab_ = Data.GetTemplete().TowerAttackData_.ContiEffect_;
            data.Offset = new Vector3(0, 1, 0);
            return data;
        }

        public void OnKillEnemyHandleEvent()
        {
        }

        public override void OnCompleteSkill1()
        {
            base.OnCompleteSkill1();
        }
    }
}
