/*
 * A tower whose normal attack fires a fan of slowing bullets and whose skill either drops time or
 * heals the crystal. AttackNormal spawns CGuanYinBulletAction instances, each turned by its own
 * angle and limited to a travel distance. The skill branch first resumes layers and skill state,
 * then checks the scene type. AttackSkill starts the skill and registers this tower as the skill
 * object before the damage branch runs.
 */
using UnityEngine;
using System;

namespace Calratec
{
    public class CGuanYinTowerAction : CTowerAction, AttackRuleInterface
    {
        private CBuffData buffData = new CBuffData();
        public CGuanYinTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2)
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
            StartAttack(0.40f);
            
        }
       public void OnKillEnemyHandleEvent(){ }
       public void AttackDamage(bool is_skill)
        {
            if (is_skill)
            {
                AttackFirstSkill();
            }
            else
            {
                AttackNormal(); 
            }
        }

       public void AttackNormal()
        { 
            // The bullet count is template ValueList_[0] times the level plus ValueList_[1],
            // truncated; 1 * 2 + 1 gives 3.
            int num = (int)(Data.GetTemplete().TowerAttackData_.ValueList_[0] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[1]);
            float _angle = 0;
            for (int i = 0; i < num; i++ )
            {
                CBulletData data = new CBulletData();
                data.FromAction_ = this;
                data.HurtValue_ = AttackValue;
                data.Range_ = Data.GetTemplete().TowerAttackData_.ValueList_[5] * 2.13f;
                data.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
                // Speed scales with the item width and attackHz. Travel distance is ValueList_[7]
                // item widths.
                data.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[6] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
                data.FromAction_ = this;
                // Each bullet gets its own slow buff, which cuts speed by rate ValueList_[3] for
                // ValueList_[4].
                CBuffData buffData = new CBuffData();
                buffData.FromAction_ = this;
                buffData.Type_ = EBuffType.Continue;
                buffData.BCKind_ = EBuffContinueKind.SpeedDec_1;
                buffData.RangeType_ = EBuffRangeType.Single;
                buffData.ContinueTime_ = Data.GetTemplete().TowerAttackData_.ValueList_[4];
                buffData.IsRate_ = true;
                buffData.Rate_ = Data.GetTemplete().TowerAttackData_.ValueList_[3];
                data.BuffData_ = buffData;
                // Angles are centred on zero. With 3 bullets and a spacing of 15 they are -15, 0
                // and 15; with 2 bullets they are -7.5 and 7.5.
                _angle = (i - (num - 1) / 2f) * Data.GetTemplete().TowerAttackData_.ValueList_[2];
                CGuanYinBulletAction obj = new CGuanYinBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet", data, BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget,
                Data.GetTemplete().TowerAttackData_.ValueList_[7] * CGlobleConfig.SCENE_ITEM_WIDTH, _angle);
                ISingleton<CObjectDataManager>.Instance().AddAction(obj);
        }
        }

       public void AttackFirstSkill()
        {
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill(); 
            // In limited-time scenes, the skill only broadcasts EN_TIME_DROPOUT with 1 and the
            // tower position, and does not heal.
            if (ISingleton<CGameSceneControl>.instance.SceneData_.SceneType == ESceneType.EN_SCENE_LIMITTIME)
            {
                Messenger.Broadcast<int, Vector3>((System.Enum)ENatureEventType.EN_TIME_DROPOUT, 1,Obj.transform.position);
                return;
            }
            else
            {
                // CrystalAction_ must be set outside limited-time scenes. The heal amount is skill
                // ValueList[2], truncated to int.
                CCrystalAction crystal = ISingleton<CSceneDataManager>.Instance().CrystalAction_;
                PlayTowerAttackEffect(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_, crystal.Obj.transform.position, Vector3.zero, 8f);
                Messenger.Broadcast<int>((System.Enum)ECrystalEventType.EN_CRYSTAL_RECOVER_BLOOD, (int)Data.GetTemplete().SkillList_[0].ValueList[2]);
            } 
        }
        
      /// <summary>
      /// Starts the 1.9 skill, plays effect 0, sets the skill layer, and registers this tower so
      /// AttackFirstSkill can resume both.
      /// </summary>
      public void AttackSkill()
        {
            StartSkill(1.9f);
            towerAction_.OnSkill1(1.0f);
            PlayEffect(0, true);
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
