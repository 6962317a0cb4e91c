/*
 * Runs the battle HUD of a tower-defence scene. It reads battle state from singleton managers and
 * shows it on NGUI widgets: coins, wave count, the fortress or boss progress bar, the limited-time
 * countdown and the mini task list. Start builds the skill bar and subscribes to Messenger events,
 * and OnDestroy removes them. OnEnable and OnDisable attach and detach the button click handlers.
 * Using a skill is a small state machine spread over isSkillChose_, isChoseSkill,
 * SkillItemChoseId_ and the IsChoseSkill_/IsOnSkillingStatus_ flags on CSceneDataManager: a skill
 * widget callback arms a selection, a tower-slot event in OnChoseThingHandleEvent confirms it,
 * buys energy with diamonds or cancels it, and IScrollComplete casts the chosen tower's skill.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Calratec;

/// <summary>
/// This instance is passed as the last argument of SetSkillInfo to the global skill widget and to
/// every skill-bar item. ChoseSkillCallBack and ChoseSkillItemCallBack receive those widgets'
/// managers when they are tapped.
/// </summary>
public class CSystemBattlenUIManager : MonoBehaviour, ISkillChoseInterface
{

    /// <summary>
    /// The speed, pause and option buttons are registered in OnEnable. ClickButtonEvent tells them
    /// apart by comparing object references, so these fields must point at the same objects that
    /// raise the clicks.
    /// </summary>
    public GameObject GameSpeedButton;
    public GameObject GamePauseButton;
    public GameObject OptionButton;
	/// <summary>
	/// GameSpeedSprite switches between the x1 and x2 speed art. GamePauseSprite switches between
	/// the pause icon and the resume icon, depending on whether Speed_ is 0.
	/// </summary>
	public UISprite GameSpeedSprite;
	public UISprite GamePauseSprite;
    public UILabel TotalCoinLabel;
    public UILabel WaveNumLabel;

    private int SkillIconNum;
    /// <summary>
    /// Shown while the game is stopped. It is hidden on every path that restores speed from 0.
    /// </summary>
    public GameObject StopMode_;  
    public UISprite RoleSprite_;
    public UILabel RoleLabel_;
    public UILabel RoleName_;
    
    public UISprite NPCSprite_;
    public UILabel NPCLabel_;
    public UILabel NPCName_;
    
    public GameObject SceneTalkBg_;
    public GameObject ScenetalkObj_;
    /// <summary>
    /// TipsSKill_ and TipsSkillIcon_ are the flying-icon animation driven by ScrollSkillIcon_ and
    /// its tween callbacks.
    /// </summary>
    public GameObject TipsSKill_;
    public UISprite TipsSkillIcon_;
    /// <summary>
    /// Shown while a skill is armed and waiting for a target slot. Every confirm, cancel and
    /// battle-over path hides it again.
    /// </summary>
    public GameObject SkillTips_;
    /// <summary>
    /// Speech bubble that LairTalkShow places over the fortress and hides after five seconds.
    /// </summary>
    public GameObject LairTalkObj_;
	public GameObject SkillMask_;//遮罩
    /// <summary>
    /// True while a skill is armed through one of the skill callbacks. Confirming, cancelling or
    /// finishing the cast clears it.
    /// </summary>
    private bool isSkillChose_;
    /// <summary>
    /// Template ID_ of the tower whose skill is being used. OnChoseSkillHandleEvent(false) uses it
    /// as a key into SkillManagerList to restart that item's cooldown.
    /// </summary>
    private int ChoseSkillId_;
    /// <summary>
    /// Global skill widget. While its isLoading() is true, new selections and slot confirmations
    /// are ignored.
    /// </summary>
    public CSystemGameSkillManager ChoseSkillManager;
    public GameObject SkillItem_;         // 临时存储技能实例的物体
    private int ChoseSkillIndex_;         // 技能对应的index

    /// <summary>
    /// Captured once in Start, so every run of the icon animation starts from the icon's original
    /// layout position.
    /// </summary>
    private Vector3 SkillStarPosition;          // 技能释放时，技能icon的初始位置
    private Vector3 ClickSkillPos_;             // 技能释放时的位置
    /// <summary>
    /// True from the start of the icon animation until IScrollComplete or the end of a cast. While
    /// it is set, HUD button clicks and both skill callbacks are ignored.
    /// </summary>
    private bool isChoseSkill = false;          // 用来控制技能释放时的交互禁用
    /// <summary>
    /// Slot index of the tower chosen to cast. IScrollComplete reads it after its delay, so it must
    /// be set before that coroutine starts.
    /// </summary>
    private int ChoseTowerIndex_;
    private int ChoseTowerId_;
    /// <summary>
    /// Scratch list that is refilled from CObjectDataManager before each loop that resets tower
    /// layers. Its contents are only meaningful right after that refill.
    /// </summary>
    List<CTowerAction> ChoseTowerList_;
    /// <summary>
    /// Skill-bar item managers keyed by the tower key from TowerSkillTimeList. InitSkillListManager
    /// fills it once at startup.
    /// </summary>
    private Dictionary<int, CSystemGameSkillItemManager> SkillManagerList = new Dictionary<int, CSystemGameSkillItemManager>();
    /// <summary>
    /// -1 means no skill-bar item is armed. Otherwise it holds the templeteID of the armed item,
    /// and the next tower-slot click is compared against it.
    /// </summary>
    private int SkillItemChoseId_ = -1;

    /// <summary>
    /// One panel per scene mode. SetUIAction activates exactly one of them by index.
    /// </summary>
    public List<GameObject> GameMode;
    public UISprite FortressProgressUISprite;
    public UILabel FortressModeLabel;
    public UILabel TimeModeLabel;
    public UISprite TimeProgressUISprite;
    /// <summary>
    /// Index 0 is the normal countdown panel and index 1 is the urgent panel shown in the last 20
    /// seconds. Update needs both entries.
    /// </summary>
    public GameObject[] TimeMode;
    public GameObject TaskButton;             //任务
    /// <summary>
    /// Filled index for index from the task and progress lists of CSystemSceneTaskDataManager, so
    /// those lists need at least this many entries.
    /// </summary>
    public CSystemMiniTaskItemManager[] TaskList;  //任务列表
    public GameObject BossCome;             //boss来到
    ESceneType GameMode_;                         // 场景的模式
    /// <summary>
    /// Fraction from 0 to 1 shown on the fortress/boss bar. Fortress and limited-time modes start
    /// it at 1, and OnBossHurtEvent lowers it.
    /// </summary>
    private float InitProgress_;                  // 剧情模式Boss的总血量
    // Use this for initialization
    void Start()
    {
        // Read before any tween moves the icon, so the stored start point is the untouched layout
        // position.
        SkillStarPosition = TipsSkillIcon_.transform.localPosition;
        //数据相关
        SkillIconNum = CSystemBattlenDataManager.Instance().SkillList_.Count;
        // Seeds the global skill widget with current and maximum energy and no cooldown. Passing
        // this makes the widget call back into ChoseSkillCallBack.
        ChoseSkillManager.SetSkillInfo((int)CGameSceneControl.Instance().EnergyNumber_, (int)CGameSceneControl.Instance().MaxEnergyNumber, 0f,50, this);
        // Sends the list of towers the current gold can upgrade, so upgrade buttons show the right
        // state before any coin change event arrives.
        Messenger.Broadcast<List<int>>(ESystemEventType.EN_CAN_UPGRADE_EVENT_UI,           //初始化塔升级按钮
            CObjectDataManager.Instance().GetListCanUpgradeTower(CSystemBattlenDataManager.Instance().Gold_));
        CoinNumberShow(CSystemBattlenDataManager.Instance().Gold_);       //显示金钱量
        WaveNumberShow();           //显示波数
        // Creates the skill-bar items and fills SkillManagerList, which the end-of-cast handler
        // looks up to restart cooldowns.
        InitSkillListManager();     // 初始化技能列表

        //事件
        Messenger.AddListener<GameObject>(ClickButtonEvent, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        Messenger.AddListener(OnCoinChangeHandleEvent, ESystemEventType.EN_COIN_NUMBER_CHANGE);
        Messenger.AddListener(OnWaveChangeHandleEvent, ESystemEventType.EN_WAVE_NUMBER_CHANGE);
        Messenger.AddListener<SChoseType>(OnChoseThingHandleEvent, ESystemEventType.EN_CHOSE_THING_EVENT_UI);                   // 点击塔槽触发事件
        Messenger.AddListener<bool>(OnChoseSkillHandleEvent, ESystemEventType.EN_CHOSE_BIG_SKILL);                          // 释放技能触发事件
        // Fortress damage and boss damage both drive the single progress bar through
        // OnBossHurtEvent, with arguments (max, current).
        Messenger.AddListener<int, int>(OnBossHurtEvent, EBossEventType.EN_FORTRESS_HURT_EVNET);                            // 剧情模式下，boss受伤
        Messenger.AddListener<int, int>(OnBossHurtEvent, EBossEventType.EN_BOSS_HURT_EVNET);                            // 剧情模式下，boss受伤
        Messenger.AddListener(OnTaskSigleNumChangeEvent, ESystemEventType.EN_SINGLE_TASK_NUM_CHANGE);                       // 完成时间，击杀某个怪物或者拿到多少金币的数量发生变化
        Messenger.AddListener(OnOverBattleHandleEvent, ESystemEventType.EN_OVER_BATTLE);                                    // 当挑战時間失敗﹑挑戦失敗或者挑戦成功時
        Messenger.AddListener<int, int>(OnTaskUpdataHandleEvent, ESystemEventType.EN_TASK_COMPLETE_CHANGE);                // 其他任务完成状况发生变化
        Messenger.AddListener(OnBossComeHandleEvent, ESystemEventType.EN_NEW_ENEMY_COMMING);               // 最终boss要来的显示

        //初始化UI显示界面
        GameMode_ = CGameSceneControl.instance.SceneData_.SceneType;
        // Picks the background music and the active mode panel, and presets InitProgress_ for the
        // modes that show a progress bar.
        InitData(GameMode_);               // 初始化各种模式的界面显示 
		// The task list is only filled when the scene ID is non-zero. Otherwise the task widgets
		// keep their scene defaults.
		if(CGameSceneControl.Instance().SceneData_.ID!=0){
			InitTask();
		}
		CSystemSceneTaskDataManager.Instance().AnalysisTask();
        CGameSceneControl.Instance().InitCrystal();
        // Fortress mode shows the lair bubble once at start. OnWaveChangeHandleEvent shows it
        // again on later waves.
        if (GameMode_ == ESceneType.EN_SCENE_FORTMODE)
        {
            StartCoroutine("LairTalkShow");
        }

        //新手引导相关
        if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)           //只有在新手引导期间才加入对象
        {
            CUIWindowManager.Instance().AddGuideObj("game_speed", GameSpeedButton);
            CUIWindowManager.Instance().AddGuideObj("game_Task", TaskButton);
            // Until the TASK guide step is complete, the task, speed, pause and option buttons
            // stay hidden.
            if (!CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete((int)ENewbieTriggerType.TASK))
            {
                TaskButton.transform.parent.gameObject.SetActive(false);
                GameSpeedButton.SetActive(false);
                GamePauseButton.SetActive(false);
                OptionButton.SetActive(false);
            }
        }
        // Arrow hint starts after a delay; see PlayArrowEffect.
        StartCoroutine("PlayArrowEffect");
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so if timeScale is 0 the arrow is created only after time
    /// resumes.
    /// </summary>
    IEnumerator PlayArrowEffect()
    {
        yield return new WaitForSeconds(3f);
        CSystemBattlenDataManager.Instance().CreatArrowAction(true);
    }

    /// <summary>
    /// 初始化任务列表
    /// </summary>
    private void InitTask()
    {
        // Reads the manager lists at the same index i as the widgets. A manager list shorter than
        // TaskList makes the indexer throw.
        for (int i = 0; i < TaskList.Length; i++)
        {
            CSystemMiniTaskItemManager task_item = TaskList[i];
            CTaskData task = CSystemSceneTaskDataManager.Instance().TaskList_[i];
            CTaskProgress progress = CSystemSceneTaskDataManager.Instance().progressList_[i];
            // Remaining time is the task limit minus the time elapsed since the battle started.
            // For example, CompleteTime_ 120, fStartTime_ 10 and Time.time 40 give 90. The value
            // is written back into the shared progress object.
            progress.CurTime = task.CompleteTime_ - (Time.time - (float)CGameSceneControl.Instance().fStartTime_); 
            // Money tasks show current coins against TaskData1_. Win-scene tasks show remaining
            // seconds against the full limit. All other tasks show the count against TaskData2_,
            // with TaskData1_ as the third value.
            if (task.Type == ETaskType.EN_MONEY_NUM)
            {
                task_item.SetInfo(task.Type, progress.CurNum_, task.TaskData1_, 0, progress.CurTime);
            }
            else if (task.Type == ETaskType.EN_WIN_SCENE)
            {
                // The int cast truncates toward zero, so 89.7 seconds left displays as 89.
                task_item.SetInfo(task.Type, (int)progress.CurTime, (int)task.CompleteTime_, 0, progress.CurTime);
            }
            else
            {
                task_item.SetInfo(task.Type, progress.CurNum_, task.TaskData2_, task.TaskData1_, progress.CurTime);
            }
            task_item.SetIsCompleteOrFail(progress.isComplete_);
        }
    }

    /// <summary>
    /// Any single task counter change rebuilds every task row through InitTask.
    /// </summary>
    void OnTaskSigleNumChangeEvent()
    {
        InitTask();
    }

    /// <summary>
    /// 打开任务列表时,有任务完成
    /// </summary>
    /// <param name="index">返回的第N个任务</param>
    void OnTaskUpdataHandleEvent(int index, int kind)
    {
        // Only completed results play the effect, and only when the row's background is not
        // already the done background. index is used directly and must be within TaskList.
        if (kind == (int)ETaskResult.EN_COMPLETE && TaskList[index].Bg_.Equals("texture_uigame_DoneBG") != true)
        {
            CTaskData task = CSystemSceneTaskDataManager.Instance().TaskList_[index];
            TaskList[index].EF_.SetActive(true);
        }
    }

    /// <summary>
    /// 新敌人来袭事件处理
    /// </summary>
    void OnBossComeHandleEvent()
    {
        // Shows the incoming-enemy banner. Clicking it hides it and opens the monster panel in
        // ClickButtonEvent.
        BossCome.SetActive(true);
        // Requires a child named "Hero" with a UISprite under BossCome.
        UISprite sprite = BossCome.transform.FindChild("Hero").GetComponent<UISprite>();
        var data = CSystemEnemyComeDataManager.Instance().GetEnemyID();
        // Tower bosses use their TowerID_ art. All other types use ID_ modulo 100, so ID_ 2315
        // becomes "texture_boss_15" for a boss and "texture_enemy_15" for strong creeps and any
        // other enemy.
        if(data.EnemyType_ == EnemyType.TowerBoss)
            sprite.spriteName = "texture_goods_" + data.TowerID_ + "_0";
		else if(data.EnemyType_ == EnemyType.EnemyBoss)
			sprite.spriteName = "texture_boss_"+(data.ID_%100);
		else if(data.EnemyType_ == EnemyType.Strong_Creeps)
			sprite.spriteName = "texture_enemy_"+(data.ID_%100);
		else 
        	sprite.spriteName = "texture_enemy_" + (data.ID_%100);
    }

    /// <summary>
    /// 初始化各种模式的界面显示 
    /// </summary>
    /// <param name="mode"></param>
    private void InitData(ESceneType mode)
    {
        // The enum's integer value minus one selects the panel in SetUIAction. Unlisted modes fall
        // back to value 1, which is GameMode[0], and play no music.
        int curmode = (int)mode;
        switch (mode)
        {
            case ESceneType.EN_SCENE_NORMAL:    // 普通模式
                CAudioManager.Instance().PlayBackgroundAudio("normal_bg");
                break;
            case ESceneType.EN_SCENE_FORTMODE:  // 要塞模式
                CAudioManager.Instance().PlayBackgroundAudio("fortmode_bg");
                InitProgress_ = 1f;            
                break;
            case ESceneType.EN_SCENE_LIMITTIME: // 限时模式
                CAudioManager.Instance().PlayBackgroundAudio("limittime_bg");
                InitProgress_ = 1f;
                break;
            default:
                curmode = 1;
                break;
        }
        SetUIAction(curmode - 1);

    }



    /// <summary>
    /// Raises the enable event.
    /// </summary>
    void OnEnable()
    {
        //战场数据初始化
        CSystemBattlenDataManager.Instance().InitData();

        // Clears the selection flags, so a HUD that is re-enabled never starts with a
        // half-finished skill selection.
        isSkillChose_ = false;
        isChoseSkill = false;
        CSceneDataManager.Instance().IsChoseSkill_ = false;

        //按钮事件
        UIEventListener.Get(GameSpeedButton).onClick += ClickButtonEvent;
        // Each += here has a matching -= in OnDisable. Without that pairing, a disable/enable
        // cycle would call ClickButtonEvent twice per tap.
        UIEventListener.Get(GamePauseButton).onClick += ClickButtonEvent;
        UIEventListener.Get(OptionButton).onClick += ClickButtonEvent;
        UIEventListener.Get(SceneTalkBg_).onClick += ClickButtonEvent;
        UIEventListener.Get(TaskButton).onClick += ClickButtonEvent;
        UIEventListener.Get(BossCome).onClick += ClickButtonEvent;
    }

    /// <summary>
    /// Detaches exactly the handlers OnEnable attached. The Messenger subscriptions stay until
    /// OnDestroy.
    /// </summary>
    void OnDisable()
    {
        //按钮事件
        UIEventListener.Get(GameSpeedButton).onClick -= ClickButtonEvent;
        UIEventListener.Get(GamePauseButton).onClick -= ClickButtonEvent;
        UIEventListener.Get(OptionButton).onClick -= ClickButtonEvent;
        UIEventListener.Get(SceneTalkBg_).onClick -= ClickButtonEvent;
        UIEventListener.Get(TaskButton).onClick -= ClickButtonEvent;
        UIEventListener.Get(BossCome).onClick -= ClickButtonEvent;
    }

    void ClickButtonEvent(GameObject obj)
    {
        // The click sound plays even when the gate below then ignores the tap.
        CAudioManager.Instance().PlayAudio("button");
        // All buttons are ignored during the icon animation, during a cast, while a skill is
        // armed, or while CGlobleConfig.IsCreateTower_ is false.
        if (!isChoseSkill && !CSceneDataManager.Instance().IsOnSkillingStatus_ 
            && CGlobleConfig.IsCreateTower_ && !CSceneDataManager.Instance().IsChoseSkill_)
        {
            // Toggles between x1 and x2. If the game was stopped, it resumes first, toggles, then
            // stops again. For example, when paused at x1, Speed_ becomes 1, the speed is switched
            // to x2, and the game is stopped again with the resume icon showing. The new speed
            // then applies when play resumes.
            if (GameSpeedButton == obj)      //加速按鈕
            {
                bool isFromStop = false;
                if (CSystemBattlenDataManager.Instance().Speed_ == 0)
                {
                    isFromStop = true;
                    CSystemBattlenDataManager.Instance().ResumeSpeed();
                    StopMode_.SetActive(false);
                }
                if (CSystemBattlenDataManager.Instance().Speed_ == 2)     //當前加速，此處應該變為正常
                {
                    CSystemBattlenDataManager.Instance().SetGameSpeedNormal();
                    GameSpeedSprite.spriteName = "texture_battle_system_speedup_button_x1";
                    GamePauseSprite.spriteName = "texture_battle_system_pause_button";
                }
                else if (CSystemBattlenDataManager.Instance().Speed_ == 1) //當前正常，此處應該變為加速
                {
                    CSystemBattlenDataManager.Instance().SetGameSpeedAdd();
                    GameSpeedSprite.spriteName = "texture_battle_system_speedup_button_x2";
                    GamePauseSprite.spriteName = "texture_battle_system_pause_button";
                }
                if (isFromStop)
                {
                    CSystemBattlenDataManager.Instance().SetGameSpeedStop();
                    GamePauseSprite.spriteName =  "texture_battle_system_again_small_button";

                }
            }
            else if (GamePauseButton == obj)
            {
                // Background audio pause is called on every press, in both directions, before the
                // speed is toggled.
                CAudioManager.Instance().SetBackgroundPause();
                if (CSystemBattlenDataManager.Instance().Speed_ != 0)
                {
                    CSystemBattlenDataManager.Instance().SetGameSpeedStop();
                    GamePauseSprite.spriteName = "texture_battle_system_again_small_button";
                }
                else
                {
                    CSystemBattlenDataManager.Instance().ResumeSpeed();
                    GamePauseSprite.spriteName = "texture_battle_system_pause_button";
                }
            }
            else if (TaskButton == obj)
            {
                // During the guide, the task panel cannot open until the TASK step is complete.
                if (CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide == false && CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete((int)ENewbieTriggerType.TASK) == false)
                {
                    return;
                }
                CUIWindowManager.Instance().AddShowWindow(EUIWindowType.EN_UI_Game, EUIWindowID.EN_UIWID_TASK_PANEL, 0); //显示任务面板
            }
            else if (OptionButton == obj)
            {
                CUIWindowManager.Instance().AddShowWindow(EUIWindowType.EN_UI_Game, EUIWindowID.EN_UIWID_BATTLESETTING_PANEL, 0); //显示设置
            }
            else if (BossCome == obj)
            {
                // The banner is hidden before the panel opens, so it cannot be clicked twice.
                BossCome.SetActive(false);
                CUIWindowManager.Instance().AddShowWindow(EUIWindowType.EN_UI_Game, EUIWindowID.EN_UIWID_NEWMONSTER_PANEL, 0); //显示怪物信息面板
            }
        }
    }

    /// <summary>
    /// 释放技能的点击事件
    /// </summary>
    /// <param name="flag">true为开始释放技能，flase为释放完成</param>
    void OnChoseSkillHandleEvent(bool flag)
    {
        // true means a cast began: mark the scene as casting and cover the screen with the mask.
        // false means the cast ended.
        if (flag)
        {
            CSceneDataManager.Instance().IsOnSkillingStatus_ = true;
            SkillMask_.SetActive(true);//显示遮罩
        }
        else
        {
            CSceneDataManager.Instance().IsOnSkillingStatus_ = false;
            // Restarts the cooldown of the bar item keyed by the cast's ID_, if one exists. The
            // global skill widget always restarts its loading.
            if (SkillManagerList.ContainsKey(ChoseSkillId_))
            {
                SkillManagerList[ChoseSkillId_].StartLoading();
            }
            ChoseSkillManager.StartLoading();
            isSkillChose_ = false;
            isChoseSkill = false;
            SkillMask_.SetActive(false);//关闭遮罩

        }
    }

    /// <summary>
    /// 战场金币变化
    /// </summary>
    void OnCoinChangeHandleEvent()
    {
        // Refreshes Gold_ in the data manager before reading it for display.
        CSystemBattlenDataManager.Instance().GetSceneCoin();
        CoinNumberShow(CSystemBattlenDataManager.Instance().Gold_);       //显示金钱量
    }

    void OnWaveChangeHandleEvent()
    {
        // Refreshes the wave data before WaveNumberShow reads iWaveNum and iMaxWaveNum.
        CSystemBattlenDataManager.Instance().GetSceneWave();          //设置当前关卡限制
        WaveNumberShow();           //显示波数
        if (GameMode_ == ESceneType.EN_SCENE_FORTMODE)
        {
            // Each wave change in fortress mode starts a new bubble coroutine.
            StartCoroutine("LairTalkShow");                           //地精对话显示
        }
    }

    IEnumerator LairTalkShow()
    {
        // Converts the fortress slot's world point to screen space with the main camera, then back
        // to world space with the UI camera. z is zeroed so the bubble lies on the UI plane.
        if (CSceneDataManager.Instance().FortressAction_ != null)
        {
            Vector3 CurScreenPos_ =
               Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(CSceneDataManager.Instance().FortressAction_.Index_, EAnchorType.Center)); // 居中显示提示
            CurScreenPos_.z = 0f;
            Vector3 CurWorldPos_ = UICamera.currentCamera.ScreenToWorldPoint(CurScreenPos_);
            LairTalkObj_.transform.position = CurWorldPos_;
        }
        // Only waves 1, 7 and 12 show the bubble. On wave 7 the text is replaced only when the
        // fortress has at least 90% HP; otherwise the label keeps its previous text.
        if (CGameSceneControl.Instance().iWave == 1)
        {
            LairTalkObj_.SetActive(true);
            LairTalkObj_.transform.FindChild("Label").GetComponent<UILabel>().text = "孩儿们冲啊!";
        }
        else if (CGameSceneControl.Instance().iWave == 7)
        {
            LairTalkObj_.SetActive(true);
            if (CSceneDataManager.Instance().FortressAction_ != null && 
                CSceneDataManager.Instance().FortressAction_.HP >= CSceneDataManager.Instance().FortressAction_.HPMax*0.9f)
            {
                LairTalkObj_.transform.FindChild("Label").GetComponent<UILabel>().text = "快来打我呀~";
            }
        }
        else if (CGameSceneControl.Instance().iWave == 12)
        {
            LairTalkObj_.SetActive(true);
            LairTalkObj_.transform.FindChild("Label").GetComponent<UILabel>().text = "击败我就赢了哦~";
        }
        // Hides the bubble after five scaled seconds, whatever wave it was shown for.
        yield return new WaitForSeconds(5f);
        LairTalkObj_.SetActive(false);



    }

    void OnHeroChangeHandleEvent()
    {
        CSystemBattlenDataManager.Instance().GetSceneHero();          //设置当前英雄类型
    }

    /// <summary>
    /// 金币显示
    /// </summary>
    /// <param name="number"></param>
    void CoinNumberShow(int number)
    {
        TotalCoinLabel.text = number.ToString();
    }

    /// <summary>
    /// 显示波数
    /// </summary>
    void WaveNumberShow()
    {
        // Both numbers are zero-padded below 10, so wave 3 of 15 displays as "03/15".
        int current_number = CSystemBattlenDataManager.Instance().iWaveNum;
        int max_number = CSystemBattlenDataManager.Instance().iMaxWaveNum;

        string current_str = current_number.ToString();
        if (current_number < 10)
        {
            current_str = "0" + current_number;
        }
        string max_str = max_number.ToString();
        if (max_number < 10)
        {
            max_str = "0" + max_number;
        }
        WaveNumLabel.text = current_str + "/" + max_str;
    }

    /// <summary>
    /// Result handler of the not-enough-diamonds dialog. Button index 1 opens the shop; any other
    /// index calls ResumeGame.
    /// </summary>
    void OnDialogGoldClickHandleEvent(int index)
    {
        if (index == 1)
        {
            CSystemShopDataManager.Instance().EnterShop(2);
            Debug.Log("进入商城界面");
        }
        else
        {
            CSystemBattlenDataManager.Instance().ResumeGame();
        }

    }

    /// <param name="chose_type">chose_type为功能码，用来表示当前点击不同塔槽需要显示的窗口</param>
    void OnChoseThingHandleEvent(SChoseType chose_type)
    {

        // Tower-slot click while a skill context is active. The branches below depend on remaining
        // energy and on whether a bar item is armed.
        if (chose_type.type == EGameChoseType.CHOSE_SKILL)
        {
            // Slot clicks are ignored while the global skill is loading, while a cast is running,
            // or before the game starts.
            if (ChoseSkillManager.isLoading() || CSceneDataManager.Instance().IsOnSkillingStatus_ 
                || !CGlobleConfig.isStartGame_)
            {
                return;
            }
            // With no energy, one energy must be bought for 50 diamonds before a skill can be
            // used.
            if ((int)CGameSceneControl.Instance().EnergyNumber_ == 0)
            {
                // With fewer than 50 diamonds, time is frozen and a two-button dialog opens. Its
                // answer goes to OnDialogGoldClickHandleEvent, and the dialog destroys itself when
                // clicked.
                if (CGameData.Instance().GetAllDiamond() < 50)
                {
                    Time.timeScale = 0f;
                    CSimpleDialog simple_dialog = CDialogManager.Instance().CreateNormalDialog(transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                    simple_dialog.ShowDialog("钻石不足,是否购买？", "提示");
                    simple_dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                    simple_dialog.delegate_ = new CSimpleDialog.OnClickDialogDelegate(OnDialogGoldClickHandleEvent);
                    simple_dialog.DestoryOnClick(true);
                }
                else
                {
                    // Nothing armed: spend 50 diamonds, add one energy, and show a -50 drop at the
                    // slot. The slot's tower templeteID becomes the armed ID, and the same slot
                    // event is broadcast again. The second pass finds energy above zero and a
                    // matching ID, so it casts.
                    if (SkillItemChoseId_ == -1)
                    {
                        CSystemBattlenDataManager.Instance().ResumeGame();
                        CGameData.Instance().CoustDiamond(50);
                        CGameSceneControl.Instance().AddEnergyNum(1);
                        Vector3 pos = CGlobleConfig.GetRealPoint(chose_type.index, true);
                        Messenger.Broadcast<int, Vector3>(ENatureEventType.EN_BUY_SKILL_DROPOUT, -50, pos);
                        CTowerAction action8 = CObjectDataManager.Instance().GetActionByIndex(chose_type.index);
                        if (action8 != null)
                        {
                            SkillItemChoseId_ = action8.Data.templeteID;
                        }
                        int tag_creep_index = chose_type.index;
                        SChoseType skill_chose_type = new SChoseType
                        {
                            type = EGameChoseType.CHOSE_SKILL,
                            index = tag_creep_index,
                            pos = Vector3.zero,
                            obj = null
                        };
                        // Re-entering the handler through the event bus reuses the confirmation
                        // path instead of duplicating it here.
                        Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, skill_chose_type);
                    }
                    else
                    {
                        CTowerAction action9 = CObjectDataManager.Instance().GetActionByIndex(chose_type.index);
                        // Clicked tower matches the armed item: buy energy as above, except that
                        // diamonds are not charged in scene 0. The armed ID is reset to -1 first,
                        // so the re-broadcast pass accepts the slot through the "nothing armed"
                        // condition.
                        if (action9.Data.templeteID == SkillItemChoseId_)
                        {
                            SkillItemChoseId_ = -1;
                            CSystemBattlenDataManager.Instance().ResumeGame();
                            if (CGameSceneControl.Instance().SceneData_.SceneID != 0)
                            {
                                CGameData.Instance().CoustDiamond(50);
                            }
                            CGameSceneControl.Instance().AddEnergyNum(1);
                            Vector3 pos = CGlobleConfig.GetRealPoint(chose_type.index, true);
                            Messenger.Broadcast<int, Vector3>(ENatureEventType.EN_BUY_SKILL_DROPOUT, -50, pos);
                            int tag_creep_index = chose_type.index;
                            SChoseType skill_chose_type = new SChoseType
                            {
                                type = EGameChoseType.CHOSE_SKILL,
                                index = tag_creep_index,
                                pos = Vector3.zero,
                                obj = null
                            };
                            Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, skill_chose_type);
                        }
                        else
                        {
                            // A different tower was clicked: cancel the selection. If a cast is
                            // already running, the flags and layers are left for the cast to
                            // finish.
                            SkillItemChoseId_ = -1;
                            CSystemBattlenDataManager.Instance().ResumeGame();
                            if (CSceneDataManager.Instance().IsOnSkillingStatus_)
                            {
                                return;
                            }
                            isSkillChose_ = false;
                            CSceneDataManager.Instance().IsChoseSkill_ = false;
                            CSceneDataManager.Instance().IsOnSkillingStatus_ = false;
                            ChoseTowerList_ = CObjectDataManager.Instance().GetTowerAcitonList();

                            for (int i = 0; i < ChoseTowerList_.Count; i++)
                            {
                                ChoseTowerList_[i].ResumeLayer();
                            }
                            CObjectDataManager.Instance().ResumeReadySkill();
                            SkillTips_.SetActive(false);
                            SkillMask_.SetActive(false);//关闭遮罩

                        }
                    }
                }

            }
            else
            {
                // Energy is available. The slot is accepted if it matches the armed item or if
                // nothing is armed; any other tower cancels.
                CTowerAction action10 = CObjectDataManager.Instance().GetActionByIndex(chose_type.index);
                if (action10.Data.templeteID == SkillItemChoseId_ || SkillItemChoseId_ == -1)
                {
                    SkillItemChoseId_ = -1;
                    CSystemBattlenDataManager.Instance().ResumeGame();
                    // Saved for IScrollComplete, which casts from this slot after its short delay.
                    ChoseTowerIndex_ = chose_type.index;
                    ChoseTowerList_ = CObjectDataManager.Instance().GetTowerAcitonList();

                    for (int i = 0; i < ChoseTowerList_.Count; i++)
                    {
                        ChoseTowerList_[i].ResumeLayer();
                    }
                    SkillTips_.SetActive(false);

                    CTowerAction action = CObjectDataManager.Instance().GetActionByIndex(chose_type.index);
                    ChoseSkillId_ = action.Data.GetTemplete().ID_;
                    // Records the skill use with the battle data using the template ID_.
                    CGameSceneControl.Instance().BattleData.UseSkillTower(ChoseSkillId_);
                    // A paused game is resumed, and then the sprites are synced to the current
                    // speed. Speed 2 shows the x2 art and speed 1 shows x1.
                    if (CSystemBattlenDataManager.Instance().Speed_ == 0)
                    {
                        StopMode_.SetActive(false);
                        CSystemBattlenDataManager.Instance().ResumeSpeed();
                    }
                    if (CSystemBattlenDataManager.Instance().Speed_ == 2)
                    {
                        GameSpeedSprite.spriteName = "texture_battle_system_speedup_button_x2";
                        GamePauseSprite.spriteName = "texture_battle_system_pause_button";
                    }
                    else if (CSystemBattlenDataManager.Instance().Speed_ == 1)
                    {
                        GameSpeedSprite.spriteName = "texture_battle_system_speedup_button_x1";
                        GamePauseSprite.spriteName = "texture_battle_system_pause_button";
                    }

                    // The cast happens inside this coroutine after 0.1 seconds, using
                    // ChoseTowerIndex_ set above.
                    StartCoroutine(IScrollComplete());
                }
                else
                {
                    // Mismatched tower: clear the armed item, resume, and reset layers, tips and
                    // mask unless a cast is running.
                    SkillItemChoseId_ = -1;
                    CSystemBattlenDataManager.Instance().ResumeGame();
                    if (CSceneDataManager.Instance().IsOnSkillingStatus_)
                    {
                        return;
                    }
                    isSkillChose_ = false;
                    CSceneDataManager.Instance().IsChoseSkill_ = false;
                    CSceneDataManager.Instance().IsOnSkillingStatus_ = false;
                    ChoseTowerList_ = CObjectDataManager.Instance().GetTowerAcitonList();

                    for (int i = 0; i < ChoseTowerList_.Count; i++)
                    {
                        ChoseTowerList_[i].ResumeLayer();
                    }
                    CObjectDataManager.Instance().ResumeReadySkill();
                    SkillTips_.SetActive(false);
                    SkillMask_.SetActive(false);//关闭遮罩

                }
            }
        }
        else if (chose_type.type == EGameChoseType.UPGRADE_TOWER)   // 点击升级
        {
            SkillItemChoseId_ = -1;
            if (CSceneDataManager.Instance().IsOnSkillingStatus_)
            {
                return;
            }
            isSkillChose_ = false;
            CSceneDataManager.Instance().IsChoseSkill_ = false;
            CSceneDataManager.Instance().IsOnSkillingStatus_ = false;
            ChoseTowerList_ = CObjectDataManager.Instance().GetTowerAcitonList();

            for (int i = 0; i < ChoseTowerList_.Count; i++)
            {
                ChoseTowerList_[i].ResumeLayer();
            }

            SkillTips_.SetActive(false);
            SkillMask_.SetActive(false);//关闭遮罩

            // Scene 0 uses a cooldown of 0; other scenes use the template's CoolTime_. The second
            // argument is the tower's TowerSkillTimeList entry.
            CTowerAction action = CObjectDataManager.Instance().GetActionByIndex(chose_type.index);
            if (action != null)
            {
                if (CGameSceneControl.Instance().SceneData_.SceneID == 0)
                {
                    ChoseSkillManager.SetSkillCollTime(0f, CGameSceneControl.Instance().TowerSkillTimeList[action.Data.templeteID]);
                }
                else
                {
                    ChoseSkillManager.SetSkillCollTime(action.Data.GetTemplete().CoolTime_, CGameSceneControl.Instance().TowerSkillTimeList[action.Data.templeteID]);
                }
            }
        }
        else
        {
            // Any other choice type cancels a pending selection in the same way as the mismatch
            // branches.
            SkillItemChoseId_ = -1;
            CSystemBattlenDataManager.Instance().ResumeGame();
            if (CSceneDataManager.Instance().IsOnSkillingStatus_)
            {
                return;
            }
            isSkillChose_ = false;
            CSceneDataManager.Instance().IsChoseSkill_ = false;
            CSceneDataManager.Instance().IsOnSkillingStatus_ = false;
            ChoseTowerList_ = CObjectDataManager.Instance().GetTowerAcitonList();

            for (int i = 0; i < ChoseTowerList_.Count; i++)
            {
                ChoseTowerList_[i].ResumeLayer();
            }
            CObjectDataManager.Instance().ResumeReadySkill();
            SkillTips_.SetActive(false);
            SkillMask_.SetActive(false);//关闭遮罩


        }
    }

    public void ChoseSkillCallBack(CSystemGameSkillManager manager)
    {
        // Taps are ignored during the icon animation, while paused, while loading, during a cast,
        // while any skill is already armed, or before the game starts.
        if (isChoseSkill || CSystemBattlenDataManager.Instance().Speed_ == 0 || ChoseSkillManager.isLoading() ||
             CSceneDataManager.Instance().IsOnSkillingStatus_ || CSceneDataManager.Instance().IsChoseSkill_
            || !CGlobleConfig.isStartGame_)
        {
            return;
        }

        // isSkillChose_ chooses between clearing a local selection (restoring every tower's layer)
        // and arming the global skill.
        if (isSkillChose_)
        {
            if (ChoseSkillManager != null)
            {
                ChoseTowerList_ = CObjectDataManager.Instance().GetTowerAcitonList();

                for (int i = 0; i < ChoseTowerList_.Count; i++)
                {
                    ChoseTowerList_[i].ResumeLayer();
                }
            }
            CSceneDataManager.Instance().IsChoseSkill_ = false;
            SkillTips_.SetActive(false);
            SkillMask_.SetActive(false);//关闭遮罩

            isSkillChose_ = false;
        }
        else
        {
            // Arms the global skill. Unlike the bar-item callback, this does not freeze time or
            // highlight towers.
            CSceneDataManager.Instance().IsChoseSkill_ = true;
            SkillTips_.SetActive(true);
            isSkillChose_ = true;
			SkillMask_.SetActive(true);//显示遮罩
        }
    }

    public void ChoseSkillItemCallBack(CSystemGameSkillItemManager manager)
    {
        if (isChoseSkill || CSystemBattlenDataManager.Instance().Speed_ == 0 || ChoseSkillManager.isLoading() ||
        CSceneDataManager.Instance().IsOnSkillingStatus_ || CSceneDataManager.Instance().IsChoseSkill_
        || !CGlobleConfig.isStartGame_)
        {
            return;
        }

        // Same gate as ChoseSkillCallBack. Here the clear path resets only the towers that share
        // the item's template.
        if (isSkillChose_)
        {
            SkillItemChoseId_ = -1;
            CSystemBattlenDataManager.Instance().ResumeGame();
            if (ChoseSkillManager != null)
            {
                ChoseTowerList_ = CObjectDataManager.Instance().GetTowerAcitonListByTemepleteID(manager.SkillId);

                for (int i = 0; i < ChoseTowerList_.Count; i++)
                {
                    ChoseTowerList_[i].ResumeLayer();
                }
            }
            CSceneDataManager.Instance().IsChoseSkill_ = false;
            SkillTips_.SetActive(false);
            SkillMask_.SetActive(false);//关闭遮罩

            isSkillChose_ = false;
        }
        else
        {
            // Arms a bar item: remember its SkillId, freeze time and highlight matching towers.
            // Time stays frozen until a confirm or cancel path calls ResumeGame or ResumeSpeed.
            SkillItemChoseId_ = manager.SkillId;
            Time.timeScale = 0f;
            CSceneDataManager.Instance().IsChoseSkill_ = true;
            SkillTips_.SetActive(true);
            isSkillChose_ = true;
            SkillMask_.SetActive(true);//显示遮罩

            ChoseTowerList_ = CObjectDataManager.Instance().GetTowerAcitonListByTemepleteID(manager.SkillId);
            for (int i = 0; i < ChoseTowerList_.Count; i++)
            {              
                ChoseTowerList_[i].ReadSkillToSetLayer();
            }
        }
    }
    /// <summary>
    /// Only acts while a skill is armed. It stores the target point, disarms the skill, hides the
    /// tips and casts from ChoseTowerIndex_.
    /// </summary>
    public void OnSkillChosePositionHandleEvent(Vector3 pos)
    {
        if (isSkillChose_)
        {
            ClickSkillPos_ = pos;
            isSkillChose_ = false;
            SkillTips_.SetActive(false);      //关闭遮罩
            StartCoroutine(IScrollComplete());
        }
    }

    /// <summary>
    /// Starts the icon animation chain: move the icon to (0,-307,0) in 0.3 s, then OnSKillComplete
    /// scales it for 0.6 s, then OnScrollComplete resumes speed and casts. isChoseSkill blocks
    /// input for the whole chain.
    /// </summary>
    void ScrollSkillIcon_()
    {
        isChoseSkill = true;
        TipsSKill_.SetActive(true);
        TipsSkillIcon_.spriteName = "texture_skill_30101";
        TipsSkillIcon_.gameObject.transform.localPosition = SkillStarPosition;
        TweenPosition myTween = TweenPosition.Begin(TipsSkillIcon_.gameObject, 0.3f, new Vector3(0, -307, 0));
        myTween.eventReceiver = this.gameObject;
        // NGUI calls this by name on eventReceiver when the tween ends, so renaming
        // OnSKillComplete breaks the chain silently.
        myTween.callWhenFinished = "OnSKillComplete";
        // The game is stopped during the animation. OnScrollComplete calls ResumeSpeed when it
        // ends.
        if (CSystemBattlenDataManager.Instance().Speed_ != 0)
        {
            CSystemBattlenDataManager.Instance().SetGameSpeedStop();
        }
    }

    void OnSKillComplete()
    {
        TweenScale myScale = TweenScale.Begin(TipsSkillIcon_.gameObject, 0.6f, new Vector3(1, 1, 1));
        myScale.eventReceiver = this.gameObject;
        // Also called by name; it must match OnScrollComplete.
        myScale.callWhenFinished = "OnScrollComplete";
    }

    void OnScrollComplete()
    {
        CSystemBattlenDataManager.Instance().ResumeSpeed();
        StartCoroutine(IScrollComplete());
    }

    IEnumerator IScrollComplete()
    {
        // Waits 0.1 scaled seconds, then clears the animation and selection flags before casting.
        yield return new WaitForSeconds(0.1f);
        isChoseSkill = false;
        TipsSKill_.SetActive(false);

        isSkillChose_ = false;
        CSceneDataManager.Instance().IsChoseSkill_ = false;

        // No tower at the slot means nothing is cast, but the flags above are still cleared.
        CTowerAction action = CObjectDataManager.Instance().GetActionByIndex(ChoseTowerIndex_);
        // 点击技能完毕以后，操作技能
        if (action != null)
        {
            ChoseTowerId_ = action.Data.templeteID;
            // Casts by template ID_, down-casting the action to its concrete tower class. An ID
            // must be paired with its own class, or the cast throws. IDs not listed cast nothing.
            ChoseSkillId_ = action.Data.GetTemplete().ID_;
            if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_LONMAI)
            {
                CLongMaTowerAction longma = (CLongMaTowerAction)action;
                longma.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_WUKONG)
            {
                CWuKongTowerAction wukong = (CWuKongTowerAction)action;
                wukong.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_BAJIE)
            {
                CBaJieTowerAction bajie = (CBaJieTowerAction)action;
                bajie.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_SHAHESHANG)
            {
                CShaHeShangTowerAction shaheshang = (CShaHeShangTowerAction)action;
                shaheshang.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_HEIXIONGGUAI)
            {
                CHuangPaoTowerAction heixiong = (CHuangPaoTowerAction)action;
                heixiong.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_WENSHU)
            {
                CWenShuTowerAction wenshu = (CWenShuTowerAction)action;
                wenshu.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_ZHIZHU)
            {
                CZhiZhuTowerAction zhizhu = (CZhiZhuTowerAction)action;
                zhizhu.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_TAIBAI)
            {
                CTaiBaiTowerAction taibai = (CTaiBaiTowerAction)action;
                taibai.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_JYINJINGYAO)
            {
                CJinYinTowerAction jinyin = (CJinYinTowerAction)action;
                jinyin.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_HEIXIONGJING)
            {
                CHeiXiongJingTowerAction heixiongjing = (CHeiXiongJingTowerAction)action;
                heixiongjing.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_BAIGU)
            {
                CBaiGuTowerAction baigu = (CBaiGuTowerAction)action;
                baigu.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_HONGHAIER)
            {
                CHongHaiErTowerAction honghaier = (CHongHaiErTowerAction)action;
                honghaier.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_DOUDOUGONG)
            {
                CTuDiGongTowerAction doudou = (CTuDiGongTowerAction)action;
                doudou.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_MILEFO)         // 弥勒佛
            {
                CMiLeFoTowerAction milefo = (CMiLeFoTowerAction)action;
                milefo.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_CAISHEN)        // 招财神
            {
                CCaiShenTowerAction caishen = (CCaiShenTowerAction)action;
                caishen.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_KONGQUE)        // 孔雀
            {
                CKongQueTowerAction kongque = (CKongQueTowerAction)action;
                kongque.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_TIESHANGONG)      //罗刹棍铁扇
            {
                CTieShanTowerAction TieShan = (CTieShanTowerAction)action;
                TieShan.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_DAPENG)      //大鹏
            {
                CDaPengTowerAction DaPeng = (CDaPengTowerAction)action;
                DaPeng.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_HULIJING)      //狐狸精
            {
                CHuLiJingTowerAction HuLi = (CHuLiJingTowerAction)action;
                HuLi.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_NEZHA)      //哪吒
            {
                CNeZhaTowerActioncs NeZha = (CNeZhaTowerActioncs)action;
                NeZha.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_CHANGE)      //嫦娥
            {
                CChangETowerAction CE = (CChangETowerAction)action;
                CE.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_LEIZHENZI)      //雷震子
            {
                CLeiZhenZiTowerAction CE = (CLeiZhenZiTowerAction)action;
                CE.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_NIUMOWANG)      //牛魔王
            {
                CNiuMoWangTowerAction CE = (CNiuMoWangTowerAction)action;
                CE.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_GUANYIN)      //观音
            {
                CGuanYinTowerAction CE = (CGuanYinTowerAction)action;
                CE.AttackSkill();
            }
            else if (ChoseSkillId_ == (int)ETowerId.ET_TOWER_ERLANGSHEN)      //哮天犬
            {
                CErLangShenTowerAction CE = (CErLangShenTowerAction)action;
                CE.AttackSkill();
            }
        }
    }

    void OnDestroy()
    {
        // Removes every Start subscription with the same delegate and type arguments. A missing
        // removal would leave the Messenger holding this destroyed component.
        Messenger.RemoveListener<GameObject>(ClickButtonEvent, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        Messenger.RemoveListener(OnOverBattleHandleEvent, ESystemEventType.EN_OVER_BATTLE);
        Messenger.RemoveListener(OnCoinChangeHandleEvent, ESystemEventType.EN_COIN_NUMBER_CHANGE);
        Messenger.RemoveListener(OnWaveChangeHandleEvent, ESystemEventType.EN_WAVE_NUMBER_CHANGE);
        Messenger.RemoveListener<SChoseType>(OnChoseThingHandleEvent, ESystemEventType.EN_CHOSE_THING_EVENT_UI);
        Messenger.RemoveListener<bool>(OnChoseSkillHandleEvent, ESystemEventType.EN_CHOSE_BIG_SKILL);
        Messenger.RemoveListener<int, int>(OnBossHurtEvent, EBossEventType.EN_FORTRESS_HURT_EVNET);
        Messenger.RemoveListener<int, int>(OnBossHurtEvent, EBossEventType.EN_BOSS_HURT_EVNET);
        Messenger.RemoveListener(OnTaskSigleNumChangeEvent, ESystemEventType.EN_SINGLE_TASK_NUM_CHANGE);
        Messenger.RemoveListener<int, int>(OnTaskUpdataHandleEvent, ESystemEventType.EN_TASK_COMPLETE_CHANGE);
        Messenger.RemoveListener(OnBossComeHandleEvent, ESystemEventType.EN_NEW_ENEMY_COMMING);
    }

    /// <summary>
    /// 场景模式切换
    /// </summary>
    /// <param name="mode">Mode.</param>
    private void SetUIAction(int mode)
    {
        // Activates only the panel at index mode. An out-of-range mode, such as -1, leaves every
        // panel hidden.
        for (int i = 0; i < GameMode.Count; i++)
        {
            GameMode[i].SetActive(i == mode ? true : false);
        }

    }

    private void SceneProgressUpdata(float progress)
    {
        InitProgress_ = progress;
        FortressProgressUISprite.fillAmount = InitProgress_;
        // The label truncates the percentage, so 0.456 shows "45%".
        int show = (int)(InitProgress_ * 100);
        FortressModeLabel.text = show+"%";
    }

    void OnBossHurtEvent(int MaxBlood,int curblood)
    {
        // Negative HP is clamped to 0, so the bar bottoms out at 0%. For example, 300 of 1200
        // gives 0.25, which shows "25%".
        if (curblood < 0)
        {
            curblood = 0;
        }
        SceneProgressUpdata((float)curblood / (float)MaxBlood);
    }

    /// <summary>
    /// 战斗结束事件处理
    /// </summary>
    void OnOverBattleHandleEvent()
    {
        //关闭技能准备要塞和关闭遮罩
        SkillTips_.SetActive(false);
        SkillMask_.SetActive(false);

        ChoseTowerList_ = CObjectDataManager.Instance().GetTowerAcitonList();
        for (int i = 0; i < ChoseTowerList_.Count; i++)
        {
            ChoseTowerList_[i].ResumeLayer();
        }
        CObjectDataManager.Instance().ResumeReadySkill();
    }

    /// <summary>
    /// 初始化技能条
    /// </summary>
    void InitSkillListManager()
    {
        int index = 0;
        // Towers hidden on the map are skipped unless chosen for this battle: taken from
        // RandomTowerList_ in random-tower scenes, otherwise from SelectTowerList_.
        foreach (KeyValuePair<int, float> item in CGameSceneControl.Instance().TowerSkillTimeList)
        {
            if (CGameSceneControl.Instance().SceneData_.isRandomTower)
            {
                if (CGameSceneControl.Instance().SceneData_.SceneMap_.HiddenTower.ContainsValue(item.Key)
                    && !CGameSceneControl.Instance().RandomTowerList_.Contains(item.Key))
                {
                    continue;
                }
            }
            else
            {
                if (CGameSceneControl.Instance().SceneData_.SceneMap_.HiddenTower.ContainsValue(item.Key)
                    && !CGameSceneControl.Instance().SelectTowerList_.Contains(item.Key))
                {
                    continue;
                }
            }
            // SkillItem_ is only a template. Each clone goes under the same parent, named with its
            // running index, and starts inactive.
            GameObject skill_ins = Instantiate(SkillItem_) as GameObject;

            skill_ins.name = index.ToString();
            skill_ins.SetActive(false);

            skill_ins.transform.parent = SkillItem_.transform.parent;
            skill_ins.transform.localScale = Vector3.one;

            CSystemGameSkillItemManager skill_manager = skill_ins.GetComponent<CSystemGameSkillItemManager>();
            CTowerTemplete templete = CTowerTempleteConfig.Instance().GetTowerTempleteByItemID(item.Key);
            // Scene 0 gives every item a zero cooldown; other scenes use the template's CoolTime_.
            if (CGameSceneControl.Instance().SceneData_.SceneID == 0)
            {
                skill_manager.SetSkillInfo(item.Key, (int)CGameSceneControl.Instance().EnergyNumber_, 0f, 50, this);
            }
            else
            {
                skill_manager.SetSkillInfo(item.Key, (int)CGameSceneControl.Instance().EnergyNumber_, templete.CoolTime_, 50, this);
            }
            SkillManagerList.Add(item.Key, skill_manager);
            index++;
        }
        // Re-lays out the grid after all clones exist, so the items line up in the order they were
        // added.
        SkillItem_.transform.parent.GetComponent<UIGrid>().Reposition();
    }

    void Update()
    {
        // Remaining time is LimitTime_ + fStartTime_ − Time.time. For example, 180 + 5 − 170 gives
        // 15: the label shows "15", the urgent panel shows, the fill is 15/20 = 0.75, and EF moves
        // to 0.75 of the bar width.
        if (GameMode_ == ESceneType.EN_SCENE_LIMITTIME && CGlobleConfig.isStartGame_)
        {
            // Once time runs out, the battle is ended as lost, and the rest of this frame's
            // display update is skipped.
            if (CGameSceneControl.Instance().SceneData_.LimitTime_ + (float)CGameSceneControl.Instance().fStartTime_ - Time.time < 0f)
            {
                CGameSceneControl.Instance().OverBattle(false);
                return;
            }
            // The "0" format rounds to whole seconds, so 14.6 displays as "15".
            TimeModeLabel.text = (CGameSceneControl.Instance().SceneData_.LimitTime_ + (float)CGameSceneControl.Instance().fStartTime_ - Time.time).ToString("0").ToString();

            if (CGameSceneControl.Instance().SceneData_.LimitTime_ + (float)CGameSceneControl.Instance().fStartTime_ - Time.time <= 20f)
            {
                TimeMode[0].SetActive(false);
                TimeMode[1].SetActive(true);
                TimeProgressUISprite.fillAmount = (CGameSceneControl.Instance().SceneData_.LimitTime_ + (float)CGameSceneControl.Instance().fStartTime_ - Time.time) / 20f;
                TimeProgressUISprite.transform.FindChild("EF").localPosition = new Vector3(TimeProgressUISprite.localSize.x * TimeProgressUISprite.fillAmount, 0f, 0f);
            }
            else
            {
                TimeMode[0].SetActive(true);
                TimeMode[1].SetActive(false);
            }
        }
    }
}
