/*
 * Drives a tower whose normal attack fires a fan of bullets and whose skill damage is triggered by
 * a Messenger event instead of by the damage step. The constructor subscribes
 * HongHaiErFirstSkillDamageEvent to EN_HONGHAIER_SKILL_BULLET and Destroy unsubscribes it, so the
 * two stay paired. Start and StartAttackByRule compute the bullets per volley from level and
 * template values. AttackSkill forces that count to one, disables the bullet collider and raises
 * the skill layer. AttackDamage(true) then restores the layer, the skill state and the collider.
 */
using UnityEngine;

namespace Calratec
{
    public class CHongHaiErTowerAction : CTowerAction, AttackRuleInterface
    {
        public CHongHaiErTowerAction(CTowerData towerData,
                              Vector3 position,
                              int level = 1,
                              int type = 2)
            : base(towerData, position, level, type)
        {
            AttackInterface_ = this;

            Messenger.AddListener<GameObject>(HongHaiErFirstSkillDamageEvent,
                ESystemEventType.EN_HONGHAIER_SKILL_BULLET);
        }

        public override void Start()
        {
            InitData();
            // Bullets per volley are level × ValueList_[0] + ValueList_[1], truncated by the int
            // cast; for example, level 3 with 1.5 and 1 gives 5.5, which becomes 5.
            AttackMaxCountAttactOnece = (int)(Level_ * Data.GetTemplete().TowerAttackData_.ValueList_[0] + Data.GetTemplete().TowerAttackData_.ValueList_[1]);
            AttackIntervalTimeAttactOnece = Data.GetTemplete().TowerAttackData_.ValueList_[3];

            base.Start();
        }

        public void StartAttackByRule()
        {
            StartAttack(0.25f);

            // Recomputed after StartAttack because AttackSkill sets the count to 1; without this,
            // normal volleys after a skill would stay at a single bullet.
            AttackMaxCountAttactOnece = (int)(Level_ * Data.GetTemplete().TowerAttackData_.ValueList_[0] + Data.GetTemplete().TowerAttackData_.ValueList_[1]);
        }


        public void AttackDamage(bool is_skill)
        {
            if (is_skill)
            {
                HongHaiErFirstSkill();
            }
            else
            {
                AttackNormal();
            }
        }

        public void OnKillEnemyHandleEvent()
        {
        }

        public void AttackNormal()
        {
            var rotate = 0.0f;

            CBulletData data = new CBulletData();
            data.FromAction_ = this;
            data.HurtValue_ = AttackValue;
            // The hit range is 2.13 × ValueList_[6]; a value of 2 gives 4.26.
            data.Range_ =2.13f*Data.GetTemplete().TowerAttackData_.ValueList_[6];
            data.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            // Speed scales with the template value, the scene item width and attackHz together, so
            // a faster attack rate also makes the bullets faster.
            data.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[4] * CGlobleConfig.SCENE_ITEM_WIDTH*attackHz;
            data.BuffData_ = null;

            // Centres the fan on the aim direction by offsetting the current shot index by half
            // the volley. With a count of 5 and a step ValueList_[2] of 10, indices 0 to 4 give
            // −20, −10, 0, 10 and 20.
            rotate = (AttackCountAttactOnece - (AttackMaxCountAttactOnece - 1) / 2f) * Data.GetTemplete().TowerAttackData_.ValueList_[2];
            CHongHaiErBulletAction act = new CHongHaiErBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet", data, BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget, Data.GetTemplete().TowerAttackData_.ValueList_[5] * CGlobleConfig.SCENE_ITEM_WIDTH, rotate);

            ISingleton<CObjectDataManager>.Instance().AddAction(act);
        }

        public void AttackSkill()
        {
            StartSkill(1.9f);
            // The skill shot is a single bullet; StartAttackByRule restores the volley size
            // afterwards.
            AttackMaxCountAttactOnece = 1;
            towerAction_.OnSkill1(1f);
            OnSkill1Effect(true);
            
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
            // Disables the bullet collider while the skill runs; HongHaiErFirstSkill turns it back
            // on.
            if (parts != null)
            {
                parts.BulletCollider.GetComponent<Collider>().enabled = false;
            }
        }

        public void HongHaiErFirstSkill()
        {
            // Undoes the layer and skill state set in AttackSkill.
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();
            
            if (parts != null)
            {
                parts.BulletCollider.GetComponent<Collider>().enabled = true;
            }
        }

        public void HongHaiErFirstSkillDamageEvent(GameObject target)
        {
            // Every tower instance receives the broadcast, so each one ignores events whose
            // GameObject is not its own Obj.
            if (target == null || target != Obj)
            {
                return;
            }

            CBuffData data = new CBuffData();
            data.RangeType_ = EBuffRangeType.Single;
            data.Type_ = EBuffType.Normal;
            data.BCKind_ = EBuffContinueKind.LifeDec;
            // Skill damage comes from level and SkillList_[0] values 0 and 9, truncated to int.
            data.BuffValue_ =(int) ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data.GetTemplete().SkillList_[0].ValueList[0], Data.GetTemplete().SkillList_[0].ValueList[9]);
            data.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            data.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            data.IsRate_ = false;
            data.ContinueTime_ = -1.0f;
            data.Range_ = 1.0f;
            data.SkillHitPrefab_ = Data.GetTemplete().SkillList_[0].SkillHitPrefab_;
            data.FromAction_ = this;
            data.IsSKillBuff_ = bIsSkillAttack_;
            // Nothing is applied if no action is registered for the GameObject.
            CObject action = ISingleton<CObjectDataManager>.Instance().GetActionByObj(target);
            if (action != null)
            {
                ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(action, data, this);
            }
        }

        private void SecondSkill()
        {

        }



        public override void OnCompleteAttack()
        {
            base.OnCompleteAttack();
        }

        public override void OnCompleteAttackStrike()
        {
            base.OnCompleteAttackStrike();
        }

        public override void OnCompleteSkill1()
        {
            // Turns off the skill effect that AttackSkill turned on, before the base completion
            // runs.
            OnSkill1Effect(false);
            base.OnCompleteSkill1();
        }

        public override void Destroy()
        {
            // Without this removal, the Messenger would keep a handler pointing at a destroyed
            // tower.
            Messenger.RemoveListener<GameObject>(HongHaiErFirstSkillDamageEvent,
                ESystemEventType.EN_HONGHAIER_SKILL_BULLET);

            base.Destroy();
        }
    }
}
