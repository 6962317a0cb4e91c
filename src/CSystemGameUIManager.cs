/*
 * Drives the in-battle overlay of a grid-based tower battle scene. It covers the tower-build ring,
 * the upgrade/destroy menu, the can-upgrade markers, skill-energy purchases, the selected-target
 * marker and the timed tips. Start subscribes handlers on the global Messenger, builds one button
 * per selected tower, adds clickable boxes over fixed grid points while the newbie guide is
 * unfinished, and wires the buttons to OnButtonClickHandleEvent. Most clicks become SChoseType
 * broadcasts on EN_CHOSE_THING_EVENT_UI, which return through OnChoseThingHandleEvent, where the
 * ChoseType field decides whether a menu opens or the open one closes. Grid indices run 13 per
 * row, so index % 13 is the column and index / 13 the row. OnDestroy removes the Messenger
 * listeners and button click handlers that Start added.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Calratec;

/// <summary>
/// The public GameObject fields at the end are set in the inspector. Some are templates that get
/// cloned (TowerPerfabs, TowerBox, CanUpgradeSprite_, ClickSprite_ for one box); the others are
/// live UI pieces that this class shows, hides and moves.
/// </summary>
public class CSystemGameUIManager : CBaseWindow
{
    // Use this for initialization
    #region Unity Method
    void Start()
    {
        // The newbie guide callback feeds the same click dispatcher, so a guide step that reports
        // a GameObject acts exactly like a real tap on it.
        Messenger.AddListener<GameObject>(OnButtonClickHandleEvent, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        // Enemy and boss hits on the crystal share one handler; the damage value it receives is
        // ignored and only the red flash is played.
        Messenger.AddListener<int>(OnCrystalHandleEvent, ECrystalEventType.EN_ENEMY_ATTACK_CRYSTAL);
        Messenger.AddListener<int>(OnCrystalHandleEvent, ECrystalEventType.EN_BOSS_ATTACK_CRYSTAL);
        Messenger.AddListener<List<int>>(OnCanUpgradeTowerHandleEvent, ESystemEventType.EN_CAN_UPGRADE_EVENT_UI);
        Messenger.AddListener<SChoseType>(OnChoseThingHandleEvent, ESystemEventType.EN_CHOSE_THING_EVENT_UI);
        Messenger.AddListener(OnBossAliveHandleEvent, EBossEventType.EN_BOSS_START_EVENT);
        Messenger.AddListener(OnLastWaveHandleEvent, ESystemEventType.EN_LAST_WAVE_EVENT);
        Messenger.AddListener(OnCoinChangeHandleEvent, ESystemEventType.EN_COIN_NUMBER_CHANGE);
        Messenger.AddListener(OnShowSkillHandleEvent, ESystemEventType.EN_SHOW_SKILL);
        Messenger.AddListener(OnNatureAllDestroyHandleEvent, ESystemEventType.EN_NATURE_DESTROY_ALL);
		// A successful order of this type grants 3 skill energy through OnPaySkillEnergyCallBack.
		Messenger.AddListener (OnPaySkillEnergyCallBack, ESystemEventType.EN_ORDER_SUCCE_XIANTAO);

        // QSize_ turns a tower's AttackRange_ into the scale of the range circle in
        // OnUpgradeTowerHandleEvent; a range of 3 gives a scale of 0.47 * 3 = 1.41.
        this.QSize_ = 0.47f;

        // In random-tower scenes cost_gold becomes the mean first-level price of the random pool.
        // Example: prices 100, 150 and 200 sum to 450, and 450 / 3 = 150. Otherwise it stays 0.
        float cost_gold = 0;
        if (ISingleton<CGameSceneControl>.Instance().SceneData_.isRandomTower)
        {
            for (int i = 0; i < ISingleton<CGameSceneControl>.Instance().RandomTowerList_.Count; i++)
            {
                CTowerTemplete temp = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(ISingleton<CGameSceneControl>.Instance().RandomTowerList_[i]);
                cost_gold += temp.CreatPrice_0_;

            }
            cost_gold = cost_gold / ISingleton<CGameSceneControl>.Instance().RandomTowerList_.Count;
        }

        // TowerCount_ fixes the angular step of the build ring for the whole battle and is read
        // again each time OnCreateTowerHandleEvent lays the ring out.
        this.TowerCount_ = ISingleton<CGameSceneControl>.Instance().SelectTowerList_.Count;
        for (int i = 0; i < TowerCount_; i++)
        {
            // Each button is cloned from the TowerPerfabs template and later given the template's
            // parent, so all buttons live in the same panel under TowerRoot_.
            GameObject obj = Instantiate(TowerPerfabs) as GameObject;
            obj.SetActive(true);
            UISprite sprite = obj.transform.FindChild("Item").GetComponent<UISprite>();
            int id = ISingleton<CGameSceneControl>.Instance().SelectTowerList_[i];

            CTowerTemplete temp = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(id);
            if (id == 0)
            {
                // For item ID 0 the first-level price is set to cost_gold from above: the
                // random-pool average in random-tower scenes, 0 in any other scene.
                temp.CreatPrice_0_ = cost_gold;
            }

            // This icon name is replaced in OnCreateTowerHandleEvent by one built from the
            // template ID whenever the ring opens.
            sprite.spriteName = "texture_icon_hero" + id + "0";

            UILabel label = obj.transform.FindChild("Gold").GetComponent<UILabel>();
            // The cast truncates before formatting, so a price of 149.7 is shown as "149".
            label.text = ((int)temp.CreatPrice_0_).ToString("0");
            // The name stores the button's position in SelectTowerList_. OnCreateTowerHandleEvent
            // parses it back with int.Parse to find the tower and its slot in the ring, so it must
            // stay numeric.
            obj.name = i.ToString();
            // The scale is read before reparenting and written back after it, so the clone keeps
            // the template's local scale under its new parent.
            Vector3 vec = obj.transform.localScale;

            obj.transform.parent = TowerPerfabs.transform.parent;
            obj.transform.localScale = vec;

            // Places button i on a circle of radius 100 around TowerRoot_, starting at the top and
            // going clockwise (x uses sin, y uses cos). The step 360 / TowerCount_ is integer
            // division: 4 towers give 90 degrees, 7 give 51. OnCreateTowerHandleEvent repositions
            // these each time the ring opens.
            obj.transform.position = TowerRoot_.transform.position + new Vector3(100 * Mathf.Sin(360 / TowerCount_ * i * Mathf.Deg2Rad), 100 * Mathf.Cos(360 / TowerCount_ * i * Mathf.Deg2Rad), 0);
            UIEventListener.Get(obj).onClick += OnButtonClickHandleEvent;

            // TowerList maps the clone to the template's ID_. The Tower-tag branch of the click
            // handler reads that ID to build the tower.
            TowerList.Add(obj, temp.ID_);

            // While the guide is unfinished, the buttons for item IDs 1 and 20 are registered with
            // the window manager under fixed keys so guide steps can point at them.
            if (!Calratec.CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
            {
                if (id == 1)
                {
                    ISingleton<CUIWindowManager>.Instance().AddGuideObj("game_1", obj);
                }
                else if (id == 20)
                {
                    ISingleton<CUIWindowManager>.Instance().AddGuideObj("game_20", obj);
                }
            }
        }

        // TowerBox
        if (!Calratec.CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
        {
            // Each guide box is a TowerBox clone placed over one grid point. The point is
            // projected to the screen by the main camera and back by the UI camera, then the box
            // is parented beside the template with unit scale; transform.parent keeps the world
            // position just set. The click handler compares taps against these fields by
            // reference.
            box_33 = Instantiate(TowerBox) as GameObject;
            if (box_33 != null)
            {
                box_33.name = "TowerBox_33";
                Vector3 screenPos = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(33, true));

                box_33.transform.position = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(screenPos.x, screenPos.y));
                box_33.transform.localScale = Vector3.one;
                box_33.transform.parent = TowerBox.transform.parent;
                ISingleton<CUIWindowManager>.Instance().AddGuideObj("TowerBox_33", box_33);
            }

            box_20 = Instantiate(TowerBox) as GameObject;
            if (box_20 != null)
            {
                box_20.name = "TowerBox_20";
                Vector3 screenPos = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(20, true));

                box_20.transform.position = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(screenPos.x, screenPos.y));
                box_20.transform.localScale = Vector3.one;
                box_20.transform.parent = TowerBox.transform.parent;
                ISingleton<CUIWindowManager>.Instance().AddGuideObj("TowerBox_20", box_20);
            }

            box_30 = Instantiate(TowerBox) as GameObject;
            if (box_30 != null)
            {
                box_30.name = "TowerBox_30";
                Vector3 screenPos = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(30, true));

                box_30.transform.position = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(screenPos.x, screenPos.y));
                box_30.transform.localScale = Vector3.one;
                box_30.transform.parent = TowerBox.transform.parent;
                ISingleton<CUIWindowManager>.Instance().AddGuideObj("TowerBox_30", box_30);
            }

            box_46 = Instantiate(TowerBox) as GameObject;
            if (box_46 != null)
            {
                box_46.name = "TowerBox_46";
                Vector3 screenPos = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(46, true));

                box_46.transform.position = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(screenPos.x, screenPos.y));
                box_46.transform.localScale = Vector3.one;
                box_46.transform.parent = TowerBox.transform.parent;
                ISingleton<CUIWindowManager>.Instance().AddGuideObj("TowerBox_46", box_46);
            }

            box_32 = Instantiate(TowerBox) as GameObject;
            if (box_32 != null)
            {
                box_32.name = "TowerBox_32";
                Vector3 screenPos = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(32, true));

                box_32.transform.position = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(screenPos.x, screenPos.y));
                box_32.transform.localScale = Vector3.one;
                box_32.transform.parent = TowerBox.transform.parent;
                ISingleton<CUIWindowManager>.Instance().AddGuideObj("TowerBox_32", box_32);
            }

            box_5 = Instantiate(TowerBox) as GameObject;
            if (box_5 != null)
            {
                box_5.name = "TowerBox_5";
                Vector3 screenPos = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(5, true));

                box_5.transform.position = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(screenPos.x, screenPos.y));
                box_5.transform.localScale = Vector3.one;
                box_5.transform.parent = TowerBox.transform.parent;
                ISingleton<CUIWindowManager>.Instance().AddGuideObj("TowerBox_5", box_5);
            }

            box_47 = Instantiate(TowerBox) as GameObject;
            if (box_47 != null)
            {
                box_47.name = "TowerBox_47";
                Vector3 screenPos = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(47, true));

                box_47.transform.position = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(screenPos.x, screenPos.y));
                box_47.transform.localScale = Vector3.one;
                box_47.transform.parent = TowerBox.transform.parent;
                ISingleton<CUIWindowManager>.Instance().AddGuideObj("TowerBox_47", box_47);
            }


            // The box over point 57 is cloned from ClickSprite_ instead of TowerBox and uses the
            // NatureRoot_57 key; taps on it go to the fortress branch of the click handler.
            box_57 = Instantiate(ClickSprite_) as GameObject;
            if (box_57 != null)
            {
                box_57.name = "NatureRoot_57";
                Vector3 screenPos = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(57, true));

                box_57.transform.position = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(screenPos.x, screenPos.y));
                box_57.transform.localScale = Vector3.one;
                box_57.transform.parent = TowerBox.transform.parent;
                ISingleton<CUIWindowManager>.Instance().AddGuideObj("NatureRoot_57", box_57);
            }


            box_80 = Instantiate(TowerBox) as GameObject;
            if (box_80 != null)
            {
                box_80.name = "TowerBox_80";
                Vector3 screenPos = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(80, true));

                box_80.transform.position = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(screenPos.x, screenPos.y));
                box_80.transform.localScale = Vector3.one;
                box_80.transform.parent = TowerBox.transform.parent;
                ISingleton<CUIWindowManager>.Instance().AddGuideObj("TowerBox_80", box_80);
            }

            //upgrade 
            if (!Calratec.CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(4))
            {
                UIButton _destroyButton = DestroyButton_.GetComponent<UIButton>();
                if(_destroyButton != null)
                {
                    _destroyButton.enabled = false;
                    UISprite _sprite = DestroyButton_.transform.FindChild("Background").GetComponent<UISprite>();
                    if (_sprite != null)
                    {
                        _sprite.color = Color.black;
                    }
                }
            }
            // Registers the upgrade button, the big skill button, the skill button and both buy
            // controls as guide targets under fixed keys.
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("game_Upgrade", UpgradeButton_);
            // skillbutton
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("game_SkillButton", BigSkillButton_);

            // skill
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("game_skill", SkillButton);

            // buy
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("game_buy", AddSkillNumButton_);
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("game_IconNumber", BuySkillButton_);
        }

        // These five buttons are subscribed for every player, not only during the guide; OnDestroy
        // unsubscribes the same five.
        UIEventListener.Get(UpgradeButton_).onClick += OnButtonClickHandleEvent;
        UIEventListener.Get(DestroyButton_).onClick += OnButtonClickHandleEvent;
        UIEventListener.Get(BigSkillButton_).onClick += OnButtonClickHandleEvent;

        UIEventListener.Get(BuySkillButton_).onClick += OnButtonClickHandleEvent;
        UIEventListener.Get(AddSkillNumButton_).onClick += OnButtonClickHandleEvent;



        // Both menus start hidden. Only OnCreateTowerHandleEvent and OnUpgradeTowerHandleEvent
        // show them, and OnChoseThingHandleEvent hides them again.
        TowerRoot_.SetActive(false);
        UpgradeRoot_.SetActive(false);

        // The editor positions of the three menu buttons are saved so OnUpgradeTowerHandleEvent
        // can move buttons near grid edges and restore them elsewhere. This must happen before any
        // menu opens.
        this.UpgradeButtonPos_ = UpgradeButton_.transform.localPosition;
        this.DestroyButtonPos_ = DestroyButton_.transform.localPosition;
        this.SkillButtonPos_ = BigSkillButton_.transform.localPosition;

        // The first tip call comes 1 s after Start and repeats every 2 s. The second call, at
        // about 3 s, hides the countdown and enables tower creation.
        InvokeRepeating("GameStartTipsShow", 1f, 2f);
    }
    /// <summary>
    /// Each crystal hit starts its own flash coroutine.
    /// </summary>
    void OnCrystalHandleEvent(int hurt)
    {
        StartCoroutine(CrystalHurt());
    }

    /// <summary>
    /// Turns on every red overlay for 0.3 s. When hits overlap, the earliest coroutine to finish
    /// hides all overlays, so rapid hits do not extend the flash.
    /// </summary>
    IEnumerator CrystalHurt()
    {
        for (int i = 0; i < RedHurt_.Length; i++)
            RedHurt_[i].SetActive(true);

        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < RedHurt_.Length; i++)
            RedHurt_[i].SetActive(false);
    }


    /// <summary>
    /// Runs every frame so the selection marker follows a moving target.
    /// </summary>
    void Update()
    {
        ShowClickIndex();
    }

    #endregion

    #region Send Message

    /// <summary>
    /// Dialog callback: button index 1 opens the shop at page 2, and any other index resumes the
    /// battle.
    /// </summary>
    private void OnDialogGoldClickHandleEvent(int index)
    {
        if (index == 1)
        {
            ISingleton<CSystemShopDataManager>.Instance().EnterShop(2);
            Debug.Log("进入商城界面");
        }


        else
        {
            ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
        }
    }


    /// <summary>
    /// Shows a two-button tips dialog that destroys itself on click and reports the chosen index to
    /// OnDialogGoldClickHandleEvent. It is reached only when diamonds are below 50 and
    /// CGlobleConfig's login flag is set.
    /// </summary>
    private void ShowDialog()
    {
        CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(this.transform, EDialogType.EN_DIALOG_TYPE_TIPS);

        dialog.ShowDialog("钻石不足,是否购买？", "提示");
        dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);

        dialog.delegate_ = OnDialogGoldClickHandleEvent;
        dialog.DestoryOnClick(true);
    }



    void OnPaySkillEnergyCallBack ()
    {
		ISingleton<CGameSceneControl>.Instance ().AddEnergyNum (3);
	}

    /// <summary>
    /// Central click dispatcher, also fed by newbie-guide callbacks. Branches are tested in order
    /// (Tower tag, menu buttons by reference, Upgrade tag, then guide boxes) and the first match
    /// wins.
    /// </summary>
    void OnButtonClickHandleEvent(GameObject button)
    {
        // Tower buttons build at StatusTower_, the grid index last set by
        // OnCreateTowerHandleEvent.
        if (button.tag.Equals("Tower"))
        {
            // Resetting ChoseType lets the next chose event open a menu instead of only closing
            // the current one.
            ChoseType = EGameChoseType.NONE;
            if (TowerList.ContainsKey(button))
            {
                ISingleton<CAudioManager>.Instance().PlayAudio("build");
                TowerRoot_.SetActive(false);
                Logger.i("创建这个塔:" + TowerList[button.gameObject]);
                CTowerData TowerData = new CTowerData();

                TowerData.SetTemplete(ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(TowerList[button.gameObject]));
                TowerData.templeteID = TowerList[button.gameObject];
                // The creation event is broadcast only for a positive result; at zero or less
                // nothing is sent, and the ring stays hidden either way.
                int res = ISingleton<CGameSceneControl>.Instance().CreateNewTower(TowerData, StatusTower_, 1);
                if (res > 0)
                {
                    Messenger.Broadcast<int>(ESystemEventType.EN_CREATE_EVENT_TOWER, res);
                }
            }
        }
        else if (button == UpgradeButton_)
        {
            ISingleton<CAudioManager>.Instance().PlayAudio("upgrade");
            ChoseType = EGameChoseType.NONE;
            if (isCanUpgrade_)
            {
                UpgradeRoot_.SetActive(false);
                Messenger.Broadcast<bool, int>(ESystemEventType.EN_UPGRADE_DESTROY_TOWER, false, StatusTower_);

            }
            else
            {
                UpgradeRoot_.SetActive(false);
            }

        }
        else if (button == DestroyButton_)
        {
            // This enabled flag stays false while guide step 4 is incomplete, as set in Start.
            if (DestroyButton_.GetComponent<UIButton>().enabled == true)
            {
                ISingleton<CAudioManager>.Instance().PlayAudio("forbid");
                ChoseType = EGameChoseType.NONE;
                // The template ID of the tower at StatusTower_ is broadcast only if a tower action
                // exists there. The shared upgrade/destroy event after it is sent regardless.
                CTowerAction action = ISingleton<CObjectDataManager>.Instance().GetActionByIndex(StatusTower_);
                if (action != null)
                {
                    Messenger.Broadcast<int>(ESystemEventType.EN_DESTROY_TOWER, action.Data.templeteID);
                }
                Messenger.Broadcast<bool, int>(ESystemEventType.EN_UPGRADE_DESTROY_TOWER, true, StatusTower_);
                UpgradeRoot_.SetActive(false);
            }
           
        }
        else if (button == BigSkillButton_)
        {
            // Taps are ignored until the start countdown finishes.
            if (!CGlobleConfig.isStartGame_) return;
            // With energy left and the cooldown sprite fully drained (fillAmount exactly 0), the
            // skill is chosen for UpgradeIndex, the last grid index picked. With no energy, a
            // 50-diamond purchase is tried first, and the cooldown still blocks it.
            if (ISingleton<CGameSceneControl>.Instance().EnergyNumber_ > 0)
            {
                if (BigSkillCoolSp_.fillAmount != 0)
                {
                    return;
                }
                int index = UpgradeIndex;
                // The struct is filled field by field before the broadcast; the skill targets
                // UpgradeIndex and carries no object or position.
                SChoseType
chose;
                chose.type = EGameChoseType.CHOSE_SKILL;
                chose.index = index;
                chose.pos = Vector3.zero;
                chose.obj = null;
                Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, chose);
            }
            else
            {
                if (BigSkillCoolSp_.fillAmount != 0)
                {
                    return;
                }

				// This diamond check is repeated in all three buy paths. Below 50 diamonds it sets
				// OrderPID to 5 and shows either the dialog or the order panel, depending on
				// CGlobleConfig's login flag.
				if (Calratec.CGameData.Instance().GetAllDiamond() < 50)
                {
                    ISingleton<CGameOrderManager>.Instance().OrderPID = 5;
                    if (CGlobleConfig.IsLoginNetEase)
                    {
                        ShowDialog();
                    }
                    else
                    {
                        ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_ORDER_PANEL, 0);
                    }

                }
                else
                {
                    // The game is resumed, and 50 diamonds are charged only when SceneID is not 0.
                    // CoustDiamond's return splits 50 across two battle counters: a return of 20
                    // records 30 through AddCostYuanBao and 20 through AddCostFreeYuanBao. In
                    // scene 0 nothing is charged and 0 is recorded as free.
                    ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
                    int SurplusGems = 0;
                    if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID != 0)
                    {
                        SurplusGems = Calratec.CGameData.Instance().CoustDiamond(50);
                        ISingleton<CGameSceneControl>.Instance().BattleData.AddCostYuanBao(50 - SurplusGems);
                    }
                    ISingleton<CGameSceneControl>.Instance().BattleData.AddBuyEnergy(1);
                    ISingleton<CGameSceneControl>.Instance().BattleData.AddCostFreeYuanBao(SurplusGems);

                    // One energy is granted and a -50 drop effect is broadcast at the chosen grid
                    // point; then the skill is chosen exactly as in the branch above.
                    ISingleton<CGameSceneControl>.Instance().AddEnergyNum(1);
                    Vector3 curWorldPos_ = CGlobleConfig.GetRealPoint(UpgradeIndex, true);
                    Messenger.Broadcast<int, Vector3>(ENatureEventType.EN_BUY_SKILL_DROPOUT, -50, curWorldPos_);

                    int index = UpgradeIndex;
                    SChoseType chose;
                    chose.type = EGameChoseType.CHOSE_SKILL;
                    chose.index = index;
                    chose.pos = Vector3.zero;
                    chose.obj = null;
                    Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, chose);
                }

            }
        }
        else if (button == BuySkillButton_)
        {
            ISingleton<CAudioManager>.Instance().PlayAudio("button");
            // Blocked before the countdown ends, while a skill is running or being chosen. At
            // MaxEnergyNumber or above, a tap only plays the sound.
            if (!CGlobleConfig.isStartGame_ || ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_ ||
                ISingleton<CSceneDataManager>.Instance().IsChoseSkill_)
            {
                return;
            }

            if (ISingleton<CGameSceneControl>.Instance().EnergyNumber_ < ISingleton<CGameSceneControl>.Instance().MaxEnergyNumber)
            {
				if (Calratec.CGameData.Instance().GetAllDiamond() < 50)
                {
                    ISingleton<CGameOrderManager>.Instance().OrderPID = 5;
                    if (CGlobleConfig.IsLoginNetEase)
                    {
                        ShowDialog();
                    }
                    else
                    {
                        ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_ORDER_PANEL, 0);
                    }

                }
                else
                {
                    ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
                    int SurplusGems = 0;
                    if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID != 0)
                    {
                        SurplusGems = Calratec.CGameData.Instance().CoustDiamond(50);
                        ISingleton<CGameSceneControl>.Instance().BattleData.AddCostYuanBao(50 - SurplusGems);
                    }
                    ISingleton<CGameSceneControl>.Instance().BattleData.AddBuyEnergy(1);
                    ISingleton<CGameSceneControl>.Instance().BattleData.AddCostFreeYuanBao(SurplusGems);

                    ISingleton<CGameSceneControl>.Instance().AddEnergyNum(1);
                    // The -50 effect appears at grid point 79, moved 0.7 world units left.
                    Vector3 curWorldPos_ = CGlobleConfig.GetRealPoint(79, true);
                    Messenger.Broadcast<int, Vector3>(ENatureEventType.EN_BUY_SKILL_DROPOUT, -50, curWorldPos_ + new Vector3(-0.7f, 0f, 0f));


                }

            }
        }
        else if (button == AddSkillNumButton_)
        {
            ISingleton<CAudioManager>.Instance().PlayAudio("button");
            // Same gates as the buy button. The first tap only reveals BuySkillButton_; once it is
            // visible, a tap buys directly and draws the effect at point 91, moved left and down.
            if (!CGlobleConfig.isStartGame_ || ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_ ||
                ISingleton<CSceneDataManager>.Instance().IsChoseSkill_)
            {
                return;
            }

            if (ISingleton<CGameSceneControl>.Instance().EnergyNumber_ < ISingleton<CGameSceneControl>.Instance().MaxEnergyNumber)
            {
                    if (BuySkillButton_.activeSelf)
                    {

                        if (Calratec.CGameData.Instance().GetAllDiamond() < 50)
                        {
                            ISingleton<CGameOrderManager>.Instance().OrderPID = 5;
                            if (CGlobleConfig.IsLoginNetEase)
                            {
                                ShowDialog();
                            }
                            else
                            {
                                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_ORDER_PANEL, 0);
                            }

                        }
                        else
                        {
                            ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
                            int SurplusGems = 0;
                            if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID != 0)
                            {
                                SurplusGems = Calratec.CGameData.Instance().CoustDiamond(50);
                                ISingleton<CGameSceneControl>.Instance().BattleData.AddCostYuanBao(50 - SurplusGems);
                            }
                            ISingleton<CGameSceneControl>.Instance().BattleData.AddBuyEnergy(1);
                            ISingleton<CGameSceneControl>.Instance().BattleData.AddCostFreeYuanBao(SurplusGems);


                            ISingleton<CGameSceneControl>.Instance().AddEnergyNum(1);
                            Vector3 curWorldPos_ = CGlobleConfig.GetRealPoint(91, true);
                            Messenger.Broadcast<int, Vector3>(ENatureEventType.EN_BUY_SKILL_DROPOUT, -50, curWorldPos_ + new Vector3(-0.7f, -0.5f, 0f));

                        }

                    }
                    else
                    {
                        BuySkillButton_.SetActive(true);
                    }

            }
        }
        else if (button.tag == "Upgrade")
        {
            // Can-upgrade markers carry their grid index in their name, set by
            // OnCanUpgradeTowerHandleEvent; int.Parse throws if a marker's name is not numeric.
            int index = int.Parse(button.gameObject.name);

            SChoseType chose;
            chose.type = EGameChoseType.UPGRADE_TOWER;
            chose.index = index;
            chose.pos = Vector3.zero;
            chose.obj = null;
            Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, chose);


        }
        else if (button == box_30)
        {
            // Opens the upgrade menu only when a tower already stands at point 30. Any open
            // selection is cleared first so OnChoseThingHandleEvent accepts UPGRADE_TOWER instead
            // of treating it as a close.
            if (ISingleton<CObjectDataManager>.Instance().isHaveTower(30))
            {
                if (ChoseType != EGameChoseType.NONE)
                {
                    BuySkillButton_.SetActive(false);
                    TowerRoot_.SetActive(false);
                    UpgradeRoot_.SetActive(false);
                    ClickSprite_.SetActive(false);
                    NoClickSprite_.SetActive(false);
                    ChoseType = EGameChoseType.NONE;
                }
                SChoseType chose;
                chose.type = EGameChoseType.UPGRADE_TOWER;
                chose.index = 30;
                chose.pos = Vector3.zero;
                chose.obj = null;
                Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, chose);
            }
        }
        else if (button == box_46)
        {


            SChoseType chose;
            chose.type = EGameChoseType.CLICK_THING;
            chose.index = 46;
            chose.pos = Vector3.zero;
            // Broadcasts only when a nature action exists at point 46, passing its object, and
            // then calls ResumeLayer on it.
            CNatureAction action = ISingleton<CObjectDataManager>.Instance().GetNatureActionByStatus(46);
            if (action != null)
            {
                chose.obj = action.Obj;
                Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, chose);
                action.ResumeLayer();
            }
        }
        else if (button == box_57)
        {


            SChoseType chose;
            chose.type = EGameChoseType.CLICK_THING;
            chose.index = 57;
            chose.pos = Vector3.zero;
            // Same as the box-46 branch, but looks up a fortress action at point 57.
            CFortressAction action = ISingleton<CObjectDataManager>.Instance().GetFortressActionByIndex(57);
            if (action != null)
            {
                chose.obj = action.Obj;
                Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, chose);
                action.ResumeLayer();
            }

        }
        else if (button == box_33)
        {
            // Box 33 opens the build ring while point 33 is empty and the upgrade menu once a
            // tower stands there, clearing any open selection first.
            if (!ISingleton<CObjectDataManager>.Instance().isHaveTower(33))
            {
                SChoseType chose;
                chose.type = EGameChoseType.CREATE_TOWER;
                chose.index = 33;
                chose.pos = Vector3.zero;
                chose.obj = null;
                Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, chose);
            }
            else
            {
                if (ChoseType != EGameChoseType.NONE)
                {
                    BuySkillButton_.SetActive(false);
                    TowerRoot_.SetActive(false);
                    UpgradeRoot_.SetActive(false);
                    ClickSprite_.SetActive(false);
                    NoClickSprite_.SetActive(false);
                    ChoseType = EGameChoseType.NONE;
                }
                SChoseType chose;
                chose.type = EGameChoseType.UPGRADE_TOWER;
                chose.index = 33;
                chose.pos = Vector3.zero;
                chose.obj = null;
                Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, chose);
            }
        }
        else if (button == box_20)
        {
            // Boxes 20 and 47 only open the build ring; once a tower stands there, taps do
            // nothing.
            if (!ISingleton<CObjectDataManager>.Instance().isHaveTower(20))
            {
                SChoseType chose;
                chose.type = EGameChoseType.CREATE_TOWER;
                chose.index = 20;
                chose.pos = Vector3.zero;
                chose.obj = null;
                Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, chose);
            }
        }
        else if (button == box_47)
        {
            if (!ISingleton<CObjectDataManager>.Instance().isHaveTower(47))
            {
                SChoseType chose;
                chose.type = EGameChoseType.CREATE_TOWER;
                chose.index = 47;
                chose.pos = Vector3.zero;
                chose.obj = null;
                Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, chose);
            }
        }
        else if (button == box_5)
        {
            // Same upgrade-only rule as box 30, for point 5.
            if (ISingleton<CObjectDataManager>.Instance().isHaveTower(5))
            {
                if (ChoseType != EGameChoseType.NONE)
                {
                    BuySkillButton_.SetActive(false);
                    TowerRoot_.SetActive(false);
                    UpgradeRoot_.SetActive(false);
                    ClickSprite_.SetActive(false);
                    NoClickSprite_.SetActive(false);
                    ChoseType = EGameChoseType.NONE;
                }
                SChoseType chose;
                chose.type = EGameChoseType.UPGRADE_TOWER;
                chose.index = 5;
                chose.pos = Vector3.zero;
                chose.obj = null;
                Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, chose);
            }
        }

    }

    /// <summary>
    /// Receives every chose event, including those this class sends itself. It records the index,
    /// hides all popups, stops if a skill is running or being chosen, and then uses the current
    /// ChoseType to open a menu or just close one.
    /// </summary>
    void OnChoseThingHandleEvent(SChoseType chose_type)
    {
        //通过需选择的点显示界面
        UpgradeIndex = chose_type.index;
        BuySkillButton_.SetActive(false);
        TowerRoot_.SetActive(false);
        UpgradeRoot_.SetActive(false);
        ClickSprite_.SetActive(false);
        NoClickSprite_.SetActive(false);
        if (ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_
            || ISingleton<CSceneDataManager>.Instance().IsChoseSkill_)
        {

            this.ChoseType = EGameChoseType.NONE;
            return;
        }
        // When a build ring or upgrade menu is open (UPGRADE_TOWER or CREATE_TOWER), any new event
        // only closes it; otherwise the event's type is adopted. Example: one tap on a free cell
        // opens the ring, a tap on another free cell closes it, and a third tap opens it there.
        if (ChoseType != EGameChoseType.NONE && ChoseType != EGameChoseType.CLICK_THING && ChoseType != EGameChoseType.NO_CAN_CLICK && ChoseType != EGameChoseType.CHOSE_SKILL)
        {
            ChoseType = EGameChoseType.NONE;
        }
        else
        {
            ChoseType = chose_type.type;
        }

        // NONE and CHOSE_SKILL leave everything hidden; the skill case is handled by whoever else
        // listens for the event.
        switch (ChoseType)
        {
            case EGameChoseType.CLICK_THING:
                OnChoseThing(chose_type.obj);
                break;
            case EGameChoseType.NO_CAN_CLICK:
                ISingleton<CAudioManager>.Instance().PlayAudio("forbid");
                OnCanTCHoseThingHandleEvent(chose_type.pos);
                break;
            case EGameChoseType.NONE:

                break;
            case EGameChoseType.CHOSE_SKILL:

                break;
            case EGameChoseType.UPGRADE_TOWER:
                OnUpgradeTowerHandleEvent(chose_type.index);
                break;
            case EGameChoseType.CREATE_TOWER:
                OnCreateTowerHandleEvent(chose_type.index);
                break;
        }
    }

    /// <summary>
    /// Opens the build ring at a grid point; nothing happens until the start countdown sets
    /// IsCanCreateTower_.
    /// </summary>
    void OnCreateTowerHandleEvent(int index)
    {
        if (!IsCanCreateTower_)
        {
            return;
        }

        UpgradeIndex = index;
        // The cell centre is projected by the main camera and unprojected by the UI camera; z is
        // zeroed in between so the UI point lies on the camera plane.
        CurScreenPos_ = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(index, EAnchorType.Center));
        CurScreenPos_.z = 0;
        CurWorldPos_ = UICamera.currentCamera.ScreenToWorldPoint(CurScreenPos_);
        TowerRoot_.transform.position = CurWorldPos_;
        StatusTower_ = index;
        TowerRoot_.SetActive(true);
        int i = 0;
        Transform parentTrans = TowerRoot_.transform.FindChild("TowerList").transform;

        // The layout uses the index parsed from each button's name, not the dictionary's
        // enumeration order. If a parsed index is outside SelectTowerList_, the method returns at
        // that point, and any remaining buttons keep their previous places.
        foreach (KeyValuePair<GameObject, int> values in TowerList)
        {
            GameObject obj = values.Key;

            obj.SetActive(true);

            int val = int.Parse(obj.name);
            UISprite sprite = obj.transform.FindChild("Item").GetComponent<UISprite>();

            int id = 0;
            if (ISingleton<CGameSceneControl>.Instance().SelectTowerList_ != null && val < ISingleton<CGameSceneControl>.Instance().SelectTowerList_.Count)
            {
                id = ISingleton<CGameSceneControl>.Instance().SelectTowerList_[val];
            }
            else
            {
                return;
            }
            CTowerTemplete temp = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(id);


            // Default ring of radius 0.28 world units, using the same integer-degree step as in
            // Start.
            obj.transform.position = CurWorldPos_ + new Vector3(0.28f * Mathf.Sin(360 / TowerCount_ * val * Mathf.Deg2Rad), 0.28f * Mathf.Cos(360 / TowerCount_ * val * Mathf.Deg2Rad), 0);

            UILabel label = obj.transform.FindChild("Gold").GetComponent<UILabel>();
            // A price at or below iGold is shown white, otherwise the icon is black and the price
            // red; the icon name is the same either way. OnCoinChangeHandleEvent calls back into
            // this method so the colours follow gold changes.
            if (temp.CreatPrice_0_ <= ISingleton<CGameSceneControl>.Instance().iGold)
            {
                sprite.spriteName = "texture_goods_" + temp.ID_ + "_0";
                sprite.color = Color.white;
                label.color = Color.white;
            }
            else
            {
                sprite.spriteName = "texture_goods_" + temp.ID_ + "_0";
                sprite.color = Color.black;
                label.color = Color.red;
            }

            // Near grid edges the layout depends on column (index % 13) and row (index / 13). In
            // columns 0 and 12, rows 2 to 4 use a half circle of radius 0.34 with step 180 /
            // (TowerCount_ - 1). With 3 towers the angles are 0, 90 and 180, giving offsets
            // (0,0.34), (0.34,0) and (0,-0.34). A single tower goes straight up instead.
            if (index % 13 == 0)//左边竖列的塔，做右边偏移。
            {
                if (((int)index / 13) <= 1)
                {
                    obj.transform.position = CurWorldPos_ + new Vector3(0.3f * val, -0.3f, 0);
                }
                else if (((int)index / 13) >= 5)
                {
                    obj.transform.position = CurWorldPos_ + new Vector3(0.3f * val, 0.3f, 0);
                }
                else if (TowerCount_ > 1)
                {
                    obj.transform.position = CurWorldPos_ + new Vector3(0.34f * Mathf.Sin(180 / (TowerCount_ - 1) * val * Mathf.Deg2Rad), 0.34f * Mathf.Cos(180 / (TowerCount_ - 1) * val * Mathf.Deg2Rad), 0);
                }
                else
                {
                    obj.transform.position = CurWorldPos_ + new Vector3(0, 0.34f, 0);
                }
            }
            else if (index % 13 == 12)
            {
                if (((int)index / 13) <= 1)
                {
                    obj.transform.position = CurWorldPos_ + new Vector3(-0.3f * val, -0.3f, 0);
                }
                else if (((int)index / 13) >= 5)
                {
                    obj.transform.position = CurWorldPos_ + new Vector3(-0.3f * val, 0.3f, 0);
                }
                else if (TowerCount_ > 1)
                {
                    obj.transform.position = CurWorldPos_ + new Vector3(0.34f * Mathf.Sin(180 / (TowerCount_ - 1) * val * Mathf.Deg2Rad), 0.34f * Mathf.Cos(180 / (TowerCount_ - 1) * val * Mathf.Deg2Rad), 0);
                }
                else
                {
                    obj.transform.position = CurWorldPos_ + new Vector3(0, 0.34f, 0);
                }
            }
            else if (index % 13 < 6)//右半列偏移。
            {
                if (((int)index / 13) <= 1)
                {
                    obj.transform.position = CurWorldPos_ + new Vector3(0.3f * val, -0.3f, 0);
                }
                else if (((int)index / 13) >= 5)
                {
                    obj.transform.position = CurWorldPos_ + new Vector3(0.3f * val, 0.3f, 0);
                }
            }
            else if (((int)index / 13) <= 1)
            {
                obj.transform.position = CurWorldPos_ + new Vector3(-0.3f * val, -0.3f, 0);
            }
            else if (((int)index / 13) >= 5)
            {
                obj.transform.position = CurWorldPos_ + new Vector3(-0.3f * val, 0.3f, 0);
            }

            i++;
        }
    }

    /// <summary>
    /// Opens the tower menu at a grid point. The root is shown and placed, and StatusTower_ is set,
    /// before the tower lookup. If no tower action exists, the method returns with the labels,
    /// range circle and button layout left from the previous call.
    /// </summary>
    void OnUpgradeTowerHandleEvent(int index)
    {
        UpgradeRoot_.SetActive(true);
        UpgradeIndex = index;

        CurScreenPos_ = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(index, EAnchorType.Center));
        CurScreenPos_.z = 0;
        CurWorldPos_ = UICamera.currentCamera.ScreenToWorldPoint(CurScreenPos_);
        UpgradeRoot_.transform.position = CurWorldPos_;
        StatusTower_ = index;

        CTowerAction action = ISingleton<CObjectDataManager>.Instance().GetActionByIndex(index);
        if (action == null)
        {
            return;
        }

        Transform back_ = UpgradeRoot_.transform.FindChild("Back").transform;
        back_.transform.localScale = new Vector3(QSize_ * action.AttackRange_, QSize_ * action.AttackRange_, 1);

        // Level 3 is the top: the upgrade shows 0 and is disabled, and the refund is half of all
        // three prices (100 + 150 + 200 = 450 gives 225). Level 1 costs CreatPrice_1_ and refunds
        // half of CreatPrice_0_. Level 2 costs CreatPrice_2_ and refunds half of the first two
        // prices. The int division truncates: 75 gives 37. Other levels leave isCanUpgrade_ and
        // the labels unchanged.
        if (action.Level_ == 3)
        {
            int Sum = (int)(action.Data.GetTemplete().CreatPrice_0_ + action.Data.GetTemplete().CreatPrice_1_ + action.Data.GetTemplete().CreatPrice_2_);
            isCanUpgrade_ = false;
            UpgradeSprite_.spriteName = "texture_battle_heroMenu_topLevel";
            UpgradeGoldLabel_.gameObject.SetActive(true);
            UpgradeGoldLabel_.text = "0";
            DestroyGoldLabel_.text = ((int)Sum / 2).ToString("0");

        }
        else if (action.Level_ == 1)
        {
            int temp = (int)action.Data.GetTemplete().CreatPrice_0_;
            // Upgrade is allowed only when the next price is at most iGold; the Upgrade button
            // branch reads the resulting isCanUpgrade_.
            if (action.Data.GetTemplete().CreatPrice_1_ > ISingleton<CGameSceneControl>.Instance().iGold)
            {
                isCanUpgrade_ = false;
                UpgradeSprite_.spriteName = "texture_battle_heroMenu_upgrade_disable";
                UpgradeSprite_.MakePixelPerfect();
                UpgradeGoldLabel_.gameObject.SetActive(true);
                UpgradeGoldLabel_.color = Color.red;
                UpgradeGoldLabel_.text = action.Data.GetTemplete().CreatPrice_1_.ToString("0");
                DestroyGoldLabel_.text = ((int)temp / 2).ToString("0");
            }
            else
            {
                isCanUpgrade_ = true;
                UpgradeSprite_.spriteName = "texture_battle_heroMenu_upgrade";
                UpgradeSprite_.MakePixelPerfect();
                UpgradeGoldLabel_.gameObject.SetActive(true);
                UpgradeGoldLabel_.color = Color.white;
                UpgradeGoldLabel_.text = action.Data.GetTemplete().CreatPrice_1_.ToString("0");
                DestroyGoldLabel_.text = ((int)temp / 2).ToString("0");
            }
        }
        else if (action.Level_ == 2)
        {
            int temp = (int)(action.Data.GetTemplete().CreatPrice_0_ + action.Data.GetTemplete().CreatPrice_1_);
            if (action.Data.GetTemplete().CreatPrice_2_ > ISingleton<CGameSceneControl>.Instance().iGold)
            {
                isCanUpgrade_ = false;
                UpgradeSprite_.spriteName = "texture_battle_heroMenu_upgrade_disable";
                UpgradeGoldLabel_.color = Color.red;
                UpgradeSprite_.MakePixelPerfect();
                UpgradeGoldLabel_.gameObject.SetActive(true);
                UpgradeGoldLabel_.text = action.Data.GetTemplete().CreatPrice_2_.ToString("0");
                DestroyGoldLabel_.text = ((int)temp / 2).ToString("0");
            }
            else
            {
                isCanUpgrade_ = true;
                UpgradeSprite_.spriteName = "texture_battle_heroMenu_upgrade";
                UpgradeSprite_.MakePixelPerfect();
                UpgradeGoldLabel_.color = Color.white;
                UpgradeGoldLabel_.gameObject.SetActive(true);
                UpgradeGoldLabel_.text = action.Data.GetTemplete().CreatPrice_2_.ToString("0");
                DestroyGoldLabel_.text = ((int)temp / 2).ToString("0");
            }
        }

        // Button layout: column 0 keeps the skill button at its saved place. Row 0 moves upgrade
        // to the skill button's x at destroy's height, row 6 moves destroy to the skill button's x
        // at upgrade's height, and other rows restore both saved places.
        if (index % 13 == 0)
        {
            BigSkillButton_.transform.localPosition = SkillButtonPos_;
            if (((int)index / 13) == 0)
            {
                DestroyButton_.transform.localPosition = DestroyButtonPos_;
                UpgradeButton_.transform.localPosition = new Vector3(BigSkillButton_.transform.localPosition.x, DestroyButton_.transform.localPosition.y, 0);
            }
            else if (((int)index / 13) == 6)
            {
                UpgradeButton_.transform.localPosition = UpgradeButtonPos_;
                DestroyButton_.transform.localPosition = new Vector3(BigSkillButton_.transform.localPosition.x, UpgradeButton_.transform.localPosition.y, 0);
            }
            else
            {
                DestroyButton_.transform.localPosition = DestroyButtonPos_;
                UpgradeButton_.transform.localPosition = UpgradeButtonPos_;
            }
        }
        else if (index % 13 == 12)
        {
            // Column 12 shifts the skill button 180 units left; the row rules then follow the same
            // pattern as column 0.
            BigSkillButton_.transform.localPosition = SkillButtonPos_ + new Vector3(-180, 0, 0);

            if (((int)index / 13) == 0)
            {
                DestroyButton_.transform.localPosition = DestroyButtonPos_;
                UpgradeButton_.transform.localPosition = new Vector3(BigSkillButton_.transform.localPosition.x, DestroyButton_.transform.localPosition.y, 0);
            }
            else if (((int)index / 13) == 6)
            {
                UpgradeButton_.transform.localPosition = UpgradeButtonPos_;
                DestroyButton_.transform.localPosition = new Vector3(BigSkillButton_.transform.localPosition.x, UpgradeButton_.transform.localPosition.y, 0);
            }
            else
            {
                DestroyButton_.transform.localPosition = DestroyButtonPos_;
                UpgradeButton_.transform.localPosition = UpgradeButtonPos_;
            }
        }
        else
        {
            // Other columns keep the skill button at its saved place. Row 0 puts upgrade 180 units
            // left of it at its height, and row 6 puts destroy there instead.
            BigSkillButton_.transform.localPosition = SkillButtonPos_;
            if (((int)index / 13) == 0)
            {
                DestroyButton_.transform.localPosition = DestroyButtonPos_;
                UpgradeButton_.transform.localPosition = new Vector3(BigSkillButton_.transform.localPosition.x - 180, BigSkillButton_.transform.localPosition.y, 0);
            }
            else if (((int)index / 13) == 6)
            {
                UpgradeButton_.transform.localPosition = UpgradeButtonPos_;
                DestroyButton_.transform.localPosition = new Vector3(BigSkillButton_.transform.localPosition.x - 180, BigSkillButton_.transform.localPosition.y, 0);
            }
            else
            {
                DestroyButton_.transform.localPosition = DestroyButtonPos_;
                UpgradeButton_.transform.localPosition = UpgradeButtonPos_;
            }
        }
    }

    /// <summary>
    /// Shows one marker per grid index in the list, pooled in UpgradeTitle_. The first UpgradeCount
    /// markers are reused, extra ones are cloned from CanUpgradeSprite_ and subscribed to the click
    /// handler once at creation, and leftovers are hidden. Example: a list of 2 after 5 markers
    /// moves 2 and hides 3; none is destroyed.
    /// </summary>
    void OnCanUpgradeTowerHandleEvent(List<int> list)
    {

        int Count = list.Count;
        for (int i = 0; i < Count; i++)
        {
            if (i < UpgradeCount)
            {
                // Without a main camera it returns mid-loop, so earlier markers are moved but
                // leftovers are not hidden.
                if (Camera.main == null)
                {
                    return;
                }
                CurScreenPos_ = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(list[i], EAnchorType.Center));
                CurScreenPos_.z = 0;
                // Lifted by 5.5% of screen height above the cell centre, e.g. 59.4 pixels on a
                // 1080-pixel-high screen.
                CurWorldPos_ = UICamera.currentCamera.ScreenToWorldPoint(CurScreenPos_ + new Vector3(0, Screen.height * 0.055f, 0)); ;
                UpgradeTitle_[i].gameObject.name = list[i].ToString();
                UpgradeTitle_[i].transform.position = CurWorldPos_;
                UpgradeTitle_[i].SetActive(true);
            }
            else
            {
                if (Camera.main == null)
                {
                    return;
                }
                GameObject upgrade_ = Instantiate(CanUpgradeSprite_) as GameObject;
                CurScreenPos_ = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(list[i], EAnchorType.Center));
                CurScreenPos_.z = 0;
                CurWorldPos_ = UICamera.currentCamera.ScreenToWorldPoint(CurScreenPos_ + new Vector3(0, Screen.height * 0.055f, 0)); ;
                upgrade_.transform.parent = CanUpgradeSprite_.transform.parent;
                upgrade_.transform.localScale = CanUpgradeSprite_.transform.localScale;

                upgrade_.gameObject.name = list[i].ToString();
                upgrade_.transform.position = CurWorldPos_;
                upgrade_.SetActive(true);

                UpgradeTitle_.Add(upgrade_);
                // UpgradeCount grows with the pool, so the hide loop below covers every marker
                // ever created.
                UpgradeCount = UpgradeTitle_.Count;

                UIEventListener.Get(upgrade_).onClick += OnButtonClickHandleEvent;
            }
        }
        if (Count < UpgradeCount)
        {
            for (int i = Count; i < UpgradeCount; i++)
            {
                UpgradeTitle_[i].SetActive(false);
            }

        }
    }

    /// <summary>
    /// Shows the not-allowed marker at a world position for 0.5 s and hides the selection marker.
    /// ShowClickIndex in Update may show the selection marker again next frame if a target is still
    /// selected.
    /// </summary>
    void OnCanTCHoseThingHandleEvent(Vector3 pos)
    {
        CurScreenPos_ = Camera.main.WorldToScreenPoint(pos);
        CurScreenPos_.z = 0;
        CurWorldPos_ = UICamera.currentCamera.ScreenToWorldPoint(CurScreenPos_);
        NoClickSprite_.SetActive(true);

        NoClickSprite_.transform.position = CurWorldPos_;
        ClickSprite_.SetActive(false);

        StartCoroutine(OnTweenAlphaComplete());
    }

    /// <summary>
    /// Hides both markers 0.5 s later; each call's coroutine hides at its own time, even if a newer
    /// marker is showing.
    /// </summary>
    IEnumerator OnTweenAlphaComplete()
    {
        yield return new WaitForSeconds(0.5f);

        NoClickSprite_.SetActive(false);
        ClickSprite_.SetActive(false);
    }

    /// <summary>
    /// Rebuilds whichever menu is open at UpgradeIndex so prices and colours follow the new gold
    /// amount.
    /// </summary>
    void OnCoinChangeHandleEvent()
    {
        if (UpgradeRoot_.activeInHierarchy)
        {
            OnUpgradeTowerHandleEvent(UpgradeIndex);
        }

        if (TowerRoot_.activeInHierarchy)
        {
            OnCreateTowerHandleEvent(UpgradeIndex);
        }
    }

    /// <summary>
    /// Runs after the slide-in tween finishes; it waits 1 s, then parks the effect at (-1000,
    /// -200).
    /// </summary>
    IEnumerator WaitNatureClean()
    {
        yield return new WaitForSeconds(1f);
        NatureClean_.transform.localPosition = new Vector3(-1000f,  -200f, 0);
    }

    void OnNatureCleanMoveCallBack()
    {
        StartCoroutine(WaitNatureClean());
    }



    /// <summary>
    /// Slides NatureClean_ to (0, -200) over 1 s. The tween calls OnNatureCleanMoveCallBack by name
    /// on this object when done, so that method's name must not change.
    /// </summary>
    void OnNatureAllDestroyHandleEvent()
    {
        TweenPosition tween = TweenPosition.Begin(NatureClean_, 1f, new Vector3(0, -200f, 0));
        tween.eventReceiver = this.gameObject;
        tween.callWhenFinished = "OnNatureCleanMoveCallBack";
        tween.PlayForward();
    }

    /// <summary>
    /// Tagged Nature and Enemy objects are announced first. Tapping the current target clears the
    /// selection here and in CSceneDataManager; any other object becomes the target, and its marker
    /// is shown at once instead of waiting for the next frame.
    /// </summary>
    void OnChoseThing(GameObject index)
    {

        if (index.tag == "Nature")
        {
            Messenger.Broadcast<GameObject>(ESystemEventType.EN_SELECTED_EVENT_NATURE, index);
        }
        else if (index.tag == "Enemy")
        {
            Messenger.Broadcast<GameObject>(ESystemEventType.EN_SELECTED_EVENT_ENEMY, index);
        }


        if (AttackIndex_ != null && index == AttackIndex_)
        {
            ClickSprite_.SetActive(false);
            AttackIndex_ = null;
            IsChoseThing_ = false;
            ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_ = null;
        }
        else
        {
            AttackIndex_ = index;
            ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_ = AttackIndex_;
            IsChoseThing_ = true;
            ShowClickIndex();
        }
    }
    /// <summary>
    /// Keeps the marker 45 pixels above the target on screen. A null AttackIndex_, including a
    /// destroyed target under Unity's overloaded equality, hides the marker and clears
    /// IsChoseThing_.
    /// </summary>
    void ShowClickIndex()
    {
        if (AttackIndex_ != null)
        {
            if (IsChoseThing_)
            {
                CurScreenPos_ = Camera.main.WorldToScreenPoint(AttackIndex_.transform.position);
                CurScreenPos_.z = 0;
                CurWorldPos_ = UICamera.currentCamera.ScreenToWorldPoint(CurScreenPos_ + new Vector3(0f, 45 , 0f));

                ClickSprite_.transform.position = CurWorldPos_;
                ClickSprite_.SetActive(true);
            }
        }
        else
        {
            ClickSprite_.SetActive(false);
            IsChoseThing_ = false;
        }
    }

    #region 各种提示
    /// <summary>
    /// Boss start and last wave both go to BossOrLastWaveStart.
    /// </summary>
    void OnBossAliveHandleEvent()
    {
        BossOrLastWaveStart(true);
    }

    void OnLastWaveHandleEvent()
    {
        BossOrLastWaveStart(false);
    }

    /// <summary>
    /// Call 0 shows the countdown. Call 1 hides it, plays the fight sound, stops the repeat,
    /// enables tower creation here and in CGlobleConfig, and starts the guide trigger if the guide
    /// is not over. The counter increments after the switch.
    /// </summary>
    void GameStartTipsShow()
    {
        switch (TipsNum_)
        {
            case 0:
                TipsStart_.SetActive(true);
                break;
            case 1:
                ISingleton<CAudioManager>.Instance().PlayAudio("fight");
                TipsStart_.SetActive(false);
                CancelInvoke("GameStartTipsShow");
                IsCanCreateTower_ = true;
                CGlobleConfig.IsCreateTower_ = true;
                if (!Calratec.CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
                {
                    // SceneLevel_Complete
                    ISingleton<CSystemNewbieGuideDataManager>.Instance().InitNewbieGuide(GuideModelTriggerType.SceneLevel_Complete);
                }
                break;
        }
        TipsNum_++;
    }

    /// <summary>
    /// Both values show the same TipsBoss_ banner for 1 s; every call starts its own hide
    /// coroutine.
    /// </summary>
    void BossOrLastWaveStart(bool isboss)
    {
        if (isboss)
        {
            TipsBoss_.SetActive(true);
            StartCoroutine(TipBossGetDown());
        }
        else
        {
            TipsBoss_.SetActive(true);
            StartCoroutine(TipBossGetDown());
        }
    }

    IEnumerator TipBossGetDown()
    {
        yield return new WaitForSeconds(1f);
        TipsBoss_.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Shows the skill button; this class never hides it again.
    /// </summary>
    void OnShowSkillHandleEvent()
    {
        SkillButton.SetActive(true);
    }

    #endregion

    #region Public Method

    /// <summary>
    /// AttackIndex_ holds the currently selected target, mirrored into
    /// CSceneDataManager.SelectAttackTarget_ by OnChoseThing; null means nothing is selected.
    /// </summary>
    public GameObject AttackIndex_;
    #endregion

    #region International Method
    /// <summary>
    /// Removes each Messenger listener Start added, with the same type arguments and event keys,
    /// and each button click handler.
    /// </summary>
    void OnDestroy()
    {
        Messenger.RemoveListener<GameObject>(OnButtonClickHandleEvent, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);

        Messenger.RemoveListener<List<int>>(OnCanUpgradeTowerHandleEvent, ESystemEventType.EN_CAN_UPGRADE_EVENT_UI);
        Messenger.RemoveListener<SChoseType>(OnChoseThingHandleEvent, ESystemEventType.EN_CHOSE_THING_EVENT_UI);
        Messenger.RemoveListener(OnBossAliveHandleEvent, EBossEventType.EN_BOSS_START_EVENT);
        Messenger.RemoveListener(OnLastWaveHandleEvent, ESystemEventType.EN_LAST_WAVE_EVENT);
        Messenger.RemoveListener(OnCoinChangeHandleEvent, ESystemEventType.EN_COIN_NUMBER_CHANGE);
        Messenger.RemoveListener(OnShowSkillHandleEvent, ESystemEventType.EN_SHOW_SKILL);
        Messenger.RemoveListener<int>(OnCrystalHandleEvent, ECrystalEventType.EN_ENEMY_ATTACK_CRYSTAL);
        Messenger.RemoveListener<int>(OnCrystalHandleEvent, ECrystalEventType.EN_BOSS_ATTACK_CRYSTAL);
        Messenger.RemoveListener(OnNatureAllDestroyHandleEvent, ESystemEventType.EN_NATURE_DESTROY_ALL);
		Messenger.RemoveListener (OnPaySkillEnergyCallBack, ESystemEventType.EN_ORDER_SUCCE_XIANTAO);


        // The null check skips tower buttons that were already destroyed.
        foreach (KeyValuePair<GameObject, int> values in TowerList)
        {
            if (values.Key != null)
            {
                UIEventListener.Get(values.Key).onClick -= OnButtonClickHandleEvent;
            }

        }

        UIEventListener.Get(UpgradeButton_).onClick -= OnButtonClickHandleEvent;
        UIEventListener.Get(DestroyButton_).onClick -= OnButtonClickHandleEvent;
        UIEventListener.Get(BigSkillButton_).onClick -= OnButtonClickHandleEvent;

        UIEventListener.Get(BuySkillButton_).onClick -= OnButtonClickHandleEvent;
        UIEventListener.Get(AddSkillNumButton_).onClick -= OnButtonClickHandleEvent;

        TowerList.Clear();

        UpgradeTitle_.Clear();
    }

    /// <summary>
    /// When the app resumes during a started battle outside scene 0, the battle settings panel is
    /// opened with 200 passed as given.
    /// </summary>
    void OnApplicationPause(bool ispause)
    {
        if (!ispause && CGlobleConfig.isStartGame_ && ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID != 0)
        {
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Game, EUIWindowID.EN_UIWID_BATTLESETTING_PANEL, 200);
        }
    }

    #endregion

    #region system field
    #region Public Field

    #endregion

    //接收消息的box。
    public GameObject TowerBox;

	#region International Field
    #region Public Field
    
    /// <summary>
    /// TowerList is filled once in Start, mapping build buttons to template IDs, and is cleared in
    /// OnDestroy.
    /// </summary>
    private Dictionary<GameObject, int> TowerList = new Dictionary<GameObject, int>();
    /// <summary>
    /// UpgradeTitle_ is the pool of can-upgrade markers; markers are only ever added here and are
    /// hidden rather than removed.
    /// </summary>
    private List<GameObject> UpgradeTitle_ = new List<GameObject>();
	#endregion

	#region International Field
    /// <summary>
    /// 塔的数量
    /// </summary>
    private int TowerCount_;
    /// <summary>
    /// 塔的状态
    /// </summary>
    private int StatusTower_;
    /// <summary>
    /// 塔是否能升级
    /// </summary>
    private bool isCanUpgrade_;
    /// <summary>
    /// 升级头上提示的数量
    /// </summary>
    private int UpgradeCount;
    /// <summary>
    /// 现在屏幕点
    /// </summary>
    private Vector3 CurScreenPos_;
    /// <summary>
    /// 现在世界点
    /// </summary>
    private Vector3 CurWorldPos_;

    /// <summary>
    /// TipsNum_ counts GameStartTipsShow calls; only values 0 and 1 have any effect.
    /// </summary>
    private int TipsNum_;
    /// <summary>
    /// 是否选中敌人或者自然物体
    /// </summary>
    private bool IsChoseThing_;

    /// <summary>
    /// QSize_ is set to 0.47 in Start.
    /// </summary>
    private float QSize_;
    /// <summary>
    /// 升级塔的index
    /// </summary>
    private int UpgradeIndex;

    /// <summary>
    /// IsCanCreateTower_ stays false until the second tip call and gates the build ring.
    /// </summary>
    private bool IsCanCreateTower_;

    /// <summary>
    /// ChoseType holds the menu or selection type currently open, NONE when nothing is.
    /// OnChoseThingHandleEvent uses it to tell opening from closing.
    /// </summary>
    private EGameChoseType ChoseType;

    /// <summary>
    /// The box fields stay null when the guide was already over at Start; the click handler's
    /// reference checks against them then never match.
    /// </summary>
    private GameObject box_5;
    private GameObject box_20;
    private GameObject box_30;
    private GameObject box_32;
    private GameObject box_33;
    private GameObject box_46;
    private GameObject box_47;
    private GameObject box_57;
	private GameObject box_80;


    #endregion

    /// <summary>
    /// These are the editor local positions of the menu buttons, captured in Start and used as the
    /// restore points.
    /// </summary>
    private Vector3 UpgradeButtonPos_;
    private Vector3 DestroyButtonPos_;
    private Vector3 SkillButtonPos_;

    #endregion
    #region Inspection Field
    /// <summary>
    /// Tower的基础舞台，（Tower－panel）
    /// </summary>
    public GameObject TowerRoot_;
    /// <summary>
    /// Tower的实例（Tower - item）
    /// </summary>
    public GameObject TowerPerfabs;
    /// <summary>
    /// 能升级的下标
    /// </summary>
    public GameObject CanUpgradeSprite_;
    /// <summary>
    /// 不能点击的下标
    /// </summary>
    public GameObject NoClickSprite_;
    /// <summary>
    /// 选中
    /// </summary>
    public GameObject ClickSprite_;


    /// <summary>
    /// boss提示
    /// </summary>
    public GameObject TipsBoss_;
    public UISprite TipsBossSprite_;

    /// <summary>
    /// 倒数开始
    /// </summary>
    public GameObject TipsStart_;

    /// <summary>
    /// 清理光圈
    /// </summary>
    public GameObject NatureClean_;

    /// <summary>
    /// 红条
    /// </summary>
    public GameObject[] RedHurt_;

    /// <summary>
    /// 技能按钮
    /// </summary>
    public GameObject SkillButton;



    /// <summary>
    /// 升级Button_
    /// </summary>
    public GameObject UpgradeButton_;
    public GameObject DestroyButton_;
    public GameObject BigSkillButton_;
    /// <summary>
    /// The big skill button is blocked whenever this sprite's fillAmount is anything other than 0.
    /// </summary>
    public UISprite BigSkillCoolSp_;
    public UILabel BigSkillCoolLabel_;


    /// <summary>
    /// 加技能点buy
    /// </summary>
    public GameObject BuySkillButton_;

    /// <summary>
    /// 加号
    /// </summary>
    public GameObject AddSkillNumButton_;


    /// <summary>
    /// UpgradeGoldLabel_ and DestroyGoldLabel_ are written only by OnUpgradeTowerHandleEvent, with
    /// the upgrade price and the half-price refund.
    /// </summary>
    public UILabel UpgradeGoldLabel_;
    public UILabel DestroyGoldLabel_;

    /// <summary>
    /// 升级的imgae
    /// </summary>
    public UISprite UpgradeSprite_;

    /// <summary>
    /// 升级的root
    /// </summary>
    public GameObject UpgradeRoot_;

    #endregion

    #endregion

}
