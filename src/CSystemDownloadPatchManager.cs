/*
 * Drives a patch download bar whose fill grows by a fixed count of files each frame. Once the fill
 * reaches 0.99 it broadcasts the patch-complete event a single time, and its own listener answers
 * that event. The handler fills the bar, waits half a second and asks the update-data manager to
 * install. If versions remain, it starts the next download and resets the counters through
 * RestartDownload; otherwise a single-button dialog offers to quit. IsDownloadComplete_ keeps the
 * broadcast from repeating until a restart clears it.
 */
using System.Collections;
using UnityEngine;

public class CSystemDownloadPatchManager : CBaseWindow
{
    public UISprite LoadingSp;
    public Transform LoadingTrof;
    public UILabel TipsLabel_;	//Tips
    public UILabel CountLabel_; //下载个数显示

    private int downloadSpeed;			//每帧下载文件个数
    private int curdownloadcount = 0;		//当前下载文件个数
    private int alldownloadcount;		//总下载文件个数
    private bool IsDownloadComplete_ = false;	//文件下载是否完成

    void OnEnable()
    {
        // This is only the starting look; the first Update replaces it with curdownloadcount /
        // alldownloadcount.
        LoadingSp.fillAmount = 0.15f;   //从15%开始显示

        Calratec.CVesionInfo downInfo = ISingleton<CSystemUpdateDataManager>.Instance().GetCurDownload();
        curdownloadcount = 0;
        downloadSpeed = 30;
        alldownloadcount = downInfo.datacount;

        Messenger.AddListener(OnRescourseCompleteHandleEvent, ESystemEventType.EN_SYSTEM_PATCH_COMPLETE);
    }

    void OnDisable()
    {
        Messenger.RemoveListener(OnRescourseCompleteHandleEvent, ESystemEventType.EN_SYSTEM_PATCH_COMPLETE);
    }

    private void OnRescourseCompleteHandleEvent()
    {
        ShowComplete();

        StartCoroutine(DownloadComplete());
    }

    private IEnumerator DownloadComplete()
    {
        yield return new WaitForSeconds(0.5f);

        ISingleton<CSystemUpdateDataManager>.Instance().StartInstall();

        if (!ISingleton<CSystemUpdateDataManager>.Instance().IsInstallComplete())   //如果没有全部安装完成
        {
            ISingleton<CSystemUpdateDataManager>.Instance().StartDownLoad();
            RestartDownload();  //继续下一个版本的下载
        }
        else
        {
            CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(transform, EDialogType.EN_DIALOG_TYPE_TIPS);
            dialog.ShowDialog("更新完成需要重新进入游戏才能生效！", "提示");
            dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_SINGLE_BUTTON);
            dialog.delegate_ = OnDownloadCompleteClickHandleEvent;
        }
    }

    private void OnDownloadCompleteClickHandleEvent(int index)
    {
        if (index == 1)
        {
            Application.Quit();
        }
    }

    void Update()
    {
        if (LoadingSp.fillAmount < 0.99f)
        {
            curdownloadcount += downloadSpeed;
            // Example: with alldownloadcount 300 and speed 30, the fill is 0.9 after nine frames
            // and 1.0 after ten, so the broadcast follows on the eleventh frame.
            LoadingSp.fillAmount = (float)curdownloadcount / alldownloadcount;
            ShowDownLoadNum();
        }
        else
        {
            if (IsDownloadComplete_ == false)
            {
                IsDownloadComplete_ = true;
                Messenger.Broadcast(ESystemEventType.EN_SYSTEM_PATCH_COMPLETE);
            }
        }
    }

    private void ShowDownLoadNum()
    {
        CountLabel_.text = curdownloadcount + "/" + alldownloadcount;
    }

    public void ShowComplete()
    {
        LoadingSp.fillAmount = 1.0f;
        // With the fill at 1.0 the x offset is 88 + 0.85 * 507, about 518.95.
        LoadingTrof.transform.localPosition = new Vector3(88 + (LoadingSp.fillAmount - 0.15f) * 507, 0, 0);
    }

    public void RestartDownload()
    {
        LoadingSp.fillAmount = 0.0f;

        Calratec.CVesionInfo downInfo = ISingleton<CSystemUpdateDataManager>.Instance().GetCurDownload();
        curdownloadcount = 0;
        downloadSpeed = 30;
        alldownloadcount = downInfo.datacount;

        // Clearing the flag lets Update broadcast completion again for the next version.
        IsDownloadComplete_ = false;
    }
}
