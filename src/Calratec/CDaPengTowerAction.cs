/*
 * Drives a tower whose normal attack fires single bullets that track a target, and whose skill
 * fires a burst of bullets that spawn on a circle around one fixed ground point. The constructor
 * hands this object to the base class as its AttackRuleInterface. StartAttackByRule and
 * AttackSkill set how many shots a burst holds and the interval between them. AttackDamage sends a
 * shot to AttackNormal or DaPengFirstSkill according to its flag. The first skill shot of a burst
 * caches the aim point in TargetPostion_, and later shots reuse it, while Update closes the burst
 * once the shot counter reaches its maximum.
 */
using System;
using UnityEngine;

namespace Calratec
{
    public class CDaPengTowerAction : CTowerAction, AttackRuleInterface
    {
        /// <summary>
        /// Ground point the current skill burst aims at; set only when the shot counter is zero and
        /// reused by every later shot of that burst.
        /// </summary>
        private Vector3 TargetPostion_;

        public CDaPengTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2)
            : base(towerData, position, level, type)
        {
            // Gives the base class this object as its AttackRuleInterface implementation.
            AttackInterface_ = this;
        }

        public override void Start()
        {
            InitData();
            base.Start();
        }

        public override void Update()
        {
            // A finished skill burst is closed here: the counter is cleared, the maximum drops
            // back to 1, and base.OnCompleteSkill1 is called directly, bypassing this class's
            // override, which only switches the animation to idle.
            if (AttackCountAttactOnece == AttackMaxCountAttactOnece && bIsSkillAttack_)
            {
                AttackCountAttactOnece = 0;
                AttackMaxCountAttactOnece = 1;
                base.OnCompleteSkill1();
            }

            base.Update();
        }

        #region 攻击实现

        public void StartAttackByRule()
        {
            StartAttack(0.25f);
            // Shots per burst grow with level and are truncated to an int: level 3 with
            // ValueList_[0] = 1 and ValueList_[1] = 2 gives 5.
            AttackMaxCountAttactOnece = (int)(Level_ * Data.GetTemplete().TowerAttackData_.ValueList_[0] + Data.GetTemplete().TowerAttackData_.ValueList_[1]);
            AttackIntervalTimeAttactOnece = Data.GetTemplete().TowerAttackData_.ValueList_[4];
        }

        public void AttackDamage(bool is_skill)
        {
            if (is_skill)
                DaPengFirstSkill();
            else
                AttackNormal();
        }

        public void OnKillEnemyHandleEvent()
        {
        }

        public void AttackNormal()//普通攻击
        {
            // With no target the distance term falls back to 1, so damage becomes AttackValue
            // times (ValueList_[2] + ValueList_[3]).
            float distance = 1;
            if (attackTarget != null)
                distance = Vector3.Distance(Obj.transform.position, attackTarget.transform.position);
            CBulletData bullet_date = new CBulletData();
            bullet_date.FromAction_ = this;
            // Damage scales linearly with range to the target: AttackValue 100, ValueList_[2] =
            // 0.1, distance 4 and ValueList_[3] = 1 give 100 × 1.4 = 140.
            bullet_date.HurtValue_ = (int)(AttackValue * (Data.GetTemplete().TowerAttackData_.ValueList_[2] * distance + Data.GetTemplete().TowerAttackData_.ValueList_[3]));
            bullet_date.Range_ = 0.05f;
            bullet_date.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            // Speed is configured in scene cells and multiplied by attackHz, so a faster attack
            // rate also makes bullets faster.
            bullet_date.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[5] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
            bullet_date.BuffData_ = null;
            CDaPengBulletAction bullet = new CDaPengBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet", bullet_date, BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget);
            ISingleton<CObjectDataManager>.Instance().AddAction(bullet);
        }
        #endregion

        #region 技能实现

        public void AttackSkill()//释放技能
        {
            StartSkill(0.5f);
            AttackMaxCountAttactOnece = (int)Data.GetTemplete().SkillList_[0].ValueList[5];
            AttackIntervalTimeAttactOnece = Data.GetTemplete().SkillList_[0].ValueList[2];
            // Plays the skill animation, raises the tower's display layer and registers it with
            // the object manager as the skill object; the first shot in DaPengFirstSkill restores
            // the layer and resumes the skill state.
            towerAction_.OnSkill1(1f);
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }


        public void DaPengFirstSkill()//释放技能
        {
            // Only the first shot of a burst picks the aim point: the current target, otherwise
            // the first object in the attack list, otherwise the tower's own object.
            if (AttackCountAttactOnece == 0)
            {
                ResumeLayer();// 恢复层级
                ISingleton<CObjectDataManager>.Instance().ResumeSkill();
                GameObject obj;
                if (this.attackTarget != null)
                {
                    obj = attackTarget;
                }
                else
                    obj = this.AttackList.GetAttackObjByIndex(0);

                if (obj == null)
                    obj = Obj;
                TargetPostion_ = obj.transform.position;
            }

            CBulletData bullet_date = new CBulletData();
            bullet_date.FromAction_ = this;
            bullet_date.HurtValue_ = (int)(ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data.GetTemplete().SkillList_[0].ValueList[0], Data.GetTemplete().SkillList_[0].ValueList[9]));
            bullet_date.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            bullet_date.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            bullet_date.Range_ = Data.GetTemplete().SkillList_[0].ValueList[6] * CGlobleConfig.SCENE_ITEM_WIDTH;
            bullet_date.HurtName_ = Data.GetTemplete().SkillList_[0].SkillHitPrefab_;
            bullet_date.Speed_ = Data.GetTemplete().SkillList_[0].ValueList[7] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
            bullet_date.IsSkill_ = bIsSkillAttack_;
            bullet_date.BuffData_ = null;
            // Spawn radius grows with level; 2.13 is a fixed scale applied to the configured
            // values.
            float attackhight = ((Data.GetTemplete().SkillList_[0].ValueList[3] * Level_ + Data.GetTemplete().SkillList_[0].ValueList[4])) * 2.13f;
            // Each shot spawns at a new random point on a circle of that radius around the fixed
            // aim point, with the heading worked out by GetSKillBulletBullet.
            Vector3 instancepos = GetSkillBulletPostion(this.TargetPostion_, attackhight);
            float angle = GetSKillBulletBullet(this.TargetPostion_, instancepos);
            CDaPengSkillBullet bullet = new CDaPengSkillBullet(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_, bullet_date, instancepos, default(Quaternion), null, angle, TargetPostion_);
            ISingleton<CObjectDataManager>.Instance().AddAction(bullet);
        }



        /// <summary>
        /// Picks a random point in the XZ plane exactly distance away from pos. X is drawn
        /// uniformly within ±distance, and Z = ±cos(asin(dx/distance))·distance, which equals
        /// ±sqrt(distance² − dx²), with the sign chosen by Ishappen(0.5f). Example: distance 2 and
        /// dx 1.2 give value 0.6, cos(asin 0.6) = 0.8 and Z = ±1.6, and sqrt(1.2² + 1.6²) = 2.
        /// </summary>
        private Vector3 GetSkillBulletPostion(Vector3 pos,float distance)
        {
            float diff=distance;     
            Vector3 targetpos = pos;   
            float X=UnityEngine.Random.Range(targetpos.x-diff,targetpos .x+ diff);
            float value = (X - targetpos.x) / diff;
            float Z = 0f;
            if (ISingleton<CSkillDataManager>.Instance().Ishappen(0.5f))
            {                
                Z = Mathf.Cos(Mathf.Asin(value)) * diff;
            }
            else
            {
                Z = - Mathf.Cos(Mathf.Asin(value)) * diff;
                   
            }

            return new Vector3(X, targetpos.y, targetpos.z + Z);
        }

        /// <summary>
        /// Returns a heading in degrees in the XZ plane; 57.29578 converts radians to degrees.
        /// Equal z returns ±90 early, without the final 180° shift. Otherwise, for dx = 1 and dz =
        /// −1: k = −1, atan gives −45, the bullet lies below so −225, which is wrapped to 135, and
        /// the shift gives −45.
        /// </summary>
        private float GetSKillBulletBullet(Vector3 targetpos,Vector3 bulletpos)
        {
            float k = 0f;
            float target = 0f;
            if (bulletpos.z == targetpos.z)
            {
                if (bulletpos.x > targetpos.x)
                {
                    target = 90f;
                }
                else
                {
                    target = -90f;
                }
                return  target;
            }
            k = (bulletpos.x - targetpos.x) / (bulletpos.z - targetpos.z);
            if (bulletpos.z > targetpos.z)
            {
                target = Mathf.Atan(k) * 57.29578f;
            }
            else
            {
                target = Mathf.Atan(k) * 57.29578f - 180f;
            }
            if (target < -180)
                target += 360;
            if (target > 0)
                target -= 180;
            else
                target += 180;
            return target;
        }
        #endregion

        #region 回调方法

        public override void OnCompleteAttack()
        {
            base.OnCompleteAttack();
        }

        public override void OnCompleteAttackStrike()
        {
            base.OnCompleteAttackStrike();
        }

        /// <summary>
        /// Only returns the animation to idle; the burst reset is done in Update, which calls the
        /// base version itself.
        /// </summary>
        public override void OnCompleteSkill1()
        {
            towerAction_.OnIdle(1f);
        }
        #endregion
    }
}
