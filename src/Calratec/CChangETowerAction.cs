/*
 * Runs a tower whose normal attack damages its current target at once, with no bullet. Its skill
 * instead lands a series of hits, each on a random enemy or attackable object. AttackSkill sets
 * how many skill hits there are and the gap between them. AttackFirstSkill deals one hit per call,
 * and Update ends the skill once AttackCountAttactOnece reaches AttackMaxCountAttactOnece.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Calratec
{
	public class CChangETowerAction : CTowerAction,AttackRuleInterface
	{
		/// <summary>
		/// One buff object is reused and overwritten by every normal attack rather than allocated
		/// each time.
		/// </summary>
		private CBuffData data = new CBuffData();
		public CChangETowerAction(CTowerData towerData,Vector3 position,int level = 1,int type = 2)
			: base(towerData, position,level,type){
			AttackInterface_ = this;
		}
		
		public override void Start ()
		{
			InitData();
			base.Start ();
		}

		public override void Update ()
		{
			// The skill ends after the last hit: the counters go back to their single-attack
			// values, and base.OnCompleteSkill1 is called directly instead of this class's
			// override.
			if(AttackCountAttactOnece == AttackMaxCountAttactOnece && bIsSkillAttack_)
			{
				AttackCountAttactOnece = 0;
				AttackMaxCountAttactOnece = 1;
				base.OnCompleteSkill1();
			}

			base.Update();
		}

		public void StartAttackByRule()
		{
			// Normal attacks count as one hit each, which clears any skill hit count left behind.
			AttackMaxCountAttactOnece = 1;
			StartAttack(0.4f);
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
			if (data == null) data = new CBuffData();

			data.RangeType_ = EBuffRangeType.Single;
			data.Type_ = EBuffType.Normal;
			data.BCKind_ = EBuffContinueKind.LifeDec;
			// ContinueTime_ -1 with LifeDec makes this an instant hit worth AttackValue, applied
			// by DamageByRangeSinge.
			data.BuffValue_ = AttackValue;
			data.IsRate_ = false;
			data.ContinueTime_ = -1;
			data.Range_ = 0;
			data.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
			data.FromAction_ = this;
			data.OnceTime_ = 0.5f;
			CObject obj = ISingleton<CObjectDataManager>.Instance().GetActionByObj(attackTarget);
			
			if (obj != null){
				ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(obj,data,this);
			}
		}
		/// <summary>
		/// Attacks the first skill.
		/// </summary>
		public void AttackFirstSkill()
		{
			// Only the first hit of a skill restores the layers and skill state.
			if (AttackCountAttactOnece == 0) {
				ResumeLayer();
				ISingleton<CObjectDataManager>.Instance().ResumeSkill();
			}
			// This local buff shadows the shared field, so skill hits never change the buff used
			// by normal attacks.
			CBuffData data = new CBuffData();
			data.FromAction_ = this;
			data.Type_ = EBuffType.Normal;
			data.BCKind_ = EBuffContinueKind.LifeDec;
			data.RangeType_ = EBuffRangeType.Single;
			data.IsRate_ = false;
			data.BuffValue_ =  ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_,Data.GetTemplete().SkillList_[0].ValueList[0],Data.GetTemplete().SkillList_[0].ValueList[9]);
			data.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
			data.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
			data.ContinueTime_ = 0;
			data.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
			data.IsSKillBuff_ = bIsSkillAttack_;
			data.OnceTime_ = 0.5f;

			List<CObject> list;
			// A positive NatrueRate_ widens the choice to the general attackable list; otherwise
			// only enemies can be hit.
			if (data.NatrueRate_ > 0){
				list = ISingleton<CObjectDataManager>.instance.GetCanAttackList();
			}else{
				list = ISingleton<CObjectDataManager>.instance.GetEnemyAcitonObjList();
			}

			if (list != null && list.Count > 0)
			{
				// The integer Random.Range excludes its upper bound, so the index always falls
				// within the list.
				int index = UnityEngine.Random.Range(0,list.Count);
				if (list[index] != null){
					ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(list[index],data,this);
				}
			}else{
				// With nothing to hit, the counter is set one below AttackMaxCountAttactOnece, the
				// value Update checks to end the skill.
				AttackCountAttactOnece = AttackMaxCountAttactOnece - 1;
			}
		}
		
		public void AttackSkill()
		{
			// The number of hits grows with level: Level_ 3, ValueList[5] = 2 and ValueList[6] = 1
			// give 7 hits, spaced ValueList[4] apart.
			AttackMaxCountAttactOnece = (int)(Level_ * Data.GetTemplete().SkillList_[0].ValueList[5] + Data.GetTemplete().SkillList_[0].ValueList[6]);
			AttackIntervalTimeAttactOnece = Data.GetTemplete().SkillList_[0].ValueList[4];

			StartSkill(1.2f);
			towerAction_.OnSkill1(1f);
			OnSkill1Effect(true);
			ReadSkillToSetLayer();
			ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
		}
		
		public override void OnCompleteSkill1()
		{
			OnSkill1Effect(false);
			towerAction_.OnIdle(1.0f);
		}

		public override void OnCompleteAttack ()
		{
			base.OnCompleteAttack ();
		}
	}
}
