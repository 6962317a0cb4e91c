/*
 * Tower whose normal attack fires homing CShaHeShangBulletAction bullets and whose skill drops a
 * continuous damage area. The base CTowerAction drives the cycle through AttackInterface_.
 * StartAttackByRule starts an attack, and AttackSkill starts the skill animation, the highlight
 * layer and the skill registration. AttackDamage is called with is_skill choosing between bullet
 * and skill damage. OnCompleteSkill1 switches off the effect that AttackSkill turned on.
 */
using UnityEngine;

namespace Calratec
{
    public class CShaHeShangTowerAction : CTowerAction, AttackRuleInterface
    {
        /// <summary>
        /// Reused by every skill cast; ShaHeShangFirstAttack overwrites the fields it uses each
        /// time.
        /// </summary>
        CBuffData buffData = new CBuffData();

        public CShaHeShangTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2)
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
                ShaHeShangFirstAttack();
            }
            else
            {
                AttackNormal();
            }
        }

        private void AttackNormal()
        {
            CBulletData data = new CBulletData();

            //每发子弹的伤害值由子弹发出时塔的实际攻击力决定
            data.HurtValue_ = AttackValue;
            data.Range_ = 0.05f;
            data.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            // Speed is ValueList_[3] multiplied by SCENE_ITEM_WIDTH and attackHz, so bullets fly
            // faster when the attack rate is higher.
            data.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[3] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;

            data.FromAction_ = this;

            data.BuffData_ = null;
            // Every Nth shot carries a splash buff, where N is ValueList_[2]: with 3, shots at
            // attackCount 0, 3 and 6 get it. A value below 1 casts to 0, and the modulo then
            // throws DivideByZeroException.
            if (attackCount % (int)Data.GetTemplete().TowerAttackData_.ValueList_[2] == 0)
            {
                data.BuffData_ = AttackNormalBuff(data.HurtValue_);
            }

            // The bullet prefab name is the tower prefab name plus "_Bullet", the same entry name
            // OnDownLoadComplete caches for type-2 towers.
            CShaHeShangBulletAction bullet = new CShaHeShangBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet", data, BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget);

            ISingleton<CObjectDataManager>.Instance().AddAction(bullet);
        }

        public void AttackSkill()
        {
            StartSkill(0.8f);

            towerAction_.OnSkill1(1f);

            PlayEffect(0, true);

            // The highlight layer and the SetSkillObj registration are undone at the start of
            // ShaHeShangFirstAttack through ResumeLayer and ResumeSkill.
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);  
        }   

        //通过技能负值计算buff值
        private void ShaHeShangFirstAttack()
        {
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();

            if (buffData == null)
                buffData = new CBuffData();
            
            //计算buff值
            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Continue;
            buffData.RangeType_ = EBuffRangeType.Group;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            buffData.IntervalTime_ = 0.5f;
            // The (int) cast truncates the TowerSkillDamage result before it is multiplied by
            // IntervalTime_, giving damage per 0.5-second tick: 37.8 becomes 37, then 18.5.
            buffData.BuffValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data.GetTemplete().SkillList_[0].ValueList[0], Data.GetTemplete().SkillList_[0].ValueList[9]) * buffData.IntervalTime_;//技能单发的伤害值由塔的等级和它本身的属性影响
            buffData.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            buffData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            buffData.IsRate_ = false;
            // The effect is raised 0.3 units per level; level 3 gives a y of 0.9.
            buffData.Offset = new Vector3(0f, 0.3f * Level_, 0f);
            buffData.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[4];
            // With ValueList[2] of 0.5, level 2 and ValueList[3] of 1, the range is (1 + 1) × 2.13
            // = 4.26.
            buffData.Range_ = (Data.GetTemplete().SkillList_[0].ValueList[2] * Level_ + Data.GetTemplete().SkillList_[0].ValueList[3]) * 2.13f;
            buffData.IsSKillBuff_ = bIsSkillAttack_;

            // The area is anchored to the current target. Failing that, it goes on the first entry
            // of AttackList, which also becomes attackTarget. Failing that too, it goes on the
            // tower's own Obj.
            if (attackTarget != null)
            {
                CBuffAction action = new CBuffAction(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_ + "_" + Level_, buffData, attackTarget, buffData.Offset, buffData.Angle);
            }
            else
            {
                attackTarget = AttackList.GetAttackObjByIndex(0);

                if (attackTarget != null)
                {
                    CBuffAction action = new CBuffAction(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_ + "_" + Level_, buffData, attackTarget, buffData.Offset, buffData.Angle);
                }
                else
                {
                    CBuffAction action = new CBuffAction(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_ + "_" + Level_, buffData, Obj, buffData.Offset, buffData.Angle);
                }
            }
        }

        private CBuffData AttackNormalBuff(int damage)
        {
            //计算buff值
            //价值型buff产生
            float range = (Data.GetTemplete().TowerAttackData_.ValueList_[0] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[1]) * 2.13f;

            CBuffData buffData = new CBuffData();

            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Normal;
            buffData.RangeType_ = EBuffRangeType.Group;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            buffData.Range_ = range;
            buffData.IsRate_ = false;
            // Splash damage equals the HurtValue_ of the bullet that carries it.
            buffData.BuffValue_ = damage;
            buffData.ContinueTime_ = -1;
            buffData.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            buffData.SkillAttackPrefab_ = Data.GetTemplete().TowerAttackData_.AttackEffect_;
            buffData.OnceTime_ = 1;

            return buffData;
        }

        //杀敌回调
        public void OnKillEnemyHandleEvent()
        {
        }

        public override void OnCompleteSkill1()
        {
            PlayEffect(0, false);

            base.OnCompleteSkill1();
        }
    }
}
