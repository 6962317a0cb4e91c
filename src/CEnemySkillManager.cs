/*
 * Applies skill buffs and debuffs to one enemy and runs its death handling. Buff events arrive as
 * Messenger broadcasts registered in OnEnable. Each handler drops events not aimed at enemyAction,
 * and OnReceiveBuff then dispatches on the buff's continue kind to either an instant effect or a
 * named timed coroutine. Timed buffs are tracked in BuffList. ContinueBuff checks that list
 * through CBuffExistConfig to decide whether a new buff may start and which running ones it
 * replaces, and OnChangeLife reads it for damage modifiers, invincibility and undead states.
 * Lethal damage leads to OnDestroyEnemy, which sets isDead for OnDeadCompleteHandleEvent to act on
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using Calratec;
using UnityEngine;


public class CEnemySkillManager : MonoBehaviour
{
	/// <summary>
	/// The enemy whose life, speed, position and visibility every handler here changes; incoming
	/// events are matched against it by reference.
	/// </summary>
	public CEnemyAction enemyAction;
	public CTowerAction FromTower;

	/// <summary>
	/// Most recent tower-event damage that went through OnReceiveBuff; OnDestroyEnemy reads its
	/// FromAction to credit gold and kill counts.
	/// </summary>
	private SBattleDamage LastBattle;
	/// <summary>
	/// Set by OnDestroyEnemy: true when normal death handling ran, false when a dead-state skill
	/// from CEnemySkillInit takes over; OnDeadCompleteHandleEvent branches on it.
	/// </summary>
	private bool isDead;
	/// <summary>
	/// Timed buffs currently active on this enemy. Entries are added when a timed coroutine starts
	/// and removed when it expires or is replaced, and lookups by kind return the first match.
	/// </summary>
	private List<SBattleDamage> BuffList = new List<SBattleDamage>();
	private GameObject Model;
	private GameObject Shadow;

	/// <summary>
	/// The broadcasts reach every subscribed manager, which is why each handler compares the target
	/// with enemyAction. OnDisable removes the same three listeners.
	/// </summary>
	void OnEnable()
	{
		Messenger.AddListener<SBattleDamage>(OnGetTowerSkillBuff, ETowerEventType.EN_TOWER_SKILL_BUFF);
		Messenger.AddListener<SBattleDamage>(OnGetEnemySkillBuff, EEnemyEventType.EN_ENEMY_SKILL_BUFF);
		Messenger.AddListener<EEnemySkillType, CEnemyAction>(OnDeleteHaloSkill, EEnemyEventType.EN_ENEMY_DELETE_HALOSKILL);
	}

	void Start()
	{
		// Model is hidden and shown by the Hide buff; Shadow is re-enabled when a timed hide ends.
		Model = transform.FindChild("Model").gameObject;
		Shadow = transform.FindChild("shadow").gameObject;
		// When HaloInit reports that a halo skill started, it counts as one skill use; otherwise
		// the enemy looks for an existing halo through FindHalo.
		if (CEnemySkillInit.Instance().HaloInit(enemyAction))
		{
			enemyAction.CurSkillUseNum_++;
		}
		else
		{
			CEnemySkillInit.Instance().FindHalo(enemyAction);
		}
	}

	/// <summary>
	/// Handles buffs whose events come from towers. Only these calls update LastBattle.
	/// </summary>
	void OnGetTowerSkillBuff(SBattleDamage battleDamage)
	{
		if (enemyAction != battleDamage.ToAction)
			return;

		// Non-skill tower hits that reduce life give the enemy a chance to react first. If
		// BeforeInjuryInit triggers, the hit is consumed: it is neither recorded nor applied, and
		// only the skill-use count rises.
		if (battleDamage.Buff.BCKind_ == EBuffContinueKind.LifeDec && battleDamage.FromAction is CTowerAction)
		{
			CTowerAction tow = (CTowerAction)battleDamage.FromAction;
			if (tow != null && tow.bIsSkillAttack_==false && CEnemySkillInit.Instance().BeforeInjuryInit(enemyAction, battleDamage))
			{
				enemyAction.CurSkillUseNum_++;
			}
			else
			{
				LastBattle = battleDamage;
				StartCoroutine(OnReceiveBuff(battleDamage));
			}
		}
		else
		{
			LastBattle = battleDamage;
			StartCoroutine(OnReceiveBuff(battleDamage));
		}
	}

	/// <summary>
	/// Handles buffs cast by enemies, such as halos and defensive skills. These never update
	/// LastBattle.
	/// </summary>
	void OnGetEnemySkillBuff(SBattleDamage battleDamage)
	{
		if (enemyAction != battleDamage.ToAction)
			return;
		// The listed defensive skill types play their hit effect here as well, before the normal
		// dispatch, so their icon shows even when the buff kind's own branch plays nothing.
		switch (battleDamage.Buff.EnemyBuff_)
		{
			case EEnemySkillType.Shield:
			case EEnemySkillType.HighShield:
			case EEnemySkillType.AttributeImmune:
			case EEnemySkillType.Dodge:
			case EEnemySkillType.HighDodge:
				OnPlaySkillHitBuff(battleDamage.Buff);
				break;
		}
		StartCoroutine(OnReceiveBuff(battleDamage));
	}

	/// <summary>
	/// Dispatches on the continue kind. A Normal buff applies once, right away. A Continue buff
	/// must pass ContinueBuff and then runs a coroutine started by name, which is what lets
	/// OnBuffCoexist and OnDeleteHaloSkill stop it with StopCoroutine(string). Kinds with no Normal
	/// branch ignore Normal buffs.
	/// </summary>
	IEnumerator OnReceiveBuff(SBattleDamage battleDamage)
	{
		switch (battleDamage.Buff.BCKind_)
		{
			//持续性增减伤紫
			case EBuffContinueKind.LifeInc:
			case EBuffContinueKind.LifeDec:
				if (battleDamage.Buff.Type_ == EBuffType.Normal)
				{
					OnPlaySkillHitBuff(battleDamage.Buff);
					OnChangeLife(battleDamage);
				}
				else if (battleDamage.Buff.Type_ == EBuffType.Continue && ContinueBuff(battleDamage))
				{
					OnPlaySkillContiBuff(battleDamage.Buff);
					yield return StartCoroutine("OnDelayChangeLife", battleDamage);
				}
				break;
				//持续性增减伤入
			case EBuffContinueKind.DamageToLife:
				// DamageToLife only registers in BuffList; OnChangeLife checks for it and turns
				// later life damage into healing.
				if (battleDamage.Buff.Type_ == EBuffType.Continue && ContinueBuff(battleDamage))
				{
					OnPlaySkillContiBuff(battleDamage.Buff);
					yield return StartCoroutine("OnDelayChangeDamage", battleDamage);
				}
				break;
			//速度紫
			case EBuffContinueKind.SpeedInc:
			case EBuffContinueKind.SpeedDec_1:
			case EBuffContinueKind.SpeedDec_2:
			case EBuffContinueKind.SpeedStop_1:
			case EBuffContinueKind.SpeedStop_2:
				if (battleDamage.Buff.Type_ == EBuffType.Normal)
				{
					OnPlaySkillHitBuff(battleDamage.Buff);
					OnChangeSpeed(battleDamage);
				}
				else if (battleDamage.Buff.Type_ == EBuffType.Continue && ContinueBuff(battleDamage))
				{
					OnPlaySkillContiBuff(battleDamage.Buff);
					yield return StartCoroutine("OnDelayChangeSpeed", battleDamage);
				}
				break;
			//持续性增入紫
			case EBuffContinueKind.DamageInc:
			case EBuffContinueKind.DamageDec:
				// DamageInc and DamageDec only register in BuffList for their duration;
				// OnChangeLife scales each later life change by the first one it finds.
				if (battleDamage.Buff.Type_ == EBuffType.Continue)
				{
					if (ContinueBuff(battleDamage))
					{
						OnPlaySkillContiBuff(battleDamage.Buff);
						yield return StartCoroutine("OnDelayChangeDamage", battleDamage);
					}
				}
				break;
			//位移紫
			case EBuffContinueKind.TeleportForward:
			case EBuffContinueKind.TeleportBack:
			case EBuffContinueKind.TeleportStart:
				if (battleDamage.Buff.Type_ == EBuffType.Normal)
				{
					OnPlaySkillHitBuff(battleDamage.Buff);
					OnChangeTeleport(battleDamage);
				}
				break;
			//增加金币数值
			case EBuffContinueKind.AddGold:
				// Gold changes have no coexist check: Normal adds coins now, and Continue
				// registers the buff so OnDeadIsAddGold pays an extra drop if the enemy dies to
				// the same source.
				if (battleDamage.Buff.Type_ == EBuffType.Normal)
				{
					OnPlaySkillHitBuff(battleDamage.Buff);
					OnChangeTreasure(battleDamage);
				}
				else if (battleDamage.Buff.Type_ == EBuffType.Continue)
				{
					// Waits one frame for each AddGold entry already in BuffList before
					// registering the new one.
					for (int i = 0; i < BuffList.Count; i++)
					{
						if (BuffList[i] == null)
							continue;
						if (!(BuffList[i].Buff.BCKind_ == EBuffContinueKind.AddGold))
							continue;
						yield return null;
					}
					yield return StartCoroutine("OnDelayBuff", battleDamage);
				}
				break;
			//亡灵光环紫
			case EBuffContinueKind.Undead:
				if (battleDamage.Buff.Type_ == EBuffType.Continue && ContinueBuff(battleDamage))
				{
					OnPlaySkillContiBuff(battleDamage.Buff);
					yield return StartCoroutine("OnDelayUndead", battleDamage);
				}
				break;
			//免疫伤害
			case EBuffContinueKind.Invincible:
				if (battleDamage.Buff.Type_ == EBuffType.Continue && ContinueBuff(battleDamage))
				{
					OnPlaySkillContiBuff(battleDamage.Buff);
					yield return StartCoroutine("OnDelayInvincible", battleDamage);
				}
				break;
			//复活
			case EBuffContinueKind.Resurrection:
				if (battleDamage.Buff.Type_ == EBuffType.Normal)
				{
					OnPlaySkillHitBuff(battleDamage.Buff);
					OnResurrection();
				}
				else if (battleDamage.Buff.Type_ == EBuffType.Continue && ContinueBuff(battleDamage))
				{
					OnPlaySkillContiBuff(battleDamage.Buff);
					yield return StartCoroutine("OnDelayResurrection", battleDamage);
				}
				break;
			//冲击效果
			case EBuffContinueKind.Shock:
				if (battleDamage.Buff.Type_ == EBuffType.Continue && ContinueBuff(battleDamage))
				{
					OnPlaySkillContiBuff(battleDamage.Buff);
					yield return StartCoroutine("OnDelayChangePosition", battleDamage);
				}
				break;
			//吞噬
			case EBuffContinueKind.Ingulf:
				if (battleDamage.Buff.Type_ == EBuffType.Normal)
				{
					OnPlaySkillHitBuff(battleDamage.Buff);
					OnIngulf(battleDamage);
				}
				break;
			//持续性回退紫
			case EBuffContinueKind.MoveBack_1:
			case EBuffContinueKind.MoveBack_2:
				if (battleDamage.Buff.Type_ == EBuffType.Continue && ContinueBuff(battleDamage))
				{
					OnPlaySkillContiBuff(battleDamage.Buff);
					yield return StartCoroutine("OnDelayChangeMoveDirection", battleDamage);  
				}
				break;
			// Immune_MoveBack_1 only registers for its duration through the generic OnDelayBuff.
			case EBuffContinueKind.Immune_MoveBack_1:
				if (battleDamage.Buff.Type_ == EBuffType.Continue && ContinueBuff(battleDamage))
				{
					OnPlaySkillContiBuff(battleDamage.Buff);
					yield return StartCoroutine("OnDelayBuff", battleDamage);
				}
				break;
			//藏匿效果
			case EBuffContinueKind.Hide:
				if (battleDamage.Buff.Type_ == EBuffType.Normal)
				{
					OnPlaySkillHitBuff(battleDamage.Buff);
					OnHideEnemy(battleDamage);
				}
				else if (battleDamage.Buff.Type_ == EBuffType.Continue && ContinueBuff(battleDamage))
				{
					OnPlaySkillContiBuff(battleDamage.Buff);
					yield return StartCoroutine("OnDelayHideEnemy", battleDamage);
				}
				break;
			//击退
			case EBuffContinueKind.Repel:
				if (battleDamage.Buff.Type_ == EBuffType.Continue && ContinueBuff(battleDamage))
				{
					OnPlaySkillContiBuff(battleDamage.Buff);
					yield return StartCoroutine("OnDelayRepelEnemy", battleDamage);
				}
				break;
		}
	}

	/// <summary>
	/// 刷新list里的内容如果可以共存就用，如果不行就返回值判断是否执行
	/// </summary>
	bool ContinueBuff(SBattleDamage battleDamage)
	{
		// With nothing active, any buff may start. Otherwise each active entry is looked up
		// against the new kind. Result 3 rejects the new buff at once, before anything is removed.
		// Result 2 marks the active kind for replacement. Only after the whole scan are the marked
		// buffs stopped and removed, so a rejection leaves BuffList untouched.
		if (BuffList.Count == 0)
			return true;
		int count = 0;
		List<EBuffContinueKind> KindList = new List<EBuffContinueKind>();
		for (int i = 0; i < BuffList.Count; i++)
		{
			int coexist = CBuffExistConfig.Instance().GetBuffIsExist((int)BuffList[i].Buff.BCKind_, (int)battleDamage.Buff.BCKind_);
			if (coexist == 1)//共存
			{
				count++;
			}
			else if (coexist == 2)//不可共存直接覆盖
			{
				KindList.Add(BuffList[i].Buff.BCKind_);
			}
			else if (coexist == 3)//不可共存不可覆盖
			{
				return false;
			}
		}
		//判断不可共存可覆盖之间的关系
		if (KindList.Count > 0)
		{
			for (int i = 0; i < KindList.Count; i++)
			{
				// BuffListFind returns the first entry of that kind. If a kind was marked twice,
				// the first entry is already removed by the second pass, so the second lookup
				// finds the next one.
				SBattleDamage RemoveBuff = BuffListFind(KindList[i]);
				OnBuffCoexist(RemoveBuff);
			}
			KindList.Clear();
		}
		return true;
	}

	/// <summary>
	/// Stops the coroutine that owns a replaced buff and drops it from BuffList.
	/// StopCoroutine(string) stops every running coroutine of that name, so replacing one of
	/// DamageToLife, DamageInc or DamageDec ends all OnDelayChangeDamage timers.
	/// </summary>
	void OnBuffCoexist(SBattleDamage BuffList)
	{
		switch (BuffList.Buff.BCKind_)
		{
			//持续性增减紫
			case EBuffContinueKind.LifeInc:
			case EBuffContinueKind.LifeDec:
				StopCoroutine("OnDelayChangeLife");
				break;
			//持续性增减伤入
			case EBuffContinueKind.DamageToLife:
				StopCoroutine("OnDelayChangeDamage");
				break;
			//速度紫
			case EBuffContinueKind.SpeedInc:
			case EBuffContinueKind.SpeedDec_1:
			case EBuffContinueKind.SpeedDec_2:
			case EBuffContinueKind.SpeedStop_1:
			case EBuffContinueKind.SpeedStop_2:
				StopCoroutine("OnDelayChangeSpeed");
				// The stopped speed coroutine will not restore the speed itself, so it is reset
				// here.
				enemyAction.Speed_ = enemyAction.StartSpeed;
				break;
			//持续性增入紫
			case EBuffContinueKind.DamageInc:
			case EBuffContinueKind.DamageDec:
				StopCoroutine("OnDelayChangeDamage");
				break;
			//位移紫
			case EBuffContinueKind.TeleportForward:
			case EBuffContinueKind.TeleportBack:
			case EBuffContinueKind.TeleportStart:
				break;
			//增加金币数值
			case EBuffContinueKind.AddGold:
				break;
			//亡灵光环
			case EBuffContinueKind.Undead:
				StopCoroutine("OnDelayUndead");
				break;
			//免疫伤害
			case EBuffContinueKind.Invincible:
				StopCoroutine("OnDelayInvincible");
				break;
			//复活
			case EBuffContinueKind.Resurrection:
				StopCoroutine("OnDelayResurrection");
				break;
			//冲击效果
			case EBuffContinueKind.Shock:
				StopCoroutine("OnDelayChangePosition");
				break;
			//吞噬
			case EBuffContinueKind.Ingulf:
				break;
			//持续性回退紫
			case EBuffContinueKind.MoveBack_1:
			case EBuffContinueKind.MoveBack_2:
				StopCoroutine("OnDelayChangeMoveDirection");
				break;
			case EBuffContinueKind.Immune_MoveBack_1:
				break;
			//藏匿效果
			case EBuffContinueKind.Hide:
				StopCoroutine("OnDelayHideEnemy");
				break;
			//击退
			case EBuffContinueKind.Repel:
				StopCoroutine("OnDelayRepelEnemy");
				break;
		}
		BuffListRemove(BuffList);
	}

	/// <summary>
	/// Works out one life change and applies it. The base comes from BuffValue against HPMax, a
	/// tower source scales it by the attribute matchup, and then one of DamageInc or DamageDec
	/// adjusts it, with DamageInc taking priority when both are active. Example: base 100, matchup
	/// 1.5 gives 150, and a DamageInc with Rate_ 0.2 adds 30 for 180.
	/// </summary>
	void OnChangeLife(SBattleDamage battleDamage)
	{
		float value = BuffValue(battleDamage, enemyAction.HPMax);
		if (battleDamage.FromAction is CTowerAction)
		{
			CTowerAction fromTower = (CTowerAction)battleDamage.FromAction;
			if (fromTower != null)
			{
				float AttributeValue = CAttributeValueConfig.Instance().GetMapByItemID(fromTower.BaseData.GetTemplete().Attribute_, enemyAction.StartData_.templete_.Attribute_);
				value *= AttributeValue;
			}
		}
		if (IsBuffListExist(EBuffContinueKind.DamageInc))
		{
			SBattleDamage DamageIncBuffList = BuffListFind(EBuffContinueKind.DamageInc);
			if (DamageIncBuffList != null)
			{
				value += BuffValue(DamageIncBuffList, value);
			}
		}
		else if (IsBuffListExist(EBuffContinueKind.DamageDec))
		{
			SBattleDamage DamageDecBuffList = BuffListFind(EBuffContinueKind.DamageDec);
			if (DamageDecBuffList != null)
			{
				// A reduction never drops the value below 1. For example, 10 minus a DamageDec of
				// 12 leaves 1, not -2.
				value-= BuffValue(DamageDecBuffList, value);
				if(value<1)
				{
					value = 1;
				}
			}
		}
		// The value is cast to int, so 180.7 becomes 180.
		if (battleDamage.Buff.BCKind_ == EBuffContinueKind.LifeInc)
		{
			enemyAction.OnChangeLife(false, (int)value);
		}
		else if (battleDamage.Buff.BCKind_ == EBuffContinueKind.LifeDec)
		{
			// While DamageToLife is active, damage heals instead, and invincibility and the death
			// checks are skipped.
			if (IsBuffListExist(EBuffContinueKind.DamageToLife))
			{
				enemyAction.OnChangeLife(false, (int)value);
				return;
			}
			//无敌时不执行减血
			if (IsBuffListExist(EBuffContinueKind.Invincible))
				return;

			enemyAction.OnChangeLife(true, (int)value);

			// A survivor may trigger an after-injury skill. At exactly zero HP, an Undead buff or
			// a successful BeforeDeadInit keeps the enemy from dying.
			if (enemyAction.HP > 0)
			{
				if (CEnemySkillInit.Instance().AfterInjuryInit(enemyAction, battleDamage))
				{
					enemyAction.CurSkillUseNum_ += 1;
				}
			}
			else if (enemyAction.HP == 0)
			{
				if (IsBuffListExist(EBuffContinueKind.Undead))
					return;
				if (CEnemySkillInit.Instance().BeforeDeadInit(enemyAction, battleDamage))
				{
					enemyAction.CurSkillUseNum_ += 1;
				}
				else
				{
					// An enemy already Dead, or made Idle by hiding, is not counted or destroyed a
					// second time.
					if (enemyAction.Action.CurStatusType_ == EStatusType.Dead || enemyAction.Action.CurStatusType_ == EStatusType.Idle)
						return;
					if (enemyAction.Data_.templete_.EnemyType_ == EnemyType.EnemyBoss ||
						enemyAction.Data_.templete_.EnemyType_ == EnemyType.TowerBoss)
					{
						CGameDataManager.Instance().AddBossHandleEvent();
						CGameSceneControl.Instance().BattleData.KillBoss();
					}
					else
					{
						CGameDataManager.Instance().AddEnemyHandleEvent();
						CGameSceneControl.Instance().BattleData.KillEnemy();
					}
					OnDestroyEnemy();
				}
			}
		}
	}

	/// <summary>
	/// ContinueTime_ 0 makes the effect tick every IntervalTime_ until 3600 seconds of intervals
	/// have passed, and each tick also calls CheckCureOtherEnemy; the entry stays in BuffList in
	/// that branch. A finite buff ticks right away and then after every interval, for example
	/// ContinueTime_ 3 with IntervalTime_ 1 ticks at 0, 1 and 2 seconds, then the entry is removed.
	/// </summary>
	IEnumerator OnDelayChangeLife(SBattleDamage battleDamage)
	{
		BuffListAdd(battleDamage);
		if (battleDamage.Buff.ContinueTime_ == 0)
		{
			float nTime = 0;
			while(nTime < 3600)
			{
				OnChangeLife(battleDamage);
				CEnemySkillInit.Instance().CheckCureOtherEnemy(enemyAction);
				yield return new WaitForSeconds(battleDamage.Buff.IntervalTime_);
				nTime += battleDamage.Buff.IntervalTime_;
			}
			
		}
		else
		{
			float nTime = battleDamage.Buff.ContinueTime_;
			while (nTime > 0)
			{
				OnChangeLife(battleDamage);
				yield return new WaitForSeconds(battleDamage.Buff.IntervalTime_);
				nTime -= battleDamage.Buff.IntervalTime_;
			}
			BuffListRemove(battleDamage);
		}
	}

	/// <summary>
	/// With isRecover, the amount is computed from StartSpeed instead of the current speed, so a
	/// slow reapplied after another speed buff ends has its full original strength. Example: Rate_
	/// 0.3, StartSpeed 4, current 2 gives 1.2 with isRecover and 0.6 without.
	/// </summary>
	void OnChangeSpeed(SBattleDamage battleDamage,bool isRecover = false)
	{
		float value = 0;
		if (isRecover)
		{
			value = BuffValue(battleDamage, enemyAction.StartSpeed);
		}
		else
		{
			value = BuffValue(battleDamage, enemyAction.Speed_);
		}
		if (battleDamage.Buff.BCKind_ == EBuffContinueKind.SpeedInc)
		{
			enemyAction.OnChangeSpeed(false, value);
		}
		else if (battleDamage.Buff.BCKind_ == EBuffContinueKind.SpeedDec_1 || battleDamage.Buff.BCKind_ == EBuffContinueKind.SpeedDec_2)
		{
			enemyAction.OnChangeSpeed(true, value);
		}
		else if (battleDamage.Buff.BCKind_ == EBuffContinueKind.SpeedStop_1 || battleDamage.Buff.BCKind_ == EBuffContinueKind.SpeedStop_2)
		{
			// A stop passes the current Speed_ itself as the amount to subtract.
			enemyAction.OnChangeSpeed(true, enemyAction.Speed_);
		}
	}

	/// <summary>
	/// Applies the speed change at once. ContinueTime_ 0 leaves it in place and in BuffList until
	/// something stops it. On expiry the speed resets to StartSpeed, and any remaining counterpart
	/// is reapplied from StartSpeed. A stop ending reapplies SpeedDec_2, and SpeedDec_2 ending
	/// reapplies SpeedStop_1, or else SpeedStop_2. The expiring entry is removed only afterwards.
	/// </summary>
	IEnumerator OnDelayChangeSpeed(SBattleDamage battleDamage)
	{
		BuffListAdd(battleDamage);
		OnChangeSpeed(battleDamage);
		if (battleDamage.Buff.ContinueTime_ != 0)
		{
			yield return new WaitForSeconds(battleDamage.Buff.ContinueTime_);
			enemyAction.Speed_ = enemyAction.StartSpeed;
			if (battleDamage.Buff.BCKind_ == EBuffContinueKind.SpeedStop_1 || battleDamage.Buff.BCKind_ == EBuffContinueKind.SpeedStop_2)
			{
				if (IsBuffListExist(EBuffContinueKind.SpeedDec_2))
				{
					SBattleDamage buff = BuffListFind(EBuffContinueKind.SpeedDec_2);
					if (buff != null)
					{
						OnChangeSpeed(buff, true);
					}
				}
			}
			else if (battleDamage.Buff.BCKind_ == EBuffContinueKind.SpeedDec_2)
			{
				if (IsBuffListExist(EBuffContinueKind.SpeedStop_1))
				{
					SBattleDamage buff = BuffListFind(EBuffContinueKind.SpeedStop_1);
					if (buff != null)
					{
						OnChangeSpeed(buff, true);
					}
				}
				else if (IsBuffListExist(EBuffContinueKind.SpeedStop_2))
				{
					SBattleDamage buff = BuffListFind(EBuffContinueKind.SpeedStop_2);
					if (buff != null)
					{
						OnChangeSpeed(buff, true);
					}
				}
			}

			BuffListRemove(battleDamage);
		}
	}

	IEnumerator OnDelayChangeDamage(SBattleDamage battleDamage)
	{
		BuffListAdd(battleDamage);
		if (battleDamage.Buff.ContinueTime_ != 0)
		{
			yield return new WaitForSeconds(battleDamage.Buff.ContinueTime_);
			BuffListRemove(battleDamage);
		}
	}

	/// <summary>
	/// The Teleport kinds move by BuffValue_ times 2.13, for example 10 becomes 21.3. TeleportStart
	/// calls OnChangeReback and ignores the value.
	/// </summary>
	void OnChangeTeleport(SBattleDamage battleDamage)
	{
		float value = battleDamage.Buff.BuffValue_ * 2.13f;
		if (battleDamage.Buff.BCKind_ == EBuffContinueKind.TeleportForward)
		{
			enemyAction.OnTelePort(true, value);
		}
		else if (battleDamage.Buff.BCKind_ == EBuffContinueKind.TeleportBack)
		{
			enemyAction.OnTelePort(false, value);
		}
		else if (battleDamage.Buff.BCKind_ == EBuffContinueKind.TeleportStart)
		{
			enemyAction.OnChangeReback();
		}
	}

	/// <summary>
	/// A rate adds a share of the current coins, truncated: Rate_ 0.5 on 45 coins adds 22.
	/// Otherwise BuffValue_ is added as a whole number.
	/// </summary>
	void OnChangeTreasure(SBattleDamage battleDamage)
	{
		bool yesOrNo = battleDamage.Buff.IsRate_;
		if (yesOrNo)
		{
			int Rate = (int)(battleDamage.Buff.Rate_ * enemyAction.Data_.SilverCoin_);
			enemyAction.Data_.SilverCoin_ += Rate;
		}
		else
		{
			enemyAction.Data_.SilverCoin_ += (int)battleDamage.Buff.BuffValue_;
		}
	}

	/// <summary>
	/// When the timer ends and the buff came from the Unyielding skill, an enemy left at zero HP
	/// now goes through OnDestroyEnemy. ContinueTime_ 0 keeps it active until OnDeleteHaloSkill or
	/// a replacement ends it.
	/// </summary>
	IEnumerator OnDelayUndead(SBattleDamage battleDamage)
	{
		BuffListAdd(battleDamage);
		if (battleDamage.Buff.ContinueTime_ != 0)
		{
			yield return new WaitForSeconds(battleDamage.Buff.ContinueTime_);
			BuffListRemove(battleDamage);
			if (battleDamage.Buff.EnemyBuff_ == EEnemySkillType.Unyielding)
			{
				if (enemyAction.HP == 0)
				{
					OnDestroyEnemy();
				}
			}
		}
	}

	IEnumerator OnDelayInvincible(SBattleDamage battleDamage)
	{
		BuffListAdd(battleDamage);
		if (battleDamage.Buff.ContinueTime_ != 0)
		{
			yield return new WaitForSeconds(battleDamage.Buff.ContinueTime_);
			BuffListRemove(battleDamage);
		}
	}

	IEnumerator OnDelayBuff(SBattleDamage battleDamage)
	{
		BuffListAdd(battleDamage);
		if (battleDamage.Buff.ContinueTime_ != 0)
		{
			yield return new WaitForSeconds(battleDamage.Buff.ContinueTime_);
			BuffListRemove(battleDamage);
		}
	}

	/// <summary>
	/// Immediate revival. It restarts movement and the health bar, and adds a trigger capsule
	/// collider if the enemy has none.
	/// </summary>
	void OnResurrection()
	{
		enemyAction.Action.OnMove();
		SetBloodShow();
		if (enemyAction.Collider_ == null)
		{
			enemyAction.Collider_ = enemyAction.Obj.AddComponent<CapsuleCollider>();
			enemyAction.Collider_.center = new Vector3(0.0f, 0.5f, 0.0f);
			enemyAction.Collider_.height = 2.0f;
			enemyAction.Collider_.radius = 0.5f;
			enemyAction.Collider_.isTrigger = true;
		}
	}

	/// <summary>
	/// Timed revival. The enemy is frozen at speed 0 for ContinueTime_ seconds, or only until the
	/// next step when that is not positive. It then resumes at StartSpeed, gets its health bar back
	/// and regains a collider if it has none.
	/// </summary>
	IEnumerator OnDelayResurrection(SBattleDamage battleDamage)
	{
		BuffListAdd(battleDamage);
		enemyAction.SetStop();
		enemyAction.Speed_ = 0;
		if (battleDamage.Buff.ContinueTime_ > 0)
		{
			yield return new WaitForSeconds(battleDamage.Buff.ContinueTime_);
		}
		enemyAction.SetResume();
		enemyAction.Speed_ = enemyAction.StartSpeed;
		enemyAction.Action.OnMove();
		SetBloodShow();
		BuffListRemove(battleDamage);
		if (enemyAction.Collider_ == null)
		{
			enemyAction.Collider_ = enemyAction.Obj.AddComponent<CapsuleCollider>();
			enemyAction.Collider_.center = new Vector3(0.0f, 0.5f, 0.0f);
			enemyAction.Collider_.height = 2.0f;
			enemyAction.Collider_.radius = 0.5f;
			enemyAction.Collider_.isTrigger = true;
		}
	}

	/// <summary>
	/// Hop in place. One tween rises BuffValue_ units over half of ContinueTime_, and a second one,
	/// delayed by that half, eases back down. Both tween components are destroyed after the full
	/// time. Example: ContinueTime_ 1 and BuffValue_ 2 rise 2 units in 0.5 s and land at 1 s.
	/// </summary>
	void OnChangePosition(SBattleDamage battleDamage)
	{
		Vector3 StartPos = enemyAction.Obj.transform.localPosition;
		Vector3 EndPos = StartPos;
		Vector3 MidPos = new Vector3(StartPos.x, StartPos.y + battleDamage.Buff.BuffValue_, StartPos.z);
		TweenPosition tList = AddToweenPosition(enemyAction.Obj, StartPos, MidPos, battleDamage.Buff.ContinueTime_ * 0.5f, 0f);
		if (tList != null)
			Destroy(tList, battleDamage.Buff.ContinueTime_);
		tList = AddToweenPosition(enemyAction.Obj, MidPos, EndPos, battleDamage.Buff.ContinueTime_ * 0.5f, battleDamage.Buff.ContinueTime_ * 0.5f, UITweener.Method.EaseIn);
		if (tList != null)
			Destroy(tList, battleDamage.Buff.ContinueTime_);
	}

	/// <summary>
	/// Sets the speed to BuffValue_ for ContinueTime_ and then restores StartSpeed, but keeps the
	/// entry in BuffList for another ContinueTime_. With ContinueTime_ 1.5, movement is affected
	/// for 1.5 s and the entry lasts 3 s.
	/// </summary>
	IEnumerator OnDelayRepelEnemy(SBattleDamage battleDamage)
	{
		BuffListAdd(battleDamage);
		enemyAction.Speed_ = battleDamage.Buff.BuffValue_;
		yield return new WaitForSeconds(battleDamage.Buff.ContinueTime_);
		enemyAction.Speed_ = enemyAction.StartSpeed;
		yield return new WaitForSeconds(battleDamage.Buff.ContinueTime_);
		BuffListRemove(battleDamage);
	}

	/// <summary>
	/// Halts the enemy while OnChangePosition plays the hop. When the time ends, movement resumes
	/// and the world height is set back to 0, undoing any tween drift.
	/// </summary>
	IEnumerator OnDelayChangePosition(SBattleDamage battleDamage)
	{
		BuffListAdd(battleDamage);
		enemyAction.Speed_=0;
		enemyAction.SetStop();
		OnChangePosition(battleDamage);
		yield return new WaitForSeconds(battleDamage.Buff.ContinueTime_);
		enemyAction.Speed_ = enemyAction.StartSpeed;
		enemyAction.SetResume();
		if (enemyAction.Obj != null)
		{
			enemyAction.Obj.transform.position = new Vector3(enemyAction.Obj.transform.position.x, 0, enemyAction.Obj.transform.position.z);
		}
		BuffListRemove(battleDamage);
	}

	/// <summary>
	/// Takes the enemy out of play: the model and collider are off, and the Idle status blocks the
	/// death path. The enemy leaves the object manager, and every tower and bullet aimed at it
	/// drops it as a target.
	/// </summary>
	void OnHideEnemy(SBattleDamage battleDamage)
	{
		if (Model != null)
		{
			Model.SetActive(false);
		}
		if (enemyAction.Obj.GetComponent<Collider>() != null)
		{
			enemyAction.Obj.GetComponent<Collider>().enabled = false;
		}
		enemyAction.Action.CurStatusType_ = EStatusType.Idle;
		//clear list
		CObjectDataManager.Instance().DeleteAction(enemyAction);
		OnHideEnemyEvent();
	}

	void OnHideEnemyEvent()
	{
		List<CTowerAction> towerList = CObjectDataManager.Instance().GetTowerAcitonList();
		List<CBulletAction> bulletList = CObjectDataManager.Instance().GetBulletAcitonList();
		for (int i = 0; i < towerList.Count; ++i)
		{
			towerList[i].AttackList.RemoveAttackObj(enemyAction.Obj);
			if (enemyAction.Obj == towerList[i].AimTarget)
			{
				towerList[i].AimTarget = null;
				towerList[i].attackTarget = null;
			}
		}
		for (int i = 0; i < bulletList.Count; i++)
		{
			if (enemyAction.Obj == bulletList[i].Target_)
			{
				bulletList[i].Target_ = null;
			}
		}
	}

	/// <summary>
	/// Hides for ContinueTime_ seconds, then reverses each step of OnHideEnemy: model, shadow,
	/// health bar, collider, movement and object manager registration. IsDelete_ is cleared so the
	/// enemy counts as live again.
	/// </summary>
	IEnumerator OnDelayHideEnemy(SBattleDamage battleDamage)
	{
		BuffListAdd(battleDamage);
		OnHideEnemy(battleDamage);
		yield return new WaitForSeconds(battleDamage.Buff.ContinueTime_);
		enemyAction.Speed_ = enemyAction.StartSpeed;
		if (Model != null)
		{
			Model.SetActive(true);
		}
		if (Shadow != null)
		{
			Shadow.SetActive(true);
		}
		SetBloodHide(true);
		if (enemyAction.Obj.GetComponent<Collider>() != null)
		{
			enemyAction.Obj.GetComponent<Collider>().enabled = true;
		}
		enemyAction.Action.OnMove();
		CObjectDataManager.Instance().AddAction(enemyAction);
		enemyAction.IsDelete_ = false;
		if (BuffList.Contains(battleDamage))
		{
			BuffList.Remove(battleDamage);
		}
	}

	IEnumerator OnDelayChangeMoveDirection(SBattleDamage battleDamage)
	{
		BuffListAdd(battleDamage);
		enemyAction.OnChangeRoadToward(false);
		yield return new WaitForSeconds(battleDamage.Buff.ContinueTime_);
		enemyAction.OnChangeRoadToward(true);
		BuffListRemove(battleDamage);
	}

	void OnIngulf(SBattleDamage battleDamage)
	{
		if (battleDamage.Buff.Obj != null)
		{
			enemyAction.IngulfCall(battleDamage.Buff.Obj);
		}
	}

	void SetBloodShow()
	{
		if (enemyAction.Blood != null)
		{
			enemyAction.Blood.SetActive(true);
		}
	}

	void SetBloodHide(bool action)
	{
		if (enemyAction.Blood != null)
		{
			enemyAction.Blood.SetActive(action);
		}
	}

	/// <summary>
	/// Ends a halo skill whose source has stopped. Entries with that skill type leave BuffList
	/// first, and then the matching coroutine is stopped. Removing GreatLordFate's undead state
	/// also kills an enemy already at zero HP. Stopping WarDrum resets the speed.
	/// </summary>
	void OnDeleteHaloSkill(EEnemySkillType skillType, CEnemyAction to)
	{
		if (to != enemyAction)
			return;
		if (IsBuffListExistByType(skillType))
		{
			BuffListRemoveByType(skillType);
		}
		switch (skillType)
		{
			case EEnemySkillType.Cure:
			case EEnemySkillType.HighCure:
				StopCoroutine("OnDelayChangeLife");
				break;
			case EEnemySkillType.GreatLordFate:
				StopCoroutine("OnDelayUndead");
				if (enemyAction.HP == 0)
				{
					OnDestroyEnemy();
				}
				break;
			case EEnemySkillType.WarDrum:
				StopCoroutine("OnDelayChangeSpeed");
				enemyAction.Speed_ = enemyAction.StartSpeed;
				break;
		}
	}

	/// <summary>
	/// Rate buffs scale the given attribute, for example Rate_ 0.2 on 500 gives 100. Flat buffs add
	/// a share of it to BuffValue_, for example 30 + 500 × 0.1 gives 80.
	/// </summary>
	float BuffValue(SBattleDamage battleDamage, float attribute)
	{
		if (battleDamage.Buff.IsRate_)
		{
			return battleDamage.Buff.Rate_ * attribute;
		}
		else
		{
			return battleDamage.Buff.BuffValue_ + attribute * battleDamage.Buff.SkillRate_;
		}
	}

	//加成buff触发时播的动画
	void OnPlaySkillHitBuff(CBuffData Buff)
	{
		// An effect prefab already showing on the enemy is not spawned again; a blank prefab name
		// gets past this check.
		if (!enemyAction.ExistEffect_.isExist(Buff.SkillHitPrefab_) || (enemyAction.ExistEffect_.isExist(Buff.SkillHitPrefab_) && Buff.SkillHitPrefab_.Equals(String.Empty)))
		{
			StartCoroutine(SetSkillToUI(Buff));
			CBuffAction CEffect = new CBuffAction(Buff.SkillHitPrefab_, Buff, enemyAction.Obj, Buff.Offset, Buff.Angle);
			enemyAction.ExistEffect_.AddEffect(Buff.SkillHitPrefab_);
		}
	}

	//加成buff持续buff时播的动画
	void OnPlaySkillContiBuff(CBuffData Buff)
	{
		// With no interval the effect spawns once. Otherwise SkillContiBuff respawns it every
		// interval.
		if (!enemyAction.ExistEffect_.isExist(Buff.SkillContiPrefab_) || (enemyAction.ExistEffect_.isExist(Buff.SkillContiPrefab_) && Buff.SkillContiPrefab_.Equals(String.Empty)))
		{
			if (Buff.IntervalTime_ == 0)
			{
				StartCoroutine(SetSkillToUI(Buff));
				CBuffAction CEffect = new CBuffAction(Buff.SkillContiPrefab_, Buff, enemyAction.Obj, Buff.Offset, Buff.Angle);
				enemyAction.ExistEffect_.AddEffect(Buff.SkillContiPrefab_);
			}
			else
			{
				StartCoroutine(SkillContiBuff(Buff));
			}
		}
	}

	/// <summary>
	/// ContinueTime_ 0 is treated as 9999 seconds. The effect name is removed from ExistEffect_
	/// after each interval and added again on the next pass, for example ContinueTime_ 3 with
	/// IntervalTime_ 1 spawns it three times.
	/// </summary>
	IEnumerator SkillContiBuff(CBuffData Buff)
	{
		float cTime = Buff.ContinueTime_;
		if (cTime == 0)
		{
			cTime = 9999;
		}
		float nTime = 0;
		while (nTime < cTime)
		{
			StartCoroutine(SetSkillToUI(Buff));
			CBuffAction CEffect = new CBuffAction(Buff.SkillContiPrefab_, Buff, enemyAction.Obj, Buff.Offset, Buff.Angle);
			enemyAction.ExistEffect_.AddEffect(Buff.SkillContiPrefab_);
			yield return new WaitForSeconds(Buff.IntervalTime_);
			enemyAction.ExistEffect_.RemoveEffect(Buff.SkillContiPrefab_);
			nTime += Buff.IntervalTime_;
		}
	}

	/// <summary>
	/// A Resurrection buff's icon appears only after its full ContinueTime_. Other timed buffs wait
	/// one frame, and untimed ones show at once. AttributeImmune also reports its icon on the
	/// source action.
	/// </summary>
	IEnumerator SetSkillToUI(CBuffData Buff)
	{
		if (Buff.ContinueTime_ > 0)
		{
			if (Buff.BCKind_ == EBuffContinueKind.Resurrection)
			{
				yield return new WaitForSeconds(Buff.ContinueTime_);
			}
			else
			{
				yield return null;
			}
		}
		if (Buff.EnemyBuff_ != EEnemySkillType.None)
		{
			Messenger.Broadcast<EEnemySkillType, CObject>(EEnemyEventType.EN_ENEMY_SKILL_TO_UI, Buff.EnemyBuff_, enemyAction);
			if (Buff.EnemyBuff_ == EEnemySkillType.AttributeImmune)
			{
				if (Buff.FromAction_ != null)
				{
					Messenger.Broadcast<EEnemySkillType, CObject>(EEnemyEventType.EN_ENEMY_SKILL_TO_UI, Buff.EnemyBuff_, Buff.FromAction_);
				}
			}

		}
	}

	/// <summary>
	/// Adds a new TweenPosition component on each call rather than reusing one; the caller must
	/// destroy it. Returns null when obj is null.
	/// </summary>
	TweenPosition AddToweenPosition(GameObject obj, Vector3 from, Vector3 to, float duration, float delay, UITweener.Method method = UITweener.Method.EaseOut, UITweener.Style style = UITweener.Style.Once)
	{
		if (obj != null)
		{
			TweenPosition tList = obj.AddComponent<TweenPosition>();
			if (tList != null)
			{
				tList.from = from;
				tList.to = to;
				tList.method = method;
				tList.style = style;
				tList.duration = duration;
				tList.delay = delay;
				tList.enabled = true;
				return tList;
			}
		}
		return null;
	}

	bool IsBuffListExist(EBuffContinueKind kind)
	{
		for (int i = 0; i < BuffList.Count; i++)
		{
			if (BuffList[i].Buff.BCKind_ == kind)
				return true;
		}
		return false;
	}

	bool IsBuffListExistByType(EEnemySkillType type)
	{
		for (int i = 0; i < BuffList.Count; i++)
		{
			if (BuffList[i].Buff.EnemyBuff_ == type)
				return true;
		}
		return false;
	}

	SBattleDamage BuffListFind(EBuffContinueKind kind)
	{
		for (int i = 0; i < BuffList.Count; i++)
		{
			if (BuffList[i].Buff.BCKind_ == kind)
				return BuffList[i];
		}
		return null;
	}

	/// <summary>
	/// Adding an entry that is already in the list has no effect, so a buff is never stored twice.
	/// </summary>
	void BuffListAdd(SBattleDamage battleDamage)
	{
		if (!BuffList.Contains(battleDamage))
			BuffList.Add(battleDamage);
	}

	void BuffListRemove(SBattleDamage battleDamage)
	{
		if (BuffList.Contains(battleDamage))
			BuffList.Remove(battleDamage);
	}

	/// <summary>
	/// Matches are collected first and removed afterwards, so BuffList is not modified while it is
	/// being scanned.
	/// </summary>
	void BuffListRemoveByType(EEnemySkillType type)
	{
		List<SBattleDamage> removeList = new List<SBattleDamage>();
		for (int i = 0; i < BuffList.Count; i++)
		{
			if (BuffList[i].Buff.EnemyBuff_ == type)
			{
				if (!removeList.Contains(BuffList[i]))
				{
					removeList.Add(BuffList[i]);
				}
			}
		}
		for (int i = 0; i < removeList.Count; i++)
		{
			BuffListRemove(removeList[i]);
		}
	}

	/// <summary>
	/// The Dead or Idle guard makes repeated calls do nothing. If CEnemySkillInit has a dead-state
	/// skill for this enemy, drops and credits are skipped and isDead stays false. Otherwise it
	/// pays drops by enemy type, with 0 as the third broadcast value, drops energy if flagged, pays
	/// any AddGold bonus and credits the killing tower. The health bar, path and death animation
	/// are handled on both paths.
	/// </summary>
	void OnDestroyEnemy()
	{
		if (enemyAction.Action.CurStatusType_ == EStatusType.Dead || enemyAction.Action.CurStatusType_ == EStatusType.Idle)
			return;

		if (CEnemySkillInit.Instance().IsExistInDeadInit(enemyAction))
		{
			isDead = false;
		}
		else
		{
			if (CEnemySkillInit.Instance().AfterDeadInit(enemyAction))
			{
				enemyAction.CurSkillUseNum_++;
			}
			if (enemyAction.Data_.templete_.EnemyType_ == EnemyType.EnemyBoss || enemyAction.Data_.templete_.EnemyType_ == EnemyType.TowerBoss)
			{
				Messenger.Broadcast<int, GameObject, int>(EBossEventType.EN_BOSS_DROPOUT, enemyAction.Data_.SilverCoin_, enemyAction.Obj, 0);
			}
			else if (enemyAction.Data_.templete_.EnemyType_ == EnemyType.RandomBoss)
			{
				Messenger.Broadcast<int, GameObject, int>(EBossEventType.EN_RANDOMBOSS_DROPOUT, enemyAction.Data_.SilverCoin_, enemyAction.Obj, 0);
			}
			else if (enemyAction.Data_.templete_.EnemyType_ == EnemyType.Normal_Creeps || enemyAction.Data_.templete_.EnemyType_ == EnemyType.Strong_Creeps)
			{
				Messenger.Broadcast<int, GameObject, int>(EEnemyEventType.EN_ENEMY_DROPOUT, enemyAction.Data_.SilverCoin_, enemyAction.Obj, 0);
			}
			if (enemyAction.IsGetEnergy_)
			{
				Messenger.Broadcast<int, Vector3>(EEnemyEventType.EN_ENEMY_DROPOUT_ENERGY, 1, enemyAction.Obj.transform.position);
			}
			OnDeadIsAddGold(LastBattle.FromAction);

			if (LastBattle.FromAction is CTowerAction)
			{
				CTowerAction tower = (CTowerAction)LastBattle.FromAction;
				if (tower != null)
				{
					CGameSceneControl.Instance().AddTowerKillNumber(tower.Data.GetTemplete().ID_);
				}
			}
			isDead = true;
		}
		SetBloodHide(false);
		enemyAction.EndPathDead();
		enemyAction.Action.OnDead(1f);
	}

	/// <summary>
	/// Pays one extra drop, with 2 as the third broadcast value, when an AddGold buff from the
	/// killer is active. Only the first such entry counts, and RandomBoss uses the boss event here.
	/// </summary>
	void OnDeadIsAddGold(CObject action)
	{
		for (int i = 0; i < BuffList.Count; i++)
		{
			if (BuffList[i].FromAction == action)
			{
				if (BuffList[i].Buff.BCKind_ == EBuffContinueKind.AddGold)
				{
					if (enemyAction.Data_.templete_.EnemyType_ == EnemyType.EnemyBoss || enemyAction.Data_.templete_.EnemyType_ == EnemyType.TowerBoss || enemyAction.Data_.templete_.EnemyType_ == EnemyType.RandomBoss)
					{
						Messenger.Broadcast<int, GameObject, int>(EBossEventType.EN_BOSS_DROPOUT, enemyAction.Data_.SilverCoin_, enemyAction.Obj, 2);
					}
					else if (enemyAction.Data_.templete_.EnemyType_ == EnemyType.Normal_Creeps || enemyAction.Data_.templete_.EnemyType_ == EnemyType.Strong_Creeps)
					{
						Messenger.Broadcast<int, GameObject, int>(EEnemyEventType.EN_ENEMY_DROPOUT, enemyAction.Data_.SilverCoin_, enemyAction.Obj, 2);
					}
					return;
				}
			}
		}
	}

	/// <summary>
	/// Acts on the isDead value left by OnDestroyEnemy, so it has to run after that call. It either
	/// destroys the enemy or starts its dead-state skill through InDeadInit.
	/// </summary>
	public void OnDeadCompleteHandleEvent()
	{
		if (isDead)
		{
			enemyAction.DestroyEnemy();
		}
		else
		{
			if (CEnemySkillInit.Instance().InDeadInit(enemyAction))
			{
				enemyAction.CurSkillUseNum_ += 1;
			}
		}
	}

	void OnDisable()
	{
		Messenger.RemoveListener<SBattleDamage>(OnGetTowerSkillBuff, ETowerEventType.EN_TOWER_SKILL_BUFF);
		Messenger.RemoveListener<SBattleDamage>(OnGetEnemySkillBuff, EEnemyEventType.EN_ENEMY_SKILL_BUFF);
		Messenger.RemoveListener<EEnemySkillType, CEnemyAction>(OnDeleteHaloSkill, EEnemyEventType.EN_ENEMY_DELETE_HALOSKILL);
	}
}
