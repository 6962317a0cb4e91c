/*
 * Drives one recharge entry in the shop: it shows a diamond package and its bonus label, starts an
 * order when clicked and credits diamonds when the matching order succeeds. InitData stores the
 * recharge row, and SetShow picks the description, flag and the diamond amount AddNumber_ from it.
 * A click records ProductOrderType as the order ID and either sends the order request or opens the
 * order panel. The success handler credits diamonds, counts the purchase, saves data, then re-runs
 * InitData so the first-recharge bonus drops off after one buy.
 */
using UnityEngine;
using LitJson;

public class CSystemShopPayItem : MonoBehaviour//点击充值项
{
    public UISprite Head;//头像
    public UISprite FlagSprite;//标签
    public UILabel Name;//名称
    public UILabel Desc;//描述
    public UILabel SurpriseLabel;//描述
    public UILabel QuotaLabel; 
    public UILabel Price;//价格


    private Calratec.CRechargeData RechargeData_;//充值详情信息
    /// <summary>
    /// Diamonds credited on success; set by SetShow as IngotNum_ plus whichever rebate the current
    /// display uses.
    /// </summary>
    private int AddNumber_;//添加数量

    /// <summary>
    /// Product ID matched against order results, so each item instance must hold a distinct value.
    /// </summary>
    public int ProductOrderType = 1;
    void OnEnable()
    {
        UIEventListener.Get(gameObject).onClick += OnButtonClickCallBack;
        Messenger.AddListener<BrivoRix.Unity3d.NtOrderInfo>(OnOrderDiamondSucce, ESystemEventType.EN_ORDER_SUCCE_Diamond);//充值成功回调
    }

    void OnDisable()
    {
        UIEventListener.Get(gameObject).onClick -= OnButtonClickCallBack;
        Messenger.RemoveListener<BrivoRix.Unity3d.NtOrderInfo>(OnOrderDiamondSucce, ESystemEventType.EN_ORDER_SUCCE_Diamond);//充值成功回调
    }

    private void OnButtonClickCallBack(GameObject obj)
    {
        // A click before InitData has set RechargeData_ is ignored.
        if (obj == gameObject&&RechargeData_!=null)
        {
            ISingleton<CGameOrderManager>.Instance().OrderPID = ProductOrderType;// 设置钻石
            if (CGlobleConfig.IsLoginNetEase)
            {
                // The order request takes the product ID as a string; otherwise the order panel
                // opens and handles confirmation.
                ISingleton<CGameOrderManager>.Instance().SendOrderReq(ISingleton<CGameOrderManager>.Instance().OrderPID.ToString());
            }
            else
            {
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_ORDER_PANEL, 0);//弹出确认界面
            }
        }
    }

   /// <summary>
    /// 充值成功
    /// </summary>
    /// <param name="pid"></param>
    private void OnOrderSuccess(int pid)
    {
        // Credits diamonds, records the buy and shows the success dialog for a successful order
        // whose ID matches ProductOrderType, logging status 1 with empty order details.
        if (pid == ProductOrderType)
        {
            ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_WAITING_PANEL, true);
            ISingleton<CSystemShopDataManager>.Instance().AddDiamond(RechargeData_.Price_, AddNumber_);//添加钻石
            AddShop(RechargeData_.Index_);
            //更改玩家首冲状态
            if (!Calratec.CGameData.Instance().GetPlayerGameShopLog().IsReceiveRecharge
                &&!Calratec.CGameData.Instance().GetPlayerGameShopLog().IsRecharge)
            {
                Calratec.CGameData.Instance().GetPlayerGameShopLog().IsRecharge = true;
            }
            CSimpleDialog _dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
            _dialog.ShowDialog("成功充值" + AddNumber_ + "钻石", "提示");
            _dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
            _dialog.DestoryOnClick(true);
            //统计数据
            Calratec.CGameData.Instance().GetWriteGameLogMgr().CreatePrepaidLog(AddNumber_, RechargeData_.Price_, string.Empty, 1,string.Empty,string.Empty,string.Empty);//记录钻石获得数量
            //存储档案
            ISingleton<Calratec.CGameDataConfig>.Instance().WritePlayerGameShopLog(Calratec.CGameData.Instance().GetPlayerGameShopLog());//记录玩家商店日志表
            ISingleton<Calratec.CGameDataConfig>.Instance().WritePlayerData(Calratec.CGameData.Instance());//记录玩家档案
            Calratec.CGameData.Instance().SaveWriteGameLogData();//记录Log统计
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();//发送log统计到服务器
            // Re-running InitData after AddShop makes GetShop nonzero, so a first-time bonus is no
            // longer shown.
            InitData(RechargeData_);
        }
    }

    private void OnOrderDiamondSucce(BrivoRix.Unity3d.NtOrderInfo info)
    {
        // productId arrives as a string and is parsed with int.Parse, so it must hold a decimal
        // integer; every enabled pay item gets the broadcast and only the matching one proceeds.
        if (int.Parse(info.productId) == ProductOrderType)
        {
            ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_WAITING_PANEL, true);
            ISingleton<CSystemShopDataManager>.Instance().AddDiamond(RechargeData_.Price_, AddNumber_);//添加钻石
            AddShop(RechargeData_.Index_);
            //更改玩家首冲状态
            if (!Calratec.CGameData.Instance().GetPlayerGameShopLog().IsReceiveRecharge
                && !Calratec.CGameData.Instance().GetPlayerGameShopLog().IsRecharge)
            {
                Calratec.CGameData.Instance().GetPlayerGameShopLog().IsRecharge = true;
            }
            //统计数据
            Calratec.CGameData.Instance().GetWriteGameLogMgr().CreatePrepaidLog(AddNumber_, RechargeData_.Price_, string.Empty, (int)info.orderStatus,info.orderDesc,info.orderChannel.ToString(), info.orderId.ToString());//记录钻石获得数量
            //存储档案
            ISingleton<Calratec.CGameDataConfig>.Instance().WritePlayerGameShopLog(Calratec.CGameData.Instance().GetPlayerGameShopLog());//记录玩家商店日志表
            ISingleton<Calratec.CGameDataConfig>.Instance().WritePlayerData(Calratec.CGameData.Instance());//记录玩家档案
            Calratec.CGameData.Instance().SaveWriteGameLogData();//记录Log统计
            //发送log统计到服务器
            if(ISingleton<CGameOrderManager>.Instance().NotDeliverNtOrderInfos.Count==0)
            {
                CSimpleDialog _dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                _dialog.ShowDialog("成功充值" + AddNumber_ + "钻石", "提示");
                _dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
                _dialog.DestoryOnClick(true);
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            }
            InitData(RechargeData_);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="rechargeData">充值表数据</param>
    public void InitData(Calratec.CRechargeData rechargeData)
    {
        RechargeData_ = rechargeData;
        // Only a two-entry BuyTypeList_ is handled: index 1 says whether a bonus is offered and
        // index 0 picks the plain or limited display.
        if (rechargeData.BuyTypeList_ != null && rechargeData.BuyTypeList_.Count ==2)
        {
            if (rechargeData.BuyTypeList_[1] == 1)//如果还有送额度
            {
                // Example: IngotNum_ 60 and Rebate_2_ 60 show the bonus display and credit 120 on
                // a first recharge.
                if (GetShop(rechargeData.Index_) == 0)//没有充值过
                {
                    SetShow(rechargeData, true, false);//充值一次送额度
                }
                else if (rechargeData.BuyTypeList_[0] == 0)//还可以额度兑换
                {
                    SetShow(rechargeData, false, false);//充值不送额度
                }
                else if (rechargeData.BuyTypeList_[0] == 2)//限额兑换
                {
                    SetShow(rechargeData, false, true);
                }
            }
            else if(rechargeData.BuyTypeList_[1]==0)
            {
                if (rechargeData.BuyTypeList_[0] == 0)//还可以额度兑换
                {
                    SetShow(rechargeData, false, false);//充值不送额度
                }
                else if (rechargeData.BuyTypeList_[0] == 2)//限额兑换
                {
                    SetShow(rechargeData, false, true);
                }
            }
        }
    }

    void SetShow(Calratec.CRechargeData rechargeData, bool isQuota, bool isSurprise)
    {
        // Index_ is one-based while sprite names start at 0, so Index_ 1 uses
        // "texture_goods_diamond_0".
        Head.spriteName = "texture_goods_diamond_" + (rechargeData.Index_ - 1);
        Name.text = rechargeData.Name_;
        Price.text = rechargeData.Price_.ToString();
        // isQuota shows the quota label and Desc_2_ with Rebate_2_; otherwise the surprise label
        // shows with Desc_1_ and Rebate_1_, and the flag appears only when isSurprise is set.
        if (isQuota)
        {
            Desc.text = rechargeData.Desc_2_;
            SurpriseLabel.gameObject.SetActive(false);
            QuotaLabel.gameObject.SetActive(true);
            FlagSprite.gameObject.SetActive(true);
            FlagSprite.spriteName = "texture_shop_Quota";
            AddNumber_ = rechargeData.IngotNum_ + rechargeData.Rebate_2_;
        }
        else
        {
            Desc.text = rechargeData.Desc_1_;
            SurpriseLabel.gameObject.SetActive(true);
            QuotaLabel.gameObject.SetActive(false);
            if (isSurprise)
            {
                FlagSprite.gameObject.SetActive(true);
                FlagSprite.spriteName = "texture_shop_SuperValue";
            }
            else
            {
                FlagSprite.gameObject.SetActive(false);
            }
            AddNumber_ = rechargeData.IngotNum_ + rechargeData.Rebate_1_;
        }
    }

    /// <summary>
    /// 添加购买数量
    /// </summary>
    /// <param name="id"></param>
    private void AddShop(int id)
    {
        //添加记录
        Calratec.CGameData.Instance().GetPlayerGameShopLog().AddShop(id,1);

    }

    /// <summary>
    /// 检查购买记录
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private int GetShop(int id)
    {
        // An unrecorded ID returns -1, which is mapped to zero purchases so InitData can test for
        // 0.
        int count = Calratec.CGameData.Instance().GetPlayerGameShopLog().GetShop(id);
        if(count==-1)
        {
            return 0;
        }
        return count;
    }
}
