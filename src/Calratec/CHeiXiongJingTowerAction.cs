/*
 * A tower whose normal attack fires one homing bullet that stops its target, and whose skill
 * damages a group within a level-scaled radius around the tower. That group damage carries a
 * chained damage-increase buff. AttackDamage picks the branch. Effect 0 is turned on by
 * StartAttackByRule and off by OnCompleteAttack. AttackSkill starts the skill, plays effects 1 and
 * 2, and registers this tower so OnHeiXiongSkill1 can resume layers and skill state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Calratec
{
    public class CHeiXiongJingTowerAction : CTowerAction, AttackRuleInterface
    {
        private CBuffData buffData = new CBuffData();
        public CHeiXiongJingTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2)
            : base(towerData, position, level, type)
        {
            AttackInterface_ = this;
        }
        public override void Start()
        {
            InitData();
            base.Start(); 
        }
        public void OnKillEnemyHandleEvent() { }
        public void StartAttackByRule()
        {
            StartAttack(0.35f);
             // Effect 0 stays on for the whole attack and is switched off in OnCompleteAttack.
             PlayEffect(0, true);
        }

        public void AttackDamage(bool is_skill)
        {
            if (is_skill)
            {
                OnHeiXiongSkill1();
            }
            else
            {
                AttackNormal();
            }
        }

        public override void OnCompleteAttack()
        {
            PlayEffect(0, false);
            base.OnCompleteAttack();
        }

        public override void OnCompleteSkill1()
        {
           
            base.OnCompleteSkill1();
        }

        public void AttackNormal()
        {
            CBulletData data = new CBulletData();
            data.FromAction_= this;
            // The bullet's own hit range is tiny. It lands through proximity or a collision with
            // the exact target in CHeiXiongJingBulletAction.
            data.Range_ = 0.05f;
            data.HurtValue_ = AttackValue;
            data.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            // Speed is template ValueList_[2] item widths scaled by attackHz.
            data.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[2] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
            CBuffData buffData = new CBuffData();
            buffData.Type_ = EBuffType.Continue;
            buffData.BCKind_ = EBuffContinueKind.SpeedStop_1;
            buffData.RangeType_ = EBuffRangeType.Single;
            // The stop duration grows with level: 0.5 * 3 + 1 gives 2.5.
            buffData.ContinueTime_ = (Data.GetTemplete().TowerAttackData_.ValueList_[0] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[1]);
            buffData.SkillContiPrefab_ = Data.GetTemplete().TowerAttackData_.ContiEffect_;
            data.BuffData_ = buffData;
            CHeiXiongJingBulletAction obj = new CHeiXiongJingBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet", data, BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget);
            ISingleton<CObjectDataManager>.Instance().AddAction(obj);
        }

        public void AttackSkill()
        {
            StartSkill(1.4f);
            towerAction_.OnSkill1(1.0f); 
            PlayEffect(1, true);
            PlayEffect(2, true);
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }

        private void OnHeiXiongSkill1()
        {
            // Layers and skill state are resumed before the damage is dealt.
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();
            // The radius is (ValueList[2] * level + ValueList[3]) * 2.13; 1 * 2 + 1 gives 3, which
            // becomes 6.39.
            float range = (Data.GetTemplete().SkillList_[0].ValueList[2] * Level_ + Data.GetTemplete().SkillList_[0].ValueList[3]) * 2.13f;
            CBuffData buffData = new CBuffData();
            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Normal;
            buffData.RangeType_ = EBuffRangeType.Group;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            buffData.IsRate_ = false;
            // The group hit is a flat LifeDec whose value comes from TowerSkillDamage truncated to
            // int, with skill rate ValueList[1] and the skill's NatrueRate_.
            buffData.BuffValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data.GetTemplete().SkillList_[0].ValueList[0], Data.GetTemplete().SkillList_[0].ValueList[9]);
            buffData.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            buffData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            buffData.ContinueTime_ = -1.0f;
            buffData.Range_ = range;
            buffData.IsSKillBuff_ = bIsSkillAttack_;
            buffData.FromAction_ = this; 
            // Hit targets also get a DamageInc buff at rate ValueList[4] for ValueList[5], marked
            // as a skill buff when bIsSkillAttack_ is set.
            buffData.NextBuffData_ = new CBuffData();
            buffData.NextBuffData_.Type_ = EBuffType.Continue;
            buffData.NextBuffData_.BCKind_ = EBuffContinueKind.DamageInc;
            buffData.NextBuffData_.RangeType_ = EBuffRangeType.Single;
            buffData.NextBuffData_.Range_ = 1;
            buffData.NextBuffData_.IsRate_ = true;
            buffData.NextBuffData_.Rate_ = Data.GetTemplete().SkillList_[0].ValueList[4];
            buffData.NextBuffData_.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[5];
            buffData.NextBuffData_.SkillContiPrefab_ = Data.GetTemplete().SkillList_[0].SkillContiPrefab_;
            buffData.NextBuffData_.IsSKillBuff_ = bIsSkillAttack_;
            // The whole attackable list is passed on together with the radius and tower position,
            // which DamageByRangeGroup uses to select targets.
            List<CObject> inRangeList = ISingleton<CObjectDataManager>.instance.GetCanAttackList();
            ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(inRangeList, buffData, range, Obj.transform.position,this);
        }
    }
}
