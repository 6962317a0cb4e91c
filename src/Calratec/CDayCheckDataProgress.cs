/*
 * Holds one 7-day check-in cycle: NowIndex_ is the current day counting from 1, GetCount is the
 * number of days claimed, and IsGetToday records whether today's claim is done. CanAddQianDao
 * gates a claim, AddQianDao records it, and the two reset methods move to a new cycle or a new
 * day.
 */
using System;
using System.Collections.Generic;

namespace Calratec
{
	public class CDayCheckDataProgress
	{
        private const int DAYHOUR = 5;
        private const int DAYCOUNT = 7;

        public int CurIndex;
        public int GetCount;
        public bool IsGetToday;
        public String DayCheckTime;
        public int TodayAddNumber_;
        public int NowIndex_;
        private List<CGoodsData> CanGetGoodsList;
		
		public CDayCheckDataProgress()
		{
            DateTime time = new DateTime(1, 1, 1, 4, 59, 00);
            DayCheckTime = time.ToString();
            GetCount = 0;
            NowIndex_ = 1;
            TodayAddNumber_ = 0;
            IsGetToday = false;
		}

        /// <summary>
        /// Example: with NowIndex_ 3, GetCount 2 and today unclaimed, 2 + 1 == 3, so the result is
        /// false. Once today is flagged, the test becomes GetCount == NowIndex_.
        /// </summary>
        public bool CanAddQianDao()
        {
            if (IsGetToday)
            {
                return (GetCount == NowIndex_) ? false : true;
            }
            else
            {
                return (GetCount + 1 == NowIndex_) ? false : true;
            }
        }
		
		public bool AddQianDao()
		{
            ++GetCount;
            // Claims never exceed the current day. With NowIndex_ 3 and GetCount 3, the increment
            // gives 4, which is pulled back to 3 and reported as false.
            if (GetCount > NowIndex_)
            {
                GetCount = NowIndex_;
                return false;
            }
            if (NowIndex_ == DAYCOUNT)
            {
                ++CurIndex;
            }
            return true;
		}


        public int GetNowDate()
        {
            return NowIndex_;
        }

		public void ResetProcess()
		{
            GetCount = 0;
            NowIndex_ = 1;
            IsGetToday = false;
            TodayAddNumber_ = 0;
		}

        public void SetTodayIsGet()
        {
            IsGetToday = true;
        }

        /// <summary>
        /// Unlike ResetProcess, this keeps GetCount. An index of 0 maps to day 1.
        /// </summary>
        public void ResetSetProcess(int index)
        {
            NowIndex_ = index + 1;
            IsGetToday = false;
            TodayAddNumber_ = 0;
        }

		public void SetGoodsData(List<CGoodsData> list)
		{
            CanGetGoodsList = list;
		}
		
		public List<CGoodsData> GetGoodsList()
		{
			return CanGetGoodsList;
		}
	}
}
