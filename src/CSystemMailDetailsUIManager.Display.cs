/*
 * Shows the mail held in CSystemMailDataManager's CurChoiseDetails. Start fills in the title,
 * sender, text and attachment slots, then places the attachments below the text. A click on the
 * receive button plays a sound and asks the server for the mail's attachments. The
 * EN_READ_MAIL_COMPLETE broadcast then calls TweenEnd. When the tween ends, a notice mail is
 * marked checked and its window closes. Any other mail logs the gain, saves and sends the logs,
 * shows the goods list and closes.
 */
using Calratec;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class CSystemMailDetailsUIManager : CBaseWindow
{
    /// <summary>
    /// Handlers are added on enable and removed with the same delegates in OnDisable, so enabling
    /// the window again does not stack them.
    /// </summary>
    private void OnEnable()
    {
        // Both handlers share one name. The two-argument overload matches onPress and gives the
        // press effect; the one-argument overload matches onClick and asks for the attachments.
        UIEventListener.Get(ReceviceButton).onPress += OnCloseButtonClick;
        UIEventListener.Get(ReceviceButton).onClick += OnCloseButtonClick;
        Messenger.AddListener(OnChangeEmailHandleEvent, ESystemEventType.EN_READ_MAIL_COMPLETE);
        AnimationStart(true);
    }
    private void OnDisable()
    {
        UIEventListener.Get(ReceviceButton).onPress -= OnCloseButtonClick;
        UIEventListener.Get(ReceviceButton).onClick -= OnCloseButtonClick;
        Messenger.RemoveListener(OnChangeEmailHandleEvent, ESystemEventType.EN_READ_MAIL_COMPLETE);

    }
    /// <summary>
    /// 动画结束
    /// </summary>
    private void OnChangeEmailHandleEvent()
    {
        TweenEnd();
    }
    /// <summary>
    /// 动画结束
    /// </summary>
    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        // A notice mail has nothing to claim: it is only marked checked, broadcast and closed.
        if (Details_.Type == EMailType.EN_MAIL_NOTICE)
        {
            Details_.IsCheck = true;
            Messenger.Broadcast<CMailData>(ESystemEventType.EN_MAIL_UPDATA_ISCHECK, Details_);
            ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_MAIL_DETAILS_SHOW_PANEL, true);
        }
        else
        {
            CGameData.Instance().GetWriteGameLogMgr().CreateGetMailCompleteLog(Details_.ID);
            int yuanbaonum = 0;
            List<CSellGoods> GoodsInfo = new List<CSellGoods>();
            for (int i = 0; i < Details_.ReceviceWelfare.Count; i++)
            {
                // Item 101 is summed on its own; every other item becomes a goods entry. E.g.
                // {101×50, 205×2, 101×10} gives yuanbaonum 60 and one entry, 205×2.
                if (Details_.ReceviceWelfare[i].ID == 101)
                {
                    yuanbaonum += Details_.ReceviceWelfare[i].Number;
                }
                else
                {
                    CSellGoods good = new CSellGoods();
                    good.item_id = Details_.ReceviceWelfare[i].ID;
                    good.item_num = Details_.ReceviceWelfare[i].Number;
                    GoodsInfo.Add(good);
                }
            }

            // The resource log holds only GoodsInfo as JSON. The item-101 total is logged
            // separately, and only when it is not zero.
            CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(
                8,
                Details_.ID.ToString(),
                "[]",
                0,
                0,
                LitJson.JsonMapper.ToJson(GoodsInfo),
            string.Empty);

            if (yuanbaonum != 0)
            {
                CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoGainLog("Mail", Details_.ID.ToString(), yuanbaonum);
            }
            // Player data and logs are saved before SendGameLog sends the logs.
            ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
            CGameData.Instance().SaveWriteGameLogData();
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            Messenger.Broadcast<GameObject>(ESystemEventType.EN_MAIL_GRID_ITEM, Details_.OBj);
            // The goods list gets the full attachment list, item 101 included.
            ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(Details_.ReceviceWelfare);
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODSLIST_PANEL);
            ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_MAIL_DETAILS_RECEVICE_PANEL, true);
        }
    }
    private void Start()
    {
        // Every slot is hidden first, and setWelFare shows one per attachment. InitMailDetails
        // needs GridList, so it must come after this.
        UIGrid_ = Grid.GetComponent<UIGrid>();
        GridList = UIGrid_.GetChildList();
        for (int i = 0; i < GridList.Count; i++)
        {
            GridList[i].gameObject.SetActive(false);
        }
        InitMailDetails();
        SpringPanel_ = ScrollPanel.GetComponent<SpringPanel>();
        // The scroll panel draws two depth steps above the window's own panel.
        ScrollPanel.GetComponent<UIPanel>().depth = this.gameObject.GetComponent<UIPanel>().depth + 2;
        if (SpringPanel_ == null)
        {
            SpringPanel_ = ScrollPanel.AddComponent<SpringPanel>();
        }
    }
    private void SetTitle(string title)
    {
        MailDetailsTitle.text = title;
    }
    private void SetFromName(string name)
    {
        MailDetailsFrom.text = name;
    }
    private void SetMailDec(string dec)
    {
        MailDetailsDec.text = dec;
    }
    private void setWelFare(List<CGoodsData> welfare)
    {
        for (int i = 0; i < welfare.Count; i++)
        {
            if (welfare[i].ID > 400)
            {
                // IDs above 400 take their sprite from the template data, e.g. Data_ 7 gives
                // "texture_goods_7_0". Others use the ID, e.g. "texture_goods_205".
                WelfareKind_[i].spriteName = ("texture_goods_" + welfare[i].GetTemplete().Data_) + "_0";
            }
            else
            {
                WelfareKind_[i].spriteName = "texture_goods_" + welfare[i].ID;
            }

            if (Details_.Type == EMailType.EN_MAIL_NOTICE)
            {
                WelfareCount_[i].text = ("x" + welfare[i].Number);
            }
            else
            {
                WelfareCount_[i].text = welfare[i].Number.ToString();
            }
            // Slot i belongs to attachment i, so WelfareKind_, WelfareCount_ and GridList need at
            // least as many entries as there are attachments.
            GridList[i].gameObject.SetActive(true);
        }
    }
    private void InitMailDetails()
    {
        Details_ = ISingleton<CSystemMailDataManager>.Instance().CurChoiseDetails;
        // With no chosen mail, the labels, slots and layout are left untouched.
        if (Details_ != null)
        {
            SetTitle(Details_.Title);
            SetFromName(Details_.FromName);
            SetMailDec(Details_.Desc);
            setWelFare(Details_.ReceviceWelfare);
            UpdateUI();
        }
    }
    /// <summary>
    /// 根据长度调整 附件
    /// </summary>
    private void UpdateUI()
    {
        // wdith_ holds the text's height. Attachments go 50 below the text's bottom: text at y 100
        // with height 300 gives nowheight_ -200 and a y of -250.
        float wdith_ = MailDetailsDec.height;
        Vector3 localPosition = WelfarerObj.transform.localPosition;
        float nowheight_ = -wdith_ + MailDetailsDec.transform.localPosition.y;
        WelfarerObj.transform.localPosition = new Vector3(localPosition.x, (nowheight_ - 50), localPosition.z);
        if (Details_.Type == EMailType.EN_MAIL_NOTICE)
        {
            // Short text gets a fixed y instead: -85 for a notice with height up to 198, and 15
            // for other mails with height up to 110.
            if (wdith_ > 198)
            {
                WelfarerObj.transform.localPosition = new Vector3(localPosition.x, (nowheight_ - 50), localPosition.z);
            }
            else
            {
                WelfarerObj.transform.localPosition = new Vector3(localPosition.x, -85, localPosition.z);
            }
        }
        else
        {
            if (wdith_ > 110)
            {
                WelfarerObj.transform.localPosition = new Vector3(localPosition.x, (nowheight_ - 50), localPosition.z);
            }
            else
            {
                WelfarerObj.transform.localPosition = new Vector3(localPosition.x, 15.0f, localPosition.z);
            }
        }

        BoxCollider boxcollider = ItemOBj.GetComponent<BoxCollider>();
        if (Details_.Type == EMailType.EN_MAIL_NOTICE)
        {
            // The collider grows from its current size by the text height plus 64, or plus 145 for
            // other mails, so each call adds again.
            boxcollider.size = new Vector3(boxcollider.size.x, (boxcollider.size.y + wdith_ + 64), boxcollider.size.z);

        }
        else
        {
            boxcollider.size = new Vector3(boxcollider.size.x, (boxcollider.size.y + wdith_ + 145), boxcollider.size.z);

        }
    }
    private void OnCloseButtonClick(GameObject obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        // Asks the server for this mail's attachments; the window closes only after the
        // read-complete broadcast.
        ISingleton<CNetWorkDataManager>.Instance().GainAppendEmail(Details_.ID);
    }
    private void OnCloseButtonClick(GameObject obj, bool pressed)
    {
        CGlobleConfig.OnPressHandleEvent(obj, pressed);
    }
}
