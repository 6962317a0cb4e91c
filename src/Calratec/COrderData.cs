/*
 * Purchase order record with product ID, name, type, label, payment tip, order name, price and
 * amount, each behind a pass-through property. Only the product ID is held as ObscuredInt; the
 * price is a plain float and the amount a plain int.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Calratec
{
    public class COrderData
    {
        // 产品ID_
        private ObscuredInt pID_;
        public int PID
        {
            get { return pID_; }
            set { pID_ = value; }
        }
        // 产品名称
        private string pName_;
        public string PName
        {
            get { return pName_; }
            set { pName_ = value; }
        }
        // 产品类型
        private ProductType pType_;
        public ProductType PType
        {
            get { return pType_; }
            set { pType_ = value; }
        }
        // 产品标签
        private string pLabel_;
        public string PLabel
        {
            get { return pLabel_; }
            set { pLabel_ = value; }
        }
        // Tips_
        private string payTips_;
        public string PayTips
        {
            get { return payTips_; }
            set { payTips_ = value; }
        }
        private string orderName_;
        public string OrderName
        {
            get { return orderName_; }
            set { orderName_ = value; }
        }

        // 产品价格
        private float pPrice_ = 0;
        /// <summary>
        /// The price starts at 0 and is a plain float, with no rounding or currency handling in
        /// this class.
        /// </summary>
        public float PPrice
        {
            get { return pPrice_; }
            set { pPrice_ = value; }
        }
        // 产品购买数量
        private int pamount_;
        /// <summary>
        /// The amount has no lower or upper bound here, so negative values are accepted.
        /// </summary>
        public int Pamount
        {
            get { return pamount_; }
            set { pamount_ = value; }
        }
    }
}
