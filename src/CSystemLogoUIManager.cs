/*
 * Runs the logo screen. When the resource-config event arrives, it loads the "Audio1" bundle and
 * registers its clips, then plays "logo" and starts a coroutine. After two seconds the coroutine
 * hides the health object, and after one more it loads the "UI_Common" bundle and disables this
 * object. When that bundle arrives, resource-complete is broadcast and the login panel is loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSystemLogoUIManager : MonoBehaviour
{
    public GameObject health;
    void OnEnable()
    {
        // Subscribed in OnEnable and removed in OnDisable, so disabling the object in ShowLogin
        // also stops further callbacks.
        Messenger.AddListener(ResConfigDownLoadCallBack, ESystemEventType.EN_SYSTEM_ALLCONFIG_RESCOURSE_EN_SYSTEM_RESCOURSE_COMPLETE);
    }

    void OnDisable()
    {
        Messenger.RemoveListener(ResConfigDownLoadCallBack, ESystemEventType.EN_SYSTEM_ALLCONFIG_RESCOURSE_EN_SYSTEM_RESCOURSE_COMPLETE);
    }

    // Use this for initialization
	void Start ()
	{
        
	}

    private void ResConfigDownLoadCallBack()
    {
        CDownLoadResources.Instance().AssetBundleDownload("Audio1", OnAudioCompleteCallBack);
    }

    /// <summary>
    /// Must run after the audio is registered; gameObject.SetActive(false) comes last, after the
    /// bundle request has been issued.
    /// </summary>
    private IEnumerator ShowLogin()
    {
        yield return new WaitForSeconds(2);
        health.SetActive(false);
        yield return new WaitForSeconds(1);
        ISingleton<CUIWindowManager>.Instance().DownLoadResources(3);
        CDownLoadResources.Instance().AssetBundleDownload("UI_Common", FontsCompleteCallBack, false);
        gameObject.SetActive(false);
    }

    private void OnAudioCompleteCallBack(SAssetResult obj, EDownLoadResult result)
    {
        // On failure or a null bundle nothing follows, so the coroutine never starts and the login
        // panel is not loaded.
        if (obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            var newObj = obj.AssetBundleObj.LoadAll();
            for (int i = 0; i < newObj.Length; i++)
            {
                ISingleton<Calratec.CSceneResourceDataManager>.Instance().AddAudioResource(newObj[i].name, newObj[i]);
            }

            obj.AssetBundleObj.Unload(false);

            ISingleton<CAudioManager>.Instance().PlayAudio("logo");
            StartCoroutine(ShowLogin());
        }
    } 

    private void FontsCompleteCallBack(SAssetResult obj, EDownLoadResult result)
    {
        if (obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            // The returned object is not used; the loaded bundle is what later steps depend on.
            var newObj = obj.AssetBundleObj.Load(obj.strName, typeof(GameObject));

            Messenger.Broadcast(ESystemEventType.EN_SYSTEM_RESCOURSE_COMPLETE);

         
            //换装扮,载入背景
            ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_NULL, false, false);
            ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Login, EUIWindowID.EN_UIWID_LOGIN_PANEL);
        }
    }
}
