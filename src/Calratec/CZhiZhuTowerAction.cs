/*
 * Tower whose normal attack fires a homing bullet that leaves a continuing area damage buff on the
 * enemy it hits. Its skill slows and damages enemies around a chosen target. AttackSkill picks and
 * stores that target, plays the skill effect there, sets layers and registers the tower as the
 * skill object. AttackDamage with true then runs AttackFirstSkill, which reads the stored target,
 * while false runs AttackNormal.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Calratec
{
    public class CZhiZhuTowerAction : CTowerAction, AttackRuleInterface
    {
        /// <summary>
        /// Skill centre chosen in AttackSkill and read in AttackFirstSkill. It keeps its value
        /// between skills.
        /// </summary>
        private GameObject target;
        /// <summary>
        /// Reused by every skill hit and rewritten each time.
        /// </summary>
        CBuffData buffData = new CBuffData();
        public CZhiZhuTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2)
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
                //技能 第一击伤害
                AttackFirstSkill();
            }
            else
            {
                //发射攻击
                AttackNormal();
            }

        }
        public void AttackNormal()
        {
            // Bullet Range_ is fixed at 0.05. Speed is ValueList_[3] times attackHz times
            // SCENE_ITEM_WIDTH.
            CBulletData data = new CBulletData();
            data.FromAction_ = this;
            data.Range_ = 0.05f;
            data.HurtValue_ = AttackValue;
            data.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[3] * attackHz * CGlobleConfig.SCENE_ITEM_WIDTH;
            data.HurtName_ = Data.GetTemplete().TowerAttackData_.AttackEffect_;
            data.IsSkill_ = bIsSkillAttack_;
            // Continuing group damage buff carried by the bullet. Its value is AttackValue times
            // ValueList_[1] (20 with 0.25 gives 5), radius is ValueList_[0] times 2.13, duration
            // is ValueList_[2] and interval is 1, with the effect raised 1.5 on y.
            data.BuffData_ = new CBuffData();
            data.BuffData_.FromAction_ = this;
            data.BuffData_.Type_ = EBuffType.Continue;
            data.BuffData_.RangeType_ = EBuffRangeType.Group;
            data.BuffData_.BCKind_ = EBuffContinueKind.LifeDec;
            data.BuffData_.BuffValue_ = AttackValue * Data.GetTemplete().TowerAttackData_.ValueList_[1];
            data.BuffData_.Range_ = Data.GetTemplete().TowerAttackData_.ValueList_[0] * 2.13f;
            data.BuffData_.IsRate_ = false;
            data.BuffData_.ContinueTime_ = Data.GetTemplete().TowerAttackData_.ValueList_[2];
            data.BuffData_.IntervalTime_ = 1.0f;
            data.BuffData_.SkillContiPrefab_ = Data.GetTemplete().TowerAttackData_.ContiEffect_;
            data.BuffData_.Offset = new Vector3(0, 1.5f, 0);
            data.BuffData_.IsSKillBuff_ = bIsSkillAttack_;
            CZhiZhuBulletAction bullet = new CZhiZhuBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet", data, BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget, this);
            CObjectDataManager.Instance().AddAction(bullet);

        }

        /// <summary>
        /// Called by CZhiZhuBulletAction when it reaches its target. Builds a new local buff from
        /// the same template values as the bullet's BuffData_ and attaches a CBuffAction with an
        /// empty name to the hit object. The local name hides the buffData field.
        /// </summary>
        public void OnBulletColliderBuff(GameObject hit)
        {
            CBuffData buffData = new CBuffData();
            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Continue;
            buffData.RangeType_ = EBuffRangeType.Group;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            buffData.BuffValue_ = AttackValue * Data.GetTemplete().TowerAttackData_.ValueList_[1];
            buffData.Range_ = Data.GetTemplete().TowerAttackData_.ValueList_[0] * 2.13f;
            buffData.IsRate_ = false;
            buffData.ContinueTime_ = Data.GetTemplete().TowerAttackData_.ValueList_[2];
            buffData.IntervalTime_ = 1.0f;
            buffData.SkillContiPrefab_ = Data.GetTemplete().TowerAttackData_.ContiEffect_;
            buffData.Offset = new Vector3(0, 1.5f, 0);
            buffData.IsSKillBuff_ = bIsSkillAttack_;
            CBuffAction tBuff = new CBuffAction(string.Empty, buffData, hit, Vector3.zero, Vector3.zero);

        }

        /// <summary>
        /// Uses the target chosen in AttackSkill. If it is still null, the tower's own object
        /// becomes the centre.
        /// </summary>
        public void AttackFirstSkill()
        {
  
            ResumeLayer();
            CObjectDataManager.Instance().ResumeSkill();
            if (buffData == null)
            {
                buffData = new CBuffData();
            }
            // Continuing group slow with rate ValueList[2], duration ValueList[3] and interval 1.
            // Radius is (ValueList[4] times Level_ plus ValueList[5]) times 2.13; level 2 with 1
            // and 0.5 gives 5.325.
            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Continue;
            buffData.RangeType_ = EBuffRangeType.Group;
            buffData.BCKind_ = EBuffContinueKind.SpeedDec_2;
            buffData.IsRate_ =true;
            buffData.IsSKillBuff_ = bIsSkillAttack_;
            buffData.Rate_ = Data.GetTemplete().SkillList_[0].ValueList[2];
            buffData.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[3];
            buffData.IntervalTime_ = 1.0f;
            buffData.Range_ = (Data.GetTemplete().SkillList_[0].ValueList[4] * Level_ + Data.GetTemplete().SkillList_[0].ValueList[5]) * 2.13f;

            if (target==null)
            {
                target = Obj;
            }
            // Attaches the slow buff action to the target object.
            CBuffAction tBuff = new CBuffAction(" ", buffData, target, Vector3.zero, Vector3.zero);
            // Instant group damage of TowerSkillDamage over the same radius, applied around the
            // target's position to the full enemy action list.
            CBuffData buffData2 = new CBuffData();
            buffData2.FromAction_ = this;
            buffData2.Type_ = EBuffType.Normal;
            buffData2.RangeType_ = EBuffRangeType.Group;
            buffData2.BCKind_ = EBuffContinueKind.LifeDec;
            buffData2.ContinueTime_ = 0;
            buffData2.Range_ = buffData.Range_;
            buffData2.IsRate_ = false;
            buffData2.IsSKillBuff_ = bIsSkillAttack_;
            buffData2.BuffValue_ = (int)(CSkillDataManager.Instance().TowerSkillDamage(Level_,Data.GetTemplete().SkillList_[0].ValueList[0], Data.GetTemplete().SkillList_[0].ValueList[9])) ;
            buffData2.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            buffData2.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            List<CObject> enemyList = CObjectDataManager.instance.GetEnemyAcitonObjList();
            CSkillDataManager.Instance().DamageByRangeGroup(enemyList, buffData2, buffData2.Range_, target.transform.position, this);
        }

        public void AttackSkill()
        {
            StartSkill(1.5f);
            //技能动画表现
            towerAction_.OnSkill1(1.0f);
            OnSkill1Effect(true);

            // The centre falls back from the attack target, to the first attack-list entry, and
            // then to the tower itself.
            if (attackTarget != null)
            {
                target = attackTarget;
            }
            else
            {
                target = AttackList.GetAttackObjByIndex(0);
            }
            if (target == null)
            {
                target = Obj;
            }
            // Plays the level-suffixed skill prefab at the target, raised 0.3. The last argument
            // is the slow's duration ValueList[3] plus 2.5.
            PlayTowerAttackEffect(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_ + "_" + Level_, target.transform.position, new Vector3(0, 0.3f, 0), Data.GetTemplete().SkillList_[0].ValueList[3]+2.5f);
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
