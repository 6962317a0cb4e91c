/*
 * Task record with ID, description and type behind pass-through properties, two integer parameters
 * and a completion time as public fields, and gold and diamond rewards held as ObscuredInt behind
 * int properties. CTaskProgress holds progress as an int completion flag, a count and a time.
 * ETaskState names a single state.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
    [Serializable]
    public class CTaskData
    {
        #region Private Data
        // 任务ID
        private int id_;

        // 任务描述
        private string desc_;

        // 任务类型
        private ETaskType type_;
        #endregion

        #region Interface

        #region Property

        /// <summary>
        /// 获取设置ID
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
        /// 获取设置描述
        /// </summary>
        public string Desc
        {
            get
            {
                return desc_;
            }
            set
            {
                desc_ = value;
            }
        }


        /// <summary>
        /// 获取设置任务类型
        /// </summary>
        public ETaskType Type
        {
            get
            {
                return type_;
            }
            set
            {
                type_ = value;
            }
        }

        /// <summary>
        /// Nothing here ties TaskData1_ and TaskData2_ to Type; they are plain ints.
        /// </summary>
        public int TaskData1_;

        public int TaskData2_;

        public float CompleteTime_;

        // 获执金币数
        private ObscuredInt getGold_;
        public int GetGold_
        {
            get { return getGold_; }
            set {  getGold_ = value; }
        }

        // 获执钻石数
        private ObscuredInt getDiamond_;
        public int GetDiamond_
        {
            get { return getDiamond_; }
            set {  getDiamond_ = value; }
        }

        #endregion

        #endregion
    }


    public class CTaskProgress
    {
        /// <summary>
        /// An int rather than a bool, and this class does not say which values mean complete.
        /// </summary>
        public int isComplete_;
        public int CurNum_;
        public float CurTime;
    }

    /// <summary>
    /// Only TASK_RECEIVED is named, with the explicit value 2; casting other ints still produces
    /// ETaskState values.
    /// </summary>
    public enum ETaskState { TASK_RECEIVED = 2 }
}
