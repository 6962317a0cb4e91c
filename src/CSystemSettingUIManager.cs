/*
 * Runs the settings window. On start it layers its two sub-panels above the window, reads the
 * audio switches and play statistics, and syncs the toggle visuals. After that, every click goes
 * through one handler, which plays a button sound and dispatches on the object that was clicked.
 * The music and sound toggles keep isMusic and isSound in step with the audio manager. The
 * exchange-code button opens the code panel, and the close and account buttons start the closing
 * tween. When that tween ends, OnTweenEndCallBack closes the window and destroys the settings data
 * singleton.
 */
using BrivoRix.Unity3d;
using Calratec;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class CSystemSettingUIManager : CBaseWindow
{
    public UISprite MusicBar;
    public UISprite SoundBar;
    public GameObject MusicButton;
    public GameObject SoundButton;
    public GameObject Accounts;
    public GameObject ExchangeCode;
    public GameObject CloseButton;
    public GameObject MusicOn;
    public GameObject MusicOff;
    public GameObject SoundOn;
    public GameObject SoundOff;
    public UIPanel DataPanel;
    public UILabel SceneCup;
    public UILabel TaskCup;
    public UILabel AllGold;
    public UILabel KillEnemy;
    public UILabel DestroyNature;
    public UIPanel CodePanel;
    public UILabel Input;
    public UILabel Error;
    public UILabel UserIDLabel;
    public GameObject CodeCloseButton;
    public GameObject ExitButton;
    public GameObject SureButton;
    /// <summary>
    /// Local copies of the audio switches: InitData reads them from the audio manager, and each
    /// toggle click flips one; they decide whether a click turns a channel on or off.
    /// </summary>
    private bool isMusic;
    private bool isSound;

    /// <summary>
    /// All buttons share OnButtonClickCallBack. OnDisable removes exactly these handlers, so
    /// enabling the window again does not stack duplicates.
    /// </summary>
    private void OnEnable()
    {
        UIEventListener.Get(this.CloseButton).onPress += new UIEventListener.BoolDelegate(this.OnPressHandleEvent);
        UIEventListener.Get(this.MusicBar.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnButtonClickCallBack);
        UIEventListener.Get(this.SoundBar.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnButtonClickCallBack);
        UIEventListener.Get(this.Accounts).onClick += new UIEventListener.VoidDelegate(this.OnButtonClickCallBack);
        UIEventListener.Get(this.ExchangeCode).onClick += new UIEventListener.VoidDelegate(this.OnButtonClickCallBack);
        UIEventListener.Get(this.CloseButton).onClick += new UIEventListener.VoidDelegate(this.OnButtonClickCallBack);
        UIEventListener.Get(this.CodeCloseButton).onClick += new UIEventListener.VoidDelegate(this.OnButtonClickCallBack);
        UIEventListener.Get(this.ExitButton).onClick += new UIEventListener.VoidDelegate(this.OnButtonClickCallBack);
        UIEventListener.Get(this.SureButton).onClick += new UIEventListener.VoidDelegate(this.OnButtonClickCallBack);
        // The account button is hidden every time the window is enabled, whatever state it was
        // left in.
        this.Accounts.SetActive(false);
        base.AnimationStart(true);
    }

    private void OnDisable()
    {
        UIEventListener.Get(this.CloseButton).onPress = (UIEventListener.BoolDelegate)Delegate.Remove(UIEventListener.Get(this.CloseButton).onPress, new UIEventListener.BoolDelegate(this.OnPressHandleEvent));
        UIEventListener.Get(this.MusicBar.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(this.MusicBar.gameObject).onClick, new UIEventListener.VoidDelegate(this.OnButtonClickCallBack));
        UIEventListener.Get(this.SoundBar.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(this.SoundBar.gameObject).onClick, new UIEventListener.VoidDelegate(this.OnButtonClickCallBack));
        UIEventListener.Get(this.Accounts).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(this.Accounts).onClick, new UIEventListener.VoidDelegate(this.OnButtonClickCallBack));
        UIEventListener.Get(this.ExchangeCode).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(this.ExchangeCode).onClick, new UIEventListener.VoidDelegate(this.OnButtonClickCallBack));
        UIEventListener.Get(this.CloseButton).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(this.CloseButton).onClick, new UIEventListener.VoidDelegate(this.OnButtonClickCallBack));
        UIEventListener.Get(this.CodeCloseButton).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(this.CodeCloseButton).onClick, new UIEventListener.VoidDelegate(this.OnButtonClickCallBack));
        UIEventListener.Get(this.ExitButton).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(this.ExitButton).onClick, new UIEventListener.VoidDelegate(this.OnButtonClickCallBack));
        UIEventListener.Get(this.SureButton).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(this.SureButton).onClick, new UIEventListener.VoidDelegate(this.OnButtonClickCallBack));
    }

    private void Start()
    {
        // If the window's depth is d, the data panel gets d + 1 and the code panel d + 2, so the
        // code panel draws above the statistics and the statistics draw above the window.
        this.DataPanel.depth = base.gameObject.GetComponent<UIPanel>().depth + 1;
        this.CodePanel.depth = this.DataPanel.depth + 1;
        this.InitData();
    }

    /// <summary>
    /// Only the close button has a press handler, and it forwards both press and release to the
    /// shared CGlobleConfig handler.
    /// </summary>
    private void OnPressHandleEvent(GameObject obj, bool press)
    {
        if (obj == this.CloseButton)
        {
            CGlobleConfig.OnPressHandleEvent(obj, press);
        }
    }

    private void OnButtonClickCallBack(GameObject obj)
    {
        // The click sound plays before dispatch, so it is heard for every button, including a
        // toggle that is switching sound off.
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        if (obj == this.MusicBar.gameObject)
        {
            // The music toggle drives the audio manager's effect switch, which matches InitData
            // reading isMusic from IsOpenEffect_.
            if (this.isMusic)
            {
                this.isMusic = false;
                this.SetOff(this.MusicButton, this.MusicOn, this.MusicOff, this.MusicBar);
                ISingleton<CAudioManager>.Instance().SetEffectOnOrOff(false);
            }
            else
            {
                this.isMusic = true;
                this.SetOn(this.MusicButton, this.MusicOn, this.MusicOff, this.MusicBar);
                ISingleton<CAudioManager>.Instance().SetEffectOnOrOff(true);
            }
        }
        else if (obj == this.SoundBar.gameObject)
        {
            // The sound toggle likewise drives the background switch, which InitData reads back
            // from IsOpenBackground_.
            if (this.isSound)
            {
                this.isSound = false;
                this.SetOff(this.SoundButton, this.SoundOn, this.SoundOff, this.SoundBar);
                ISingleton<CAudioManager>.Instance().SetBackgroundOnOrOff(false);
            }
            else
            {
                this.isSound = true;
                this.SetOn(this.SoundButton, this.SoundOn, this.SoundOff, this.SoundBar);
                ISingleton<CAudioManager>.Instance().SetBackgroundOnOrOff(true);
            }
        }
        else if (obj == this.Accounts)
        {
            // Accounts listeners are told first, then the closing tween starts and the platform
            // account is logged out through the UniSDK.
            Messenger.Broadcast(EUIEventType.EN_UI_SETTING_ACCOUNTS);
            base.TweenEnd();
            SdkU3d.ntLogout();
        }
        else if (obj == this.ExchangeCode)
        {
            this.CodePanel.gameObject.SetActive(true);
            // Any error left from an earlier attempt is cleared each time the code panel opens.
            this.Error.text = string.Empty;
        }
        else if (obj == this.CloseButton)
        {
            base.TweenEnd();
        }
        else if (obj == this.CodeCloseButton)
        {
            this.CodePanel.gameObject.SetActive(false);
        }
        else if (obj == this.ExitButton)
        {
            this.CodePanel.gameObject.SetActive(false);
        }
        else if (obj == this.SureButton)
        {
        }
    }

    public override void OnTweenEndCallBack()
    {
        // The base handler runs first. Then CUIWindowManager closes the window and the settings
        // data singleton is destroyed, so InitData rebuilds it the next time the window starts.
        base.OnTweenEndCallBack();
        ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_SETTING_PANEL, true);
        ISingleton<CSystemSettingDataManager>.Destroy();
    }

    private void InitData()
    {
        // The data manager is initialised before OnShowData reads its statistics. The toggles
        // follow the audio manager's current state rather than any saved UI state, and the code
        // panel always starts hidden.
        ISingleton<CSystemSettingDataManager>.Instance().InitData();
        this.isMusic = ISingleton<CAudioManager>.Instance().IsOpenEffect_;
        this.isSound = ISingleton<CAudioManager>.Instance().IsOpenBackground_;
        this.OnShowData();
        if (this.isMusic)
        {
            this.SetOn(this.MusicButton, this.MusicOn, this.MusicOff, this.MusicBar);
        }
        else
        {
            this.SetOff(this.MusicButton, this.MusicOn, this.MusicOff, this.MusicBar);
        }
        if (this.isSound)
        {
            this.SetOn(this.SoundButton, this.SoundOn, this.SoundOff, this.SoundBar);
        }
        else
        {
            this.SetOff(this.SoundButton, this.SoundOn, this.SoundOff, this.SoundBar);
        }
        this.CodePanel.gameObject.SetActive(false);
    }

    private void OnShowData()
    {
        this.SceneCup.text = ISingleton<CSystemSettingDataManager>.Instance().GetSceneCup();
        this.TaskCup.text = ISingleton<CSystemSettingDataManager>.Instance().GetTaskCup();
        this.AllGold.text = ISingleton<CSystemSettingDataManager>.Instance().GetAllGold();
        this.KillEnemy.text = ISingleton<CSystemSettingDataManager>.Instance().GetKillEnemy();
        this.DestroyNature.text = ISingleton<CSystemSettingDataManager>.Instance().GetDestroyNature();
        // The player ID comes from the device data in CGameData, not from the settings data
        // manager.
        this.UserIDLabel.text = "ID:" + CGameData.Instance().PlayerDeviceData_.UseID.ToString();
    }

    /// <summary>
    /// Moves the knob to x = 53, shows the on marker and switches the bar to the open sprite;
    /// SetOff mirrors this at x = -53 with the close sprite.
    /// </summary>
    private void SetOn(GameObject button, GameObject onObj, GameObject offObj, UISprite sprite)
    {
        button.transform.localPosition = new Vector3(53f, 0f, 0f);
        onObj.SetActive(true);
        offObj.SetActive(false);
        sprite.spriteName = "texture_setting_open";
    }

    private void SetOff(GameObject button, GameObject onObj, GameObject offObj, UISprite sprite)
    {
        button.transform.localPosition = new Vector3(-53f, 0f, 0f);
        onObj.SetActive(false);
        offObj.SetActive(true);
        sprite.spriteName = "texture_setting_close";
    }
}
