// The script on the "RObj" object that receives the sign-in/billing SDK's callbacks and turns them into the game's broadcasts and calls.
using LitJson;
using UnityEngine;

namespace BrivoRix.Unity3d
{
    public class SdkCallbackReceiver : MonoBehaviour
    {
        void OnLoginDone(string code)
        {
            if (code == "0")
            {
                Messenger.Broadcast(ESystemEventType.EN_USER_LOGIN_DONE);
            }
        }

        void onLogoutDone(string code)
        {
            Messenger.Broadcast(ESystemEventType.EN_USER_LOGOUT_DONE);
        }

        // A checked order is confirmed with the game server (1027), which alone decides whether it was paid.
        void OnOrderCheck(string json)
        {
            NtOrderInfo order = JsonMapper.ToObject<NtOrderInfo>(json);
            if (order.orderStatus == OrderStatus.OS_SDK_CHECK_OK)
            {
                ISingleton<CNetWorkDataManager>.Instance().CheckOrderId(order);
            }
        }
    }
}
