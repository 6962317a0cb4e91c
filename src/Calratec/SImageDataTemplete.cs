/*
 * Plain records for one tower, enemy, goods item and STangSengStruct, plus the HurtType kinds.
 * These are structs, so assigning or passing one copies its fields. Their List members (skilllist,
 * TowerList) are references, though, so a copy still shares the same list, and changing it through
 * one copy shows in every copy.
 */
using UnityEngine;

namespace Calratec
{
    /// <summary>
    /// Numbering starts at 1, so default(HurtType), which is 0, matches no named kind.
    /// </summary>
    public enum HurtType
    {
        Hurt_Physical = 1,
        Hurt_magic = 2,
    }

    public struct STowerTemplete
    {
        public int id;
        public string strdesc;
        public string strname;
        public int getneednumber;
        public EAttackAttribute attribute;
        /// <summary>
        /// Each stat comes as three separately named fields, suffixed _0 to _2, not as an array.
        /// Code that picks one by an index must branch across the named fields.
        /// </summary>
        public float atkpower_0;
        public float atkpower_1;
        public float atkpower_2;

        public float atkrange_0;
        public float atkrange_1;
        public float atkrange_2;

        public float attackinterval_0;
        public float attackinterval_1;
        public float attackinterval_2;

        public float attackhz_0;
        public float attackhz_1;
        public float attackhz_2;

        public float creatprice_0;
        public float creatprice_1;
        public float creatprice_2;

        public float atkdelaytime;

        public string prefabname;
        /// <summary>
        /// Skin names are numbered 1 to 3, while the stat suffixes above run from 0 to 2.
        /// </summary>
        public string skinname_1;
        public string skinname_2;
        public string skinname_3;

        public string strgetdesc;
        public int isspecial;
        public int cooltime;
        public int attacktype;

        public string selectvoice;
        public string skillvoice;
        public string attackeffect;
        public string skilleffect;


        public int initialstar;

        public float taskkillstrange;

        public float modelzoom_0;
        public float modelzoom_1;
        public float modelzoom_2;

        public float attackstarhurt;
        public float skillstarhurt;

        public string attackdesc_1;
        public float attacknumber;
        public string attackdesc_2;
        public string skilldesc_1;
        public float skillnumber;
        public string skilldesc_2;

        public System.Collections.Generic.List<CSkillDataTemplete> skilllist;
        public CTowerAttackData towerattackdata;
    }

    /// <summary>
    /// enemyType and attribute are plain ints, unlike the tower's enum-typed attribute, so any
    /// comparison with an enum needs an explicit cast.
    /// </summary>
    public struct SEnemyTemplete
    {
        public int id;
        public string strName;
        public int enemyType;
        public int towerID;
        public int attribute;
        public int skillid;
        public float speed;
        public int hurtvalue;
        public float modelScale;
        public string prefabName;
        public string skinName;
        public string strDesc;
        public float scalevalue;
        public float bloodCoefficient;
        public float speedCoefficient;
        public float illustratedModelScale;
        public int limitLevel;
        public float LimitBloodValue;
        public string deadvoice;
        public string skillName;
    }

    public struct SGoodsTemplete
    {
        public int id;
        public string strName;
        public string strDesc;
        public int data;
    }

    public struct STangSengStruct
    {
        public int level;
        public int Exp;
        public int MaxStrength;
        public int MaxProperty;
        public System.Collections.Generic.List<int> TowerList;
        public int Skillid;
        public string hurtEffect_;
        public string LightEffect_;
        public string TalkEffect_;
    }
}
