/*
 * Singleton that picks a payment channel, registers the configured products with the SDK and
 * starts purchases. The constructor clears the registration flag and picks the channel: the
 * NetEase channel when logged in there, otherwise the one the SDK derives from the SIM's IMSI.
 * SendOrderReq looks up the SDK product; on a miss it either registers every product and retries,
 * or asks for a SIM when no channel can be found. The four carrier channels build an order locally
 * with a clock-based order id and pass it to ntCheckOrder. Any other channel requests an order id
 * from the server, and Order then submits using msg_order_status and msg_order_id, which must be
 * filled in before it is called.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using BrivoRix.Unity3d;
using Calratec;

public class CGameOrderManager : ISingleton<CGameOrderManager>
{
    /// <summary>
    /// Product found by the last successful SendOrderReq; every order builder and Order read it, so
    /// they must run only after such a lookup.
    /// </summary>
    private NtProduct orderProduct_;

    public NtOrderInfo CheckProduct;//ios校验订单
    /// <summary>
    /// Reset to 0 at the start of each SendOrderReq.
    /// </summary>
    public int ReqCheckCount = 0;

    /// <summary>
    /// Overwritten from the IMSI when not logged in to NetEase and on every failed product lookup;
    /// product registration uses it as a channel key.
    /// </summary>
    public string sms_order_channel = "wo_app";
    public string netease_order_channel = "netease";
    private string mm_channel_id = "mm_10086";
    private string wo_channel_id = "wo_app";
    private string egame_channel_id = "play_telecom";  //爱游戏支付
    private string g10086_channel_id = "g_10086";//移动基地支付
    private string ios_channel_id = "app_store";

    /// <summary>
    /// Compared against the carrier channel ids in SendOrderReq to choose the purchase path; empty
    /// until InitOrderChannelID runs.
    /// </summary>
    public string order_channel_id = string.Empty;
    /// <summary>
    /// Product id shared with the order panel and the energy window, which set it before the panel
    /// opens.
    /// </summary>
    public int OrderPID = 1;
    public string msg_order_id = "";
    /// <summary>
    /// 0 means an order id was obtained; with the initial -2, Order only logs failure.
    /// </summary>
    public int msg_order_status = -2;
    public string msg_order_msg = "";

    public List<NtOrderInfo> NotDeliverNtOrderInfos = new List<NtOrderInfo>();

    public Queue<string> QueueInfos = new Queue<string>();  //报订单队列 sms

    /// <summary>
    /// Clearing the flag means the first lookup miss in SendOrderReq triggers a full product
    /// registration.
    /// </summary>
    public CGameOrderManager()
    {
        CGlobleConfig.IsRegisterProduct = false;
        InitOrderChannelID();
    }

    public void InitOrderChannelID()
    {
        if (CGlobleConfig.IsLoginNetEase)
        {   
            order_channel_id = netease_order_channel;
        }
        else
        {
            // In the NetEase branch above, sms_order_channel keeps its default value.
            sms_order_channel = SdkU3d.getChannelByImsi();
            Debug.Log("根据imsi获取 sms_order_channel：" + sms_order_channel);
            order_channel_id = sms_order_channel;
        }
        
        Debug.Log("order_channel_id   " + order_channel_id);

    }

    public void RegisterProductbyChannel()
    {
        Debug.Log("开始注册商品");
        // A null table leaves IsRegisterProduct false and registers nothing.
        Dictionary<int, COrderData> dic_product_ = ISingleton<COrderConfig>.instance.GetOrderTable();
        if (dic_product_ == null)
        {
            Debug.LogError("没有找到sim卡对应的渠道注册商品");
            return;
        }
        List<COrderData> list = new List<COrderData>();
        foreach (COrderData orderdata in dic_product_.Values)
        {
            list.Add(orderdata);
        }
        for (int i = 0; i < list.Count; i++)
        {
            // Each product is registered under both the SMS channel and the NetEase channel, with
            // OrderName as its name on each; the two keys must differ, since Dictionary.Add throws
            // on a duplicate key.
            Dictionary<string, string> dic_product_Info = new Dictionary<string, string>();
            dic_product_Info.Add(sms_order_channel, list[i].OrderName);
            dic_product_Info.Add(netease_order_channel, list[i].OrderName);
            // Registered with its config id as the SDK product id, its price and a count of 1.
            SdkU3d.regProduct(list[i].PID.ToString(), list[i].PName, list[i].PPrice, 1, dic_product_Info);
        }
        // Set only after every product has been registered; SendOrderReq checks it so registration
        // is not repeated.
        CGlobleConfig.IsRegisterProduct = true;
        Debug.Log("商品注册完成");
    }

    void ShowDialog()
    {
        // Tip dialog with no buttons that destroys itself on click, telling the player to insert a
        // SIM card.
        CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
        dialog.ShowDialog("请插入sim卡", "提示");
        dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
        dialog.DestoryOnClick(true);
    }

    public void SendOrderReq(string pid)
    {
        ReqCheckCount = 0;
        NtProduct findPro = NtOrderInfo.getProduct(pid);
        if (findPro == null)
        {
            Debug.LogError(pid + "此商品没有注册支付");

            // Re-reads the channel from the IMSI; an empty result means no SIM channel is
            // available, so no registration is attempted.
            sms_order_channel = SdkU3d.getChannelByImsi();
            if (sms_order_channel.Equals(string.Empty))
            {
                ShowDialog();
            }
            else if (!CGlobleConfig.IsRegisterProduct)  //还没有注册商品，但能获取渠道id时，注册商品
            {
                // Retries the lookup after registration; once IsRegisterProduct is true, a second
                // miss falls through both branches and ends the recursion.
                ISingleton<CGameOrderManager>.Instance().RegisterProductbyChannel();
                SendOrderReq(pid);
            }
        }
        else
        {
            // Stored for the order builders below and for Order.
            orderProduct_ = findPro;
            // The carrier channels build the order locally and need no server round trip.
            if (order_channel_id == mm_channel_id)
            {
                MMOrder();
            }
            else if (order_channel_id == wo_channel_id)
            {
                WoAppOrder();
            }
            else if (order_channel_id == egame_channel_id)
            {
                EGameOrder();
            }
            else if (order_channel_id == g10086_channel_id)
            {
                G10086Order();
            }
            else
            {
                // Every other channel, NetEase included, needs an SDK login and a network
                // connection before the server is asked for an order id for this pid.
                if (!SdkU3d.hasLogin())
                {
                    Debug.Log("You hasn't login");
                    return;
                }
                if (CNetWorkManager.GetInstance().IsHaveNetWork())
                {
                    CNetWorkDataManager.Instance().GetPayOrderId(pid);
                }
                else
                {
                    Debug.LogError("网络错误");
                }
            }
        }
    }

    /// <summary>
    /// Builds the order from orderProduct_ and the server-supplied order id; unlike the local
    /// builders, it sets no order status.
    /// </summary>
    public void Order()
    {
        if (msg_order_status == 0)
        {
            Debug.Log("获取订单号成功");
            //构建订单信息
            NtOrderInfo orderInfo = new NtOrderInfo();
            orderInfo.productId = orderProduct_.id;
            orderInfo.orderChannel = order_channel_id;
            orderInfo.orderId = msg_order_id;
            orderInfo.orderDesc = orderProduct_.name;
            orderInfo.productCurrentPrice = orderProduct_.price;
            orderInfo.productCount = 1;

            //发起支付
            Debug.Log("网易支付");
            Debug.Log("getPayChannelByPid " + SdkU3d.getPayChannelByPid(orderInfo.productId));
            SdkU3d.ntCheckOrder(orderInfo);
        }
        else
        {
            Debug.Log("获取订单号失败");
        }
        Debug.Log("msg_order_status  " + msg_order_status + "\nmsg_order_id  " + msg_order_id + "\nmsg_order_msg  " + msg_order_msg);
    }

    private void IOSOrder()
    {
        Debug.Log("IOS支付");
        NtOrderInfo orderInfo = new NtOrderInfo();
        orderInfo.productId = orderProduct_.id;
        orderInfo.orderChannel = order_channel_id;
        // The id concatenates unpadded time components, so its length varies with the current
        // time.
        msg_order_id = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() +
            DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString();
        orderInfo.orderId = msg_order_id;
        orderInfo.orderStatus = OrderStatus.OS_PREPARING;
        orderInfo.orderDesc = orderProduct_.name;
        orderInfo.productCurrentPrice = orderProduct_.price;
        orderInfo.productCount = 1;

        SdkU3d.ntCheckOrder(orderInfo);
    }

    /// <summary>
    /// Unlike the other carrier builders, the MM id is not padded to 24 characters.
    /// </summary>
    private void MMOrder()
    {
        Debug.Log("移动MM支付");
        NtOrderInfo orderInfo = new NtOrderInfo();
        orderInfo.productId = orderProduct_.id;
        orderInfo.orderChannel = order_channel_id;
        msg_order_id = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString()
                            + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString();
        orderInfo.orderId = msg_order_id;
        orderInfo.orderStatus = OrderStatus.OS_PREPARING;
        orderInfo.orderDesc = orderProduct_.name;
        orderInfo.productCurrentPrice = orderProduct_.price;
        orderInfo.productCount = 1;
        SdkU3d.ntCheckOrder(orderInfo);
    }

    private void WoAppOrder()
    {
        Debug.Log("沃商店支付");
        NtOrderInfo orderInfo = new NtOrderInfo();
        orderInfo.productId = orderProduct_.id;
        orderInfo.orderChannel = order_channel_id;
        msg_order_id = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() +
                        DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString();
        // Pads with 'w' up to 24 characters; a 12-character timestamp gets 12 'w's, and an id
        // already 24 or longer is unchanged.
        for (int i = msg_order_id.Length; i < 24; i++)
        {
            msg_order_id = msg_order_id + 'w';
        }

        orderInfo.orderId = msg_order_id;
        orderInfo.orderStatus = OrderStatus.OS_PREPARING;
        orderInfo.orderDesc = orderProduct_.name;
        orderInfo.productCurrentPrice = orderProduct_.price;
        orderInfo.productCount = 1;
        SdkU3d.ntCheckOrder(orderInfo);
    }

    private void EGameOrder()
    {
        Debug.Log("爱游戏支付");
        NtOrderInfo orderInfo = new NtOrderInfo();
        orderInfo.productId = orderProduct_.id;
        orderInfo.orderChannel = order_channel_id;
        msg_order_id = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() +
                        DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString();
        for (int i = msg_order_id.Length; i < 24; i++)
        {
            msg_order_id = msg_order_id + 'w';
        }
        orderInfo.orderId = msg_order_id;
        orderInfo.orderStatus = OrderStatus.OS_PREPARING;
        orderInfo.orderDesc = orderProduct_.name;
        orderInfo.productCurrentPrice = orderProduct_.price;
        orderInfo.productCount = 1;
        SdkU3d.ntCheckOrder(orderInfo);
    }

    private void G10086Order()
    {
        Debug.Log("移动基地支付");
        NtOrderInfo orderInfo = new NtOrderInfo();
        orderInfo.productId = orderProduct_.id;
        orderInfo.orderChannel = order_channel_id;
        msg_order_id = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() +
                        DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString();
        for (int i = msg_order_id.Length; i < 24; i++)
        {
            msg_order_id = msg_order_id + 'w';
        }
        orderInfo.orderId = msg_order_id;
        orderInfo.orderStatus = OrderStatus.OS_PREPARING;
        orderInfo.orderDesc = orderProduct_.name;
        orderInfo.productCurrentPrice = orderProduct_.price;
        orderInfo.productCount = 1;
        SdkU3d.ntCheckOrder(orderInfo);
    }

}
