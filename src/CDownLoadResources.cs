/*
 * Loads asset bundles over the network through one persistent MonoBehaviour, and loads Resources
 * assets synchronously. A public download clears Unity's bundle cache, builds the URL from a
 * prefix, the asset name and ".sellelio", and starts a coroutine. That coroutine fetches the bytes
 * with WWW, transforms every byte, builds the bundle from memory in a nested coroutine, and then
 * runs the callback. The SAssetResult overloads all fill one shared object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CDownLoadResources : MonoBehaviour
{
    public static CDownLoadResources instance_ = null;
    /// <summary>
    /// Reused for every SAssetResult callback rather than created per load, so a callback that
    /// keeps the result must copy AssetBundleObj and strName before another load finishes.
    /// </summary>
    private SAssetResult SAssetResult = new SAssetResult();
    /// <summary>
    /// The first call makes a GameObject with this component that survives scene loads, so its
    /// coroutines keep running across scenes; later calls return it.
    /// </summary>
    public static CDownLoadResources Instance()
    {
        if (instance_ == null)
        {
            GameObject gameObject = new GameObject("resource_download_manager");

            instance_ = gameObject.AddComponent<CDownLoadResources>();

            DontDestroyOnLoad(gameObject);
        }

        return instance_;
    }


    private IEnumerator DownLoadAssetBundle(string path, System.Action<AssetBundle, EDownLoadResult> onComplete, int version)
    {
        WWW bundle = new WWW(path);

        yield return bundle;

        if (bundle.isDone && string.IsNullOrEmpty(bundle.error))
        {
            Debug.Log("下载完成： " + path);

            byte[] buff = bundle.bytes;

            // Each byte is XORed with 0xde and then subtracted from 0xff, in that order; for
            // example 0x00 becomes 0xde, then 0x21.
            for (int i = 0; i < buff.Length; i++)
            {
                buff[i] = (byte)(buff[i] ^ 0xde);
            }

            for (int i = 0; i < buff.Length; i++)
            {
                buff[i] = (byte)(0xff - buff[i]);
            }

            // Waiting here keeps the WWW alive until the bundle is built and the callback has run;
            // Dispose comes only after that.
            yield return StartCoroutine(LoadBundle(buff, onComplete));

            if (buff != null)
            {
                buff = null;
            }

            if (bundle != null)
            {
                bundle.Dispose();
                bundle = null;
            }
        }
        else
        {
            Debug.Log("下载出错" + bundle.error);
            // On failure the callback gets a null bundle with EN_DOWNLOAD_FAILED, and the WWW is
            // disposed afterwards.
            onComplete(null, EDownLoadResult.EN_DOWNLOAD_FAILED);
            bundle.Dispose();
            bundle = null;
        }
    }


    private IEnumerator DownLoadAssetBundle(string name, string path, System.Action<SAssetResult, EDownLoadResult> onComplete, int version)
    {
        WWW bundle = new WWW(path);

        yield return bundle;

        if (bundle.isDone && string.IsNullOrEmpty(bundle.error))
        {
            Debug.Log("下载完成： " + path);

            byte[] buff = bundle.bytes;

            for (int i = 0; i < buff.Length; i++)
            {
                buff[i] = (byte)(buff[i] ^ 0xde);
            }

            for (int i = 0; i < buff.Length; i++)
            {
                buff[i] = (byte)(0xff - buff[i]);
            }

            yield return StartCoroutine(LoadBundle(name, buff, onComplete));

            if (buff != null)
            {
                buff = null;
            }

            if (bundle != null)
            {
                bundle.Dispose();
                bundle = null;
            }
        }
        else
        {
            Debug.Log("下载出错" + bundle.error);
            // Failure still reports through the shared SAssetResult, with the bundle cleared and
            // the requested name set so the caller can tell which load failed.
            SAssetResult.AssetBundleObj = null;
            SAssetResult.strName = name;
            onComplete(SAssetResult, EDownLoadResult.EN_DOWNLOAD_FAILED);
            bundle.Dispose();
            bundle = null;
        }
    }


    /// <summary>
    /// Reports EN_DOWNLOAD_SUCESS whatever acr.assetBundle holds, so bytes that do not form a
    /// bundle reach the callback as a success.
    /// </summary>
    private IEnumerator LoadBundle(byte[] decryptedData, System.Action<AssetBundle, EDownLoadResult> onComplete)
    {
        AssetBundleCreateRequest acr = AssetBundle.CreateFromMemory(decryptedData);

        yield return acr;

        onComplete(acr.assetBundle, EDownLoadResult.EN_DOWNLOAD_SUCESS);
    }

    private IEnumerator LoadBundle(string name, byte[] decryptedData, System.Action<SAssetResult, EDownLoadResult> onComplete)
    {
        AssetBundleCreateRequest acr = AssetBundle.CreateFromMemory(decryptedData);

        yield return acr;

        SAssetResult.AssetBundleObj = acr.assetBundle;
        SAssetResult.strName = name;
        onComplete(SAssetResult, EDownLoadResult.EN_DOWNLOAD_SUCESS);
    }

    private IEnumerator DownLoadEditorResources(string assetname, System.Action<UnityEngine.Object, EDownLoadResult> onComplete, System.Type type)
    {
        Object obj = Resources.LoadAssetAtPath(assetname, type);
        onComplete(obj, EDownLoadResult.EN_DOWNLOAD_SUCESS);

        yield return obj;
    }



    public void ResourcesDownload(string path, System.Action<UnityEngine.Object, EDownLoadResult> onComplete)
    {
        ClearCaching();

        Object obj = Resources.Load(path);
        // The callback runs before this method returns and reports success even when
        // Resources.Load finds nothing, so callers must check obj.
        onComplete(obj, EDownLoadResult.EN_DOWNLOAD_SUCESS);

        if (obj != null)
        {
            obj = null;
        }
    }

    public void ResourcesDownload(string path, string assetname, System.Action<UnityEngine.Object, EDownLoadResult> onComplete)
    {
        ClearCaching();

        // Path and name are joined directly, so path must carry its own separator: "ui/" plus
        // "icon" loads "ui/icon".
        Object obj = Resources.Load(path + assetname);
        onComplete(obj, EDownLoadResult.EN_DOWNLOAD_SUCESS);

        if (obj != null)
        {
            obj = null;
        }
    }

    public void AssetBundleDownload(string assetname, System.Action<AssetBundle, EDownLoadResult> onComplete, bool islater = false)
    {
        ClearCaching();

        // islater picks LATER_RES_PATH_PRFIX; otherwise "Remote_config" becomes RES_PATH_PRFIX +
        // "Remote_config.sellelio".
        if (islater)
        {
            StartCoroutine(DownLoadAssetBundle(CGlobleConfig.LATER_RES_PATH_PRFIX + assetname + ".sellelio", onComplete, 5));
        }
        else
        {
            StartCoroutine(DownLoadAssetBundle(CGlobleConfig.RES_PATH_PRFIX + assetname + ".sellelio", onComplete, 5));
        }
    }

    public void AssetBundleDownload(string assetname, System.Action<SAssetResult, EDownLoadResult> onComplete, bool islater = false)
    {
        ClearCaching();

        if (islater)
        {
            StartCoroutine(DownLoadAssetBundle(assetname, CGlobleConfig.LATER_RES_PATH_PRFIX + assetname + ".sellelio", onComplete, 5));
        }
        else
        {
            StartCoroutine(DownLoadAssetBundle(assetname, CGlobleConfig.RES_PATH_PRFIX + assetname + ".sellelio", onComplete, 5));
        }
    }

    public void ByteBundleDownLoad(string path, System.Action<UnityEngine.Object, EDownLoadResult> onComplete)
    {
        ClearCaching();
    }

    public void ClearCaching()
    {
        Caching.CleanCache();
    }

}
