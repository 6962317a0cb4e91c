/*
 * Shows error dialogs for server error messages. Start subscribes OnErrorHandleEvent to
 * EN_NW_ERROR on the network manager and OnDestroy removes it, so the handler only runs while this
 * component exists. Code 806 resets the flash-sale data and broadcasts a refresh event instead of
 * showing a dialog. Listed codes are turned into message text shown in a buttonless error dialog,
 * and any other code is only logged.
 */
using System;
using Sellelio.Unity.Net.Client;
using UnityEngine;
using pb_message;

/// <summary>
/// 网络错误信息回调处理
/// </summary>
public class CNetWorkErrorCallBack : MonoBehaviour
{
    void Start()
    {
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_ERROR, OnErrorHandleEvent);
    }
    private void OnErrorHandleEvent(ProtobufCommand command)
    {
        // The payload is cast with as, so a command whose Object is not an ErrorMsg leaves
        // errormsg null.
        ErrorMsg errormsg = (command.Object as ErrorMsg);
        Debug.Log("Error :   msg.msg:" + errormsg.msg + " code:" + errormsg.code + "   openid = " + errormsg.open_id);

        string errormsgstring = string.Empty;
        //客户端独有的代码
        if (errormsg.code == 806)//限时商品错误码
        {
            //请求抢购的时候，如果是错误信息为  806：当前没有抢购的商品，则刷新购买界面
            Debug.Log("当前没有抢购的商品");
            // A fresh FlashSaleTime replaces the stored sale data, and the broadcast lets
            // listeners refresh the shop view.
            FlashSaleTime mFlashSaleTime = new FlashSaleTime();
            ISingleton<CSystemShopDataManager>.Instance().SetFlashSaleData(mFlashSaleTime);
            Messenger.Broadcast(ESystemEventType.EN_GET_SHOP_LIMIT_ITEM_COMPLETE);
        }
        else
        {
            //所有的错误码   路径： //U3DClient/客户端文档/其他功能/错误代码分类说明.xlsx
            if (errormsg.code == 1)
            {
                Debug.LogError("系统错误");
                errormsgstring = "系统错误";
            }
            else if (errormsg.code == 2)
            {
                Debug.LogError("系统在线玩家过多");
                errormsgstring = "系统在线玩家过多";
            }
            else if (errormsg.code == 4)
            {
                Debug.LogError("找不到玩家");
                errormsgstring = "找不到玩家";
            }
            else if (errormsg.code == 5)
            {
                Debug.LogError("校验码失败，请重新登录");
                errormsgstring = "校验码失败，请重新登录";
            }
            else if (errormsg.code == 7)
            {
                Debug.LogError("帐号已经被绑定");
                errormsgstring = "帐号已经被绑定";
            }
            else if (errormsg.code == 201)
            {
                Debug.LogError("重复注册");
                errormsgstring = "重复注册";
            }
            else if (errormsg.code == 203)
            {
                Debug.LogError("用户不存在");
                errormsgstring = "用户不存在";
            }
            else if (errormsg.code == 301)
            {
                Debug.LogError("没有该道具");
                errormsgstring = "没有该道具";
            }
            else if (errormsg.code == 302)
            {
                Debug.LogError("钻石不足");
                errormsgstring = "钻石不足";
            }
            else if (errormsg.code == 902)
            {
                // 补签次数超过上限
                CSimpleDialog SimpleDialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                // Code 902 builds its own dialog and leaves errormsgstring empty, so the shared
                // dialog below is not shown a second time.
                SimpleDialog.ShowDialog("补签次数超过上限！", "提示");
                SimpleDialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
                SimpleDialog.DestoryOnClick(true);
            }
            // Only codes that set errormsgstring reach the dialog; unmapped codes such as 3 or 6
            // leave it empty and show nothing.
            if (!string.IsNullOrEmpty(errormsgstring))
            {
                CSimpleDialog ErrorDialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                ErrorDialog.ShowDialog(errormsgstring, "提示");
                ErrorDialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
                ErrorDialog.DestoryOnClick(true);
            }
        }

    }

    void OnClickDialogHandleEvent(int index)
    {
        // Quits the application whenever called, ignoring index.
        Application.Quit();
    }


    void OnDestroy()
    {
        CNetWorkManager.GetInstance().UnRegistMessageEventHandle(ENetWorkCommand.EN_NW_ERROR, OnErrorHandleEvent);
    }

}
