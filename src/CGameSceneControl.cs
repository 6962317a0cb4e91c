/*
 * Runs one battle from a single shared instance. StartGame resets the battle state, registers
 * event listeners, and builds the paths, the resource lists, the battle log data and an optional
 * random boss. It then starts a callback chain that downloads tower, crystal, tower-box, nature
 * and buff bundles one after another. When the last buff bundle arrives, the chain places the
 * fortress, scene, tower boxes, nature obstacles and uncovered hidden towers, and attaches
 * CBattleManager. Placing the first tower starts enemy spawning, and destroying nature reveals
 * hidden towers and goods. The battle ends on fortress destruction or the last wave (victory) or
 * crystal destruction (defeat), and EndGame must then undo listeners, lists and roots before the
 * next StartGame.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Calratec;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;


/// <summary>
/// Per-battle state lives on this one shared instance, so every field set during a battle persists
/// until EndGame or the next InitSceneData resets it.
/// </summary>
public class CGameSceneControl : ISingleton<CGameSceneControl> {
	/// <summary>
	/// Needs a GameRoot object in the loaded scene; InitRoot reads SceneObj_.transform, so a
	/// missing GameRoot fails right here in the constructor.
	/// </summary>
	public CGameSceneControl() {
		SceneObj_ = GameObject.Find("GameRoot");
		InitRoot();
	}
	public GameObject SceneObj_;

	private Transform NatureRoot_;
	public Transform TowerRoot_;
	private Transform TowerBoxRoot_;
	private Transform EnemyRoot_;
	private Transform SceneRoot_;
	private Transform CrystalRoot_;
	private Transform RoadRoot_;

	private CBattleManager Manager_;

	/// <summary>
	/// Spendable gold for building and upgrading; AddGold and DelGold change it through the backing
	/// field and broadcast the new amount to the UI.
	/// </summary>
	public int iGold {
		get{ return (int)iGold_;}
		set{ iGold_ = (ObscuredInt)value;}
	}
	/// <summary>
	/// Running total of gold earned in the battle, kept apart from iGold; AddGetGold raises it
	/// without touching spendable gold.
	/// </summary>
	public int GetGold {
		get{ return (int)getGold_;}
		set{ getGold_ = (ObscuredInt)value;}
	}
	/// <summary>
	/// Current speed code as passed to SetGameSpeed (2, 1, 0 or -1), which maps it onto
	/// Time.timeScale.
	/// </summary>
	public int iGameSpeed {
		get{ return (int)iGameSpeed_;}
		set{ iGameSpeed_ = (ObscuredInt)value;}
	}
	/// <summary>
	/// Advanced only by NextWave, which clamps it to SceneData_.MaxWave.
	/// </summary>
	public int iWave {
		get{ return (int)iWave_;}
		set{ iWave_ = (ObscuredInt)value;}
	}
	public int iRoadLength {
		get{ return (int)iRoadLength_;}
		set{ iRoadLength_ = (ObscuredInt)value;}
	}
	public int CrystalExp_ {
		get{ return (int)crystalExp_;}
		set{ crystalExp_ = (ObscuredInt)value;}
	}
	/// <summary>
	/// Skill energy, capped at MaxEnergyNumber by AddEnergyNum and lowered by UseEnergy; both
	/// broadcast the new count.
	/// </summary>
	public ObscuredInt EnergyNumber_{
		get{ return energyNumber_;}
		set{ energyNumber_ = value;}
	}
	private ObscuredInt iGold_;
	private ObscuredInt getGold_;
	private ObscuredInt iGameSpeed_ = 1;
	private ObscuredInt iWave_ = 0;
	private ObscuredInt iRoadLength_;
	private ObscuredInt crystalExp_;
	public ObscuredFloat fStartTime_;
	/// <summary>
	/// Speed saved by SetGameSpeed just before it changes speed, so ResumsGameSpeed can restore it;
	/// only one level is kept, so two changes in a row lose the first saved speed.
	/// </summary>
	private int GameSpeed_;
	public ObscuredBool IsBattleWin_;
	public EMedalType BattleWinType_ = EMedalType.EN_MEDAL_NONE;
	/// <summary>
	/// Counts hidden time drops revealed by CreateHiddenGoods; read back through GetOpenHiddenTime
	/// and reset by InitSceneData.
	/// </summary>
	private int GetHiddenTimeNumber_ = 0;
	public List<CBuffData> BuffDataList_ = new List<Calratec.CBuffData>();
	public CSceneData SceneData_;
	/// <summary>
	/// Road index to its list of path points with orientation flags, filled by InitPath and cleared
	/// by EndGame; Dictionary.Add throws on a repeated road index, so InitPath must not run twice
	/// without a clear between.
	/// </summary>
	public Dictionary<int,List<CScenePath>> AllPathDic = new Dictionary<int, List<CScenePath>>();
	/// <summary>
	/// One flag per level task, set in WinBattle when that task ends complete and passed to the
	/// saved level progress.
	/// </summary>
	public bool[] TaskListData = new bool[3];
	/// <summary>
	/// Cells covered by nature obstacles; InitHiddenTower skips these, so towers hidden under
	/// nature appear only once the obstacle is destroyed.
	/// </summary>
	public List<int> NatureStatusList_ = new List<int>();
	/// <summary>
	/// Cell index to its tower box; holds the map's tower cells plus boxes made under nature, and
	/// is used to hide a box when a tower is placed and show it again when one is removed.
	/// </summary>
	public Dictionary<int,CTowerBoxAciton> TowerBoxList = new Dictionary<int, CTowerBoxAciton>();
	/// <summary>
	/// Tower ID to number of kills, bumped by AddTowerKillNumber and read by GetTowerKillEnemyById.
	/// </summary>
	private Dictionary<int,int> TowerAttackEnmeyList = new Dictionary<int, int>();
	public Dictionary<int,int> NatureDestroyList = new Dictionary<int, int>();
	public List<string> NatureResourceList_ = new List<string>();
	/// <summary>
	/// Each resource counter starts at -1 because its download step increments before indexing, so
	/// the first step reads entry 0.
	/// </summary>
	private int NatureResourceCount_ = -1;
	public List<CObjectResource> TowerResourceList_ = new List<CObjectResource>();
	private int TowerResourceCount_ = -1;
	public List<string> BuffResourceList_ = new List<string>();
	private int BuffResourceCount_ = -1;
	public List<int> SelectTowerList_;
	public List<int> RandomTowerList_;
	private ObscuredInt energyNumber_;
	public ObscuredInt MaxEnergyNumber;
	/// <summary>
	/// Wave index that received the random boss, or -1 when none; EndGame uses it to take the boss
	/// back out of the shared SceneData_.
	/// </summary>
	private ObscuredInt RandomWave = -1;
	/// <summary>
	/// Tower ID to skill time, seeded by InitSceneData with -100 for each tower usable in this
	/// battle.
	/// </summary>
	public Dictionary<int,float> TowerSkillTimeList = new Dictionary<int, float>();

	public CBattleData BattleData;
	/// <summary>
	/// Matches by prefab name only, so templates sharing one prefab are downloaded once.
	/// </summary>
	public bool IsContainsTowerResource(string name)
	{
		for(int i = 0; i < TowerResourceList_.Count; i++)
		{
			if(TowerResourceList_ [i].towerprefab == name)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// True once energy reaches or exceeds the cap; equality counts as full.
	/// </summary>
	public bool IsEnergyMax()
	{
		if(EnergyNumber_ < MaxEnergyNumber)
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// Returns early while the roots exist, so repeated calls do nothing; EndGame nulls SceneRoot_
	/// so the next call rebuilds all seven roots under GameRoot.
	/// </summary>
	public void InitRoot()
	{
		if(SceneRoot_ != null)
		{
			return;
		}
		GameObject SceneRoot = new GameObject("SceneRoot");
		SceneRoot.transform.parent = SceneObj_.transform;
		GameObject NatureRoot = new GameObject("NatureRoot");
		NatureRoot.transform.parent = SceneObj_.transform;
		GameObject TowerRoot = new GameObject("TowerRoot");
		TowerRoot.transform.parent = SceneObj_.transform;
		GameObject TowerBoxRoot = new GameObject("TowerBoxRoot");
		TowerBoxRoot.transform.parent = SceneObj_.transform;
		GameObject EnemyRoot = new GameObject("EnemyRoot");
		EnemyRoot.transform.parent = SceneObj_.transform;
		GameObject CrystalRoot = new GameObject("CrystalRoot");
		CrystalRoot.transform.parent = SceneObj_.transform;
		GameObject RoadRoot = new GameObject("RoadRoot");
		RoadRoot.transform.parent = SceneObj_.transform;
		this.SceneRoot_ = SceneRoot.transform;
		this.NatureRoot_ = NatureRoot.transform;
		this.TowerRoot_ = TowerRoot.transform;
		this.TowerBoxRoot_ = TowerBoxRoot.transform;
		this.EnemyRoot_ = EnemyRoot.transform;
		this.CrystalRoot_ = CrystalRoot.transform;
		this.RoadRoot_ = RoadRoot.transform;
	}
	private void InitSceneData()
	{
		// These three listeners are removed only in EndGame, which keeps each StartGame paired
		// with one EndGame.
		Messenger.AddListener<bool,int>(OnUpgradeOrDestroyHandleEvent, ESystemEventType.EN_UPGRADE_DESTROY_TOWER);
		Messenger.AddListener<CObject>(OnFortnessDestroyHandleEvent, EBossEventType.EN_FORTRESS_DELETE_ACTION);
		Messenger.AddListener<CObject>(OnCrystalDestroyHandleEvent, ECrystalEventType.EN_CRYSTAL_DELETE_ACTION);
		// Clearing the start flag makes the first CreateTower start enemy spawning and makes
		// OnNatureDestroy ignore destruction until then.
		CGlobleConfig.isStartGame_ = false;
		iGold_ = SceneData_.GetGold;
		GetGold = 0;
		iWave_ = 0;
		iGameSpeed_ = 1;
		GameSpeed_ = 1;
		iRoadLength = SceneData_.RoadLength_;
		Time.timeScale = 1;
		BuffResourceCount_ = -1;
		EnergyNumber_ = 0;
		RandomWave = -1;
		GetHiddenTimeNumber_ = 0;
		MaxEnergyNumber = CGameData.Instance().MaxEnergyNum;
		IsBattleWin_ = false;
		BattleWinType_ = EMedalType.EN_MEDAL_NONE;
		ISingleton<CSceneDataManager>.Instance().IsChoseSkill_ = false;
		ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_ = false;
		ISingleton<CSceneDataManager>.Instance().AddListen();
		// Paths and resource lists must be built here, before StartGame counts resources for
		// progress and starts the download chain.
		InitPath();
		InitTowerResourceData();
		InitNatureResourceData();
		BattleData = new CBattleData();
		// BattleData collects this battle's log, which WinGetTowerChip or FailBattle writes out at
		// the end.
		BattleData.SetCustomsInfo(SceneData_.ID,SceneData_.SceneID,SceneData_.SceneType.ToString(),DateTime.Now);
		// Runs after BattleData exists and before any wave spawns, so the boss entry is already in
		// its wave's enemy list.
		InitHiddenBoss();
		if(SceneData_.SceneID != 0)
		{
			ISingleton<CSystemSceneTaskDataManager>.Instance().InitData();
		}
		// Random-tower battles seed skill times from RandomTowerList_, others from
		// SelectTowerList_; both then add every hidden tower value, and ContainsKey keeps each ID
		// once.
		TowerSkillTimeList.Clear();
		if (SceneData_.isRandomTower == false) {
			for (int index = 0; index < SelectTowerList_.Count; index++) {
				if (TowerSkillTimeList.ContainsKey (SelectTowerList_ [index]) == false) {
					TowerSkillTimeList.Add (SelectTowerList_ [index], -100);
				}
			}
			foreach (var item in SceneData_.SceneMap_.HiddenTower) {
				if (SceneData_.ID == 0) {
					if (TowerSkillTimeList.ContainsKey (item.Value) == false) {
						TowerSkillTimeList.Add (item.Value, -100);
					}
				} else {
					if (TowerSkillTimeList.ContainsKey (item.Value) == false) {
						TowerSkillTimeList.Add (item.Value, -100);
					}
				}
			}
		} else {
			for (int index = 0; index < RandomTowerList_.Count; index++) {
				if (TowerSkillTimeList.ContainsKey (RandomTowerList_ [index]) == false) {
					TowerSkillTimeList.Add (RandomTowerList_ [index], -100);
				}
			}
			foreach (var item in SceneData_.SceneMap_.HiddenTower) {
				if (SceneData_.ID == 0) {
					if (TowerSkillTimeList.ContainsKey (item.Value) == false) {
						TowerSkillTimeList.Add (item.Value, -100);
					}
				} else {
					if (TowerSkillTimeList.ContainsKey (item.Value) == false) {
						TowerSkillTimeList.Add (item.Value, -100);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Outside transmit points, bIsHorizontal_ is true when a point's x equals the next point's x
	/// (the previous point's for the last one); e.g. (2,0,5) followed by (2,0,8) gives true,
	/// (2,0,5) then (4,0,5) gives false.
	/// </summary>
	public void InitPath()
	{
		for(int i = 0, count = SceneData_.SceneMap_.Road.RoadDic.Count; i < count; i++)
		{
			Calratec.CRoadList roadlist = SceneData_.SceneMap_.Road.RoadDic[i];
			List<CScenePath> pathlist = new List<CScenePath>();
			for(int j = 0; j < roadlist.list.Count; j++)
			{
				Calratec.CScenePath path = new Calratec.CScenePath();
				// Transmit points are matched by point index j and shared by all roads. The
				// point's position in TransmitPoints_ decides its flag: an even position flips the
				// previous point's flag, an odd position copies it. A transmit point at j = 0 has
				// no previous point to read.
				if(SceneData_.TransmitPoints_.Contains(j))
				{
					if(SceneData_.TransmitPoints_.IndexOf(j)%2 == 0)
					{
						path.bIsHorizontal_ = !pathlist[pathlist.Count-1].bIsHorizontal_;
					}
					else
					{
						path.bIsHorizontal_ = pathlist[pathlist.Count-1].bIsHorizontal_;
					}
				}
				else if(j<roadlist.list.Count-1)
				{
					if(roadlist.list[j].x == roadlist.list[j+1].x)
					{
						path.bIsHorizontal_ = true;
					}
					else
					{
						path.bIsHorizontal_ = false;
					}
				}
				else
				{
					if(roadlist.list[j-1].x == roadlist.list[j].x)
					{
						path.bIsHorizontal_ = true;
					}
					else
					{
						path.bIsHorizontal_ = false;
					}
				}
				// The stored position copies the map point's x, y and z unchanged; only the
				// orientation flag is derived.
				path.pos=new Vector3(roadlist.list[j].x,roadlist.list[j].y,roadlist.list[j].z);
				pathlist.Add(path);
			}
			AllPathDic.Add(i,pathlist);
		}
	}
	
	/// <summary>
	/// For map ID 0 the hidden tower value is divided by 100 before the template lookup, e.g. 1203
	/// looks up template 12; other maps use the value as it stands.
	/// </summary>
	private void InitTowerResourceData()
	{
		foreach(var item in SceneData_.SceneMap_.HiddenTower)
		{
			if(SceneData_.ID == 0)
			{
				Calratec.CTowerTemplete temple = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(item.Value/100);
				if(IsContainsTowerResource(temple.PrefabName_) == false)
				{
					CObjectResource TowerResource = new CObjectResource();
					TowerResource.towerid = temple.ID_;
					TowerResource.towerprefab = temple.PrefabName_;
					TowerResourceList_.Add(TowerResource);
				}
			}
			else
			{
				Calratec.CTowerTemplete temple = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(item.Value);
				if(IsContainsTowerResource(temple.PrefabName_) == false)
				{
					CObjectResource TowerResource = new CObjectResource();
					TowerResource.towerid = temple.ID_;
					TowerResource.towerprefab = temple.PrefabName_;
					TowerResourceList_.Add(TowerResource);
				}
			}
		}
	}
	/// <summary>
	/// Pairs a tower template ID with its prefab name; the ID picks the download flag and the name
	/// is the bundle to fetch.
	/// </summary>
	public class CObjectResource
	{
		public int towerid;
		public string towerprefab;
	}
	/// <summary>
	/// Each nature prefab name is listed once and unknown item IDs are skipped; the lair prefab is
	/// appended whenever the map has a nonzero enemy tower ID.
	/// </summary>
	private void InitNatureResourceData()
	{
		foreach(var item in SceneData_.SceneMap_.Nature)
		{
			Calratec.CNatureData temple = ISingleton<CNatureDataConfig>.Instance().GetNatureByItemID(item.Value);
			if(temple != null)
			{
				if(NatureResourceList_.Contains(temple.PrefabName) == false)
				{
					NatureResourceList_.Add(temple.PrefabName);
				}
			}
		}
		if (SceneData_.SceneMap_.EnemyTowerId != 0)
		{
			NatureResourceList_.Add("prefab_nature_lair");
		}
	}
	private void InitScene()
	{
		// The scene prefab name joins SceneID with the level padded to two digits, e.g. SceneID 3
		// and Level 7 give prefab_scene_307.
		CSceneAction sceneaction = new CSceneAction("prefab_scene_" + SceneData_.SceneID + SceneData_.Level.ToString("D2"), Vector3.zero, 1);
	    ISingleton<CSceneDataManager>.Instance().SceneAction_ = sceneaction;
		// The effect is placed 0.5 above the first point of every road; when GetAssetBundleObj
		// returned null, no effect is placed.
		UnityEngine.Object TransMit = ISingleton<CSceneResourceDataManager>.Instance().GetAssetBundleObj("Effects_chuansongzhen");
		for(int i = 0; i < SceneData_.SceneMap_.Road.RoadDic.Count; i++)
		{
			Vector3 position = new Vector3(SceneData_.SceneMap_.Road.RoadDic[i].list[0].x,SceneData_.SceneMap_.Road.RoadDic[i].list[0].y,SceneData_.SceneMap_.Road.RoadDic[i].list[0].z);
			if(TransMit != null)
			{
				GameObject NatureObject = (GameObject)GameObject.Instantiate(TransMit);
				NatureObject.transform.parent = SceneRoot_;
				NatureObject.transform.position = position+new Vector3(0,0.5f,0);
			}
		}
	}
	/// <summary>
	/// Places the fortress only for a positive cell index and a known nature config; its deletion
	/// event later ends the battle as a victory.
	/// </summary>
	private void InitFortRess()
	{
		if(SceneData_.SceneMap_.EnemyTowerIndex > 0)
		{
			Calratec.CNatureData Data = ISingleton<CNatureDataConfig>.Instance().GetNatureByItemID(SceneData_.SceneMap_.EnemyTowerId);
			if(Data != null)
			{
				Vector3 point = CGlobleConfig.GetRealPoint(SceneData_.SceneMap_.EnemyTowerIndex,true);
				CFortressAction fort = new CFortressAction(Data.PrefabName, Data, SceneData_.SceneMap_.EnemyTowerIndex, point, 1);
				ISingleton<CObjectDataManager>.Instance().AddAction(fort);
				ISingleton<CSceneDataManager>.Instance().FortressAction_ = fort;
			}
		}
	}
	private void InitNature()
	{
		// Map keys are cell indices stored as strings; int.Parse throws on a non-numeric key.
		foreach(var item in SceneData_.SceneMap_.Nature)
		{
			int index = int.Parse(item.Key);
			Vector3 point = CGlobleConfig.GetRealPoint(index,true);
			Calratec.CNatureData Data = ISingleton<CNatureDataConfig>.Instance().GetNatureByItemID(item.Value);
			if(Data != null)
			{
				CNatureAction nature = new CNatureAction(Data.PrefabName, Data, index, point, 1);
				ISingleton<CObjectDataManager>.Instance().AddAction(nature);
				
				// Footprint by size: 1 covers index, 2 adds index+1, 3 adds index-13, and 4 covers
				// index, index+1, index-13 and index-12. For example, size 4 at cell 40 covers 40,
				// 41, 27 and 28.
				switch(Data.Size)
				{
				case 1:
					NatureAddStatus(index);
					break;
				case 2:
					NatureAddStatus(index);
					NatureAddStatus(index+1);
					break;
				case 3:
					NatureAddStatus(index);
					NatureAddStatus(index-13);
					break;
				case 4:
					NatureAddStatus(index);
					NatureAddStatus(index-13);
					NatureAddStatus(index+1);
					NatureAddStatus(index-13+1);
					break;
				default:break;
				}
				
				// Hides every box under the obstacle; OnNatureDestroy later reads the same
				// footprint to reveal hidden towers and goods.
				this.SetTowerBoxActive(index,Data.Size,false, false);
			}
		}
	}
	
	/// <summary>
	/// Creates a box only for cells without one, so a map tower cell keeps the box InitTowerBox
	/// made; this relies on InitTowerBox running before InitNature.
	/// </summary>
	private void NatureAddStatus(int status)
	{
		if(NatureStatusList_.Contains(status) == false)
		{
			NatureStatusList_.Add(status);
		}
		if(TowerBoxList.ContainsKey(status) == false)
		{
			Vector3 point = CGlobleConfig.GetRealPoint(status,true);
			CTowerBoxAciton tower = new CTowerBoxAciton("prefab_tower_box",status, point, 1);
			ISingleton<CObjectDataManager>.Instance().AddAction(tower);
			if(TowerBoxList.ContainsKey(status) == false)
			{
				TowerBoxList.Add(status,tower);
			}
		}
	}
	
	/// <summary>
	/// Builds hidden towers on cells not covered by nature. Map ID 0 builds at level 3 using the
	/// value divided by 100 as template ID, while other maps build at level 1. Because CreateTower starts
	/// enemies when the game has not started, any such tower starts spawning during loading.
	/// </summary>
	private void InitHiddenTower()
	{
		foreach(var item in SceneData_.SceneMap_.HiddenTower)
		{
			int status = int.Parse (item.Key);
			if(NatureStatusList_.Contains(status) == false)
			{
				if(SceneData_.ID == 0)
				{
					CTowerData towerdata = new CTowerData ();
					towerdata.SetTemplete (ISingleton<CTowerTempleteConfig>.Instance ().GetTowerTempleteByItemID (item.Value/100));
					towerdata.templeteID=towerdata.GetTemplete().ID_;
					CreateTower (towerdata, status, 3);
				}
				else
				{
					CTowerData towerdata = new CTowerData ();
					towerdata.SetTemplete (ISingleton<CTowerTempleteConfig>.Instance ().GetTowerTempleteByItemID (item.Value));
					towerdata.templeteID=item.Value;
					CreateTower (towerdata, status, 1);
				}
			}
		}
	}
	/// <summary>
	/// A RandomBossNum of -1 disables the boss. The draw runs 0 to RandomBossNum-1, and only a draw
	/// below MaxWave adds one, e.g. RandomBossNum 20 with MaxWave 10 adds a boss on half the draws.
	/// </summary>
	private void InitHiddenBoss()
	{
		if(SceneData_.RandomBossNum == -1)
		{
			return;
		}
		int wave = UnityEngine.Random.Range(0,SceneData_.RandomBossNum);
		if(wave <= SceneData_.MaxWave-1)
		{
			RandomWave = (ObscuredInt)wave;
			CEnemyData bossData = new CEnemyData();
			// Random.Range with ints excludes the upper bound, so the boss ID is 501 or 502.
			bossData.ID = UnityEngine.Random.Range(501,503);
			int totalHp = 0;
			float totalTime = 0;
			// The boss takes the wave's total HP and appears after its total interval time. For
			// example, 10 enemies of 100 HP at 1.0 and 5 of 300 HP at 2.0 give 2500 HP and 20. The
			// wave needs at least one entry, since interval and road come from entry 0.
			for(int i = 0; i < SceneData_.EnemyList_[RandomWave].EnemyList.Count; i++)
			{
				totalHp += SceneData_.EnemyList_[RandomWave].EnemyList[i].Hp_ * SceneData_.EnemyList_[RandomWave].EnemyList[i].Amount_;
				totalTime += SceneData_.EnemyList_[RandomWave].EnemyList[i].IntervalTime_ * SceneData_.EnemyList_[RandomWave].EnemyList[i].Amount_;
			}
			bossData.Hp_ = totalHp;
			bossData.enemyTempleteId_ = bossData.ID;
			bossData.templete_ = ISingleton<CEnemyTempleteConfig>.Instance().GetEnemyTempleteByItemID(bossData.ID);
			bossData.IntervalTime_ = SceneData_.EnemyList_[RandomWave].EnemyList[0].IntervalTime_;
			bossData.IsGetEnergy_ = false;
			bossData.SilverCoin_ = 0;
			bossData.EnemyRoadId_ = SceneData_.EnemyList_[RandomWave].EnemyList[0].EnemyRoadId_;
			bossData.AppearTime_ = totalTime;
			bossData.Amount_ = 1;
			// This changes the shared SceneData_ wave list; EndGame undoes it by removing a
			// trailing RandomBoss entry.
			SceneData_.EnemyList_[RandomWave].EnemyList.Add(bossData);
		}
	}
	
	/// <summary>
	/// Ignored before the first tower is placed. Each covered cell is tried for a hidden tower and
	/// hidden goods, using the same footprint as InitNature.
	/// </summary>
	public void OnNatureDestroy(int index, int size)
	{
		if(CGlobleConfig.isStartGame_ == false)
		{
			return;
		}
		BattleData.DestroyNatureInfo ();
		ISingleton<CGameDataManager>.Instance().AddNatureHandleEvent();
		switch(size)
		{
		case 1:
			CreateHiddenTower(index);
			CreateHiddenGoods(index);
			break;
		case 2:
			CreateHiddenTower(index);
			CreateHiddenTower(index+1);
			CreateHiddenGoods(index);
			CreateHiddenGoods(index+1);
			break;
		case 3:
			CreateHiddenTower(index);
			CreateHiddenTower(index-13);
			CreateHiddenGoods(index);
			CreateHiddenGoods(index-13);
			break;
		case 4:
			CreateHiddenTower(index);
			CreateHiddenTower(index-13);
			CreateHiddenTower(index+1);
			CreateHiddenTower(index-13+1);
			CreateHiddenGoods(index);
			CreateHiddenGoods(index-13);
			CreateHiddenGoods(index+1);
			CreateHiddenGoods(index-13+1);
			break;
		default:break;
		}
		ISingleton<CSystemSceneTaskDataManager>.Instance().AnalysisTask();
		// The all-destroyed event fires when GetNatureCount returns exactly 1 here, after this
		// obstacle's towers and goods were spawned.
		if (ISingleton<CObjectDataManager>.Instance().GetNatureCount () == 1) {
			Messenger.Broadcast(ESystemEventType.EN_NATURE_DESTROY_ALL);
		}
	}
	/// <summary>
	/// Hidden towers revealed here are always level 1, and for map ID 0 the stored value is divided
	/// by 100 before lookup. The creation event is sent only for a positive returned template ID.
	/// </summary>
	public void CreateHiddenTower(int index)
	{
		string key = index.ToString();
		if(SceneData_.SceneMap_.HiddenTower.ContainsKey(key))
		{
			if(SceneData_.ID == 0)
			{
				CTowerData towerdata = new CTowerData ();
				int value = SceneData_.SceneMap_.HiddenTower [key];
				towerdata.SetTemplete (ISingleton<CTowerTempleteConfig>.Instance ().GetTowerTempleteByItemID (value/100));
				towerdata.templeteID=towerdata.GetTemplete().ID_;
				int templeteID = CreateTower (towerdata, index, 1);
				if(templeteID > 0)
				{
					Messenger.Broadcast<int>(ESystemEventType.EN_CREATE_EVENT_TOWER,templeteID);
				}
			}
			else
			{
				CTowerData towerdata = new CTowerData ();
				int value = SceneData_.SceneMap_.HiddenTower [key];
				towerdata.SetTemplete (ISingleton<CTowerTempleteConfig>.Instance ().GetTowerTempleteByItemID (value));
				towerdata.templeteID=towerdata.GetTemplete().ID_;
				int templeteID = CreateTower (towerdata, index, 1);
				if(templeteID > 0)
				{
					Messenger.Broadcast<int>(ESystemEventType.EN_CREATE_EVENT_TOWER,templeteID);
				}
			}
		}
	}
	public void CreateHiddenGoods(int index)
	{
		string key = index.ToString();
		if(SceneData_.SceneMap_.HiddenGoods.ContainsKey(key))
		{
			// Value 2 counts a time drop and broadcasts it at the cell, value 1 spawns goods item
			// 2 moved 0.5 toward negative z, and any other value spawns nothing.
			if(SceneData_.SceneMap_.HiddenGoods[key] == 2)
			{
				GetHiddenTimeNumber_ ++;
				Vector3 point = CGlobleConfig.GetRealPoint(index,true);
				Messenger.Broadcast<int,UnityEngine.Vector3>(ENatureEventType.EN_TIME_DROPOUT,1,point);
			}
			else if(SceneData_.SceneMap_.HiddenGoods[key] == 1)
			{
				CSceneGoodsData goodsdata = new CSceneGoodsData ();
			    goodsdata.ID = 2;
				goodsdata.InitData();
				Vector3 point = CGlobleConfig.GetRealPoint(index,true);
				point += new Vector3(0,0,-0.5f);
				CSceneGoodsAction goods = new CSceneGoodsAction(goodsdata.ResourcePrefab_, goodsdata, index, point, 1);
				ISingleton<CObjectDataManager>.Instance().AddAction(goods);
			}
		}
	}
	/// <summary>
	/// Compares towerid with the raw map value and counts only hidden-tower cells that hold a tower
	/// right now.
	/// </summary>
	public int GetOpenHiddenTower(int towerid)
	{
		int count = 0;
		foreach(var item in SceneData_.SceneMap_.HiddenTower)
		{
			if(item.Value == towerid)
			{
				if(ISingleton<CObjectDataManager>.Instance().isHaveTower(int.Parse(item.Key)))
					count++;
			}
		}
		return count;
	}
	public int GetOpenHiddenTime()
	{
		return GetHiddenTimeNumber_;
	}
	/// <summary>
	/// A cell listed twice creates two box actions, but only the first is kept in TowerBoxList.
	/// </summary>
	public void InitTowerBox()
	{
		for(int i = 0, count = SceneData_.SceneMap_.Tower.Count; i < count; i++)
		{
			Vector3 point = CGlobleConfig.GetRealPoint(SceneData_.SceneMap_.Tower[i],true);
			CTowerBoxAciton tower = new CTowerBoxAciton ("prefab_tower_box",SceneData_.SceneMap_.Tower[i], point, 1);
			ISingleton<CObjectDataManager>.Instance().AddAction(tower);
			if(TowerBoxList.ContainsKey(SceneData_.SceneMap_.Tower[i]) == false)
			{
				TowerBoxList.Add(SceneData_.SceneMap_.Tower[i],tower);
			}
		}
	}
	
	/// <summary>
	/// 设置笔筒是否隐藏
	/// </summary>
	/// <param name="id">Identifier.基点位置</param>
	/// <param name="type">笔筒占格类型，1 至 4</param>
	/// <param name="active">true显示笔筒，flase隐藏笔筒</param>
	public void SetTowerBoxActive(int id, int type, bool active, bool iscreate_tower = false)
	{
		// Cells without a box are skipped. With iscreate_tower set, only the base cell's box gets
		// SetTower, whatever the size; CreateTower passes size 1, so only the tower's own cell is
		// hidden.
		switch(type)
		{
		case 1:
			if(TowerBoxList.ContainsKey(id) == true)
			{
				TowerBoxList[id].SetActive(active);
			}
			break;
		case 2:
			if(TowerBoxList.ContainsKey(id) == true)
			{
				TowerBoxList[id].SetActive(active);
			}
			if(TowerBoxList.ContainsKey(id+1) == true)
			{
				TowerBoxList[id+1].SetActive(active);
			}
			break;
		case 3:
			if(TowerBoxList.ContainsKey(id) == true)
			{
				TowerBoxList[id].SetActive(active);
			}
			if(TowerBoxList.ContainsKey(id-13) == true)
			{
				TowerBoxList[id-13].SetActive(active);
			}
			break;
		case 4:
			if(TowerBoxList.ContainsKey(id) == true)
			{
				TowerBoxList[id].SetActive(active);
			}
			if(TowerBoxList.ContainsKey(id-13) == true)
			{
				TowerBoxList[id-13].SetActive(active);
			}
			if(TowerBoxList.ContainsKey(id+1) == true)
			{
				TowerBoxList[id+1].SetActive(active);
			}
			if(TowerBoxList.ContainsKey(id-13+1) == true)
			{
				TowerBoxList[id-13+1].SetActive(active);
			}
			break;
		default:break;
		}
		if(iscreate_tower == true)
		{
			if(TowerBoxList.ContainsKey(id) == true)
			{
				TowerBoxList[id].SetTower();
			}
		}
	}
	
	/// <summary>
	/// Builds the crystal only for a positive cell. It becomes CSceneDataManager.CrystalAction_,
	/// whose HP WinBattle reads for the medal, and its deletion event ends the battle as a defeat.
	/// </summary>
	public void InitCrystal()
	{
		int point = SceneData_.SceneMap_.Crystal;
		if(point > 0)//如果需要初始化
		{
			int id = SceneData_.SceneMap_.Crystaltype;
			Vector3 vPoint = Vector3.zero;
			vPoint = CGlobleConfig.GetRealPoint(point,true);
			CCrystalAction Crystal = new CCrystalAction ("prefab_Crystal",10, point, CGameData.Instance().GetCrystalData(), vPoint);
			ISingleton<CSceneDataManager>.Instance().CrystalAction_ = Crystal;
			ISingleton<CObjectDataManager>.Instance().AddAction(Crystal);
		}
	}
	/// <summary>
	/// Returns -1 without building or charging when the level-1 price exceeds gold, e.g. 80 gold
	/// against a price of 100; equal amounts build. Gold is charged after the tower exists, using
	/// the template of the data passed in.
	/// </summary>
	public int CreateNewTower(CTowerData data, int index, int level = 1)
	{
		if(data.GetTemplete ().CreatPrice_0_ > iGold)
		{
			return -1;
		}
		int templeteID = CreateTower(data,index,level);
		DelGold((int)data.GetTemplete().CreatPrice_0_);
		ISingleton<CGameDataManager>.Instance().AddTowerHandleEvent();
		ISingleton<CSystemSceneTaskDataManager>.Instance().AnalysisTask();
		return templeteID;

	}

	/// <summary>
	/// Starts enemy spawning on the first tower of a battle and hides the cell's box. It then
	/// builds the action matching templeteID at the cell position moved 0.7 toward negative z, and
	/// returns that template ID after recording it in BattleData.
	/// </summary>
	private int CreateTower(CTowerData data, int index, int level) {
		if(CGlobleConfig.isStartGame_ == false)
		{
			ISingleton<CGameSceneControl>.Instance().StartEnemyCome();
			CGlobleConfig.isStartGame_ = true;
		}
		SetTowerBoxActive(index,1,false, true);
		Vector3 point = CGlobleConfig.GetRealPoint(index,true);
		point += new Vector3(0,0,-0.7f);
		// Template ID 0 stands for a random tower: an entry of RandomTowerList_ is drawn and the
		// method calls itself with it, so the returned ID is the drawn one. RandomTowerList_ must
		// not be empty.
		if (data.templeteID == 0)
		{
			int rand = UnityEngine.Random.Range(0,RandomTowerList_.Count);
			CTowerData towerdata = new CTowerData ();
			towerdata.SetTemplete (ISingleton<CTowerTempleteConfig>.Instance ().GetTowerTempleteByItemID (RandomTowerList_[rand]));
			towerdata.templeteID=RandomTowerList_[rand];
			return CreateTower(towerdata,index,level);
		}
		// IDs outside 1 to 25 build nothing but are still recorded in BattleData and returned.
		if(data.templeteID == 1)//两尾猴王
		{
			data.InitWuKong();
			CWuKongTowerAction wukong = new CWuKongTowerAction (data, point, level,2);
			wukong.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(wukong);
		}
		else if(data.templeteID == 2)//白龙马
		{
			data.InitLongMa();
			CLongMaTowerAction longma = new CLongMaTowerAction (data, point, level,2);
			longma.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(longma);
		}
		else if(data.templeteID == 3)//猪八戒
		{
			data.InitBajie();
			CBaJieTowerAction bajie = new CBaJieTowerAction (data, point, level,2);
			bajie.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(bajie);
		}
		else if(data.templeteID == 4)//沙僧
		{
			data.InitShaHeShang();
			CShaHeShangTowerAction sha = new CShaHeShangTowerAction (data, point, level,2);
			sha.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(sha);
		}
		else if(data.templeteID == 5)//黄袍怪
		{
			data.InitHuangPao();
			CHuangPaoTowerAction huangpao = new CHuangPaoTowerAction (data, point, level,2);
			huangpao.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(huangpao);
		}
		else if(data.templeteID == 6)//文殊菩萨
		{
			CWenShuTowerAction wenshupusa = new CWenShuTowerAction (data, point, level,2);
			wenshupusa.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(wenshupusa);
		}
		else if(data.templeteID == 7)//蜘蛛精
		{
			CZhiZhuTowerAction zhizhujing = new CZhiZhuTowerAction (data, point, level,2);
			zhizhujing.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(zhizhujing);
		}
		else if(data.templeteID == 8)//太白金星
		{
			CTaiBaiTowerAction taibaijinxing = new CTaiBaiTowerAction (data, point, level);
			taibaijinxing.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(taibaijinxing);
		}
		else if(data.templeteID == 9)//金银
		{
			data.InitJinYin();
			CJinYinTowerAction jingying = new CJinYinTowerAction (data, point, level,2);
			jingying.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(jingying);
		}
		else if(data.templeteID == 10)//黑熊
		{
			data.InitHeiXiong();
			CHeiXiongJingTowerAction heixiongjing = new CHeiXiongJingTowerAction (data, point, level,2);
			heixiongjing.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(heixiongjing);
		}
		else if(data.templeteID == 11)//白骨
		{
			data.InitHongHaiEr();
			CBaiGuTowerAction baigu = new CBaiGuTowerAction (data, point, level,2);
			baigu.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(baigu);
		}
		else if(data.templeteID == 12)//红孩儿
		{
			data.InitHongHaiEr();
			CHongHaiErTowerAction hongharui = new CHongHaiErTowerAction (data, point, level,2);
			hongharui.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(hongharui);
		}
		else if(data.templeteID == 13)//土地公公
		{
			CTuDiGongTowerAction tudigongong = new CTuDiGongTowerAction (data, point, level,2);
			tudigongong.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(tudigongong);
		}
		else if(data.templeteID == 14)//弥乐佛
		{
			CMiLeFoTowerAction milefo = new CMiLeFoTowerAction (data, point, level,2);
			milefo.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(milefo);
		}
		else if(data.templeteID == 15)//财神爷
		{
			CCaiShenTowerAction caishenye = new CCaiShenTowerAction (data, point, level,2);
			caishenye.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(caishenye);
		} 
		else if(data.templeteID == 16)//孔雀
		{
			CKongQueTowerAction kongque = new CKongQueTowerAction (data, point, level,2);
			kongque.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(kongque);
		}
		else if(data.templeteID == 17)//铁扇公主
		{
			CTieShanTowerAction tieshangongzhu = new CTieShanTowerAction (data, point, level,2);
			tieshangongzhu.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(tieshangongzhu);
		}
		else if(data.templeteID == 18)//大鹏
		{
			CDaPengTowerAction dapeng = new CDaPengTowerAction (data, point, level,2);
			dapeng.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(dapeng);
		}
		else if(data.templeteID == 19)//狐狸精
		{
			CHuLiJingTowerAction huli = new CHuLiJingTowerAction (data, point, level,2);
			huli.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(huli);
		}
		else if(data.templeteID == 20)//哪吒
		{
			data.InitNeZha();
			CNeZhaTowerActioncs neza = new CNeZhaTowerActioncs (data, point, level,2);
			neza.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(neza);
		}
		else if(data.templeteID == 21)//牛魔王
		{
			CNiuMoWangTowerAction niumowang = new CNiuMoWangTowerAction (data, point, level);
			niumowang.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(niumowang);
		}
		
		else if(data.templeteID == 22)//雷震子
		{
			CLeiZhenZiTowerAction leizhenzi = new CLeiZhenZiTowerAction (data, point, level,2);
			leizhenzi.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(leizhenzi);
		}
		else if(data.templeteID == 23)//二郎神
		{
			CErLangShenTowerAction erlangshen = new CErLangShenTowerAction (data, point, level,2);
			erlangshen.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(erlangshen);
		}
		else if(data.templeteID == 24)//嫦娥
		{
			CChangETowerAction changE = new CChangETowerAction (data, point, level,2);
			changE.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(changE);
		}
		else if(data.templeteID == 25)//观音
		{
			CGuanYinTowerAction guanyin = new CGuanYinTowerAction (data, point, level,2);
			guanyin.StatusIndex = index;
			ISingleton<CObjectDataManager>.Instance().AddAction(guanyin);
		}
		BattleData.CreateTower ( data.templeteID);
		
		return data.templeteID;
	}
	/// <summary>
	/// Raises the upgrade or destroy handle event event.
	/// </summary>
	/// <param name="flag">If set to <c>true</c>Destroy else Upgrade.</param>
	/// <param name="index">Index.</param>
	public void OnUpgradeOrDestroyHandleEvent(bool flag ,int index)
	{
		// Does nothing except re-run task analysis when no tower action sits at the index.
		CTowerAction action = ISingleton<CObjectDataManager>.Instance().GetActionByIndex(index);
		if(action != null)
		{
			if(flag == false)
			{
				// Upgrades only below level 3. The charge is read from Level_ after
				// OnUpgradeTower, so a tower now at level 2 costs CreatPrice_1_ and one at level 3
				// costs CreatPrice_2_.
				if(action.Level_ < 3)
				{
					ISingleton<CGameDataManager>.Instance().UpgradeTowerHandleEvent();
					action.OnUpgradeTower();
					if(action.Level_ == 2)
					{
						DelGold((int)action.Data.GetTemplete().CreatPrice_1_);
					}
					else if(action.Level_ == 3)
					{
						DelGold((int)action.Data.GetTemplete().CreatPrice_2_);
					}
					BattleData.UpgradeTower ();
				}
			}
			else
			{
				ISingleton<CGameDataManager>.Instance().DeleteTowerHandleEvent();
				action.OnDestroyTower();
				// Destroying refunds half of everything spent to reach the current level, cast to
				// int before halving. For example, prices 100 and 155 at level 2 give 255/2 = 127.
				// The refund is dropped at the tower's position through EN_TOWER_DROPOUT rather
				// than added to gold here.
				float value = 0;
				if(action.Level_ == 3)
				{
					value = action.Data.GetTemplete().CreatPrice_0_ + action.Data.GetTemplete().CreatPrice_1_ + action.Data.GetTemplete().CreatPrice_2_;
				}
				else if(action.Level_ == 1)
				{
					value = action.Data.GetTemplete().CreatPrice_0_;
				}
				else if(action.Level_ == 2)
				{
					value = action.Data.GetTemplete().CreatPrice_0_ + action.Data.GetTemplete().CreatPrice_1_;
				}
				Messenger.Broadcast<int,Vector3>(ENatureEventType.EN_TOWER_DROPOUT,(int)value/2,action.initPosition);
				// Shows the cell's box again so another tower can be placed there.
				SetTowerBoxActive(index,1,true, false);
				BattleData.DestroyTower ();
			}
		}
		ISingleton<CSystemSceneTaskDataManager>.Instance().AnalysisTask();
	}
	/// <summary>
	/// Advances through TowerResourceList_ one bundle per call; the completion callback calls back
	/// here, and past the end the chain moves on to the crystal. The last argument is true for
	/// tower IDs above 4 except 6, 8, 14, 16, 19 and 20, e.g. 12 gives true and 6 or 3 gives false.
	/// </summary>
	private void DownLoadTowerResource()
	{
		TowerResourceCount_ ++;
		if(TowerResourceCount_ < TowerResourceList_.Count)
		{
			if (TowerResourceList_ [TowerResourceCount_].towerid > 4 && TowerResourceList_ [TowerResourceCount_].towerid != 6 &&
			    TowerResourceList_ [TowerResourceCount_].towerid != 8 && TowerResourceList_ [TowerResourceCount_].towerid != 14 &&
			    TowerResourceList_ [TowerResourceCount_].towerid != 16 && TowerResourceList_ [TowerResourceCount_].towerid != 19 &&
			    TowerResourceList_ [TowerResourceCount_].towerid != 20) {
				CDownLoadResources.Instance ().AssetBundleDownload (TowerResourceList_ [TowerResourceCount_].towerprefab,OnTowerResourceComplete,true);
			}
			else
			{
				CDownLoadResources.Instance ().AssetBundleDownload (TowerResourceList_ [TowerResourceCount_].towerprefab,OnTowerResourceComplete,false);
			}
		}
		else
		{
			InitCrystalRescource();
		}
	}
	/// <summary>
	/// A failed download also broadcasts completion and advances, so progress counting and the
	/// chain go on either way.
	/// </summary>
	private void OnTowerResourceComplete(SAssetResult obj,EDownLoadResult result){
		if(obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
		{
			string prefabName = obj.strName;
			// Registers the level prefabs _1 to _3 and a _Bullet prefab when the bundle contains
			// them.
			for(int j=1;j<4;j++)
			{
				if(obj.AssetBundleObj.Contains(prefabName+"_"+j))
				{
					UnityEngine.Object iTowerPrefab = obj.AssetBundleObj.Load(prefabName+"_"+j, typeof(GameObject));
					ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(iTowerPrefab.name,iTowerPrefab);
				}
			}
			if(obj.AssetBundleObj.Contains(prefabName+"_Bullet"))
			{
				UnityEngine.Object iTowerPrefab = obj.AssetBundleObj.Load(prefabName+"_Bullet", typeof(GameObject));
				ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(iTowerPrefab.name,iTowerPrefab);
			}
			// Effect names come from the first and third underscore-separated parts of the prefab
			// name, e.g. a_b_c gives a_Effect_c_Skill1_attack_1 to _3; a name with fewer than
			// three parts throws here.
			string[] temparr = prefabName.Split('_');
			for(int i=1;i<4;i++)
			{
				string AttackEftFStr = temparr[0] + "_Effect_"+temparr[2]+ "_Skill1_attack_"+i;
				if(obj.AssetBundleObj.Contains(AttackEftFStr))
				{
					UnityEngine.Object iAttackEffect = obj.AssetBundleObj.Load(AttackEftFStr, typeof(GameObject));
					ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(iAttackEffect.name,iAttackEffect);
				}
			}
			// Unload(false) frees the bundle but keeps the loaded objects that were just
			// registered.
			obj.AssetBundleObj.Unload(false);
			Messenger.Broadcast(ESystemEventType.EN_SYSTEM_RESCOURSE_COMPLETE);
			DownLoadTowerResource();
		}
		else
		{
			Messenger.Broadcast(ESystemEventType.EN_SYSTEM_RESCOURSE_COMPLETE);
			DownLoadTowerResource();
		}
	}
	
	private void InitCrystalRescource()
	{
		CDownLoadResources.Instance().AssetBundleDownload("prefab_Crystal",OnCrystalComplete,false);
	}
	/// <summary>
	/// Unlike the tower step, this step advances only on a successful download; any other result
	/// leaves the rest of the chain unstarted.
	/// </summary>
	private void OnCrystalComplete(SAssetResult obj,EDownLoadResult result){
		if(obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
		{
			UnityEngine.Object iTowerPrefab = obj.AssetBundleObj.Load(obj.strName+"_1", typeof(GameObject));
			ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(iTowerPrefab.name,iTowerPrefab);
			
			obj.AssetBundleObj.Unload(false);
			Messenger.Broadcast(ESystemEventType.EN_SYSTEM_RESCOURSE_COMPLETE);
			InitTowerBoxRescource();
		}
	}
	private void InitTowerBoxRescource()
	{
		CDownLoadResources.Instance().AssetBundleDownload("prefab_tower_box",OnTowerBoxComplete,false);
	}
	/// <summary>
	/// Registers the box prefab under its own name, then moves on to the nature downloads.
	/// </summary>
	private void OnTowerBoxComplete(SAssetResult obj, EDownLoadResult result){
		if(obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
		{
			
			UnityEngine.Object boxprefab = obj.AssetBundleObj.Load(obj.strName, typeof(GameObject));
			ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(boxprefab.name,boxprefab);
			
			obj.AssetBundleObj.Unload(false);
			Messenger.Broadcast(ESystemEventType.EN_SYSTEM_RESCOURSE_COMPLETE);
			DownloadNatureResource();
		}
	}
	/// <summary>
	/// Lair bundles always pass false, and other nature bundles pass true when SceneID is above 1.
	/// </summary>
	private void DownloadNatureResource()
	{
		NatureResourceCount_ ++;
		if(NatureResourceCount_ < NatureResourceList_.Count)
		{
			if(NatureResourceList_[NatureResourceCount_].Equals("prefab_nature_lair"))
			{
				CDownLoadResources.Instance().AssetBundleDownload(NatureResourceList_[NatureResourceCount_],OnNatureResourceComplete,false);
			}
			else
			{
				CDownLoadResources.Instance().AssetBundleDownload(NatureResourceList_[NatureResourceCount_],OnNatureResourceComplete,SceneData_.SceneID > 1);
			}
		}
		else
		{
			DownLoadBuffResource();
		}
	}
	/// <summary>
	/// Registers the bundle's main asset under its name and advances only after a successful
	/// download.
	/// </summary>
	private void OnNatureResourceComplete(AssetBundle Obj, EDownLoadResult result){
		if(Obj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
		{
			ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(Obj.mainAsset.name,Obj.mainAsset);
			Obj.Unload(false);
			Messenger.Broadcast(ESystemEventType.EN_SYSTEM_RESCOURSE_COMPLETE);
			DownloadNatureResource();
		}
	}
	/// <summary>
	/// After the last buff bundle, builds the scene in a fixed order. The fortress, scene and tower
	/// boxes come first, then nature (which needs the boxes), then hidden towers (which need the
	/// nature cells); finally it attaches CBattleManager and loads the game UI.
	/// </summary>
	private void DownLoadBuffResource()
	{
		BuffResourceCount_ ++;
		if(BuffResourceCount_ < BuffResourceList_.Count)
		{
			CDownLoadResources.Instance().AssetBundleDownload(BuffResourceList_[BuffResourceCount_],OnBuffResourceComplete,false);
		}
		else
		{
			InitFortRess ();
			InitScene();
			InitTowerBox();
			InitNature();
			InitHiddenTower();
			Manager_ = this.SceneObj_.gameObject.AddComponent<CBattleManager>();
			ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Game,EUIWindowID.EN_UIWID_GAME_PANEL,true,false);
		}
	}
	/// <summary>
	/// Registers every loaded asset except the first one LoadAll returns.
	/// </summary>
	private void OnBuffResourceComplete(AssetBundle Obj, EDownLoadResult result){
		if(Obj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
		{
			UnityEngine.Object[] assets = Obj.LoadAll();
			for(int j=1;j<assets.Length;j++)
			{
				ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(assets[j].name,assets[j]);
			}
		
			Obj.Unload(false);
			Messenger.Broadcast(ESystemEventType.EN_SYSTEM_RESCOURSE_COMPLETE);
			DownLoadBuffResource();
		}
	}
	/// <summary>
	/// Both scene types do the same here: record the start time and attach a new CEnemyManager set
	/// up from SceneData_ and MapDiff. Each call adds another component, which OverBattle removes.
	/// </summary>
	public void StartEnemyCome()
	{
		if(SceneData_.SceneType == ESceneType.EN_SCENE_LIMITTIME)
		{
			this.fStartTime_ = Time.time;
			CEnemyManager enemy = SceneObj_.gameObject.AddComponent<CEnemyManager>();
			enemy.SetInfo(SceneData_, SceneData_.MapDiff);
		}
		else
		{
			this.fStartTime_ = Time.time;
			CEnemyManager enemy = SceneObj_.gameObject.AddComponent<CEnemyManager>();
			enemy.SetInfo(SceneData_, SceneData_.MapDiff);
		}
		ISingleton<CGameSceneControl>.Instance().fStartTime_ = Time.time;
	}
	
	/// <summary>
	/// Raises the fortness destroy handle event event.
	/// </summary>
	/// <param name="fortness">Fortness.</param>
	private void OnFortnessDestroyHandleEvent( CObject fortness )	
	{
		// Fortress destruction always ends the battle as a victory, then re-runs task analysis.
		this.OverBattle(true);
		ISingleton<CSystemSceneTaskDataManager>.Instance().AnalysisTask();
	}
	/// <summary>
	/// Overs the battle.
	/// </summary>
	/// <param name="flag">If set to <c>true</c> Victory else Failure.</param>
	public void OverBattle(bool flag)
	{
		// Resets speed first, so end-of-battle effects run at timeScale 1 even from pause or fast
		// play; the previous speed is saved in GameSpeed_.
		SetGameSpeed(1);
		Messenger.Broadcast(ESystemEventType.EN_OVER_BATTLE);
		ISingleton<CSceneDataManager>.Instance().RemoveListen();
		CEnemyManager enemy = SceneObj_.gameObject.GetComponent<CEnemyManager>();
		if(enemy != null)
		{
			UnityEngine.Object.Destroy(enemy);
		}
		CEnemyLimitTimeManager enemylimit = SceneObj_.gameObject.GetComponent<CEnemyLimitTimeManager>();
		if(enemylimit != null)
		{
			UnityEngine.Object.Destroy(enemylimit);
		}
		// Manager_ is attached only at the end of the load chain, so this expects a fully loaded
		// battle.
		this.Manager_.Stop();
		List<CTowerAction> towerlist = ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList();
		for(int i = 0; i < towerlist.Count; i++)
		{
			towerlist[i].ResumeLayer();
		}
		// Clearing the flags stops tower placement and makes OnNatureDestroy ignore further
		// destruction.
		CGlobleConfig.isStartGame_ = false;
		CGlobleConfig.IsCreateTower_ = false;
	    if(flag == true)
	    {
			ISingleton<CAudioManager>.Instance().PlayAudio("victory");
			WinBattle();
	        
	    }
	    else
	    {
			ISingleton<CAudioManager>.Instance().PlayAudio("failure");
			FailBattle();
	    }
	}
	/// <summary>
	/// Starts the game.
	/// </summary>
	public void StartGame()
	{
		// InitSceneData runs before InitRoot; after EndGame nulled SceneRoot_, InitRoot rebuilds
		// the roots that the load chain later fills.
		this.InitSceneData();
		InitRoot();
		BuffResourceCount_ = -1;
		BuffResourceList_.Add("Buff");
		ISingleton<CGameSceneControl>.Instance().fStartTime_ = Time.time;
		if(SceneData_.SceneID != 0)
		{
			ISingleton<CSystemSceneTaskDataManager>.Instance().AnalysisTask();
		}
		// Sends each task's current completion state so the UI shows progress before the battle
		// starts.
		for(int i = 0; i < ISingleton<CSystemSceneTaskDataManager>.Instance().progressList_.Count; i++)
		{
			Messenger.Broadcast<int,int>(ESystemEventType.EN_TASK_COMPLETE_CHANGE,i,ISingleton<CSystemSceneTaskDataManager>.Instance().progressList_[i].isComplete_);
		}
		// The progress total is the three list sizes plus 3; the crystal and tower-box steps each
		// broadcast one completion beyond the lists.
		int count = TowerResourceList_.Count + NatureResourceList_.Count + BuffResourceList_.Count + 3;
		ISingleton<CUIWindowManager>.Instance().DownLoadResources(count);
		this.DownLoadTowerResource();
	}
	
	/// <summary>
	/// Crystal destruction always ends the battle as a defeat.
	/// </summary>
	private void OnCrystalDestroyHandleEvent( CObject crystal )
	{
		this.OverBattle(false);
	}
	
	/// <summary>
	/// Limit-time scenes always get gold. Other scenes grade by crystal HP: full HP gets gold, at
	/// least half gets silver, and anything less gets normal; e.g. with 10 max HP, 5 gives silver
	/// and 4 gives normal.
	/// </summary>
	private void WinBattle()
	{
		if(SceneData_.SceneType == ESceneType.EN_SCENE_LIMITTIME)
		{
			IsBattleWin_ = true;
			BattleWinType_ = EMedalType.EN_MEDAL_GOLD;
			ISingleton<CDayTaskDataManager>.Instance().AddDataforType(EDayTaskType.EN_NOHURT_LEVEL,1);
		}
		else
		{
			int crystalHp = (int)ISingleton<CSceneDataManager>.Instance().CrystalAction_.CurHp_;
			int maxHp = (int)ISingleton<CSceneDataManager>.Instance().CrystalAction_.MaxHp_;
			if(crystalHp == maxHp)
			{
				IsBattleWin_ = true;
				BattleWinType_ = EMedalType.EN_MEDAL_GOLD;
				ISingleton<CDayTaskDataManager>.Instance().AddDataforType(EDayTaskType.EN_NOHURT_LEVEL,1);
			}
			else if(crystalHp >= maxHp * 0.5f)
			{
				IsBattleWin_ = true;
				BattleWinType_ = EMedalType.EN_MEDAL_SILVER;
			}
			else
			{
				IsBattleWin_ = true;
				BattleWinType_ = EMedalType.EN_MEDAL_NORMAL;
			}
		}
		
		if(SceneData_.SceneID != 0)
		{
			ISingleton<CSystemSceneTaskDataManager>.Instance().AnalysisTask();
			int taskYuanbao = 0;
			// A task counts as complete when isComplete_ is 2, and its diamonds are paid only the
			// first time, when the saved level progress still has that task unset.
			for(int i = 0; i < ISingleton<CSystemSceneTaskDataManager>.Instance().LevelProcess_.Task.Length; i++)
			{
				TaskListData[i] = false;
				if(ISingleton<CSystemSceneTaskDataManager>.Instance().progressList_[i].isComplete_ == 2)
				{
					TaskListData[i] = true;
					if(ISingleton<CSystemSceneTaskDataManager>.Instance().LevelProcess_.Task[i] == false)
					{
						taskYuanbao += 1;
						ISingleton<CGameDataManager>.Instance().AddTaskHandleEvent(SceneData_.SceneID);
						CGameData.Instance().AddDiamond(SceneData_.TaskList_[i].GetDiamond_,true);
						BattleData.AddTaskYuanBao(SceneData_.TaskList_[i].GetDiamond_);
					}
					
					Messenger.Broadcast<int,int>(ESystemEventType.EN_TASK_COMPLETE_CHANGE,i,ISingleton<CSystemSceneTaskDataManager>.Instance().progressList_[i].isComplete_);
				}			
				BattleData.SetTaskComplete(i,ISingleton<CSystemSceneTaskDataManager>.Instance().progressList_[i].isComplete_);
			}
			BattleData.SetCustomTaskChange (taskYuanbao);
			
			if(ISingleton<CSceneDataManager>.Instance().CrystalAction_ != null)
			{
				ISingleton<CSceneDataManager>.Instance().CrystalAction_.CrystalAction_.OnWin();
			}
			// The level event fires only when the new medal's integer value exceeds the saved one,
			// and it receives the difference between the two.
			if((int)BattleWinType_ > (int)ISingleton<CSystemSceneTaskDataManager>.Instance().LevelProcess_.isGM)
			{
				ISingleton<CGameDataManager>.Instance().AddLevelHandleEvent(SceneData_.SceneID,(int)BattleWinType_-(int)ISingleton<CSystemSceneTaskDataManager>.Instance().LevelProcess_.isGM);
			}
			// Victory turns every tower to face negative z and plays its win action.
			List<CTowerAction> TowerList = ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList();
			for(int i = 0; i < TowerList.Count; i++)
			{
				TowerList[i].Obj.transform.LookAt(TowerList[i].Obj.transform.position + new Vector3(0,0,-1));
				TowerList[i].towerAction_.OnWin();
			}
			BattleData.setCustomEndInfo(DateTime.Now);
			BattleData.SetCustomStar(1,(int)BattleWinType_,(int)BattleWinType_-(int)ISingleton<CSystemSceneTaskDataManager>.Instance().LevelProcess_.isGM);
		}
		Messenger.Broadcast(ESystemEventType.EN_WIN_WAIT_SCENE);
		// Saves medal, task flags and win state into the level progress for the chosen scene and
		// level; scene 0 skips saving.
		if(SceneData_.SceneID != 0)
		{
			CGameData.Instance().GetSceneProgress().UpdateLevelProcess(ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_,ISingleton<CSystemChoseSceneDataManager>.Instance().LevelId_,BattleWinType_,TaskListData,IsBattleWin_);
	
		}
	}
	/// <summary>
	/// Only scenes with ID above 5 can grant a tower chip: when Ishappen(0.3f) returns true, or
	/// otherwise on a gold-medal win. Every path shows the win settlement window and writes the
	/// battle log.
	/// </summary>
	public void WinGetTowerChip()
	{
		if(SceneData_.ID > 5)
		{
			bool rt = ISingleton<CSkillDataManager>.Instance().Ishappen(0.3f);		
			if(rt)
			{
				int count = CGameData.Instance().GetCrystalData().TowerList.Count;
				Debug.Log("count == "+count);
				int rand = UnityEngine.Random.Range(0,count);	
				ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsInfo(CGameData.Instance().GetCrystalData().TowerList[rand],1);	
				ISingleton<CGameDataManager>.Instance().AddTowerChipHandleEvent();
				ISingleton<CSystemGoodsInfoDataManager>.Instance().isCompleteTower_ = false;
				ISingleton<CSystemGoodsInfoDataManager>.Instance().isLotteryTower_ = false;
				Calratec.CGoodsTemplete temp = ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(CGameData.Instance().GetCrystalData().TowerList[rand]);
				BattleData.AddGoods(temp.ID_,1);
				ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Game,EUIWindowID.EN_UIWID_WINSETTLE_PANEL,0);
			}
			else if(IsBattleWin_ == true && BattleWinType_ == EMedalType.EN_MEDAL_GOLD)
			{
				int count = CGameData.Instance().GetCrystalData().TowerList.Count;
				Debug.Log("count == "+count);
				int rand = UnityEngine.Random.Range(0,count);	
				ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsInfo(CGameData.Instance().GetCrystalData().TowerList[rand],1);	
				ISingleton<CGameDataManager>.Instance().AddTowerChipHandleEvent();
				ISingleton<CSystemGoodsInfoDataManager>.Instance().isCompleteTower_ = false;
				ISingleton<CSystemGoodsInfoDataManager>.Instance().isLotteryTower_ = false;
				Calratec.CGoodsTemplete temp = ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(CGameData.Instance().GetCrystalData().TowerList[rand]);
				BattleData.AddGoods(temp.ID_,1);
				ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Game,EUIWindowID.EN_UIWID_WINSETTLE_PANEL,0);
			}
			else
			{
				ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Game,EUIWindowID.EN_UIWID_WINSETTLE_PANEL,0);
			}
		}
		else
		{
			ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Game,EUIWindowID.EN_UIWID_WINSETTLE_PANEL,0);
		}
		CGameData.Instance().GetWriteGameLogMgr().CreateGuardLog (BattleData);
	}
	/// <summary>
	/// Towers turn to face negative z and go idle, and the log records zero stars and zero task
	/// diamonds.
	/// </summary>
	private void FailBattle()
	{
		IsBattleWin_ = false;
		List<CTowerAction> TowerList = ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList();
		for(int i = 0; i < TowerList.Count; i++)
		{
			TowerList[i].Obj.transform.LookAt(TowerList[i].Obj.transform.position + new Vector3(0,0,-1));
			TowerList[i].towerAction_.OnIdle(1);
		}
		BattleWinType_ = EMedalType.EN_MEDAL_NONE;
		ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Game,EUIWindowID.EN_UIWID_FAILSETTLE_PANEL,0);
		
		BattleData.setCustomEndInfo(DateTime.Now);
		BattleData.SetCustomStar(0,0,0);
		BattleData.SetCustomTaskChange (0);
		CGameData.Instance().GetWriteGameLogMgr().CreateGuardLog (BattleData);
	}
	/// <summary>
	/// The first kill inserts 1; every kill re-runs task analysis, so kill-count tasks update at
	/// once.
	/// </summary>
	public void AddTowerKillNumber(int towerid)
	{
		if(TowerAttackEnmeyList.ContainsKey(towerid))
		{
			TowerAttackEnmeyList[towerid]++;
		}
		else
		{
			TowerAttackEnmeyList.Add(towerid,1);
		}
		ISingleton<CSystemSceneTaskDataManager>.Instance().AnalysisTask();
	}
	/// <summary>
	/// Unknown tower IDs give 0.
	/// </summary>
	public int GetTowerKillEnemyById(int towerid)
	{
		if(TowerAttackEnmeyList.ContainsKey(towerid))
		{
			return TowerAttackEnmeyList[towerid];
		}
		else
		{
			return 0;
		}
	}
	/// <summary>
	/// Counts destroyed nature per ID the same way as tower kills and re-runs task analysis.
	/// </summary>
	public void AddNatureKillNumber(int natureid)
	{
		if(NatureDestroyList.ContainsKey(natureid))
		{
			NatureDestroyList[natureid]++;
		}
		else
		{
			NatureDestroyList.Add(natureid,1);
		}
		ISingleton<CSystemSceneTaskDataManager>.Instance().AnalysisTask();
	}
	public int GetNatureNumberById(int natureid)
	{
		if(NatureDestroyList.ContainsKey(natureid))
		{
			return NatureDestroyList[natureid];
		}
		else
		{
			return 0;
		}
	}
	/// <summary>
	/// Undoes StartGame: removes the listeners InitSceneData added, clears lists and counters,
	/// destroys the roots and CBattleManager, and resets the economy values. MaxEnergyNumber drops
	/// to 3 until InitSceneData reads it again.
	/// </summary>
	public void EndGame()
	{
		Messenger.RemoveListener<bool,int>(OnUpgradeOrDestroyHandleEvent, ESystemEventType.EN_UPGRADE_DESTROY_TOWER);
		Messenger.RemoveListener<CObject>(OnFortnessDestroyHandleEvent, EBossEventType.EN_FORTRESS_DELETE_ACTION);
		Messenger.RemoveListener<CObject>(OnCrystalDestroyHandleEvent, ECrystalEventType.EN_CRYSTAL_DELETE_ACTION);
		NatureResourceCount_ = -1;
		if(NatureResourceList_ != null)
		{
			NatureResourceList_.Clear();
		}
		BuffResourceCount_ = -1;
		if(BuffResourceList_ != null)
		{
			BuffResourceList_.Clear();
		}
		if(TowerBoxList != null)
		{
			TowerBoxList.Clear();
		}
		if(SelectTowerList_ != null)
		{
			SelectTowerList_.Clear();
		}
		if(RandomTowerList_ != null)
		{
			RandomTowerList_.Clear();
		}
		TowerResourceCount_ = -1;
		if(TowerResourceList_ != null)
		{
			TowerResourceList_.Clear();
		}
		TowerAttackEnmeyList.Clear();
		NatureDestroyList.Clear();
		NatureStatusList_.Clear();
		// The boss is removed only when the wave's last entry has the RandomBoss type, so repeated
		// battles on the same SceneData_ do not pile up bosses.
		if(RandomWave != -1)
		{
			if(this.SceneData_.EnemyList_[RandomWave].EnemyList[this.SceneData_.EnemyList_[RandomWave].EnemyList.Count-1].templete_.EnemyType_ == EnemyType.RandomBoss)
			{
				this.SceneData_.EnemyList_[RandomWave].EnemyList.RemoveAt(this.SceneData_.EnemyList_[RandomWave].EnemyList.Count-1);
			}
		}
		ISingleton<CSceneDataManager>.Instance().SceneAction_ = null;
		ISingleton<CSceneDataManager>.Instance().FortressAction_ = null;
		ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_ = null;
		ISingleton<CSceneDataManager>.Instance().RemoveListen();
		ISingleton<CObjectDataManager>.Instance().Clear();
		ISingleton<CSystemSceneTaskDataManager>.Instance().Clear();
		if(this.AllPathDic != null)
		{
			this.AllPathDic.Clear();
		}
		UnityEngine.Object.Destroy (NatureRoot_.gameObject);
		UnityEngine.Object.Destroy (TowerRoot_.gameObject);
		UnityEngine.Object.Destroy (TowerBoxRoot_.gameObject);
		UnityEngine.Object.Destroy (EnemyRoot_.gameObject);
		UnityEngine.Object.Destroy (this.SceneRoot_.gameObject);
		UnityEngine.Object.Destroy (CrystalRoot_.gameObject);
		UnityEngine.Object.Destroy (RoadRoot_.gameObject);
		UnityEngine.Object.Destroy(this.Manager_);
		// Nulling SceneRoot_ lets the next InitRoot rebuild the roots.
		this.SceneRoot_ = null;
		CGlobleConfig.isStartGame_ = false;
		iGold_ = SceneData_.GetGold;
		GetGold = 0;
		iWave_ = 0;
		iGameSpeed_ = 1;
		Time.timeScale = 1;
		EnergyNumber_ = 0;
		MaxEnergyNumber = 3;
		IsBattleWin_ = false;
	}
	/// <summary>
	/// With MaxWave 10, moving to 10 broadcasts the last-wave event, while limit-time scenes return
	/// without any broadcast. Moving past 10 clamps to 10 and ends normal, limit-time, random-tower
	/// and fort-mode battles as victories, and the wave broadcasts still run afterwards.
	/// </summary>
	public void NextWave()
	{
		iWave_ ++;
		if(iWave_> SceneData_.MaxWave)
		{
			iWave_ = SceneData_.MaxWave;
			if(SceneData_.SceneType == ESceneType.EN_SCENE_NORMAL ||  SceneData_.SceneType == ESceneType.EN_SCENE_LIMITTIME || SceneData_.isRandomTower ==  true)
			{
				OverBattle(true);
			}
			else if(SceneData_.SceneType == ESceneType.EN_SCENE_FORTMODE)
			{
				OverBattle(true);
			}
		}
		else if(iWave == SceneData_.MaxWave)
		{
			iWave_ = SceneData_.MaxWave;
			if(SceneData_.SceneType == ESceneType.EN_SCENE_LIMITTIME)
			{
				return;
			}
			//发送最后一波敌人来到通知事件
			Messenger.Broadcast(ESystemEventType.EN_LAST_WAVE_EVENT);
		}
		Messenger.Broadcast(ESystemEventType.EN_WAVE_NUMBER_CHANGE);
		ISingleton<CSystemBattlenDataManager>.Instance().CreatArrowAction (false);
	}
	/// <summary>
	/// For example, at speed 2, SetGameSpeed(0) saves 2 and sets timeScale 0; ResumsGameSpeed then
	/// restores speed 2 and timeScale 1.6. Both 0 and -1 stop time.
	/// </summary>
	public void SetGameSpeed(int speed)
	{
		GameSpeed_ = iGameSpeed_;
		iGameSpeed_ = speed;
		if(speed == 2)
		{
			Time.timeScale = 1.6f;
		}
		else if(speed == 1)
		{
			Time.timeScale = 1.0f;
		}
		else if(speed == 0)
		{
			Time.timeScale = 0.0f;
		}
		else if(speed == -1)
		{
			Time.timeScale = 0.0f;
		}
	}
	/// <summary>
	/// A saved -1 matches no branch, so timeScale keeps its current value.
	/// </summary>
	public void ResumsGameSpeed()
	{
		iGameSpeed_ = GameSpeed_;
		if(iGameSpeed_ == 2)
		{
			Time.timeScale = 1.6f;
		}
		else if(iGameSpeed_ == 1)
		{
			Time.timeScale = 1.0f;
		}
		else if(iGameSpeed_ == 0)
		{
			Time.timeScale = 0.0f;
		}
	}
	/// <summary>
	/// Adds to the earned total and game statistics only; spendable gold is changed by AddGold.
	/// </summary>
	public void AddGetGold(int gold)
	{
		GetGold += gold;
		ISingleton<CGameDataManager>.Instance().AddBattleGoldHandleEvent((int)gold);
		ISingleton<CSystemSceneTaskDataManager>.Instance().AnalysisTask();
	}
	/// <summary>
	/// Each change broadcasts the new amount and the list of towers that can be upgraded with it.
	/// </summary>
	public void AddGold(int gold)
	{
		iGold_ += gold;
		Messenger.Broadcast(ESystemEventType.EN_COIN_NUMBER_CHANGE);
		Messenger.Broadcast<List<int>>(ESystemEventType.EN_CAN_UPGRADE_EVENT_UI, ISingleton<CObjectDataManager>.Instance().GetListCanUpgradeTower((int)iGold_));
	}
	/// <summary>
	/// Clamps at the cap, e.g. with a cap of 3, 2 energy plus 2 gives 3.
	/// </summary>
	public void AddEnergyNum(int number = 1)
	{
		EnergyNumber_ += number;
		if(EnergyNumber_ > MaxEnergyNumber)
		{
			EnergyNumber_ = MaxEnergyNumber;
		}
		Messenger.Broadcast<int>(ESystemEventType.EN_SKILL_NUM_CHANGE,EnergyNumber_);
	}
	/// <summary>
	/// No lower bound is applied here, so callers check energy before use.
	/// </summary>
	public void UseEnergy()
	{
		EnergyNumber_--;
		ISingleton<CGameDataManager>.Instance().UseSkillHandleEvent();
		Messenger.Broadcast<int>(ESystemEventType.EN_SKILL_NUM_CHANGE,EnergyNumber_);
	}
	/// <summary>
	/// No floor is applied here; CreateNewTower compares the price with gold before calling.
	/// </summary>
	public void DelGold(int gold)
	{
		iGold_ -= gold;
		Messenger.Broadcast(ESystemEventType.EN_COIN_NUMBER_CHANGE);
		Messenger.Broadcast<List<int>>(ESystemEventType.EN_CAN_UPGRADE_EVENT_UI, ISingleton<CObjectDataManager>.Instance().GetListCanUpgradeTower((int)iGold_));
	}
}
