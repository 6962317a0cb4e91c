/*
 * Drives one row of the mail list. SetInformation stores a CMailData and fills the title, sender
 * and date labels, showing the new-mail marker while the mail is unchecked. Clicking the row
 * broadcasts EN_UI_MAIL_SELECTMAIL with it. Clicking Receive asks CSystemMailDataManager for that
 * mail's details. When EN_GET_SINGLE_MAIL_COMPLETE arrives, only the row whose ID matches stores
 * the full data, records it as the current choice and opens the receive panel for welfare mail or
 * the show panel otherwise.
 */
using Calratec;
using System;
using UnityEngine;

public class CSystemMailGridItemManager : MonoBehaviour
{
    public UISprite MailIcon;
    public UILabel MailTitle;
    public UILabel MailFrom;
    public UILabel MailDate;
    public UISprite NewMail;
    public GameObject Receive;
    /// <summary>
    /// Set by SetInformation and replaced by the full details when they arrive; the details handler
    /// reads its ID, so SetInformation must have run with non-null data.
    /// </summary>
    private CMailData MailData_;
    private void OnEnable()
    {
        UIEventListener.Get(Receive).onPress += OnGotoMailDetailEvent;
        UIEventListener.Get(Receive).onClick += OnGotoMailDetailEvent;
        UIEventListener.Get(this.gameObject).onClick += OnGotoMailDetailEvent;
        // Every enabled row hears this event, so the ID check below decides which row opens the
        // window.
        Messenger.AddListener<CMailData>(OnGetMailDetailsHandleEvent, ESystemEventType.EN_GET_SINGLE_MAIL_COMPLETE);
    }
    private void OnDisable()
    {
        UIEventListener.Get(Receive).onPress -= OnGotoMailDetailEvent;
        UIEventListener.Get(Receive).onClick -= OnGotoMailDetailEvent;
        UIEventListener.Get(this.gameObject).onClick -= OnGotoMailDetailEvent;
        Messenger.RemoveListener<CMailData>(OnGetMailDetailsHandleEvent, ESystemEventType.EN_GET_SINGLE_MAIL_COMPLETE);
    }
    private void OnGetMailDetailsHandleEvent(CMailData data)
    {
        if (data.ID == MailData_.ID)
        {
            MailData_ = data;
            // Links the mail back to this row's GameObject before it becomes the manager's current
            // choice.
            MailData_.OBj = this.gameObject;
            ISingleton<CSystemMailDataManager>.Instance().CurChoiseDetails = MailData_;
            // Welfare mail opens the receive panel; every other type opens the read-only details
            // panel.
            if (MailData_.Type == EMailType.EN_MAIL_WELFARE)
            {
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_MAIL_DETAILS_RECEVICE_PANEL);
            }
            else
            {
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_MAIL_DETAILS_SHOW_PANEL);
            }
        }
    }
    private void OnGotoMailDetailEvent(GameObject obj, bool press)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        // Only presses on Receive go to the shared press handler; presses on the row itself just
        // play the sound.
        if(obj == Receive)
        {
            CGlobleConfig.OnPressHandleEvent(obj, press);
        }
    }
    /// <summary>
    /// 弹出插入Item
    /// </summary>
    /// <param name="obj"></param>
    private void OnGotoMailDetailEvent(GameObject obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        if (obj == Receive)//领取 查看 邮件
        {
            // The answer comes back through EN_GET_SINGLE_MAIL_COMPLETE, handled above.
            ISingleton<CSystemMailDataManager>.Instance().getMailDataDetails(MailData_.ID);
        }
        else if(obj == this.gameObject)
        {
            Messenger.Broadcast<GameObject>(EUIEventType.EN_UI_MAIL_SELECTMAIL, this.gameObject);
        }
    }

    /// <summary>
    /// 设置当前数据信息
    /// </summary>
    /// <param name="data"></param>
    public void SetInformation(CMailData data)
    {
        MailData_ = data;
        if (MailData_ != null)
        {
            SetISshowNewMail(MailData_.IsCheck);

            SetIcoShow(MailData_.ID);
            SetTitle(MailData_.Title);
            SetFromName(MailData_.FromName);
            SetDate(MailData_.StartData);
        }
    }

    /// <summary>
    /// 是否隐藏 未读邮件
    /// </summary>
    /// <param name="active"></param>
    private void SetISshowNewMail(bool active)
    {
        // IsCheck true means already read, so the marker is hidden.
        NewMail.gameObject.SetActive(!active);
    }

    /// <summary>
    /// 显示头像
    /// </summary>
    /// <param name="level"></param>
    private void SetIcoShow(int level)
    {
    }

    /// <summary>
    /// 标题
    /// </summary>
    /// <param name="title"></param>
    private void SetTitle(string title)
    {
        MailTitle.text = title;
    }
    /// <summary>
    /// 发送人
    /// </summary>
    /// <param name="name"></param>
    private void SetFromName(string name)
    {
        MailFrom.text = name;
    }
    /// <summary>
    /// 收取邮件时间
    /// </summary>
    /// <param name="date"></param>
    private void SetDate(string date)
    {
        MailDate.text = date;
    }
}
