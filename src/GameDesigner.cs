/*
 * Drives the newbie tutorial and the timed newbie reward. CSystemNewbieGuideDataManager checks the
 * configured guides for a trigger against saved progress and game state, and broadcasts
 * EN_UI_NEWBIEGUIDE_INIT when exactly one guide qualifies. CSystemNewbieGuideUIManager receives
 * that message, pauses a running game and steps through the guide's node list one click at a time.
 * Each node either shows a dialog or copies a named UI control into its own Control layer, so that
 * only that spot can be pressed. After the last node it saves completion and restores the game
 * speed. CSystemNovicesRewardDataManager keeps the next unclaimed newbie reward and a countdown,
 * measured against the shop log's NowDateTime, to when it can be received.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Calratec;

/// <summary>
/// Singleton the guide window calls for game-state checks (speed, start flag), for looking up guide
/// objects and for saving progress, so the window does not reach into the scene control itself.
/// </summary>
public class CSystemNewbieGuideDataManager : ISingleton<CSystemNewbieGuideDataManager>
{
    /// <summary>
    /// 初始化新手引导，显示界面
    /// </summary>
    public bool InitNewbieGuide(GuideModelTriggerType trigger)
    {
        // Collects every guide for this trigger that passes all checks; a guide is shown only when
        // this list ends up with exactly one entry.
        List<CGuideModelData> _list = new List<CGuideModelData>();
        // GetGuideModelToTrigger may return null; then nothing is shown and the method returns
        // false.
        List<CGuideModelData> guideModel = ISingleton<CGuideModelConfig>.Instance().GetGuideModelToTrigger(trigger);
        if (guideModel != null)
        {
            for (int i = 0; i < guideModel.Count; i++)
            {
                // A guide qualifies only when it is not yet complete and its PreTask is complete,
                // so guides unlock in the chain set by PreTask.
                if(!CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(guideModel[i].ID) && 
                    CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(guideModel[i].PreTask))
                {
                    // Each trigger compares the guide's Data against a different value: crystal
                    // level (at least Data), the combined number from GetSceneLevel, the current
                    // wave, or the raw chosen scene id. Battle_GetEnergy needs no extra check.
                    switch (trigger)
	                {
                        case GuideModelTriggerType.MainScene_TSLevel:
                            // The level only has to be at least Data, so the guide stays eligible
                            // on every later call until it is completed.
                            if (CGameData.Instance().GetCrystalData().Level >= guideModel[i].Data)
                            {
                                // Guides 17, 19 and 21 also need something available in their area
                                // (day tasks with network, achievements, towers); any other guide
                                // here needs only the level.
                                if (guideModel[i].ID == 17)
                                {
                                    if (CNetWorkManager.GetInstance().IsHaveNetWork() && CGameData.Instance().GetDayTaskCanDevelop() > 0)
                                    {
                                        _list.Add(guideModel[i]);
                                    }
                                }
                                else if (guideModel[i].ID == 19)
                                {
                                    if (CGameData.Instance().GetAchievementCanDevelop() > 0)
	                                {
                                        _list.Add(guideModel[i]);
	                                }
                                }
                                else if (guideModel[i].ID == 21)
                                {
                                    if (CGameData.Instance().GetTowerListCanDevelop(false) > 0)
	                                {
                                         _list.Add(guideModel[i]);
	                                }
                                }
                                else
                                {
                                    _list.Add(guideModel[i]);
                                }
                            }
                            break;
                        case GuideModelTriggerType.SceneLevel_Complete:
                            // Data here is the combined scene-and-level number, e.g. 24 for scene
                            // 1, level 3.
                            if (GetSceneLevel() == guideModel[i].Data)
                            {
                                _list.Add(guideModel[i]);
                            }
                            break;
                        case GuideModelTriggerType.Settlement_Complete:
                            if (GetSceneLevel() == guideModel[i].Data)
                            {
                                _list.Add(guideModel[i]);
                            }
                            break;
                        case GuideModelTriggerType.Settlement_TSLevel:
                            if (CGameData.Instance().GetCrystalData().Level >= guideModel[i].Data)
                            {
                                _list.Add(guideModel[i]);
                            }
                            break;
                        case GuideModelTriggerType.Battle_GetEnergy:
                            _list.Add(guideModel[i]);
                            break;
                        case GuideModelTriggerType.SelectTower_Choice:
                            if (GetSceneLevel() == guideModel[i].Data)
                            {
                                _list.Add(guideModel[i]);
                            }
                            break;
                        case GuideModelTriggerType.LastEnemy_Come:
                            // Matches only on the exact wave number in Data, not on any later
                            // wave.
                            if (GetCurrWave() == guideModel[i].Data)
                            {
                                _list.Add(guideModel[i]);
                            }
                            break;
                        case GuideModelTriggerType.Level_Complete:
                            if (GetSceneLevel() == guideModel[i].Data)
                            {
                                _list.Add(guideModel[i]);
                            }
                            break;
                        case GuideModelTriggerType.SceneLevel_Select:
                            // Uses the raw chosen scene id, not the combined number from
                            // GetSceneLevel.
                            if(GetScene() == guideModel[i].Data)
                            {
                                _list.Add(guideModel[i]);
                            }
                            break;
                           default:
	                        break;
	                    }
                }
            }

            // With zero or several candidates nothing is shown and false is returned, so when two
            // guides match the same trigger at once, neither is shown by this call.
            if (_list.Count == 1 && !CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(_list[0].ID))
            {
                // ReceiveGuideInit in the UI manager listens for this event and starts the guide
                // from its first node.
                Messenger.Broadcast<CGuideModelData>(EUIEventType.EN_UI_NEWBIEGUIDE_INIT, _list[0]);
                return true;
            }
           
        }
        return false;
    }

    private int GetCurrWave()
    {
        // Wave counter from the scene control, compared by the LastEnemy_Come trigger.
        return ISingleton<CGameSceneControl>.Instance().iWave;
    }

    private int GetScene()
    {
        return CGameData.Instance().GetChoseSceneId();
    }

    /// <summary>
    /// Folds the chosen scene and level into one number, sceneId * 20 + levelId + 1, so scene 0,
    /// level 0 gives 1 and scene 2, level 5 gives 46.
    /// </summary>
    private int GetSceneLevel()
    {
        int num = CGameData.Instance().GetChoseSceneId();
        int num2 = CGameData.Instance().GetChoseLevelId();
        // While the newbie guide is not over and guide 4 is not complete, scene 0, level 0 yields
        // 0 instead of 1, so a Data of 0 matches only that early state.
        if(!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide && 
            !CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(4) && num == 0 && num2 == 0)
        {
            return 0;
        }
        return num * 20 + num2 + 1;
    }

    /// <summary>
    /// 判断游戏是否处于停止状态
    /// </summary>
    /// <returns></returns>
    public bool IsStopGame()
    {
        // Speed 0 counts as stopped; InitGuideNode relies on this to avoid setting speed 0 a
        // second time.
        if(ISingleton<CGameSceneControl>.Instance().iGameSpeed == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 设置游戏速度
    /// </summary>
    public void SetGameSpeed(int speed)
    {
        ISingleton<CGameSceneControl>.Instance().SetGameSpeed(speed);
    }

    /// <summary>
    /// 恢复游戏
    /// </summary>
    public void ResumsGameSpeed()
    {
        // Undoes the SetGameSpeed(0) made when a guide node was drawn.
        ISingleton<CGameSceneControl>.Instance().ResumsGameSpeed();
    }

    /// <summary>
    /// 判断游戏是否开始
    /// </summary>
    /// <returns></returns>
    public bool IsStartGame()
    {
        // The guide pauses and resumes speed only while this global flag is true, so guides shown
        // outside a running game leave speed alone.
        return CGlobleConfig.isStartGame_;
    }

    public GameObject GetGuideObj(string name)
    {
        // Linear search of the window manager's registered guide objects by key. It returns the
        // first match, or null when the name is not registered, and callers then treat the node as
        // having no control to highlight.
        foreach (var item in ISingleton<CUIWindowManager>.Instance().NewbieGuideObjList)
        {
            if (item.Key == name)
            {
                return item.Value;
            }
        }
        return null;
    }

    public void SaveGuideData(int id)
    {
        // Marks the guide done in saved progress; InitNewbieGuide and InitGuideNode both skip
        // guides marked here.
        CGameData.Instance().GetNewbieGuideProgress().SetNewbieGuideComplete(id);
    }
}

/// <summary>
/// Overlay window that plays one guide at a time. GuideModel_ and index name the current node; each
/// accepted click advances index, and InitGuideNode draws the node at that position.
/// </summary>
public class CSystemNewbieGuideUIManager : CBaseWindow
{
    public GameObject AllCollider;
    public GameObject Prompt;
    public UILabel PromptLabel;
    public GameObject Gesture;
    public GameObject Control;
    public UIPanel GesturePanel;

    public GameObject NextPrompt;

    public GameObject DialogLeft;
    public UILabel NameLeft;
    public UILabel DialogLabelLeft;
    public UISprite DialogNpcLeft;
    public GameObject NextLeft;
    public GameObject ArrowLeft;

    public GameObject DialogRight;
    public UILabel NameRight;
    public UILabel DialogLabelRight;
    public UISprite DialogNpcRight;
    public GameObject NextRight;
    public GameObject ArrowRight;


    private CGuideModelData GuideModel_;
    /// <summary>
    /// The real UI object named by the current node, found through GetGuideObj; Obj_ is the copy of
    /// it placed under Control.
    /// </summary>
    private GameObject GuideObj_;
    private GameObject Obj_;
    /// <summary>
    /// Position in GuideModel_.GuideNodeList; set back to 0 when a guide starts or finishes.
    /// </summary>
    private int index = 0;

    /// <summary>
    /// Collider on Control that takes the clicks for highlighted controls. It is resized to match
    /// the highlighted control and disabled while the guide is hidden.
    /// </summary>
    private BoxCollider controlCol_;

    private void OnEnable()
    {
        // Every clickable part of the overlay routes to the same handler, which tells them apart
        // by the object passed in.
        UIEventListener.Get(AllCollider).onClick += OnButtonClickCallBack;
        UIEventListener.Get(Control).onClick += OnButtonClickCallBack;
        UIEventListener.Get(NextPrompt).onClick += OnButtonClickCallBack;
        UIEventListener.Get(NextLeft).onClick += OnButtonClickCallBack;
        UIEventListener.Get(NextRight).onClick += OnButtonClickCallBack;
        Messenger.AddListener<CGuideModelData>(ReceiveGuideInit, EUIEventType.EN_UI_NEWBIEGUIDE_INIT);
    }

    private void OnDisable()
    {
        // Mirrors OnEnable, so a disabled window neither gets clicks nor starts guides.
        UIEventListener.Get(AllCollider).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(Control).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(NextPrompt).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(NextLeft).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(NextRight).onClick -= OnButtonClickCallBack;
        Messenger.RemoveListener<CGuideModelData>(ReceiveGuideInit, EUIEventType.EN_UI_NEWBIEGUIDE_INIT);
    }


    private void OnButtonClickCallBack(GameObject obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        // Dialog-style advance: a click anywhere on AllCollider or on one of the Next buttons just
        // moves to the next node.
        if (obj == AllCollider || obj == NextPrompt || obj == NextLeft || obj == NextRight)
        {
            index++;
            // Past the last node: reset index, save completion, hide the overlay, and resume the
            // game if it is running.
            if (index >= GuideModel_.GuideNodeList.Count)
            {
                index = 0;
                ISingleton<CSystemNewbieGuideDataManager>.Instance().SaveGuideData(GuideModel_.ID);
                OnHideGuide();
                if (ISingleton<CSystemNewbieGuideDataManager>.Instance().IsStartGame())
                {
                    ISingleton<CSystemNewbieGuideDataManager>.Instance().ResumsGameSpeed();
                }

                // Finishing guide 4 ends the current game, closes the active window and loads
                // resources for the world panel.
                if (GuideModel_.ID == 4 && CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(4))
                {
                    ISingleton<CGameSceneControl>.Instance().EndGame();
                    ISingleton<CUIWindowManager>.Instance().CloseActiveWindow(true);
                    ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
                    ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_WORLD_PANEL, true, false);
                }
            }
            // The copy made for the previous node is removed before the next node makes its own.
            if (Obj_ != null)
            {
                Destroy(Obj_);
            }
            // Still called after the last node; the completion check in InitGuideNode decides
            // whether anything is drawn again.
            InitGuideNode();
        }
        else if (obj == Control && GuideObj_ != null)
        {
            // Reached only when GuideObj_ is set. The Control collider sits over the copied
            // control, so this branch is the player pressing the highlighted control.
            index++;
            if (index >= GuideModel_.GuideNodeList.Count)
            {
                index = 0;
                // Turns off Control's click area at once, so no further presses reach this handler
                // after the last node.
                controlCol_.enabled = false;
                ISingleton<CSystemNewbieGuideDataManager>.Instance().SaveGuideData(GuideModel_.ID);
                OnHideGuide();
                if (ISingleton<CSystemNewbieGuideDataManager>.Instance().IsStartGame())
                {
                    ISingleton<CSystemNewbieGuideDataManager>.Instance().ResumsGameSpeed();
                }
            }
            if (Obj_ != null)
            {
                Destroy(Obj_);
            }
            // Listeners receive the original control, not the copy, so the pressed action can be
            // carried out on the real UI; this happens before the next node is drawn.
            Messenger.Broadcast<GameObject>(EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK, GuideObj_);
            InitGuideNode();
        }

    }

    void Start()
    {
        // Layers the overlay: the base panel, then Control at +1, then the gesture and both
        // dialogs at +2, so the hints draw above the copied control.
        Control.GetComponent<UIPanel>().depth = this.gameObject.GetComponent<UIPanel>().depth + 1;
        GesturePanel.depth = this.gameObject.GetComponent<UIPanel>().depth + 2;
        DialogLeft.GetComponent<UIPanel>().depth = GesturePanel.depth;
        DialogRight.GetComponent<UIPanel>().depth = GesturePanel.depth;

        // Control must carry a BoxCollider; NGUITools.AddWidgetCollider adds one sized to its
        // widgets when none exists.
        controlCol_ = Control.GetComponent<BoxCollider>();
        if (controlCol_ == null)
        {
            NGUITools.AddWidgetCollider(Control);
            controlCol_ = Control.GetComponent<BoxCollider>();
        }
        // Starts hidden, and needs controlCol_ to be set first because OnHideGuide disables it.
        OnHideGuide();
    }

    private void ReceiveGuideInit(CGuideModelData guideModel)
    {
        // Entry point for EN_UI_NEWBIEGUIDE_INIT: re-enables Control's click area, stores the
        // guide and draws its first node.
        controlCol_.enabled = true;
        GuideModel_ = guideModel;
        index = 0;
        InitGuideNode();
    }

    private void InitGuideNode()
    {
        // Draws nothing for a null guide, an empty node list, an index past the end, or a guide
        // already marked complete.
        if (GuideModel_ != null && GuideModel_.GuideNodeList.Count > 0 && index < GuideModel_.GuideNodeList.Count && 
            !CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(GuideModel_.ID))
        {
            // Pauses a running game while a node is shown, unless its speed is already 0.
            if (ISingleton<CSystemNewbieGuideDataManager>.Instance().IsStartGame() && !ISingleton<CSystemNewbieGuideDataManager>.Instance().IsStopGame())
            {
                ISingleton<CSystemNewbieGuideDataManager>.Instance().SetGameSpeed(0);
            }

            CGuideNodeData guideNode =  ISingleton<CGuideNodeConfig>.Instance().GetGuideNodeDataByItemID(GuideModel_.GuideNodeList[index]);

            if (guideNode != null)
            {
                // Prompt nodes are dialogs advanced by overlay clicks; Operation nodes highlight a
                // control that must be pressed.
                if (guideNode.Type == GuideNodeType.Prompt)
                {
                    OnShowDidlog(guideNode);
                }
                else if (guideNode.Type == GuideNodeType.Operation)
                {
                    OnShowPrompt(guideNode);
                }
                // Per-node hooks run after drawing, so they see the Obj_ made for this node.
                SpecialSetting();
            }
        }
    }

    private void OnHideGuide()
    {
        // Hides every overlay part and disables Control's click area; the copied control Obj_ is
        // not removed here.
        DialogLeft.SetActive(false);
        DialogRight.SetActive(false);
        Prompt.SetActive(false);
        Gesture.SetActive(false);
        AllCollider.SetActive(false);
        this.BeiYing_.SetActive(false);
        controlCol_.enabled = false;
    }

    /// <summary>
    /// 显示对话
    /// </summary>
    /// <param name="guideNode"></param>
    private void OnShowDidlog(CGuideNodeData guideNode)
    {
        // PromptDialog: AllCollider is on, so any click advances, and the arrow shows in place of
        // a Next button.
        if (guideNode.FrameType == GuideNodeFrameType.PromptDialog)
        {
            Prompt.SetActive(false);
            Gesture.SetActive(false);
            BeiYing_.SetActive(true);
            AllCollider.SetActive(true);
            // The left and right layouts are alike; FramePosition picks which dialog shows the
            // name, the text and the portrait "texture_bustphoto_tower_" plus TowerID.
            if (guideNode.FramePosition == GuideNodeFramePosition.Left)
            {
                DialogLeft.SetActive(true);
                DialogRight.SetActive(false);
                ArrowLeft.SetActive(true);
                NextLeft.SetActive(false);

                NameLeft.text = guideNode.Name;
                DialogLabelLeft.text = guideNode.GuideText;
                DialogNpcLeft.spriteName = "texture_bustphoto_tower_" + guideNode.TowerID;
            }
            else if (guideNode.FramePosition == GuideNodeFramePosition.Right)
            {
                DialogLeft.SetActive(false);
                DialogRight.SetActive(true);
                ArrowRight.SetActive(true);
                NextRight.SetActive(false);

                NameRight.text = guideNode.Name;
                DialogLabelRight.text = guideNode.GuideText;
                DialogNpcRight.spriteName = "texture_bustphoto_tower_" + guideNode.TowerID;
            }
        }
        else if (guideNode.FrameType == GuideNodeFrameType.PromptDialog_Next)
        {
            // PromptDialog_Next: the full-screen collider is off, so only NextLeft or NextRight
            // advances.
            Prompt.SetActive(false);
            Gesture.SetActive(false);
            BeiYing_.SetActive(true);
            AllCollider.SetActive(false);
            if (guideNode.FramePosition == GuideNodeFramePosition.Left)
            {
                DialogLeft.SetActive(true);
                DialogRight.SetActive(false);
                ArrowLeft.SetActive(false);
                NextLeft.SetActive(true);

                NameLeft.text = guideNode.Name;
                DialogLabelLeft.text = guideNode.GuideText;
                DialogNpcLeft.spriteName = "texture_bustphoto_tower_" + guideNode.TowerID;
            }
            else if (guideNode.FramePosition == GuideNodeFramePosition.Right)
            {
                DialogLeft.SetActive(false);
                DialogRight.SetActive(true);
                ArrowRight.SetActive(false);
                NextRight.SetActive(true);

                NameRight.text = guideNode.Name;
                DialogLabelRight.text = guideNode.GuideText;
                DialogNpcRight.spriteName = "texture_bustphoto_tower_" + guideNode.TowerID;
            }
        }
        else if (guideNode.FrameType == GuideNodeFrameType.OperationDialog_Next)
        {
            // OperationDialog_Next: the text goes into the Prompt box instead of a dialog, and
            // NextPrompt advances.
            Prompt.SetActive(true);
            Gesture.SetActive(false);
            BeiYing_.SetActive(true);
            AllCollider.SetActive(false);
            DialogLeft.SetActive(false);
            DialogRight.SetActive(false);
            NextPrompt.SetActive(true);
            PromptLabel.text = guideNode.GuideText;
        }
       
        // A dialog node may also name a control to show with the text; it is copied, but Control's
        // collider is not resized here.
        GuideObj_ = ISingleton<CSystemNewbieGuideDataManager>.Instance().GetGuideObj(guideNode.Control);

        if (guideNode != null && GuideObj_ != null)
        {
            // The copy is parented under Control at the original's world position and at unit
            // scale, so it appears where the original is but at Control's panel depth.
            Obj_ = Instantiate(GuideObj_) as GameObject;
            Obj_.SetActive(true);
            Obj_.name = guideNode.Control;

            Obj_.transform.parent = Control.transform;
            Obj_.transform.transform.localScale = Vector3.one;
            Obj_.transform.position = GuideObj_.transform.position;
        }
    }

    /// <summary>
    /// 显示操作区
    /// </summary>
    /// <param name="guideNode"></param>
    private void OnShowPrompt(CGuideNodeData guideNode)
    {
        // Operation nodes show the gesture and hide the dialogs, AllCollider and NextPrompt, so
        // the only way forward is Control's collider.
        DialogLeft.SetActive(false);
        DialogRight.SetActive(false);
        Gesture.SetActive(true);
        AllCollider.SetActive(false);
        BeiYing_.SetActive(true);
        NextPrompt.SetActive(false);
        // FrameType None hides the text box and OperationDialog shows it; any other frame type
        // leaves Prompt as it was.
        if(guideNode.FrameType == GuideNodeFrameType.None)
        {
            Prompt.SetActive(false);
        }
        else if(guideNode.FrameType == GuideNodeFrameType.OperationDialog)
        {
            Prompt.SetActive(true);
        }
        PromptLabel.text = guideNode.GuideText;

        GuideObj_ = ISingleton<CSystemNewbieGuideDataManager>.Instance().GetGuideObj(guideNode.Control);

        if (guideNode != null && GuideObj_ != null)
        {
            Obj_ = Instantiate(GuideObj_) as GameObject;
            Obj_.SetActive(true);
            Obj_.name = guideNode.Control;
            Obj_.transform.position = GuideObj_.transform.position;
            Obj_.transform.parent = Control.transform;
            Obj_.transform.transform.localScale = Vector3.one;

            Vector3 pos = Obj_.transform.localPosition;
            // Places the gesture 40 units right of and 40 below the copy in Control's local space;
            // a copy at (100, 200) puts the gesture at (140, 160).
            Gesture.transform.localPosition = new Vector3(pos.x + 40, pos.y - 40, 0f);

            // GetComponent returns one MonoBehaviour; unless it is a UIButton or UISprite, it is
            // destroyed so the copy's own script does not run.
            MonoBehaviour comp = Obj_.GetComponent<MonoBehaviour>();
            if (comp != null && comp as UIButton == null && comp as UISprite == null)
            {
                Destroy(comp);
            }

            // Clicks must land on Control, not on the copy. The copy's BoxCollider position and
            // size move to Control's collider and the copy's collider is destroyed; without one,
            // Control gets a collider fitted to its widgets.
            BoxCollider collider = Obj_.GetComponent<BoxCollider>();
            if (collider == null)
            {
                NGUITools.AddWidgetCollider(Control);
                controlCol_ = Control.GetComponent<BoxCollider>();
            }
            else
            {
                controlCol_.center = collider.transform.localPosition;
                controlCol_.size = collider.size;

                Destroy(collider);
            }
        }
        else
        {
            // With no control to highlight, the whole overlay is hidden, including Control's click
            // area.
            OnHideGuide();
        }
    }

    /// 特殊状况处理

    private void SpecialSetting()
    {
        // Node-specific adjustments keyed by node id. Each looks up a scene object by a fixed
        // index and calls it, skipping the call when the lookup returns null.
        if (index < GuideModel_.GuideNodeList.Count)
        {
            if (GuideModel_.GuideNodeList[index] == 101)
            {
                // ReadSkillToSetLayer here and ResumeLayer at node 105 act as a pair on the same
                // crystal index 80.
                CCrystalAction crystalAction = ISingleton<CObjectDataManager>.Instance().GetCrystalByIndex(80);
                if (crystalAction != null)
                {
                    crystalAction.ReadSkillToSetLayer();
                }
            }

            if (GuideModel_.GuideNodeList[index] == 105)
            {
                CCrystalAction crystalAction = ISingleton<CObjectDataManager>.Instance().GetCrystalByIndex(80);
                if (crystalAction != null)
                {
                    crystalAction.ResumeLayer();
                }
            }

            if (GuideModel_.GuideNodeList[index] == 108 || GuideModel_.GuideNodeList[index] == 305)
            {
                CTowerAction towerAction = ISingleton<CObjectDataManager>.Instance().GetActionByIndex(33);
                if (towerAction != null)
                {
                    towerAction.ReadSkillToSetLayer();
                }
            }
            if(GuideModel_.GuideNodeList[index] == 203)
            {
                // Node 203 reads Obj_, the copy just made, and shows the current energy, truncated
                // to int, on its skill component.
                CSystemGameSkillManager skillManager = Obj_.GetComponent<CSystemGameSkillManager>();
                if (skillManager != null)
                {
                    skillManager.ShowSkillNumSprite((int)ISingleton<CGameSceneControl>.Instance().EnergyNumber_);
                }
            }
            if (GuideModel_.GuideNodeList[index] == 204)
            {
                CTowerAction towerAction = ISingleton<CObjectDataManager>.Instance().GetActionByIndex(5);
                if (towerAction != null)
                {
                    towerAction.ReadSkillToSetLayer();
                }
            }
            if (GuideModel_.GuideNodeList[index] == 304)
            {
                // Node 304 hides the real registered object, not a copy.
                GameObject energyIcon = ISingleton<CSystemNewbieGuideDataManager>.Instance().GetGuideObj("game_IconNumber");
                if (energyIcon != null)
                {
                    energyIcon.SetActive(false);
                }
            }
            if (GuideModel_.GuideNodeList[index] == 701)
            {
                CTowerAction towerAction = ISingleton<CObjectDataManager>.Instance().GetActionByIndex(30);
                if (towerAction != null)
                {
                    towerAction.ReadSkillToSetLayer();
                }
            }
            if (GuideModel_.GuideNodeList[index] == 704)
            {
                CTowerAction towerAction = ISingleton<CObjectDataManager>.Instance().GetActionByIndex(20);
                if (towerAction != null)
                {
                    towerAction.ReadSkillToSetLayer();
                }
            }
            if (GuideModel_.GuideNodeList[index] == 706)
            {
                CTowerAction towerAction = ISingleton<CObjectDataManager>.Instance().GetActionByIndex(47);
                if (towerAction != null)
                {
                    towerAction.ReadSkillToSetLayer();
                }
            }

            if (GuideModel_.GuideNodeList[index] == 1204)
            {
                CNatureAction natureAction = ISingleton<CObjectDataManager>.Instance().GetNatureActionByStatus(46);
                if (natureAction != null)
                {
                    natureAction.ReadSkillToSetLayer();
                }
            }

            if (GuideModel_.GuideNodeList[index] == 2604)
            {
                // Node 2604 shifts the copy by (30, 60) and the gesture by (30, 30), then fits
                // Control's collider again so the click area follows the moved copy.
                Obj_.transform.localPosition += new Vector3(30, 60, 0);
                BoxCollider collider = Obj_.GetComponent<BoxCollider>();
                if (collider == null)
                {
                    NGUITools.AddWidgetCollider(Control);
                    controlCol_ = Control.GetComponent<BoxCollider>();
                }
                else
                {
                    controlCol_.center = collider.transform.localPosition;
                    controlCol_.size = collider.size;

                    Destroy(collider);
                }

                Gesture.transform.localPosition += new Vector3(30, 30, 0);
            }

        }
    }
}

/// <summary>
/// Tracks one newbie reward at a time. NowData is the first unclaimed reward in table order,
/// TargetTime is the moment it becomes receivable, and IsReceive tells whether that moment has
/// passed.
/// </summary>
public class CSystemNovicesRewardDataManager : ISingleton<CSystemNovicesRewardDataManager>
{
    /// <summary>
    /// 当前新手奖励数据
    /// </summary>
    public CNovicesRewardData NowData = new CNovicesRewardData();

    /// <summary>
    /// True once the countdown has run out, or when no remaining time was saved; the reward may
    /// then be received.
    /// </summary>
    public bool IsReceive; 

    public float NowTime;

    /// <summary>
    /// 界面计时器
    /// </summary>
    public string TimeShow;
    /// <summary>
    /// Absolute time when the current reward becomes available; UpDateTime compares it with the
    /// shop log's NowDateTime.
    /// </summary>
    DateTime TargetTime = new DateTime();
    


    /// <summary>
    /// 初始化信息
    /// </summary>
    public void InitData()
    {
        // When no reward is left, the whole newbie reward is marked done.
        NowData = GetNovicesRewardData();
        if (NowData != null) 
        {
            // NovicesRewardTime holds the remaining seconds saved by UpDateTime; a positive value
            // restarts the countdown from now.
            if (CGameData.Instance().GetPlayerGameShopLog().NovicesRewardTime > 0f)
            {
                 IsReceive = false;
                // The float is truncated to whole seconds before scaling by 10,000,000 ticks per
                // second, so 90.7 becomes 900,000,000 ticks, which is 90 seconds.
                long i = (long)CGameData.Instance().GetPlayerGameShopLog().NovicesRewardTime * 10000000L;
                SetTargetTime(new TimeSpan(i));
            }
            else
            {
                // A zero or negative saved time is clamped to 0, and the reward is receivable at
                // once.
                CGameData.Instance().GetPlayerGameShopLog().NovicesRewardTime = 0;
                IsReceive = true;
            }
        }
        else
        {
            CGameData.Instance().GetPlayerGameShopLog().IsNovicesReward = true;
        }
    }


    public void SetTargetTime(TimeSpan ts)
    {
        // The target is measured from the shop log's NowDateTime, not from the device clock.
        DateTime tem = CGameData.Instance().GetPlayerGameShopLog().NowDateTime;
        TargetTime = tem.Add(ts);
    }

    public void UpDateTime()
    {
        // Called repeatedly to refresh IsReceive, TimeShow and the saved remaining seconds.
        TimeSpan star = new TimeSpan(CGameData.Instance().GetPlayerGameShopLog().NowDateTime.Ticks);
        TimeSpan end = new TimeSpan(TargetTime.Ticks);
        // Only a strictly later time counts. When the two are equal, the else branch runs with
        // zero remaining: it shows 00:00:00 but IsReceive stays false until time moves past the
        // target.
        if (star > end)
        {
            IsReceive = true;
            CGameData.Instance().GetPlayerGameShopLog().NovicesRewardTime = 0;
            TimeShow = "00" + ":" + "00" + ":" + "00";
        }
        else
        {
            TimeSpan timeDouble = end.Subtract(star);
            IsReceive = false;
            // Whole seconds left, saved back so InitData can resume the countdown after a restart.
            CGameData.Instance().GetPlayerGameShopLog().NovicesRewardTime = timeDouble.Ticks / 10000000;
            // Days are folded into hours, so 1 day, 1 hour, 1 minute and 1 second shows
            // "25:01:01"; more than 99 hours gives three digits.
            TimeShow = (timeDouble.Days * 24 + timeDouble.Hours).ToString("D2") + ":" +
                    timeDouble.Minutes.ToString("D2") + ":" + timeDouble.Seconds.ToString("D2");
        }
    }

    /// <summary>
    /// 设置新的新手奖励
    /// </summary>
    public void SetNextNovicesReward()
    {
        // Needs a non-null NowData, since its ID is marked complete first; the next unclaimed
        // reward is chosen after that.
        IsReceive = false;
        CGameData.Instance().GetPlayerGameShopLog().SetNovicesRewardComplete(NowData.ID);
        NowData = GetNovicesRewardData();
        if (NowData != null)
        {
            // WaitTime is taken as minutes: 5 gives 300 seconds, which is 3,000,000,000 ticks
            // after NowDateTime.
            SetTargetTime(new TimeSpan(NowData.WaitTime * 60 * 10000000L));
        }
        else
        {
            CGameData.Instance().GetPlayerGameShopLog().IsNovicesReward = true;
        }
    }

    /// <summary>
    /// 获得下一个新手礼包
    /// </summary>
    /// <returns></returns>
    public CNovicesRewardData GetNovicesRewardData()
    {
        // Returns the first entry, in the table's enumeration order, whose key is not marked
        // complete, or null when all are.
        foreach (var item in ISingleton<CNovicesRewardConfig>.Instance().GetFlashSaleTable())
        {
            if (!CGameData.Instance().GetPlayerGameShopLog().GetNovicesRewardComplete(item.Key))
            {
                return item.Value;
            }
        }
        return null;
    }
}
