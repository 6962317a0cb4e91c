/*
 * Runs the shop's tower lottery and the flash-sale countdown. InitData fills DebrisList with every
 * configured tower template that has tower data, loads lottery item 1 and totals the draw weights.
 * Each draw first rebuilds DebrisList, and every pick removes its tower, so no tower repeats
 * within one draw call. Flash-sale windows are derived from the game start date in the player's
 * shop log and compared with that log's current time. DateDiff turns a window into a countdown
 * string and broadcasts a UI event once the target time is reached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Calratec;

public class CSystemShopDataManager : ISingleton<CSystemShopDataManager>
{
    public CLotteryData LotteryData;
    private List<CTowerData> DebrisList = new List<CTowerData>();
    private FlashSaleTime LimitSaleTime_;
    public bool IsPassSelling;
    
    private  int EnterIndex_;
    private bool ISEnterToShop_;
    /// <summary>
    /// Stores the requested panel index in CGlobleConfig.ShopPanelIndex and then queues the shop
    /// panel window.
    /// </summary>
    public void EnterShop(int index = 2)
    {
        CGlobleConfig.ShopPanelIndex = index;
        ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_SHOP_PANEL, 0);
	}
    
    private int AllTowerWeights_;
    private bool IsHaveGetShopLimit_ = true;
    public CSystemShopDataManager()
    {
        LotteryData = new CLotteryData();
    }

    public  void InitData()
    {
        UpdateTowerList();
        LotteryData = ISingleton<CLotteryConfig>.Instance().GetLotteryByItemID(1);
        AllTowerWeights_ = 0;
        for(int i=0;i<DebrisList.Count;i++)
        {
            // Each tower weighs 240 integer-divided by its chip cost, so cheaper towers come up
            // more often: NeedChipNum_ 10 gives 24, 30 gives 8 and 50 gives 4. NeedChipNum_ must
            // be non-zero because it is a divisor here.
            AllTowerWeights_ += 240 / DebrisList[i].NeedChipNum_;
        }
    }

    public void UpdateTowerList()
    {
        // Rebuilding from scratch brings back the towers that earlier draws removed.
        DebrisList.Clear();
        List<int> towerIds = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteId();
        for (int i = 0; i < towerIds.Count; i++)
        {
            CTowerData cTower = CGameData.Instance().GetTowerData(towerIds[i]);           
            // Template IDs without tower data are skipped, and Contains stops the same CTowerData
            // from being added twice.
            if (cTower != null && !DebrisList.Contains(cTower))
            {
                DebrisList.Add(cTower);
            }
        }
    }

    public LotteryTower GetRandomOnce()
    {
        UpdateTowerList();
        // The shop log's IsBuyOneFood flag sends only the first single draw through the weighted
        // tower pick. The flag is set before that pick, and every later single draw uses
        // GetDebrisProbability.
        if(CGameData.Instance().GetPlayerGameShopLog().IsBuyOneFood)
        {
            return GetDebrisProbability();
        }
        CGameData.Instance().GetPlayerGameShopLog().IsBuyOneFood = true;
        return GetTowerProbability();
    }

    public List<LotteryTower> GetRandomTen()
    {
        UpdateTowerList();
        List<LotteryTower> lotteryList = new List<LotteryTower>();
        List<int> towerIds = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteId();
        // The integer Range excludes its upper bound, so the guaranteed tower lands in slots 0 to
        // 8 and never in the tenth slot.
        int randomIndex = UnityEngine.Random.Range(0, 9);
        // This pick runs before the loop so it sees the full list that AllTowerWeights_ was summed
        // from. Because it removes its tower, the nine debris picks cannot return it again.
        LotteryTower lottertTower = GetTowerProbability();
        for (int i = 0; i < 10;i++)
        {
            if(i == randomIndex)
            {
                lotteryList.Add(lottertTower);
            }
            else
            {
                lotteryList.Add(GetDebrisProbability());
            }
        }
        return lotteryList;
    }
    

    
    private LotteryTower GetTowerProbability()
    {
        CTowerData randomTower = GetTower();
        DebrisList.Remove(randomTower);
        // Without the tower download flag, template IDs above 4 other than 6, 8, 14, 16, 19 and 20
        // yield GetDebrisByUnModel with the full chip count. Otherwise an owned tower yields
        // GetDebrisByModel with the full chip count, and an unowned one yields GetHero with number
        // 1.
        if(!CGameData.Instance().IsDownLoadTower && randomTower.templeteID > 4 && randomTower.templeteID != 6 && randomTower.templeteID != 8 && randomTower.templeteID != 19 && randomTower.templeteID != 20 && randomTower.templeteID != 14 && randomTower.templeteID != 16)
        {
                return GetLotteryTower(ShopLuckDraw.GetDebrisByUnModel, randomTower, randomTower.NeedChipNum_);
        }
        else
        {
            if(randomTower.IsHave_)
            {
                
                    return GetLotteryTower(ShopLuckDraw.GetDebrisByModel, randomTower, randomTower.NeedChipNum_);
            }
            else
            {
                return GetLotteryTower(ShopLuckDraw.GetHero, randomTower, 1);
            }
        }
    }
    /// <summary>
    /// Picks uniformly rather than by weight and removes the tower it picks. With chance
    /// 1/NeedChipNum_ (20 chips gives 5%) it returns the same whole-tower outcome as
    /// GetTowerProbability; otherwise it returns plain debris with a count from GetDebrisNumber.
    /// </summary>
    private LotteryTower GetDebrisProbability()
    {
        int index = UnityEngine.Random.Range(0, DebrisList.Count);
        CTowerData randomDebrisTower = DebrisList[index];
        DebrisList.Remove(randomDebrisTower);
        float weight = UnityEngine.Random.Range(0f, 1f);
        if (weight < 1f / randomDebrisTower.NeedChipNum_)
        {
            if (!CGameData.Instance().IsDownLoadTower && randomDebrisTower.templeteID > 4 && randomDebrisTower.templeteID != 6 && randomDebrisTower.templeteID != 8 && randomDebrisTower.templeteID != 19 && randomDebrisTower.templeteID != 20 && randomDebrisTower.templeteID != 14 && randomDebrisTower.templeteID != 16)
            {
                return GetLotteryTower(ShopLuckDraw.GetDebrisByUnModel, randomDebrisTower, randomDebrisTower.NeedChipNum_);
            }
            else
            {
                if (randomDebrisTower.IsHave_)
                {
                    return GetLotteryTower(ShopLuckDraw.GetDebrisByModel, randomDebrisTower, randomDebrisTower.NeedChipNum_);
                }
                else
                {
                    return GetLotteryTower(ShopLuckDraw.GetHero, randomDebrisTower, 1);
                }
            }
        }
        else
        {
            return GetLotteryTower(ShopLuckDraw.GetDebris, randomDebrisTower, GetDebrisNumber());
        }
    }

    private CTowerData GetTower()
    {
        // The roll covers 1 to AllTowerWeights_ inclusive, and the loop subtracts weights until
        // the remainder fits. With weights 24, 8 and 4 (total 36), a roll of 30 passes the first
        // tower, leaves 6, and 6 ≤ 8 picks the second.
        int towerBaseLine = UnityEngine.Random.Range(1, AllTowerWeights_ + 1);
        for (int i = 0; i < DebrisList.Count; i++)
        {
            if (towerBaseLine > 240 / DebrisList[i].NeedChipNum_)
            {
                towerBaseLine -= 240 / DebrisList[i].NeedChipNum_;
            }
            else
            {
                return DebrisList[i];              
            }
        }
        // Reached when the roll exceeds the summed weights of the towers still in the list, for
        // example after removals since InitData computed the total.
        return DebrisList[0];
    }

    private LotteryTower GetLotteryTower(ShopLuckDraw type,CTowerData towerData,int number)
    {
        LotteryTower lotteryTower = new LotteryTower()
        {
            type = type,
            towerData = towerData,
            number = number,
        };
        return lotteryTower;
    }

    private int GetDebrisNumber()
    {
        // The integer roll is 0 to 98, which is 99 values: 0–9 give 5 chips (10/99), 10–14 give 3
        // (5/99), and 15–98 give 1 (84/99).
        int weightNumbeer = UnityEngine.Random.Range(0, 99);
        if (weightNumbeer < 10)
        {
            return 5;
        }
        else if (weightNumbeer < 15)
        {
            return 3;
        }
        else
        {
            return 1;
        }
    }

    public void AddDiamond(int price, int number)
    {
        // Raises both the spendable balance and the lifetime diamond total by number.
        CGameData.Instance().AddDiamond(number, false);
        CGameData.Instance().AddTotalDiamond(number);
    }

    public bool CheckDiamond(int number)
    {
        // An exactly equal balance counts as enough.
        if (number > CGameData.Instance().GetAllDiamond())
        {
            return false;
        }
        return true;
    }

    public void AddDebris(int id, int number = 1)
    {
        CGameData.Instance().AddTowerChip(id, number);
        // The chips are stored before the chip-added handler runs.
        ISingleton<CGameDataManager>.Instance().AddTowerChipHandleEvent();
    }

    public void AddGoods(int id,int number = 1)
    {
        CGameData.Instance().GetCrystalData().AddGoods(id, number);
    }

    //从数据库中取抢购数据
    public FlashSaleTime GetFlashSaleData()
    {
        // Walks the table in dictionary enumeration order. It returns the first entry whose window
        // contains now as Selling, or the first entry whose start is still ahead as UnSellStart;
        // windows that have already ended are skipped.
        Dictionary<int, CFlashSaleData> FlashSaleTable = ISingleton<CFlashSaleConfig>.Instance().GetFlashSaleTable();
        foreach (KeyValuePair<int,CFlashSaleData> kvp in FlashSaleTable )
        {
            FlashSaleTime tTime = GetFlashSaleConfigTime(kvp.Value);
            if (CGameData.Instance().GetPlayerGameShopLog().NowDateTime >= tTime.StartTime)
            {
                if (CGameData.Instance().GetPlayerGameShopLog().NowDateTime < tTime.EndTime)//在销售时间内
                {
                    tTime.ID = kvp.Key;
                    tTime.Type = ShopFlashSaleType.Selling;
                    return tTime;
                }
            }
            else//在销售时间之前
            {
                tTime.ID = kvp.Key;
                TimeSpan t = CGameData.Instance().GetPlayerGameShopLog().NowDateTime.Subtract(tTime.StartTime).Duration();
                tTime.Type = ShopFlashSaleType.UnSellStart;
                return tTime;
            }
        }
        // If no window is current or upcoming, it returns Type None with an empty prop list.
        FlashSaleTime failTime = new FlashSaleTime();
        failTime.Type = ShopFlashSaleType.None;
        return failTime;
    }

    public void SetFlashSaleData(FlashSaleTime item)
    {

      
    }

    private FlashSaleTime GetFlashSaleConfigTime(CFlashSaleData flashSaleData)
    {
        FlashSaleTime tiem = new FlashSaleTime();
        // Windows are anchored at midnight of the game start date. For example, StartDay_ 2,
        // SellHour_ 20 and Duration_ 90 on start day D give a window from D+2 20:00 to 21:30.
        DateTime startTime = CGameData.Instance().GetPlayerGameShopLog().GameStartDateTime.Date;
        DateTime endTime = CGameData.Instance().GetPlayerGameShopLog().GameStartDateTime.Date;
        tiem.StartTime = startTime.AddDays(flashSaleData.StartDay_).AddHours(flashSaleData.SellHour_);
        tiem.EndTime = endTime.AddDays(flashSaleData.StartDay_).AddHours(flashSaleData.SellHour_).AddMinutes(flashSaleData.Duration_);
        tiem.PropDataList = flashSaleData.PropList_;
        return tiem;
    }

    /// <summary>
    /// Builds a countdown to EndTime while selling or to StartTime while upcoming. DateTime ticks
    /// are wrapped as TimeSpans so the two can be compared.
    /// </summary>
    public string DateDiff(FlashSaleTime fsTime)
    {
        System.TimeSpan nowTime = new System.TimeSpan(CGameData.Instance().GetPlayerGameShopLog().NowDateTime.Ticks);//现在的时间
        System.TimeSpan endTime;
        endTime = new System.TimeSpan();
        if (fsTime.Type == ShopFlashSaleType.Selling)
        {
            endTime = new System.TimeSpan(fsTime.EndTime.Ticks);//结束的时间
        }
        else if(fsTime.Type == ShopFlashSaleType.UnSellStart)
        {
            endTime = new System.TimeSpan(fsTime.StartTime.Ticks);//开始的时间
        }
        if (nowTime >= endTime)
        {
            if (fsTime.Type == ShopFlashSaleType.Selling)
            {
                // Reassigning the parameter does not change the caller's object. The freshly
                // fetched window only reaches listeners through the broadcast.
                fsTime = GetFlashSaleData();
                Messenger.Broadcast<FlashSaleTime>(EUIEventType.EN_UI_SHOP_FLASHSALESHOW, fsTime);
            }
            else if (fsTime.Type == ShopFlashSaleType.UnSellStart)
            {
                // This mutates the caller's object, so the same FlashSaleTime is treated as
                // selling from now on.
                fsTime.Type = ShopFlashSaleType.Selling;
                Messenger.Broadcast<FlashSaleTime>(EUIEventType.EN_UI_SHOP_FLASHSALESHOW, fsTime);
            }
        }

        // Duration makes the gap absolute, so once the target has passed the string counts up
        // instead of showing a negative value.
        System.TimeSpan difTime = nowTime.Subtract(endTime).Duration();
        // Whole days are folded into the hours field; 1 day, 2 h, 5 min and 9 s give "26:05:09".
        return (difTime.Days * 24 + difTime.Hours).ToString("D2") + ":" + difTime.Minutes.ToString("D2") + ":" + difTime.Seconds.ToString("D2");
    }

}

/// <summary>
/// One sale window: its table key, its start and end, the props on sale, and whether it is selling,
/// upcoming or None.
/// </summary>
public class FlashSaleTime
{

    public int ID;
    public DateTime StartTime;
    public DateTime EndTime;
    public List<Calratec.PropData> PropDataList;
    public ShopFlashSaleType Type;
    public FlashSaleTime()
    {
        // Initialised here so the None result from GetFlashSaleData carries an empty, non-null
        // list.
        PropDataList = new List<PropData>();
    }
}
