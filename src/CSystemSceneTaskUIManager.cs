/*
 * Shows the task list window: on enable it pauses the game by setting timeScale to 0, fills each
 * CSystemTaskItemManager slot from the task data manager's definitions and progress, and starts
 * the open animation. The close button plays a sound and starts the closing tween, whose end
 * callback closes the window. On disable the game is resumed and the click handler removed.
 */
using UnityEngine;
using System;
using Calratec;

public class CSystemSceneTaskUIManager : CBaseWindow
{
    /**返回按钮 */
    public GameObject CloseButton_;
    /**任务列表 */
    public CSystemTaskItemManager[] TaskList_;
    private int taskLength ;

    private void Awake()
    {
        if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide && !CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(12))
        {
            this.gameObject.layer = LayerMask.NameToLayer("layer_ui");
        }
        else
        {
            this.gameObject.layer = LayerMask.NameToLayer("layer_add_ui");
        }
    }

    private void OnEnable()
    {
        UIEventListener.Get(CloseButton_).onClick += OnButtonClickHandleEvent;
        Time.timeScale = 0.0f;
        // Before the game has started, the scene start time is set to now, so the remaining time
        // shown equals each task's full limit.
        if(!CGlobleConfig.isStartGame_)
        {
            ISingleton<CGameSceneControl>.Instance().fStartTime_ = Time.time;
        }
        taskLength = TaskList_.Length;
        ShowTask();

        AnimationStart(false);
    }

    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        ISingleton<CUIWindowManager>.Instance().CloseWindow(windowID_,true);
    }
    

    private void OnButtonClickHandleEvent(GameObject Obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio(@"button");
        if (Obj == CloseButton_)
        {
            TweenEnd();
        }
    }

    private void ShowTask()
    {
        // Slots are filled by index, so the data manager's task and progress lists need at least
        // as many entries as there are slots.
        for (int i = 0; i < taskLength; i++)
        {
            CSystemTaskItemManager item = TaskList_[i];
            CTaskData taskdata = ISingleton<CSystemSceneTaskDataManager>.Instance().TaskList_[i];
            CTaskProgress progress=ISingleton<CSystemSceneTaskDataManager>.Instance().progressList_[i];
            // Remaining time is the limit minus elapsed time, e.g. a limit of 120 with 45 seconds
            // elapsed gives 75; the result is also stored back into the shared progress entry.
            progress.CurTime = taskdata.CompleteTime_ - (Time.time - ISingleton<CGameSceneControl>.Instance().fStartTime_);
            item.SetInfo((i+1), taskdata.Type, taskdata.Desc, taskdata.GetDiamond_,progress.CurNum_, taskdata.TaskData2_, taskdata.TaskData1_,progress.CurTime);
            item.SetIsCompleteOrFail(progress.isComplete_);
        }
    }

    private void OnDisable()
    {
        ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
        UIEventListener.Get(CloseButton_).onClick -= OnButtonClickHandleEvent;
    }
}
