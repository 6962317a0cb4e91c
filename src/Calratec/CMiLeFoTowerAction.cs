/*
 * Drives a tower whose normal attack fires one bullet at its target and whose first skill fires a
 * volley of skill bullets. AttackSkill starts the skill, sets the skill layers through
 * ReadSkillToSetLayer and registers itself as the skill object. AttackDamage then sends each shot
 * to AttackFirstSkill, whose first shot restores the layers and resumes the skill state. Update
 * ends the skill once the shot counter reaches the volley size read from the skill data. It then
 * resets both counters so later attacks are single shots.
 */
namespace Calratec
{
    using UnityEngine;

    public class CMiLeFoTowerAction : CTowerAction, AttackRuleInterface
    {
        public CMiLeFoTowerAction(CTowerData towerData, 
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

        public override void Update()
        {
            // The skill is finished here by calling base.OnCompleteSkill1 directly, which skips
            // this class's override and its switch to idle. The counters go back to 0 and 1 so
            // later attacks count as single shots.
            if ((AttackCountAttactOnece == AttackMaxCountAttactOnece) && bIsSkillAttack_)
            {
                AttackCountAttactOnece = 0;
                AttackMaxCountAttactOnece = 1;
                base.OnCompleteSkill1();
            }
            base.Update();
        }

        public void StartAttackByRule()
        {
            StartAttack(0.25f);
            // A normal attack is one shot per attack cycle, so the volley size is reset to 1 each
            // time.
            AttackMaxCountAttactOnece = 1;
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

        public void OnKillEnemyHandleEvent()
        {
        }

        public void AttackNormal()
        {
            CBulletData data = new CBulletData();
            data.FromAction_ = this;
            data.HurtValue_ = AttackValue;
            data.Range_ = 0.05f;
            data.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            // Bullet speed is the template's first attack value scaled by cell width and attack
            // frequency, so a faster-firing tower also fires faster bullets.
            data.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[0]* CGlobleConfig.SCENE_ITEM_WIDTH* attackHz;
            data.BuffData_ = null;
            CMiLeFoBulletAction bulletAction = new CMiLeFoBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet", data, BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget);
            ISingleton<CObjectDataManager>.Instance().AddAction(bulletAction);
        }

        public void AttackSkill()
        {
            StartSkill(0.5f);
            // ValueList[4] sets how many skill bullets one skill fires and ValueList[3] sets the
            // gap between them. The float in [4] is truncated, so 3.9 gives 3 shots.
            AttackMaxCountAttactOnece = (int)Data.GetTemplete().SkillList_[0].ValueList[4];
            AttackIntervalTimeAttactOnece = Data.GetTemplete().SkillList_[0].ValueList[3];
            towerAction_.OnSkill1(1f);
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }

        void AttackFirstSkill()
        {
            // Only the first bullet of a volley undoes the layer change and skill state set by
            // AttackSkill; later bullets keep that state.
            if (AttackCountAttactOnece == 0)
            {
                ResumeLayer();
                ISingleton<CObjectDataManager>.Instance().ResumeSkill();
            }

            CBulletData data = new CBulletData();
            data.FromAction_ = this;
            data.HurtValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data.GetTemplete().SkillList_[0].ValueList[0], Data.GetTemplete().SkillList_[0].ValueList[9]);
            data.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            data.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            data.Range_ = 2.13f * Data.GetTemplete().SkillList_[0].ValueList[6];
            data.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            data.Speed_ = Data.GetTemplete().SkillList_[0].ValueList[5]* CGlobleConfig.SCENE_ITEM_WIDTH* attackHz;
            data.IsSkill_ = bIsSkillAttack_;
            data.BuffData_ = null;
            // The offset grows with the shot index and is passed negated: with ValueList[2] = 0.5,
            // shots 0, 1 and 2 get 0, -0.5 and -1.
            float offsetZ = Data.GetTemplete().SkillList_[0].ValueList[2] * AttackCountAttactOnece;
            CMiLeFoSkillBulletAction bulletAction = new CMiLeFoSkillBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet", data, BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget, 31.95f, -offsetZ, bIsSkillAttack_);
            ISingleton<CObjectDataManager>.Instance().AddAction(bulletAction);
        }

        public override void OnCompleteAttack()
        {
            base.OnCompleteAttack();
        }
        public override void OnCompleteAttackStrike()
        {
            base.OnCompleteAttackStrike();
        }
        /// <summary>
        /// Only switches the tower animation to idle and does not call the base method.
        /// </summary>
        public override void OnCompleteSkill1()
        {
            towerAction_.OnIdle(1f);
        }
    }
}
