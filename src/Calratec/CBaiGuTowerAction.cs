/*
 * Runs a tower that fires a row of parallel straight bullets and whose skill damages everything
 * near the tower, killing outright any enemy below a health fraction. Start fixes the attack
 * value, bullet count and spacing from the level before the base start runs. The base class calls
 * AttackDamage, and is_skill picks between the normal volley and the skill. The skill first
 * restores the layer and skill state that AttackSkill set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Calratec
{
    public class CBaiGuTowerAction : CTowerAction, AttackRuleInterface
    {
        int bulletCount;
        float bulletSpace;
        CBuffData buffData = new CBuffData();
        public CBaiGuTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2) : base(towerData, position, level, type)
        {
            AttackInterface_ = this;
        }

        public override void Start()
        {
     
            InitData();
            // The count is level-scaled and truncated; e.g. ValueList_ 1.5 and 2 at level 3 give
            // 4.5 + 2 = 6.5, so 6 bullets.
            bulletCount = (int)(Level_ * Data.GetTemplete().TowerAttackData_.ValueList_[0] + Data.GetTemplete().TowerAttackData_.ValueList_[1]);
            bulletSpace = Data.GetTemplete().TowerAttackData_.ValueList_[3] * 2.13f;
            base.Start();
        }

        #region AttackRuleInterface implementation
        public void StartAttackByRule()
        {
            StartAttack(0.6f);
        }
        public void OnKillEnemyHandleEvent()
        {

        }

        public void AttackDamage(bool is_skill)
        {
            if (is_skill)
            {              
                BaiGuAttackFirstSkill();
            }
            else
            {
                AttackNormal();
            }
        }
        #endregion

        public void AttackNormal()
        {
            float space = 0;
            for (int i = 0; i < bulletCount; i++)
            {
                CBulletData data = new CBulletData();
                data.FromAction_ = this;
                data.HurtValue_ = AttackValue;
                data.Range_ = Data.GetTemplete().TowerAttackData_.ValueList_[5]*2.13f;
                data.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
                // Speed is multiplied by attackHz, so a faster-firing tower also sends its bullets
                // faster.
                data.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[4] *CGlobleConfig.SCENE_ITEM_WIDTH*(float)attackHz;
                data.FromAction_ = this;
                data.OnceTime_ = 0.5f;
                data.IsSkill_=bIsSkillAttack_;
                data.BuffData_ = null;
                // Integer division alternates the offsets around the centre: i = 0, 1, 2, 3, 4
                // give 0, +1, -1, +2, -2 times bulletSpace, since -1 / 2 truncates to 0.
                if (i % 2 == 0)
                {
                    space = -(i+1) / 2 * bulletSpace;
                }
                else
                {
                    space = (i+1) / 2 * bulletSpace;
                }
            	// Every bullet keeps BulletRoot's rotation, so the volley is a parallel line
            	// shifted along the root's right axis, and each bullet flies at most 3
            	// SCENE_ITEM_WIDTH.
            	CBaiGuBulletAction action = new CBaiGuBulletAction(Data.GetTemplete().PrefabName_+"_Bullet", data, BulletRoot.transform.position + BulletRoot.transform.right*space, BulletRoot.transform.rotation,attackTarget,3*CGlobleConfig.SCENE_ITEM_WIDTH);
                ISingleton<CObjectDataManager>.Instance().AddAction(action);
            }           
        }


        void BaiGuAttackFirstSkill()
        {
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();
            // Radius is ValueList[4] per level plus ValueList[2], scaled by 2.13; e.g. 1 and 2 at
            // level 2 give 4 * 2.13 = 8.52.
            float Radius = (Data.GetTemplete().SkillList_[0].ValueList[4] * Level_ + Data.GetTemplete().SkillList_[0].ValueList[2])*2.13f;
            List<CObject> list = ISingleton<CObjectDataManager>.Instance().GetCanAttackList();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null && list[i].Obj != null)
                {
                    float distance = Vector3.Distance(list[i].Obj.transform.position, Obj.transform.position);
                    // Distance is measured from the tower, and a target exactly on the edge is
                    // included.
                    if (distance <= Radius)
                    {          
                        if (buffData == null)
                        {
                            buffData = new CBuffData();
                        }
                        // The shared buffData is reset for each target, so a lethal value set for
                        // one enemy does not carry over to the next.
                        buffData.FromAction_ = this; 
                        buffData.RangeType_ = EBuffRangeType.Group;
                        buffData.Type_ = EBuffType.Normal;
                        buffData.BCKind_ = EBuffContinueKind.LifeDec;
                        buffData.BuffValue_ = ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data.GetTemplete().SkillList_[0].ValueList[0], Data.GetTemplete().SkillList_[0].ValueList[9]);
                        buffData.SkillRate_ =Data.GetTemplete().SkillList_[0].ValueList[1];
                        buffData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
                        buffData.IsRate_ = false;
                        buffData.ContinueTime_ = -1;
                        buffData.FromAction_ = this;
                        buffData.IsSKillBuff_ = bIsSkillAttack_;
                        if (list[i] is CEnemyAction)
                        {
                            CEnemyAction enemy = (CEnemyAction)list[i];
                            // Below the threshold fraction the value is replaced; e.g.
                            // ValueList[3] 0.2 with HPMax 1000 means an enemy under 200 HP takes
                            // 100000.
                            if (enemy.HP < enemy.HPMax * Data.GetTemplete().SkillList_[0].ValueList[3])
                            {
                                buffData.BuffValue_ = 100000;//直接死亡伤害
                            }
                        }
                        ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(list[i], buffData, this);
                    }
                }
            }
        }

        public void AttackSkill()
        {
            // Starts the skill with 2 and plays the level-suffixed prefab at the tower. It then
            // moves the tower to the skill layer and registers it as the skill object until
            // BaiGuAttackFirstSkill resumes them.
            StartSkill(2);
            towerAction_.OnSkill1(1f);
            OnSkill1Effect(true);
            PlayTowerAttackEffect(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_ + "_" + Level_, Obj.transform.position, new Vector3(0, 0.43f, 0), 8);
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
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
