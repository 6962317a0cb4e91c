/*
 * Drives a tower that damages through buffs rather than bullets, switching between a single-target
 * hit and a group strike. A normal hit applies fixed damage and, when Ishappen succeeds, chains a
 * SpeedStop_1 buff. AttackSkill sets bIsAttackStrike, and while that flag is set StartAttackByRule
 * plays the strike animation and AttackNormal hands off to AttackStrike. AttackStrike damages each
 * attackable object within range and chains a SpeedStop_2 buff. The skill damage step schedules a
 * delayed effect and changes the tower's attack model using a value from the skill data.
 */
namespace Calratec
{
    using System.Collections.Generic;
    using UnityEngine;
  

    public class CNiuMoWangTowerAction : CTowerAction, AttackRuleInterface
    {
        GameObject skillOBj_;
        CAction SKillEffect_;
        CBuffData buffData = new CBuffData();
        /// <summary>
        /// The optional type argument is passed to the base as its level, with 2 as the base type.
        /// </summary>
        public CNiuMoWangTowerAction(CTowerData towerData,
                                  Vector3 position,
                                  int type = 2)
            : base(towerData, position, type,2)
        {
            AttackInterface_ = this;
        }

        public override void Start()
        {
            base.Start();
            InitData();
            // The skill effect CAction is created only when parts is set. StartAttackByRule,
            // AttackSkill and OnCompleteSkill1 use it without a check.
            if (parts != null)
            {
                skillOBj_ = parts.Effect_[1];
                SKillEffect_ = skillOBj_.AddComponent<CAction>();
            }
          
        }

        public void StartAttackByRule()
        {
            if (bIsAttackStrike)//暴击
            {
                SKillEffect_.OnAttackStrike(1f);
                // The strike effect prefab name is the skill's attack prefab with the level
                // appended, so level 2 adds "_2".
                PlayTowerAttackEffect(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_ + "_" + Level_, Obj.transform.position, Vector3.zero, 8f);
                StartAttack(0.5f);
            }
            else//普通攻击
            {
                SKillEffect_.OnAttack(1f);
                StartAttack(0.4f);
            }

        }

        public void OnKillEnemyHandleEvent()
        {
        }

        public void AttackDamage(bool is_skill)
        {
            if (is_skill)
            {
                AttackFirstSkill();
            }
            else
            {
                AttackNormal();
            }
        }

        public void AttackNormal()
        {
            
            if (!bIsAttackStrike)
            {
                // A fresh buff is built for every normal hit, replacing the one AttackStrike
                // reuses.
                buffData = new CBuffData();
                //创建buff
                buffData.RangeType_ = EBuffRangeType.Single;
                buffData.Type_ = EBuffType.Normal;
                buffData.BCKind_ = EBuffContinueKind.LifeDec;
                buffData.BuffValue_ = AttackValue;
                buffData.IsRate_ = false;
                buffData.ContinueTime_ = -1;
                buffData.Range_ = 0;
                buffData.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
                buffData.FromAction_ = this;
                buffData.NextBuffData_ = null;
                // When Ishappen returns true for ValueList_[0], the hit effect is dropped and a
                // SpeedStop_1 buff is chained behind the damage.
                if (ISingleton<CSkillDataManager>.instance.Ishappen(Data.GetTemplete().TowerAttackData_.ValueList_[0]))
                {
                    buffData.SkillHitPrefab_ = string.Empty;
                    buffData.NextBuffData_ = AttackNormalBuff();
                }

                // The target GameObject is mapped back to its action; if no action is registered
                // for it, the hit does nothing.
                CObject action = ISingleton<CObjectDataManager>.Instance().GetActionByObj(attackTarget);
                if (action != null)
                {
                    ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(action, buffData, this);
                }
            }
            else
            {
                AttackStrike();
            }
           
        }

        void AttackStrike()//技能攻击
        {
            // buffData is reused rather than rebuilt, so fields not set below, such as
            // SkillHitPrefab_, keep the values from the last normal hit.
            if (buffData == null)
                buffData = new CBuffData();

            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Normal;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            buffData.RangeType_ = EBuffRangeType.Group;
            buffData.Range_ = AttackRange_ * 2.13f;//攻击范围
            buffData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            buffData.IsRate_ = false;
            buffData.BuffValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data.GetTemplete().SkillList_[0].ValueList[0], Data.GetTemplete().SkillList_[0].ValueList[9]);
            buffData.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            buffData.ContinueTime_ = -1;
            buffData.IsSKillBuff_ = bIsSkillAttack_;
            //定格buff
            buffData.NextBuffData_ = new CBuffData();
            buffData.NextBuffData_.FromAction_ = this;
            buffData.NextBuffData_.Type_ = EBuffType.Continue;
            buffData.NextBuffData_.BCKind_ = EBuffContinueKind.SpeedStop_2;
            buffData.NextBuffData_.RangeType_ = EBuffRangeType.Single;
            buffData.NextBuffData_.IsRate_ = false;
            // The stop duration grows with level: ValueList[3] = 0.5 and ValueList[4] = 1 at level
            // 3 give 2.5.
            buffData.NextBuffData_.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[3] * Level_ + Data.GetTemplete().SkillList_[0].ValueList[4];
            buffData.NextBuffData_.SkillContiPrefab_ = Data.GetTemplete().SkillList_[0].SkillContiPrefab_;
            buffData.NextBuffData_.IsSKillBuff_ = bIsSkillAttack_;
            
            List<CObject> actionList = ISingleton<CObjectDataManager>.instance.GetCanAttackList();
            if (actionList != null)
            {
                // Damage is applied around the tower's own position, not the target's, within
                // Range_.
                ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(actionList, buffData, buffData.Range_, Obj.transform.position, this);
            }
        }

        CBuffData AttackNormalBuff()
        {
            CBuffData buff = new CBuffData();
            buff.FromAction_ = this;
            buff.Type_ = EBuffType.Continue;
            buff.RangeType_ = EBuffRangeType.Single;
            buff.BCKind_ = EBuffContinueKind.SpeedStop_1;
            buff.IsRate_ = false;
            // Uses the same level-scaled duration formula as the strike's stop buff, taken from
            // attack values [1] and [2].
            buff.ContinueTime_ = Data.GetTemplete().TowerAttackData_.ValueList_[1]*Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[2];
            buff.SkillContiPrefab_ = Data.GetTemplete().TowerAttackData_.ContiEffect_;
            return buff;
        }
        public  void AttackFirstSkill()
        {
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();
            STowerSelfEffect temp = new STowerSelfEffect();
            // ValueList[5] serves both as the delay of the effect and as the argument to the
            // attack-model change.
            temp.delayTime = Data.GetTemplete().SkillList_[0].ValueList[5];
            temp.effectValue = 0;
            TowerSkillManager_.OnSkillEffcetDelay(temp);//计算效果
            TowerSkillManager_.ChangeTowerAttackModelEvent(Data.GetTemplete().SkillList_[0].ValueList[5]);
        }
        public void AttackSkill()
        {
            PlayEffect(0, true);
            // Setting this flag makes later attack cycles take the strike path in
            // StartAttackByRule and AttackNormal.
            bIsAttackStrike = true;
            SKillEffect_.OnSkill1(1f);
            towerAction_.OnSkill1(1);
            StartSkill(1.6f);
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }

        public override void OnCompleteSkill1()
        {
            // Returns the skill effect object to idle before the base completion runs.
            SKillEffect_.OnIdle(1f);
            base.OnCompleteSkill1();
        }
        public override void OnCompleteAttack()
        {
            base.OnCompleteAttack();
        }          
        
    }
}
