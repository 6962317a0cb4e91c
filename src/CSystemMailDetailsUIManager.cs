/*
 * Holds the scene references for the mail-details window: title, sender and body labels, the
 * receive button, the reward rows with their icon and count lists, and the grid and scroll panel
 * that lay them out.
 */
using Calratec;
using System.Collections.Generic;
using UnityEngine;
public partial class CSystemMailDetailsUIManager : CBaseWindow
{
    public UILabel MailDetailsTitle;
    public UILabel MailDetailsFrom;
    public UILabel MailDetailsDec;
    public GameObject ReceviceButton;
    public GameObject welFareObj;
    public List<UISprite> WelfareKind_;
    public List<UILabel> WelfareCount_;
    public GameObject Grid;
    UIGrid UIGrid_;
    public GameObject ScrollPanel;
    SpringPanel SpringPanel_;
    List<Transform> GridList = new List<Transform>();

    /// <summary>
    /// The mail whose details this window shows.
    /// </summary>
    CMailData Details_ = null;
    /// <summary>
    /// 需要自己动态手动调整位置 所以相似 更新UI尽量少调用
    /// 0号位置
    /// </summary>
    public GameObject ItemOBj;
    public GameObject WelfarerObj;
}
