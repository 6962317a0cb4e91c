/*
 * Drives a tower whose normal attack fires a bouncing CJinYinBulletAction, with hit count and
 * bounce radius taken from level and template values. AttackSkill first fixes the skill target in
 * tempAttackTarget and then starts the animation and the skill layer. AttackDamage(true) then runs
 * JinYinAttackFirstSkill on that stored target. A boss first takes skill damage and is left alone
 * if its HP is still above the damage. A non-boss, or a boss that falls through, gets an Ingulf
 * buff and triggers a coin drop broadcast. OnCompleteSkill1 turns off the effect and restores the
 * layer and skill state.
 */
using UnityEngine;
using System.Collections.Generic;

//金银种类
namespace Calratec
{
    public class CJinYinTowerAction : CTowerAction, AttackRuleInterface
    {
        /// <summary>
        /// Written by GetFirstSkillAttackTarget at skill start and read in the damage step, so
        /// later retargeting does not change the skill's victim.
        /// </summary>
        private GameObject tempAttackTarget = null;
        private CBuffData buffData = new CBuffData();

        public CJinYinTowerAction(CTowerData towerData,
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
            StartAttack(0.4f);
        }

        public void OnKillEnemyHandleEvent()
        {
        }
        public void AttackDamage(bool is_skill)
        {
            if (is_skill)
            {
                JinYinAttackFirstSkill();
            }
            else
            {
                AttackNormal();
            }
        }

        public void AttackNormal()
        {
            CBulletData data = new CBulletData();
            data.HurtValue_ = AttackValue;
            data.Range_ = 0.05f;
            data.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            data.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[4] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
            data.FromAction_ = this;
            data.OnceTime_ = 0.7f;
            // Hits per bullet = level × ValueList_[1] + ValueList_[2], truncated; level 2 with 1
            // and 1 gives 3.
            int bulettCount = (int)(Level_ * Data.GetTemplete().TowerAttackData_.ValueList_[1] + Data.GetTemplete().TowerAttackData_.ValueList_[2]);

            int count = bulettCount; 
            // The bounce radius is ValueList_[0] × 2.13, and ValueList_[3] is the fraction of
            // damage lost on each hop.
            float range = Data.GetTemplete().TowerAttackData_.ValueList_[0] * 2.13f;
            float rate = Data.GetTemplete().TowerAttackData_.ValueList_[3];

            CJinYinBulletAction act = new CJinYinBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet",
                                        data,
                                       BulletRoot.transform.position,
                                       BulletRoot.transform.rotation,
                                       attackTarget, count, range, this, rate);
            ISingleton<CObjectDataManager>.Instance().AddAction(act);
        }


        /// <summary>
        /// Prefers the current attackTarget. Otherwise it scans all enemies and keeps the last one
        /// in list order closer than SkillList_[0].ValueList[2], which is compared without the 2.13
        /// factor. With no enemy in range the target stays null.
        /// </summary>
        public void GetFirstSkillAttackTarget()
        {
            if (attackTarget != null)
            {
                tempAttackTarget = attackTarget;
            }
            else
            {
                tempAttackTarget = null;
                float rang = Data.GetTemplete().SkillList_[0].ValueList[2];
                
				float dis = 0.0f;
				List<CEnemyAction> enemyList = ISingleton<CObjectDataManager>.instance.GetEnemyAcitonList();
                for (int j = 0; j < enemyList.Count; j++)
                {
                    if (enemyList[j] == null || enemyList[j].Obj == null)
                    {
                        continue;
                    }
                    dis = Vector3.Distance(Obj.transform.position, enemyList[j].Obj.transform.position);
                    if (dis < rang)
                    {
                        tempAttackTarget = enemyList[j].Obj;
                    }
                }
            }
        }

        public void JinYinAttackFirstSkill()
        {
            // With no stored target, or one no longer registered as an enemy, the skill deals
            // nothing.
            if (tempAttackTarget == null)
            {
                return;
            }
            CEnemyAction action = ISingleton<CObjectDataManager>.instance.GetEnemyByObj(tempAttackTarget);
            if (action == null)
            {
                return;
            }
            EnemyType type = action.Data_.templete_.EnemyType_;

            // Bosses take normal skill damage first and are only engulfed if that damage reaches
            // their HP.
            if (type == EnemyType.EnemyBoss || type == EnemyType.TowerBoss||type==EnemyType.RandomBoss)
            {
                if (buffData == null)
                {
                    buffData = new CBuffData();
                }
                buffData.RangeType_ = EBuffRangeType.Single;
                buffData.Type_ = EBuffType.Normal;
                buffData.BCKind_ = EBuffContinueKind.LifeDec;
                buffData.BuffValue_ =(int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data.GetTemplete().SkillList_[0].ValueList[0], Data.GetTemplete().SkillList_[0].ValueList[9]);
                buffData.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
                buffData.IsSKillBuff_ = bIsSkillAttack_;

                buffData.FromAction_ = this;
                ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(action, buffData, this);
                // HP is read after the damage call. The method returns when BuffValue_ is below
                // that value; otherwise it falls through to the Ingulf step.
                if (buffData.BuffValue_ < action.HP)
                {
                    return;
                }
            }

            // Non-bosses go straight here: an Ingulf buff with value 10, tied to parts.Weapon_,
            // followed by a drop broadcast carrying the enemy's SilverCoin_ and Obj.
            CBuffData data = new CBuffData();
            data.Type_ = EBuffType.Normal;
            data.BCKind_ = EBuffContinueKind.Ingulf;
            data.ContinueTime_ = -1;
            data.BuffValue_ = 10.0f;
            data.FromAction_ = this;
            data.Obj = parts.Weapon_;
            data.IsSKillBuff_ = bIsSkillAttack_;
            if (action != null)
            {
                ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(action, data, this);
                Messenger.Broadcast<int, GameObject, int>(EEnemyEventType.EN_ENEMY_DROPOUT, action.Data_.SilverCoin_, action.Obj, 0);

            }
        }

        public void AttackSkill()
        {
            // The target is locked before StartSkill so the damage step has it ready.
            GetFirstSkillAttackTarget();
            StartSkill(1.0f);
            towerAction_.OnSkill1(1f);
            OnSkill1Effect(true);

            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }

        public override void OnCompleteSkill1()
        {
            OnSkill1Effect(false);
            // This tower restores the layer and skill state when the skill completes, not in its
            // damage step.
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();

            base.OnCompleteSkill1();
        }

        public override void OnCompleteAttack()
        {
            base.OnCompleteAttack();
        }
    }
}
