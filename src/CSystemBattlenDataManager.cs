/*
 * Holds the battle HUD's numbers, such as gold, waves, heroes, speed and the available tower
 * skills. Most values are copied from the CGameSceneControl singleton in InitData and refreshed
 * through the Get methods. Speed changes are written here and pushed back to the scene control.
 * CreatArrowAction builds direction-arrow actions for the roads used by a wave and registers them
 * with CObjectDataManager.
 */
using System;
using System.Collections.Generic;
using Calratec;
using UnityEngine;
using LitJson;

public class CSystemBattlenDataManager : ISingleton<CSystemBattlenDataManager>
{
    public int Gold_;
    public int TaskNum;
    public int iWaveNum;
    public int iMaxWaveNum;
    public int iHeroNum;
    public int iMaxHeroNum;
    /// <summary>
    /// 0 means stopped, 1 normal and 2 fast, matching the speed setters below.
    /// </summary>
    public int Speed_;
    public bool IsWinProcess_;
    public List<int> SkillList_ = new List<int>();


    /// <summary>
    /// Call at battle start; every value is re-read from the scene control, and the hero count and
    /// limit are reset to 0 and 10.
    /// </summary>
    public void InitData()
    {
        Gold_ = ISingleton<CGameSceneControl>.Instance().iGold;
        iHeroNum = 0;
        iMaxHeroNum = 10;
        iWaveNum = ISingleton<CGameSceneControl>.Instance().iWave;
        iMaxWaveNum = ISingleton<CGameSceneControl>.Instance().SceneData_.MaxWave;
        Speed_ = ISingleton<CGameSceneControl>.Instance().iGameSpeed;
        SkillList_.Clear();
        // Random-tower scenes get a fixed set of five tower ids; other scenes copy the player's
        // selected tower list in order.
        if (ISingleton<CGameSceneControl>.Instance().SceneData_.isRandomTower)
        {
            List<int> SkillNumList = new List<int>();
            SkillNumList.Add(1);
            SkillNumList.Add(2);
            SkillNumList.Add(7);
            SkillNumList.Add(18);
            SkillNumList.Add(9);
            for (int i = 0; i < SkillNumList.Count; i++)
            {
                SkillList_.Add(SkillNumList[i]);
            }
        }
        else
        {
            for (int i = 0; i < ISingleton<CGameSceneControl>.Instance().SelectTowerList_.Count; i++)
            {
                SkillList_.Add(ISingleton<CGameSceneControl>.Instance().SelectTowerList_[i]);
            }
        }
    }

    public void SetGameSpeedNormal()
    {
        Speed_ = 1;
        ISingleton<CGameSceneControl>.Instance().SetGameSpeed(Speed_);
    }

    public void SetGameSpeedAdd()
    {
        Speed_ = 2;
        ISingleton<CGameSceneControl>.Instance().SetGameSpeed(Speed_);
    }

    public void SetGameSpeedStop()
    {
        Speed_ = 0;
        ISingleton<CGameSceneControl>.Instance().SetGameSpeed(Speed_);
    }

    /// <summary>
    /// The scene control restores its own speed first; this then reads that value back so Speed_
    /// matches it.
    /// </summary>
    public void ResumeSpeed()
    {
        ISingleton<CGameSceneControl>.Instance().ResumsGameSpeed();
        Speed_ = ISingleton<CGameSceneControl>.Instance().iGameSpeed;
    }

    public void GetSceneCoin()
    {
        Gold_ = ISingleton<CGameSceneControl>.Instance().iGold;
    }

    public void GetSceneWave()
    {
        iWaveNum = ISingleton<CGameSceneControl>.Instance().iWave;
    }

    public void GetSceneHero()
    {
        iHeroNum = 0;
    }

    public void GetSceneTaskComplete()
    {
        TaskNum = 0;
    }

    public int UseSkill(int id)
    {
        return -1;
    }
    public bool GetSkillExist(int id)
    {
        return false;
    }

    /// <summary>
    /// Maps the scene's speed to Unity's time scale: 2 gives 1.6, 1 gives 1 and 0 pauses. Any other
    /// value leaves Time.timeScale unchanged.
    /// </summary>
    public void ResumeGame()
    {
        if (ISingleton<CGameSceneControl>.Instance().iGameSpeed == 2)
        {
            Time.timeScale = 1.6f;
        }
        else if (ISingleton<CGameSceneControl>.Instance().iGameSpeed == 1)
        {
            Time.timeScale = 1f;
        }
        else if (ISingleton<CGameSceneControl>.Instance().iGameSpeed == 0)
        {
            Time.timeScale = 0f;
        }
    }
    /// <summary>
    /// With isPlay, wave 1 is always used and arrows are always built. Otherwise arrows are built
    /// only when the scene has more than one path and the current wave is past the first. One arrow
    /// is made per distinct road used by that wave's enemies.
    /// </summary>
    public void CreatArrowAction(bool isPlay = false)
    {
        Dictionary<int, List<CScenePath>> AllPathDic = new Dictionary<int, List<CScenePath>>();
        List<int> TransmitPoints = new List<int>();
        // These replace the empty collections made above, so the method works on the scene
        // control's own path and transmit-point data.
        AllPathDic = ISingleton<CGameSceneControl>.Instance().AllPathDic;
        TransmitPoints = ISingleton<CGameSceneControl>.Instance().SceneData_.TransmitPoints_;
        int wave = ISingleton<CGameSceneControl>.Instance().iWave;
        if (isPlay)
        {
            wave = 1;
        }
        if ((AllPathDic.Count > 1 && wave > 1) || isPlay)
        {
            // Waves are 1-based, so wave 3 reads EnemyList_[2].
            ClevelEnemyData ClevelEnemyData_ = ISingleton<CGameSceneControl>.Instance().SceneData_.EnemyList_[wave - 1];
            List<int> EnemyRoadIdList = new List<int>();
            if (ClevelEnemyData_ != null)
            {
                List<CEnemyData> tempEnemyDataList = ClevelEnemyData_.EnemyList;
                if (tempEnemyDataList != null)
                {
                    for (int i = 0; i < tempEnemyDataList.Count; i++)
                    {
                        if (!EnemyRoadIdList.Contains(tempEnemyDataList[i].EnemyRoadId_))
                        {
                            EnemyRoadIdList.Add(tempEnemyDataList[i].EnemyRoadId_);
                        }
                    }
                }
            }

            for (int j = 0; j < EnemyRoadIdList.Count; j++)
            {
                // Road ids are 1-based while path keys are 0-based. For example, enemies on roads
                // 1, 1 and 3 give keys 0 and 2, and a road with no path key gets no arrow.
                if (AllPathDic.ContainsKey(EnemyRoadIdList[j] - 1))
                {
                    // Each arrow starts at the first point of its path and receives the whole path
                    // plus the scene's transmit points.
                    CDirectionArrowAction arrowAction_ = new CDirectionArrowAction("Direction_arrow", AllPathDic[EnemyRoadIdList[j] - 1][0].pos, AllPathDic[EnemyRoadIdList[j] - 1], TransmitPoints);
                    ISingleton<CObjectDataManager>.Instance().AddAction(arrowAction_);
                }
            }
        }

    }
}
