/*
 * Tower whose normal attack fires a long-range bullet that passes through what it hits. Its skill
 * applies damage plus a chained stop effect to the enemy list around the tower. AttackDamage sends
 * false to AttackNormal and true to AttackFirstSkill. AttackSkill starts the skill, its animation
 * and effect 0, sets layers and registers the tower as the skill object. AttackFirstSkill resumes
 * the layers and the skill state before dealing damage.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Calratec
{
    public class CWenShuTowerAction : CTowerAction, AttackRuleInterface
    {
        /// <summary>
        /// Reused by every skill hit. Its fields and its NextBuffData_ are rewritten on each call.
        /// </summary>
        CBuffData buffData = new CBuffData();
        public CWenShuTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2)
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
            StartAttack(0.4f);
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
            //发射炮弹
            CBulletData data = new CBulletData();
            data.HurtValue_ = AttackValue;
            // Bullet range grows with level: (ValueList_[1] times Level_ plus ValueList_[2]) times
            // 2.13. With 0.5, level 3 and 1 that is 2.5 times 2.13, or 5.325. The bullet flies
            // fifteen scene item widths and carries no BuffData_.
            data.Range_ = Data.GetTemplete().TowerAttackData_.ValueList_[1] * Level_ * 2.13f;
            data.Range_ += Data.GetTemplete().TowerAttackData_.ValueList_[2] * 2.13f;
            data.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            data.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[0] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
            data.FromAction_ = this;
            CWenShuBulletAction bullet = new CWenShuBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet", data, BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget, 15 * CGlobleConfig.SCENE_ITEM_WIDTH);
            CObjectDataManager.Instance().AddAction(bullet);


        }

        public void AttackFirstSkill()
        {

            ResumeLayer();
            CObjectDataManager.Instance().ResumeSkill();
            // Rebuilt only if the field has been set to null; normally the same instance is
            // reused.
            if (buffData == null)
            {
                buffData = new CBuffData();
            }
            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Normal;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            buffData.RangeType_ = EBuffRangeType.Group;
            buffData.IsRate_ = false;
            buffData.BuffValue_ = (int)(CSkillDataManager.Instance().TowerSkillDamage(Level_, Data.GetTemplete().SkillList_[0].ValueList[0], Data.GetTemplete().SkillList_[0].ValueList[9]));
            buffData.SkillRate_ =Data.GetTemplete().SkillList_[0].ValueList[1];
            buffData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            buffData.ContinueTime_ = -1f;
            buffData.SkillAttackPrefab_ = Data.GetTemplete().TowerAttackData_.AttackEffect_;
            buffData.IsSKillBuff_ = bIsSkillAttack_;

            buffData.NextBuffData_ = new CBuffData();
            buffData.NextBuffData_.Type_ = EBuffType.Continue;
            buffData.NextBuffData_.BCKind_ = EBuffContinueKind.SpeedStop_2;
            buffData.NextBuffData_.RangeType_ = EBuffRangeType.Single;
            buffData.NextBuffData_.IsRate_ = false;
            // Stop duration is truncated to int: level 2 with 0.7 and 0.5 gives 1.9, which is
            // stored as 1.
            buffData.NextBuffData_.ContinueTime_ = (int)(Level_ * Data.GetTemplete().SkillList_[0].ValueList[2] + Data.GetTemplete().SkillList_[0].ValueList[3]);
            buffData.NextBuffData_.IntervalTime_ = 0;
            buffData.NextBuffData_.SkillContiPrefab_ = Data.GetTemplete().SkillList_[0].SkillContiPrefab_;
            buffData.NextBuffData_.IsSKillBuff_ = bIsSkillAttack_;

            List<CObject> enemyList = CObjectDataManager.instance.GetEnemyAcitonObjList();
            // Group damage uses a radius of 100 around the tower's position, covering the whole
            // enemy action list.
            float distance = 100.0f;
            CSkillDataManager.Instance().DamageByRangeGroup(enemyList, buffData, distance, Obj.transform.position, this);


        }

        public void AttackSkill()
        {
            StartSkill(0.8f);
            //技能动画表现
            towerAction_.OnSkill1(1.0f);
            PlayEffect(0, true);
            ReadSkillToSetLayer();
            CObjectDataManager.Instance().SetSkillObj(this);

        }
        public override void OnCompleteSkill1()
        {
            base.OnCompleteSkill1();
        }
        public override void OnCompleteAttack()
        {
            base.OnCompleteAttack();
        }
    }
}
