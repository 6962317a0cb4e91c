/*
 * Tower whose normal attack damages its current target at once, with no projectile and with a
 * chance-based critical hit. Its skill damages every attackable enemy around a point ahead of the
 * tower. AttackDamage routes false to AttackNormal and true to AttackFirstSkill. Both paths fill
 * the same buffData field, so AttackNormal resets the skill rates back to the defaults of a fresh
 * CBuffData.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Calratec
{
    public class CWuKongTowerAction : CTowerAction, AttackRuleInterface
    {
        /// <summary>
        /// Shared by normal and skill hits; each call overwrites the fields it uses.
        /// </summary>
        CBuffData buffData = new CBuffData();
        public CWuKongTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2)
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
            if (buffData == null)
            {
                buffData = new CBuffData();
            }
            buffData.RangeType_ = EBuffRangeType.Single;
            buffData.Type_ = EBuffType.Normal;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            buffData.BuffValue_ = AttackValue;
            buffData.IsRate_ = false;
            buffData.ContinueTime_ = -1;
            buffData.Range_ = 0;
            buffData.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            buffData.FromAction_ = this;
            // AttackFirstSkill stores skill rates in this same field. Copying them from a fresh
            // CBuffData keeps those values out of normal hits.
            CBuffData defaultBuff = new CBuffData();
            buffData.SkillRate_ = defaultBuff.SkillRate_;
            buffData.NatrueRate_ = defaultBuff.NatrueRate_;
            buffData.IsSKillBuff_ = defaultBuff.IsSKillBuff_;
            // When Ishappen succeeds for ValueList_[0], damage is multiplied by ValueList_[1] and
            // truncated, so 40 with 1.5 becomes 60. The hit effect also switches to the crit
            // prefab.
            if (CSkillDataManager.instance.Ishappen(Data.GetTemplete().TowerAttackData_.ValueList_[0]))
            {
                buffData.BuffValue_ = (int)(Data.GetTemplete().TowerAttackData_.ValueList_[1] * buffData.BuffValue_);
                buffData.SkillHitPrefab_ = "prefab_Effect_WuKong_crit_hit";
            }

            // No damage is dealt when attackTarget has no action record.
            CObject enemy = CObjectDataManager.Instance().GetActionByObj(attackTarget);
            if (enemy != null)
            {
                CSkillDataManager.Instance().DamageByRangeSinge(enemy, buffData, this as CTowerAction);
            }
        }

        public void AttackFirstSkill()
        {
            ResumeLayer();
            CObjectDataManager.Instance().ResumeSkill();
            // The centre sits ValueList[4] times 2.13 ahead of the tower along its forward axis,
            // so 2 puts it 4.26 out. The radius is (Level_ times ValueList[2] plus ValueList[3])
            // times 2.13.
            Vector3 pos = Obj.transform.position + Obj.transform.forward * Data.GetTemplete().SkillList_[0].ValueList[4] * 2.13f;// 最远距离偏移
            float distance = (Level_ * Data.GetTemplete().SkillList_[0].ValueList[2] + Data.GetTemplete().SkillList_[0].ValueList[3]) * 2.13f;
            if (buffData == null)
            {
                buffData = new CBuffData();
            }
            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Normal;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            buffData.RangeType_ = EBuffRangeType.Single;
            buffData.IsRate_ = false;
            buffData.BuffValue_ = (int)(CSkillDataManager.Instance().TowerSkillDamage(Level_, Data.GetTemplete().SkillList_[0].ValueList[0], Data.GetTemplete().SkillList_[0].ValueList[9]));
            buffData.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            buffData.ContinueTime_ = -1f;
            buffData.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            buffData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            buffData.IsSKillBuff_ = bIsSkillAttack_;

            // Targets come from GetCanAttackList rather than the full enemy action list.
            List<CObject> enemyList = CObjectDataManager.instance.GetCanAttackList();
            CSkillDataManager.Instance().DamageByRangeGroup(enemyList, buffData, distance, pos, this);

        }

        public void AttackSkill()
        {
            StartSkill(1.9f);
            //技能动画表现
            towerAction_.OnSkill1(1.0f);
            //播放特效
            OnSkill1Effect(true);
            ReadSkillToSetLayer();
            CObjectDataManager.Instance().SetSkillObj(this);

        }
        /// <summary>
        /// Turns off the skill effect started in AttackSkill before the base completion runs.
        /// </summary>
        public override void OnCompleteSkill1()
        {
            OnSkill1Effect(false);
            base.OnCompleteSkill1();
        }
        public override void OnCompleteAttack()
        {
            base.OnCompleteAttack();
        }
    }
}
