/*
 * A skill bullet that follows a scene path point by point, in the same way as an enemy. It stores
 * any enemy it touches as its target and applies buffs to it. It destroys itself when it reaches
 * the last point or leaves the path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Calratec
{
	public class CErLangShenSkillBulletAction : CBulletAction, BulletRuleInterface
	{
		public float Speed_;

		public float EnemySpeed;

		public List<CScenePath> Path_;

		public List<int> TransPointList_;

		public int iCurPathPoint_;

		/// <summary>
		/// Puts the bullet on the first path point and faces it toward the second, so the path
		/// needs at least two points.
		/// </summary>
		public CErLangShenSkillBulletAction(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target, List<CScenePath> path, List<int> PointList_)
			: base(name, data, pos, rotate, target)
		{
			BulletInterface_ = this;
			Path_ = path;
			TransPointList_ = PointList_;
			if (Data_ != null)
			{
				Speed_ = Data_.Speed_;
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
		}

		public void BulletUpdate()
		{
		}

		public override void Update()
		{
			GotoPath();
		}

		/// <summary>
		/// Only objects tagged Enemy are stored as Target_ before CheckBuff is called.
		/// </summary>
		public void OnBoxColliderHandleEvent(GameObject col)
		{
			if (col.tag == "Enemy")
			{
				Target_ = col;
				CheckBuff();
			}
		}

		/// <summary>
		/// On finishing a segment it snaps to the next point, skipping a transfer point. Reaching
		/// the last point, or an index past the end, destroys the bullet.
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
						if (IsTrueJumpPoint(iCurPathPoint_))
						{
							iCurPathPoint_++;
						}
						Obj.transform.position = Path_[iCurPathPoint_].pos;
						if (iCurPathPoint_ < Path_.Count - 1)
						{
							Obj.transform.LookAt(Path_[iCurPathPoint_ + 1].pos);
						}
						else
						{
							OnPathOver();
						}
					}
					else if (Path_[iCurPathPoint_ + 1].bIsHorizontal_)
					{
						EnemySpeed = Time.deltaTime * Speed_ * CGlobleConfig.BASE_PARAM;
						Obj.transform.Translate(Vector3.forward * EnemySpeed);
					}
					else
					{
						EnemySpeed = Time.deltaTime * Speed_;
						Obj.transform.Translate(Vector3.forward * EnemySpeed);
					}
				}
				else
				{
					OnPathOver();
				}
			}
			else
			{
				OnPathOver();
			}
		}

		/// <summary>
		/// Only odd positions in the list count as transfer points.
		/// </summary>
		public bool IsTrueJumpPoint(int value)
		{
			for (int i = 0; i < TransPointList_.Count; i++)
			{
				if (value == TransPointList_[i] && i % 2 == 1)
				{
					return true;
				}
			}
			return false;
		}

		public void OnPathOver()
		{
			Destroy();
		}
	}
}
