/*
 * Singleton that gathers main-scene data from CGameData and CMapConfig: map list, scene progress,
 * diamonds, lives and life-recovery time. InitData fills everything, while GetDiamond and GetLife
 * re-read only their values. Diamond_, LifeNum_ and LifeRecoverTime_ keep the numbers from the
 * last such call.
 */
using Calratec;
using System.Collections.Generic;
public class CSystemMainSceneDataManger : ISingleton<CSystemMainSceneDataManger>
{
    public List<CMapData> MapList_;

    public List<CSceneMedal> processlist_;
    /// 角色拥有数据
    public int Diamond_;
    public int LifeNum_;
    public float LifeRecoverTime_;
    ///////////////////////////////半透明窗口操作

    public bool IsOpenChildPanel_;

    /// <summary>
    /// 跳转外战穿梭动画
    /// </summary>
    public string ReadyToPanel_ = string.Empty;
    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitData()
    {
        MapList_ = ISingleton<CMapConfig>.Instance().GetMapList();
        // The same CSceneMedal progress type that the scene tiles count in SetInfo.
        processlist_ = CGameData.Instance().GetSceneProgress().ProgressList_;
        Diamond_ = CGameData.Instance().GetAllDiamond();
        CGameData.Instance().IsHaveFreeLottery();
        LifeNum_ = CGameData.Instance().LifeNum;
        LifeRecoverTime_ = CGameData.Instance().LifeRecoverTime;
    }
    /// <summary>
    /// 更新时间
    /// </summary>
    public void UpdateTime()
    {
        // Only forwards to CGameData; refresh LifeNum_ and LifeRecoverTime_ afterwards with
        // GetLife.
        CGameData.Instance().UpdateTime();
    }
    /// 获取
    public void GetDiamond()
    {
        Diamond_ = CGameData.Instance().GetAllDiamond();
    }
    public void GetLife()
    {
        LifeNum_ = CGameData.Instance().LifeNum;
        LifeRecoverTime_ = CGameData.Instance().LifeRecoverTime;
    }
    /// 存储
    public void SaveFile()
    {

    }
}
