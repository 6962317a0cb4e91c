/*
 * Listens, while enabled, for the order-success event and looks up the bought product's configured
 * type from its numeric product id. It then rebroadcasts a type-specific event so the matching
 * feature can grant the goods, and closes the order panel. Adding the listener in OnEnable and
 * removing it in OnDisable keeps the handler attached only while the component is active.
 */
using UnityEngine;
using BrivoRix.Unity3d;
using Calratec;

public class CGameOrderCallBackManager : MonoBehaviour
{
    void OnEnable()
    {
        Messenger.AddListener<NtOrderInfo>(OnOrderSucceCallBack, ESystemEventType.EN_ORDER_SUCCE);
    }

    void OnDisable()
    {
        Messenger.RemoveListener<NtOrderInfo>(OnOrderSucceCallBack, ESystemEventType.EN_ORDER_SUCCE);
    }

    void OnOrderSucceCallBack(BrivoRix.Unity3d.NtOrderInfo info)
    {
        // The SDK reports the product id as a string, so it is parsed back to the integer key used
        // by the order config table; a non-numeric id makes int.Parse throw.
        int pid_ = int.Parse(info.productId);

        COrderData orderdata_ = COrderConfig.Instance().GetOrderByItemID(pid_);

        ProductType ptype = orderdata_.PType;

        switch (ptype)
        {
            case ProductType.Power:
                Messenger.Broadcast<bool>(ESystemEventType.EN_ORDER_SUCCE_POWER, true);
                break;

            case ProductType.XianTao:
                Messenger.Broadcast(ESystemEventType.EN_ORDER_SUCCE_XIANTAO);
                break;

            case ProductType.Food_1:
                // Both food packs share one event: the first flag is true for the single pack and
                // false for the ten-pack, and the second flag is true for both.
                Messenger.Broadcast<bool, bool>(ESystemEventType.EN_ORDER_SUCCE_FOOD, true, true);
                break;

            case ProductType.Food_10:
                Messenger.Broadcast<bool, bool>(ESystemEventType.EN_ORDER_SUCCE_FOOD, false, true);
                break;

            case ProductType.Sign:
                Messenger.Broadcast(ESystemEventType.EN_ORDER_SUCCE_SIGN);
                break;

            case ProductType.Diamond:
                Messenger.Broadcast<NtOrderInfo>(ESystemEventType.EN_ORDER_SUCCE_Diamond, info);
                break;
        }
        // Runs after the switch, so the order panel closes for every product, including types with
        // no case above.
        CUIWindowManager.Instance().CloseWindow(EUIWindowID.EN_UIWID_ORDER_PANEL, true);
    }

}
