/*
 * Runs a tower whose normal shot slows its target and whose skill sends one bullet across the
 * field, damaging and slowing what it touches. AttackNormal builds a bullet carrying a slow buff
 * and fires it at attackTarget. AttackSkill starts the skill, plays effect 0, sets layers and
 * registers the skill object. AttackDamage(true) stops that effect, restores the layers and the
 * skill object, then LongMaFirstSkill spawns the sweeping bullet. That bullet calls
 * LongMaFristSkillCollider for each object it hits.
 */
using System;
using UnityEngine;

namespace Calratec
{
    public class CLongMaTowerAction : CTowerAction, AttackRuleInterface
    {
        /// <summary>
        /// Slow buff reused for every skill hit; LongMaFristSkillCollider rewrites its fields on
        /// each call.
        /// </summary>
        private CBuffData buffData = new CBuffData();

        public CLongMaTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2)
            : base(towerData, position, level, type)
        {
            AttackInterface_ = this;
        }

        public override void Start()
        {
            base.Start();
        }

        public void AttackDamage(bool isskill)
        {
            if (isskill == true)
            {
                PlayEffect(0, false);
                ResumeLayer();
                ISingleton<CObjectDataManager>.Instance().ResumeSkill();
                LongMaFirstSkill();
            }
            else
            {
                AttackNormal();
            }
        }

        public void OnKillEnemyHandleEvent()
        { }

        public void StartAttackByRule()
        {
            Attack();
        }

        public void Attack()
        {
            StartAttack(0.2f);
        }
        public void AttackNormal()
        {
            CBulletData bulletData = new CBulletData();

            bulletData.FromAction_ = this;
            bulletData.Range_ = 0.05f;
            bulletData.HurtValue_ = AttackValue;
            bulletData.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            // Speed is ValueList_[3] scaled by the scene cell width and by attackHz.
            bulletData.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[3] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;


            bulletData.BuffData_ = new CBuffData();
            bulletData.BuffData_.FromAction_ = this;
            bulletData.BuffData_.Type_ = EBuffType.Continue;
            bulletData.BuffData_.RangeType_ = EBuffRangeType.Single;
            bulletData.BuffData_.BCKind_ = EBuffContinueKind.SpeedDec_1;
            bulletData.BuffData_.IsRate_ = true;
            // The slow rate is ValueList_[0] * Level_ + ValueList_[1], for ValueList_[2] seconds.
            // For example, 0.1 at level 3 plus 0.2 gives 0.5.
            bulletData.BuffData_.Rate_ = Data.GetTemplete().TowerAttackData_.ValueList_[0] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[1];
            bulletData.BuffData_.ContinueTime_ = Data.GetTemplete().TowerAttackData_.ValueList_[2];
            bulletData.BuffData_.IntervalTime_ = 0f;
            bulletData.BuffData_.SkillContiPrefab_ = Data.GetTemplete().TowerAttackData_.ContiEffect_;
            bulletData.Offset = new Vector3(0, 0.2f, 0);

            CLongMaBulletAction bulletAction = new CLongMaBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet", bulletData, BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget);
            ISingleton<CObjectDataManager>.Instance().AddAction(bulletAction);

        }

        public void AttackSkill()
        {
            StartSkill(1.6f);
            towerAction_.OnSkill1(1f);

            PlayEffect(0, true);
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }

        public void LongMaFirstSkill()
        {
            CBulletData bulletData = new CBulletData();
            bulletData.FromAction_ = this;
            // Damage is TowerSkillDamage of Level_ and skill values 0 and 9, truncated. The slow
            // is added per hit by LongMaFristSkillCollider.
            bulletData.HurtValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data.GetTemplete().SkillList_[0].ValueList[0], Data.GetTemplete().SkillList_[0].ValueList[9]);
            bulletData.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            bulletData.Speed_ = 15;
            bulletData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            bulletData.IsSkill_ = bIsSkillAttack_;
            // Spawned at x 20, height 0.7, with no target. The bullet moves toward negative x and
            // reports every Enemy or Nature hit back to this tower.
            CLongMaSkillBullet bulletAction = new CLongMaSkillBullet("prefab_Effect_LongMaSkill_Bullet", bulletData, new Vector3(20, 0.7f, 0), Quaternion.identity, null,this);
            ISingleton<CObjectDataManager>.Instance().AddAction(bulletAction);


        }

        public void LongMaFristSkillCollider(GameObject obj)
        {
            // Hits whose object has gone are ignored. An object with no registered action is
            // skipped below.
            if (obj == null)
            {
                return;
            }
            if (buffData == null)
            {
                buffData = new CBuffData();
            }
                buffData.FromAction_ = this;
                buffData.Type_ = EBuffType.Continue;
                buffData.RangeType_ = EBuffRangeType.Single;
                buffData.BCKind_ = EBuffContinueKind.SpeedDec_2;
                buffData.IsRate_ = true;
                // The skill slow rate is ValueList[2] * Level_ + ValueList[3], lasting
                // ValueList[4] seconds.
                buffData.Rate_ = Data.GetTemplete().SkillList_[0].ValueList[2] * Level_ + Data.GetTemplete().SkillList_[0].ValueList[3];
                buffData.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[4];
                buffData.SkillContiPrefab_ = Data.GetTemplete().SkillList_[0].SkillContiPrefab_;
                buffData.Offset = new Vector3(0, 0.2f, 0);
                CObject obj1 = ISingleton<CObjectDataManager>.Instance().GetActionByObj(obj);
                if (obj1 != null)
                {
                    ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(obj1, buffData, this);
                }
        }

    }
}
