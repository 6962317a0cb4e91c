/*
 * Downloads a manifest of resource files, then each listed file one after another into
 * Application.persistentDataPath, showing progress on a label and a fill sprite. Start picks the
 * manifest name from CGlobleConfig.isDownloadOnePackage and starts the download coroutine. Once
 * the manifest arrives it is parsed into ResourceList_, and DownloadScene chains each next file
 * through the same coroutine, using ResourceCount as a cursor. Update reads the shared DownloadWWW
 * each frame to draw progress. When the list is exhausted, the package is marked downloaded, a
 * reward is granted once, data is saved and the window closes; a failed request offers a restart
 * from the manifest.
 */
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System;
using UnityEngine;
using Calratec;

public class CSystemDownLoadResourceUIManager : CBaseWindow
{
    /// <summary>
    /// One manifest line: name is the local file path relative to persistentDataPath, url is
    /// appended to DownloadUrl, and size is in bytes and feeds the progress totals.
    /// </summary>
    public class CResourceUrl
    {
        public string url;
        public string name;
        public int size;
    };
    /// <summary>
    /// Manifest and file paths are appended to this directly, so it needs a trailing slash.
    /// </summary>
    private static string DownloadUrl { get { return Environment.GetEnvironmentVariable("GAME_DOWNLOAD_URL") ?? "http://downloads.example/Resource_ttxy/"; } }
    /// <summary>
    /// download also compares against this: a finished request whose name equals it is parsed as
    /// the manifest rather than stored as a plain resource.
    /// </summary>
    private string RESOURCE_NAME = "Resource.txt";
    private WWW DownloadWWW = null;

    private List<CResourceUrl> ResourceList_ = null;
    /// <summary>
    /// Holds bytes while summing in download, then megabytes; DownResourceSize stays in bytes, the
    /// sum of finished files.
    /// </summary>
    float TotalResourceSize = 0;
    float DownResourceSize = 0;

    /// <summary>
    /// Index of the next entry to request; while a file is in flight it points one past that file.
    /// </summary>
    int ResourceCount = 0;
    public UILabel ProgressLabel_ = null;
    public UISprite ProgressSp_ = null;
	// Use this for initialization
	void Start ()
    {
        if (CGlobleConfig.isDownloadOnePackage)
        {
            RESOURCE_NAME = "Res1.txt";
        }
        else
        {
            RESOURCE_NAME = "Res2.txt";
        }        
        DownloadResource(DownloadUrl + "Android/" + RESOURCE_NAME, RESOURCE_NAME);
	}

    float progress = 0;

	public void Update () 
    {
        if(DownloadWWW != null && DownloadWWW.isDone == false)
        {
            //下载大小
            if (ResourceList_ != null)
            {
                // Finished bytes plus bytes of the current request, in MB, over total MB: 3 MB
                // finished plus 1 MB in flight over 8 MB gives 0.5.
                progress = (DownResourceSize + DownloadWWW.bytesDownloaded) / (1024.0f * 1024) / TotalResourceSize;

                ProgressLabel_.text = "玩命更新中......(" + ((DownResourceSize + DownloadWWW.bytesDownloaded) / (1024.0f * 1024)).ToString("0.00") + "M/" + TotalResourceSize.ToString("0.00") + "M)";

                ProgressSp_.fillAmount = progress;
            }
            else
            {
                // While the manifest itself loads the total is unknown, so the request's own
                // progress is shown instead.
                ProgressLabel_.text = "玩命更新中......";
                ProgressSp_.fillAmount = DownloadWWW.progress;
            }
            
        }
	}

    public void DownloadResource(string url, string name)
    {
        StartCoroutine(download(url, name));
    }

    private void DownloadScene()
    {
        if (ResourceCount < ResourceList_.Count)
        {
            // The cursor advances as soon as the request starts; download later uses ResourceCount
            // - 1 to find the size of the file just finished.
            DownloadResource(DownloadUrl + ResourceList_[ResourceCount].url, ResourceList_[ResourceCount].name);
            ResourceCount++;
        }
        else
        {
            ProgressSp_.fillAmount = 1.0f;
            ProgressLabel_.text = "下载完成..." + (TotalResourceSize).ToString("0.00") + "MB/" + TotalResourceSize.ToString("0.00") + "MB";

            if (CGlobleConfig.isDownloadOnePackage)
            {
                CGameData.Instance().IsDownLoadTower = true;
                PlayerPrefs.SetInt("DownloadTower", 1);

                // DownLoadGift holds the highest package level rewarded, so 300 diamonds are given
                // only when it is below this level; a player already at 2 gets nothing for package
                // 1.
                if (CGameData.Instance().DownLoadGift < 1)
                {
                    CGameData.Instance().DownLoadGift = 1;

                    CGameData.Instance().AddDiamond(300, true);
                    CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoGainLog("DownLoad1", "", 300);
                }
            }
            else
            {
                CGameData.Instance().IsDownLoadLater = true;
                PlayerPrefs.SetInt("DownloadLater", 1);

                if (CGameData.Instance().DownLoadGift < 2)
                {
                    CGameData.Instance().DownLoadGift = 2;

                    CGameData.Instance().AddDiamond(300, true);
                    CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoGainLog("DownLoad2", "", 300);
                }
            }

            // Player data and the game log are saved and the log sent before the window closes.
            ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
            CGameData.Instance().SaveWriteGameLogData();
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            ISingleton<CUIWindowManager>.Instance().CloseWindow(windowID_, true);
        }
    }

    IEnumerator download(string url, string name)
    {
        DownloadWWW = new WWW(url);

        // Suspends the coroutine until the request finishes.
        yield return DownloadWWW;

        if (DownloadWWW.isDone)
        {
            if (string.IsNullOrEmpty(DownloadWWW.error))
            {
                if (name == RESOURCE_NAME)
                {
                    byte[] buffer = DownloadWWW.bytes;

                    ResourceList_ = new List<CResourceUrl>();


                    MemoryStream kStream = new MemoryStream(buffer);
                    StreamReader kReader = new StreamReader(kStream, Encoding.UTF8);



                    while (true)
                    {
                        if(kReader.EndOfStream)break;
                        string strLine = kReader.ReadLine();
                        if (strLine == null)
                            break;
                        // Blank lines are skipped; other lines are read as tab-separated name, url
                        // and size in bytes.
                        if (strLine == string.Empty || strLine.Length == 0)
                            continue;
                        int index = 0;
                        string[] strRecords = strLine.Split('\t');
                        CResourceUrl ResourceUrl = new CResourceUrl();
                        ResourceUrl.name = CUtilityFunction.StringIsNullOrEmpty(strRecords[index++]);
                        ResourceUrl.url = CUtilityFunction.StringIsNullOrEmpty(strRecords[index++]);
                        // Backslashes become forward slashes so the path works inside the URL.
                        ResourceUrl.url = ResourceUrl.url.Replace('\\', '/');
                        ResourceUrl.size = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strRecords[index++]));
                        // Entries whose name resolves outside persistentDataPath, such as through
                        // ".." segments, are dropped and never downloaded or counted.
                        if (!IsInsideFolder(Application.persistentDataPath, Application.persistentDataPath + "/" + ResourceUrl.name))
                            continue;
                        ResourceList_.Add(ResourceUrl);
                    }

                    for (int i = 0; i < ResourceList_.Count; ++i)
                    {
                        TotalResourceSize += ResourceList_[i].size;
                    }

                    // Converts bytes to MB: 5242880 bytes becomes 5.00.
                    TotalResourceSize = TotalResourceSize / (1024.0f * 1024);

                    // The manifest is saved locally too, replacing any earlier copy.
                    FileStream fs = new FileStream(Application.persistentDataPath + "/" + name, FileMode.Create, FileAccess.ReadWrite);

                    fs.Write(buffer, 0, buffer.Length);
                    fs.Close();

                    // Clearing the field stops Update from reading a disposed request until
                    // DownloadScene assigns the next one.
                    if (DownloadWWW != null)
                    {
                        DownloadWWW.Dispose();
                        DownloadWWW = null;
                    }

                    DownloadScene();
                }
                else
                {
                    byte[] buffer = DownloadWWW.bytes;
                    FileStream fs = new FileStream(Application.persistentDataPath + "/" + name, FileMode.Create, FileAccess.ReadWrite);
                    fs.Write(buffer, 0, buffer.Length);
                    fs.Close();

                    if (DownloadWWW != null)
                    {
                        DownloadWWW.Dispose();
                        DownloadWWW = null;
                    }

                    // Only the file just finished, at ResourceCount - 1, is added to the completed
                    // total.
                    if (ResourceCount > 0 && ResourceCount <= ResourceList_.Count)
                    {
                        DownResourceSize += ResourceList_[ResourceCount - 1].size;
                    }

                    DownloadScene();
                }
            }
            else
            {
                Debug.Log(DownloadWWW.error);
                // Single-button error dialog whose callback restarts the whole download.
                CSimpleDialog Dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                Dialog.ShowDialog("下载出错,是否重新下载！", "提示");
                Dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_SINGLE_BUTTON);
                Dialog.delegate_ = OnDialogErrorHandleEvent;
                Dialog.DestoryOnClick(true);
            }
        }
    }

    /// <summary>
    /// Resets every counter so Start fetches the manifest and all files again from the beginning;
    /// the pressed button index is ignored.
    /// </summary>
    void OnDialogErrorHandleEvent(int index)
    {
        ResourceList_ = null;
        ResourceCount = 0;
        TotalResourceSize = 0;
        DownResourceSize = 0;
        Start();
    }    

    private static bool IsInsideFolder(string baseFolder, string path)
    {
        // Both paths are made absolute, and the root gets exactly one trailing separator so a
        // sibling folder such as "data2" does not match a base of "data"; the ordinal comparison
        // is case-sensitive.
        string root = Path.GetFullPath(baseFolder).TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
        string full = Path.GetFullPath(path);
        return full.StartsWith(root, StringComparison.Ordinal);
    }
}
