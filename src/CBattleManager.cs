using UnityEngine;
using System.Collections;

public class CBattleManager : MonoBehaviour {
    bool IsCrystalSuper;  //水晶大小
    bool isShowEnemy; // 进入战一开始  立马扫描是否有怪物符合条件
    Calratec.CEnemyAction EnemyData;//如果水晶回收 立马添加怪物数据
    private bool isupdate_ = true;
	// Use this for initialization
    void Start()
    {
        isupdate_ = true;
        gameObject.AddComponent<CTouchEventManager>();
        Messenger.AddListener<Calratec.CEnemyAction>(OnClickEnemyHandleEvent, ESystemEventType.EN_CLICK_ENEMY);
    }

    //点击怪物的时候触发
    private void OnClickEnemyHandleEvent(Calratec.CEnemyAction data)
    {
    }
    private void OnEnable()
    {
        Messenger.AddListener(OnWinBattleHandleEvent, ESystemEventType.EN_WIN_WAIT_SCENE);
    }

    private void OnDisable()
    {
        Messenger.RemoveListener(OnWinBattleHandleEvent, ESystemEventType.EN_WIN_WAIT_SCENE);
    }


    /// <summary>
    /// 战斗胜利
    /// 新手引导未完成时触发引导，否则延时显示胜利面板
    /// </summary>
    private void OnWinBattleHandleEvent()
    {
        if(!Calratec.CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide && !Calratec.CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(5))
        {
          ISingleton<CSystemNewbieGuideDataManager>.Instance().InitNewbieGuide(GuideModelTriggerType.Level_Complete);
        }
        else
        {
            StartCoroutine("ShowWinPanel");
        }
    }

    IEnumerator ShowWinPanel()
    {
        yield return new WaitForSeconds(3);
        {
            ISingleton<CGameSceneControl>.Instance().WinGetTowerChip();
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (isupdate_)
        {
            ISingleton<Calratec.CObjectDataManager>.Instance().Update();
            if(Time.frameCount % 30 == 0 && CGlobleConfig.isStartGame_)
            ISingleton<CSystemSceneTaskDataManager>.Instance().AnalysisTask();
        }

    }


	/// <summary>
	/// 停止战斗脚本
	/// </summary>
	public void Stop()
	{
		isupdate_ = false;
	}

    void OnDestroy()
    {
        Messenger.RemoveListener<Calratec.CEnemyAction>(OnClickEnemyHandleEvent, ESystemEventType.EN_CLICK_ENEMY);
        CEnemyManager temp_em = gameObject.GetComponent<CEnemyManager>();
        if (temp_em != null)
        {
            GameObject.Destroy(temp_em);
        }
        CEnemyLimitTimeManager temp_el = gameObject.GetComponent<CEnemyLimitTimeManager>();
        if (temp_el != null)
        {
            GameObject.Destroy(temp_el);
        }
        GameObject.Destroy(gameObject.GetComponent<CTouchEventManager>());
        ISingleton<Calratec.CSceneResourceDataManager>.Instance().Clear();

        Resources.UnloadUnusedAssets();
        //asset bundle 卸载在GameControll类中
#if !UNITY_EDITOR
        System.GC.Collect();
#endif
    }
}
