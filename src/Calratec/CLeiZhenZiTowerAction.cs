/*
 * Runs a tower whose normal attack locks beams onto several targets and whose skill shocks and
 * stops every enemy within a radius. Locked targets persist in NormalBulletList across attacks.
 * Each AttackNormal first calls SetBulletAttackList to drop dead or unreachable entries, then tops
 * the list up from CanRadomList to a level-based count. It then fires one damaging bullet per
 * locked target, plus a stretched beam effect for each target that lacks one. BulletList tracks
 * spawned bullets so they can all be destroyed when attackTarget changes. AttackSkill sets layers
 * and registers the skill object; AttackFirstSkill restores those, then spawns bullets and applies
 * buffs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Calratec
{
    public class CLeiZhenZiTowerAction : CTowerAction, AttackRuleInterface
    {
        /// <summary>
        /// Anchor for the charge effect and the skill bullets. It is parts.Weapon_ when parts
        /// exists, otherwise BulletRoot.
        /// </summary>
        private GameObject SkillBulletObj;
        /// <summary>
        /// The attackTarget seen by the previous SetBulletAttackList call. A change triggers
        /// destruction of every tracked bullet.
        /// </summary>
        private GameObject lastTarget;
        /// <summary>
        /// Skill damage buff that is overwritten for every enemy the skill reaches.
        /// </summary>
        private CBuffData buffData = new CBuffData();
        /// <summary>
        /// Objects the beams may currently reach. For an Enemy target this is every non-null
        /// AttackList entry; otherwise it is only attackTarget.
        /// </summary>
        private List<GameObject> TempAttackList_ = new List<GameObject>();
        /// <summary>
        /// Currently locked targets. They are kept across attacks until they die or leave
        /// TempAttackList_.
        /// </summary>
        List<GameObject> NormalBulletList = new List<GameObject>();
        /// <summary>
        /// Candidates for new locks: entries in TempAttackList_ that are not already locked.
        /// </summary>
        private List<GameObject> CanRadomList = new List<GameObject>();

       /// <summary>
       /// Bullets and beam effects spawned by this tower. They are used only to destroy them all
       /// when the target changes.
       /// </summary>
       List<CBulletAction>  BulletList= new List<CBulletAction>();
        public CLeiZhenZiTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2)
            : base(towerData, position, level, type)
        {
            AttackInterface_ = this;
        }
        public override void Start()
        {
            base.Start();
            InitData();
                if (parts != null)
                {
                    SkillBulletObj = parts.Weapon_;
                }
                else
                {
                    SkillBulletObj = BulletRoot;
                }
        }

        private void SetBulletAttackList()
        {
            // First forgets bullets that were already destroyed, detected by a null action or a
            // null Obj.
            BulletList.RemoveAll(b => b == null || b.Obj == null);
            // A new attackTarget, including a change to or from null, destroys every tracked
            // bullet and beam and clears the list.
            if(lastTarget != attackTarget)
            {

                for (int i = 0; i < BulletList.Count; i++)
                {
                    BulletList[i].Destroy();
                }
                BulletList.Clear();
                lastTarget = attackTarget;
            }
             // With no target nothing else is rebuilt, so NormalBulletList and CanRadomList keep
             // their previous contents.
             if (attackTarget == null)
             {
                 return;
             }
            if(attackTarget.tag == "Enemy")
            {
                TempAttackList_.Clear();
                for (int i = 0; i < AttackList.AttackListCount(); i++)
                {
                    GameObject actionObj = AttackList.GetAttackObjByIndex(i);
                    if (actionObj != null)
                    {
                        TempAttackList_.Add(actionObj);
                    }
                }
            }
            else
            {
                TempAttackList_.Clear();
                TempAttackList_.Add(attackTarget);
            }
           

             // The main target is added to the locks here. It is removed again just below if it is
             // missing from TempAttackList_, as happens for an Enemy target that is absent from
             // AttackList.
             if (!NormalBulletList.Contains(attackTarget))
             {
                 NormalBulletList.Add(attackTarget);
             }
            // Unlocks destroyed or unreachable objects. The i-- re-tests the index that the
            // removal shifted down.
            for (int i = 0; i < NormalBulletList.Count; i++)
            {
                 if(NormalBulletList[i] == null || (!TempAttackList_.Contains(NormalBulletList[i])))
                {
                    NormalBulletList.RemoveAt(i);
                    i--;
                } 
             }

             CanRadomList.Clear();
             // Candidates are gathered only while some reachable object is still unlocked. For
             // example, 5 reachable and 2 locked give 3 candidates.
             if(NormalBulletList.Count < TempAttackList_.Count)
             {
                 CanRadomList.Clear();
                 for (int i = 0; i < TempAttackList_.Count; i++)
                 {
                     if (!NormalBulletList.Contains(TempAttackList_[i]))
                     {
                         CanRadomList.Add(TempAttackList_[i]);
                     }
                 }
             }
            

        }
        public void StartAttackByRule()
        {
            // Only starts the attack; the target lists are rebuilt at the start of AttackNormal.
            StartAttack(0.1f);

        }

        public void OnKillEnemyHandleEvent()
        { }
        public void AttackDamage(bool is_skill)
        {
            if (is_skill == true)
            {
                AttackFirstSkill();

                return;
            }
            else
            {
                AttackNormal();
            }

        }
        public void AttackNormal()
        {
                SetBulletAttackList();
                // The lock limit is ValueList_[1] * Level_ + ValueList_[2], truncated. For
                // example, 1 at level 2 plus 1 gives 3 targets.
                int attackCount = (int)(Data.GetTemplete().TowerAttackData_.ValueList_[1] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[2]);
                if(NormalBulletList.Count < attackCount)
                {
                    int needCount = attackCount - NormalBulletList.Count;
                    // Picks are random with replacement, and a repeated pick is skipped, so fewer
                    // than needCount targets may be added. For example, needing 2 and drawing the
                    // same candidate twice adds only 1. This step never unlocks a target when the
                    // limit is below the current count.
                    for (int j = 0; j < needCount; j++)
                    {
                        GameObject target;
                        if(CanRadomList.Count >0)
                        {
                            target = CanRadomList[UnityEngine.Random.Range(0, CanRadomList.Count)];
                        }
                        else
                        {
                            target = null;
                        }
                        if (target != null && !NormalBulletList.Contains(target))
                        {
                            NormalBulletList.Add(target);
                        }
                    }
                }
                   


                for (int j = 0; j < NormalBulletList.Count; j++)
                {
                    CBulletData bulletData = new CBulletData();

                    bulletData.FromAction_ = this;
                    // Each hit deals AttackValue scaled by ValueList_[0], truncated to int.
                    bulletData.HurtValue_ = (int)(AttackValue * Data.GetTemplete().TowerAttackData_.ValueList_[0]);
                    bulletData.Range_ = 0.05f;
                    bulletData.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
                    bulletData.Speed_ = 0f;
                    bulletData.BuffData_ = null;
                    GameObject target = NormalBulletList[j];
                    if (target != null)
                    {
                        bulletData.Speed_ = 10;
                        // Every locked target gets a new hit bullet on every attack, with
                        // (AttackRange_ + 1) * 2.13 as its distance argument. The bullet is also
                        // tracked so a target change can destroy it.
                        CLeiZhenZiBulletAction bulletNormalAction = new CLeiZhenZiBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet_collide" + j, bulletData, BulletRoot.transform.position, BulletRoot.transform.rotation, target,((AttackRange_ + 1f)*2.13f));
                        ISingleton<CObjectDataManager>.Instance().AddAction(bulletNormalAction);
                        BulletList.Add(bulletNormalAction);

                        CObject obj = ISingleton<CObjectDataManager>.Instance().GetActionByObj(target);
                        // The beam key is the enemy's template ID followed by EnemyExistNum_, or
                        // the object's name for anything else. For example, ID 12 and count 3 give
                        // "123".
                        string name = "";
                        if (obj is CEnemyAction)
                        {
                            CEnemyAction enemyAction = (CEnemyAction)obj;
                            name = enemyAction.StartData_.ID.ToString() + enemyAction.EnemyExistNum_;
                        }
                        else
                        {
                            name = target.name;
                        }
                        // Only one beam per key stays alive. The key becomes the beam object's
                        // name, so IsEXitEffectAction finds that beam on later attacks until it is
                        // destroyed.
                        if (!IsEXitEffectAction(name))
                        {
                            // The beam's limit is (AttackRange_ + 0.5) * 2.13, which is smaller
                            // than the hit bullet's. The beam shares this iteration's bulletData.
                            CLeiZhenZiBulletEffevtAction bulletEffectAction = new CLeiZhenZiBulletEffevtAction(Data.GetTemplete().PrefabName_ + "_Bullet", bulletData, BulletRoot.transform.position, BulletRoot.transform.rotation, target,((AttackRange_ + 0.5f)*2.13f));
                            bulletEffectAction.Obj.name = name;
                            ISingleton<CObjectDataManager>.Instance().AddAction(bulletEffectAction);
                            BulletList.Add(bulletEffectAction);
                        }

                    }

                }   
        }

        private bool IsEXitEffectAction(string name)
        {
            // A linear scan of every bullet action held by CObjectDataManager, matched by the name
            // of its Obj.
            List<CBulletAction> list = ISingleton<CObjectDataManager>.Instance().GetBulletAcitonList();
            for (int i = 0; i < list.Count; i++)
            {
                if(list[i].Obj != null && list[i].Obj.name == name)
                {
                    return true;
                }
            }
            return false;
        }

        private void PlayXuLiEffect()
        {
            // The last argument is one second longer than the skill span ValueList[4]. The effect
            // is parented to SkillBulletObj at its local origin so it follows that object.
            CBuffAction skillXuli = PlayTowerAttackEffect("prefab_Effect_LeiZhenZi_Skill1_xuli", Vector3.zero, Vector3.zero, Data.GetTemplete().SkillList_[0].ValueList[4] + 1);
            skillXuli.Obj.transform.parent = SkillBulletObj.transform;
            skillXuli.Obj.transform.localPosition = Vector3.zero;
            skillXuli.Obj.transform.localRotation = default(Quaternion);
            
        }

        public void AttackFirstSkill()
        {

            // Undoes ReadSkillToSetLayer and SetSkillObj from AttackSkill.
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();

            PlayXuLiEffect();

            // The skill radius is (ValueList[2] * Level_ + ValueList[3]) * 2.13. For example, 1 at
            // level 2 plus 2 gives 4 * 2.13 = 8.52.
            float attackCircle = (Data.GetTemplete().SkillList_[0].ValueList[2] * Level_ + Data.GetTemplete().SkillList_[0].ValueList[3]) * 2.13f;


            List<CObject> list = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonObjList();
            for (int i = 0; i < list.Count; i++)
            {
                // Null entries keep float.MaxValue and so fail the radius test.
                float distance = float.MaxValue;
                if (list[i] != null && list[i].Obj != null)
                {
                    distance = Vector3.Distance(list[i].Obj.transform.position, Obj.transform.position);
                }
                if (distance < attackCircle)
                {
                    CBulletData bulletData = new CBulletData();
                    bulletData.FromAction_ = this;
                    // The skill bullet carries no damage; the harm comes from the two buffs below.
                    bulletData.HurtValue_ = 0;
                    bulletData.Range_ = 0.05f;
                    bulletData.Speed_ = 0f;
                    bulletData.IsSkill_ = bIsSkillAttack_;
                    bulletData.BuffData_ = null;

                    CLeiZhenZiSKillBullet bulletAction = new CLeiZhenZiSKillBullet(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_, bulletData, SkillBulletObj.transform.position, SkillBulletObj.transform.rotation, list[i].Obj, Data.GetTemplete().SkillList_[0].ValueList[4],SkillBulletObj);
                    ISingleton<CObjectDataManager>.Instance().AddAction(bulletAction);

                    // buffData is a single instance reused for every enemy in range, while the
                    // stop buff below is a new object per enemy.
                    if (buffData == null)
                    {
                        buffData = new CBuffData();
                    
                    }
                        buffData.FromAction_ = this;
                        buffData.BCKind_ = EBuffContinueKind.LifeDec;
                        buffData.RangeType_ = EBuffRangeType.Single;
                        buffData.Type_ = EBuffType.Continue;
                        // Life loss uses IntervalTime_ 0.25 over ValueList[4] seconds, the same
                        // span as the skill bullet and the stop buff.
                        buffData.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[4];
                        buffData.BuffValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data.GetTemplete().SkillList_[0].ValueList[0], Data.GetTemplete().SkillList_[0].ValueList[9]);
                        buffData.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
                        buffData.IntervalTime_ = 0.25f;
                        buffData.IsSKillBuff_ = bIsSkillAttack_;
                        ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(list[i], buffData, this);


                        CBuffData bcBuffData1 = new CBuffData();
                        bcBuffData1.FromAction_ = this;
                        bcBuffData1.BCKind_ = EBuffContinueKind.SpeedStop_2;
                        bcBuffData1.RangeType_ = EBuffRangeType.Single;
                        bcBuffData1.Type_ = EBuffType.Continue;
                        bcBuffData1.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[4];
                        bcBuffData1.BuffValue_ = 0;
                        bcBuffData1.IsSKillBuff_ = bIsSkillAttack_;
                        bcBuffData1.SkillContiPrefab_ = Data.GetTemplete().SkillList_[0].SkillContiPrefab_;
                        ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(list[i], bcBuffData1, this);
                   
                }
            }
        }

        public void AttackSkill()
        {
            // Nothing is spawned here; bullets and buffs come from AttackFirstSkill, which is
            // reached through AttackDamage(true).
            StartSkill(0.85f);
            towerAction_.OnSkill1(1f);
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
