/*
 * Drives one level node on the scene-selection map. SetInfo fills the node with its number
 * sprites, medal stars, mark sprite, gift icon and island background, and stores the completion,
 * battle and reward state that later clicks read. OnEnable and OnDisable attach
 * OnButtonClickCallBack to clicks on the node, clicks on the gift icon and the newbie-guide
 * messenger event, so SetInfo must have run before a click arrives. A node click either enters the
 * level through CSystemChoseSceneDataManager.OnChoseSceneItem or, while the tower resources are
 * not downloaded, opens a download prompt answered by the two dialog handlers. A gift click logs,
 * grants and saves the level's reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Calratec;
using System;

public class CLevelItemUiManager : MonoBehaviour
{
	/// <summary>
	/// When true, a node click enters the level whether or not isAtBattle_ is set.
	/// </summary>
	private bool IsComplete_ = false;
	private int LevelIndex_ = 0;
	/// <summary>
	/// Reward pair read on a gift click: index 0 is the item id and index 1 the count.
	/// </summary>
	private List<int> Rewards_;
	public UILabel LevelNumLabel_;
	public UISprite GiftIcon_;
	public GameObject[] StarList_;
	public UISprite SceneBg_;
	/// <summary>
	/// Shown only when every entry of SetInfo's taskcomplete array is true.
	/// </summary>
	public GameObject SanStarObj;

	public UISprite LevelSprite_;

	public bool isAtBattle_= false;

	void OnEnable()
	{
		// The same handler serves the messenger callback, and it compares the object it receives
		// against gameObject and GiftIcon_, so the guide can act as either a node click or a gift
		// click.
		Messenger.AddListener<GameObject>(OnButtonClickCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
		UIEventListener.Get(gameObject).onClick += OnButtonClickCallBack;
		UIEventListener.Get(GiftIcon_.gameObject).onClick += OnButtonClickCallBack;
	}

	void OnDisable()
	{
		// Removals mirror OnEnable so that enabling the node again does not add a second copy of
		// each handler.
		Messenger.RemoveListener<GameObject>(OnButtonClickCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
		UIEventListener.Get(gameObject).onClick -= OnButtonClickCallBack;
		UIEventListener.Get(GiftIcon_.gameObject).onClick -= OnButtonClickCallBack;
	}

	private void OnChoseDownloadHandleEvent(int index)
	{
		// Only button index 1 acts; any other index leaves all state as it was.
		if(index ==1 )
		{
			CGlobleConfig.isDownloadOnePackage = true;
			ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_LATERDOWNLOAD_PANEL);
		}
	}
	//判断有没有下载英雄资源的逻辑
	private void OnDialogDownloadResourceHandleEvent(int index)
	{
		// Index 1 acts by network type: type 1 starts the download at once, type 0 asks again with
		// a mobile-data warning, and any other value shows a needs-network message. Both
		// re-prompts send their answer to OnChoseDownloadHandleEvent, so confirming either of them
		// starts the download.
		if(index == 1)
		{
			if(CGlobleConfig.NetWorkType == 1)
			{
				CGlobleConfig.isDownloadOnePackage = true;
				ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_LATERDOWNLOAD_PANEL);
			}
			else if(CGlobleConfig.NetWorkType == 0)
			{
				CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform,EDialogType.EN_DIALOG_TYPE_ERROR);
				dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
				dialog.ShowDialog("当前未连接WiFi，继续下载会使用手机流量，是否继续？","提示");
				dialog.delegate_ = OnChoseDownloadHandleEvent;
			}
			else
			{
				CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform,EDialogType.EN_DIALOG_TYPE_ERROR);
				dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
				dialog.ShowDialog("需要连接网络才可以更新!","提示");
				dialog.delegate_ = OnChoseDownloadHandleEvent;
			}
		}
	}
	private void OnButtonClickCallBack(GameObject Obj)
	{
		// The sound plays for every call, including messenger calls whose object matches neither
		// the node nor the gift.
		ISingleton<CAudioManager>.Instance().PlayAudio("button");
		//判断星球在战斗中可点击
		if(gameObject == Obj)
		{
			// Completed levels can always be entered again; an uncompleted level responds only
			// while isAtBattle_ is set; any other level does nothing beyond the sound.
			if(IsComplete_)
			{
				// Download gate: in scene progress 1, level index 10 and above (level number 11
				// onward) needs the pack, and in any scene progress above 1 every level needs it.
				// For example, index 3 in scene progress 1 enters directly.
				if(!CGameData.Instance().IsDownLoadTower)
				{
					//强制下载
					if(ISingleton<CSystemChoseSceneDataManager>.Instance().SceneProgress_.ID == 1 && LevelIndex_ >= 10)
					{
						CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform,EDialogType.EN_DIALOG_TYPE_ERROR);
						dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
						dialog.ShowDialog("需要下载[FF0000]英雄资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？","提示");
						dialog.delegate_ = OnDialogDownloadResourceHandleEvent;
					}
					else if(ISingleton<CSystemChoseSceneDataManager>.Instance().SceneProgress_.ID > 1)
					{
						CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform,EDialogType.EN_DIALOG_TYPE_ERROR);
						dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
						dialog.ShowDialog("需要下载[FF0000]英雄资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？","提示");
						dialog.delegate_ = OnDialogDownloadResourceHandleEvent;
					}
					else
					{
						ISingleton<CSystemChoseSceneDataManager>.Instance().OnChoseSceneItem(LevelIndex_);
					}
				}
				else
				{
					ISingleton<CSystemChoseSceneDataManager>.Instance().OnChoseSceneItem(LevelIndex_);
				}
			}
			else
			{
				// The in-battle level passes through the same download gate as a completed level.
				if(isAtBattle_)
				{
					if(!CGameData.Instance().IsDownLoadTower)
					{
						//强制下载
						if(ISingleton<CSystemChoseSceneDataManager>.Instance().SceneProgress_.ID == 1 && LevelIndex_ >= 10)
						{
							CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform,EDialogType.EN_DIALOG_TYPE_ERROR);
							dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
							dialog.ShowDialog("需要下载[FF0000]英雄资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？","提示");
							dialog.delegate_ = OnDialogDownloadResourceHandleEvent;
						}
						else if(ISingleton<CSystemChoseSceneDataManager>.Instance().SceneProgress_.ID > 1)
						{
							CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform,EDialogType.EN_DIALOG_TYPE_ERROR);
							dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
							dialog.ShowDialog("需要下载[FF0000]英雄资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？","提示");
							dialog.delegate_ = OnDialogDownloadResourceHandleEvent;
						}
						else
						{
							ISingleton<CSystemChoseSceneDataManager>.Instance().OnChoseSceneItem(LevelIndex_);
						}
					}
					else
					{
						ISingleton<CSystemChoseSceneDataManager>.Instance().OnChoseSceneItem(LevelIndex_);
					}
				}
			}
		}
		else if(GiftIcon_.gameObject == Obj && isAtBattle_)
		{
			if(!CGameData.Instance().IsDownLoadTower )
			{
				//强制下载
				if(ISingleton<CSystemChoseSceneDataManager>.Instance().SceneProgress_.ID == 1 && LevelIndex_ == 10)
				{
					CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform,EDialogType.EN_DIALOG_TYPE_ERROR);
					dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
					dialog.ShowDialog("需要下载[FF0000]英雄资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？","提示");
					dialog.delegate_ = OnDialogDownloadResourceHandleEvent;
					return;
				}
			}
			//记录奖励领取gamelog
			if(Rewards_[0] > 300 && Rewards_[0] < 400)
			{
				//hero 礼包
				CTowerTemplete hero = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(Rewards_[0] % 100);
				// The second argument is a global level number, SceneId_ * 20 + LevelIndex_ + 1;
				// scene 2, index 4 gives 45.
				CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(9,
				                                                                  (ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_ * 20 + LevelIndex_ +1).ToString(),
				                                                                  "[]",
				                                                                  0,
				                                                                  0,
				                                                                  "[]",
				                                                                  (Rewards_[0] % 100).ToString() + "_" + hero.InitialStar_.ToString());
			}
			else
			{
				// Every other reward is logged as a JSON list holding one CSellGoods built from
				// Rewards_[0] and Rewards_[1].
				List<CSellGoods> goods = new List<CSellGoods>();
				CSellGoods good = new CSellGoods();
				good.item_id = Rewards_[0];
				good.item_num = Rewards_[1];
				goods.Add(good);
				CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(9,
				                                                                  (ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_ * 20 + LevelIndex_ +1).ToString(),
				                                                                  "[]",
				                                                                  0,
				                                                                  0,
				                                                                  LitJson.JsonMapper.ToJson(goods),
				                                                                  "");
			}

			// After logging, the reward is marked taken and the goods granted. The log is then
			// saved and sent, the icon hidden, the goods panel queued, and player and scene
			// progress written out.
			CGameData.Instance().GetSceneProgress().SetRewards(ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_,LevelIndex_);
			ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsInfo(Rewards_[0],Rewards_[1]);
			CGameData.Instance().SaveWriteGameLogData();
			ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
			GiftIcon_.gameObject.SetActive(false);
			ISingleton<CSystemGoodsInfoDataManager>.Instance().isCompleteTower_ = false;
			ISingleton<CSystemGoodsInfoDataManager>.Instance().isLotteryTower_ = false;
			ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL);
			ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
			ISingleton<CGameDataConfig>.Instance().WriteSceneProgressData(CGameData.Instance().GetSceneProgress());
		}
	}

	/// <summary>
	/// levelid is zero-based, and the number shown is levelid + 1. rewards must be non-null because
	/// its Count is read.
	/// </summary>
	public void SetInfo(bool complete,bool isreward,ESceneType type,int roadcount,int sceneid,int levelid,bool isatbattle,bool[] taskcomplete,EMedalType marktype,List<int> rewards)
	{
		Rewards_ = rewards;
		LevelIndex_ = levelid;
		isAtBattle_ = isatbattle;

		IsComplete_ = complete;
		// Two-digit numbers use two sprites. For levelid 14 the number is 15: sprite1 shows "1"
		// and the cloned Sprite2 shows "5", and the enabled UIGrid lays them out side by side.
		if(levelid +1 > 9)
		{
			//有编号的话原来的的号码图片应该左移一个单位，是一个10位以上的数字
			GameObject sprite1 = LevelNumLabel_.transform.FindChild("Sprite").gameObject;
			GameObject sprite2 = MonoBehaviour.Instantiate(sprite1) as GameObject;
			sprite2.name = "Sprite2";
			sprite2.transform.parent = sprite1.transform.parent;
			sprite2.transform.localScale = Vector3.one;
			sprite2.transform.localPosition = sprite1.transform.localPosition;

			sprite1.GetComponent<UISprite>().spriteName = ((levelid +1)/10).ToString();
			sprite2.GetComponent<UISprite>().spriteName = ((levelid +1)%10).ToString();
			LevelNumLabel_.GetComponent<UIGrid>().enabled = true;

			// Levels that are neither complete nor at battle get black digits; all others get
			// white ones.
			if(!IsComplete_ && !isAtBattle_)
			{
				sprite1.GetComponent<UISprite>().color = Color.black;
				sprite2.GetComponent<UISprite>().color = Color.black;
			}
			else
			{
				sprite1.GetComponent<UISprite>().color = Color.white;
				sprite2.GetComponent<UISprite>().color = Color.white;
			}
		}
		else
		{
			LevelNumLabel_.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = (levelid +1).ToString();

			if(!IsComplete_ && !isAtBattle_)
			{
				LevelNumLabel_.transform.FindChild("Sprite").GetComponent<UISprite>().color = Color.black;
			}
			else
			{
				LevelNumLabel_.transform.FindChild("Sprite").GetComponent<UISprite>().color = Color.white;
			}
		}

		// flag ends true only if every task is complete; an empty array also leaves it true.
		bool flag = true;
		for(int i = 0 ; i < taskcomplete.Length; i ++)
		{
			if(!taskcomplete[i])
			{
				flag = false;
			}
		}

		if(flag)
		{
			SanStarObj.SetActive(true);
			SanStarObj.transform.FindChild("Sprite_qiu").GetComponent<UISpriteAnimation>().enabled = false;
			// Each node starts its bubble animation after its own random delay between 0 and 2
			// seconds, so the nodes do not animate in step.
			StartCoroutine(ShowPaoPao(UnityEngine.Random.Range(0f,2f)));
		}
		else
		{
			SanStarObj.SetActive(false);
		}

		// Medal maps to star count: none gives 0, normal 1, silver 2 and gold 3. With no medal the
		// mark is the battle mark for the current level and the lock mark otherwise; any medal
		// sets the battle mark.
		if(marktype == EMedalType.EN_MEDAL_NONE)
		{
			ShowStar(0);
			if(isatbattle)
			{
				LevelSprite_.spriteName = "texture_Scenelevel_Mark_Atbattle";
			}
			else
			{
				LevelSprite_.spriteName = "texture_Scenelevel_Mark_Lock";
			}
		}
		else if(marktype == EMedalType.EN_MEDAL_NORMAL)
		{
			ShowStar(1);
			if(flag)
			{
				LevelSprite_.spriteName = "texture_Scenelevel_Mark_Atbattle";
			}
			else
			{
				LevelSprite_.spriteName = "texture_Scenelevel_Mark_Atbattle";
			}
		}
		else if(marktype == EMedalType.EN_MEDAL_SILVER)
		{
			ShowStar(2);
			if(flag)
			{
				LevelSprite_.spriteName = "texture_Scenelevel_Mark_Atbattle";
			}
			else
			{
				LevelSprite_.spriteName = "texture_Scenelevel_Mark_Atbattle";
			}
		}
		else if(marktype == EMedalType.EN_MEDAL_GOLD)
		{
			ShowStar(3);
			if(flag)
			{
				LevelSprite_.spriteName = "texture_Scenelevel_Mark_Atbattle";
			}
			else
			{
				LevelSprite_.spriteName = "texture_Scenelevel_Mark_Atbattle";
			}
		}



		// The gift shows only for a level that is neither complete nor already rewarded and that
		// has at least one reward entry.
		if(!IsComplete_ && !isreward )
		{
			if(rewards.Count != 0)
			{
				GiftIcon_.gameObject.SetActive(true);
			}
			else
			{
				GiftIcon_.gameObject.SetActive(false);
			}
		}
		else
		{
			GiftIcon_.gameObject.SetActive(false);
		}

		// 20 is passed as the boss level index, so levelid 20 gets the boss island.
		SetSceneBg(sceneid,levelid,20,type,roadcount);
	}


	/// <summary>
	/// The scene id selects the art set for ids 1 to 6; any other id leaves path empty. The scene
	/// type then picks a variant and offset, after which level 0 is overridden with the home island
	/// and maxid with the boss island. A type outside the three cases sets nothing unless one of
	/// those overrides applies.
	/// </summary>
	private void SetSceneBg(int scenid,int levelid,int maxid,ESceneType type,int roadcout)
	{
		string path = string.Empty;
		switch(scenid)
		{
		case 1:
			path = "forest";
			break;
		case 2:
			path = "wave";
			break;
		case 3:
			path = "desert";
			break;
		case 4:
			path = "lava";
			break;
		case 5:
			path = "snow";
			break;
		case 6:
			path = "cave";
			break;
		}

		switch(type)
		{
		case ESceneType.EN_SCENE_NORMAL:
			if(roadcout == 1)
			{
				SceneBg_.spriteName = "texture_island_" + path + "_normal";
			}
			else
			{
				SceneBg_.spriteName = "texture_island_" + path + "_normal2";
			}
			// MakePixelPerfect resizes the sprite to its native size before the per-scene offset
			// is applied.
			SceneBg_.MakePixelPerfect();
			SceneBg_.transform.localPosition = roadcout == 1 ? GetNormalPosition(scenid) : GetNormal2Position(scenid);
			break;
		case ESceneType.EN_SCENE_FORTMODE:
			SceneBg_.spriteName = "texture_island_" + path + "_lair";
			SceneBg_.MakePixelPerfect();
			SceneBg_.transform.localPosition = GetLairPosition(scenid);
			break;
		case ESceneType.EN_SCENE_LIMITTIME:
			SceneBg_.spriteName = "texture_island_" + path + "_circle";
			SceneBg_.MakePixelPerfect();
			SceneBg_.transform.localPosition = GetCirclePosition(scenid);
			break;
		}



		if(levelid == 0)
		{
			SceneBg_.spriteName = "texture_island_" + path + "_home";
			SceneBg_.MakePixelPerfect();
			SceneBg_.transform.localPosition = GetHomePosition(scenid);
		}
		else if(levelid == maxid)
		{
			SceneBg_.spriteName = "texture_island_" + path + "_boss";
			SceneBg_.MakePixelPerfect();
			SceneBg_.transform.localPosition = GetBossPosition(scenid);
		}
	}

	/// <summary>
	/// Each position table maps scene ids 1 to 6 to a local offset for one background variant and
	/// falls back to a default for any other id.
	/// </summary>
	private Vector3 GetHomePosition(int id)
	{
		switch((int)id)
		{
		case 1:
		{
			return new Vector3(-49,53,0);
		}
		case 2:
		{
			return new Vector3(12,-27,0);
		}
		case 3:
		{
			return new Vector3(40,88,0);
		}
		case 4:
		{
			return new Vector3(28,30,0);
		}
		case 5:
		{
			return new Vector3(-43,30,0);
		}
		case 6:
		{
			return new Vector3(-28,18,0);
		}

		}

		return new Vector3(-28,18,0);
	}

	private Vector3 GetNormalPosition(int id)
	{
		switch((int)id)
		{
		case 1:
		{
			return new Vector3(0,-30,0);
		}
		case 2:
		{
			return new Vector3(0,-30,0);
		}
		case 3:
		{
			return new Vector3(0,-9.5f,0);
		}
		case 4:
		{
			return new Vector3(0,-16,0);
		}
		case 5:
		{
			return new Vector3(0,-33,0);
		}
		case 6:
		{
			return new Vector3(0,-22,0);
		}
			
		}
		
		return new Vector3(0,-30,0);
	}

	private Vector3 GetNormal2Position(int id)
	{
		switch((int)id)
		{
		case 1:
		{
			return new Vector3(0,-30,0);
		}
		case 2:
		{
			return new Vector3(0,-30,0);
		}
		case 3:
		{
			return new Vector3(0,-20,0);
		}
		case 4:
		{
			return new Vector3(0,-20,0);
		}
		case 5:
		{
			return new Vector3(0,-30,0);
		}
		case 6:
		{
			return new Vector3(16,-30,0);
		}
			
		}
		
		
		return new Vector3(0,-30,0);
	}

	private Vector3 GetCirclePosition(int id)
	{
		switch((int)id)
		{
		case 1:
		{
			return new Vector3(0,-30,0);
		}
		case 2:
		{
			return new Vector3(-16,-31,0);
		}
		case 3:
		{
			return new Vector3(-11,-25,0);
		}
		case 4:
		{
			return new Vector3(28,-14,0);
		}
		case 5:
		{
			return new Vector3(-28,-45,0);
		}
		case 6:
		{
			return new Vector3(14,-62,0);
		}
			
		}
		
		return new Vector3(0,-30,0);
	}

	private Vector3 GetLairPosition(int id)
	{
		switch((int)id)
		{
		case 1:
		{
			return new Vector3(0,0,0);
		}
		case 2:
		{
			return new Vector3(10,0,0);
		}
		case 3:
		{
			return new Vector3(10,18,0);
		}
		case 4:
		{
			return new Vector3(0,18,0);
		}
		case 5:
		{
			return new Vector3(-18,0,0);
		}
		case 6:
		{
			return new Vector3(0,0,0);
		}
			
		}
		
		return new Vector3(0,-30,0);
	}

	/// <summary>
	/// Returns the same offsets as GetHomePosition for every id, default included.
	/// </summary>
	private Vector3 GetBossPosition(int id)
	{
		switch((int)id)
		{
		case 1:
		{
			return new Vector3(-49,53,0);
		}
		case 2:
		{
			return new Vector3(12,-27,0);
		}
		case 3:
		{
			return new Vector3(40,88,0);
		}
		case 4:
		{
			return new Vector3(28,30,0);
		}
		case 5:
		{
			return new Vector3(-43,30,0);
		}
		case 6:
		{
			return new Vector3(-28,18,0);
		}
			
		}
		
		return new Vector3(-28,18,0);
	}


	/// <summary>
	/// Count 2 shows stars 1 and 2 without star 0 and moves them by (-8,5) and (8,5) from wherever
	/// they currently sit. Counts outside 0 to 3 change nothing.
	/// </summary>
	private void ShowStar(int count)
	{
		switch(count)
		{
		case 0:
		{
			StarList_[0].SetActive(false);
			StarList_[1].SetActive(false);
			StarList_[2].SetActive(false);
			break;
		}
		case 1:
		{
			StarList_[0].SetActive(true);
			StarList_[1].SetActive(false);
			StarList_[2].SetActive(false);
			break;
		}
		case 2:
		{
			StarList_[0].SetActive(false);
			StarList_[1].SetActive(true);
			StarList_[2].SetActive(true);
			StarList_[1].transform.localPosition = StarList_[1].transform.localPosition + new Vector3(-8,5,0);
			StarList_[2].transform.localPosition = StarList_[2].transform.localPosition + new Vector3(8,5,0);
			break;
		}
		case 3:
		{
			StarList_[0].SetActive(true);
			StarList_[1].SetActive(true);
			StarList_[2].SetActive(true);
			break;
		}

		}
	}

	/// <summary>
	/// Runs as a coroutine, which Unity stops if the node's GameObject is deactivated before the
	/// delay ends.
	/// </summary>
	private IEnumerator ShowPaoPao(float time)
	{
		yield return new WaitForSeconds(time);
		SanStarObj.transform.FindChild("Sprite_qiu").GetComponent<UISpriteAnimation>().enabled = true;
	}
}
