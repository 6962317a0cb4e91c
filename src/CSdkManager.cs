/*
 * Starts the platform kit when loaded and checks keys every frame. Home logs out and quits. Back
 * records the logout, saves play time and calls the Android activity.
 */
using UnityEngine;
using BrivoRix.Unity3d;
using Calratec;

public class CSdkManager : MonoBehaviour {
		
	void Awake() {
		BrivoRix.Unity3d.SdkU3d.setCallbackModule("RObj");
		Debug.Log("====ntInit====");
		BrivoRix.Unity3d.SdkU3d.init();
	}
	
	void Update() {
		if (Input.GetKeyDown(KeyCode.Home)) {
			BrivoRix.Unity3d.SdkU3d.ntLogout();
			Application.Quit();
		}
		else if(Input.GetKeyDown (KeyCode.Escape))
		{
			ExitGame();
		}
	}

	// 退出游戏
	private void ExitGame()
	{
		// These two steps are skipped when no game data exists. The Android call below still runs.
		if (CGameData.Instance() != null) 
		{
			CGameData.Instance().GetWriteGameLogMgr ().CreateLogOutRoleLog();
			CGameData.Instance().SaveTime();
		}

		Debug.Log ("游戏失败 发送记录");
		
		if (Application.platform == RuntimePlatform.Android) 
		{
			using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call ("OnExitGame");
			}
		}
	}
}
