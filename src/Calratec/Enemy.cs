/*
 * Defines three types: a per-wave enemy spawn entry, a holder for a level's list of those entries,
 * and an enemy skill record with its parameters and effect prefab names.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
namespace Calratec
{
	public class CEnemyData
	{
		public CEnemyTemplete templete_ = null;
		//id
		public int ID = 0;
		//模版id
		public int enemyTempleteId_ = 0;
		//patrolID.
		public int EnemyRoadId_ = 0;
		//出现时间
		public float AppearTime_ = 0;
		//数量
		public int Amount_ = 0;
		//间隔
		public float IntervalTime_ = 0;
		//击杀掉落银币
		public int SilverCoin_ = 0;
		//出现血量
		public int Hp_ = 0;
		//是否掉落粉尘.
		public bool IsGetEnergy_ = false;
		//同一种模型怪物的编号,用来控制每波怪物的冻结问题.
		public int EnmeyNumber = 1;

		/// <summary>
		/// MemberwiseClone makes a shallow copy. Value fields are duplicated, but templete_ still
		/// refers to the same CEnemyTemplete object.
		/// </summary>
		public CEnemyData Clone()
		{
			return (CEnemyData)this.MemberwiseClone();
            
		}
	}

	public class ClevelEnemyData
	{
		/// <summary>
		/// Null until a caller assigns a list.
		/// </summary>
		public List<CEnemyData> EnemyList = null;
	}

	public class CEnemySkillData
	{
		public int ID_ = 0;

		public string Name_ = string.Empty;

		public int TriggerNumber_ = 0;

		/// <summary>
		/// Null until assigned; the list holds the skill's numeric parameters.
		/// </summary>
		public List<float> ParameterList_ = null;

		public string SkillAttackPrefab_ = string.Empty;

		public string SkillHitPrefab_ = string.Empty;

		public string SkillContiPrefab_ = string.Empty;

        public string Desc_ = string.Empty;
	}
}
