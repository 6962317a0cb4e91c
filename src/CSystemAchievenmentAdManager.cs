/*
 * Plays a slide-in banner for an achievement: it moves from x -1200 to the centre in 0.6s, and
 * when that tween finishes, PlayAnimationComplete moves it out to x 1200 after a 1s delay.
 */
using UnityEngine;

public class CSystemAchievenmentAdManager : MonoBehaviour
{
    public UISprite Icon_;
    public UILabel AchieveName;
    public UILabel AchieveDesc;
    TweenPosition Tween1;//第一段动画
    TweenPosition Tween2;//第二段动画
  
    public void InitData(int level, string name, string desc)
    {
        gameObject.transform.localPosition = new Vector3(-1200, 102, 0);//设置一下初始位置

        Tween1 = TweenPosition.Begin(gameObject, 0.6f, new Vector3(0, 102, 0));
        Tween1.delay = 0;
        Tween1.eventReceiver = gameObject;
        // The finish callback is looked up by this method name on this object, so renaming
        // PlayAnimationComplete stops the exit slide.
        Tween1.callWhenFinished = "PlayAnimationComplete";
        Tween1.PlayForward();

        AchieveName.text = name;
        AchieveDesc.text = desc;
        
    }

    void PlayAnimationComplete()
    {
        Tween2 = TweenPosition.Begin(gameObject, 0.6f, new Vector3(1200, 102, 0));
        Tween2.delay = 1.0f;
        Tween2.PlayForward();
    }
}
