/*
 * Mail record whose private fields hold the ID, type, texts, reward lists, dates, sort weight and
 * read flag. Each field is exposed by a property that reads or writes it with no checks.
 * SetGoodsData turns a reward string into CGoodsData entries and files them by mail type, so Type
 * has to be set before it is called.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Calratec
{
    [Serializable]
    public class CMailData
    {
        #region Private Data
        private int id_;        //邮件ID
        private EMailType type_;        //邮件类型
        private string title_;
        private string fromName_;       //邮件来自
        private string desc_;       //邮件描述
        private List<CGoodsData> receviceWelfare_;      //领取福利
        private List<CGoodsData> showWelfare_;      //展示福利
        private string startDate_;      //发送日期
        /// <summary>
        /// Dates are kept in two shapes, a string for the start and an int array for the end, and
        /// nothing in this class reads or checks either one.
        /// </summary>
        private int[] endDate_;     //有效期
        private int sortFlag_;      //排序权重
        private bool isCheck_;      //是否已查看
        #endregion

        #region Interface

        /// <summary>
        /// Public field with no backing property, kept outside the private data; nothing in this
        /// class sets or reads it.
        /// </summary>
        public GameObject OBj;

        #region Property

        /// <summary>
        /// 获取设置邮件ID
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
        /// 获取设置邮件类型
        /// </summary>
        public EMailType Type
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
        /// 获取设置邮件标题
        /// </summary>
        public string Title
        {
            get
            {
                return title_;
            }
            set
            {
                title_ = value;                
            }
        }

        /// <summary>
        /// 获取设置邮件来自地名
        /// </summary>
        public string FromName
        {
            get
            {
                return fromName_;
            }
            set
            {
                fromName_ = value;
            }
        }

        /// <summary>
        /// 获取设置邮件描述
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
        /// 获取设置领取福利
        /// </summary>
        public List<CGoodsData> ReceviceWelfare
        {
            get
            {
                return receviceWelfare_;
            }
            set
            {
                receviceWelfare_ = value;
            }
        }

        /// <summary>
        /// 获取设置显示福利
        /// </summary>
        public List<CGoodsData> ShowWelfare
        {
            get
            {
                return showWelfare_;
            }
            set
            {
                showWelfare_ = value;
            }
        }


        /// <summary>
        /// 获取设置日期
        /// </summary>
        public string StartData
        {
            get
            {
                return startDate_;
            }
            set
            {
                startDate_ = value;
            }
        }

        /// <summary>
        /// 获取设置结束日期
        /// </summary>
        public int[] EndData
        {
            get
            {
                return endDate_;
            }
            set
            {
                endDate_ = value;
            }
        }

        /// <summary>
        /// 获取设置展示权重
        /// </summary>
        public int SortFlag
        {
            get
            {
                return sortFlag_;
            }
            set
            {
                sortFlag_ = value;
            }
        }

        /// <summary>
        /// Read flag; it is false for a newly created mail because that is the default for bool.
        /// </summary>
        public bool IsCheck
        {
            get
            {
                return isCheck_;
            }
            set
            {
                isCheck_ = value;
            }
        }
        #endregion

        #endregion

        #region Implementation

        /// <summary>
        /// 根据要求格式化数据 = ID_num
        /// </summary>
        private CGoodsData GetGoodsData(string value)
        {
            // Expects "id_num", so "101_5" gives ID 101 and Number 5. A piece without "_" makes
            // data[1] throw IndexOutOfRangeException, non-numeric parts make Int32.Parse throw
            // FormatException, and segments after the second are ignored.
            string[] data = value.Split('_');
            int id = System.Int32.Parse(data[0]);
            int num = System.Int32.Parse(data[1]);

            return new CGoodsData{ID = id,Number = num};
        }

        /// <summary>
        /// Always builds a new list, so the chosen field gets a replacement list rather than having
        /// entries appended to the old one.
        /// </summary>
        public void SetGoodsData(string Value)
        {
            List<CGoodsData> tempData = new List<CGoodsData>();
            // An empty string skips parsing and stores an empty list. A null Value throws
            // NullReferenceException on Equals.
            if(!Value.Equals(string.Empty))
            {
                // A string without "|" is a single entry. Otherwise each "|" piece is parsed in
                // order, so "101_5|102_1" gives two entries.
                if(!Value.Contains("|"))
                {
                    tempData.Add(GetGoodsData(Value));
                }
                else
                {
                    string[] values = Value.Split('|');
                    // A trailing or doubled "|" leaves an empty piece, and parsing that piece
                    // throws FormatException.
                    for(int i = 0 ; i < values.Length ; i ++)
                    {
                        tempData.Add(GetGoodsData(values[i]));
                    }
                }
            }

            // Notice mails store the list as display welfare and every other type stores it as
            // receivable welfare; the list not chosen keeps its old value.
            if(type_ == EMailType.EN_MAIL_NOTICE)
            {
                showWelfare_ = tempData;
            }
            else
            {
                receviceWelfare_ = tempData;
            }
        }

        #endregion
    }
}
