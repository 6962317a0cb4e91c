/*
 * Tower whose normal attack fires a straight bullet carrying an area damage buff. Its skill gives
 * every enemy around a chosen point a hide-then-damage buff chain plus a stop buff. AttackDamage
 * picks the path: false leads to AttackNormal, true to TuDiGongFirstAttack. AttackSkill starts the
 * skill, plays the animation, sets layers and registers the tower with CObjectDataManager as the
 * skill object. TuDiGongFirstAttack calls ResumeLayer and ResumeSkill before it builds its buffs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Calratec
{
    public class CTuDiGongTowerAction : CTowerAction, AttackRuleInterface
    {

        public CTuDiGongTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2)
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
            StartAttack(0.2f);
        }
        public void AttackDamage(bool is_skill)
        {


            if (is_skill)
            {
                //技能 第一击伤害
                TuDiGongFirstAttack();
            }
            else
            {
                //发射攻击
                AttackNormal();
            }

        }
        /// <summary>
        /// Builds the bullet data from the template's attack values. Data range is 2.13 times
        /// ValueList_[1], and speed is ValueList_[2] times SCENE_ITEM_WIDTH times attackHz. The
        /// bullet flies at most four scene item widths before it is removed. Its area damage comes
        /// from AttackNormalBuff, whose radius uses ValueList_[0] instead.
        /// </summary>
        void AttackNormal()
        {
            //发射炮弹
            CBulletData data = new CBulletData();
            data.HurtValue_ = AttackValue;
            data.Range_ = 2.13f * Data.GetTemplete().TowerAttackData_.ValueList_[1];
            data.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            data.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[2] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
            data.FromAction_ = this;
            data.BuffData_ = AttackNormalBuff(AttackValue);
            CTuDiGongBulletAction bullet = new CTuDiGongBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet", data, BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget, 4*CGlobleConfig.SCENE_ITEM_WIDTH);
            CObjectDataManager.Instance().AddAction(bullet);

        }

        public void AttackSkill()
        {
            StartSkill(0.8f);
            //技能动画表现
            towerAction_.OnSkill1(1.0f);
            ReadSkillToSetLayer();
            CObjectDataManager.Instance().SetSkillObj(this);
        }


        /// <summary>
        /// Skill hit: picks a centre, then gives every enemy inside the radius the NextBuffData4
        /// chain followed by NextBuffData2.
        /// </summary>
        void TuDiGongFirstAttack()
        {
            ResumeLayer();
            CObjectDataManager.Instance().ResumeSkill();
            
            // Outer buff of the chain: a continuing Hide buff lasting skill 0's ValueList[4],
            // whose NextBuffData_ is the damage buff built below. Radius is (Level_ times
            // ValueList[2] plus ValueList[3]) times 2.13; level 2 with 1 and 0.5 gives 2.5 times
            // 2.13, or 5.325.
            CBuffData NextBuffData4 = new CBuffData();
            NextBuffData4.FromAction_ = this;
            NextBuffData4.Type_ = EBuffType.Continue;
            NextBuffData4.RangeType_ = EBuffRangeType.Group;
            NextBuffData4.BCKind_ = EBuffContinueKind.Hide;
            NextBuffData4.BuffValue_ = 0;
            NextBuffData4.IsRate_ = false;
            NextBuffData4.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[4];
            NextBuffData4.Range_ = (Level_ * Data.GetTemplete().SkillList_[0].ValueList[2] + Data.GetTemplete().SkillList_[0].ValueList[3]) * 2.13f;
            NextBuffData4.SkillAttackPrefab_ = Data.GetTemplete().SkillList_[0].SkillAttackPrefab_+"_"+Level_;
            NextBuffData4.IsSKillBuff_ = bIsSkillAttack_;
            CBuffData NextBuffData3 = new CBuffData();
            NextBuffData3.FromAction_ = this;
            NextBuffData3.Type_ = EBuffType.Normal;
            NextBuffData3.RangeType_ = EBuffRangeType.Single;
            NextBuffData3.BCKind_ = EBuffContinueKind.LifeDec;
            // Damage comes from TowerSkillDamage using the level and skill values 0 and 9. It is a
            // Normal buff with ContinueTime_ 0.
            NextBuffData3.BuffValue_ = CSkillDataManager.Instance().TowerSkillDamage(Level_, Data.GetTemplete().SkillList_[0].ValueList[0], Data.GetTemplete().SkillList_[0].ValueList[9]);
            NextBuffData3.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            NextBuffData3.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            NextBuffData3.IsRate_ = false;
            NextBuffData3.ContinueTime_ = 0;
            NextBuffData3.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            NextBuffData3.IsSKillBuff_ = bIsSkillAttack_;

            NextBuffData4.NextBuffData_ = NextBuffData3;   
            // Continuing stop buff with the same duration and radius as NextBuffData4.
            CBuffData NextBuffData2 = new CBuffData();
            NextBuffData2.Type_ = EBuffType.Continue;
            NextBuffData2.RangeType_ = EBuffRangeType.Single;
            NextBuffData2.BCKind_ = EBuffContinueKind.SpeedStop_2;
            NextBuffData2.BuffValue_ = 0;
            NextBuffData2.IsRate_ = false;
            NextBuffData2.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[4];
            NextBuffData2.Range_ = (Level_ * Data.GetTemplete().SkillList_[0].ValueList[2] + Data.GetTemplete().SkillList_[0].ValueList[3]) * 2.13f;
            NextBuffData2.IsSKillBuff_ = bIsSkillAttack_;

            // The centre falls back from the current attack target, to the first attack-list
            // entry, and then to the tower's own object.
            GameObject attackObj = null;
            if (attackTarget != null)
            {
                attackObj = attackTarget;
            }
            else
            {
                attackObj = AttackList.GetAttackObjByIndex(0);
                if (attackObj == null)
                {
                    attackObj = Obj;
                }
            }

            List<CObject> enemyList = CObjectDataManager.Instance().GetEnemyAcitonObjList();
            if (enemyList != null)
            {
                CBuffData buffData2 = new CBuffData();
                buffData2.Type_ = EBuffType.Normal;
                buffData2.RangeType_ = EBuffRangeType.Group;
                buffData2.Range_ = NextBuffData4.Range_;
                buffData2.SkillAttackPrefab_ = NextBuffData4.SkillAttackPrefab_;
                buffData2.Offset = new Vector3(0, 0.2f, 0);
                // Buff action placed at the centre, raised 0.2 on y, using the level-suffixed
                // skill prefab. It is created only when the enemy list is not null.
                CBuffAction tBuff = new CBuffAction(buffData2.SkillAttackPrefab_, buffData2, attackObj.transform.position, buffData2.Offset, buffData2.Angle);
                for (int i = 0; i < enemyList.Count; i++)
                {
                    float distance = 0;
                    if (enemyList[i] != null && enemyList[i].Obj != null)
                    {
                        distance = Vector3.Distance(enemyList[i].Obj.transform.position, attackObj.transform.position);

                        // Strict comparison, so an enemy exactly at the radius is left out. Each
                        // enemy in range gets the hide chain first and then the stop buff.
                        if (distance < NextBuffData4.Range_)
                        {
                            CSkillDataManager.Instance().DamageByRangeSinge(enemyList[i], NextBuffData4, this as CTowerAction);
                            CSkillDataManager.Instance().DamageByRangeSinge(enemyList[i], NextBuffData2, this as CTowerAction);
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Area damage buff for normal bullets. Radius is ValueList_[0] times 2.13 (1.5 gives
        /// 3.195), the value is the given damage, and ContinueTime_ is -1.
        /// </summary>
        CBuffData AttackNormalBuff(int damage)
        {

            float radius = Data.GetTemplete().TowerAttackData_.ValueList_[0] * 2.13f;
            CBuffData tData = new CBuffData();
            tData.FromAction_ = this;
            tData.Type_ = EBuffType.Normal;
            tData.RangeType_ = EBuffRangeType.Group;
            tData.BCKind_ = EBuffContinueKind.LifeDec;
            tData.Range_ = radius;
            tData.IsRate_ = false;
            tData.BuffValue_ = damage;
            tData.ContinueTime_ = -1;
            tData.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            return tData;
        }
        public void OnKillEnemyHandleEvent()
        {

        }
        public override void OnCompleteSkill1()
        {
            base.OnCompleteSkill1();
            //完成技能攻击

        }
    }
}
