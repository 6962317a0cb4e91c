/*
 * Tracks, for each scene, three reward categories and works out from the selected scene's medal
 * data whether each can be received. InitData builds one RewardDebris per scene, each with three
 * DebrisType entries typed 0, 1 and 2. InitSceneData recounts the totals for CurrSceneID_.
 * IsCanReceive writes the counts, progress text and receivable flag into that scene's entry for
 * the type. All per-type accessors find their entry through GetDebrisTypeList using CurrSceneID_,
 * so AddSceneID or SubSceneID must be followed by InitSceneData before IsCanReceive is called
 * again.
 */
using System;
using System.Collections.Generic;
using Calratec;

public class CSystemEveryDayRewardDataManager : ISingleton<CSystemEveryDayRewardDataManager>
{
    /// <summary>
    /// Medal record of the current scene, refreshed by InitSceneData; it may be null, in which case
    /// the counters stay at zero.
    /// </summary>
    private CSceneMedal SceneMedal_;

    /// <summary>
    /// Taken from the medal's Maxlv and not reset in InitSceneData, so a scene without a medal
    /// keeps the previous scene's value.
    /// </summary>
    private int MaxSceneNumber_;
    /// <summary>
    /// Zero-based scene index; GetSceneID and GetMapData add 1 to it.
    /// </summary>
    private int CurrSceneID_;

    private int BaseNumber_;
    private int StarNumber_;
    private int TaskNumber_;

    /// <summary>
    /// Holds one entry per scene index from 0 to MaxScene - 1; GetDebrisTypeList returns the first
    /// entry whose SceneID matches.
    /// </summary>
    List<RewardDebris> RewardDebrisList = new List<RewardDebris>();

    public void InitData()
    {
        // Starts on the scene chosen in game data; InitSceneData and the paging methods work from
        // this value.
        CurrSceneID_ = CGameData.Instance().GetChoseSceneId();
        for (int i = 0; i < CGameData.Instance().GetSceneProgress().MaxScene; i++)
        {
            RewardDebris mRewardDebris = new RewardDebris();
            mRewardDebris.SceneID = i;
            mRewardDebris.DebrisList = new List<DebrisType>();
            // Exactly three entries per scene, with RewardType 0, 1 and 2, matching the three
            // branches in IsCanReceive.
            for (int j = 0; j < 3; j++)
            {
                DebrisType mDebrisType = new DebrisType();
                mDebrisType.RewardType = j;
                mDebrisType.IsReceive = false;
                mDebrisType.IsCompleted = false;
                mRewardDebris.DebrisList.Add(mDebrisType);
            }
            RewardDebrisList.Add(mRewardDebris);
        }
    }
    
    public void InitSceneData()
    {
        // Reset first so that a missing medal yields zero counts rather than the previous scene's
        // values.
        BaseNumber_ = 0;
        StarNumber_ = 0;
        TaskNumber_ = 0;
            
        SceneMedal_ = CGameData.Instance().GetSceneProgress().GetChoseSceneMedal(CurrSceneID_);
        if (SceneMedal_ != null)
        {
            BaseNumber_ = SceneMedal_.winlv;
            MaxSceneNumber_ = SceneMedal_.Maxlv;
            for (int i = 0; i < SceneMedal_.progress.Count; i++)
            {
                // Sums each progress entry's isGM after casting it to int.
                StarNumber_ += (int)SceneMedal_.progress[i].isGM;
                for (int j = 0; j < SceneMedal_.progress[i].Task.Length; j++)
                {
                    // Counts every true flag across all Task arrays of all progress entries.
                    if (SceneMedal_.progress[i].Task[j])
                    {
                        TaskNumber_++;
                    }
                }
            }
        }
    }

    public CMapData GetMapData()
    {
        // Map config is looked up by the 1-based scene id.
        CMapData Mapdata_ = ISingleton<CMapConfig>.Instance().GetMapByItemID(CurrSceneID_ + 1);
        return Mapdata_;
    }

    /// <summary>
    /// 得到当前场景ID
    /// </summary>
    /// <returns></returns>
    public int GetSceneID()
    {
        return CurrSceneID_ + 1;
    }

    /// <summary>
    /// 场景右推
    /// </summary>
    public void AddSceneID()
    {
        // CurrSceneID_ can reach MaxScene itself; no entry exists for that index, so the per-type
        // lookups then return their defaults (null, false or 0).
        if (CurrSceneID_ < CGameData.Instance().GetSceneProgress().MaxScene)
        {
            CurrSceneID_++;
        }
    }

    /// <summary>
    /// 场景左推
    /// </summary>
    public void SubSceneID()
    {
        if (CurrSceneID_ > 0)
        {
            CurrSceneID_--;
        }
    }

    /// <summary>
    /// Returns the Progress text last stored by IsCanReceive for this type, so IsCanReceive must
    /// run first; returns null if it never ran or no entry matches.
    /// </summary>
    public string GetScheduleNumber(int RewardType)
    {
        List<DebrisType> mDebrisTypeList = GetDebrisTypeList();
        if (mDebrisTypeList != null)
        {
            for (int i = 0; i < mDebrisTypeList.Count; i++)
            {
                if (mDebrisTypeList[i].RewardType == RewardType)
                {
                    return mDebrisTypeList[i].Progress;
                }
            }
        }
        return null;
    }
	
	List<DebrisType> GetDebrisTypeList(){
		for (int i = 0; i < RewardDebrisList.Count; i++) {
			if( RewardDebrisList[i].SceneID == CurrSceneID_){
				return RewardDebrisList[i].DebrisList;
			}
		}
		return null;
	}
	
    /// <summary>
    /// Recomputes and stores the counts for the type and returns whether the current count has
    /// reached the maximum. Type 0 compares winlv with Maxlv, while types 1 and 2 use a maximum of
    /// Maxlv * 3. For example, Maxlv 10 and StarNumber_ 24 give Progress "(24/30)" and false. Any
    /// other type returns its stored flag unchanged.
    /// </summary>
    public bool IsCanReceive(int RewardType)
    {
        List<DebrisType> mDebrisTypeList = GetDebrisTypeList();
        if (mDebrisTypeList != null)
        {
            for (int i = 0; i < mDebrisTypeList.Count; i++)
            {
                if (mDebrisTypeList[i].RewardType == RewardType)
                {
                    if (RewardType == 0)
                    {
                        mDebrisTypeList[i].CurrNumber = BaseNumber_;
                        mDebrisTypeList[i].MaxNumber = MaxSceneNumber_;
                        mDebrisTypeList[i].Progress = "(" + mDebrisTypeList[i].CurrNumber + "/" + mDebrisTypeList[i].MaxNumber + ")";
                        mDebrisTypeList[i].IsReceive = mDebrisTypeList[i].CurrNumber >= mDebrisTypeList[i].MaxNumber ? true : false;
                    }
                    else if (RewardType == 1)
                    {
                        mDebrisTypeList[i].CurrNumber = StarNumber_;
                        mDebrisTypeList[i].MaxNumber = MaxSceneNumber_ * 3;
                        mDebrisTypeList[i].Progress = "(" + mDebrisTypeList[i].CurrNumber + "/" + mDebrisTypeList[i].MaxNumber + ")";
                        mDebrisTypeList[i].IsReceive = mDebrisTypeList[i].CurrNumber >= mDebrisTypeList[i].MaxNumber ? true : false;
                    }
                    else if (RewardType == 2)
                    {
                        mDebrisTypeList[i].CurrNumber = TaskNumber_;
                        mDebrisTypeList[i].MaxNumber = MaxSceneNumber_ * 3;
                        mDebrisTypeList[i].Progress = "(" + mDebrisTypeList[i].CurrNumber + "/" + mDebrisTypeList[i].MaxNumber + ")";
                        mDebrisTypeList[i].IsReceive = mDebrisTypeList[i].CurrNumber >= mDebrisTypeList[i].MaxNumber ? true : false;
                    }
                    return mDebrisTypeList[i].IsReceive;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 设置场景可领取的碎片分类
    /// </summary>
    /// <param name="RewardType"></param>
    /// <param name="id"></param>
    public void SetSelectReceive(int RewardType,int id)
    {
        List<DebrisType> mDebrisTypeList = GetDebrisTypeList();
        if(mDebrisTypeList != null){
            for (int i = 0; i < mDebrisTypeList.Count; i++)
            {
                if (mDebrisTypeList[i].RewardType == RewardType)
                {
                    mDebrisTypeList[i].DebrisID = id;
                }
            }
        }
    }

    /// <summary>
    /// Returns 0 when no entry matches, which the claim path treats as nothing selected.
    /// </summary>
    public int GetSelectReceive(int RewardType)
    {
        List<DebrisType> mDebrisTypeList = GetDebrisTypeList();
        if (mDebrisTypeList != null)
        {
            for (int i = 0; i < mDebrisTypeList.Count; i++)
            {
                if (mDebrisTypeList[i].RewardType == RewardType)
                {
                    return mDebrisTypeList[i].DebrisID;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// The completion flag is kept per scene and per type in this in-memory list.
    /// </summary>
    public void SetIsCompleted(int RewardType, bool received)
    {
        List<DebrisType> mDebrisTypeList = GetDebrisTypeList();
        if (mDebrisTypeList != null)
        {
            for (int i = 0; i < mDebrisTypeList.Count; i++)
            {
                if (mDebrisTypeList[i].RewardType == RewardType)
                {
                    mDebrisTypeList[i].IsCompleted = received;
                }
            }
        }
    }

    public bool GetIsCompleted(int RewardType)
    {
        List<DebrisType> mDebrisTypeList = GetDebrisTypeList();
        if (mDebrisTypeList != null)
        {
            for (int i = 0; i < mDebrisTypeList.Count; i++)
            {
                if (mDebrisTypeList[i].RewardType == RewardType)
                {
                    return mDebrisTypeList[i].IsCompleted;
                }
            }
        }
        return false;
    }
}

/// <summary>
/// One scene's reward state, holding SceneID and its three per-type entries.
/// </summary>
public class RewardDebris
{
    public int SceneID;
    public List<DebrisType> DebrisList;
}

/// <summary>
/// State for one reward type in one scene. The counts and Progress are filled by IsCanReceive,
/// DebrisID by SetSelectReceive, and IsCompleted by SetIsCompleted.
/// </summary>
public class DebrisType
{
    public int RewardType;
    public int DebrisID;

    public int CurrNumber;
    public int MaxNumber;
    public string Progress;

    public bool IsReceive;
    public bool IsCompleted;
}
