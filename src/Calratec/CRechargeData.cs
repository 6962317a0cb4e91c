/*
 * Recharge configuration entry: a display name, two descriptions and a display index as public
 * fields, price and ingot count as ObscuredInt behind int properties, a buy type list and two
 * rebate amounts.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Calratec
{
    /// <summary>
    /// 充值配置数据结构
    /// </summary>
    public class CRechargeData
    {
        #region Public Data

        // 充值的型号名字
        public string Name_;
        // 充值的描述1
        public string Desc_1_;
        // 充值的描述2
        public string Desc_2_;
        // 充值在界面上显示的下标
        public int Index_;

        // 购买价格
        private ObscuredInt price_;
        /// <summary>
        /// Price_ and IngotNum_ are properties even though they use the trailing underscore of the
        /// plain fields.
        /// </summary>
        public int Price_
        {
            get { return price_; }
            set { price_ = value; }
        }

        // 购买的数量
        private ObscuredInt ingotNum_;
        public int IngotNum_
        {
            get { return  ingotNum_; }
            set {  ingotNum_ = value; }
        }

        // 购买类型
        public List<int> BuyTypeList_;

        // 购买额外赠送的数量.
        public int Rebate_1_;
        public int Rebate_2_;
        #endregion
    }
}
