/*
 * Runs the defended crystal. It keeps anti-cheat hit points, takes damage and healing through
 * Messenger events, and is removed when its death animation finishes. Each frame, Update expires
 * skill cooldowns, fires every unlocked skill that is off cooldown, then applies the delayed
 * damage of skills 0 and 1. Skills 0 and 1 start their animation first and deal damage 0.5 s and
 * 0.2 s later. Skill 2 buffs nearby enemies at once. Skill 3 shows an effect while ready and
 * absorbs one point of the next hit. StartCDTime doubles as both the cooldown start and the delay
 * start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using ThinksquirrelSoftware.Utilities;

namespace Calratec
{
	public class CCrystalAction : CObject,ResourceDownLoadInterface
	{
		public delegate void SkillDelegateEvent();
		
		private CTangSengData Data_;
		
		public ObscuredInt MaxHp_;
		public ObscuredInt CurHp_;
		public CAction CrystalAction_;
		private Transform Root_;
		
		public int Index_;
		
		/// <summary>
		/// The four parallel arrays are indexed by skill number 0 to 3: unlocked, cooldown length,
		/// cooling down, and cooldown start time.
		/// </summary>
		private bool[] SkillUnLock = new bool[4];
		private float[] SkillCDTime = new float[4];
		private bool[] ISSkillCDTime = new bool[4];
		private float[] StartCDTime = new float[4];

		private bool startSKillTime1 = false;
		private bool startSKillTime2 = false;
		
		public SkillDelegateEvent[] skillCallback;
		private List<CEnemyAction> list;
		private CTowerParts parts;

		private CEnemyAction attackTarget;
		private bool IsSuper_;

		/// <summary>
		/// Requires a scene object named CrystalRoot, which becomes the parent once the model has
		/// loaded.
		/// </summary>
		public CCrystalAction (string resource,int hp,int index,CTangSengData data,Vector3 position)
		{
			Interface_ = this;
			Root_ = GameObject.Find("CrystalRoot").gameObject.transform;
			DownloadType = 2;
			ResourceName = resource;
			SkinName = "prefab_Crystal_1";
			initPosition = position;
			
			Data_ = data;
			
			MaxHp_ = hp;
			CurHp_ = hp;
			
			Index_ = index;
			
			InitObj();
			
			InitSKillData();
		}

		public void SetSuper(bool flag)
		{
			IsSuper_ = flag;
		}
		/// <summary>
		/// Inits the SK ill data.
		/// </summary>
		private void InitSKillData()
		{
			List<CTangSengSkill> list = Data_.GetSkillList();
			// Skill 2 gets a zero cooldown, so its flag clears on the next frame and the skill is
			// checked every frame.
			SkillCDTime[0] = list[0].ValueList[3];
			SkillCDTime[1] = list[1].ValueList[3];
			SkillCDTime[2] = 0;
			SkillCDTime[3] = list[3].ValueList[0];
			
			// The unlock flags come straight from the data, replacing the array created with the
			// field.
			SkillUnLock = Data_.SkillUnlockList;
			for (int i = 0;i < SkillUnLock.Length;i++){
				ISSkillCDTime[i] = false;
			}
			skillCallback = new SkillDelegateEvent[4];
			skillCallback[0] = CrystalFristSkillCheck;
			skillCallback[1] = CrystalSecondSkillCheck;
			skillCallback[2] = CrystalThridCheck;
			skillCallback[3] = CrystalFourthSkill;

			// The parts component is read here, and PlayEffect does nothing if it is absent.
			this.list = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
			parts = Obj.GetComponent<CTowerParts>();
		}
		
		public void DownloadCompleteHandleEvent()
		{
			Obj.name = "Crystal";
			CrystalAction_ = Obj.GetComponent<CAction>();
			if (CrystalAction_ == null){
				CrystalAction_ = Obj.AddComponent<CAction>();
			}
			// Dying ends in OnDeadCompleteHandleEvent, which destroys the crystal; finishing skill
			// 2 hides the effect that skill 1 turned on.
			CrystalAction_.OnDeadDelegete_ = OnDeadCompleteHandleEvent;
			CrystalAction_.OnSkill2Delegete_ = OnSkill2CompleteHandEvent;
			CrystalAction_.OnIdle(1.0f);
			Obj.layer = LayerMask.NameToLayer("layer_scene");
			Obj.transform.parent = Root_;
			Obj.transform.position = initPosition;
			
			//通知创建血条
			Messenger.Broadcast<CObject>(ECrystalEventType.EN_CRYSTAL_CREATE_BLOOD,(CObject)this);
			
			// The crystal only listens for hits and healing after its model has loaded; Destroy
			// removes both listeners.
			Messenger.AddListener<int>(GetHurtHandleEvent,EEnemyEventType.EN_ENEMY_ATTACK_CRYSTAL);
			Messenger.AddListener<int>(CrystalRecoverBloodEvent,ECrystalEventType.EN_CRYSTAL_RECOVER_BLOOD);
		}
		/// <summary>
		/// Gets the hurt handle event.
		/// </summary>
		/// <param name="hurt">Hurt.</param>
		public void GetHurtHandleEvent(int hurt)
		{
			// Hits are ignored while the super flag is set or once hit points reach zero, so a
			// dead crystal is not killed twice.
			if (IsSuper_ || CurHp_ <= 0) return;
			ISingleton<CAudioManager>.Instance().PlayAudio(Data_.GetTemplete().hurtEffect_);
			// The skill 3 check runs before the hurt > 0 test, so even a zero-damage hit uses up
			// the shield and starts its cooldown.
			if (OnHurtISCrystalFourthSkillCheck() && hurt > 0)
			{
				hurt -= 1;
			}
			
			// For example, CurHp_ 5 with hurt 3 leaves 2. Hurt 5 or more sets 0, announces removal
			// and plays the death animation.
			if (CurHp_ > hurt){
				CurHp_ = CurHp_ - hurt;
				CrystalAction_.OnHurt();
			}else{
				CurHp_ = 0;
				Messenger.Broadcast<CObject>(ECrystalEventType.EN_CRYSTAL_DELETE_ACTION,(CObject)this);
				CrystalAction_.OnDead(1.0f);
			}
			CameraShake.Shake();
		}
		
		public void AddHp(int hp = 0)
		{
			CurHp_ = CurHp_ + hp;
			// Healing is capped at MaxHp_; for example, 8 + 5 with a max of 10 gives 10.
			if (CurHp_ >= MaxHp_){
				CurHp_ = MaxHp_;
			}
		}
		
		private void OnDeadCompleteHandleEvent()
		{
			Destroy();
		}

		private void OnSkill2CompleteHandEvent()
		{
			PlayEffect(0,false);
		}
		
		public override void  Destroy ()
		{
			// The Obj check makes any later call do nothing once the object is gone.
			if (Obj != null){
				base.Destroy ();
				Messenger.RemoveListener<int>(GetHurtHandleEvent,EEnemyEventType.EN_ENEMY_ATTACK_CRYSTAL);
				Messenger.RemoveListener<int>(CrystalRecoverBloodEvent,ECrystalEventType.EN_CRYSTAL_RECOVER_BLOOD);
				GameObject.Destroy(Obj);
				ISingleton<CObjectDataManager>.Instance().DeleteAction(this);
			}
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		public override void Update ()
		{
			// Cooldowns expire before the skill checks, so a skill whose cooldown just ended can
			// fire in the same frame.
			SkillCDTimeUpdata();
			CrystalSkillCheck();
			UpdataFristSkllDamage();
			UpdataSecondSkllDamage();
		}
		/// <summary>
		/// Crystals the skill check.
		/// </summary>
		private void CrystalSkillCheck()
		{
			for (int i = 0; i < SkillUnLock.Length; i ++)
			{
				// A skill fires every frame it is unlocked and off cooldown; each check method
				// decides for itself whether it has anything to act on.
				if (SkillUnLock[i] && !ISSkillCDTime[i]){
					skillCallback[i]();
				}
			}
		}
		/// <summary>
		/// Skills the C D time updata.
		/// </summary>
		private void SkillCDTimeUpdata()
		{
			for (int i = 0; i < ISSkillCDTime.Length; i ++)
			{
				if (ISSkillCDTime[i]){
					// The cooldown ends once more than SkillCDTime seconds have passed since
					// StartCDTime.
					if (Time.time - StartCDTime[i] > SkillCDTime[i]){
						ISSkillCDTime[i] = false;
					}
				}
			}
		}
	
		private void UpdataFristSkllDamage()
		{
			if (startSKillTime1) {
				// Damage lands 0.5 s after the trigger, measured from the time that also started
				// the cooldown.
				if(Time.time - StartCDTime[0] > 0.5f) {
					CrystalFristSkillDamage ();
					startSKillTime1 = false;
				}
			}
		}
		private void UpdataSecondSkllDamage()
		{
			if (startSKillTime2) {
				if(Time.time - StartCDTime[1] > 0.2f) {
					CrystalSecondSkillDamage ();
					startSKillTime2 = false;
				}
			}
		}
		/// <summary>
		/// Crystals the fristskilluse check.
		/// </summary>
		private void CrystalFristSkillCheck()
		{
			list = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
			for (int i = 0; i < list.Count; i ++)
			{
				// Range is the skill value scaled by 2.13, compared with how far the enemy still
				// has to travel. Only the first enemy in the list that qualifies is chosen.
				if (list[i].RemainDistance < Data_.GetSkillList()[0].ValueList[0] * 2.13f)
				{
					float hp = (float)list[i].HP;
					float hpMax = (float)list[i].HPMax;
					if (list[i] is CBossAction){
						// Bosses use threshold ValueList[2] and others ValueList[1]; for example,
						// 20 of 100 hit points (0.2) is under a 0.25 threshold, so the skill
						// fires.
						if (hp/hpMax < Data_.GetSkillList()[0].ValueList[2]){
							CrystalAction_.OnSkill1(1.0f);
							StartCDTime[0] = Time.time;
							ISSkillCDTime[0] = true;
							startSKillTime1 = true;
							attackTarget = list[i];
							break;
						}
					}else{
						if (hp/hpMax < Data_.GetSkillList()[0].ValueList[1]){
							CrystalAction_.OnSkill1(1.0f);
							StartCDTime[0] = Time.time;
							ISSkillCDTime[0] = true;
							startSKillTime1 = true;
							attackTarget = list[i];
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Crystals the fristskilluse.
		/// </summary>
		private void CrystalFristSkillDamage()
		{
			ISingleton<CAudioManager>.Instance().PlayAudio(Data_.GetTemplete().LightEffect_);
			CBuffData data = new CBuffData();
			data.FromAction_ = this;
			data.Type_ = EBuffType.Normal;
			data.RangeType_ = EBuffRangeType.Single;
			data.BCKind_ = EBuffContinueKind.LifeDec;
			// BuffValue_ 100000 with no duration is a single large hit on the chosen enemy,
			// delivered through DamageByRangeSinge.
			data.BuffValue_ = 100000;
			data.IsRate_ = false;
			data.ContinueTime_ = -1;
			data.Range_ = 1;
			data.SkillHitPrefab_ = Data_.GetSkillList()[0].SkillHitPrefab_;
			data.OnceTime_ = 0.35f;
			
			if (attackTarget != null){
				ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(attackTarget,data,this);
			}
		}
		/// <summary>
		/// Crystals the secondskill check.
		/// </summary>
		private void CrystalSecondSkillCheck()
		{
			list = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
			for (int i = 0; i < list.Count; i ++)
			{
				if (list[i].RemainDistance < Data_.GetSkillList()[1].ValueList[1] * 2.13f)
				{
					// Any single enemy in range triggers the skill. The animation and effect start
					// now, and the group stop follows 0.2 s later.
					CrystalAction_.OnSkill2(1.0f);
					PlayEffect(0,true);
					StartCDTime[1] = Time.time;
					ISSkillCDTime[1] = true;
					startSKillTime2 = true;
					break;
				}
			}
		}
		
		private void CrystalSecondSkillDamage()
		{
			ISingleton<CAudioManager>.Instance().PlayAudio(Data_.GetTemplete().TalkEffect_);
			CBuffData data = new CBuffData();
			data.FromAction_ = this;
			data.Type_ = EBuffType.Continue;
			data.RangeType_ = EBuffRangeType.Group;
			data.BCKind_ = EBuffContinueKind.SpeedStop_2;
			data.BuffValue_ = 0;
			data.IsRate_ = false;
			data.ContinueTime_ = Data_.GetSkillList()[1].ValueList[2];
			data.IntervalTime_ = 0; 
			// The stop hits every enemy within the same scaled radius used to trigger the skill,
			// centred on the crystal.
			data.Range_ =  Data_.GetSkillList()[1].ValueList[1] * 2.13f;
			data.SkillContiPrefab_ = Data_.GetSkillList()[1].SkillContiPrefab_;
			data.Offset = new Vector3(0,1.2f,0);
			List<CObject> list = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonObjList();
			ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(list,data,data.Range_,Obj.transform.position,this);
		}
		/// <summary>
		/// Crystals the thridcheck.
		/// </summary>
		private void CrystalThridCheck()
		{
			list = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
			for (int i = 0; i < list.Count; i ++)
			{
				// Unlike skills 0 and 1, there is no break: every enemy in range gets the buff,
				// and because the cooldown is zero this repeats each frame.
				if (list[i].RemainDistance < Data_.GetSkillList()[2].ValueList[0] * 2.13f)
				{
					StartCDTime[2] = Time.time;
					ISSkillCDTime[2] = true;
					CrystalThridSkillDamage(list[i]);
				}
			}
		}
		
		private void CrystalThridSkillDamage(CEnemyAction action)
		{
			CBuffData data = new CBuffData();
			data.FromAction_ = this;
			data.Type_ = EBuffType.Continue;
			data.RangeType_ = EBuffRangeType.Single;
			data.BCKind_ = EBuffContinueKind.DamageInc;
			data.IsRate_ = true;
			data.Rate_ =  Data_.GetSkillList()[2].ValueList[1];
			// Range_ here is the raw ValueList[0], without the 2.13 scaling used in the range
			// check.
			data.Range_ = Data_.GetSkillList()[2].ValueList[0];
			data.ContinueTime_ = 1000;
			data.FromAction_ = this;
			data.SkillContiPrefab_ = Data_.GetSkillList()[2].SkillContiPrefab_;
			data.Offset = new Vector3(0,0.1f,0);
			if (action != null){
				ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(action,data,this);
			}
		}
		
		private void CrystalFourthSkill()
		{
			// Called every frame while skill 3 is ready; PlayEffect returns early once the effect
			// is already on.
			PlayEffect(1,true);
		}
		
		
		/// <summary>
		/// Ons the hurt I scrystal fourth skill check.
		/// </summary>
		/// <returns><c>true</c>, if urt I scrystal fourth skill check was oned, <c>false</c> otherwise.</returns>
		private bool OnHurtISCrystalFourthSkillCheck()
		{
			// When the shield is ready, its effect is hidden and its cooldown starts, so
			// CrystalFourthSkill shows the effect again only after SkillCDTime[3].
			if (SkillUnLock[3] && !ISSkillCDTime[3]){
				PlayEffect(1,false);
				ISSkillCDTime[3] = true;
				StartCDTime[3] = Time.time;
				return true;
			}
			return false;
		}
		
		private void PlayEffect(int index,bool action = false)
		{
			if (parts != null){
				// Skipping when the effect is already in the requested state avoids calling
				// SetActive every frame.
				if (parts.Effect_[index].activeSelf == action){
					return;
				}
				parts.Effect_[index].SetActive(action);
			}
		}

		/// <summary>
		/// Crystals the recover blood event.
		/// </summary>
		/// <param name="blood">Blood.</param>
		private void CrystalRecoverBloodEvent (int blood)
		{
			// Capped at MaxHp_ the same way as AddHp.
			CurHp_ = CurHp_ + blood;
			if (CurHp_ > MaxHp_){
				CurHp_ = MaxHp_;
			}
		}
	}
}
