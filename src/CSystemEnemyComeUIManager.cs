/*
 * Window shown when an enemy arrives. Opening freezes time, reads the stored enemy template and
 * plays the open animation, whose callback shows the boss root for IDs of 300 and up. A click or
 * the boss tween's finish runs the close tween, whose end closes the window. Disabling resumes the
 * battle.
 */
using UnityEngine;
using Calratec;

public class CSystemEnemyComeUIManager : CBaseWindow {
    public GameObject BossRoot_;

    private CEnemyTemplete Enemy_;

    public CSystemEnemyComeUIManager() {
    }

    private void OnEnable() {
        Time.timeScale = 0.0f;
        this.Enemy_ = ISingleton<CSystemEnemyComeDataManager>.Instance().GetEnemyID();

        UIEventListener.Get(this.gameObject).onClick += OnButtonCallBack;
        AnimationStart(false);
    }

    public override void OnAnimationStartCallBack() {
        base.OnAnimationStartCallBack();
        SetInfo();
    }

    private void OnDisable() {
        ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();

        UIEventListener.Get(this.gameObject).onClick -= OnButtonCallBack;
    }

    public override void OnTweenEndCallBack() {
        base.OnTweenEndCallBack();
        
        ISingleton<CUIWindowManager>.Instance().CloseWindow(this.windowID_, true);
    }

    private void OnButtonCallBack(GameObject Obj) {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        if (Obj == this.gameObject) {
            TweenEnd();
        }
    }

    private void SetInfo() {
        // A null template or an ID below 300 shows nothing extra, and the window then closes only
        // on a click.
        if (Enemy_ != null && Enemy_.ID_ >= 300) {
            BossRoot_.SetActive(true);
            // Alpha goes from 1 to 1 over 2 seconds, so the tween changes nothing visible and only
            // serves to call ClosePanel when it finishes.
            TweenAlpha tweenA = TweenAlpha.Begin(gameObject, 2, 1);
            tweenA.from = 1;
            tweenA.to = 1;
            tweenA.eventReceiver = gameObject;
            tweenA.callWhenFinished = "ClosePanel";
            tweenA.PlayForward();
        }
    }

    private void ClosePanel() {
        this.TweenEnd();

		CGlobleConfig.LookCamera.depth = 2;
    }
}
