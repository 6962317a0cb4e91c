/*
 * Drives a tower whose attacks launch the looping spear bullets of CNeZhaBulletAction.
 * StartAttackByRule captures the target's position, which AttackNormal later uses to aim one
 * bullet built from the template's attack values. AttackSkill plays the skill animation and effect
 * and sets the skill layers. The skill damage step restores those layers and fires three skill
 * bullets spaced 120 degrees apart. OnCompleteSkill1 turns the effect off before the base
 * completion runs.
 */
namespace Calratec
{
    using UnityEngine;
    
   

    public class CNeZhaTowerActioncs : CTowerAction, AttackRuleInterface
    {
        private Vector3 attackTargetPostion;
        public CNeZhaTowerActioncs(CTowerData towerData,
                                   Vector3 position,
                                   int level = 1,
                                   int type = 2)
            : base(towerData, position, level, type)
        {
            AttackInterface_ = this;
        }

        public override void Start()
        {
            base.Start();
        }

        public void StartAttackByRule()
        {
            StartAttack(0.25f);
            // The position is stored at attack start, so the bullet aims where the target stood
            // then, even if it moves before the damage step.
            attackTargetPostion = attackTarget.transform.position;
        }

        public void AttackDamage(bool is_skill)
        {
            if (is_skill)
            {
                CreatAttackFirstSkillBullet();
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
            data.HurtValue_ = AttackValue;
            data.Range_ = Data.GetTemplete().TowerAttackData_.ValueList_[2] * 2.13f;
            data.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            data.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[3] * 2.13f;
            data.OnceTime_ = 1.0f;
            data.FromAction_ = this;
            // CNeZhaBulletAction reads the array in this order: [0] and [3] are summed as the
            // radius factor, [1] sets the lifetime in 0.02 s steps, and [2] drives the angle sweep
            // of skill bullets.
            float[] value = new float[4];
            value[0] = Data.GetTemplete().TowerAttackData_.ValueList_[0];//半径最大值
            value[1] = Data.GetTemplete().TowerAttackData_.ValueList_[1];//跳动周期
            value[2] = Data.GetTemplete().TowerAttackData_.ValueList_[2];//自转速度
            // Scaling by Level_ makes higher levels reach further: ValueList_[4] = 0.002 at level
            // 3 adds 0.006 to the radius factor.
            value[3] = Data.GetTemplete().TowerAttackData_.ValueList_[4] * Level_;
            CNeZhaBulletAction bullet = new CNeZhaBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet", data, BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget, attackTargetPostion, Obj.transform.position, value, 0);
            ISingleton<CObjectDataManager>.Instance().AddAction(bullet);
        }

       

        public void AttackSkill()
        {
            StartSkill(1.2f);
            towerAction_.OnSkill1(1);
            OnSkill1Effect(true);
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }

        void CreatAttackFirstSkillBullet()
        {
            // Undoes the layer change and skill state set by AttackSkill before the bullets are
            // created.
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();
            float angle = 0;
            for (int i = 0; i < 3; i++)
            {
                CBulletData data = new CBulletData();
                data.HurtValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data.GetTemplete().SkillList_[0].ValueList[0], Data.GetTemplete().SkillList_[0].ValueList[9]);
                data.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
                data.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
                data.Range_ = Data.GetTemplete().SkillList_[0].ValueList[5] * CGlobleConfig.SCENE_ITEM_WIDTH;
                data.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
                data.Speed_ = 10;
                data.HurtName_ = Data.GetTemplete().SkillList_[0].SkillHitPrefab_;
                data.OnceTime_ = 2.0f;
                data.FromAction_ = this;
                data.IsSkill_ = bIsSkillAttack_;
                float[] value = new float[4];
                value[0] = Data.GetTemplete().SkillList_[0].ValueList[2];//半径最大值
                value[1] = Data.GetTemplete().SkillList_[0].ValueList[3];//跳动周期
                value[2] = Data.GetTemplete().SkillList_[0].ValueList[4];//自转速度
                value[3] = Data.GetTemplete().SkillList_[0].ValueList[6] * Level_;
                // Skill bullets have no target and a zero target position, so their direction
                // comes only from the start angle. The three bullets start at 0, 120 and 240
                // degrees.
                CNeZhaBulletAction bullet = new CNeZhaBulletAction("prefab_Effect_NeZha_Skill_Bullet", data, BulletRoot.transform.position, BulletRoot.transform.rotation, null, Vector3.zero, Obj.transform.position, value, angle);
                ISingleton<CObjectDataManager>.Instance().AddAction(bullet);
                angle += 120;
            }
        }

        public override void OnCompleteSkill1()
        {
            OnSkill1Effect(false);
            base.OnCompleteSkill1();
        }
    }
}
