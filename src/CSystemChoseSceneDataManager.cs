/*
 * Singleton that holds the chosen scene and level for the scene-selection screen. The constructor
 * builds node positions for six map layouts. InitData loads the chosen scene id and its medal
 * progress from CGameData, and level nodes call OnChoseSceneItem, which records the level and
 * opens the tower-selection window through EnterGame.
 */
using UnityEngine;
using System.Collections.Generic;
using Calratec;

public class CSystemChoseSceneDataManager : ISingleton<CSystemChoseSceneDataManager> , IChoseSceneItemInterface
{
	public int MaxSceneNum_ = 3;
	public int SceneId_ = 1;
	public int LevelId_ = 0;
	public CSceneMedal SceneProgress_;
	/// <summary>
	/// Keys 0 to 5, each holding 20 node positions. Key 0 has its own layout, and keys 1 to 5 share
	/// the second one.
	/// </summary>
	public Dictionary<int,List<Vector3>> SceneListPosition_;

	public CSystemChoseSceneDataManager()
	{

		SceneListPosition_ = new Dictionary<int, List<Vector3>>();

		for(int i = 0; i < 6; i++)
		{
			List<Vector3> items = new List<Vector3>();
			if(i == 0)
			{
				items.Add(new Vector3(285,285));
				items.Add(new Vector3(500,435));
				items.Add(new Vector3(650,480));
				items.Add(new Vector3(790,435));
				items.Add(new Vector3(910,340));
				//第二列
				items.Add(new Vector3(1070,270));
				items.Add(new Vector3(1270,270));
				items.Add(new Vector3(1430,360));
				items.Add(new Vector3(1600,440));
				items.Add(new Vector3(1770,405));
				//第三列
				items.Add(new Vector3(1920,335));
				items.Add(new Vector3(2055,260));
				items.Add(new Vector3(2230,260));
				items.Add(new Vector3(2390,365));
				items.Add(new Vector3(2560,460));
				//第四列
				items.Add(new Vector3(2720,370));
				items.Add(new Vector3(2900,265));
				items.Add(new Vector3(3095,260));
				items.Add(new Vector3(3270,300));
				items.Add(new Vector3(3520,285));
			}
			else
			{
				items.Add(new Vector3(285,285));
				items.Add(new Vector3(520,415));
				items.Add(new Vector3(675,450));
				items.Add(new Vector3(845,480));
				items.Add(new Vector3(1005,400));
				//第二列
				items.Add(new Vector3(1130,310));
				items.Add(new Vector3(1300,235));
				items.Add(new Vector3(1480,310));
				items.Add(new Vector3(1615,400));
				items.Add(new Vector3(1775,480));
				//第三列
				items.Add(new Vector3(1940,400));
				items.Add(new Vector3(2075,310));
				items.Add(new Vector3(2250,235));
				items.Add(new Vector3(2425,310));
				items.Add(new Vector3(2555,400));
				//第四列
				items.Add(new Vector3(2715,480));
				items.Add(new Vector3(2885,400));
				items.Add(new Vector3(3030,310));
				items.Add(new Vector3(3200,235));
				items.Add(new Vector3(3470,285));
			}

			SceneListPosition_.Add(i,items);
		}
	}

	public void InitData()
	{
		// SceneProgress_ must be loaded before level nodes are clicked, because their download
		// gate reads SceneProgress_.ID.
		SceneId_ = CGameData.Instance().GetChoseSceneId();
		SceneProgress_ = CGameData.Instance().GetSceneProgress().GetChoseSceneMedal(SceneId_);

		CGameData.Instance().IsHaveFreeLottery();
	}

	public void SetChoseDiffScene(bool flag)
	{
	}

	public void OnChoseSceneItem(int index)
	{
		// The level is stored both here and in CGameData before EnterGame checks it.
		LevelId_ = index;
		CGameData.Instance().SetChoseLevelId(index);
		EnterGame();
	}

	public void SetChoseSceneId(int index)
	{
		SceneId_ = index;
		CGameData.Instance().SetChoseSceneId(index);
	}

	public void EnterGame()
	{
		// The map config is looked up with SceneId_ + 1, so scene 1 reads map 2. A level index at
		// or beyond that map's level count returns without opening anything.
		if(LevelId_ >= ISingleton<CMapConfig>.Instance().GetMapByItemID(SceneId_+1).LevelList_.Count)
		{
			return;
		}
		ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SELECTTOWER_PANEL, 20);
	}


}
