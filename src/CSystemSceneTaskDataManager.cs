/*
 * Tracks the per-level task objectives during a battle. InitData loads the chosen level's saved
 * completion flags and the scene's task definitions and builds one CTaskProgress per saved flag.
 * AnalysisTask is then called repeatedly to re-evaluate each open task, store its count and state,
 * and broadcast changes through Messenger. States are 0 failed, 1 undecided and 2 complete, as the
 * Analysis helpers return them. InitData only appends to progressList_, so Clear is what empties
 * it between levels.
 */
using System.Collections.Generic;
using System;
using Calratec;

/**任务数据系统 */
public class CSystemSceneTaskDataManager : ISingleton<CSystemSceneTaskDataManager>
{
    /**任务列表 */
    public List<CTaskData> TaskList_;
    /**完成 */
    public CLevelProcess LevelProcess_;
    /**任务数量 */
    private int Taskcount;
    /**任务进度 */
    public List<CTaskProgress> progressList_ = new List<CTaskProgress>();
    /**初始化任务数据系统 */
	public void InitData()
    {
        int _sceneId = CGameData.Instance().GetChoseSceneId();
        int _levelId=CGameData.Instance().GetChoseLevelId();
        LevelProcess_ = CGameData.Instance().GetSceneProgress().GetLevelProgress(_sceneId, _levelId);
        TaskList_ = ISingleton<CGameSceneControl>.Instance().SceneData_.TaskList_;
        Taskcount = TaskList_.Count;
        // One progress entry per saved flag, kept in step with TaskList_ by index; unfinished
        // entries read TaskList_[i] and AnalysisTask reads progressList_ up to Taskcount, so both
        // counts need to agree.
        for (int i =0; i < LevelProcess_.Task.Length;i++ )
        {
            CTaskProgress pr = new CTaskProgress();
            if (LevelProcess_.Task[i])
            {
                //已完成
                pr.isComplete_ = 2;
                pr.CurNum_ = 0;
                pr.CurTime = 0;
            }
            else
            {
                //未完成
                pr.isComplete_ = 1;
                pr.CurNum_ = 0;
                pr.CurTime = TaskList_[i].CompleteTime_;
            }
            // Entries are appended, so Clear has to run before InitData for a new level or the
            // previous level's entries stay at the front and are the ones read by index.
            progressList_.Add(pr);
        }
    }
    /**清除数据 */
    public void Clear()
    {
        this.progressList_.Clear();
    }
    /**分析任务 */
    public void AnalysisTask()
    {
        // Scene 0 skips evaluation entirely, so its tasks keep their initial states.
        if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID == 0)
        {
            return;
        }
        for (int i = 0; i < Taskcount; i++)
        {
            // Failed tasks are never evaluated again, so a failure is final and sends no further
            // notices.
            if (progressList_[i].isComplete_ == 0)
                continue;
            bool flag = false;
            // flag marks a task that was still undecided before this pass, so its move to 0 or 2
            // can be announced once below.
            if (progressList_[i].isComplete_ != 2)
            {
                flag = true;
            }
            switch (TaskList_[i].Type)
            {
                case ETaskType.EN_TOWER_OVER:
                    // Tasks saved as done or already complete are skipped with continue, which
                    // also skips both broadcasts at the end of the loop.
                    if (this.LevelProcess_.Task[i] || progressList_[i].isComplete_ == 2)
                        continue;
                    //数量
                    progressList_[i].CurNum_ = Calratec.CObjectDataManager.Instance().GetTowerCountByTempleteID(TaskList_[i].TaskData1_,3);
                    //分析塔数量>strong
                    progressList_[i].isComplete_ = AnalysisTowerNumberMin(progressList_[i].CurNum_, TaskList_[i].TaskData2_);
                    break;
                case ETaskType.EN_TOWER_LESS:
                    // Only a saved completion skips this check: a task already at 2 is evaluated
                    // again, so building past the limit later turns it into 0.
                    if (this.LevelProcess_.Task[i])
                        continue;
                    //数量
                    progressList_[i].CurNum_ = Calratec.CObjectDataManager.Instance().GetTowerCountByTempleteID(TaskList_[i].TaskData1_, 1);
                    //分析塔数量<weak
                    progressList_[i].isComplete_ = AnalysisTowerNumberMax(progressList_[i].CurNum_, TaskList_[i].TaskData2_);
                    break;
                case ETaskType.EN_NATURE_NUM:
                    if (this.LevelProcess_.Task[i] || progressList_[i].isComplete_ == 2)
                        continue;
                    //数量
                    progressList_[i].CurNum_ = ISingleton<CGameSceneControl>.Instance().GetNatureNumberById(TaskList_[i].TaskData1_);
                    //分析植物数量
                    progressList_[i].isComplete_ = AnalysisNatureNumber(progressList_[i].CurNum_, TaskList_[i].TaskData2_, TaskList_[i].CompleteTime_);
                    break;
                // For gold, TaskData1_ is the target amount rather than an item id, and the helper
                // reads the current gold itself.
                case ETaskType.EN_MONEY_NUM:
                    if (this.LevelProcess_.Task[i] || progressList_[i].isComplete_ == 2)
                        continue;
                    //数量
                    progressList_[i].CurNum_ = ISingleton<CGameSceneControl>.Instance().GetGold;
                    //分析收取金币
                    progressList_[i].isComplete_ = AnalysisGetMoneyInLimitTime(TaskList_[i].TaskData1_, TaskList_[i].CompleteTime_);
                    break;
                case ETaskType.EN_ENEMY_NUM:
                    if (this.LevelProcess_.Task[i] || progressList_[i].isComplete_ == 2)
                        continue;
                    //数量
                    progressList_[i].CurNum_ = ISingleton<CGameSceneControl>.Instance().GetTowerKillEnemyById(TaskList_[i].TaskData1_);
                    //分析射死怪物数量
                    progressList_[i].isComplete_ = AnalysisTowerKillEnemyNum(progressList_[i].CurNum_, TaskList_[i].TaskData2_);
                    break;
                // Winning within the limit has no count, so CurNum_ keeps its initial value.
                case ETaskType.EN_WIN_SCENE:
                    if (this.LevelProcess_.Task[i] || progressList_[i].isComplete_ == 2)
                        continue;
                    //分析限定时间内通关
                    progressList_[i].isComplete_ = AnalysisWinBattleInLimitTime(TaskList_[i].CompleteTime_);
                    break;
                // TaskData1_ selects which hidden tower is counted and TaskData2_ is the required
                // number.
                case ETaskType.EN_HIDDEN_TOWER:
                    if (this.LevelProcess_.Task[i] || progressList_[i].isComplete_ == 2)
                        continue;
                    //数量
                    progressList_[i].CurNum_ = ISingleton<CGameSceneControl>.Instance().GetOpenHiddenTower(TaskList_[i].TaskData1_);
                    //分析获得塔数量
                    progressList_[i].isComplete_ = AnalysisGetHiddenTowerInLimitTime(progressList_[i].CurNum_, TaskList_[i].TaskData2_, TaskList_[i].CompleteTime_);
                    break;
                case ETaskType.EN_HIDDEN_GOODS:
                    if (this.LevelProcess_.Task[i] || progressList_[i].isComplete_ == 2)
                        continue;
                    //数量
                    progressList_[i].CurNum_ = ISingleton<CGameSceneControl>.Instance().GetOpenHiddenTime();
                    //分析时间恢复
                    progressList_[i].isComplete_ = AnalysisGetHiddenTimeInLimitTime(progressList_[i].CurNum_, TaskList_[i].TaskData2_, TaskList_[i].CompleteTime_);
                    break;
            }
            // Example: a task at 1 that this pass sets to 2 has flag true and new state 2, so
            // EN_TASK_COMPLETE_CHANGE is sent with (i, 2); a task that stays 1 sends only the
            // count notice.
            if (flag && progressList_[i].isComplete_ != 1)
            {
                //结果未知变化通知
                Messenger.Broadcast<int, int>(ESystemEventType.EN_TASK_COMPLETE_CHANGE, i, progressList_[i].isComplete_);
            }
            else if (progressList_[i].isComplete_ == 0)
            {
                // Reached for a task that was 2 before this pass and is now 0, which only
                // EN_TOWER_LESS can cause, since the other cases skip tasks at 2.
                Messenger.Broadcast<int, int>(ESystemEventType.EN_TASK_COMPLETE_CHANGE, i, progressList_[i].isComplete_);
            }
            //数量变化通知
            Messenger.Broadcast(ESystemEventType.EN_SINGLE_TASK_NUM_CHANGE);
        }
    }
    /**分析塔数量大于 */
    public int AnalysisTowerNumberMin(int number, int minnumber)
    {
        // Reaching exactly the minimum completes; this never returns 0, so a task judged here
        // can't fail.
        if (number >= minnumber)
        {
            return 2;
        }
        return 1;
    }
    /**分析塔数量小于 */
    public int AnalysisTowerNumberMax(int number, int maxnumber)
    {
        // Returns only 0 or 2: with a maximum of 3, three towers give 2 and four give 0.
        if (number > maxnumber)
        {
            return 0;
        }
        return 2;
    }
    /**分析在限定时间内获得植物数量 */
    public int AnalysisNatureNumber(int number, int min_number, float limit_time)
    {
        // Elapsed time since the scene's start time; past limit_time the task fails whatever the
        // count, so a completion counts only if a pass sees it before the deadline.
        float curTime = UnityEngine.Time.time - ISingleton<CGameSceneControl>.Instance().fStartTime_;
        if (curTime <= limit_time)
        {
            if (number >= min_number)
            {
                return 2;
            }
            return 1;
        }
        else
        {
            return 0;
        }
    }
    /**分析塔射杀敌人数量 */
    public int AnalysisTowerKillEnemyNum(int number, int min_number)
    {
        // At or above the minimum completes, otherwise undecided; there is no failure state here.
        if (number >= min_number)
        {
            return 2;
        }
        return 1;
    }
    /**分析在限定时间内收取金币数量 */
    public int AnalysisGetMoneyInLimitTime(int gold, float limit_time)
    {
        // gold is the target; the current gold is read again here rather than passed in.
        float curTime = UnityEngine.Time.time - ISingleton<CGameSceneControl>.Instance().fStartTime_;
        if (curTime <= limit_time)
        {
            if (ISingleton<CGameSceneControl>.Instance().GetGold >= gold)
            {
                return 2;
            }
            return 1;
        }
        else
            return 0;
    }
    /**分析在限定时间内通过战局 */
    public int AnalysisWinBattleInLimitTime( float limit_time)
    {
        float curTime = UnityEngine.Time.time - ISingleton<CGameSceneControl>.Instance().fStartTime_;
        if (curTime <= limit_time)
        {
            // IsBattleWin_ is polled each pass, so a win first seen after the limit yields 0.
            if (ISingleton<CGameSceneControl>.Instance().IsBattleWin_)
            {
                return 2;
            }
            return 1;
        }else
            return 0;
    }
    /**分析开启数量 */
    public int AnalysisGetHiddenTowerInLimitTime(int number, int min_number, float limit_time)
    {
        // Same deadline rule as the other timed checks: 0 after the limit, else 2 once number
        // reaches min_number.
        float curTime = UnityEngine.Time.time - ISingleton<CGameSceneControl>.Instance().fStartTime_;
        if (curTime <= limit_time)
        {
            if (number >=min_number)
            {
                return 2;
            }
            return 1;
        }
        else
            return 0;
    }
    /**分析开启数量 */
    public int AnalysisGetHiddenTimeInLimitTime(int number,int min_number, float limit_time)
    {
        // Same pattern for the hidden time items: past the limit fails, otherwise complete at the
        // minimum count.
        float curTime = UnityEngine.Time.time - ISingleton<CGameSceneControl>.Instance().fStartTime_;
        if (curTime <= limit_time)
        {
            if (number >= min_number)
            {
                return 2;
            }
            return 1;
        }
        else
            return 0;
    }
}
