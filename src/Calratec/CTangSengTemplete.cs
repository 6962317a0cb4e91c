/*
 * Per-level template copied from an STangSengStruct in the constructor; its fields are readonly,
 * so they cannot be reassigned afterwards. CTangSengData treats an Exp of 0 as the top level, and
 * when Skillid is not 0 it unlocks the flag at Skillid - 1.
 */
using System.Collections.Generic;


namespace Calratec
{
    public class CTangSengTemplete
    {  
        public readonly int level;
        public readonly int Exp;
        public readonly int MaxStrength;
        public readonly int MaxProperty;
        /// <summary>
        /// readonly fixes only the reference, so the list contents can still change through it.
        /// </summary>
        public readonly List<int> TowerList;
        public readonly int Skillid;

        // 特效
        #region 表格数据
        public readonly string hurtEffect_;
        public readonly string LightEffect_;
        public readonly string TalkEffect_;

        #endregion

        #region Implementation

        // CTor
        public CTangSengTemplete(STangSengStruct temp)
        {
            // 等级
            level = temp.level;
            // 当前等级升级所需经验
            Exp = temp.Exp;

            // 体力上限
            MaxStrength = temp.MaxStrength;

            // 属性点上限
            MaxProperty = temp.MaxProperty;

            // 解锁塔ID
            TowerList = temp.TowerList;

            // 解锁技能ID
            Skillid = temp.Skillid;
            hurtEffect_ = temp.hurtEffect_;
            LightEffect_ = temp.LightEffect_;
            TalkEffect_= temp.TalkEffect_;
        }
        #endregion
    }
}
