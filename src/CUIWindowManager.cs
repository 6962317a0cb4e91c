/*
 * Keeps track of the game's screens: it creates them from prefabs, shows, layers, hides and
 * destroys them, and fetches the bundles that hold them. Each EUIWindowID maps to a prefab name.
 * DownloadUIResource downloads a group's bundle, caches every known prefab in it with
 * CSceneResourceDataManager and announces completion through Messenger. ShowWindow closes the
 * current screens and shows one, either reusing a created window, instantiating a cached prefab,
 * or loading it from Resources. AddShowWindow layers a screen over the current ones at a chosen
 * NGUI depth. totalWindow_ holds every created window by id, and activeWindow_ holds the ones on
 * screen now.
 */
using UnityEngine;
using System.Collections.Generic;
using Calratec;

public class CUIWindowManager : ISingleton<CUIWindowManager>
{
	/// <summary>
	/// Guide objects by name, filled by AddGuideObj.
	/// </summary>
	public Dictionary<string,GameObject> NewbieGuideObjList = new Dictionary<string, GameObject>();
	//UIRoot
	public GameObject uiRoot_ = null;
	//loadingui
	public GameObject uiLogin_ = null;
	
	/// <summary>
	/// Pending bundle requests; entries stay until DownLoadResources clears the list, so each
	/// completed download of a group announces every request of that group recorded so far.
	/// </summary>
	private List<SUIRescourse>  uiRescourse = new List<SUIRescourse>();
	//所有创建的界面
	private Dictionary<EUIWindowID, CBaseWindow> totalWindow_ = new Dictionary<EUIWindowID, CBaseWindow> ();
	//当前显示的界面
	List<CBaseWindow> activeWindow_ = new List<CBaseWindow> ();
	//ui资源路径对应关系
	Dictionary<EUIWindowID, string> windowsPathDict_ = new Dictionary<EUIWindowID, string> ();


	/// <summary>
	/// Holds the last nonzero depth passed to AddShowWindow or ADDDownLoadCallBack.
	/// </summary>
	int  Count_;

	public CUIWindowManager ()
	{
		// Looks up the scene object named "UI Root" at construction; every window is parented
		// under it.
		uiRoot_ = GameObject.Find ("UI Root");
		// Each id can be added once, because Dictionary.Add throws on a duplicate key; ids missing
		// here make ShowWindow and AddShowWindow throw KeyNotFoundException.
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_LOGIN_PANEL, "prefab_ui_login_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_SETTING_PANEL, "prefab_ui_setting_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_HELP_PANEL, "prefab_ui_help_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_DOWNLOAD_PANEL, "prefab_ui_download_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_UPDATE_PANEL, "prefab_ui_update_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_WORLD_PANEL, "prefab_ui_world_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_ACHIEVEMENT_PANEL, "prefab_ui_achievement_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_MAIL_PANEL, "prefab_ui_mail_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_MAIL_DETAILS_RECEVICE_PANEL, "prefab_ui_mail_details_recevice_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_MAIL_DETAILS_SHOW_PANEL, "prefab_ui_mail_details_show_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_ILLUSTRATED_PANEL, "prefab_ui_illustrated_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_DEBRISLIST_PANEL, "prefab_ui_debrislist_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_DAYCHECK_PANEL, "prefab_ui_daycheck_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_DAYTASK_PANEL, "prefab_ui_daytask_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_DEVELOP_PANEL, "prefab_ui_develop_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_DEVELOP_UPGRADE_PANEL, "prefab_ui_develop_upgrade_panel");

		windowsPathDict_.Add (EUIWindowID.EN_UIWID_LATERDOWNLOAD_PANEL, "prefab_ui_laterdownload_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_RECHARGE_PANEL, "prefab_ui_recharge_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_NOVICESREWARD_PANEL, "prefab_ui_novicesreward_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_SCENE_PANEL, "prefab_ui_scenelevel_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_SELECTTOWER_PANEL, "prefab_ui_selecttower_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_EVERYDAYREWARD_PANEL, "prefab_ui_everydayreward_panel");
		//游戏界面
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_GAME_PANEL, "prefab_ui_game_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_WINSETTLE_PANEL, "prefab_ui_winsettle_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_FAILSETTLE_PANEL, "prefab_ui_failsettle_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_TASK_PANEL, "prefab_ui_task_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_BOSSCOME_PANEL, "prefab_ui_bosscome_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_BATTLESETTING_PANEL, "prefab_ui_battlesetting_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_NEWMONSTER_PANEL, "prefab_ui_newmonster_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_DIALOG_PANEL, "prefab_ui_dialog_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_GOODS_PANEL, "prefab_ui_goods_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_GOODSLIST_PANEL, "prefab_ui_goodslist_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_NEWBIEGUIDE_PANEL, "prefab_ui_newbieguide_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_WAITING_PANEL, "prefab_ui_waiting_panel");

	    //商店惊喜大轰炸
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_SHOP_PANEL, "prefab_ui_shop_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_ORDER_PANEL, "prefab_ui_order_panel");
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_ENERGY_PANEL, "prefab_ui_energy_panel");

		//加载界面
		windowsPathDict_.Add (EUIWindowID.EN_UIWID_LOADING_PANEL, "prefab_ui_loading_panel");
		 
	}

	public void DownloadUIResource(EUIWindowType uiType,EUIWindowID nextWindowID,bool isShowWindow = true,bool isAddShowWindow = false)
	{
		// The request is recorded before the download starts so that the completion handler can
		// find it by type.
		SUIRescourse uiR = new SUIRescourse();
		uiR.type = uiType;
		uiR.id = nextWindowID ;
		uiR.isShowWindow = isShowWindow;
		uiR.isAddShowWindow = isAddShowWindow;
		uiRescourse.Add(uiR);
		// Each group has its own callback because the download result does not say which group it
		// was; EN_UI_Resources and other types are recorded but start no download.
		if(uiType == EUIWindowType.EN_UI_Login)
		{
			CDownLoadResources.Instance().AssetBundleDownload("UI_Login",UILoginCompleteCallBack,false);
		}
		else if(uiType == EUIWindowType.EN_UI_World)
		{
			CDownLoadResources.Instance().AssetBundleDownload("UI_World",UIWorldCompleteCallBack,false);

		}
		else if(uiType == EUIWindowType.EN_UI_Scene)
		{
			CDownLoadResources.Instance().AssetBundleDownload("UI_Scene",UISceneCompleteCallBack,false);
		}
		else if(uiType == EUIWindowType.EN_UI_Game)
		{
			CDownLoadResources.Instance().AssetBundleDownload("UI_Game",UIGameCompleteCallBack,false);
		}
		else if(uiType == EUIWindowType.EN_UI_Other)
		{
			CDownLoadResources.Instance().AssetBundleDownload("UI_Other",UIOtherCompleteCallBack,false);
		}
	}

	private void UILoginCompleteCallBack(SAssetResult obj,EDownLoadResult result)
	{
		// Tags the result with its group before the shared handler uses it as the cache key.
		obj.uiType = EUIWindowType.EN_UI_Login;
		AssetBundleCompleteCallBack(obj,result);
	}

	private void UIWorldCompleteCallBack(SAssetResult obj,EDownLoadResult result)
	{
		obj.uiType = EUIWindowType.EN_UI_World;
		AssetBundleCompleteCallBack(obj,result);
	}

	private void UISceneCompleteCallBack(SAssetResult obj,EDownLoadResult result)
	{
		obj.uiType = EUIWindowType.EN_UI_Scene;
		AssetBundleCompleteCallBack(obj,result);
	}

	private void UIGameCompleteCallBack(SAssetResult obj,EDownLoadResult result)
	{
		obj.uiType = EUIWindowType.EN_UI_Game;
		AssetBundleCompleteCallBack(obj,result);
	}

	private void UIOtherCompleteCallBack(SAssetResult obj,EDownLoadResult result)
	{
		obj.uiType = EUIWindowType.EN_UI_Other;
		AssetBundleCompleteCallBack(obj,result);
	}

	private void AssetBundleCompleteCallBack(SAssetResult obj ,EDownLoadResult result)
	{
		// A failed or empty download is dropped silently, so no completion message is sent.
		if(obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
		{
			foreach(KeyValuePair<EUIWindowID,string>kvp in windowsPathDict_)
			{
				// Only prefabs whose names appear in windowsPathDict_ are loaded and cached; other
				// assets in the bundle are ignored.
				if(obj.AssetBundleObj.Contains(kvp.Value))
				{
					UnityEngine.Object o = obj.AssetBundleObj.Load(kvp.Value);
					ISingleton<CSceneResourceDataManager>.Instance().AddUIAssetBundle(obj.uiType,kvp.Value,o);
				}
			}

			// Passing false frees the bundle itself but keeps the objects already loaded from it,
			// which the cache still references.
			obj.AssetBundleObj.Unload(false);
			for(int i = 0 ; i <uiRescourse.Count ; i++)
			{
				if(uiRescourse[i].type == obj.uiType)
				{
					// Requests made with isShowWindow get the request echoed back so a listener
					// can show the window; the rest only trigger the general resource-complete
					// event.
					if(uiRescourse[i].isShowWindow)
					{
						Messenger.Broadcast<SUIRescourse>(EUIEventType.EN_UI_LOADING_RESCOURSE_COMPLETE,uiRescourse[i]);
					}else
					{
						Messenger.Broadcast(ESystemEventType.EN_SYSTEM_RESCOURSE_COMPLETE);

					}
				}
			}

		}
	}

    private void DownLoadCallBack (UnityEngine.Object obj)
    {
		if (obj == null) {
			return;
		}
		UnityEngine.Debug.Log ("obj.name= ==  " + obj.name);

		// The window is put on layer_ui, reset under uiRoot_ and made active, all active windows
		// are shown, and it is then recorded by its own windowID_.
		GameObject window = UnityEngine.Object.Instantiate (obj) as GameObject;
        window.layer = LayerMask.NameToLayer("layer_ui");
        CUtilityFunction.SetParentAndReset (window, uiRoot_);

        CBaseWindow baseWindow = window.GetComponent<CBaseWindow> ();
        AddToActiveWindow (baseWindow);
        ShowActiveWindow ();

		AddToTaotalWindow (baseWindow);
    }

    private void ResourceDownLoadCallBack (UnityEngine.Object obj, EDownLoadResult result)
    {
		if(obj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
		{
			// Caches under the prefab's own name, but the later lookup in ShowWindow uses the
			// windowsPathDict_ name, so the cache is hit only if the two match.
			ISingleton<CSceneResourceDataManager>.Instance().AddUIAssetBundle(EUIWindowType.EN_UI_Resources,obj.name,obj);
			GameObject window = UnityEngine.Object.Instantiate (obj) as GameObject;
            window.layer = LayerMask.NameToLayer("layer_ui");
            CUtilityFunction.SetParentAndReset (window, uiRoot_);

			CBaseWindow baseWindow = window.GetComponent<CBaseWindow> ();
			AddToActiveWindow (baseWindow);
			ShowActiveWindow ();

			//保存所有界面
			AddToTaotalWindow (baseWindow);
		}
    }

	private void ADDDownLoadCallBack (UnityEngine.Object obj,int count = 0)
	{
		if(obj != null )
		{	
			GameObject window = UnityEngine.Object.Instantiate(obj) as GameObject;
			CUtilityFunction.SetParentAndReset (window, uiRoot_);
			CBaseWindow baseWindow = window.GetComponent<CBaseWindow> ();
			// An explicit count is used as the depth as is; otherwise the window goes ten above
			// the last slot. For example, with two active windows it gets 2 * 10 + 10 = 30 before
			// it is added.
			if(count != 0)
			{
				baseWindow.SetDepth(count);
				Count_ = count;
			}else
			{
				baseWindow.SetDepth(activeWindow_.Count* 10+ 10);
			}
			AddToActiveWindow (baseWindow);
			ShowActiveWindow ();
			AddToTaotalWindow (baseWindow);
		}
	}
	
	//界面窗口跳转
	public void ShowWindow (EUIWindowType uiType,EUIWindowID windowID,bool isclear = false)
	{
		// Every active window is hidden first (and destroyed too when isclear is set), which
		// leaves activeWindow_ empty.
		CloseActiveWindow (isclear);
		//判断当前窗口是否已经被创建过  
		if (totalWindow_.ContainsKey  (windowID)) {
			CBaseWindow window = totalWindow_[windowID];
			// activeWindow_ was just cleared, so a reused window gets depth 0.
			window.SetDepth (activeWindow_.Count * 10);
			AddToActiveWindow (window);
			ShowActiveWindow ();
		} else if (ISingleton<CSceneResourceDataManager>.Instance ().GetUIAssetBundleObj(uiType,windowsPathDict_[windowID]) == null && uiType == EUIWindowType.EN_UI_Resources) {
			CDownLoadResources.Instance().ResourcesDownload("Prefabs/UI/",windowsPathDict_[windowID],ResourceDownLoadCallBack);
		} else {
			DownLoadCallBack (ISingleton<CSceneResourceDataManager>.Instance ().GetUIAssetBundleObj(uiType,windowsPathDict_[windowID]));
		}
	}

	//增加激活界面数组
	private void  AddToActiveWindow(CBaseWindow window)
	{
		// Keeps each window in the list at most once, so ShowActiveWindow shows it once.
		if (!activeWindow_.Contains(window)) {
			activeWindow_.Add (window);
		}
	}

	//增加所有界面数组
	private void  AddToTaotalWindow(CBaseWindow window)
	{
		// Keyed by the window's own windowID_; the first window with a given id is kept.
		if (!totalWindow_.ContainsKey (window.windowID_)) {
			totalWindow_.Add (window.windowID_, window);
		}
	}

	//在后者界面加载前增加界面
	public void AddShowWindow (EUIWindowType uiType,EUIWindowID windowID,int count = 0)
	{
		//判断当前窗口是否已经被创建过
		if (totalWindow_.ContainsKey  (windowID)) {
			// Unlike ShowWindow, this leaves the current windows open and layers this one over
			// them.
			CBaseWindow window = totalWindow_[windowID];
			if(count != 0)
			{
				window.SetDepth(count);
				Count_= count;
			}else
			{
				// The depth counts the windows already active, so three active windows give 30; a
				// window already in the list counts itself.
				window.SetDepth (activeWindow_.Count * 10);
			}
			
			AddToActiveWindow (window);
			ShowActiveWindow ();

			AddToTaotalWindow (window);
		}
		else 
		{
					// There is no Resources fallback here: a group not cached yet yields null,
					// which ADDDownLoadCallBack ignores.
					ADDDownLoadCallBack (ISingleton<CSceneResourceDataManager>.Instance ().GetUIAssetBundleObj(uiType,windowsPathDict_[windowID]),count);
		}
	}

	//显示界面栈里的界面
	private void ShowActiveWindow ()
	{
		foreach (CBaseWindow window in activeWindow_) {
			if (window != null) {
				// Reactivates every window on the stack, not just the newest one.
				window.ShowWindow (true);
			}
		}
	}

	//关闭某个界面
	public void CloseWindow (EUIWindowID windowID, bool isClear = false)
	{
		foreach (CBaseWindow window in activeWindow_) {
			if (window.windowID_ == windowID) {
				activeWindow_.Remove (window);
				// The break is required, because removing from a list inside its foreach would
				// make the next step throw InvalidOperationException.
				break;
			}
		}
		//销毁当前界面
		if (isClear) {
			// With isClear, the window is destroyed and forgotten, so the next ShowWindow creates
			// it again; otherwise it is only hidden and kept for reuse.
			if (totalWindow_.ContainsKey (windowID)) {
				GameObject.Destroy (totalWindow_ [windowID].gameObject);
				totalWindow_.Remove (windowID);
			}
		} else {
			if (totalWindow_.ContainsKey (windowID)) {
				totalWindow_ [windowID].gameObject.SetActive (false);
			}
		}
	}

	public bool IsActiveWindow (EUIWindowID windowID)
	{
		if(totalWindow_.ContainsKey(windowID))
		{
			// activeSelf reads the window's own flag, so a window hidden only through a parent
			// still counts as active.
			if(totalWindow_[windowID].gameObject.activeSelf)
			{
				return true;
			}else
			{
				return false;
			}
		}else
		{
			
			return false;
		}
	}
	
	
	//关闭界面栈里的界面
	public void CloseActiveWindow (bool isclear = false)
	{
		//主界面栈内界面都添加直接关闭
		foreach(CBaseWindow window in activeWindow_)
		{
			if(window != null)
			{	
				// The newbie guide panel is never hidden or destroyed here, yet it is still
				// dropped from activeWindow_ below, so it stays on screen without being tracked as
				// active.
				if(window.windowID_!= EUIWindowID.EN_UIWID_NEWBIEGUIDE_PANEL)
				{
					window.gameObject.SetActive(false);
				}
				if(isclear)
				{
					if(totalWindow_.ContainsKey(window.windowID_))
					{
						if(window.windowID_!= EUIWindowID.EN_UIWID_NEWBIEGUIDE_PANEL)
						{
							GameObject.Destroy(window.gameObject);
							totalWindow_.Remove(window.windowID_);
						}
					}
				}
			}
		}
	    // Clearing after the loop rather than inside it keeps the foreach valid.
	    activeWindow_.Clear ();
	}

	public void AddGuideObj(string name ,GameObject obj)
	{
		if(NewbieGuideObjList.ContainsKey(name))
		{
			// An existing entry is replaced only when it is null, which with Unity's == also
			// covers a destroyed object; a live entry is kept.
			if(NewbieGuideObjList[name] ==null)
			{
				NewbieGuideObjList[name] = obj;
			}
		}else
		{
			NewbieGuideObjList.Add(name,obj);
		}

	}

	public void DownLoadResources (int number)
	{
		uiRescourse.Clear ();
		// With isclear set, the current windows are destroyed (except the newbie guide) before the
		// loading panel is shown from Resources, and listeners are then told how many resources to
		// fetch.
		ShowWindow (EUIWindowType.EN_UI_Resources, EUIWindowID.EN_UIWID_LOADING_PANEL,true);
		Messenger.Broadcast<int> (EUIEventType.EN_UI_LOADING_DOWNLOAD_RESOURCES, number);
        
	}
}
