/*
 * Holds the mail-list window's references: the close button, the grid built from the GridItem
 * template, the selection highlight and its scroll panel.
 */
using UnityEngine;
using System.Collections.Generic;
public partial class CSystemMailUIManager : CBaseWindow
{
    public GameObject CloseButton;
    public GameObject ItemGridList;
    public GameObject GridItem;
    public GameObject SelectMail;
    GameObject SelectMailClone;
    GameObject SelectMailObj_;
    public GameObject ScrollPanel;
    SpringPanel SpringPanel_;
    private UIGrid UIGrid_;
    private List<Transform> GridList = new List<Transform>();
}
