/*
 * Update prompt window. On Start it reinitialises the update data manager and reads VesionCount. A
 * value of zero or more shows a prompt chosen by IsAllDownLoad; otherwise the window closes
 * itself. The forced prompt has one button, and its callback only logs. The optional prompt has
 * two buttons, and choosing index 1 begins the download and opens the download panel.
 */
using UnityEngine;

public class CSystemUpdateUiManager : CBaseWindow
{
	#region MonoBehavior Functions

	private void Start()
    {
        ISingleton<CSystemUpdateDataManager>.Instance().InitData();
        // A negative count means no pending version, which leads to the close branch below.
        if (ISingleton<CSystemUpdateDataManager>.Instance().VesionCount >= 0)
        {
            if (ISingleton<CSystemUpdateDataManager>.Instance().IsAllDownLoad)
            {
                ShowForceUpdate();
            }
            else
            {
                ShowNoForceUpdate();
            }
            Debug.Log("版本需要更新！");
        }
        else
        {
            // The true argument is passed to the window manager together with this window's own
            // id.
            ISingleton<CUIWindowManager>.Instance().CloseWindow(windowID_, true);
        }
	}

    private void OnForceUpdateCallBack(int index)
    {
        // Index 0 is the single button of the forced prompt; it only writes a log line.
        if (index == 0)
        {
            Debug.Log("登录页面进行更新！");
        }
    }

    private void ShowForceUpdate()
    {
        // 产生一个弹窗
        CSimpleDialog newDialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(transform, EDialogType.EN_DIALOG_TYPE_TIPS);
        // 显示消息框
        newDialog.ShowDialog("检测到新的游戏版本,当前版本已不可用,请前往下载.下载就送168钻石!", "提示");
        // 设置单按钮
        newDialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_SINGLE_BUTTON);
        // 设置回调方法
        newDialog.delegate_ = OnForceUpdateCallBack;
    }

    private void OnNoForceUpdateCallBack(int index)
    {
        // Index 1 is the confirm button of the two-button prompt; any other index just leaves the
        // dialog's choice unhandled here.
        if (index == 1)
        {
            Debug.Log("非强制性更新");
            // Must run before the download panel opens, so that GetCurDownload points at the next
            // pending version.
            ISingleton<CSystemUpdateDataManager>.Instance().StartDownLoad();
            // 加载下载界面
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Login,EUIWindowID.EN_UIWID_DOWNLOAD_PANEL, 0);
        }
    }

    private void ShowNoForceUpdate()
    {
        // 产生一个弹窗
        CSimpleDialog newDialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(transform, EDialogType.EN_DIALOG_TYPE_TIPS);
        // 显示消息框
        newDialog.ShowDialog("游戏内容有更新，更新就送68钻石，要现在就更新吗?", "提示");
        // 设置双按钮
        newDialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
        // 设置回调方法
        newDialog.delegate_ = OnNoForceUpdateCallBack;
    }

	#endregion
}
