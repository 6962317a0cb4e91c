/*
 * Drives wave-by-wave enemy spawning. SetInfo starts a 0.1 s poll that begins the next wave when
 * the previous one is over and the field is empty or holds only a lone random boss. InitLevel
 * launches one coroutine per enemy kind; each scales the kind's HP by the scene's MapDiff, then
 * spawns its enemies one at a time through InitEnemy or InitBoss with an appear sound. IsWaveOver
 * counts delete events and ends a wave after as many deaths as it holds, or one earlier when only
 * a random boss remains. After the last wave, the poll stops once no boss is left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Calratec;

/**
 * 怪物管理者处理怪物出现逻辑及个数和怪物波次
 * */
public class CEnemyManager : MonoBehaviour {

	public int Id;																	//关卡的ID
	int currentWave = 1;															//默认当前波为1
	int selectWave;																	//最大波数
	bool isCheckListNull = true;												//检查列表是否为空
	bool isCheckWaveOver=true;													//检查波数是否结束

	float SceneMapDiff_;															//地图随机出来的数值

	int enemyDeadCount;															//怪物死亡数
	int ExistEnemyNumber;															//当前地图已有的怪物个数

	ClevelEnemyData levelenemyData;													//整波怪物数据结构
	CSceneData sceneModel;															//场景的数据结构
	int enemyWaveAllCount;															//本波的所有怪物的个数
	/// <summary>
	/// Static, so entries outlive this manager. It keeps the first HP seen for each CEnemyData
	/// object as that object's base, because OnEnemyKingAndBoss overwrites Hp_ on the same object.
	/// </summary>
	static readonly Dictionary<CEnemyData,int> baseHpTable = new Dictionary<CEnemyData,int>();	//怪物的基础血量
	
	// Use this for initialization
	void Start () {
		Messenger.AddListener<CObject>(DeleteEnemyFromDictionary, EEnemyEventType.EN_ENEMY_DELETE_ACTION);//添加删除监听事件
		Messenger.AddListener<CObject>(DeleteBossFromList, EBossEventType.EN_BOSS_DELETE_ACTION);//添加删除监听事件

	}
	
	/// <summary>
	/// 设置当前地图的怪物
	/// </summary>
	public void SetInfo(CSceneData scenemodel,float mapdiff)
	{
		currentWave = 1;
		sceneModel = scenemodel;//设置当前地图的场景的数据
		SceneMapDiff_ = mapdiff;//波数随机
		if(sceneModel != null)
		{
			Id = (int)sceneModel.ID;
			currentWave = 1;
			selectWave = (int)sceneModel.MaxWave;//设置当前地图最大波数默认从第1波开始

			// Runs at once, then every 0.1 s, until the last wave ends or the object is destroyed.
			InvokeRepeating("OnCreateEnemyHandleEvent",0,0.1f);//创建怪物
		}
		else
		{
			Logger.setLogger("场景数据错误");
		}
	}


	//判断是不是随机BOSS的情况
	bool IsRandomBoss()
	{
		// True only when exactly one enemy is alive and its data ID is 501 or 502.
		if(ISingleton<CObjectDataManager>.Instance().GetEnemyCount() == 1)
		{
			if(ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList()[0].Data_.ID == 501 || 
			   ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList()[0].Data_.ID == 502)
			{
				return true;
			}
		}
		return false;
	}
	/*首先读表得到整个地图上，所有路径上的点，即坐标世界坐标，然后在出怪点，创建一定数量的怪物，怪物有不同的类型
	  每个怪物的属性，格局表得到，比如移动速度，出生点，出生时间，死亡位置，*/
	//创建怪物
	void OnCreateEnemyHandleEvent()
	{
		// A lone enemy matching IsRandomBoss counts as an empty field, so it does not hold back
		// the next wave.
		if(ISingleton<CObjectDataManager>.Instance().GetEnemyCount() == 0 || IsRandomBoss())	//没有 1.先得到当前场地上怪物是否为空
		{			
			isCheckListNull = true;
		}
		else																	//有的话什么都不做，等待怪物死亡后在判断列表是否为空
		{
			isCheckListNull = false;
		}
		if(isCheckListNull && isCheckWaveOver)													//2.如果怪物排表为空，并且波数结束了
		{
			// currentWave is 1-based and compared inclusively, so MaxWave 3 starts waves 1, 2 and
			// 3.
			if(currentWave <= selectWave)										//如果当前波小于当前关卡的总数
			{
				StartCoroutine(InitLevel());										//创建怪物

				// Called once for each wave started and once more after the last wave ends.
				ISingleton<CGameSceneControl>.Instance().NextWave();//波数计算器		
			}
			else//如果当前波数大于总波数
			{
				// Past the final wave, the poll keeps running until no boss remains, then stops
				// itself.
				if(ISingleton<CObjectDataManager>.Instance().GetBossCount() == 0)			//如果没有Boss停止循环
				{
					CancelInvoke("OnCreateEnemyHandleEvent");									//结束调用返回选关场景
					ISingleton<CGameSceneControl>.Instance().NextWave();//出了最后一波需要播放动画
				}
			}
		}
	}

	/*IsGuide和currentWave都是定值，只有第一次关卡进入的时候创建的怪,IsGuide都会传true，其他均传false
	 * 创建怪物时候传true表示可以生成水晶其他传flase表示不可以生成*/
	//初始化根据波数出怪
	IEnumerator InitLevel()
	{
		// Set before the first yield, which StartCoroutine reaches at once, so later polls cannot
		// start the same wave again.
		isCheckWaveOver = false;															//必须等到本波怪物死亡才可以进入下一波
		// The first wave waits 3 s in all; later waves wait 1 s.
		if(currentWave == 1)
		{
			yield return new WaitForSeconds(2);
		}

		yield return new WaitForSeconds(1);
		// Reads CGameSceneControl's scene data, indexed by the 1-based wave.
		levelenemyData = ISingleton<CGameSceneControl>.Instance().SceneData_.EnemyList_ [currentWave - 1];	//根据波数索取本波是出怪的结构
		if(levelenemyData != null)
		{
			int kinds = (int)levelenemyData.EnemyList.Count;								//本波中有几种怪物
						
			for(int i = 0; i < kinds; i++)													//循环把几种怪物创建出来
			{
				CEnemyData enemyData = new CEnemyData ();									//创建怪物的数据结构

				enemyData = levelenemyData.EnemyList [i];									//把怪物的数据赋值给结构
				
				if(enemyData != null)
				{
					// One coroutine per kind, so kinds spawn in parallel, each after its own
					// AppearTime_.
					StartCoroutine(OnEnemyKingAndBoss(enemyData,i,enemyData.AppearTime_));	//创建怪物
					enemyWaveAllCount += enemyData.Amount_;									//本波怪物的所有个数
				}
				else
				{
					Debug.LogError ("怪物数据异常");
				}
			}
		}
		else
		{
			Debug.LogError ("怪物波数异常");
			//根据波数选出的怪物数为空表示怪物结束了
			isCheckWaveOver = true;//下一波了
			// A null wave entry is skipped: it is marked over, and the next wave is tried on a
			// later poll.
			currentWave ++;
		}
	}

	/// <summary>
	/// 初始化关卡
	/// </summary>
	/// <returns>The level.</returns>
	/// <param name="enemyData">Enemy data.</param>
	/// <param name="kinds">Kinds.</param>
	IEnumerator OnEnemyKingAndBoss(CEnemyData enemyData,int kinds,float appearTime)
	{
		yield return new WaitForSeconds(appearTime);
		if(enemyData != null)																	//根据数据确定创建怪物还是精英怪
		{

			int enmeyNumber = 1;		
			// Records Hp_ only the first time this data object is seen, so repeated scaling does
			// not compound.
			if(!baseHpTable.ContainsKey(enemyData))
			{
				baseHpTable[enemyData] = enemyData.Hp_;
			}
			while(true)
			{
				if(enmeyNumber <= enemyData.Amount_)
				{
					// For example, base 100 with MapDiff 1.5 gives Hp_ 150 for every spawn, not
					// 225 on the second. The cast truncates, so 101 × 1.25 = 126.25 gives 126.
					enemyData.Hp_ = (int)(baseHpTable[enemyData] * sceneModel.MapDiff);	//怪物基本属性乘以随机给每个关卡的随机数
					if(enemyData.templete_.EnemyType_ == EnemyType.EnemyBoss || enemyData.templete_.EnemyType_ == EnemyType.TowerBoss || enemyData.templete_.EnemyType_ == EnemyType.RandomBoss)			//当怪物类型为怪物首领
					{
						// Yielding on the spawn coroutine keeps one kind's spawns in order:
						// Amount_ 3 with IntervalTime_ 2 spawns at 0, 2 and 4 s after appearTime.
						yield return StartCoroutine(InitBoss(enemyData,enmeyNumber,enemyData.IntervalTime_));//第一个的运行延迟时间为0
					}
					else//当怪物为小怪
					{
						yield return StartCoroutine(InitEnemy(enemyData,enmeyNumber,enemyData.IntervalTime_));
					}
					if(!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)//如果新手引导没有结束
					{
						// Checked after the spawn coroutine has finished, so the guide step fires
						// once the last enemy of each kind has been added.
						if(enmeyNumber == enemyData.Amount_)//是最后一个怪物来了
						{
							ISingleton<CSystemNewbieGuideDataManager>.Instance().InitNewbieGuide (GuideModelTriggerType.LastEnemy_Come);	//最后一个怪物来了
						}
					}

				}
				else//相同类型的怪物已经创建完成
				{
					yield break;
				}
				enmeyNumber ++;
			}
		}
		else
		{
			Logger.setLogger("怪物数据属性为空");
			yield return null;
		}
	}


	/// <summary>
	/// 创建小怪
	/// </summary>
	/// <returns>The enemy.</returns>
	/// <param name="enemyData">Enemy data.</param>
	/// <param name="enemy_number">Enemy number.</param>
	/// <param name="time">Time.</param>
	IEnumerator InitEnemy(CEnemyData enemyData, int enemy_number, float time)
	{
		bool canGetEnergy = true;										//是否是可以生成水晶的小怪
		// The first of a kind spawns at once; later ones wait IntervalTime_.
		if(enemy_number != 1)
		{
			yield return new WaitForSeconds(time);						//第二个小怪的时间等于间隔时间
		}
		ISingleton<CAudioManager>.Instance().PlayAudio("appear");	//播放声音	
		ExistEnemyNumber += 1;											//当前地图的怪物个数
		// Only the first spawn of a kind whose IsGetEnergy_ is true gets the energy flag.
		// EnemyRoadId_ is a 1-based index into AllPathDic.
		CEnemyAction action = new CEnemyAction(enemyData,ExistEnemyNumber,Vector3.zero, enemy_number == 1 && enemyData.IsGetEnergy_ == canGetEnergy,ISingleton<CGameSceneControl>.Instance().AllPathDic[enemyData.EnemyRoadId_ - 1]
			,ISingleton<CGameSceneControl>.Instance().SceneData_.TransmitPoints_,1); //当前怪物的数据结构

		ISingleton<CObjectDataManager>.Instance().AddAction(action);

		yield return null;
	}

	/// <summary>
	/// 创建大怪
	/// </summary>
	/// <returns>The boss.</returns>
	/// <param name="enemyData">Enemy data.</param>
	/// <param name="enemy_number">Enemy number.</param>
	/// <param name="time">Time.</param>
	IEnumerator InitBoss(CEnemyData enemyData, int enemy_number, float time)
	{
		bool getenergy =  true;									//是否是可以生成水晶的大怪
		if(enemy_number != 1)
		{
			yield return new WaitForSeconds(time);				//第二个大怪的时间等待
		}
		ISingleton<CAudioManager>.Instance().PlayAudio("appear");		//播放怪物出场声音
		// Passes the current ExistEnemyNumber without incrementing it.
		CBossAction action = new CBossAction(enemyData,ExistEnemyNumber,Vector3.zero, enemy_number == 1 && enemyData.IsGetEnergy_ == getenergy,ISingleton<CGameSceneControl>.Instance().AllPathDic[enemyData.EnemyRoadId_ - 1]
			,ISingleton<CGameSceneControl>.Instance().SceneData_.TransmitPoints_); //当前怪物的数据结构
		ISingleton<CObjectDataManager>.Instance().AddAction(action);
		yield return null;
	}
	/// <summary>
	/// 根据敌人列表删除字典中移除的怪物
	/// </summary>
	/// <param name="action">Action.</param>
	private void DeleteEnemyFromDictionary(CObject action)					//删除所有的怪物列表
	{
		IsWaveOver(action);
	}
	/// <summary>
	/// 根据BOSS列表删除字典中已经移除的怪物
	/// </summary>
	/// <param name="action">Action.</param>
	private void DeleteBossFromList(CObject action)
	{
		IsWaveOver(action);
	}

	void IsWaveOver(CObject action)
	{
		//检测怪物死亡数是否等于怪物总数，相等就进入下一波
		enemyDeadCount++;
		// Every delete event counts one death and removes the object, whether or not the wave
		// ends.
		ISingleton<CObjectDataManager>.Instance().DeleteAction(action);
		// With enemyWaveAllCount 5, the fifth death resets both counters, marks the wave over and
		// advances currentWave.
		if(enemyDeadCount >= enemyWaveAllCount)
		{
			enemyDeadCount = 0;
			enemyWaveAllCount = 0;
			isCheckWaveOver= true;
			//boss都死亡后进入下一波
			currentWave++;
		}
		else if(enemyDeadCount + 1 == enemyWaveAllCount)
		{
			// When one death remains and the lone survivor is a random boss, the wave ends early;
			// unlike the branch above, the counters are not reset here.
			if(IsRandomBoss())//随机boss的情况判断去除
			{
				isCheckWaveOver= true;
				//boss都死亡后进入下一波
				currentWave++;
			}
		}
	}

	void OnDestroy()
	{
		// Stops the poll and unregisters both delete listeners added in Start.
		CancelInvoke("OnCreateEnemyHandleEvent");													//结束调用
		Messenger.RemoveListener<CObject>(DeleteEnemyFromDictionary, EEnemyEventType.EN_ENEMY_DELETE_ACTION);//移除转换字典中删除的怪物事件
		Messenger.RemoveListener<CObject>(DeleteBossFromList, EBossEventType.EN_BOSS_DELETE_ACTION);//移除列表中删除的怪物事件

	}
}
