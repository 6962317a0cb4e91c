/*
 * Tracks the progress of a game version update. It compares the local version in VesionData with
 * the ordered list in Data and works out which list entry to install next. DownloadNewVesionData
 * stores that index in VesionCount, where -1 means no update. StartDownLoad copies the index into
 * AtDownloadVesionIndex, and GetCurDownload reads that entry. StartInstall writes the entry as the
 * new local version and moves VesionCount one step ahead. IsInstallComplete reports whether the
 * last entry has been reached.
 */
using System;
using Calratec;

public class CSystemUpdateDataManager : ISingleton<CSystemUpdateDataManager>
{
    public CVesionInfo VesionData;          // 本地版本数据
    public CGameVesionData Data;            // 版本数据列表
    public int VesionCount;                 // 待更新的版本数量
    public bool IsAllDownLoad = false;      // 是否包含强制性下载版本

    /// <summary>
    /// Starts at -1, so GetCurDownload and StartInstall need StartDownLoad to run first.
    /// </summary>
    private int AtDownloadVesionIndex = -1;      // 当前正在下载的版本

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitData()
    {
        // Resets to no update and an empty version list. Data must be filled and VesionData set
        // before DownloadNewVesionData is called.
        VesionCount = -1;
        Data = new CGameVesionData();
    }

    public CVesionInfo GetCurDownload()
    {
        return Data.VesionInfoList[AtDownloadVesionIndex];
    }

    /// <summary>
    /// 计算待更新的版本
    /// </summary>
    public void DownloadNewVesionData()
    {
        if (Data.VesionInfoList.Count > 0)
        {
            // When the local version equals the last listed one, nothing needs installing.
            if (VesionData.vesion.Equals(Data.VesionInfoList[Data.VesionInfoList.Count - 1].vesion))
            {
                VesionCount = -1;               // 服务器的版本号与本地版本一致
            }
            else
            {
                bool flag = false;

                // For example, with the list [1.0, 1.1, 1.2] and local 1.1, VesionCount becomes 2
                // and the IsAllDownload flag of 1.2 is checked.
                for (int i = 0; i < Data.VesionInfoList.Count; i++)
                {
                    if (VesionData.vesion.Equals(Data.VesionInfoList[i].vesion))
                    {
                        VesionCount = i + 1;    // 待更新的版本号 
                        flag = true;
                        if (Data.VesionInfoList[i + 1].IsAllDownload)
                        {
                            IsAllDownLoad = true;
                        }
                    }
                }

                // When the local version is not in the list, installing starts from the first
                // entry.
                if (!flag)
                {
                    VesionCount = 0;        // 本地的第一个版本也需要更新
                    if (Data.VesionInfoList[0].IsAllDownload)
                    {
                        IsAllDownLoad = true;
                    }
                }
            }
        }
        else
        {
            VesionCount = -1;
        }
    }

    /// <summary>
    /// 开始进行下一个版本数据的安装
    /// </summary>
    public void StartInstall()
    {
        VesionData = Data.VesionInfoList[AtDownloadVesionIndex];
        // 覆盖本地的游戏版本数据
        ISingleton<CGameDataConfig>.Instance().WriteGameVesionData(VesionData);
        // Pointing VesionCount past the entry just installed makes the next StartDownLoad pick the
        // following version.
        VesionCount = AtDownloadVesionIndex + 1;
    }

    /// <summary>
    /// 返回是否所有的版本文件都已经安装完毕
    /// </summary>
    public bool IsInstallComplete()
    {
        // 当所有的版本文件都已经安装完毕
        if (AtDownloadVesionIndex == Data.VesionInfoList.Count - 1)   // 已经下载完最后一个版本
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 记录当前要下载的版本
    /// </summary>
    public void StartDownLoad()
    {
        AtDownloadVesionIndex = VesionCount;
    }
}
