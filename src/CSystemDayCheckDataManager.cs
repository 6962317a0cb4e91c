/*
 * Singleton holding daily check-in state. InitData reads the current day number and reward list
 * from DataProgress_ and derives LeaveCount_; GetLeaveCount recomputes that count later, and
 * SaveData records the check-in time.
 */
using System;
using System.Collections.Generic;
using Calratec;

public class CSystemDayCheckDataManager : ISingleton<CSystemDayCheckDataManager>
{
    public List<CGoodsData> GoodsdataList_;   //需要绘制的物品列表
    public CDayCheckDataProgress DataProgress_ = new CDayCheckDataProgress();

    public int NowDate_;   //现在是总第几天
    public int LeaveCount_;//剩余未领取的天数
    public string CheckTime_; //签到时间

    /// <summary>
    /// 需要绘制的物品列表
    /// </summary>
    public void InitData()
    {
        NowDate_ = DataProgress_.GetNowDate();
        GoodsdataList_ = DataProgress_.GetGoodsList();

        // With day 5 and 3 rewards taken, this gives 5-3-1=1 if today is not yet taken and 2 if it
        // is; negative results are clamped to 0.
        LeaveCount_ = NowDate_ -DataProgress_.GetCount-(DataProgress_.IsGetToday ? 0 : 1);//剩余未领取的天数
        if(LeaveCount_ < 0)
        {
            LeaveCount_ = 0;
        }
    }

    /// <summary>
    /// 得到剩余未领取的天数
    /// </summary>
    public void GetLeaveCount()
    {
        // Same arithmetic as InitData, for use after DataProgress_ changes without rereading
        // NowDate_.
        if(!DataProgress_.IsGetToday)
        {
            LeaveCount_ = NowDate_ -DataProgress_.GetCount-1;//剩余未领取的天数 
        }
        else
        {
            LeaveCount_ = NowDate_ -DataProgress_.GetCount;//剩余未领取的天数 
        }
        
        if (LeaveCount_ < 0)
        {
            LeaveCount_ = 0;
        }
    }

    /// <summary>
    /// 保存当前签到时间
    /// </summary>
    public void SaveData()
    {
        // Stored with the current culture's default date format.
        DataProgress_.DayCheckTime = System.DateTime.Now.ToString();
    }
}
