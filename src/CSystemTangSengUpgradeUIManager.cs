/*
 * A level-up popup for the relic. On enable it plays a sound, sets LookCamera depth to 0
 * (OnDisable sets it back to 2), and routes the close button, a click anywhere on the window and
 * the newbie-guide callback to one handler that starts the closing tween. The tween's end callback
 * then closes the window. It shows the unlock layout when the current template has a skill, and
 * the plain layout otherwise.
 */
using UnityEngine;

public class CSystemTangSengUpgradeUIManager : CBaseWindow 
{
	public GameObject CloseButton_;

    public GameObject LockObj_;
    public UILabel OldLevelLabel_;
	public UILabel NewLevelLabel_;
    public UILabel PropertyLabel_;

    public GameObject UnlockObj_;
    public UILabel UnlockOldLevelLabel_;
    public UILabel UnlockNewLevelLabel_;
    public UILabel UnlockPropertyLabel_;
    public UISprite Icon_;
    public UILabel UnlockName_;
    public UILabel UnlockDesc1_;
    public UILabel UnlockDesc2_;

	void OnEnable()
	{
        //音效处理
        ISingleton<CAudioManager>.Instance().PlayAudio("levelup");
		CGlobleConfig.LookCamera.depth = 0f;

		Messenger.AddListener<GameObject>(OnButtonClickCallback, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);

        UIEventListener.Get(CloseButton_).onClick += OnButtonClickCallback;
        UIEventListener.Get( gameObject).onClick += OnButtonClickCallback;

        AnimationStart(false);

        // A nonzero Skillid selects the unlock layout; the skill config is indexed from 0, so
        // Skillid 3 reads index 2.
        if (ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetTemplete().Skillid != 0)
        {
            Calratec.CTangSengSkill mSkill = ISingleton<CTangSengSkillConfig>.Instance().GetTangSengSkillByIndex(ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetTemplete().Skillid - 1);
            // The old level is shown as Level - 1 and the property as a fixed 1. A skill ID of 4
            // gives the icon "texture_goods_304".
            SetUnlockInfo(
                ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.Level - 1,
                ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.Level,
                1,
                "texture_goods_30" + mSkill.ID,
                mSkill.strName,
                mSkill.strDesc1,
                mSkill.strDesc2);
        }
        else
        {
            SetLockInfo(
                ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.Level - 1,
                ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.Level,
                1);
        }
	}

    public override void OnAnimationStartCallBack()
    {
        base.OnAnimationStartCallBack();
        // The close button is registered as a guide target only while the newbie guide is
        // unfinished.
        if (!Calratec.CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
        {
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("crystal_upgrade_Button", CloseButton_);
        }
    }

    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        ISingleton<CUIWindowManager>.Instance().CloseWindow(this.windowID_, true);
    }

	void OnDisable()
	{
        // Restores the camera depth that OnEnable lowered.
        CGlobleConfig.LookCamera.depth = 2f;

        Messenger.RemoveListener<GameObject>(OnButtonClickCallback, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);

        UIEventListener.Get(CloseButton_).onClick -= OnButtonClickCallback;
        UIEventListener.Get(gameObject).onClick -= OnButtonClickCallback;
	}

	/// <summary>
	/// Every route, including a guide callback for any object, plays the button sound and closes.
	/// </summary>
	void OnButtonClickCallback(GameObject Obj)
	{
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        TweenEnd();
	}

    public void SetLockInfo(int oldlevel, int newlevel, int property)
    { 
        LockObj_.SetActive(true);
        UnlockObj_.SetActive(false);
        OldLevelLabel_.text = "lv" + oldlevel;
        NewLevelLabel_.text = "lv" + newlevel;
        PropertyLabel_.text = property.ToString();
    }

    public void SetUnlockInfo(int oldlevel, int newlevel, int property, string iconid, string name, string desc1, string desc2)
    {
        LockObj_.SetActive(false);
        UnlockObj_.SetActive(true);
        UnlockOldLevelLabel_.text = "lv" + oldlevel;
        UnlockNewLevelLabel_.text = "lv" + newlevel;
        UnlockPropertyLabel_.text = property.ToString();
        Icon_.spriteName = iconid;
        UnlockName_.text = name;
        UnlockDesc1_.text = desc1;
        UnlockDesc2_.text = desc2;
    }
}
