/*
 * Tower whose normal attack strikes every object in its attack and nature lists at once and
 * attaches a slow. Its skill damages and knocks back enemies in a radius around the tower. The
 * base CTowerAction calls the AttackRuleInterface methods: StartAttackByRule and AttackSkill begin
 * animations and effects, and AttackDamage(is_skill) applies the damage. PlayTeleportBackEffect
 * spawns a hit effect on each enemy inside the knockback radius. It runs both before and after the
 * skill damage is applied.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Calratec
{
    public class CTaiBaiTowerAction : CTowerAction, AttackRuleInterface
    {
        /// <summary>
        /// Used only by normal attacks; the skill builds its own local CBuffData.
        /// </summary>
        CBuffData buffData = new CBuffData();

        public CTaiBaiTowerAction(CTowerData towerData, Vector3 position, int type = 2)
            : base(towerData, position, type, 2)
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
            // Effect 0 is started together with every attack.
            StartAttack(0.4f);

            PlayEffect(0, true);
        }

        public void AttackDamage(bool is_skill)
        {
            if (is_skill)
            {
                TaiBaiFristSkillEvent();
            }
            else
            {
                AttackNormal();
            }
        }

        private void AttackNormal()
        {
            if (buffData == null)
                buffData = new CBuffData();

            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Normal;
            buffData.RangeType_ = EBuffRangeType.Group;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;

            // Damage is the current AttackValue, and the range is AttackRange_ scaled by 2.13f.
            buffData.BuffValue_ = AttackValue;
            buffData.Range_ = AttackRange_ * 2.13f;
            buffData.IsRate_ = false;
            buffData.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;

            //此处是减速类型
            buffData.NextBuffData_ = new CBuffData();
            // A new slow buff is created on every attack and chained to the damage buff through
            // NextBuffData_.
            buffData.NextBuffData_.FromAction_ = this;
            buffData.NextBuffData_.RangeType_ = EBuffRangeType.Single;
            buffData.NextBuffData_.Type_ = EBuffType.Continue;
            buffData.NextBuffData_.BCKind_ = EBuffContinueKind.SpeedDec_1;
            buffData.NextBuffData_.IsRate_ = true;
            // The slow rate grows with level: ValueList_[0] of 0.05, [1] of 0.1 and level 3 give
            // 0.25, lasting ValueList_[2].
            buffData.NextBuffData_.Rate_ = (Data.GetTemplete().TowerAttackData_.ValueList_[0] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[1]);
            buffData.NextBuffData_.ContinueTime_ = Data.GetTemplete().TowerAttackData_.ValueList_[2];
            buffData.NextBuffData_.SkillContiPrefab_ = Data.GetTemplete().TowerAttackData_.ContiEffect_;

            // Each listed target receives the same buffData through DamageByRangeSinge. Entries
            // that GetActionByObj cannot map to a CObject are skipped.
            int list_count = AttackList.AttackListCount();
            for (int i = 0; i < list_count; i++)
            {
                CObject obj = ISingleton<CObjectDataManager>.Instance().GetActionByObj(AttackList.GetAttackObjByIndex(i));
                if (obj != null)
                {
                    ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(obj, buffData, this);
                }
            }

            // Nature objects in the tower's nature list are hit the same way as enemies.
            int nature_count = AttackNatureList.AttackListCount();
            for (int i = 0; i < nature_count; i++)
            {
                CObject obj = ISingleton<CObjectDataManager>.Instance().GetActionByObj(AttackNatureList.GetAttackObjByIndex(i));
                if (obj != null)
                {
                    ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(obj, buffData, this);
                }
            }
        }

        private void TaiBaiFristSkillEvent()
        {
            // Undoes the highlight and the skill registration made in AttackSkill before any
            // damage is dealt.
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();

            // The whole enemy list from CObjectDataManager is passed on, and
            // PlayTeleportBackEffect and DamageByRangeGroup filter it by distance.
            List<CObject> taiList = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonObjList();
            PlayTeleportBackEffect(taiList);

            CBuffData buffData = new CBuffData();

            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Normal;
            buffData.RangeType_ = EBuffRangeType.Group;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            // Damage comes from TowerSkillDamage using level, ValueList[0] and ValueList[9],
            // truncated to int.
            buffData.BuffValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data.GetTemplete().SkillList_[0].ValueList[0], Data.GetTemplete().SkillList_[0].ValueList[9]);
            buffData.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            buffData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            buffData.IsRate_ = false;
            // Level 2 with ValueList[2] of 1 and [3] of 0.5 gives a damage radius of 2.13 × 2.5 =
            // 5.325.
            buffData.Range_ = 2.13f * (Level_ * Data.GetTemplete().SkillList_[0].ValueList[2] + Data.GetTemplete().SkillList_[0].ValueList[3]);
            buffData.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            buffData.IsSKillBuff_ = bIsSkillAttack_;

            //此处是击退的buff
            buffData.NextBuffData_ = new CBuffData();
            buffData.NextBuffData_.FromAction_ = this;
            buffData.NextBuffData_.Type_ = EBuffType.Normal;
            buffData.NextBuffData_.RangeType_ = EBuffRangeType.Single;
            buffData.NextBuffData_.BCKind_ = EBuffContinueKind.TeleportBack;
            // Knockback strength is Level_ × ValueList[4] + ValueList[5]. The same pair, scaled by
            // 2.13f, is the radius PlayTeleportBackEffect uses.
            buffData.NextBuffData_.BuffValue_ = Level_ * Data.GetTemplete().SkillList_[0].ValueList[4] + Data.GetTemplete().SkillList_[0].ValueList[5];
            buffData.NextBuffData_.IsRate_ = false;
            buffData.NextBuffData_.IsSKillBuff_ = bIsSkillAttack_;

            // Centred on the tower's own position and using the damage radius.
            ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(taiList, buffData, buffData.Range_, Obj.transform.position, this);

            PlayTeleportBackEffect(taiList);
        }

        private void PlayTeleportBackEffect(List<CObject> list)
        {
            float distance = 0f;
            // The effect radius comes from ValueList[4] and [5], not from the damage radius values
            // [2] and [3], so the two radii can differ.
            float skillRange = 2.13f * (Level_ * Data.GetTemplete().SkillList_[0].ValueList[4] + Data.GetTemplete().SkillList_[0].ValueList[5]);

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                {
                    distance = Vector3.Distance(list[i].Obj.transform.position, Obj.transform.position);
                }

                // Null entries are skipped. The comparison is strict, so an enemy exactly at
                // skillRange gets no effect.
                if (list[i] != null && distance < skillRange)
                {
                    CBuffData buffData = new CBuffData();

                    buffData.Type_ = EBuffType.Normal;
                    buffData.RangeType_ = EBuffRangeType.Group;
                    buffData.BCKind_ = EBuffContinueKind.None;

                    // The effect is spawned one unit below the enemy's position.
                    buffData.Offset = new Vector3(0, -1, 0);

                    CBuffAction action = new CBuffAction(Data.GetTemplete().SkillList_[0].SkillHitPrefab_, buffData, list[i].Obj.transform.position, buffData.Offset, buffData.Angle);
                }
            }
        }

        public void AttackSkill()
        {
            StartSkill(2f);

            towerAction_.OnSkill1(1f);
            
            PlayEffect(1, true);

            // The highlight layer and SetSkillObj stay in place until TaiBaiFristSkillEvent resets
            // them.
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }

        public override void OnCompleteSkill1()
        {
            // Effect 1, started in AttackSkill, is switched off when the skill animation
            // completes.
            PlayEffect(1, false);

            base.OnCompleteSkill1();
        }

        public override void OnCompleteAttack()
        {
            base.OnCompleteAttack();
        }

        public override void OnCompleteAttackStrike()
        {
            base.OnCompleteAttackStrike();
        }

        //杀敌回调
        public void OnKillEnemyHandleEvent()
        {
        }
    }
}
