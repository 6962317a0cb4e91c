/*
 * Drives a tower that fires several homing bullets per normal attack and whose skill hits every
 * attackable object with a life-loss buff. StartAttackByRule rebuilds two persistent target lists
 * from AttackList or AttackNatureList before it starts the attack. AttackNormal draws from those
 * lists and removes each object it fires at, so later bullets in the same volley pick different
 * objects. AttackSkill starts the skill, sets layers and registers this tower with
 * CObjectDataManager. KongQueFirstSkill, reached through AttackDamage(true), restores those,
 * applies the damage and runs the base skill-completion handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Calratec
{
    public class CKongQueTowerAction : CTowerAction,AttackRuleInterface
    {
        /// <summary>
        /// One instance is reused for every skill cast. KongQueFirstSkill overwrites its fields
        /// each time instead of building a new buff.
        /// </summary>
        private CBuffData buffData = new CBuffData();
        /// <summary>
        /// 敌人表
        /// </summary>
        private List<GameObject> EnemyTargetList_ = new List<GameObject>();
        /// <summary>
        /// 自然植物表
        /// </summary>
        private List<GameObject> NatrueTargetList_ = new List<GameObject>();
        /// <summary>
        /// 目标类型
        /// </summary>
        private string TargetTag_ = string.Empty;

        public CKongQueTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2)
            :base(towerData,position,level,type)
        {
            // Stores this object in AttackInterface_, the field through which the
            // AttackRuleInterface methods below are exposed.
            AttackInterface_ = this;
        }

        /// <summary>
        /// 初始化敌人表和自然植物表
        /// </summary>
        private void InitAllTargetList()
        {
            // With no current target, both lists are left exactly as they were.
            if (attackTarget != null)
            {
                // Drops objects that are no longer in their source list. The Nature list is pruned
                // against AttackNatureList in the same way.
                EnemyTargetList_.RemoveAll(go => !AttackList.IsExistsAttackObj(go));
                NatrueTargetList_.RemoveAll(go => !AttackNatureList.IsExistsAttackObj(go));
                TargetTag_ = attackTarget.tag;
                // Only the list that matches the current target's tag is refilled. The other list
                // keeps whatever survived pruning, which lets AttackNormal fall back to it.
                if (TargetTag_ == "Enemy")
                {

                    for (int i = 0; i < AttackList.AttackListCount(); i++)
                    {
                        GameObject go = AttackList.GetAttackObjByIndex(i);
                        // The Contains check keeps each object in the list once, even though the
                        // list is topped up on every rule start.
                        if (go != null && !EnemyTargetList_.Contains(go))
                        {
                            EnemyTargetList_.Add(go);
                        }
                    }
                }
                else if (TargetTag_ == "Nature")
                {
                    for (int i = 0; i < AttackNatureList.AttackListCount(); i++)
                    {
                        GameObject go = AttackNatureList.GetAttackObjByIndex(i);
                        if (go != null && !NatrueTargetList_.Contains(go))
                        {
                            NatrueTargetList_.Add(go);
                        }
                    }
                
                }

                // Destroyed Unity objects compare equal to null, so this pass removes entries
                // whose objects were destroyed. The i-- re-tests the index that the removal
                // shifted down.
                for (int i = 0; i < EnemyTargetList_.Count; i++)
                {
                    if (EnemyTargetList_[i] == null)
                    {
                        EnemyTargetList_.RemoveAt(i);
                        i--;
                    }
                }
                for (int i = 0; i < NatrueTargetList_.Count; i++)
                {
                    if (NatrueTargetList_[i] == null)
                    {
                        NatrueTargetList_.RemoveAt(i);
                        i--;
                    }
                }
            }
        }
       

        public override void Start()
        {
            
            // InitData runs before base.Start here.
            InitData();
            base.Start();

        }

        public void StartAttackByRule()
        {
            // The lists are refreshed only here, so AttackNormal uses them as they stood at the
            // most recent StartAttackByRule.
            InitAllTargetList();
            StartAttack(0.25f);
        }

        /// <summary>
        /// 算法求伤害
        /// </summary>
        /// <param name="is_skill"></param>
        public void AttackDamage(bool is_skill)
        {
            // true leads to the skill damage; false leads to a normal volley.
            if(is_skill == true)
            {
                KongQueFirstSkill();
                return;
            }
            else
            {
                AttackNormal();
            }

        }

        public void OnKillEnemyHandleEvent()
        { 
        }
         /// <summary>
        /// 普通攻击
        /// </summary>
        public void AttackNormal()
        {
            // Bullet count is ValueList_[0] * Level_ + ValueList_[1], truncated. For example, 0.5
            // at level 3 plus 1 gives (int)2.5 = 2 bullets.
            int count = (int)(Data.GetTemplete().TowerAttackData_.ValueList_[0] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[1]);
            for (int i = 0; i < count;i++)
            {
                CBulletData bulletData = new CBulletData();

                bulletData.FromAction_ = this;
                bulletData.HurtValue_ = AttackValue;
                bulletData.Range_ = 0.05f;
                bulletData.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
                // Bullet speed is ValueList_[2] scaled by the scene cell width and by attackHz.
                bulletData.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[2] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
                bulletData.BuffData_ = null;


                GameObject go = null;
                // The first bullet goes to attackTarget, and none is spawned for it if that is
                // null. Later bullets pick at random from the list that matches TargetTag_, and
                // fall back to the other list when that one is empty.
                if (i == 0)
                {
                    go = attackTarget;

                }
                else if (TargetTag_ == "Enemy")
                {
                    if (EnemyTargetList_.Count > 0)
                    {
                        go = EnemyTargetList_[UnityEngine.Random.Range(0, EnemyTargetList_.Count)];
                    }
                    else if (NatrueTargetList_.Count > 0)
                    { 
                        go = NatrueTargetList_[UnityEngine.Random.Range(0, NatrueTargetList_.Count)];
                    }
                }
                else
                {
                    if (NatrueTargetList_.Count > 0)
                    {
                        go = NatrueTargetList_[UnityEngine.Random.Range(0, NatrueTargetList_.Count)];
                    }
                    else if (EnemyTargetList_.Count > 0)
                    {
                        go = EnemyTargetList_[UnityEngine.Random.Range(0, EnemyTargetList_.Count)];
                    }
                }


                // When both lists are empty, go stays null and this bullet is skipped, so a volley
                // can be smaller than count.
                if(go != null)
                {
                    CKongQueBulletAction bulletAction = new CKongQueBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet", bulletData, BulletRoot.transform.position, BulletRoot.transform.rotation, go);
                    ISingleton<CObjectDataManager>.Instance().AddAction(bulletAction);

                    // Removing the chosen object stops later bullets in this volley from picking
                    // it again. This also removes attackTarget after the first bullet if it was
                    // listed. Removed objects return on the next StartAttackByRule while they are
                    // still in the source list.
                    if (EnemyTargetList_.Contains(go))
                    {
                        EnemyTargetList_.Remove(go);
                    }
                    else if (NatrueTargetList_.Contains(go))
                    {
                        NatrueTargetList_.Remove(go);
                    }

        
                }
            }
        }

       

        public void AttackSkill()
        {

            StartSkill(3.5f);
            towerAction_.OnSkill1(1f);

            // The effect name is the skill prefab name with "_" and Level_ appended. For example,
            // level 2 gives "<prefab>_2".
            PlayTowerAttackEffect(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_ + "_"+Level_, Vector3.zero, Vector3.zero, 8f);

            ReadSkillToSetLayer();
            // Registers this tower as the current skill object. KongQueFirstSkill reverses this
            // step and the layer change.
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }

       

        public void KongQueFirstSkill()
        {

            // Undoes ReadSkillToSetLayer and SetSkillObj from AttackSkill before any damage is
            // dealt.
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();
         

            if (buffData == null)
            {
                buffData = new CBuffData();
            }
               
                
                buffData.FromAction_ = this;
                buffData.Type_ = EBuffType.Normal;
                buffData.BCKind_ = EBuffContinueKind.LifeDec;
                buffData.RangeType_ = EBuffRangeType.Single;
                buffData.IsRate_ = false;
                // Damage is TowerSkillDamage of Level_ and skill values 0 and 9, truncated to int.
                buffData.BuffValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data.GetTemplete().SkillList_[0].ValueList[0], Data.GetTemplete().SkillList_[0].ValueList[9]);
                buffData.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
                buffData.IsSKillBuff_ = bIsSkillAttack_;
                buffData.ContinueTime_ = -1;

                buffData.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
                buffData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;

                // Every non-null object in GetCanAttackList is passed the same buffData instance.
                List<CObject> list = ISingleton<CObjectDataManager>.instance.GetCanAttackList();
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] != null)
                    {
                        ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(list[i],buffData,this);
                    }
                }
                
                // Calls the base handler directly, which skips this class's override; the override
                // only puts the tower back to idle.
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
        public override void OnCompleteSkill1()
        {
            // Does not call the base version; that version runs from KongQueFirstSkill instead.
            towerAction_.OnIdle(1f);
        }


    }
}
