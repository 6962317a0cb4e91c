/*
 * Builds and runs the achievement window, with one grid per category (summoner, game, level,
 * treasure, special). OnEnable loads data through the CSystemAchievementDataManager singleton,
 * fills each grid with one item per achievement, writes the count labels and badges, and then
 * selects a starting tab. The order of these steps matters: InitializeList picks ButtonFlag, and
 * SetButtonHove needs it to choose the tab. Switching tabs un-highlights the previous selection
 * held in LastButton/LastGrid/LastName_ and highlights the clicked one. A message handler
 * refreshes one category when an item reports completion. When the close tween ends, the window is
 * closed and the data singleton destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 成就界面
/// </summary>
public class CSystemAchievementUiManager : CBaseWindow
{
    public GameObject SummonerButton;   // 召唤师成就按钮
    public GameObject GameButton;       // 关卡成就按钮
    public GameObject LevelButton;      // 等级成就按钮
    public GameObject TreasureButton;   // 宝物成就按钮
    public GameObject SpecialButton;    // 特殊成就按钮
    public GameObject CloseButton;      // 关闭按钮

    public UILabel AllNumberLabel;      // 成就数量标签

    public GameObject SummonerGrid;
    public GameObject GameGrid;
    public GameObject LevelGrid;
    public GameObject TreasureGrid;
    public GameObject SpecialGrid;

    /// <summary>
    /// Each item list holds one manager per instantiated item, in data-list order; UpdataGridItem
    /// pairs them with the data list by index.
    /// </summary>
    public List<CSystemAchievementGridItemManager> SummonerItemList;
    public List<CSystemAchievementGridItemManager> GameItemList;
    public List<CSystemAchievementGridItemManager> LevelItemList;
    public List<CSystemAchievementGridItemManager> TreasureItemList;
    public List<CSystemAchievementGridItemManager> SpecialItemList;
    /// <summary>
    /// Badge objects indexed in parallel with FinishAchievementCount; UpdataGridItemUIByComplete
    /// maps type 1..5 to indices 0..4.
    /// </summary>
    public List<GameObject> TipsList;

    public GameObject GridItem;         // 成就item

    public GameObject ScrollPanel;

    /// <summary>
    /// Used to scroll the panel back to its origin on every tab change; it is fetched or added in
    /// OnEnable before the first ButtonHover call.
    /// </summary>
    SpringPanel SpringPanel_;

    /// <summary>
    /// Starting tab, 1..5 as in SetButtonHove; -1 means not yet chosen; otherwise it is the Type of
    /// the first claimable achievement found.
    /// </summary>
    int ButtonFlag = -1;
    /// <summary>
    /// The currently selected tab, written only by ButtonHover; the click handlers compare against
    /// LastButton and undo its highlight with these three values.
    /// </summary>
    GameObject LastButton = null;
    GameObject LastGrid = null;
    string LastName_ = null;

    UIGrid UIgrid_;
    Transform GridFirstChild_;

    /// <summary>
    /// Destroying the data singleton makes the next opening rebuild its data from InitData.
    /// </summary>
    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_ACHIEVEMENT_PANEL, true);
        ISingleton<CSystemAchievementDataManager>.Destroy();
    }

    void OnEnable()
    {
        // Added here and removed in OnDisable, so each enable/disable cycle registers exactly one
        // handler.
        Messenger.AddListener<int>(UpdataGridItemUIByComplete, ESystemEventType.EN_UPDATA_CHIVEVMENT_GRIDITEM);

        UIEventListener.Get(SummonerButton).onClick += OnSummonerClick;
        UIEventListener.Get(GameButton).onClick += OnGameClick;
        UIEventListener.Get(LevelButton).onClick += OnLevelClick;
        UIEventListener.Get(TreasureButton).onClick += OnTreasureClick;
        UIEventListener.Get(SpecialButton).onClick += OnSpecialClick;
        UIEventListener.Get(CloseButton).onClick += OnCloseButtonClick;

        AnimationStart(false);

        SpringPanel_ = ScrollPanel.GetComponent<SpringPanel>();
        if (SpringPanel_ == null)
        {
            SpringPanel_ = ScrollPanel.AddComponent<SpringPanel>();
        }
        // Reset so each opening picks its starting tab again from fresh data.
        ButtonFlag = -1;

        // Must run before the category lists below are read.
        ISingleton<CSystemAchievementDataManager>.Instance().InitData();

        // ButtonFlag comes from the first list, in this order, that has a claimable entry; if
        // summoner has none but game does, the game entry's Type wins.
        InitializeList(ISingleton<CSystemAchievementDataManager>.Instance().SummonerList, SummonerGrid, SummonerItemList);
        InitializeList(ISingleton<CSystemAchievementDataManager>.Instance().GameList, GameGrid, GameItemList);
        InitializeList(ISingleton<CSystemAchievementDataManager>.Instance().LevelList, LevelGrid, LevelItemList);
        InitializeList(ISingleton<CSystemAchievementDataManager>.Instance().TreasureList, TreasureGrid, TreasureItemList);
        InitializeList(ISingleton<CSystemAchievementDataManager>.Instance().SpecialList, SpecialGrid, SpecialItemList);

        InitializeData();

        // Runs after all grids exist; with no claimable entry anywhere (ButtonFlag -1) the
        // summoner tab is selected.
        SetButtonHove();
    }

    void OnDisable()
    {

        Messenger.RemoveListener<int>(UpdataGridItemUIByComplete, ESystemEventType.EN_UPDATA_CHIVEVMENT_GRIDITEM);

        UIEventListener.Get(SummonerButton).onClick -= OnSummonerClick;
        UIEventListener.Get(GameButton).onClick -= OnGameClick;
        UIEventListener.Get(LevelButton).onClick -= OnLevelClick;
        UIEventListener.Get(TreasureButton).onClick -= OnTreasureClick;
        UIEventListener.Get(SpecialButton).onClick -= OnSpecialClick;
        UIEventListener.Get(CloseButton).onClick -= OnCloseButtonClick;
    }

    public override void OnAnimationStartCallBack()
    {
        base.OnAnimationStartCallBack();

        // While the newbie guide is unfinished, the first item of the selected grid is registered
        // as a guide target, but only if its StatusList[1] object is active. LastGrid was set by
        // SetButtonHove in OnEnable.
        if (!Calratec.CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
        {
            UIgrid_ = LastGrid.GetComponent<UIGrid>();
            if (UIgrid_ != null)
            {
                GridFirstChild_ = UIgrid_.GetChild(0);
                if (GridFirstChild_ != null)
                {
                    CSystemAchievementGridItemManager item = GridFirstChild_.gameObject.GetComponent<CSystemAchievementGridItemManager>();
                    if (item != null)
                    {
                        if (item.StatusList[1].activeSelf)
                        {
                            ISingleton<CUIWindowManager>.Instance().AddGuideObj("Achievement_GameButton", item.StatusList[1]);
                        }
                    }
                }
            }
        }      
    }

    // Use this for initialization
    void Start()
    {
        // Two above the window's own panel, so the scroll contents draw over it.
        ScrollPanel.GetComponent<UIPanel>().depth = gameObject.GetComponent<UIPanel>().depth + 2;
    }

   

    //设置初始按钮状态
    void SetButtonHove()
    {
        // Flags 1..5 select the matching tab; any other value, including -1, falls back to
        // summoner.
        if (ButtonFlag == 1)
        {
            ButtonHover(SummonerButton, SummonerGrid, "summoner");
        }
        else if (ButtonFlag == 2)
        {
            ButtonHover(GameButton, GameGrid, "game");
        }
        else if (ButtonFlag == 3)
        {
            ButtonHover(LevelButton, LevelGrid, "level");
        }
        else if (ButtonFlag == 4)
        {
            ButtonHover(TreasureButton, TreasureGrid, "treasure");
        }
        else if (ButtonFlag == 5)
        {
            ButtonHover(SpecialButton, SpecialGrid, "special");
        }
        else
        {
            ButtonHover(SummonerButton, SummonerGrid, "summoner");
        }
    }
    void OnSummonerClick(GameObject obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        // Clicking the already selected tab only plays the sound; this also keeps ButtonHover from
        // appending "_pressed" a second time.
        if (!LastButton.Equals(obj))
        {
            ButtonNormal(LastButton, LastGrid, LastName_);
            ButtonHover(obj, SummonerGrid, "summoner");
        }
    }

    void OnGameClick(GameObject obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        if (!LastButton.Equals(obj))
        {
            ButtonNormal(LastButton, LastGrid, LastName_);
            ButtonHover(obj, GameGrid, "game");
        }
    }

    void OnLevelClick(GameObject obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        if (!LastButton.Equals(obj))
        {
            ButtonNormal(LastButton, LastGrid, LastName_);
            ButtonHover(obj, LevelGrid, "level");
        }
    }

    void OnTreasureClick(GameObject obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        if (!LastButton.Equals(obj))
        {
            ButtonNormal(LastButton, LastGrid, LastName_);
            ButtonHover(obj, TreasureGrid, "treasure");
        }
    }

    void OnSpecialClick(GameObject obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        if (!LastButton.Equals(obj))
        {
            ButtonNormal(LastButton, LastGrid, LastName_);
            ButtonHover(obj, SpecialGrid, "special");
        }
    }

    //按钮获得焦点的样式
    void ButtonHover(GameObject button, GameObject grid, string name)
    {
        // The child named after the tab holds its icon; "_pressed" is appended to its sprite name,
        // so icon "x" becomes "x_pressed", and ButtonNormal strips it again.
        if (button != null && grid != null)
        {
            button.GetComponent<UISprite>().spriteName = "textrue_achievement_button_pressed";
            button.transform.FindChild(name).GetComponent<UISprite>().spriteName += "_pressed";

            LastButton = button;
            LastGrid = grid;
            LastName_ = name;
            grid.SetActive(true);
            // Resetting the grid to y 135 and springing the panel to zero shows the newly selected
            // list from its top.
            grid.transform.localPosition = new Vector3(0, 135, 0);
            SpringPanel_.target = Vector3.zero;
            SpringPanel_.enabled = true;
        }
    }

    //按钮失去焦点时的样式
    void ButtonNormal(GameObject button, GameObject grid, string name)
    {
        if (button != null && grid != null)
        {
            button.GetComponent<UISprite>().spriteName = "textrue_achievement_button_normal";
            // Replace removes every "_pressed" occurrence, restoring the name ButtonHover started
            // from.
            button.transform.FindChild(name).GetComponent<UISprite>().spriteName =
                button.transform.FindChild(name).GetComponent<UISprite>().spriteName.Replace("_pressed", string.Empty);

            // Only the selected tab's grid stays active.
            grid.SetActive(false);
            grid.transform.localPosition = new Vector3(0, 135, 0);
            SpringPanel_.target = Vector3.zero;
            SpringPanel_.enabled = true;
        }
    }
        


    //实例化函数
    void InitializeList(List<Calratec.CAchievementModelData> list, GameObject grid, List<CSystemAchievementGridItemManager> itemList)
    {
        // Skipped entirely if the list, grid or item template is missing, which leaves itemList
        // empty for that category.
        if (list != null && grid != null && GridItem != null)
        {
            // Flags are written into the shared data objects in place, so the name key below and
            // GetButtonFlag both see them.
            list = SetAchievementSortFlatg(list);

            // Only the first category that has a claimable entry sets the flag; later calls keep
            // it.
            if (ButtonFlag < 0)
            {
                ButtonFlag = GetButtonFlag(list);
            }
                      

            grid.transform.localPosition = new Vector3(0, 135, 0);
            for (int i = 0; i < list.Count; ++i)
            {
                GameObject obj = Instantiate(GridItem) as GameObject;
                if (obj != null)
                {
                    CSystemAchievementGridItemManager itemManager = obj.GetComponent<CSystemAchievementGridItemManager>();
                    // Guards against adding the same manager twice.
                    if (!itemList.Contains(itemManager))
                    {
                        itemList.Add(itemManager);
                    }
                    itemManager.SetInformation(list[i]);

                    // Assigning transform.parent keeps the world transform, so the template's
                    // local position and scale are copied back afterwards.
                    Vector3 local = GridItem.transform.localPosition;
                    Vector3 localScale = GridItem.transform.localScale;
                    // Name key = (SortFlag+1)*1000 + Kind*10 + Level. For example, SortFlag 0,
                    // Kind 3, Level 2 gives "1032", and the same achievement already claimed (flag
                    // 2) gives "3032". Sorted by name, claimable items come first, then incomplete
                    // ones, then claimed ones.
                    obj.name = ((list[i].SortFlag + 1) * 1000 + list[i].Kind * 10 + list[i].Level).ToString();
                    obj.transform.parent = grid.transform;
                    obj.transform.localScale = localScale;
                    obj.transform.localPosition = local;
                    obj.SetActive(true);
                }
            }
            // repositionNow makes UIGrid lay its children out again on its next update.
            grid.GetComponent<UIGrid>().repositionNow = true;
            UIgrid_ = grid.GetComponent<UIGrid>();
            UIgrid_.repositionNow = true;
            

        }
    }

    //添加成就完成标志
    List<Calratec.CAchievementModelData> SetAchievementSortFlatg(List<Calratec.CAchievementModelData> list)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            Calratec.CAchievementCompleteData cacd = ISingleton<CSystemAchievementDataManager>.Instance().AchievementList_[list[i].ID];
            // SortFlag values: 0 means complete with its diamond not yet taken, 1 means not
            // complete, and 2 means complete with the diamond taken; lower values sort first.
            if (cacd.IsComplete)
            {
                if (cacd.IsGetDiamond)
                {
                    list[i].SortFlag = 2;
                }
                else
                {
                    list[i].SortFlag = 0;
                }
            }
            else
            {
                list[i].SortFlag = 1;
            }
        }

        return list;
    }

    //得到初始按钮标识
    int GetButtonFlag(List<Calratec.CAchievementModelData> list)
    {
        // Scans in the list's own order (the list is not reordered) and returns -1 when no entry
        // is claimable.
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].SortFlag == 0)
            {
                return list[i].Type;
            }
        }

        return -1;
    }

    //关闭按钮响应事件
    void OnCloseButtonClick(GameObject obj)
    {
        TweenEnd();
    }

    //初始化提示文字
    void InitializeData()
    {
        //成就数量
        string all = ISingleton<CSystemAchievementDataManager>.Instance().GetAllCount().ToString();
        string allNumber = ISingleton<CSystemAchievementDataManager>.Instance().GetAllNumber().ToString();
        // Shows GetAllCount over GetAllNumber; for example, 12 and 40 give "12/40".
        AllNumberLabel.text = all + "/" + allNumber;

        //召唤师成就
        UILabel summonerLeftLabel = SummonerButton.transform.FindChild("Label_Left").GetComponent<UILabel>();
        UILabel summonerRightLabel = SummonerButton.transform.FindChild("Label_Right").GetComponent<UILabel>();
        // Each tab button needs children named Label_Left and Label_Right; Label_Left gets the
        // category counter and Label_Right gets "/" plus its total.
        if (summonerLeftLabel != null && summonerRightLabel != null)
        {
            summonerLeftLabel.text = ISingleton<CSystemAchievementDataManager>.Instance().SummonerCount.ToString();
            summonerRightLabel.text = "/" + ISingleton<CSystemAchievementDataManager>.Instance().GetSummonerAllNumber().ToString();
        }

        //游戏关卡成就
        UILabel gameLeftLabel = GameButton.transform.FindChild("Label_Left").GetComponent<UILabel>();
        UILabel gameRightLabel = GameButton.transform.FindChild("Label_Right").GetComponent<UILabel>();
        if (gameLeftLabel != null && gameRightLabel != null)
        {
            gameLeftLabel.text = ISingleton<CSystemAchievementDataManager>.Instance().GameCount.ToString();
            gameRightLabel.text = "/" + ISingleton<CSystemAchievementDataManager>.Instance().GetGameAllNumber().ToString();
        }

        //等级成就
        UILabel levelLeftLabel = LevelButton.transform.FindChild("Label_Left").GetComponent<UILabel>();
        UILabel levelRightLabel = LevelButton.transform.FindChild("Label_Right").GetComponent<UILabel>();
        if (levelLeftLabel != null && levelRightLabel != null)
        {
            levelLeftLabel.text = ISingleton<CSystemAchievementDataManager>.Instance().LevelCount.ToString();
            levelRightLabel.text = "/" + ISingleton<CSystemAchievementDataManager>.Instance().GetLevelAllNumber().ToString();
        }

        //宝物成就
        UILabel treasureLeftLabel = TreasureButton.transform.FindChild("Label_Left").GetComponent<UILabel>();
        UILabel treasureRightLabel = TreasureButton.transform.FindChild("Label_Right").GetComponent<UILabel>();
        if (treasureLeftLabel != null && treasureRightLabel != null)
        {
            treasureLeftLabel.text = ISingleton<CSystemAchievementDataManager>.Instance().TreasureCount.ToString();
            treasureRightLabel.text = "/" + ISingleton<CSystemAchievementDataManager>.Instance().GetTreasureAllNumber().ToString();
        }

        //特殊成就
        UILabel specialLeftLabel = SpecialButton.transform.FindChild("Label_Left").GetComponent<UILabel>();
        UILabel specialRightLabel = SpecialButton.transform.FindChild("Label_Right").GetComponent<UILabel>();
        if (specialLeftLabel != null && specialRightLabel != null)
        {
            specialLeftLabel.text = ISingleton<CSystemAchievementDataManager>.Instance().SpecialCount.ToString();
            specialRightLabel.text = "/" + ISingleton<CSystemAchievementDataManager>.Instance().GetSpecialAllNumber().ToString();
        }

        

        // A badge shows its count only when it is positive; non-positive counts are stored back as
        // 0 and the badge is hidden.
        for (int i = 0; i < TipsList.Count; ++i)
        {
            int count = ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[i];

            if (count > 0)
            {
                TipsList[i].SetActive(true);
                TipsList[i].transform.FindChild("Label").GetComponent<UILabel>().text = ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[i].ToString();
            }
            else
            {
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[i] = 0;
                TipsList[i].SetActive(false);
            }
        }
    }

    //刷新成就界面
    void UpdataGridItemUIByComplete(int type)
    {
        // Type 1..5 picks a category: its counter and badge count are zeroed and its items
        // rebound. So after type 2, the game tab's left label shows 0 and its badge hides. Other
        // types only refresh the labels.
        switch (type)
        {
            case 1:
                SummonerGrid.GetComponent<UIGrid>().repositionNow = true;
                ISingleton<CSystemAchievementDataManager>.Instance().SummonerCount = 0;
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[0] = 0;
                UpdataGridItem(ISingleton<CSystemAchievementDataManager>.Instance().SummonerList, SummonerItemList);
                break;
            case 2:
                GameGrid.GetComponent<UIGrid>().repositionNow = true;
                ISingleton<CSystemAchievementDataManager>.Instance().GameCount = 0;
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[1] = 0;
                UpdataGridItem(ISingleton<CSystemAchievementDataManager>.Instance().GameList, GameItemList);
                break;
            case 3:
                LevelGrid.GetComponent<UIGrid>().repositionNow = true;
                ISingleton<CSystemAchievementDataManager>.Instance().LevelCount = 0;
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[2] = 0;
                UpdataGridItem(ISingleton<CSystemAchievementDataManager>.Instance().LevelList, LevelItemList);
                break;
            case 4:
                TreasureGrid.GetComponent<UIGrid>().repositionNow = true;
                ISingleton<CSystemAchievementDataManager>.Instance().TreasureCount = 0;
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[3] = 0;
                UpdataGridItem(ISingleton<CSystemAchievementDataManager>.Instance().TreasureList, TreasureItemList);
                break;
            case 5:
                SpecialGrid.GetComponent<UIGrid>().repositionNow = true;
                ISingleton<CSystemAchievementDataManager>.Instance().SpecialCount = 0;
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[4] = 0;
                UpdataGridItem(ISingleton<CSystemAchievementDataManager>.Instance().SpecialList, SpecialItemList);
                break;
            default:
                break;
        }

        InitializeData();
    }

    void UpdataGridItem(List<Calratec.CAchievementModelData> list, List<CSystemAchievementGridItemManager> gridItem)
    {
        // Rebinds by index, so gridItem needs at least list.Count entries; SortFlag and object
        // names are not recomputed here.
        for (int i = 0; i < list.Count; ++i)
        {
            if (gridItem[i] != null)
            {
                gridItem[i].SetInformation(list[i]);
            }
        }
    }
}
