/*
 * Shows a loading bar that counts resource-completion events against a total that arrives through
 * a separate event. CurrNumber starts at 1, each completion adds one, and progress is CurrNumber /
 * AllNumber, while Update eases the fill toward progress by 0.01 a frame. When CurrNumber passes
 * AllNumber, the bar is filled. After half a second the loading panel closes and each queued
 * window is added or shown according to its flags. A system completion also queues the login
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSystemLoadingUIManager : CBaseWindow
{
    public UISprite LoadingSp;
    public Transform LoadingTrof;
    public UILabel TipsLabel_;	//Tips

    private List<SUIRescourse> UIRescourseList = new List<SUIRescourse>();
    private int AllNumber = 1;
    private int CurrNumber = 1;
    private float progress = 1;

    void OnEnable()
    {
        Messenger.AddListener<int>(OnDownLoadResources, EUIEventType.EN_UI_LOADING_DOWNLOAD_RESOURCES);
        Messenger.AddListener(OnSystemRescourseCompleteHandleEvent, ESystemEventType.EN_SYSTEM_RESCOURSE_COMPLETE);
        Messenger.AddListener<SUIRescourse>(OnUIRescourseCompleteHandleEvent, EUIEventType.EN_UI_LOADING_RESCOURSE_COMPLETE);

        LoadingSp.fillAmount = 0.0f;
        UIRescourseList.Clear();
        AllNumber = 1;
        CurrNumber = 1;
        // These are reset on every enable so a reused window starts a fresh count from 1 of 1.
        progress = 1;

        ShowTips();
    }

    void OnDisable()
    {
        Messenger.RemoveListener<int>(OnDownLoadResources, EUIEventType.EN_UI_LOADING_DOWNLOAD_RESOURCES);
        Messenger.RemoveListener(OnSystemRescourseCompleteHandleEvent, ESystemEventType.EN_SYSTEM_RESCOURSE_COMPLETE);
        Messenger.RemoveListener<SUIRescourse>(OnUIRescourseCompleteHandleEvent, EUIEventType.EN_UI_LOADING_RESCOURSE_COMPLETE);
    }

    /// <summary>
    /// 系统资源加载完成
    /// </summary>
    private void OnSystemRescourseCompleteHandleEvent()
    {
        CurrNumber++;
        if (CurrNumber > AllNumber)
        {
            LoadingSp.fillAmount = 1.0f;
            SUIRescourse uiRescourse = new SUIRescourse();
            uiRescourse.type = EUIWindowType.EN_UI_Login;
            uiRescourse.id = EUIWindowID.EN_UIWID_LOGIN_PANEL;
            uiRescourse.isAddShowWindow = false;
            UIRescourseList.Add(uiRescourse);
            StartCoroutine(DownloadComplete());
        }
        else
        {
            // Example: AllNumber 3 gives 1/3 at start and 2/3 then 3/3 after two completions; the
            // third completion makes CurrNumber 4 and finishes.
            progress = CurrNumber * 1.0f / AllNumber;
        }
    }

    private void OnUIRescourseCompleteHandleEvent(SUIRescourse uiRescourse)
    {
        CurrNumber++;
        UIRescourseList.Add(uiRescourse);
        if (CurrNumber > AllNumber)
        {
            LoadingSp.fillAmount = 1.0f;
            StartCoroutine(DownloadComplete());
        }
        else
        {
            progress = CurrNumber * 1.0f / AllNumber;
        }
    }

    private IEnumerator DownloadComplete()
    {
        yield return new WaitForSeconds(0.5f);
        ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_LOADING_PANEL, true);
        for (int i = 0; i < UIRescourseList.Count; ++i)
        {
            if (UIRescourseList[i].isAddShowWindow)
            {
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(UIRescourseList[i].type, UIRescourseList[i].id, 0);
            }
            else if (UIRescourseList[i].isShowWindow)
            {
                ISingleton<CUIWindowManager>.Instance().ShowWindow(UIRescourseList[i].type, UIRescourseList[i].id, true);
            }
        }
    }

    public void Update()
    {
        if (LoadingSp.fillAmount < progress)
        {
            // The fill moves 0.01 a frame, so going from empty to full takes about a hundred
            // frames unless a completion sets it to 1 first.
            LoadingSp.fillAmount += 0.01f;
        }
    }

    private void ShowTips()
    {
        TipsLabel_.text = ISingleton<CTipsConfig>.Instance().GetRandomTips();
    }

    private void OnDownLoadResources(int number)
    {
        AllNumber = number;
        // CurrNumber is kept, so a total that arrives late is measured against completions already
        // counted.
        progress = CurrNumber * 1.0f / AllNumber;
    }
}
