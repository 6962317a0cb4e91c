/*
 * Turns gameplay events into counter updates. Each handler adds to game-wide totals on CGameData,
 * to achievement progress on CAchievementDataManager, or to daily-task progress on
 * CDayTaskDataManager, reaching each through its singleton instance. The class keeps no state of
 * its own, so handlers can run in any order and each call just adds to counters held elsewhere.
 * Scene-based handlers first turn a scene id into a chapter number from 1 to 6 and then pick the
 * matching achievement kind.
 */
using UnityEngine;
using Calratec;
public class CGameDataManager : ISingleton<CGameDataManager>
{

    public CGameDataManager()
    {
    }



    /// <summary>
    /// One kill adds 1 to the game-wide enemy total and 1 to the kill-enemy achievement.
    /// </summary>
    public void AddEnemyHandleEvent()
    {
        CGameData.Instance().AddTotalEnemy(1);
        ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_KILL_ENEMY, 1);
    }

    public void AddBossHandleEvent()
    {
        CGameData.Instance().AddTotalBoss(1);
        ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_KILL_BOSS, 1);
    }

    public void AddTaskHandleEvent(int sceneid)
    {
        // Groups scene ids in blocks of 20 with integer division: 0–19 become 1 and 20–39 become
        // 2, so id 45 gives 45 / 20 = 2, plus 1 = 3, and credits EN_TASK_SCENE3. Ids of 120 and up
        // give 7 or more, match no branch and credit nothing.
        sceneid = sceneid / 20 + 1;
        if (sceneid == 1)
        {
            ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_TASK_SCENE1, 1);
        }
        else if (sceneid == 2)
        {
            ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_TASK_SCENE2, 1);
        }
        else if (sceneid == 3)
        {
            ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_TASK_SCENE3, 1);
        }
        else if (sceneid == 4)
        {
            ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_TASK_SCENE4, 1);
        }
        else if (sceneid == 5)
        {
            ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_TASK_SCENE5, 1);
        }
        else if (sceneid == 6)
        {
            ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_TASK_SCENE6, 1);
        }
    }

    public void AddLevelHandleEvent(int sceneid, int num)
    {
        // Uses the same chapter mapping as AddTaskHandleEvent, but the achievement grows by num
        // instead of 1; sceneid 20 with num 3 adds 3 to EN_GONE_SCENE2.
        sceneid = sceneid / 20 + 1;
        if (sceneid == 1)
        {
            ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_GONE_SCENE1, num);
        }
        else if (sceneid == 2)
        {
            ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_GONE_SCENE2, num);
        }
        else if (sceneid == 3)
        {
            ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_GONE_SCENE3, num);
        }
        else if (sceneid == 4)
        {
            ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_GONE_SCENE4, num);
        }
        else if (sceneid == 5)
        {
            ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_GONE_SCENE5, num);
        }
        else if (sceneid == 6)
        {
            ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_GONE_SCENE6, num);
        }
        // Runs after the branch chain, so the daily level task gains 1 on every call, whatever num
        // is and even when no chapter matched.
        ISingleton<CDayTaskDataManager>.Instance().AddDataforType(EDayTaskType.EN_LEVEL, 1);
    }

    public void AddBattleGoldHandleEvent(int gold)
    {
        // Gold goes unchanged into the game total, and no achievement or daily task changes here.
        CGameData.Instance().AddTotalBattleGold(gold);
    }

    public void AddTowerChipHandleEvent()
    {
        ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_GET_SUIPIAN, 1);
    }
    public void AddTowerHandleEvent()
    {
        ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_CREATE_TOWER, 1);
    }
    public void DeleteTowerHandleEvent()
    {
        ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_DELETE_TOWER, 1);
    }
    public void UpgradeTowerHandleEvent()
    {
        ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_UPGRADE_TOWER, 1);
    }

    public void UseSkillHandleEvent()
    {
        ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_USE_SKILL, 1);
    }

    public void AddNatureHandleEvent()
    {
        // A destroyed nature object feeds three counters at once: the game total, the daily
        // destroy task and the kill-nature achievement.
        CGameData.Instance().AddTotalNature(1);

        ISingleton<CDayTaskDataManager>.Instance().AddDataforType(EDayTaskType.EN_NATURE_DESTROY, 1);
        ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_KILL_NATURE, 1);
    }
}
