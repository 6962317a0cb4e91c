/*
 * Singleton that holds the tower choices for the currently chosen scene and level. InitData must
 * run first: it creates fresh required and chosen lists, keeps OldTowerList across calls, and
 * loads the progress and scene data that the getters read. Required and chosen towers sit in
 * separate lists, each kept free of duplicates by its add method. Their combined count is compared
 * with the scene's MaxTower, and GetSelectTowerList merges them into one list. SetSelectTowerList
 * copies a given list into OldTowerList.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Calratec;

public class CSystemSelectTowerDataManager : ISingleton<CSystemSelectTowerDataManager>
{
    public bool isCanSelectTower = true;
    private CPlayerSceneProgress SceneProgress_;
    private CSceneData SceneData_;
    private int SelectScene;
    private int SelectLevel;
    public List<int> MustTowerList = null;
    public List<int> SelectTowerList = null;
    public List<int> OldTowerList = null;

    public void InitData()
    {
        MustTowerList = new List<int>();
        SelectTowerList = new List<int>();
        // OldTowerList survives repeated InitData calls, unlike the other two lists, which are
        // replaced.
        if (OldTowerList == null)
        {
            OldTowerList = new List<int>();
        }
        
        SceneProgress_ = CGameData.Instance().GetSceneProgress();
        SelectScene = CGameData.Instance().GetChoseSceneId();
        SelectLevel = CGameData.Instance().GetChoseLevelId();
        // The scene config id packs scene and level with 20 ids per scene: scene 2, level 3 gives
        // 2*20+3+1 = 44.
        SceneData_ = CSceneDataConfig.Instance().GetSceneByScenId(SelectScene * 20 + SelectLevel + 1);
    }

    public CLevelProcess GetLevelProcess()
    {
        return SceneProgress_.GetLevelProgress(SelectScene, SelectLevel);
    }

    /// <summary>
    /// Copies the elements instead of keeping the reference, so later changes to the caller's list
    /// do not reach OldTowerList; null input leaves it empty.
    /// </summary>
    public void SetSelectTowerList(List<int> list)
    {
        if (OldTowerList == null)
        {
            OldTowerList = new List<int>();
        }
        else
        {
            OldTowerList.Clear();
        }
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                OldTowerList.Add(list[i]);
            }
        }
    }

    public void SetMustTowerList(List<int> list)
    {
        // Stores the caller's list itself, so later AddMustTower calls also change that list.
        MustTowerList = list;
    }

    public CSceneData GetSceneData()
    {
        return SceneData_;
    }

    public int GetSceneNumber()
    {
        return SceneData_.SceneID;
    }

    public int GetLevelNumber()
    {
        return SceneData_.Level;
    }

    public void AddMustTower(int num)
    {
        if(!MustTowerList.Contains(num))
        {
            MustTowerList.Add(num);
        }
    }

    public void AddSelectTower(int num)
    {
        if(!SelectTowerList.Contains(num))
        {
            SelectTowerList.Add(num);
        }
    }
    public void RemoveSelectTower(int num)
    {
        if (SelectTowerList.Contains(num))
        {
            SelectTowerList.Remove(num);
        }
    }
    public int GetSelectTowerNum()
    {
        // A tower present in both lists is counted twice here but appears once in
        // GetSelectTowerList.
        return MustTowerList.Count + SelectTowerList.Count;
    }

    public bool isSelectedOver()
    {
        // Selection is full once the combined count reaches MaxTower: with MaxTower 5, a count of
        // 4 gives false, and 5 or more gives true.
        if(GetSelectTowerNum()<SceneData_.MaxTower)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Returns a new list with chosen towers first, then required towers not already present;
    /// callers can change it without affecting the stored lists.
    /// </summary>
    public List<int> GetSelectTowerList()
    {
        List<int> list = new List<int>();

        for (int i = 0; i < SelectTowerList.Count; i++)
        {
            if (!list.Contains(SelectTowerList[i]))
            {
                list.Add(SelectTowerList[i]);
            }
        }
        for(int i=0;i<MustTowerList.Count;i++)
        {
            if (!list.Contains(MustTowerList[i]))
            {
                list.Add(MustTowerList[i]);
            }
        }
        return list;
    }
}
