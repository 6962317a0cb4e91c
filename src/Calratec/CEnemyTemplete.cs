/*
 * Builds an enemy template from an SEnemyTemplete value. The constructor copies each field once,
 * and every public field is readonly, so a template cannot change after it is built. Two integer
 * fields of the source are cast to the EnemyType and EDefenseAttribute enums.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Calratec
{
	public class CEnemyTemplete
	{
		public readonly int ID_;
		//敌人名字
		public readonly string StrName_;
		//敌人类型
		public readonly EnemyType EnemyType_;
		//攻击塔
		public readonly int TowerID_;
		//敌人攻击类型
		public readonly EDefenseAttribute Attribute_;
		//技能
		public readonly int SkillId_;
		//速度
		public readonly float Speed_;
		//伤害
		public readonly int HurtValue_;
		//大小
		public readonly float ModelScale_;
		//预制物
		public readonly string PrefabName_;
		//皮肤贴图.
		public readonly string SkinName_;
		//技能描述
		public readonly string StrDesc_;

        /// <summary>
        /// Three separate scale values come from the source, ModelScale_, Scalevalue_ and
        /// IllustratedModelScale_, and this class does not combine them.
        /// </summary>
        public readonly float Scalevalue_;

		public readonly float BloodCoefficient_;

		public readonly float SpeedCoefficient_;

		public readonly float IllustratedModelScale_;

		public readonly int LimitLevel_;

		public readonly float LimitBloodValue_;

        public readonly string DeadVoice_;

        public readonly string SkillName_;

		/// <summary>
		/// Copies field by field from the source struct. The enum casts do not check range, so an
		/// integer with no matching enum member is kept as its raw value.
		/// </summary>
		public CEnemyTemplete (SEnemyTemplete sEnemyTemplete)
		{
			ID_ = sEnemyTemplete.id;
			StrName_ = sEnemyTemplete.strName;
			EnemyType_ = (EnemyType)sEnemyTemplete.enemyType;
			TowerID_ = sEnemyTemplete.towerID;
			Attribute_ = (EDefenseAttribute)sEnemyTemplete.attribute;
			SkillId_ = sEnemyTemplete.skillid;
			Speed_ = sEnemyTemplete.speed;
			HurtValue_ = sEnemyTemplete.hurtvalue;
			ModelScale_ = sEnemyTemplete.modelScale;
			PrefabName_ = sEnemyTemplete.prefabName;
			SkinName_ = sEnemyTemplete.skinName;
			StrDesc_ = sEnemyTemplete.strDesc;
            Scalevalue_ = sEnemyTemplete.scalevalue;
            BloodCoefficient_ = sEnemyTemplete.bloodCoefficient;
            SpeedCoefficient_ = sEnemyTemplete.speedCoefficient;
            IllustratedModelScale_ = sEnemyTemplete.illustratedModelScale;
		    LimitLevel_ = sEnemyTemplete.limitLevel;
		    LimitBloodValue_ = sEnemyTemplete.LimitBloodValue;
            DeadVoice_ = sEnemyTemplete.deadvoice;
            SkillName_ = sEnemyTemplete.skillName;
		}
	}

}
