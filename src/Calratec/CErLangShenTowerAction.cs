/*
 * A tower action whose normal attack damages the current target with a direct hit chained to a
 * shock buff, and whose skill fires one bullet per scene path. Start fetches the scene's path
 * dictionary and a reversed copy of its transmit points. When the skill fires, each path is
 * reversed, every point's horizontal flag is flipped, and the result goes to its own
 * CErLangShenSkillBulletAction. AttackDamage picks the normal or skill branch from its flag. Start
 * must run before the skill fires, because bulletPath and bulletTransmitPoints_ are only filled
 * there.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Calratec
{
    public class CErLangShenTowerAction : CTowerAction, AttackRuleInterface
    {
        /// <summary>
        /// One instance is reused for every normal attack: each call rewrites all of its fields and
        /// attaches a new NextBuffData_.
        /// </summary>
        private CBuffData BuffData_ = new CBuffData();
        /// <summary>
        /// FristSkillDamage reads bulletPath[i] for i from 0 to Count-1, so the keys must be
        /// exactly 0..Count-1 or the lookup throws.
        /// </summary>
        private Dictionary<int, List<CScenePath>> bulletPath = new Dictionary<int, List<CScenePath>>();
        private List<int> bulletTransmitPoints_ = new List<int>();
        public CErLangShenTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2)
            : base(towerData, position, level, type)
        {
            AttackInterface_ = this;
        }
        public override void Start()
        {
            base.Start();
            // This keeps a reference to the scene's own dictionary rather than a copy, so later
            // changes to AllPathDic are seen by the skill.
            bulletPath = ISingleton<CGameSceneControl>.Instance().AllPathDic;
            // The points are stored in reverse order so that they match the reversed bullet paths
            // built by GetBulletPath.
            bulletTransmitPoints_ = GetBulletTransmitPoints(ISingleton<CGameSceneControl>.Instance().SceneData_.TransmitPoints_);    
        }
        public void OnKillEnemyHandleEvent() { }
        public void AttackDamage(bool is_skill)
        {
            if (is_skill)
            {
                FristSkillDamage();
            }
            else
            {
                NormalAttackDamange();
            }
        }
        public void StartAttackByRule()
        {
            StartAttack(0.50f);
           
        }
        public void NormalAttackDamange()
        {
            if (BuffData_ == null)
            {
                BuffData_ = new CBuffData();
            }
            // A normal hit deals a flat AttackValue. Its chained Shock buff takes its duration
            // from template ValueList_[3] and its value from ValueList_[2].
            BuffData_.FromAction_ = this;
            BuffData_.Type_ = EBuffType.Normal;
            BuffData_.RangeType_ = EBuffRangeType.Single;
            BuffData_.BCKind_ = EBuffContinueKind.LifeDec;
            BuffData_.IsRate_ = false;
            BuffData_.ContinueTime_ = -1.0f;
            BuffData_.BuffValue_ = AttackValue;
            BuffData_.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            BuffData_.NextBuffData_ = new CBuffData();
            BuffData_.NextBuffData_.FromAction_ = this;
            BuffData_.NextBuffData_.Type_ = EBuffType.Continue;
            BuffData_.NextBuffData_.RangeType_ = EBuffRangeType.Single;
            BuffData_.NextBuffData_.BCKind_ = EBuffContinueKind.Shock;
            BuffData_.NextBuffData_.IsRate_ = false;
            BuffData_.NextBuffData_.ContinueTime_ = Data.GetTemplete().TowerAttackData_.ValueList_[3];
            BuffData_.NextBuffData_.BuffValue_ = Data.GetTemplete().TowerAttackData_.ValueList_[2];
            // The target GameObject is mapped to its registered CObject. If none is found, no
            // damage is applied.
            CObject obj = ISingleton<CObjectDataManager>.Instance().GetActionByObj(attackTarget);
            if (obj != null)
            {
                ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(obj, BuffData_, this);
            }
        }
        public override void OnCompleteSkill1()
        {
            OnSkill1Effect(false);
            base.OnCompleteSkill1();
        }
        private void FristSkillDamage()
        {
            // Layers and the manager's skill state are resumed first, before any bullet is
            // created.
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();
            // Damage falls off with the path index through an int cast followed by integer
            // division. With a base of 301 and three paths, the bullets deal 301, 150 and 100.
            for (int i = 0; i < bulletPath.Count; ++i)
            {
                CBulletData skillBulletData = new CBulletData();
                skillBulletData.HurtValue_ =(int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data.GetTemplete().SkillList_[0].ValueList[0], Data.GetTemplete().SkillList_[0].ValueList[9]) / (i+1);
                skillBulletData.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
                skillBulletData.Range_ = 2.13f;
                skillBulletData.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
                // Range is fixed at 2.13. Speed is template ValueList[5] scaled by the same 2.13
                // factor.
                skillBulletData.Speed_ = Data.GetTemplete().SkillList_[0].ValueList[5] * 2.13f;
                skillBulletData.IsSkill_ = bIsSkillAttack_;
                skillBulletData.FromAction_ = this;
                skillBulletData.BuffData_ = new CBuffData();
                skillBulletData.BuffData_.Type_ = EBuffType.Continue;
                skillBulletData.BuffData_.BCKind_ = EBuffContinueKind.Repel;
                skillBulletData.BuffData_.RangeType_ = EBuffRangeType.Single;
                skillBulletData.BuffData_.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[3];
                // The repel value is negated, so a template value of 1 gives -2.13.
                skillBulletData.BuffData_.BuffValue_ = -Data.GetTemplete().SkillList_[0].ValueList[4] * 2.13f;
                skillBulletData.BuffData_.IsSKillBuff_ = bIsSkillAttack_;
                // Every bullet starts at BulletRoot's position and rotation and gets its own
                // reversed path. All bullets share the same bulletTransmitPoints_ list instance.
                CErLangShenSkillBulletAction b = new CErLangShenSkillBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet", skillBulletData, BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget, GetBulletPath(bulletPath[i]), bulletTransmitPoints_);
                ISingleton<CObjectDataManager>.Instance().AddAction(b);
            }
        }
        /// <summary>
        /// Returns a new list without modifying the input: points come in reverse order with
        /// bIsHorizontal_ inverted. For example, [A(h=true), B(h=false)] becomes [B(h=true),
        /// A(h=false)].
        /// </summary>
        private List<CScenePath> GetBulletPath(List<CScenePath> path)
        {
            List<CScenePath> bullet_path = new List<CScenePath>();
            for (int i = path.Count - 1; i >= 0; --i)
            {
                CScenePath cp = new CScenePath();
                cp.bIsHorizontal_ = !path[i].bIsHorizontal_;
                cp.pos = path[i].pos;
                bullet_path.Add(cp);
            }
            return bullet_path;
        }

        /// <summary>
        /// Returns a new list with the elements reversed, e.g. [1,2,3] becomes [3,2,1]. An empty
        /// input gives an empty list.
        /// </summary>
        private List<int> GetBulletTransmitPoints(List<int> translist)
        {
            List<int> transmit_list = new List<int>();
            if (translist.Count > 0)
            {
                for (int i = translist.Count - 1; i >= 0; --i)
                {
                    int x = translist[i];
                    transmit_list.Add(x);
                }
            }
            return transmit_list;
        }

        /// <summary>
        /// Starts the skill, sets the skill layer, and registers this tower as the manager's
        /// current skill object. FristSkillDamage later resumes both the layer and the skill state.
        /// </summary>
        public void AttackSkill()
        {
            StartSkill(1.2f);
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
            towerAction_.OnSkill1(1.0f);
        }
    }
}
