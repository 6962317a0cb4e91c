/*
 * Saves and loads the game's local data (player, achievements, scene progress, daily tasks, play
 * logs, shop log, newbie guide, crystal data, order ids, version and last login) as files under
 * Application.persistentDataPath. Each object is turned into JSON with LitJson, and the text
 * passes through CEnData.EnData before it is written and CEnData.DeData after it is read. Most
 * paths get an account suffix from CheckIsLogin, so each login kind keeps its own file set; the
 * version and login-data files are shared by both. Every Read method goes through ReadData. When a
 * file is missing or decodes to empty text, ReadData has CreateFile write a default object and
 * returns that JSON, so a reader gets defaults rather than an error. Dictionaries keyed by int are
 * saved with string keys and parsed back on read.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LitJson;


//游戏数据处理的类  用来处理 玩家 关卡 任务 账号等数据的保存与读取

namespace Calratec
{
    /// <summary>
    /// The only state is the path strings built in the constructor. The account suffix is added on
    /// each call, so changing the global login flag between calls moves every later read, write or
    /// delete to the other file set.
    /// </summary>
    public class  CGameDataConfig: ISingleton<CGameDataConfig>
    {
        //路径
        string PlayerPath;
        string AchievementPath;
        string SceneProgressPath;
        string DayTaskPath;
        string GameLogPath;
        string GameShopPath;
		string GameLogListPath;
		string NewbieGuidePath;
        string CrystalDataPath;
        /// <summary>
        /// LastOrderIds and LastIosOrderIds hold file paths, not ids.
        /// </summary>
        string LastOrderIds;
        string LastIosOrderIds;
        string GameVesionPath;
        string LoginDataPath;

        /// <summary>
        /// Builds the base paths without a suffix. Game-log files add an index after
        /// PlayerLog.tower, for example PlayerLog.tower3_L.
        /// </summary>
        public CGameDataConfig()
        { 
            //初始化路径
            PlayerPath = Application.persistentDataPath + "/Player.tower";
            AchievementPath = Application.persistentDataPath + "/Achievement.tower";
            SceneProgressPath = Application.persistentDataPath + "/SceneProgress.tower";
            DayTaskPath = Application.persistentDataPath + "/DayTask.tower";
            GameLogPath = Application.persistentDataPath + "/PlayerLog.tower";
            GameShopPath = Application.persistentDataPath + "/GameShopLog.tower";
            GameLogListPath = Application.persistentDataPath + "/PlayerLogDate.tower";
            NewbieGuidePath= Application.persistentDataPath + "/NewbieGuide.tower";
            CrystalDataPath= Application.persistentDataPath + "/CrystalData.tower";
            LoginDataPath = Application.persistentDataPath + "/LoginData.tower";
            GameVesionPath = Application.persistentDataPath + "/Vesion.tower";
            LastOrderIds = Application.persistentDataPath + "/OrderID.tower";
            LastIosOrderIds = Application.persistentDataPath + "/OrderIOSID.tower";

            Logger.i("Path == " + PlayerPath);
        }
        //清除玩家存档数据
        public  void ClearData()
        {
            // Deletes only the current account's files. The shared version and login-data files
            // are kept.
            FileInfo localFile = new FileInfo(PlayerPath+CheckIsLogin());
            if (localFile.Exists)
            {
                localFile.Delete();
            }
            FileInfo localFile1 = new FileInfo(AchievementPath+CheckIsLogin());
            if (localFile1.Exists)
            {
                localFile1.Delete();
            }
            FileInfo localFile2 = new FileInfo(SceneProgressPath+CheckIsLogin());
            if (localFile2.Exists)
            {
                localFile2.Delete();
            }
            FileInfo localFile3 = new FileInfo(DayTaskPath+CheckIsLogin());
            if (localFile3.Exists)
            {
                localFile3.Delete();
            }
            // ReadGameLogList creates a default log-list file if none exists, so it must run
            // before that file is deleted below. Otherwise the range of indices would be lost.
            int index = ReadGameLogList().CurReadLogIndex;      //开始读
            int index2 = ReadGameLogList().CurWriteLogIndex;    //开始写
            // The range includes the write index. With read 3 and write 5, the files
            // PlayerLog.tower3, PlayerLog.tower4 and PlayerLog.tower5 (each with the suffix) are
            // removed.
            for (int i = index; i < index2 + 1; i++)
            {
                FileInfo Log = new FileInfo(GameLogPath + i+CheckIsLogin());
                if (Log.Exists)
                {
                    Log.Delete();
                }
            }

            FileInfo localFile5 = new FileInfo(GameLogListPath+CheckIsLogin());
            if (localFile5.Exists)
            {
                localFile5.Delete();
            }
            FileInfo localFile6 = new FileInfo(NewbieGuidePath+CheckIsLogin());
            if(localFile6.Exists)
            {
                localFile6.Delete();
            }


            FileInfo localFile7 = new FileInfo(CrystalDataPath+CheckIsLogin());
            if (localFile7.Exists)
            {
                localFile7.Delete();
            }

            FileInfo localFile8 = new FileInfo(GameShopPath+CheckIsLogin());
            if (localFile8.Exists)
            {
                localFile8.Delete();
            }

            FileInfo localFile9 = new FileInfo(LastOrderIds+CheckIsLogin());
            if (localFile9.Exists)
            {
                localFile9.Delete();
            }

            FileInfo local10 = new FileInfo(LastIosOrderIds+CheckIsLogin());
            if (local10.Exists)
            {
                local10.Delete();
            }
        }
        /// <summary>
        /// Returns "_L" when CGlobleConfig's login flag is set and "_Y" otherwise. This suffix
        /// separates the two save sets.
        /// </summary>
        public string CheckIsLogin()
        {
                       
            if (CGlobleConfig.IsLoginNetEase)
            {
                return "_L";
            }
            else {
                return "_Y";
            }
        }

        /// <summary>
        /// Reads the shared login-data file, with no suffix. If the file is missing, a default
        /// CLastLoginData is written and returned.
        /// </summary>
        public CLastLoginData ReadLastLoginData()
        {
            string json = ReadData(LoginDataPath);
            CLastLoginData lastLoginData = JsonMapper.ToObject<CLastLoginData>(json);
            return lastLoginData;
        }
        public CVesionInfo ReadVesionData()
        {
            string json= ReadData(GameVesionPath);
            CVesionInfo vesionInfo = JsonMapper.ToObject<CVesionInfo>(json);
            return vesionInfo;
        }
        //读取玩家数据
        public CGameData ReadPlayerData()
        {
            // If there is no save file, a default CGameData is written and returned.
            // WritePlayerData is bypassed, so no logout time is stamped.
            string json = ReadData(PlayerPath + CheckIsLogin());
            CGameData Player_ = JsonMapper.ToObject<CGameData>(json);
            return Player_;
        }
        //读取游戏日志
        public CGameLogManager ReadGameLog(int index = 0)
        {
            // The index goes between the base name and the suffix. No CreateFile branch matches
            // this path, so a missing log file is created as an empty CGameLogManager.
            string json = ReadData(GameLogPath + index + CheckIsLogin());
            CGameLogManager Log_ = JsonMapper.ToObject<CGameLogManager>(json);
            return Log_;

        }
        
        //读取日志列表玩家数据
        public CPlayerGameLog ReadGameLogList()
        {
            string json = ReadData(GameLogListPath + CheckIsLogin());
            CPlayerGameLog Player_ = JsonMapper.ToObject<CPlayerGameLog>(json);
            return Player_;
        }
        public CPlayerGameShopLog ReadGameShopLog() {
            string json = ReadData(GameShopPath + CheckIsLogin());
            CPlayerGameShopLog Player_ = JsonMapper.ToObject<CPlayerGameShopLog>(json);
            return Player_;
        }

        //读取玩家 新手引导 成就 日常任务
		public CNewbieGuideProgress ReadNewbieGuideProgress()
		{
            string json = ReadData(NewbieGuidePath + CheckIsLogin());
			CNewbieGuideProgress progress = JsonMapper.ToObject<CNewbieGuideProgress>(json);
			return progress;	
		}

		/// <summary>
		/// JSON object keys are strings, so they are parsed back to int here. int.Parse throws on a
		/// non-numeric key. Keys such as "01" and "1" both become 1, and only the first one seen is
		/// kept.
		/// </summary>
		public Dictionary<int, CAchievementCompleteData> ReadAchievementData()
		{
            string json = ReadData(AchievementPath + CheckIsLogin());
			Dictionary<string, CAchievementCompleteData> all_achievement = JsonMapper.ToObject<Dictionary<string, CAchievementCompleteData>>(json);
			
			// Returns null when the stored JSON maps to null and not to an object.
			if(all_achievement == null)return null;
			Dictionary<int, CAchievementCompleteData> t = new Dictionary<int, CAchievementCompleteData>();
			foreach(KeyValuePair<string, CAchievementCompleteData> kvp in all_achievement)
			{
				int key = int.Parse(kvp.Key);
				if (!t.ContainsKey(key))
				{
					t.Add(key, kvp.Value);
				}
			}
			return t;
		}
		
	   
		/// <summary>
		/// Uses the same string-to-int key conversion as ReadAchievementData, with the same throw
		/// on bad keys and the same first-wins rule for duplicates.
		/// </summary>
		public Dictionary<int, CDayTaskCompleteData> ReadDayTaskData()
		{
            string json = ReadData(DayTaskPath + CheckIsLogin());
			Dictionary<string, CDayTaskCompleteData> daytask = JsonMapper.ToObject<Dictionary<string, CDayTaskCompleteData>>(json);
			if(daytask == null)return null;
			Dictionary<int, CDayTaskCompleteData> t = new Dictionary<int, CDayTaskCompleteData>();
			foreach(KeyValuePair<string, CDayTaskCompleteData> kvp in daytask)
			{
				int key = int.Parse(kvp.Key);
				if (!t.ContainsKey(key))
				{
					t.Add(key, kvp.Value);
				}
			}
			return t;
		
		}
		
		public CPlayerSceneProgress ReadSceneProgressData()
		{
            string json = ReadData(SceneProgressPath + CheckIsLogin());
			CPlayerSceneProgress progress = JsonMapper.ToObject<CPlayerSceneProgress>(json);
			return progress;	
		}
        public CTangSengData ReadCrystalData()
        {
            string json = ReadData(CrystalDataPath + CheckIsLogin());
            CTangSengData crystalData = JsonMapper.ToObject<CTangSengData>(json);
            return crystalData;
        }
        /// <summary>
        /// Returns the stored JSON text as it is; it is not deserialized into a string value.
        /// </summary>
        public string ReadLastIOSOrderIds() {
            string json = ReadData(LastIosOrderIds + CheckIsLogin());
            return json;
        }
        /// <summary>
        /// Ids are stored as dictionary keys, so the queue is rebuilt from the keys of the map that
        /// WriteLastOrderIds wrote.
        /// </summary>
        public Queue<string> ReadLastOrderIds() {
            string json = ReadData(LastOrderIds + CheckIsLogin());
            return new Queue<string>(JsonMapper.ToObject<Dictionary<string, string>>(json).Keys);
        }
        //删除保存的日志文件
        public void DeleteLogFile(int index)
		{
            // Deletes one game-log file for the current suffix. A missing file is ignored.
            FileInfo localFile = new FileInfo(GameLogPath + index + CheckIsLogin());
			 if (localFile.Exists)
			 {
				 localFile.Delete();
			 }
		}

		/// <summary>
		/// Removes the daily-task file. The next ReadDayTaskData then recreates it from
		/// CDayTaskDataManager's defaults.
		/// </summary>
		public void DeleteDayFile()
		{
            FileInfo localFile = new FileInfo(DayTaskPath + CheckIsLogin());
			 if (localFile.Exists)
			 {
				 localFile.Delete();
			 }
		}
        private void DeleteFile(string path)
        {
            FileInfo localFile = new FileInfo(path);
            if (localFile.Exists)
            {
                localFile.Delete();
            }
        }

        /// <summary>
        /// Only checks whether the file exists. Unlike ReadData, it never creates a file.
        /// </summary>
        private bool IsFileExist(string path)
        {
            FileInfo localFile = new FileInfo(path);
            if (!localFile.Exists)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// The version file has no suffix, so the answer is the same for both login kinds.
        /// </summary>
        public bool IsVesionExist()
        {
            return IsFileExist(GameVesionPath);
        }

        /// <summary>
        /// Returns -1 when there is no log-list file, 1 when logs are left to read, and 0 when the
        /// reader has caught up and the current file is empty. With read 2 and write 4 it returns
        /// 1. With read 4 and write 4 and an empty log 4, it returns 0.
        /// </summary>
        public int IsHaveGameLog()
        {
            // The check comes first because ReadGameLogList would otherwise create the list file
            // and the -1 case could never be reached.
            if (IsFileExist(GameLogListPath + CheckIsLogin()))
            {
                CPlayerGameLog plog = ReadGameLogList();
                if (plog.CurReadLogIndex < plog.CurWriteLogIndex)
                {
                    return 1;
                }
                else
                {
                    // If the log file at the read index is missing, reading it creates an empty
                    // one, so this path returns 0.
                    CGameLogManager log_ = ReadGameLog(plog.CurReadLogIndex);
                    if (log_.LogList.Count > 0)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            else {

                return -1;
            }
        }
        //判断玩家文件是否存在
        public bool isPlayerFileExist()
        {
            return IsFileExist(PlayerPath + CheckIsLogin());
        }

        //判断成就文件是否存在
        public bool isAchievementFileExist()
        {
            return IsFileExist(AchievementPath + CheckIsLogin());
        }
        //判断关卡进度文件是否存在
        public bool isProgressFileExist()
        {
            return IsFileExist(SceneProgressPath + CheckIsLogin());
        }

        //读取文件数据
        private string ReadData(string path)
        {
            // A missing file is not an error here: CreateFile writes defaults and returns their
            // JSON.
            FileInfo localFile = new FileInfo(path);
            if (!localFile.Exists)
            {
                Logger.e("文件不存在");
                return CreateFile(path);
            }

            // The whole file is read in one pass into a buffer sized to the file's length.
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                CEnData data = new CEnData();
                byte[] bytes = new byte[fs.Length];
                fs.Read(bytes, 0, bytes.Length);
                fs.Close();

                // Text that decodes to empty is treated like a missing file. CreateFile overwrites
                // the file with defaults.
                string json = data.DeData(bytes);
                if (json != string.Empty)
                {
                    return json;
                }
                else
                {
                    //	创建文件并且初始化数据	
                    return CreateFile(path);
                }
            }

        }

        //创建文件并且初始化数据	
        string CreateFile(string path) {
            // Matches by exact string equality. Suffixed paths are compared using the suffix
            // current at this moment, so the login flag must not change between building the path
            // and this call. An unmatched path falls through to the game-log branch.
            if (path.Equals(GameVesionPath))
            {
                CVesionInfo data = new CVesionInfo();
                string json= WriteGameVesionData(data);
                return json;
            }
            else if (path.Equals(LastOrderIds + CheckIsLogin()))
            {
                Queue<string> orderIDs = new Queue<string>();
                string json= WriteLastOrderIds(orderIDs);
                return json;
            }
            else if(path.Equals(LastIosOrderIds + CheckIsLogin()))
            {
                string orderIDs = string.Empty;
                string json = WriteLastIosOrderIds(orderIDs);
                return json;

            }
            else if (path.Equals(PlayerPath + CheckIsLogin()))
            {
                CGameData data = new CGameData();
                string json = DataToJson(data);
                // Writes through WriteData directly, so a default player save gets no
                // LastLogoutTime stamp.
                WriteData(PlayerPath + CheckIsLogin(), json);
                return json;
            }
            else if (path.Equals(AchievementPath + CheckIsLogin()))
            {
                CAchievementDataManager data = new CAchievementDataManager();
                // The default achievement file is built from the list a new
                // CAchievementDataManager starts with.
                string json = WriteAchievementData(data.AchievementList_);
                return json;
            }
            else if (path.Equals(DayTaskPath + CheckIsLogin()))
            {
                CDayTaskDataManager data = new CDayTaskDataManager();
                string json = WriteDayTaskData(data.DayTaskList_);
                return json;
            }
            else if (path.Equals(GameLogListPath + CheckIsLogin()))
            {
                CPlayerGameLog data = new CPlayerGameLog();
                string json = WritePlayerGameLogList(data);
                return json;
            }
            else if (path.Equals(GameShopPath + CheckIsLogin()))
            {
                CPlayerGameShopLog data = new CPlayerGameShopLog();
                string json = WritePlayerGameShopLog(data);
                return json;
            }
            else if (path.Equals(NewbieGuidePath + CheckIsLogin()))
            {
                CNewbieGuideProgress data = new CNewbieGuideProgress();
                string json = WriteNewbieGuideProgress(data);
                return json;
            }
            else if(path.Equals(LoginDataPath))
            {
                CLastLoginData data = new CLastLoginData();
                string json = WriteLastLoginData(data);
                return json;
            }
            else if (path.Equals(SceneProgressPath + CheckIsLogin()))
            {
                CPlayerSceneProgress data = new CPlayerSceneProgress();
                string json = WriteSceneProgressData(data);
                return json;
            }
            else if (path.Equals(CrystalDataPath + CheckIsLogin()))
            {
                CTangSengData data = new CTangSengData();
                string json = WriteCrystalData(data);
                return json;
            }

            else
            {
                // Any path not listed above, including every indexed log file, is written as an
                // empty CGameLogManager at exactly that path.
                CGameLogManager data = new CGameLogManager();
                string json = WriteGameLogData(data, path);
                return json;
            }
        }
        //数据保存在本地 加密处理
        public string WriteLastLoginData(CLastLoginData data)
        {
            string json = JsonMapper.ToJson(data);
            WriteData(LoginDataPath, json);
            return json;
        }

        /// <summary>
        /// Returns the base path only. Callers must append the index and CheckIsLogin themselves to
        /// reach a real log file.
        /// </summary>
        public string GetGamelogPath() {
            return GameLogPath;
        }
        /// <summary>
        /// Writes to the given path unchanged, so the caller supplies the index and suffix.
        /// </summary>
        public string WriteGameLogData(CGameLogManager data,string path)
        {
            string json = JsonMapper.ToJson(data);
            WriteData(path, json);
            return json;
        }
        public string WriteGameVesionData(CVesionInfo data)
        {
            string json = JsonMapper.ToJson(data);
            WriteData(GameVesionPath, json);
            
            return json;
        }
        //保存玩家数据
        public void WritePlayerData(CGameData data)
        {
            // Sets LastLogoutTime on the caller's object to the local time, in the form 2000-01-31
            // 13:05:09, before serializing it. Unlike the other writers, it returns nothing.
            data.GetPlayerDeviceData().LastLogoutTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string json = DataToJson(data);
            WriteData(PlayerPath + CheckIsLogin(), json);

        }
        /// <summary>
        /// Converts int keys to strings for JSON, so 12 becomes "12". Distinct int keys give
        /// distinct strings, so Add cannot collide.
        /// </summary>
        public string WriteAchievementData(Dictionary<int, CAchievementCompleteData> data)
        {

            Dictionary<string, CAchievementCompleteData> t = new Dictionary<string, CAchievementCompleteData>();
            foreach (KeyValuePair<int, CAchievementCompleteData> kvp in data)
            {
                t.Add(kvp.Key.ToString(), kvp.Value);
            }

            string json = JsonMapper.ToJson(t);
            WriteData(AchievementPath + CheckIsLogin(), json);
            // Clearing the temporary map does not affect json, which was already produced.
            t.Clear();
            t = null;
            return json;
		}
		/// <summary>
		/// Uses the same key conversion and write as WriteAchievementData, but for the daily-task
		/// file.
		/// </summary>
		public string WriteDayTaskData(Dictionary<int, CDayTaskCompleteData> data)
		{
            Dictionary<string, CDayTaskCompleteData> t = new Dictionary<string, CDayTaskCompleteData>();
			foreach (KeyValuePair<int, CDayTaskCompleteData> kvp in data)
			{
				t.Add(kvp.Key.ToString(), kvp.Value);
			}
			
		   string json = JsonMapper.ToJson(t);
			WriteData(DayTaskPath + CheckIsLogin(), json);
			t.Clear();
			t = null;
			return json;
		}

        public string WriteCrystalData(CTangSengData data)
        {
            string json = JsonMapper.ToJson(data);
            WriteData(CrystalDataPath + CheckIsLogin(), json);
            return json;
        }

		public string WriteSceneProgressData(CPlayerSceneProgress progress)
		{
            string json = JsonMapper.ToJson(progress);
			WriteData(SceneProgressPath + CheckIsLogin(), json);
		    return json;	
		}
		public string WriteNewbieGuideProgress(CNewbieGuideProgress progress)
		{
            string json = JsonMapper.ToJson(progress);
            WriteData(NewbieGuidePath + CheckIsLogin(), json);
			return json;	
		}

        public string WritePlayerGameLogList(CPlayerGameLog progress)
        {
            string json = JsonMapper.ToJson(progress);
            WriteData(GameLogListPath + CheckIsLogin(), json);
            return json;
        }

        public string WritePlayerGameShopLog(CPlayerGameShopLog log)
        {
            string json = JsonMapper.ToJson(log);
            WriteData(GameShopPath + CheckIsLogin(), json);
            return json;
        }
        /// <summary>
        /// Serializes the value as a JSON string. ReadLastIOSOrderIds returns that JSON text, not
        /// the original value.
        /// </summary>
        private string WriteLastIosOrderIds(string value)
        {
            string json = JsonMapper.ToJson(value);
            WriteData(LastIosOrderIds + CheckIsLogin(), json);
            return json;
        }
        /// <summary>
        /// Each id is stored as both key and value. The queue ["A1","B2"] becomes
        /// {"A1":"A1","B2":"B2"}. A repeated id in the queue makes Add throw.
        /// </summary>
        public string WriteLastOrderIds(Queue<string> orderIDs)
        {
            Dictionary<string, string> t = new Dictionary<string, string>();
            foreach (string id in orderIDs)
            {
                t.Add(id, id);
            }
            string json = JsonMapper.ToJson(t);
            WriteData(LastOrderIds + CheckIsLogin(), json);
            t.Clear();
            t = null;
            return json;
        }

        //写文件
        private void WriteData(string path, string Data)
        {
            // FileMode.Create replaces any existing file, so each write stores the full encoded
            // text from CEnData.EnData.
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
            {
                CEnData data = new CEnData();
                byte[] bytes = data.EnData(Data);
                fs.Write(bytes, 0, bytes.Length);
                fs.Close();
            }

        }

        //转换成Json数据
        private string DataToJson(CGameData data)
        {
            return JsonMapper.ToJson(data);
        }

        //读取数据
        private CGameData JsonToData(string json)
        {
            return JsonMapper.ToObject<CGameData>(json);
        }
    }

    /// <summary>
    /// The constructor creates the list, so a newly built instance never holds a null list.
    /// </summary>
    public class CGameVesionData
    {
        public List<CVesionInfo> VesionInfoList;
        public CGameVesionData()
        {
            VesionInfoList = new List<CVesionInfo>();
        }
    }
    //这个文件来记录当前版本号 version 对比服务器上的版本号 结果来确定要不要下载文件
    public class CVesionInfo
    {
        /// <summary>
        /// A missing version file is created with these defaults: an empty vesion, IsAllDownload
        /// false and datacount 0.
        /// </summary>
        public string vesion = string.Empty;
        public bool IsAllDownload = false;
        public int datacount;
        public CVesionInfo()
        {
        }
    }
    //每次退出时把账号信息存在这里  用于点击主页 快速登录功能调用
    public class CLastLoginData
    {
        /// <summary>
        /// The login-data file has no suffix, so the last login is shared by both login kinds. A
        /// missing file reads back as false and 0.
        /// </summary>
        public bool IsLoginNetEase = false;
        public int UserID = 0;
        public CLastLoginData()
        {
            IsLoginNetEase = false;
            UserID = 0;
        }
    
    }
}
