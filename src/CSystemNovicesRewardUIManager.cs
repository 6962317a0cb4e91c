/*
 * Window for the newcomer reward: it shows the current reward's icon and count from
 * CSystemNovicesRewardDataManager.NowData and refreshes the claim button about once per second. A
 * click on BeiYing_ closes the window only while the reward is not yet claimable. The receive
 * button acts only when the reward is claimable: it grants the reward, saves and logs it, advances
 * to the next reward, and closes. Closing goes through TweenEnd, whose end callback closes the
 * window.
 */
using UnityEngine;
using System.Collections.Generic;
using Calratec;

public class CSystemNovicesRewardUIManager : CBaseWindow
{
    public UISprite Icon;
    public UILabel WaitTime;
    public UILabel GoodsNumber;
    public GameObject ReceiveButton;

    public UISprite BtnBg;
    public UISprite BtnFont;

    /// <summary>
    /// Seconds accumulated since the last refresh.
    /// </summary>
    private float deltatime_ = 0;

    void OnEnable()
    {
        UIEventListener.Get(BeiYing_).onClick += OnButtonClick;
        UIEventListener.Get(ReceiveButton).onClick += OnButtonClick;
        AnimationStart(true);
        InitData();
    }

    void OnDisable()
    {
        UIEventListener.Get(BeiYing_).onClick -= OnButtonClick;
        UIEventListener.Get(ReceiveButton).onClick -= OnButtonClick;
    }

    void Update()
    {
        if (deltatime_ >= 1)
        {
            // Resetting to 0 drops any time over one second, so refreshes drift slightly later
            // than once per second.
            deltatime_ = 0;
            ShowNovicesRewardTime();
        }
        deltatime_ += Time.deltaTime;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void InitData() {
        // With no current reward, the icon, count and timer are left as they were.
        if (CSystemNovicesRewardDataManager.Instance().NowData != null)
        {
            // Goods id 101 uses a fixed sprite; ids above 400 use the id mod 400 plus "_0", so 403
            // gives "texture_goods_3_0"; any other id, such as 205, gives "texture_goods_205".
            if (CSystemNovicesRewardDataManager.Instance().NowData.GoodsID == 101)
            {
                Icon.spriteName = "texture_goods_101_1";
            }
            else if (CSystemNovicesRewardDataManager.Instance().NowData.GoodsID>400)
            {
                Icon.spriteName = "texture_goods_" + (CSystemNovicesRewardDataManager.Instance().NowData.GoodsID % 400)+"_0";
            }
            else
            {
                Icon.spriteName = "texture_goods_" + CSystemNovicesRewardDataManager.Instance().NowData.GoodsID;
            }
            
            Icon.MakePixelPerfect();
            GoodsNumber.text = CSystemNovicesRewardDataManager.Instance().NowData.Number.ToString();
            ShowNovicesRewardTime();
        }
    }

    void OnButtonClick(GameObject obj) {
        // Ignored once the reward is claimable, so the window then closes only by claiming.
        if (obj == BeiYing_)
        {
            if (CSystemNovicesRewardDataManager.Instance().IsReceive)
            {
                return;
            }
            TweenEnd();
        }
        else if (obj == ReceiveButton)
        {
            // When the reward is not yet claimable, the click does nothing.
            if (CSystemNovicesRewardDataManager.Instance().IsReceive == true)
            {
                //领取
                OnReceive();
                TweenEnd();
            }
        }
    }

    void ShowNovicesRewardTime()
    {
        // When claimable, the button turns white and WaitTime keeps its last text; otherwise the
        // button turns black and WaitTime shows the remaining time.
        if (CSystemNovicesRewardDataManager.Instance().IsReceive)
        {
            BtnBg.color = Color.white;
            BtnFont.color = Color.white;
        }
        else
        {
            BtnBg.color = Color.black;
            BtnFont.color = Color.black;
            WaitTime.text = CSystemNovicesRewardDataManager.Instance().TimeShow;
        }
    }

    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        CUIWindowManager.Instance().CloseWindow(EUIWindowID.EN_UIWID_NOVICESREWARD_PANEL, true);
    }

    /// <summary>
    /// 领取新手奖励
    /// </summary>
    void OnReceive()
    {
        // The goods id picks the reward kind: 101 is diamonds, 201 to 299 are crystals, and above
        // 400 are tower chips; any other id, such as 150 or 350, grants nothing but still advances
        // to the next reward.
        if (CSystemNovicesRewardDataManager.Instance().NowData.GoodsID == 101)
        {
            //钻石
            CGameData.Instance().AddDiamond(CSystemNovicesRewardDataManager.Instance().NowData.Number);

            //日志
            CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoGainLog("xinshou", string.Empty, CSystemNovicesRewardDataManager.Instance().NowData.Number);
            // Player data is saved before the log is sent.
            CGameDataConfig.Instance().WritePlayerData(CGameData.Instance());

            CNetWorkDataManager.Instance().SendGameLog();
        }
        else if (CSystemNovicesRewardDataManager.Instance().NowData.GoodsID > 200 && CSystemNovicesRewardDataManager.Instance().NowData.GoodsID < 300)
        {
            //晶石
            CGameData.Instance().GetCrystalData().AddGoods(CSystemNovicesRewardDataManager.Instance().NowData.GoodsID, CSystemNovicesRewardDataManager.Instance().NowData.Number);

            //日志
            List<CSellGoods> mList = new List<CSellGoods>();
            CSellGoods good_ = new CSellGoods();
            good_.item_id = CSystemNovicesRewardDataManager.Instance().NowData.GoodsID;
            good_.item_num = CSystemNovicesRewardDataManager.Instance().NowData.Number;
            mList.Add(good_);

            // Logged as change type 7 with a JSON list of one entry holding the unreduced goods id
            // and the count.
            CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(7, string.Empty, "[]", 0, 0, LitJson.JsonMapper.ToJson(mList));
            CGameDataConfig.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());
            CGameDataConfig.Instance().WritePlayerGameShopLog(CGameData.Instance().GetPlayerGameShopLog());
            CGameData.Instance().SaveWriteGameLogData();
            CNetWorkDataManager.Instance().SendGameLog();
        }
        else if (CSystemNovicesRewardDataManager.Instance().NowData.GoodsID > 400)
        {
            //碎片
            CGameData.Instance().AddTowerChip(CSystemNovicesRewardDataManager.Instance().NowData.GoodsID % 400 ,CSystemNovicesRewardDataManager.Instance().NowData.Number);

            //日志
            List<CSellGoods> mList = new List<CSellGoods>();
            CSellGoods good_ = new CSellGoods();
            good_.item_id = CSystemNovicesRewardDataManager.Instance().NowData.GoodsID;
            good_.item_num = CSystemNovicesRewardDataManager.Instance().NowData.Number;
            mList.Add(good_);

            CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(7, string.Empty, "[]", 0, 0, LitJson.JsonMapper.ToJson(mList));
            CGameDataConfig.Instance().WritePlayerData(CGameData.Instance());
            CGameDataConfig.Instance().WritePlayerGameShopLog(CGameData.Instance().GetPlayerGameShopLog());
            CGameData.Instance().SaveWriteGameLogData();
            CNetWorkDataManager.Instance().SendGameLog();
        }

        // Runs after every branch, so the reward advances even when nothing was granted.
        CSystemNovicesRewardDataManager.Instance().SetNextNovicesReward();
    }

}
