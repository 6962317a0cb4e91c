/*
 * Drives one compact in-battle task row. SetInfo fills the progress text, the countdown and an
 * icon chosen by task type. SetIsCompleteOrFail swaps the background sprite and shows the fail,
 * normal or done flag. SetInfo reads the background sprite name back to decide whether to show the
 * countdown, so the state set by SetIsCompleteOrFail changes what a later SetInfo call displays.
 */
using UnityEngine;
using Calratec;

/// <summary>
/// 迷你任务条目
/// </summary>
public class CSystemMiniTaskItemManager : MonoBehaviour
{
    public UISprite TitleIconSp_;
    public GameObject Tasktype_nature;
    public GameObject Tasktype_notower;
    public UILabel  GoodsNumberLabel_;
    public UILabel TimeLabel_;
    public UISprite Bg_;
    public GameObject WinFlag_;
    public GameObject FailFlag_;
    public GameObject NormalFlag_;

    public GameObject EF_;

    private ETaskType TaskType_;

    /// <summary>
    /// Remaining seconds as passed to SetInfo, kept unclamped; ShowTime reads it.
    /// </summary>
    private float CurTime_;

    private float curnum_;
    private float maxNum;
    private float  systemcurtime;

    /// <summary>
    /// 显示时间
    /// </summary>
    public void ShowTime()
    {
        // The countdown label is only turned on in the last ten seconds, and the "0" format
        // rounds, so 7.6 shows as "8". Above ten, the label's visibility is left as it was.
        if (CurTime_ <= 10)
        {
            TimeLabel_.gameObject.SetActive(true);
            TimeLabel_.text = CurTime_.ToString("0");
        }
        // This is tested after the first check, so at zero or below the label ends up hidden even
        // though the branch above just enabled it.
        if (CurTime_ <= 0)
        {
            TimeLabel_.gameObject.SetActive(false);
           
        }
    }

    public void ShowWinSceneTime()
    {
        GoodsNumberLabel_.text = curnum_+"/"+maxNum;
        
    }

    /// <summary>
    /// 设置迷你条目信息
    /// </summary>
    /// <param name="type">任务类型</param>
    public void SetInfo(ETaskType type,int number,int maxnumber, int maxid,float time)
    {
        systemcurtime = Time.time;
        
        TaskType_ = type;

        Tasktype_nature.SetActive(false);
        Tasktype_notower.SetActive(false);
        //设置数量
      
       maxNum = maxnumber;
        curnum_ = number;
        CurTime_ = time;
        
        GoodsNumberLabel_.text = number +"/"+ maxnumber ;
        // Only the displayed text is clamped to zero. CurTime_ keeps the negative value, which
        // ShowTime then treats as expired.
        if (time < 0)
        {
            time = 0;
        }
        TimeLabel_.text = time.ToString("0");
        //设置icon
        switch (type)
        {
            case ETaskType.EN_ENEMY_NUM://杀死敌人任务
                TitleIconSp_.spriteName = "texture_scenetask_enemy";
                break;
            case ETaskType.EN_HIDDEN_TOWER://收集隐藏塔
                //添加隐藏塔icon
                TitleIconSp_.spriteName = "texture_goods_" + maxid + "_0";
                Tasktype_nature.SetActive(true);
                break;
            case ETaskType.EN_MONEY_NUM://金币任务
                TitleIconSp_.spriteName = "texture_scenetask_getgold";
                break;
            case ETaskType.EN_NATURE_NUM://属性值任务
                //添加属性icon
                CNatureData nature_ = ISingleton<CNatureDataConfig>.Instance().GetNatureByItemID(maxid);
                TitleIconSp_.spriteName = "texture_scenetask_nature";
                Tasktype_nature.SetActive(true);
                break;
            case ETaskType.EN_TOWER_LESS://拥有此类型防御塔数量少于手动放置的防御塔
                //添加属性icon
                TitleIconSp_.spriteName = "texture_goods_" + maxid + "_0";
                Tasktype_notower.SetActive(true);
                break;
            case ETaskType.EN_TOWER_OVER://拥有此类型防御塔数量大于手动放置防御塔的
                //添加属性icon
                TitleIconSp_.spriteName = "texture_goods_" + maxid + "_0";
                 CTowerTemplete tower_ = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(maxid);
                break;
            case ETaskType.EN_WIN_SCENE://在指定时间内通关
                TitleIconSp_.spriteName = "texture_scenetask_time";
                break;
            case ETaskType.EN_HIDDEN_GOODS:
                TitleIconSp_.spriteName = "texture_scenetask_addtime";
                break;
        }
        
     //显示时间
     if (Bg_.spriteName == "texture_uigame_DoneBG")
     {
         // A row already marked done, meaning its background was set by SetIsCompleteOrFail with
         // flag 2, hides its timer and returns early. This also skips the win-scene text below.
         TimeLabel_.gameObject.SetActive(false);
         return;
     }
     else
     {
         // Only these five task types show a countdown; kill, tower-less and tower-over rows never
         // show or hide the label here.
         if (TaskType_ == ETaskType.EN_NATURE_NUM || TaskType_ == ETaskType.EN_MONEY_NUM || TaskType_ ==  ETaskType.EN_HIDDEN_GOODS || TaskType_ == ETaskType.EN_HIDDEN_TOWER || TaskType_ == ETaskType.EN_WIN_SCENE)
         {
             ShowTime();
         }
     }

     if (TaskType_ == ETaskType.EN_WIN_SCENE)
     {
         ShowWinSceneTime();
     }
    }
   
    /// <summary>
    /// 设置任务完成或失败
    /// </summary>
    /// <param name="flag">0为失败，1为进行中，2为完成</param>
    public void SetIsCompleteOrFail(int flag)
    {
        NormalFlag_.SetActive(false);
        WinFlag_.SetActive(false);
        FailFlag_.SetActive(false);

        // All three flags were hidden first, so any value other than 0, 1 or 2 leaves no flag
        // showing and the background unchanged.
        switch (flag)
        {
            case 0:
                Bg_.spriteName = "texture_uigame_FailBG";
                FailFlag_.SetActive(true);
                break;
            case 1:
                Bg_.spriteName = "texture_uigame_default";
                NormalFlag_.SetActive(true);
                break;
            case 2:
                Bg_.spriteName = "texture_uigame_DoneBG";
                WinFlag_.SetActive(true);
                break;
        }
    }
}
