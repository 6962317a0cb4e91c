/*
 * A window showing the three reward rows for one scene, with arrows to move between scenes.
 * OnEnable wires the buttons, puts the reward panel one depth above the window's panel, clones
 * three rows from the template and fills them. The arrows move the data manager's current scene,
 * and InitRewardItem then recounts that scene's data before every row reads it. Closing runs the
 * tween, whose end callback closes the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSystemEveryDayRewardUIManager : CBaseWindow
{
    public GameObject CloseButton;

    public UISprite SceneName;
    public UIPanel RewardPanel;
    public UIGrid RewardGrid;
    public CSystemRewardItem RewardItem;

    public GameObject LeftButton;
    public GameObject RightButton;

    SpringPanel SpringPanel_;

    List<CSystemRewardItem> RewardItemList_ = new List<CSystemRewardItem>();

    void OnEnable()
    {
        UIEventListener.Get(CloseButton).onClick += OnButtonClick;
        UIEventListener.Get(LeftButton).onClick += OnButtonClick;
        UIEventListener.Get(RightButton).onClick += OnButtonClick;

        SpringPanel_ = RewardPanel.GetComponent<SpringPanel>();
        if (SpringPanel_ == null)
        {
            // A SpringPanel is added when the panel lacks one, so later code can count on it
            // existing.
            SpringPanel_ = RewardPanel.gameObject.AddComponent<SpringPanel>();
        }
        // One above the window's own panel so the reward list draws on top of it.
        RewardPanel.depth = gameObject.GetComponent<UIPanel>().depth + 1;

        InitData();
        InitRewardItem();
        AnimationStart(true);
    }

    void OnDisable()
    {
        UIEventListener.Get(CloseButton).onClick -= OnButtonClick;
        UIEventListener.Get(LeftButton).onClick -= OnButtonClick;
        UIEventListener.Get(RightButton).onClick -= OnButtonClick;
    }

    void InitData()
    {
        // Three rows; the position in RewardItemList_ becomes the row's reward type in
        // InitRewardItem.
        for (int i = 0; i < 3; i++)
        {
            GameObject Obj = Instantiate(RewardItem.gameObject) as GameObject;
            Obj.name = Obj.name + i;
            Obj.transform.parent = RewardGrid.transform;
            Obj.transform.localScale = Vector3.one;
            Obj.transform.localPosition = Vector3.zero;
            Obj.SetActive(true);
            CSystemRewardItem RewardItemObj = Obj.GetComponent<CSystemRewardItem>();
            if (RewardItemObj != null)
            {
                RewardItemList_.Add(RewardItemObj);
            }
        }
        RewardGrid.repositionNow = true;
    }

    void OnButtonClick(GameObject obj)
    {
        if (obj == CloseButton)
        {
            // Only starts the closing tween; OnTweenEndCallBack does the actual CloseWindow.
            TweenEnd();
        }
        else if (obj == LeftButton)
        {
            ISingleton<CSystemEveryDayRewardDataManager>.Instance().SubSceneID();
            InitRewardItem();
        }
        else if (obj == RightButton)
        {
            ISingleton<CSystemEveryDayRewardDataManager>.Instance().AddSceneID();
            InitRewardItem();
        }
    }

	public override void OnTweenEndCallBack ()
	{
		base.OnTweenEndCallBack ();
		ISingleton<CUIWindowManager>.Instance ().CloseWindow (EUIWindowID.EN_UIWID_EVERYDAYREWARD_PANEL, true);
	}
	
    public void InitRewardItem()
    {
        // Must run before the rows call IsCanReceive, or they would read the previous scene's
        // counts.
        ISingleton<CSystemEveryDayRewardDataManager>.Instance().InitSceneData();

        SceneName.spriteName = "texture_everyday_Level" + ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetSceneID();
        SceneName.MakePixelPerfect();
        
       
        for (int i = 0; i < RewardItemList_.Count; i++)
        {
            RewardItemList_[i].InitData(i);
        }

        // Scene 1 hides the left arrow, and scenes at or beyond WinScene hide the right one. For
        // example, with WinScene 3, scene 3 shows only the left arrow.
        if (ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetSceneID() <= 1)
        {
            LeftButton.SetActive(false);
            RightButton.SetActive(true);
        }
        else if (ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetSceneID() >= Calratec.CGameData.Instance().GetSceneProgress().WinScene)
        {
            LeftButton.SetActive(true);
            RightButton.SetActive(false);
        }
        else
        {
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
        }
    }
}
