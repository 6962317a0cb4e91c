/*
 * Moves one enemy along a list of scene path points and handles its health, speed, death and
 * removal. The constructor copies the template data, sets how many times the skill can be used,
 * builds a reversed copy of the path and transfer list, and calls InitObj.
 * DownloadCompleteHandleEvent then sets up the loaded object and calls InitData to fill HP and
 * speed. While the enemy is not dead or stopped, Update walks forward with GotoPath when speed is
 * positive, or backward with RepelGotoPath when it is negative. iCurPathPoint_, Distance and
 * TotalDistance are shared with OnTelePort and OnChangeRoadToward, which swaps Path_ and
 * TransPointList_ between the original and reversed lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Calratec
{
	public class CEnemyAction : CObject, ResourceDownLoadInterface
	{
		public float StartSpeed;

		public float Speed_;

		public float EnemySpeed;

		public int HP;

		public int HPMax;

		public GameObject Blood;

		public int iCurPathPoint_;

		/// <summary>
		/// Stays at 100 until GetRemainDistance first stores the path length left to the last
		/// point.
		/// </summary>
		public float RemainDistance = 100f;

		/// <summary>
		/// Summed length of the segments already passed: it grows when moving forward and shrinks
		/// when moving back. TotalDistance adds the part of the current segment to it.
		/// </summary>
		private float Distance;

		public float TotalDistance;

		/// <summary>
		/// Total length of the original path, summed once in the constructor.
		/// </summary>
		public float AllDistance;

		/// <summary>
		/// The constructor replaces this with a clone of the given data, while StartData_ keeps the
		/// passed object.
		/// </summary>
		public CEnemyData Data_ = new CEnemyData();

		public bool IsGetEnergy_;

		public bool isSealPlay;

		public bool isFlashPlay;

		public CAction Action;

		public CEnemyData StartData_;

		public CEnemySkillData SkillData_;

		public EEnemySkillType SkillType_;

		public int AllSkillUseNum_;

		public int CurSkillUseNum_;

		private CEnemySkillManager SkillManager_;

		public Transform Root_;

		public List<CScenePath> Path_;

		/// <summary>
		/// The same list object as Path_ at construction; OnChangeRoadToward restores it when
		/// facing forward again.
		/// </summary>
		public List<CScenePath> OlePath_;

		public List<int> TransPointList_;

		public List<int> OldTransPointList_;

		public string Name_;

		/// <summary>
		/// The path in reverse order, with each horizontal flag flipped, used while IsForward_ is
		/// false.
		/// </summary>
		public List<CScenePath> NewPath_ = new List<CScenePath>();

		/// <summary>
		/// The transfer indices in reverse order. IsTrueJumpPoint compares list references, so this
		/// must stay a different object from OldTransPointList_.
		/// </summary>
		public List<int> NewTransPointList_ = new List<int>();

		private bool IsForward_ = true;

		public bool IsStop_;

		/// <summary>
		/// Set by IngulfCall. It lets Update keep moving the enemy whatever its height or speed
		/// sign, and makes OnPathOver remove it.
		/// </summary>
		public bool IsClosedIn;

		public CapsuleCollider Collider_;

		public int EnemyExistNum_;

		/// <summary>
		/// Needs a scene object named EnemyRoot. At least two path points are needed later, because
		/// InitData and other methods read Path_[1].
		/// </summary>
		public CEnemyAction(CEnemyData data, int number, Vector3 position, bool isgetenegry, List<CScenePath> path, List<int> translist, int type = 1)
		{
			EnemyExistNum_ = number;
			Name_ = ISingleton<CObjectDataManager>.Instance().GetEnemyCount().ToString();
			StartData_ = data;
			Data_ = data.Clone();
			SkillType_ = (EEnemySkillType)data.templete_.SkillId_;
			SkillData_ = ISingleton<CEnemySkillConfig>.Instance().GetEnemySkillByItemID(data.templete_.SkillId_);
			if (SkillData_ != null)
			{
				AllSkillUseNum_ = SkillData_.TriggerNumber_;
				if (SkillType_ == EEnemySkillType.Shield || SkillType_ == EEnemySkillType.HighShield)
				{
					if (SkillData_.ParameterList_.Count > 0)
					{
						// Shield uses are the smaller of the current wave and the first parameter.
						// For example, parameter 5 and wave 3 give 3 uses, and wave 7 gives 5.
						AllSkillUseNum_ = ((ISingleton<CGameSceneControl>.Instance().iWave >= (int)SkillData_.ParameterList_[0]) ? ((int)SkillData_.ParameterList_[0]) : ISingleton<CGameSceneControl>.Instance().iWave);
					}
				}
				else if (SkillType_ == EEnemySkillType.AttributeImmune)
				{
					// Picks a one-character prefix from the defense attribute. If no case matches,
					// text stays null and the name is left unchanged, because concatenating null
					// with a string gives the string.
					string text = null;
					switch (Data_.templete_.Attribute_)
					{
					case EDefenseAttribute.EN_ATTRIBUTE_JIN:
						text = "金";
						break;
					case EDefenseAttribute.EN_ATTRIBUTE_MU:
						text = "木";
						break;
					case EDefenseAttribute.EN_ATTRIBUTE_TU:
						text = "土";
						break;
					case EDefenseAttribute.EN_ATTRIBUTE_SHUI:
						text = "水";
						break;
					case EDefenseAttribute.EN_ATTRIBUTE_HUO:
						text = "火";
						break;
					case EDefenseAttribute.EN_ATTRIBUTE_YAO:
						text = "仙";
						break;
					}
					SkillData_.Name_ = text + SkillData_.Name_;
				}
			}
			// This instance implements ResourceDownLoadInterface, so it is its own
			// DownloadCompleteHandleEvent target.
			Interface_ = this;
			IsGetEnergy_ = isgetenegry;
			GameObject gameObject = GameObject.Find("EnemyRoot");
			Root_ = gameObject.transform;
			ResourceName = data.templete_.PrefabName_;
			SkinName = data.templete_.SkinName_;
			initPosition = position;
			DownloadType = type;
			Path_ = path;
			// Both fields refer to the same list, so OnChangeRoadToward can switch back by
			// reference.
			OlePath_ = path;
			// Walks the path from last to first, so NewPath_ is reversed. AllDistance adds each
			// segment once: for points at x = 0, 3, 7, NewPath_ is 7, 3, 0 and AllDistance is 4 +
			// 3 = 7.
			for (int num = Path_.Count - 1; num >= 0; num--)
			{
				CScenePath cScenePath = new CScenePath();
				cScenePath.bIsHorizontal_ = !Path_[num].bIsHorizontal_;
				if (num > 0)
				{
					float num2 = Mathf.Abs(Vector3.Distance(Path_[num].pos, Path_[num - 1].pos));
					AllDistance += num2;
				}
				cScenePath.pos = Path_[num].pos;
				NewPath_.Add(cScenePath);
			}
			TransPointList_ = translist;
			OldTransPointList_ = translist;
			if (translist.Count > 0)
			{
				// Reversing changes which element of each pair sits at an even index. For example,
				// [2, 3, 5, 6] becomes [6, 5, 3, 2], which is why the jump checks read index
				// parity the opposite way on this list.
				for (int num3 = translist.Count - 1; num3 >= 0; num3--)
				{
					int item = translist[num3];
					NewTransPointList_.Add(item);
				}
			}
			else
			{
				NewTransPointList_ = new List<int>();
			}
			InitObj();
		}

		/// <summary>
		/// Runs once Obj exists, and must come before any Update, because it sets Action and
		/// SkillManager_. It also places the object on the first path point.
		/// </summary>
		public void DownloadCompleteHandleEvent()
		{
			Obj.name = Name_;
			Obj.transform.parent = Root_;
			Obj.transform.localScale = new Vector3(Data_.templete_.ModelScale_, Data_.templete_.ModelScale_, Data_.templete_.ModelScale_);
			Obj.transform.position = Path_[0].pos;
			Obj.layer = LayerMask.NameToLayer("layer_enemy");
			Obj.tag = "Enemy";
			Collider_ = Obj.AddComponent<CapsuleCollider>();
			Collider_.center = new Vector3(0f, 0.5f, 0f);
			Collider_.height = 2f;
			Collider_.radius = 0.5f;
			Collider_.isTrigger = true;
			ParticleScaler component = Obj.GetComponent<ParticleScaler>();
			if (component != null)
			{
				component.particleScale = Data_.templete_.ModelScale_;
			}
			// A kinematic rigidbody lets the trigger capsule report contacts while the movement
			// stays driven by Translate.
			Rigidbody rigidbody = Obj.AddComponent<Rigidbody>();
			rigidbody.isKinematic = true;
			SkillManager_ = Obj.AddComponent<CEnemySkillManager>();
			SkillManager_.enemyAction = this;
			Action = Obj.GetComponent<CAction>();
			if (Action == null)
			{
				Action = Obj.AddComponent<CAction>();
			}
			// A finished death animation goes to the skill manager, and a finished attack removes
			// the enemy.
			Action.OnDeadDelegete_ = SkillManager_.OnDeadCompleteHandleEvent;
			Action.OnAttackDelegete_ = OnAttackCompleteHandleEvent;
			// Enemies that carry energy get an effect parented under their Model child, at zero
			// local offset and unit scale.
			if (IsGetEnergy_)
			{
				GameObject gameObject = Obj.transform.FindChild("Model").gameObject;
				if (gameObject != null)
				{
					GameObject gameObject2 = UnityEngine.Object.Instantiate(ISingleton<CSceneResourceDataManager>.Instance().GetAssetBundleObj("prefab_Effect_Monster_peach_continue")) as GameObject;
					gameObject2.transform.parent = gameObject.transform;
					gameObject2.transform.localScale = Vector3.one;
					gameObject2.transform.localPosition = Vector3.zero;
				}
			}
			// Records the first sighting of each template ID. Only IDs 206–299 or above 400 also
			// raise the new-enemy event, so 250 and 401 do and 300 does not.
			if (!CGameData.Instance().IsGetLookEnemy(Data_.templete_.ID_))
			{
				CGameData.Instance().AddLookEnemy(Data_.templete_.ID_);
				if (Data_.templete_.ID_ > 205 && Data_.templete_.ID_ < 300 || Data_.templete_.ID_ > 400)
				{
					ISingleton<CSystemEnemyComeDataManager>.Instance().SetEnemyID(Data_.templete_);
					Messenger.Broadcast(ESystemEventType.EN_NEW_ENEMY_COMMING);
				}
			}
			// IDs 301–499 queue the boss panel on every spawn, not only on the first sighting.
			if (Data_.templete_.ID_ > 300 && Data_.templete_.ID_ < 500)
			{
				ISingleton<CSystemEnemyComeDataManager>.Instance().SetEnemyID(Data_.templete_);
				ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Game, EUIWindowID.EN_UIWID_BOSSCOME_PANEL);
			}
			InitData();
		}

		/// <summary>
		/// HP starts full. Speed_ is the template speed times SCENE_ITEM_WIDTH, and StartSpeed
		/// keeps it so RepelGotoPath and OnPathStrat can restore it later.
		/// </summary>
		public void InitData()
		{
			if (Data_ != null)
			{
				HPMax = Data_.Hp_;
				HP = HPMax;
				Speed_ = Data_.templete_.Speed_ * CGlobleConfig.SCENE_ITEM_WIDTH;
				StartSpeed = Speed_;
			}
			if (Path_[0] != null)
			{
				if (Path_[0].bIsHorizontal_)
				{
					EnemySpeed = Time.deltaTime * Speed_ * CGlobleConfig.BASE_PARAM;
				}
				else
				{
					EnemySpeed = Time.deltaTime * Speed_;
				}
				Obj.transform.position = Path_[0].pos;
				iCurPathPoint_ = 0;
				Obj.transform.LookAt(Path_[1].pos);
			}
			Action.OnMove();
		}

		public override void Update()
		{
			// Movement needs an exact height of 0, so an enemy lifted off the ground pauses until
			// it lands, unless it is closed in. When Speed_ is exactly 0, neither branch runs.
			if (Action.CurStatusType_ != EStatusType.Dead && !IsStop_)
			{
				if (Speed_ > 0f && Obj.transform.position.y == 0f || IsClosedIn)
				{
					GotoPath();
				}
				else if (Speed_ < 0f && Obj.transform.position.y == 0f)
				{
					RepelGotoPath();
				}
			}
		}

		/// <summary>
		/// A segment counts as finished when the distance from its start point reaches the segment
		/// length. The enemy then snaps to the next point, so overshoot is dropped. For example, on
		/// a 5-unit segment, reaching 5.1 units moves the index on and places the enemy exactly on
		/// the point.
		/// </summary>
		public void GotoPath()
		{
			if (iCurPathPoint_ < Path_.Count)
			{
				float num = Vector3.Distance(Obj.transform.position, Path_[iCurPathPoint_].pos);
				if (iCurPathPoint_ < Path_.Count - 1)
				{
					if (num >= Vector3.Distance(Path_[iCurPathPoint_].pos, Path_[iCurPathPoint_ + 1].pos))
					{
						iCurPathPoint_++;
						// When the new point begins a transfer pair, the index moves one more
						// step, so the enemy appears at the pair's other point without walking
						// between them.
						if (IsTrueJumpPoint(iCurPathPoint_))
						{
							iCurPathPoint_++;
						}
						Obj.transform.position = Path_[iCurPathPoint_].pos;
						if (iCurPathPoint_ < Path_.Count - 1)
						{
							Obj.transform.LookAt(Path_[iCurPathPoint_ + 1].pos);
							if (iCurPathPoint_ > 0)
							{
								// Adds the length of the segment that ends at the new point, or
								// subtracts it on the reversed path. Returning to point 0 resets
								// the sum.
								if (IsForward_)
								{
									Distance += Vector3.Distance(Path_[iCurPathPoint_ - 1].pos, Path_[iCurPathPoint_].pos);
								}
								else
								{
									Distance -= Vector3.Distance(Path_[iCurPathPoint_ - 1].pos, Path_[iCurPathPoint_].pos);
								}
							}
							else
							{
								Distance = 0f;
							}
						}
						else
						{
							// Arriving on the last point ends the path at once.
							OnPathOver();
						}
					}
					else
					{
						// The next point's horizontal flag decides whether BASE_PARAM scales this
						// frame's step.
						if (Path_[iCurPathPoint_ + 1].bIsHorizontal_)
						{
							EnemySpeed = Time.deltaTime * Speed_;
							Obj.transform.Translate(Vector3.forward * EnemySpeed);
						}
						else
						{
							EnemySpeed = Time.deltaTime * Speed_ * CGlobleConfig.BASE_PARAM;
							Obj.transform.Translate(Vector3.forward * EnemySpeed);
						}
						if (iCurPathPoint_ < Path_.Count)
						{
							// Adds how far the enemy is into the current segment, measured from
							// its start point going forward and from its end point going backward.
							if (IsForward_)
							{
								TotalDistance = Distance + Vector3.Distance(Obj.transform.position, Path_[iCurPathPoint_].pos);
							}
							else
							{
								TotalDistance = Distance + Vector3.Distance(Obj.transform.position, Path_[iCurPathPoint_ + 1].pos);
							}
						}
					}
					// Updated every frame, whether the enemy moved or snapped to a point.
					GetRemainDistance(iCurPathPoint_);
					return;
				}
				OnPathOver();
			}
			else
			{
				DestroyEnemy();
			}
		}

		/// <summary>
		/// Speed_ is negative here, so Translate moves the enemy backward while it still faces the
		/// next point. Progress is measured back from the next point, so iCurPathPoint_ + 1 must be
		/// a valid index.
		/// </summary>
		public void RepelGotoPath()
		{
			if (iCurPathPoint_ < Path_.Count)
			{
				float num = Vector3.Distance(Obj.transform.position, Path_[iCurPathPoint_ + 1].pos);
				if (num >= Vector3.Distance(Path_[iCurPathPoint_].pos, Path_[iCurPathPoint_ + 1].pos))
				{
					// Stepping back past point 0 puts the enemy on the start. A jump point is
					// skipped in the same way as in GotoPath.
					iCurPathPoint_--;
					if (iCurPathPoint_ < 0)
					{
						OnPathStrat();
					}
					else
					{
						if (IsTrueJumpPoint(iCurPathPoint_))
						{
							iCurPathPoint_--;
							if (iCurPathPoint_ < 0)
							{
								OnPathStrat();
								return;
							}
						}
						Obj.transform.position = Path_[iCurPathPoint_ + 1].pos;
						Obj.transform.LookAt(Path_[iCurPathPoint_ + 1].pos);
						// One backward segment is enough to end the push: speed goes back to its
						// starting value.
						Speed_ = StartSpeed;
					}
				}
				else if (Path_[iCurPathPoint_ + 1].bIsHorizontal_)
				{
					EnemySpeed = Time.deltaTime * Speed_;
					Obj.transform.Translate(Vector3.forward * EnemySpeed);
				}
				else
				{
					EnemySpeed = Time.deltaTime * Speed_ * CGlobleConfig.BASE_PARAM;
					Obj.transform.Translate(Vector3.forward * EnemySpeed);
				}
			}
			else
			{
				DestroyEnemy();
			}
		}

		/// <summary>
		/// Distance to the next point plus all later segments. For segments 3, 4 and 5 long, with
		/// the enemy 1 unit before point 1 while at point 0, the sum is 1 + 4 + 5 = 10. On the last
		/// point the old value stays.
		/// </summary>
		private void GetRemainDistance(int point)
		{
			if (point < Path_.Count - 2)
			{
				float num = 0f;
				for (int i = point; i < Path_.Count - 2; i++)
				{
					num += Vector3.Distance(Path_[i + 1].pos, Path_[i + 2].pos);
				}
				RemainDistance = Vector3.Distance(Obj.transform.position, Path_[point + 1].pos) + num;
			}
			else if (point < Path_.Count - 1)
			{
				RemainDistance = Vector3.Distance(Obj.transform.position, Path_[point + 1].pos);
			}
		}

		private void OnPathStrat()
		{
			Obj.transform.position = Path_[0].pos;
			iCurPathPoint_ = 0;
			Obj.transform.LookAt(Path_[1].pos);
			Speed_ = StartSpeed;
		}

		/// <summary>
		/// Time-limited scenes loop enemies back to index 0. Closed-in enemies are removed, with a
		/// full-health event for bosses. Forward enemies damage the crystal by their template
		/// HurtValue_ and are removed. Reversed enemies turn forward again.
		/// </summary>
		public virtual void OnPathOver()
		{
			if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneType == ESceneType.EN_SCENE_LIMITTIME && !IsClosedIn)
			{
				OnReStartRoad();
			}
			else if (IsClosedIn)
			{
				if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneType != ESceneType.EN_SCENE_FORTMODE && (Data_.templete_.EnemyType_ == EnemyType.EnemyBoss || Data_.templete_.EnemyType_ == EnemyType.TowerBoss))
				{
					Messenger.Broadcast(EBossEventType.EN_BOSS_HURT_EVNET, HPMax, HPMax);
				}
				if (IsGetEnergy_)
				{
					Messenger.Broadcast(EEnemyEventType.EN_ENEMY_DROPOUT_ENERGY, 1, Obj.transform.position);
				}
				EndPathDead();
				DestroyEnemy();
			}
			else if (IsForward_)
			{
				Messenger.Broadcast<int>(ECrystalEventType.EN_ENEMY_ATTACK_CRYSTAL, StartData_.templete_.HurtValue_);
				EndPathDead();
				DestroyEnemy();
			}
			else
			{
				OnChangeRoadToward(true);
			}
		}

		/// <summary>
		/// Which list is active is found by reference. On the original list an even index matches
		/// when back is false and an odd index when back is true; the reversed list swaps these.
		/// For example, with [2, 3] original, 2 matches forward and 3 matches backward.
		/// </summary>
		public bool IsThisPointJumpPoint(int value, bool back = true)
		{
			for (int i = 0; i < TransPointList_.Count; i++)
			{
				if (value == TransPointList_[i])
				{
					if (TransPointList_ == OldTransPointList_)
					{
						if (i % 2 == 0 && !back)
						{
							return true;
						}
						if (i % 2 == 1 && back)
						{
							return true;
						}
					}
					if (TransPointList_ == NewTransPointList_)
					{
						if (i % 2 == 1 && !back)
						{
							return true;
						}
						if (i % 2 == 0 && back)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Gives the same result as IsThisPointJumpPoint(value, false).
		/// </summary>
		public bool IsTrueJumpPoint(int value)
		{
			for (int i = 0; i < TransPointList_.Count; i++)
			{
				if (value == TransPointList_[i])
				{
					if (TransPointList_ == OldTransPointList_ && i % 2 == 0)
					{
						return true;
					}
					if (TransPointList_ == NewTransPointList_ && i % 2 == 1)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The first hit at full HP creates the health bar, choosing the boss event for the three
		/// boss types. Damage clamps at 0 and plays the death voice: HP 30 hit by 50 gives 0.
		/// Damage of 0 or less leaves HP unchanged.
		/// </summary>
		public void OnChangeLife(bool isReduce, int value)
		{
			if (isReduce)
			{
				ISingleton<CGameSceneControl>.Instance().BattleData.SetAttackValue(value);
				if (HP == HPMax)
				{
					if (Data_.templete_.EnemyType_ == EnemyType.EnemyBoss || Data_.templete_.EnemyType_ == EnemyType.TowerBoss || Data_.templete_.EnemyType_ == EnemyType.RandomBoss)
					{
						Messenger.Broadcast<CObject>(EBossEventType.EN_BOSS_CREATE_BLOOD, this);
						Blood = ISingleton<CBattleBloodDataManager>.instance.GetGameObjectByAction(this);
					}
					else
					{
						Messenger.Broadcast<CObject>(EEnemyEventType.EN_ENEMY_CREATE_BLOOD, this);
						Blood = ISingleton<CBattleBloodDataManager>.instance.GetGameObjectByAction(this);
					}
				}
				if (value > 0)
				{
					if (HP > 0)
					{
						if (value < HP)
						{
							HP -= value;
						}
						else
						{
							HP = 0;
							ISingleton<CAudioManager>.Instance().PlayDeadVioce(Data_.templete_.DeadVoice_);
						}
					}
					else
					{
						HP = 0;
						ISingleton<CAudioManager>.Instance().PlayDeadVioce(Data_.templete_.DeadVoice_);
					}
					if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneType != ESceneType.EN_SCENE_FORTMODE && (Data_.templete_.EnemyType_ == EnemyType.EnemyBoss || Data_.templete_.EnemyType_ == EnemyType.TowerBoss))
					{
						Messenger.Broadcast(EBossEventType.EN_BOSS_HURT_EVNET, HPMax, HP);
					}
				}
			}
			else
			{
				// Healing clamps to HPMax: HPMax 100, HP 90, heal 20 gives 100.
				if (value + HP > HPMax)
				{
					HP = HPMax;
				}
				else
				{
					HP += value;
				}
				if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneType != ESceneType.EN_SCENE_FORTMODE && (Data_.templete_.EnemyType_ == EnemyType.EnemyBoss || Data_.templete_.EnemyType_ == EnemyType.TowerBoss))
				{
					Messenger.Broadcast(EBossEventType.EN_BOSS_HURT_EVNET, HPMax, HP);
				}
			}
		}

		/// <summary>
		/// Slowing never goes below 0 (speed 3 reduced by 5 gives 0), while speeding up has no
		/// upper limit.
		/// </summary>
		public void OnChangeSpeed(bool isReduce, float value)
		{
			if (isReduce)
			{
				if (Speed_ > value)
				{
					Speed_ -= value;
				}
				else
				{
					Speed_ = 0f;
				}
			}
			else
			{
				Speed_ += value;
			}
		}

		/// <summary>
		/// Moves the enemy by value along the path in either direction. TotalDistance is shifted
		/// straight away and does not go below 0 going backward.
		/// </summary>
		public void OnTelePort(bool isForward, float value)
		{
			int num = iCurPathPoint_;
			if (isForward)
			{
				TotalDistance += value;
			}
			else
			{
				TotalDistance -= value;
				if (TotalDistance < 0f)
				{
					TotalDistance = 0f;
				}
			}
			if (isForward)
			{
				// Each pass uses up the distance to the next point. For example, 2 units from the
				// next point with value 5, it spends 2, lands on that point, and carries 3 into
				// the next segment. Running past the end calls OnPathOver.
				for (; num < Path_.Count - 1; num = iCurPathPoint_)
				{
					float num2 = Vector3.Distance(Obj.transform.position, Path_[num + 1].pos);
					if (value <= num2)
					{
						// The remaining move is applied on one axis only: z for horizontal
						// segments and x otherwise, with the sign taken from which point lies
						// further along.
						if ((IsThisPointJumpPoint(num) && Path_[num].bIsHorizontal_) || (!IsThisPointJumpPoint(num, false) && Path_[num].bIsHorizontal_))
						{
							if (Path_[num].pos.z > Path_[num + 1].pos.z)
							{
								Obj.transform.position = Obj.transform.position - new Vector3(0f, 0f, value);
							}
							else
							{
								Obj.transform.position = Obj.transform.position + new Vector3(0f, 0f, value);
							}
						}
						else if (Path_[num].pos.x > Path_[num + 1].pos.x)
						{
							Obj.transform.position = Obj.transform.position - new Vector3(value, 0f, 0f);
						}
						else
						{
							Obj.transform.position = Obj.transform.position + new Vector3(value, 0f, 0f);
						}
						iCurPathPoint_ = num;
						Obj.transform.LookAt(Path_[iCurPathPoint_ + 1].pos);
						return;
					}
					value -= num2;
					num++;
					iCurPathPoint_ = num;
					if (IsThisPointJumpPoint(num, false))
					{
						iCurPathPoint_++;
						Distance += num2;
					}
					else
					{
						Distance += Vector3.Distance(Path_[iCurPathPoint_ - 1].pos, Path_[iCurPathPoint_].pos);
					}
					Obj.transform.position = Path_[iCurPathPoint_].pos;
				}
				OnPathOver();
				return;
			}
			// Going backward measures back to the segment's start point. If 4 units past it with
			// value 1, the enemy is placed 3 units from that point. Going past point 0 puts it on
			// the start and resets Distance.
			while (num >= 0)
			{
				float num3 = Vector3.Distance(Obj.transform.position, Path_[num].pos);
				if (value < num3)
				{
					if ((IsThisPointJumpPoint(num) && Path_[num - 1].bIsHorizontal_) || (!IsThisPointJumpPoint(num) && Path_[num].bIsHorizontal_))
					{
						if (Path_[num].pos.z > Obj.transform.position.z)
						{
							Obj.transform.position = Path_[num].pos - new Vector3(0f, 0f, num3 - value);
						}
						else
						{
							Obj.transform.position = Path_[num].pos + new Vector3(0f, 0f, num3 - value);
						}
					}
					else if (Path_[num].pos.x > Obj.transform.position.x)
					{
						Obj.transform.position = Path_[num].pos - new Vector3(num3 - value, 0f, 0f);
					}
					else
					{
						Obj.transform.position = Path_[num].pos + new Vector3(num3 - value, 0f, 0f);
					}
					iCurPathPoint_ = num;
					Obj.transform.LookAt(Path_[iCurPathPoint_ + 1].pos);
					return;
				}
				value -= num3;
				iCurPathPoint_ = num;
				if (IsThisPointJumpPoint(iCurPathPoint_))
				{
					iCurPathPoint_--;
				}
				else if (iCurPathPoint_ > 0)
				{
					Distance -= Vector3.Distance(Path_[iCurPathPoint_ - 1].pos, Path_[iCurPathPoint_].pos);
				}
				else
				{
					Distance = 0f;
				}
				Obj.transform.position = Path_[iCurPathPoint_].pos;
				num = iCurPathPoint_ - 1;
			}
			iCurPathPoint_ = 0;
			Obj.transform.position = Path_[iCurPathPoint_].pos;
			Obj.transform.LookAt(Path_[iCurPathPoint_ + 1].pos);
			Distance = 0f;
		}

		/// <summary>
		/// Does nothing if the direction is unchanged. On an N-point path, segment i in one
		/// direction is segment N − 2 − i in the other, so with 6 points index 1 becomes 3. The
		/// last point maps to index 0.
		/// </summary>
		public void OnChangeRoadToward(bool isForward)
		{
			if (IsForward_ == isForward)
			{
				return;
			}
			IsForward_ = isForward;
			if (isForward)
			{
				Path_ = OlePath_;
				TransPointList_ = OldTransPointList_;
			}
			else
			{
				Path_ = NewPath_;
				TransPointList_ = NewTransPointList_;
			}
			if (iCurPathPoint_ == Path_.Count - 1)
			{
				iCurPathPoint_ = Path_.Count - 1 - iCurPathPoint_;
			}
			else
			{
				iCurPathPoint_ = Path_.Count - 2 - iCurPathPoint_;
			}
			Obj.transform.LookAt(Path_[iCurPathPoint_ + 1].pos);
		}

		/// <summary>
		/// Goes back to the first point of whichever path is active. Distance and speed are left
		/// unchanged.
		/// </summary>
		public void OnChangeReback()
		{
			iCurPathPoint_ = 0;
			Obj.transform.position = Path_[iCurPathPoint_].pos;
			Obj.transform.LookAt(Path_[iCurPathPoint_ + 1].pos);
		}

		/// <summary>
		/// Replaces the route with three non-horizontal points: the current position, 4 units along
		/// the target's up vector above it, and the target itself. It sets speed 15 and marks the
		/// enemy closed in, so it flies in and is removed at the end.
		/// </summary>
		public void IngulfCall(GameObject obj)
		{
			List<CScenePath> list = new List<CScenePath>(3);
			CScenePath cScenePath = new CScenePath();
			cScenePath.bIsHorizontal_ = false;
			cScenePath.pos = Obj.transform.position;
			list.Add(cScenePath);
			CScenePath cScenePath2 = new CScenePath();
			cScenePath2.bIsHorizontal_ = false;
			cScenePath2.pos = obj.transform.position + obj.transform.up * 4f;
			list.Add(cScenePath2);
			CScenePath cScenePath3 = new CScenePath();
			cScenePath3.bIsHorizontal_ = false;
			cScenePath3.pos = obj.transform.position;
			list.Add(cScenePath3);
			IsClosedIn = true;
			Path_ = list;
			iCurPathPoint_ = 0;
			Obj.transform.LookAt(Path_[iCurPathPoint_ + 1].pos);
			Speed_ = 15f;
			ISingleton<CObjectDataManager>.Instance().SetBySkillKillObj(this);
			ReadSkillToSetLayer();
		}

		/// <summary>
		/// Only the index and facing are reset; the position stays where it is.
		/// </summary>
		private void OnReStartRoad()
		{
			iCurPathPoint_ = 0;
			Obj.transform.LookAt(Path_[iCurPathPoint_ + 1].pos);
		}

		/// <summary>
		/// Freezes path movement in Update only; other calls still act.
		/// </summary>
		public void SetStop()
		{
			IsStop_ = true;
		}

		public void SetResume()
		{
			IsStop_ = false;
		}

		public void OnAttackCompleteHandleEvent()
		{
			DestroyEnemy();
		}

		/// <summary>
		/// The status check stops a second death from running. The collider is removed and towers
		/// are told before the death animation starts.
		/// </summary>
		public void Dead()
		{
			if (Action.CurStatusType_ != EStatusType.Dead)
			{
				EndPathDead();
				Action.OnDead(1f);
			}
		}

		/// <summary>
		/// Removing the collider stops further trigger hits, and the broadcast lets towers drop
		/// this enemy as a target.
		/// </summary>
		public void EndPathDead()
		{
			if (Collider_ != null)
			{
				UnityEngine.Object.Destroy(Collider_);
			}
			Messenger.Broadcast<CObject>(EEnemyEventType.EN_ENEMY_DELETE_ACTION_TO_TOWER, this);
		}

		/// <summary>
		/// The delete broadcast goes out only while Obj exists, but the manager entry is removed in
		/// every case.
		/// </summary>
		public void DestroyEnemy()
		{
			ISingleton<CEnemySkillInit>.Instance().CheckHalo(this);
			if (Obj != null)
			{
				Messenger.Broadcast<CObject>(EEnemyEventType.EN_ENEMY_DELETE_ACTION, this);
				UnityEngine.Object.Destroy(Obj);
			}
			ISingleton<CObjectDataManager>.Instance().DeleteAction(this);
		}

		/// <summary>
		/// Removes the object and the manager entry without the halo check or any broadcast.
		/// </summary>
		public override void Destroy()
		{
			if (Obj != null)
			{
				UnityEngine.Object.Destroy(Obj);
			}
			ISingleton<CObjectDataManager>.Instance().DeleteAction(this);
		}

		/// <summary>
		/// Copies y into z and sets y to 0.
		/// </summary>
		private Vector3 GetVector3(Vector3 vector)
		{
			return new Vector3(vector.x, 0f, vector.y);
		}
	}
}
