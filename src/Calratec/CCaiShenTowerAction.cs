/*
 * Runs a gold-producing tower: normal attacks fire homing bullets that carry an AddGold buff.
 * After AttackSkill switches the tower into strike mode, one bullet is fired at every enemy and
 * nature object in its attack lists instead. On some attacks, counted by attackCount, the current
 * target also gets a drop-out broadcast worth AttackAddGold. AttackDamage routes to
 * AttackFirstSkill for the skill hit, which restores layers and queues a scale change and an
 * attack-model change after the skill's delay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Calratec
{
	public class CCaiShenTowerAction : CTowerAction,AttackRuleInterface
	{
		private int AttackAddGold;
		public CCaiShenTowerAction(CTowerData towerData,Vector3 position,int level = 1,int type = 2)
			: base(towerData, position,level,type){
			AttackInterface_ = this;
		}

		public override void Start ()
		{
			// AttackAddGold is cached from ValueList_[3] here and reset on each attack, because
			// strike mode doubles it for that attack.
			AttackAddGold = (int)Data.GetTemplete().TowerAttackData_.ValueList_[3];
			InitData();
			base.Start ();
		}

		public void StartAttackByRule()
		{
			StartAttack(0.2f);
		}
		
		public void OnKillEnemyHandleEvent()
		{
			
		}
		
		public void AttackDamage(bool is_skill)
		{
			if (is_skill){
				AttackFirstSkill();
			}else{
				AttackNormal();
			}
		}
		
		public void AttackNormal()
		{
			if (!bIsAttackStrike){
				// Resetting here undoes any doubling left over from an earlier AttackStrike.
				AttackAddGold = (int)Data.GetTemplete().TowerAttackData_.ValueList_[3];
				CBulletData data = new CBulletData();
				data.FromAction_ = this;
				data.HurtValue_ = AttackValue;
				data.Range_ = 0.05f;
				data.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
				// Bullet speed grows with attackHz, so faster-attacking towers also fire faster
				// bullets.
				data.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[0] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
				data.BuffData_ = null;
				data.Offset = new Vector3(0, 0.7f, 0);
				data.BuffData_ = new CBuffData();
				data.BuffData_.FromAction_ = this;
				data.BuffData_.Type_ = EBuffType.Continue;
				data.BuffData_.RangeType_ = EBuffRangeType.Single;
				data.BuffData_.BCKind_ = EBuffContinueKind.AddGold;
				data.BuffData_.ContinueTime_ = 998;
				data.BuffData_.IsRate_ = true;
				data.BuffData_.Rate_ = Data.GetTemplete().TowerAttackData_.ValueList_[4];
				CCaiShenBulletAction action = new CCaiShenBulletAction(Data.GetTemplete().PrefabName_+"_Bullet",data,BulletRoot.transform.position,Quaternion.identity,attackTarget);
				ISingleton<CObjectDataManager>.Instance().AddAction(action);
			}else{
				// In strike mode the drop-out check below uses the doubled AttackAddGold set by
				// AttackStrike.
				AttackStrike();
			}
			// The cast truncates: with ValueList_[1] = 0.5, Level_ = 3 and ValueList_[2] = 1, the
			// result is 2.5, stored as 2, so gold drops on every second attack.
			int addGold = (int)(Data.GetTemplete().TowerAttackData_.ValueList_[1] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[2]);
			// Gold drops only when attackCount is a multiple of addGold and a target still exists;
			// the target's type decides whether the enemy or the nature drop-out event is
			// broadcast.
			if (attackCount % addGold == 0 && attackTarget != null){
				CObject c1 = ISingleton<CObjectDataManager>.Instance().GetActionByObj(attackTarget);
				if (c1 is CEnemyAction)
				{
					
					CEnemyAction action = (CEnemyAction)c1;
					//增金币   金币数,成功放入的怪,特别标志
					Messenger.Broadcast<int,GameObject,int>(EEnemyEventType.EN_ENEMY_DROPOUT, AttackAddGold, action.Obj, 1);
				}else if (c1 is CNatureAction){
					CNatureAction action = (CNatureAction)c1;
					Messenger.Broadcast<int,GameObject,int>(ENatureEventType.EN_NATURE_DROPOUT, AttackAddGold, action.Obj, 1);
				}
			}
		}
		
		private void AttackStrike()
		{
			// Strike attacks drop twice the normal gold amount.
			AttackAddGold = (int)Data.GetTemplete().TowerAttackData_.ValueList_[3] * 2;
			List<GameObject> objList = new List<GameObject>();
			// Enemy and nature targets are merged into one list so each gets its own bullet;
			// unlike AttackNormal, the AddGold rate is a fixed 1.0.
			for (int index = 0; index < AttackList.AttackListCount();index++){
				objList.Add(AttackList.GetAttackObjByIndex(index));
			}
			for (int index = 0; index < AttackNatureList.AttackListCount();index++){
				objList.Add(AttackNatureList.GetAttackObjByIndex(index));
			}
			for (int index = 0; index < objList.Count;index++){
				CBulletData data = new CBulletData();
				data.FromAction_ = this;
				data.HurtValue_ = AttackValue;
				
				data.Range_ = 0.05f;
				data.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
				data.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[0] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
				data.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
				data.BuffData_ = null;
				data.IsSkill_ = bIsSkillAttack_;
				
				data.BuffData_ = new CBuffData();
				data.BuffData_.FromAction_ = this;
				data.BuffData_.Type_ = EBuffType.Continue;
				data.BuffData_.RangeType_ = EBuffRangeType.Single;
				data.BuffData_.BCKind_ = EBuffContinueKind.AddGold;
				data.BuffData_.ContinueTime_ = 998;
				data.BuffData_.IsRate_ = true;
				data.BuffData_.Rate_ = 1.0f;
				
				data.IsSkill_ = bIsSkillAttack_;
				GameObject obj = objList[index];
				
				// Null entries in the merged list are skipped rather than given a bullet.
				if (obj != null){
					CCaiShenBulletAction action = new CCaiShenBulletAction(Data.GetTemplete().PrefabName_+"_Bullet",data,BulletRoot.transform.position,BulletRoot.transform.rotation,obj);
					ISingleton<CObjectDataManager>.Instance().AddAction(action);
				}
			}
		}
		
		/// <summary>
		/// Attacks the first skill.
		/// </summary>
		public void AttackFirstSkill()
		{
			// Restores the layers and skill state that AttackSkill changed before the scale effect
			// is queued.
			ResumeLayer();
			ISingleton<CObjectDataManager>.Instance().ResumeSkill();
			float delayTime = Data.GetTemplete().SkillList_[0].ValueList[3];
			STowerSelfEffect sEffect = new STowerSelfEffect();
			sEffect.delayTime = delayTime;
			sEffect.effectValue = Data.GetTemplete().SkillList_[0].ValueList[2];
			// The scale effect and the attack-model change share the same delay, ValueList[3], so
			// they happen together.
			TowerSkillManager_.AddTowerScaleEvent(sEffect);
			TowerSkillManager_.ChangeTowerAttackModelEvent(delayTime);
		}
		
		public void AttackSkill()
		{
			StartSkill(1.9f);
			// From here on, AttackNormal takes the AttackStrike path.
			bIsAttackStrike = true;
			towerAction_.OnSkill1(1f);
			PlayEffect(0,true);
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
