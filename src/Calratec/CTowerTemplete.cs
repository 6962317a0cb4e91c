/*
 * Builds a snapshot of one tower's configuration from an STowerTemplete record. The constructor
 * copies each field one to one, without validation or conversion, so defaults and nulls in the
 * record carry straight through. Every field is readonly except CreatPrice_0_, so after
 * construction only that price can be reassigned. The AtkPower, AtkRange, AttackInterval,
 * AttackHz, CreatPrice and ModelZoom fields each come in sets of three with suffixes 0 to 2, and
 * the skin names use suffixes 1 to 3. CTowerData obtains instances through the template config and
 * caches them.
 */
using System.Collections.Generic;

namespace Calratec
{
	/// <summary>
	/// 塔的模板，创建塔实体的必要参数
	/// 塔模板的数据格式
	/// </summary>
	public class CTowerTemplete
    {
        /// <summary>
        /// Read by CTowerData.CanHave, which blocks unlocking by this value when the tower pack is
        /// not downloaded.
        /// </summary>
        public readonly int ID_;
        public readonly string StrDesc_;
        public readonly string StrName_;
        /// <summary>
        /// 获得所需的碎片数量
        /// </summary>
        public readonly int GetNeedNumber_;
        public readonly EAttackAttribute Attribute_;
        public readonly float AtkPower_0_;
        public readonly float AtkPower_1_;
        public readonly float AtkPower_2_;
        public readonly float AtkRange_0_;
        public readonly float AtkRange_1_;
        public readonly float AtkRange_2_;
        public readonly float AttackInterval_0_;
        public readonly float AttackInterval_1_;
        public readonly float AttackInterval_2_;
        public readonly float AttackHz_0_;
        public readonly float AttackHz_1_;
        public readonly float AttackHz_2_;
        /// <summary>
        /// Not readonly, unlike its _1_ and _2_ siblings, so code holding a template can overwrite
        /// it, and every CTowerData caching this instance sees the change.
        /// </summary>
        public float CreatPrice_0_;
        public readonly float CreatPrice_1_;
        public readonly float CreatPrice_2_;
        public readonly float AtkDelayTime_;
        public readonly string PrefabName_;
        public readonly string SkinName_1_;
        public readonly string SkinName_2_;
        public readonly string SkinName_3_;
        public readonly string StrGetDesc_;
        public readonly int IsSpecial_;
        public readonly int CoolTime_;
        public readonly int AttackType_;
        public readonly string SelectVoice_;
        public readonly string SkillVoice_;
        public readonly string AttackEffect_;
        public readonly string SkillEffect_;
        public readonly int InitialStar_;
        public readonly float TaskKillStrange_;
        public readonly float ModelZoom_0_;
        public readonly float ModelZoom_1_;
        public readonly float ModelZoom_2_;
        public readonly float AttackStarHurt_;
        public readonly float SkillStarHurt_;
        public readonly string AttackDesc_1_;
        public readonly float AttackNumber_;
        public readonly string AttackDesc_2_;
        public readonly string SkillDesc_1_;
        public readonly float SkillNumber_;
        public readonly string SkillDesc_2_;
        /// <summary>
        /// readonly stops the field from being reassigned, but not the list from being changed; it
        /// is the same list object as the record's skilllist.
        /// </summary>
        public readonly List<CSkillDataTemplete> SkillList_;
        /// <summary>
        /// A reference shared with the record; the public fields of CTowerAttackData stay writable
        /// through it.
        /// </summary>
        public readonly CTowerAttackData TowerAttackData_;
        /// <summary>
        /// A readonly field declared above but not assigned here keeps its default value, since
        /// readonly fields can only be set in this constructor.
        /// </summary>
        public CTowerTemplete(STowerTemplete sTowerTemplete)
        {
            ID_ = sTowerTemplete.id;
            StrDesc_ = sTowerTemplete.strdesc;
            StrName_ = sTowerTemplete.strname;
            GetNeedNumber_ = sTowerTemplete.getneednumber;
            Attribute_ = sTowerTemplete.attribute;
            AtkPower_0_ = sTowerTemplete.atkpower_0;
            AtkPower_1_ = sTowerTemplete.atkpower_1;
            AtkPower_2_ = sTowerTemplete.atkpower_2;
            AtkRange_0_ = sTowerTemplete.atkrange_0;
            AtkRange_1_ = sTowerTemplete.atkrange_1;
            AtkRange_2_ = sTowerTemplete.atkrange_2;
            AttackInterval_0_ = sTowerTemplete.attackinterval_0;
            AttackInterval_1_ = sTowerTemplete.attackinterval_1;
            AttackInterval_2_ = sTowerTemplete.attackinterval_2;
            AttackHz_0_ = sTowerTemplete.attackhz_0;
            AttackHz_1_ = sTowerTemplete.attackhz_1;
            AttackHz_2_ = sTowerTemplete.attackhz_2;
            CreatPrice_0_ = sTowerTemplete.creatprice_0;
            CreatPrice_1_ = sTowerTemplete.creatprice_1;
            CreatPrice_2_ = sTowerTemplete.creatprice_2;
            AtkDelayTime_ = sTowerTemplete.atkdelaytime;
            PrefabName_ = sTowerTemplete.prefabname;
            SkinName_1_ = sTowerTemplete.skinname_1;
            SkinName_2_ = sTowerTemplete.skinname_2;
            SkinName_3_ = sTowerTemplete.skinname_3;
            StrGetDesc_ = sTowerTemplete.strgetdesc;
            IsSpecial_ = sTowerTemplete.isspecial;
            CoolTime_ = sTowerTemplete.cooltime;
            AttackType_ = sTowerTemplete.attacktype;
            SelectVoice_ = sTowerTemplete.selectvoice;
            SkillVoice_ = sTowerTemplete.skillvoice;
            AttackEffect_ = sTowerTemplete.attackeffect;
            SkillEffect_ = sTowerTemplete.skilleffect;
            InitialStar_ = sTowerTemplete.initialstar;
            TaskKillStrange_ = sTowerTemplete.taskkillstrange;
            ModelZoom_0_ = sTowerTemplete.modelzoom_0;
            ModelZoom_1_ = sTowerTemplete.modelzoom_1;
            ModelZoom_2_ = sTowerTemplete.modelzoom_2;
            AttackStarHurt_ = sTowerTemplete.attackstarhurt;
            SkillStarHurt_ = sTowerTemplete.skillstarhurt;
            AttackDesc_1_ = sTowerTemplete.attackdesc_1;
            AttackNumber_ = sTowerTemplete.attacknumber;
            AttackDesc_2_ = sTowerTemplete.attackdesc_2;
            SkillDesc_1_ = sTowerTemplete.skilldesc_1;
            SkillNumber_ = sTowerTemplete.skillnumber;
            SkillDesc_2_ = sTowerTemplete.skilldesc_2;
            SkillList_ = sTowerTemplete.skilllist;
            TowerAttackData_ = sTowerTemplete.towerattackdata;
        }
    }
}//namespace Calratec
