/*
 * Runs a unit's animation state machine. Each On* call sets CurStatusType_ and starts the matching
 * clip on the Animation found under the "Model" child. Update then polls the current state every
 * frame, and once a clip has stopped it fires the matching no-argument callback and usually drops
 * the unit back to idle. Callers register the delegate fields to learn when an attack, skill or
 * death has finished. With no Animation at all, most On* calls fire their callback at once and end
 * in Idle within the same call. Idle, Run, Win and Vertigo have no per-frame work and last until
 * another On* call replaces them.
 */
using UnityEngine;
//////动作基类
public class CAction : MonoBehaviour
{
    /// <summary>
    /// Set in Awake from the "Model" child when one exists. That overwrites any inspector value,
    /// and leaves null if the child has no Animation component.
    /// </summary>
    public Animation Animation_;     //动画集
    /// <summary>
    /// Each callback takes no arguments and is skipped when null. The Update methods call it once
    /// its clip has stopped, and the On* methods call it directly when there is no Animation.
    /// </summary>
    public OnCompleteStatusHandleEvent /// 攻击的回调
        OnAttackDelegete_, OnAttackStrikeDelegete_,
        OnDeadDelegete_, /// 死亡的回调
    /// 技能使用的回调
    OnSkill1Delegete_, OnSkill2Delegete_, OnSkill3Delegete_, OnSkill4Delegete_, OnSKillXuLiDelegete_;

    /// <summary>
    /// Selects which Update method runs each frame; every On* method sets it before starting any
    /// clip.
    /// </summary>
    public EStatusType CurStatusType_;        //当前状态
    /// <summary>
    /// Read by the Update methods after a clip ends: Run leads to OnMove and any other value to
    /// OnIdle. Every assignment in this class stores Idle.
    /// </summary>
    private EStatusType NextStatusType_;      //下一个即将执行的状态
    /// <summary>
    /// Caches the Animation, puts every known clip on layer 1, stops whatever is playing and enters
    /// idle. OnIdle does nothing if CurStatusType_ already holds Idle, so the idle clip starts here
    /// only when the initial status is another value.
    /// </summary>
    public void Awake()
    {
        if (transform.FindChild("Model") != null)
        {
            Animation_ = transform.FindChild("Model").GetComponent<Animation>();
        }
        // Every clip lookup is null-checked so models missing some clips still load; missing clips
        // are handled later by the per-state fallbacks.
        if (Animation_ != null)
        {
            if (Animation_["idle"] != null)
            {
                // With all clips on one layer, Play and CrossFade replace whichever clip is
                // running, since by default they stop clips on their own layer.
                Animation_["idle"].layer = 1;

            }
            if (Animation_["run"] != null)
            {
                Animation_["run"].layer = 1;
            }
            if (Animation_["hurt"] != null)
            {
                Animation_["hurt"].layer = 1;
            }
            if (Animation_["dead"] != null)
            {
                Animation_["dead"].layer = 1;
            }
            if (Animation_["vertigo"] != null)
            {
                Animation_["vertigo"].layer = 1;
            }
            if (Animation_["attack"] != null)
            {
                Animation_["attack"].layer = 1;
            } if (Animation_["attack2"] != null)
            {
                Animation_["attack2"].layer = 1;
            }
            if (Animation_["win"] != null)
            {
                Animation_["win"].layer = 1;
            }
            if (Animation_["skill1"] != null)
            {
                Animation_["skill1"].layer = 1;
            }
            if (Animation_["skill2"] != null)
            {
                Animation_["skill2"].layer = 1;
            }
            if (Animation_["skill3"] != null)
            {
                Animation_["skill3"].layer = 1;
            }
            if (Animation_["skill4"] != null)
            {
                Animation_["skill4"].layer = 1;
            }
            if (Animation_["xuli"] != null)
            {
                Animation_["xuli"].layer = 1;
            }
            // Stops any clip that was already running so the first state starts from a blank
            // animation.
            Animation_.Stop();
        }
        OnIdle();
    }
    /// <summary>
    /// Virtual for subclasses; an override that skips the base call leaves every action unfinished,
    /// because completion is detected only in UpdateStatus.
    /// </summary>
    public virtual void Update()
    {
        UpdateStatus();
    }
    /// <summary>
    /// 更新动作
    /// </summary>
    void UpdateStatus()
    {
        // Idle, Run and Win need no polling, and Vertigo has no case at all, so those states
        // persist until an On* call changes them.
        switch (CurStatusType_)
        {
            case EStatusType.Idle:
                break;
            case EStatusType.Run:
                break;
            case EStatusType.Win:
                break;
            case EStatusType.Hurt:
                UpdateHurt();
                break;
            case EStatusType.Attack:
                UpdateAttack();
                break;
            case EStatusType.Skill1:
                UpdateSkill1();
                break;
            case EStatusType.Skill2:
                UpdateSkill2();
                break;
            case EStatusType.Skill3:
                UpdateSkill3();
                break;
            case EStatusType.Skill4:
                UpdateSkill4();
                break;
            case EStatusType.SkillXuLi:
                UpdateSkillXuLi();
                break;
            case EStatusType.Dead:
                UpdateDead();
                break;
            case EStatusType.Attack_strike:
                UpdateAttackStrike();
                break;
        }
    }
    /// <summary>
    /// 执行攻击动作
    /// </summary>
    public virtual void OnAttack(float speed = 1)
    {
        // The status before the attack decides where a model without Animation returns to: Run
        // leads back to OnMove, anything else to OnIdle.
        EStatusType prevStatus = CurStatusType_;
        CurStatusType_ = EStatusType.Attack;
        if (Animation_ != null)
        {
            // If the Animation lacks an "attack" clip nothing plays here; on the next frame
            // UpdateAttack finds no clip and fires the callback then.
            if (Animation_["attack"] != null)
            {
                // Rewinding to 0 restarts the clip even if an attack is already playing. The speed
                // multiplier scales playback, so 2 ends the clip, and brings the callback, in half
                // its length.
                Animation_["attack"].time = 0;
                Animation_.Play("attack");
                Animation_["attack"].speed = speed;
            }
        }
        else
        {
            // Without an Animation there is no clip to wait for, so the callback fires immediately
            // and the status leaves Attack before UpdateAttack can see it.
            if (OnAttackDelegete_ != null)
            {
                OnAttackDelegete_();
            }
            if (prevStatus == EStatusType.Run)
            {
                OnMove();
            }
            else
            {
                OnIdle();
            }
        }
    }

    /// <summary>
    /// Same pattern as OnAttack, using the "attack2" clip, the Attack_strike status and
    /// OnAttackStrikeDelegete_.
    /// </summary>
    public virtual void OnAttackStrike(float speed = 1)
    {
        CurStatusType_ = EStatusType.Attack_strike;
        if (Animation_ != null)
        {
            if (Animation_["attack2"] != null)
            {
                Animation_["attack2"].time = 0;
                Animation_.Play("attack2");
                Animation_["attack2"].speed = speed;
            }
        }
        else
        {
            if (OnAttackStrikeDelegete_ != null)
            {
                OnAttackStrikeDelegete_();
            }
            if (CurStatusType_ == EStatusType.Run)
            {
                OnMove();
            }
            else
            {
                OnIdle();
            }
        }
    }
    /// <summary>
    /// Starts "skill1" from its beginning; UpdateSkill1 fires OnSkill1Delegete_ and returns to idle
    /// once the clip stops.
    /// </summary>
    public virtual void OnSkill1(float speed = 1)
    {
        CurStatusType_ = EStatusType.Skill1;
        if (Animation_ != null)
        {
            if (Animation_["skill1"] != null)
            {
                Animation_["skill1"].time = 0;
                Animation_.Play("skill1");
                Animation_["skill1"].speed = speed;
            }
        }
        else
        {
            if (OnSkill1Delegete_ != null)
            {
                OnSkill1Delegete_();
            }
            if (CurStatusType_ == EStatusType.Run)
            {
                OnMove();
            }
            else
            {
                OnIdle();
            }
        }
    }
    /// <summary>
    /// Starts the "xuli" clip. UpdateSkillXuLi never changes the status, so after the clip stops it
    /// fires OnSKillXuLiDelegete_ on every frame, and leaving SkillXuLi is left to the callback or
    /// another On* call.
    /// </summary>
    public virtual void OnSkillXuLi(float speed = 1)
    {
        CurStatusType_ = EStatusType.SkillXuLi;
        if (Animation_ != null)
        {
            if (Animation_["xuli"] != null)
            {
                Animation_["xuli"].time = 0;
                Animation_.Play("xuli");
                Animation_["xuli"].speed = speed;
            }
        }
        else
        {
            if (OnSKillXuLiDelegete_ != null)
            {
                OnSKillXuLiDelegete_();
            }
            if (CurStatusType_ == EStatusType.Run)
            {
                OnMove();
            }
            else
            {
                OnIdle();
            }
        }
    }
    /// <summary>
    /// Same flow as OnSkill1 for "skill2"; UpdateSkill2 returns the unit to idle after firing
    /// OnSkill2Delegete_.
    /// </summary>
    public virtual void OnSkill2(float speed = 1)
    {
        CurStatusType_ = EStatusType.Skill2;
        if (Animation_ != null)
        {
            if (Animation_["skill2"] != null)
            {
                Animation_["skill2"].time = 0;
                Animation_.Play("skill2");
                Animation_["skill2"].speed = speed;
            }
        }
        else
        {
            if (OnSkill2Delegete_ != null)
            {
                OnSkill2Delegete_();
            }
            if (CurStatusType_ == EStatusType.Run)
            {
                OnMove();
            }
            else
            {
                OnIdle();
            }
        }
    }
    /// <summary>
    /// Starts "skill3". Unlike skills 1 and 2, UpdateSkill3 keeps the status, so OnSkill3Delegete_
    /// repeats each frame after the clip ends until another On* call replaces Skill3.
    /// </summary>
    public virtual void OnSkill3(float speed = 1)
    {
        CurStatusType_ = EStatusType.Skill3;
        if (Animation_ != null)
        {
            if (Animation_["skill3"] != null)
            {
                Animation_["skill3"].time = 0;
                Animation_.Play("skill3");
                Animation_["skill3"].speed = speed;
            }
        }
        else
        {
            if (OnSkill3Delegete_ != null)
            {
                OnSkill3Delegete_();
            }
            if (CurStatusType_ == EStatusType.Run)
            {
                OnMove();
            }
            else
            {
                OnIdle();
            }
        }
    }
    /// <summary>
    /// Same as OnSkill3 for "skill4" and OnSkill4Delegete_, including the callback that repeats
    /// every frame.
    /// </summary>
    public virtual void OnSkill4(float speed = 1)
    {
        CurStatusType_ = EStatusType.Skill4;
        if (Animation_ != null)
        {
            if (Animation_["skill4"] != null)
            {
                Animation_["skill4"].time = 0;
                Animation_.Play("skill4");
                Animation_["skill4"].speed = speed;
            }
        }
        else
        {
            if (OnSkill4Delegete_ != null)
            {
                OnSkill4Delegete_();
            }
            if (CurStatusType_ == EStatusType.Run)
            {
                OnMove();
            }
            else
            {
                OnIdle();
            }
        }
    }
    /// <summary>
    /// 执行受伤动作
    /// </summary>
    public virtual void OnHurt()
    {
        // A second hit while already hurt does not restart the clip or reset the return state.
        if (CurStatusType_ == EStatusType.Hurt) return;
        CurStatusType_ = EStatusType.Hurt;
        NextStatusType_ = EStatusType.Idle;
        if (Animation_ != null)
        {
            if (Animation_["hurt"] != null)
            {
                // CrossFade blends from the current clip. When "hurt" is absent the status is
                // still Hurt, and UpdateHurt returns to idle on the next frame.
                Animation_.CrossFade("hurt");
            }
        }
    }
    /// <summary>
    /// 执行移动动作
    /// </summary>
    public virtual void OnMove()
    {
        // Keeps repeated calls, such as one per frame while moving, from restarting the run
        // cross-fade.
        if (CurStatusType_ == EStatusType.Run) return;
        CurStatusType_ = EStatusType.Run;
        NextStatusType_ = EStatusType.Idle;
        if (Animation_ != null)
        {
            if (Animation_["run"] != null)
            {
                // Run has no Update step, so the unit stays in Run until another On* call.
                Animation_.CrossFade("run");
            }
        }
    }
    /// <summary>
    /// 执行胜利动作
    /// </summary>
    public virtual void OnWin()
    {
        if (CurStatusType_ == EStatusType.Win) return;
       // The skill1 and attack callbacks fire once before the switch to Win, so their listeners
       // also run on victory.
       if(OnSkill1Delegete_!=null)
        {
            OnSkill1Delegete_();
        }
       if (OnAttackDelegete_ != null)
       {
           OnAttackDelegete_();
       }
        CurStatusType_ = EStatusType.Win;
        NextStatusType_ = EStatusType.Idle;
        if (Animation_ != null)
        {
            if (Animation_["win"] != null)
            {
                Animation_.CrossFade("win");
                // Looping keeps the pose going, since no Update step would ever end Win.
                Animation_["win"].wrapMode = WrapMode.Loop;
            }
        }
    }

    private void CompleteAction()
    {
        switch (CurStatusType_)
        {
            case EStatusType.Attack:
                if (OnAttackDelegete_ != null)
                    OnAttackDelegete_();
                break;
            case EStatusType.Attack_strike:
                if (OnAttackStrikeDelegete_ != null)
                    OnAttackStrikeDelegete_();
                break;
            case EStatusType.Skill1:
                if (OnSkill1Delegete_ != null)
                    OnSkill1Delegete_();
                break;
            case EStatusType.Skill2:
                if (OnSkill2Delegete_ != null)
                    OnSkill2Delegete_();
                break;
            case EStatusType.Skill3:
                if (OnSkill3Delegete_ != null)
                    OnSkill3Delegete_();
                break;
            case EStatusType.Skill4:
                if (OnSkill4Delegete_ != null)
                    OnSkill4Delegete_();
                break;
        }
    }
    /// <summary>
    /// 关闭攻击
    /// </summary>
    public void StopAttack()
    {
        // Stops every clip but leaves CurStatusType_ unchanged. In Attack, for example,
        // UpdateAttack sees the clip no longer playing on the next frame, fires OnAttackDelegete_
        // and returns to idle.
        if (Animation_ != null)
            Animation_.Stop();
    }

    /// <summary>
    /// 执行死亡动作
    /// </summary>
    public virtual void OnDead(float speed = 1)
    {
        // A unit already Dead ignores the call, so the clip is not replayed and the fallback below
        // does not run again.
        if (CurStatusType_ == EStatusType.Dead) return;
        NextStatusType_ = EStatusType.Idle;
        CurStatusType_ = EStatusType.Dead;
        // Without a "dead" clip the unit goes to idle and the callback fires once here. Because
        // the status ends as Idle, a later OnDead call runs this path again.
        if (Animation_ == null || Animation_["dead"] == null)
        {
            OnIdle();
            if (OnDeadDelegete_ != null)
            {
                OnDeadDelegete_();
            }

        }
        else
        {
            // Once this clip stops, UpdateDead fires OnDeadDelegete_ on every frame for as long as
            // the status stays Dead.
            Animation_.Play("dead");
            Animation_["dead"].speed = speed;
        }
    }

    /// <summary>
    /// 执行待命动作
    /// </summary>
    public virtual void OnIdle(float speed = 1)
    {
        // Calling OnIdle while already idle neither restarts the idle clip nor applies a new
        // speed.
        if (CurStatusType_ == EStatusType.Idle) return;
        CurStatusType_ = EStatusType.Idle;
        NextStatusType_ = EStatusType.Idle;
        if (Animation_ != null)
        {
            if (Animation_["idle"] != null)
            {
                // Rewinding before the cross-fade starts the idle cycle from its first frame each
                // time the unit becomes idle.
                Animation_["idle"].time = 0;
                Animation_.CrossFade("idle");              
                Animation_["idle"].speed = speed;
            }
        }
    }

    /// <summary>
    /// 执行眩晕动作
    /// </summary>
    public virtual void OnVertigo(float speed = 1)
    {
        // A repeated stun does not restart the clip.
        if (CurStatusType_ == EStatusType.Vertigo) return;
        CurStatusType_ = EStatusType.Vertigo;
        NextStatusType_ = EStatusType.Idle;
        // Without a "vertigo" clip the unit falls straight to idle. With one, the status stays
        // Vertigo after the clip ends, because UpdateStatus has no Vertigo case.
        if (Animation_ == null || Animation_["vertigo"] == null)
        {
            OnIdle();
        }
        else
        {
            Animation_.Play("vertigo");
            Animation_["vertigo"].speed = speed;
        }
    }

    /// <summary>
    /// 更新受伤
    /// </summary>
    void UpdateHurt()
    {
        // All three branches make the same transition; only when a "hurt" clip exists does it wait
        // for that clip to stop first.
        if (Animation_ != null)
        {
            if (Animation_["hurt"] != null)
            {
                if (!Animation_.IsPlaying("hurt"))
                {
                    if (NextStatusType_ == EStatusType.Run)
                    {
                        OnMove();
                    }
                    else
                    {
                        OnIdle();
                    }

                }
            }
            else
            {
                if (NextStatusType_ == EStatusType.Run)
                {
                    OnMove();
                }
                else
                {
                    OnIdle();
                }
            }
        }
        else
        {
            if (NextStatusType_ == EStatusType.Run)
            {
                OnMove();
            }
            else
            {
                OnIdle();
            }
        }
    }
    void UpdateAttack()
    {
        // Each branch calls the attack callback and then leaves Attack through OnMove or OnIdle,
        // so the callback runs once per attack. A missing clip or Animation completes the attack
        // on the first polled frame.
        if (Animation_ != null)
        {
            if (Animation_["attack"] != null)
            {
                if (!Animation_.IsPlaying("attack"))
                {
                    if (OnAttackDelegete_ != null)
                        OnAttackDelegete_();
                    if (NextStatusType_ == EStatusType.Run)
                    {
                        OnMove();
                    }
                    else
                    {
                        OnIdle();
                    }
                }
            }
            else
            {
                if (OnAttackDelegete_ != null)
                    OnAttackDelegete_();
                if (NextStatusType_ == EStatusType.Run)
                {
                    OnMove();
                }
                else
                {
                    OnIdle();
                }
            }

        }
        else
        {
            if (OnAttackDelegete_ != null)
                OnAttackDelegete_();
            if (NextStatusType_ == EStatusType.Run)
            {
                OnMove();
            }
            else
            {
                OnIdle();
            }
        }
    }
    void UpdateAttackStrike()
    {
        // Mirrors UpdateAttack for "attack2" and OnAttackStrikeDelegete_.
        if (Animation_ != null)
        {
            if (Animation_["attack2"] != null)
            {
                if (!Animation_.IsPlaying("attack2"))
                {
                    if (OnAttackStrikeDelegete_ != null)
                        OnAttackStrikeDelegete_();
                    if (NextStatusType_ == EStatusType.Run)
                    {
                        OnMove();
                    }
                    else
                    {
                        OnIdle();
                    }
                }
            }
            else
            {
                if (OnAttackStrikeDelegete_ != null)
                    OnAttackStrikeDelegete_();
                if (NextStatusType_ == EStatusType.Run)
                {
                    OnMove();
                }
                else
                {
                    OnIdle();
                }
            }

        }
        else
        {
            if (OnAttackStrikeDelegete_ != null)
                OnAttackStrikeDelegete_();
            if (NextStatusType_ == EStatusType.Run)
            {
                OnMove();
            }
            else
            {
                OnIdle();
            }
        }
    }
    void UpdateSkill1()
    {
        // Like UpdateAttack: fires OnSkill1Delegete_ once, then leaves Skill1 through OnMove or
        // OnIdle.
        if (Animation_ != null)
        {
            if (Animation_["skill1"] != null)
            {
                if (!Animation_.IsPlaying("skill1"))
                {
                    if (OnSkill1Delegete_ != null)
                        OnSkill1Delegete_();
                    if (NextStatusType_ == EStatusType.Run)
                    {
                        OnMove();
                    }
                    else
                    {
                        OnIdle();
                    }
                }
            }
            else
            {
                if (OnSkill1Delegete_ != null)
                    OnSkill1Delegete_();
                if (NextStatusType_ == EStatusType.Run)
                {
                    OnMove();
                }
                else
                {
                    OnIdle();
                }
            }
        }
        else
        {
            if (OnSkill1Delegete_ != null)
                OnSkill1Delegete_();
            if (NextStatusType_ == EStatusType.Run)
            {
                OnMove();
            }
            else
            {
                OnIdle();
            }
        }
    }
    void UpdateSkillXuLi()
    {
        // Only fires the callback and keeps the status, so every frame after the clip stops
        // repeats it; with a missing clip or Animation the repeats start at once.
        if (Animation_ != null)
        {
            if (Animation_["xuli"] != null)
            {
                if (!Animation_.IsPlaying("xuli"))
                {
                    if (OnSKillXuLiDelegete_ != null)
                        OnSKillXuLiDelegete_();
                }
            }
            else
            {
                if (OnSKillXuLiDelegete_ != null)
                    OnSKillXuLiDelegete_();
            }
        }
        else
        {
            if (OnSKillXuLiDelegete_ != null)
                OnSKillXuLiDelegete_();
        }
    }
    void UpdateSkill2()
    {
        // Same completion flow as UpdateSkill1 for "skill2" and OnSkill2Delegete_.
        if (Animation_ != null)
        {
            if (Animation_["skill2"] != null)
            {
                if (!Animation_.IsPlaying("skill2"))
                {
                    if (OnSkill2Delegete_ != null)
                        OnSkill2Delegete_();
                    if (NextStatusType_ == EStatusType.Run)
                    {
                        OnMove();
                    }
                    else
                    {
                        OnIdle();
                    }
                }
            }
            else
            {
                if (OnSkill2Delegete_ != null)
                    OnSkill2Delegete_();
                if (NextStatusType_ == EStatusType.Run)
                {
                    OnMove();
                }
                else
                {
                    OnIdle();
                }
            }
        }
        else
        {
            if (OnSkill2Delegete_ != null)
                OnSkill2Delegete_();
            if (NextStatusType_ == EStatusType.Run)
            {
                OnMove();
            }
            else
            {
                OnIdle();
            }
        }
    }
    void UpdateSkill3()
    {
        // Fires OnSkill3Delegete_ without leaving Skill3, the same as UpdateSkillXuLi.
        if (Animation_ != null)
        {
            if (Animation_["skill3"] != null)
            {
                if (!Animation_.IsPlaying("skill3"))
                {
                    if (OnSkill3Delegete_ != null)
                        OnSkill3Delegete_();
                }
            }
            else
            {
                if (OnSkill3Delegete_ != null)
                    OnSkill3Delegete_();
            }
        }
        else
        {
            if (OnSkill3Delegete_ != null)
                OnSkill3Delegete_();
        }
    }
    void UpdateSkill4()
    {
        // Fires OnSkill4Delegete_ without leaving Skill4, so the callback repeats each frame once
        // the clip is done.
        if (Animation_ != null)
        {
            if (Animation_["skill4"] != null)
            {
                if (!Animation_.IsPlaying("skill4"))
                {
                    if (OnSkill4Delegete_ != null)
                        OnSkill4Delegete_();
                }
            }
            else
            {
                if (OnSkill4Delegete_ != null)
                    OnSkill4Delegete_();
            }
        }
        else
        {
            if (OnSkill4Delegete_ != null)
                OnSkill4Delegete_();
        }
    }

    void UpdateDead()
    {
        // Death never moves to another status here, so OnDeadDelegete_ runs on each frame once the
        // clip has stopped, or on every frame from the first if there is no clip.
        if (Animation_ != null)
        {
            if (Animation_["dead"] != null)
            {
                if (!Animation_.IsPlaying("dead"))
                {
                    if (OnDeadDelegete_ != null)
                        OnDeadDelegete_();
                }
            }
            else
            {
                if (OnDeadDelegete_ != null)
                    OnDeadDelegete_();
            }
        }
        else
        {
            if (OnDeadDelegete_ != null)
                OnDeadDelegete_();
        }
    }
}
