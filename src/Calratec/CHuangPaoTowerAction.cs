/*
 * Drives a tower that spawns no bullets. Its normal attack applies a LifeDec buff worth
 * AttackValue directly to every entry in AttackList and AttackNatureList. Its skill builds a
 * continuous group LifeDec buff and hands it to a CBuffAction attached to the tower's Obj. Effect
 * 0 starts in StartAttackByRule and stops in OnCompleteAttack or OnCompleteAttackStrike.
 * AttackSkill plays effects 1 and 2 and raises the skill layer, and FirstSkillEvent restores it.
 */
using UnityEngine;

namespace Calratec
{
    public class CHuangPaoTowerAction : CTowerAction, AttackRuleInterface
    {

        /// <summary>
        /// Replaced by each normal attack; FirstSkillEvent reuses whatever object is stored here
        /// and overwrites its fields.
        /// </summary>
        private CBuffData buffData = new CBuffData();

        public CHuangPaoTowerAction(CTowerData towerData,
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
            PlayEffect(0, true);
        }

        public void AttackDamage(bool is_skill)
        {
            if (is_skill)
            {
                FirstSkillEvent();
            }
            else
            {
                AttackNormal();
            }
        }

        private void AttackNormal()
        {

            // A fresh object each attack, so a skill buff built earlier in this field is not
            // altered by the normal attack.
            buffData = new CBuffData();
            buffData.RangeType_ = EBuffRangeType.Group;
            buffData.Type_ = EBuffType.Normal;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            buffData.BuffValue_ = AttackValue;
            buffData.IsRate_ = false;
            buffData.ContinueTime_ = -1.0f;
            buffData.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            buffData.FromAction_ = this;
            // Range is the attack range × 2.13; an AttackRange_ of 3 gives 6.39.
            buffData.Range_ =AttackRange_*2.13f;

            int count = AttackList.AttackListCount();
            // The same buff object is passed to every target in the list; targets with no
            // registered action are skipped.
            for (int i = 0; i < count; i++)
            {
                CObject act = ISingleton<CObjectDataManager>.Instance().GetActionByObj(AttackList.GetAttackObjByIndex(i));
                if (act != null)
                {
                    ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(act, buffData, this);
                }
            }

            count = AttackNatureList.AttackListCount();
            // The nature list gets the same damage as the enemy list.
            for (int i = 0; i < count; i++)
            {
                CObject act = ISingleton<CObjectDataManager>.Instance().GetActionByObj(AttackNatureList.GetAttackObjByIndex(i));
                if (act != null)
                {
                    ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(act, buffData, this);
                }
            }

        }

        private void FirstSkillEvent()
        {
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();
            if (buffData == null)
            {
                buffData = new CBuffData();
            }
            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Continue;
            buffData.RangeType_ = EBuffRangeType.Group;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            buffData.BuffValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data.GetTemplete().SkillList_[0].ValueList[0], Data.GetTemplete().SkillList_[0].ValueList[9]);
            buffData.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            buffData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            buffData.IsRate_ = false;
            buffData.Offset = new Vector3(0, 0.65f, 0);
            // Lasts ValueList[4] and uses ValueList[3] as its interval; the radius is 2.13 ×
            // ValueList[2].
            buffData.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[4];
            buffData.IntervalTime_ = Data.GetTemplete().SkillList_[0].ValueList[3];
            buffData.Range_ =2.13f* Data.GetTemplete().SkillList_[0].ValueList[2];
            buffData.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            buffData.IsSKillBuff_ = bIsSkillAttack_;

            // Creates a CBuffAction anchored to the tower's Obj at buffData.Offset, with no name.
            CBuffAction act = new CBuffAction(null, buffData, Obj, buffData.Offset, Vector3.zero);
        }

        public void AttackSkill()
        {
            StartSkill(2.0f);
            towerAction_.OnSkill1(1f);
            PlayEffect(1, true);
            PlayEffect(2, true);
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }

        public override void OnCompleteSkill1()
        {
            base.OnCompleteSkill1();
        }

        public override void OnCompleteAttack()
        {
            // Stops effect 0, which StartAttackByRule started.
            PlayEffect(0, false);       
            base.OnCompleteAttack();
        }

        public override void OnCompleteAttackStrike()
        {
            PlayEffect(0, false);
            base.OnCompleteAttackStrike();
        }

        public void OnKillEnemyHandleEvent()
        {
        }

    }
}
