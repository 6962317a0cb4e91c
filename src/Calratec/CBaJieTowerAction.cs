/*
 * Runs a tower that deals area damage: normal attacks hit every attackable object within a
 * level-scaled radius of the current target, and the skill hits everything around the tower
 * itself. The base class calls AttackDamage, and is_skill picks which damage to deal. AttackSkill
 * starts the skill visuals and layering, and FristSkillDamage later restores the layer and skill
 * state before it deals an instant damage buff and then a shock buff that chains a stop effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Calratec
{
    public class CBaJieTowerAction : CTowerAction, AttackRuleInterface
    {
                        /// <summary>
                        /// Reused by every normal attack; each call overwrites the fields it sets,
                        /// so earlier shots' values do not carry over into those fields.
                        /// </summary>
                        CBuffData data=new CBuffData();
        public CBaJieTowerAction(CTowerData towerData, Vector3 position,int level=1, int type=2) : base(towerData,position,level,type)
        {
                       AttackInterface_ = this;
        }

        public override void Start()
        {
            
            base.Start();
        }

        #region AttackRuleInterface implementation
        public void OnKillEnemyHandleEvent()
        {

        }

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
            StartAttack(0.25f);
        }
        #endregion
        
        public void NormalAttackDamange()
        {
            // Radius grows linearly with level and is scaled by 2.13; e.g. ValueList_ 0.5 and 1 at
            // level 2 give (1 + 1) * 2.13 = 4.26.
            float radius = (Data.GetTemplete().TowerAttackData_.ValueList_[0] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[1])*2.13f;
            if (data == null)
            {
                data = new CBuffData();
            }
            data.FromAction_ = this;
            data.Type_ = EBuffType.Normal;
            data.RangeType_ = EBuffRangeType.Group;
            data.BCKind_ = EBuffContinueKind.LifeDec;
            data.IsRate_ = false;
            data.BuffValue_ = AttackValue;
            data.Range_ = radius;
            data.SkillAttackPrefab_ = Data.GetTemplete().TowerAttackData_.AttackEffect_;
            data.OnceTime_ = 1;
            data.IsSKillBuff_ = bIsSkillAttack_;
            if (attackTarget != null)
            {
                // Created only for its effect: a Normal, Group buff does nothing in CBuffAction's
                // damage callback, so the damage comes from the DamageByRangeGroup call below,
                // centred on the target.
                CBuffAction buffAction = new CBuffAction(data.SkillAttackPrefab_, data, attackTarget.transform.position, Vector3.zero, Vector3.zero);
                List<CObject> list = ISingleton<CObjectDataManager>.instance.GetCanAttackList();
                ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(list, data, data.Range_, attackTarget.transform.position,this);
            }
        }

        public override void OnCompleteSkill1()
        {
            // Turns the skill effect off before the base completion runs.
            OnSkill1Effect(false);
            base.OnCompleteSkill1();
        }

        void FristSkillDamage()
        {
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();
            // The sum is truncated to int before scaling, so ValueList 0.5 and 1 at level 3 give
            // 2.5, then 2, then 4.26 rather than 5.325.
            float Radius = (int)(Data.GetTemplete().SkillList_[0].ValueList[2] * Level_ + Data.GetTemplete().SkillList_[0].ValueList[3]) * 2.13f;
            List<CObject> list = ISingleton<CObjectDataManager>.Instance().GetCanAttackList();
            CBuffData buffData = new CBuffData();
            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Normal;
            buffData.RangeType_ = EBuffRangeType.Group;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            buffData.Range_ = Radius;
            buffData.IsRate_ = false;
            buffData.ContinueTime_ = -1;
            buffData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            buffData.BuffValue_ = ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data.GetTemplete().SkillList_[0].ValueList[0], Data.GetTemplete().SkillList_[0].ValueList[9]);
            buffData.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            buffData.SkillAttackPrefab_ = String.Empty;
            buffData.IsSKillBuff_ = bIsSkillAttack_;
            ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(list, buffData, Radius, Obj.transform.position, this);

            // Second buff over the same radius and centre: a continuing Shock whose strength is
            // ValueList[4] times SCENE_ITEM_WIDTH and whose duration is ValueList[5].
            CBuffData buffData2 = new CBuffData();
            buffData2.FromAction_ = this;
            buffData2.Type_ = EBuffType.Continue;
            buffData2.RangeType_ = EBuffRangeType.Group;
            buffData2.BCKind_ = EBuffContinueKind.Shock;
            buffData2.Range_ = Radius;
            buffData2.IsRate_ = false;
            buffData2.ContinueTime_ = (Data.GetTemplete().SkillList_[0].ValueList[5]);
            buffData2.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            buffData2.BuffValue_ = Data.GetTemplete().SkillList_[0].ValueList[4] * CGlobleConfig.SCENE_ITEM_WIDTH;
            buffData2.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            buffData2.SkillAttackPrefab_ = String.Empty;
            buffData2.IsSKillBuff_ = bIsSkillAttack_;

            // Each shocked target also carries this Single SpeedStop_2 buff with zero value for
            // ValueList[6], shown with the skill's continuing prefab.
            buffData2.NextBuffData_ = new CBuffData();
            buffData2.NextBuffData_.Type_ = EBuffType.Continue;
            buffData2.NextBuffData_.RangeType_ = EBuffRangeType.Single;
            buffData2.NextBuffData_.BCKind_ = EBuffContinueKind.SpeedStop_2;
            buffData2.NextBuffData_.IsRate_ = false;
            buffData2.NextBuffData_.BuffValue_ = 0;
            buffData2.NextBuffData_.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[6];
            buffData2.NextBuffData_.SkillContiPrefab_ = Data.GetTemplete().SkillList_[0].SkillContiPrefab_;
            buffData2.NextBuffData_.IsSKillBuff_ = bIsSkillAttack_;

            ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(list, buffData2, Radius, Obj.transform.position,this);//第二个BUFF
        }

        public void AttackSkill()
        {
            // Order of the skill start: begin the skill with 1.6, move the tower to the skill
            // layer, register it as the skill object, enable its effect and play the
            // level-suffixed prefab; FristSkillDamage undoes the layer and the registration.
            StartSkill(1.6f);
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
            OnSkill1Effect(true);
            PlayTowerAttackEffect(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_ + "_" + Level_, Obj.transform.position, new Vector3(0, 0.5f, 0), 8);
            towerAction_.OnSkill1(1f);
        }
    }
}
