/*
 * Base MonoBehaviour for UI windows: it places a window by local z and NGUI panel depth, switches
 * it on or off, and plays open and close effects. TweenStart and TweenEnd reuse one TweenScale on
 * the window, or add it on first use, and scale from 0 to 1 or from 1 to 0 over 0.3 s. The
 * BeiYing_ backdrop stays hidden while the scale runs, and an overridable callback takes over when
 * the tween ends. AnimationStart plays the UI_Open clip through the Play coroutine, which can step
 * the clip on real time so it still moves when the game's time scale is zero.
 */
using UnityEngine;
using System.Collections;
using Calratec;

public class CBaseWindow : MonoBehaviour
{
    //编辑器提供import手动填
    /// <summary>
    /// 窗口类型
    /// </summary>
    public EUIWindowType windowType_;
    /// <summary>
    /// 窗口ID
    /// </summary>
    public EUIWindowID windowID_;
    /// <summary>
    /// 窗口背景透明物
    /// </summary>
    public GameObject BeiYing_;
    /// <summary>
    /// 打开UI的动画
    /// </summary>
    public Animation UIOpenAnimation_;

    /// <summary>
    /// 设置窗口Z轴层次
    /// </summary>
    /// <param name="zLayer"></param>
    public void SetZlayer(int zLayer)
    {
        // x and y are set back to 0 as well, so this call also recentres the window on its parent.
        this.gameObject.transform.localPosition = new Vector3(0f, 0f, zLayer);
    }
    /// <summary>
    /// 设置窗口深度
    /// </summary>
    /// <param name="dep"></param>
    public void SetDepth(int dep)
    {
        // The GameObject must have a UIPanel; if it has none, GetComponent returns null and this
        // assignment throws.
        gameObject.GetComponent<UIPanel>().depth = dep;
    }
    /// <summary>
    /// 设置窗口显示状态
    /// </summary>
    /// <param name="bShow"></param>
    public void ShowWindow(bool bShow)
    {
        if (bShow)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 退出窗口时调用
    /// </summary>
    public void WhenComeOut()
    {
        
    }

    public void TweenStart()
    {
        // The backdrop stays hidden while the window scales up and is switched on again only in
        // OnTweenStartCallBack.
        if(this.BeiYing_!=null)
            BeiYing_.SetActive(false);

        // TweenStart and TweenEnd share this one TweenScale, and each call reconfigures it.
        TweenScale ts = gameObject.GetComponent<TweenScale>();
        if (ts == null)
            ts = gameObject.AddComponent<TweenScale>();
        ts.from = new Vector3(0f, 0f, 0f);
        ts.to = new Vector3(1f, 1f, 1f);
        ts.duration = 0.3f;
        // Resetting before enabling makes the tween start again from 'from', even if an earlier
        // tween stopped part-way.
        ts.ResetToBeginning();
        ts.enabled = true;

        // Set replaces the whole onFinished list, so a close callback left there by TweenEnd is
        // dropped and only OnTweenStartCallBack runs.
        EventDelegate.Set(ts.onFinished, OnTweenStartCallBack);
    }

    /// <summary>
    /// An override must switch the backdrop on itself, or the window stays without it after
    /// opening.
    /// </summary>
    public virtual void OnTweenStartCallBack()
    {
        if (BeiYing_ != null)
            BeiYing_.SetActive(true);
    }

    public void TweenEnd()
    {
        if (BeiYing_ != null)
            BeiYing_.SetActive(false);

        TweenScale ts = gameObject.GetComponent<TweenScale>();
        if (ts == null)
            ts = gameObject.AddComponent<TweenScale>();
        // This is the same shared tween run the other way, from full size down to zero over 0.3 s.
        ts.from = new Vector3(1f, 1f, 1f);
        ts.to = new Vector3(0f, 0f, 0f);
        ts.duration = 0.3f;
        ts.eventReceiver = this.gameObject;
        ts.ResetToBeginning();
        ts.enabled = true;

        EventDelegate.Set(ts.onFinished, OnTweenEndCallBack);
    }

    /// <summary>
    /// When the close tween ends this clears the child-panel flag on the main-scene data singleton;
    /// it does not deactivate or destroy the window.
    /// </summary>
    public virtual void OnTweenEndCallBack()
    {
        ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = false;
    }

    /// <summary>
    /// 开始UI自带的动画播放
    /// </summary>
    /// <param name="useTimeScale"></param>
    public void AnimationStart(bool useTimeScale)
    {
        // Without an Animation this does nothing, and the Animation must hold a clip named
        // UI_Open.
        if (UIOpenAnimation_ != null)
        {
            StartCoroutine(Play(UIOpenAnimation_, "UI_Open", useTimeScale, OnAnimationStartCallBack));
        }
    }

    IEnumerator Play(Animation animation, string clipName, bool useTimeScale, System.Action onComplete)
    {
        // In the unscaled branch the clip is driven by hand from Time.realtimeSinceStartup, so it
        // keeps moving even when Time.timeScale is 0.
        if (useTimeScale == false)
        {
            AnimationState _currState = animation[clipName];
            bool isPlaying = true;
            float _progressTime = 0F;
            float _timeAtLastFrame = 0F;
            float _timeAtCurrentFrame = 0F;
            float deltaTime = 0F;
            animation.Play(clipName);
            _timeAtLastFrame = Time.realtimeSinceStartup;
            while (isPlaying)
            {
                _timeAtCurrentFrame = Time.realtimeSinceStartup;
                deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
                _timeAtLastFrame = _timeAtCurrentFrame;

                _progressTime += deltaTime;
                // Setting normalizedTime and then calling Sample shows the clip at an exact point;
                // a 0.5 s clip after 0.2 s of progress is sampled at 0.4.
                _currState.normalizedTime = _progressTime / _currState.length;
                animation.Sample();
                // A clip that does not loop stops after the frame whose progress reaches its
                // length; a looping clip restarts at 0, this coroutine never ends, and onComplete
                // is never called.
                if (_progressTime >= _currState.length)
                {
                    if (_currState.wrapMode != WrapMode.Loop)
                    {
                        isPlaying = false;
                    }
                    else
                    {
                        _progressTime = 0.0F;
                    }
                }
                yield return new WaitForEndOfFrame();
            }
            yield return null;
            if (onComplete != null)
            {
                onComplete();
            }
        }
        else
        {
            // WaitForSeconds counts scaled time, so the callback fires after the clip length at
            // the current time scale, and never while the time scale is 0.
            animation.Play(clipName);
            yield return new WaitForSeconds(animation[clipName].length);
            if (onComplete != null)
            {
                onComplete();
            }
        }
    }

    /// <summary>
    /// This is an empty hook for subclasses, called once the open clip has finished.
    /// </summary>
    public virtual void OnAnimationStartCallBack()
    { }
}
