/*
 * Reward entry with an ID, wait time, goods ID and goods count. All four are stored as ObscuredInt
 * and read or written as plain int through properties that rely on the wrapper's implicit
 * conversions, with no range checks.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Calratec
{
    public class CNovicesRewardData
    {
        private ObscuredInt id_;
        /// <summary>
        /// 奖励ID
        /// </summary>
        public int ID
        {
            get
            {
                return id_;
            }
            set
            {
                id_ = value;
            }
        }

        /// <summary>
        /// No unit is attached to the wait time here; whichever code reads it decides how it is
        /// counted.
        /// </summary>
        private ObscuredInt waitTime_;
        /// <summary>
        /// 等待时间
        /// </summary>
        public int WaitTime
        {
            get
            {
                return waitTime_;
            }
            set
            {
                waitTime_ = value;
            }
        }

        private ObscuredInt goodsID_;
        /// <summary>
        /// 物品ID
        /// </summary>
        public int GoodsID
        {
            get
            {
                return goodsID_;
            }
            set
            {
                goodsID_ = value;
            }
        }

        private ObscuredInt number_;
        /// <summary>
        /// 物品数量
        /// </summary>
        public int Number
        {
            get
            {
                return number_;
            }
            set
            {
                number_ = value;
            }
        }
    }
}
