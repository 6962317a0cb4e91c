/*
 * Collects the player's lifetime statistics and hands them out as display strings. InitData sums
 * won cups, task cups and max levels over every saved scene entry, then copies the gold, enemy and
 * nature totals from CGameData into obscured ints. The getters only format those values, so
 * InitData must run first or they return 0.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Calratec;

public class CSystemSettingDataManager : ISingleton<CSystemSettingDataManager>
{
    private ObscuredInt SceneCup = 0;
    private ObscuredInt TaskCup = 0;
    private ObscuredInt MaxLevel = 0;
    private ObscuredInt AllGold = 0;
    private ObscuredInt KillEnemy = 0;
    private ObscuredInt DestroyNature = 0;


    private CPlayerSceneProgress SceneProgress_;

    public void InitData()
    {
        // When no scene progress is saved, the three scene sums are left as they were and only the
        // totals below are refreshed.
        if (ISingleton<CGameDataConfig>.Instance().ReadSceneProgressData() != null)
        {
            SceneProgress_ = ISingleton<CGameDataConfig>.Instance().ReadSceneProgressData();
            for (int i = 0; i < SceneProgress_.ProgressList_.Count; i++)
            {
                SceneCup += (int)SceneProgress_.ProgressList_[i].winM;
                TaskCup += (int)SceneProgress_.ProgressList_[i].winT;
                MaxLevel += SceneProgress_.ProgressList_[i].Maxlv;
            }
        }

        AllGold = (int)CGameData.Instance().TotalBattleGold;
        KillEnemy = (int)CGameData.Instance().TotalEnemyNumber;
        DestroyNature = (int)CGameData.Instance().TotalNatureNumber;
    }


    public string GetSceneCup()
    {
        // Shows won over maximum; for example, SceneCup 7 and MaxLevel 12 give "7/12".
        return SceneCup.ToString()+"/"+ MaxLevel.ToString();
    }

    public string GetTaskCup()
    {
        // Uses the same MaxLevel sum as the denominator as GetSceneCup.
        return TaskCup.ToString() + "/" + MaxLevel.ToString();
    }

    public string GetAllGold()
    {
        return AllGold.ToString();
    }

    public string GetKillEnemy()
    {
        return KillEnemy.ToString();
    }

    public string GetDestroyNature()
    {
        return DestroyNature.ToString();
    }
}
