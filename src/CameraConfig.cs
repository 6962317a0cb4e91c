/*
 * Loads per-resolution camera sizes from the text asset Camera_config, requested from Data/ when
 * the singleton is constructed. The asset is UTF-8 and tab-separated: the first line is skipped,
 * and each later row gives a resolution name, scene size, UI size and Q size. Entries are looked
 * up by resolution name. Other code can register entries at runtime, and a name already present is
 * kept.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class CameraConfig : ISingleton<CameraConfig>
{
    public string strAssetPath_ = "Camera_config";
    private Dictionary<string, Cameras> CameraTable_;

    public CameraConfig()
	{
        CameraTable_ = new Dictionary<string, Cameras>();
        // Loading is asynchronous, so lookups before LoadConfig runs find only entries added
        // through AddCamreas.
        CDownLoadResources.Instance().ResourcesDownload("Data/", strAssetPath_, LoadConfig);
	}

    private void LoadConfig(UnityEngine.Object asset, EDownLoadResult reuslt)
    {
        if (null == asset || EDownLoadResult.EN_DOWNLOAD_SUCESS != reuslt)
            return;

        Logger.i("CameraTable");
        // Clearing here also drops any entry added through AddCamreas before the load finished.
        CameraTable_.Clear();
        TextAsset text = asset as TextAsset;
        MemoryStream tReader = new MemoryStream(text.bytes);
        StreamReader reader = new StreamReader(tReader, System.Text.Encoding.UTF8);
        // Reads and discards the header row.
        string line = reader.ReadLine();
        
        while(!reader.EndOfStream)
        {
            string rawrline = reader.ReadLine();
            // Blank rows are skipped; any other row needs at least four tab-separated fields.
            if(rawrline == null || rawrline == string.Empty || rawrline.Length == 0)
                continue;
            int j = 0;
            Cameras role = new Cameras();
            string[] strArray = rawrline.Split('\t');
            role.resolutionName_ = CUtilityFunction.StringIsNullOrEmpty(strArray[j++]);
            // InvariantCulture makes a value such as 8.47 parse the same way under any device
            // locale.
            role.sceneCameraSize_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strArray[j++]), System.Globalization.CultureInfo.InvariantCulture);
            role.uiCameraSize_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strArray[j++]), System.Globalization.CultureInfo.InvariantCulture);
            role.QSize_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strArray[j++]), System.Globalization.CultureInfo.InvariantCulture);
            // Dictionary.Add throws if two rows share a resolution name.
            CameraTable_.Add(role.resolutionName_, role);
        }
    }

    public Cameras GetCamreasByName(string name)
    {
        if (null == CameraTable_)
            return null;

        if(CameraTable_.ContainsKey(name))
        {
            return CameraTable_[name];
        }

        // A missing name is logged and returns null, so callers must handle null.
        Logger.e("the camreas "+name+" is error!");
        return null;
    }

    public void AddCamreas(string name, Cameras camera)
    {
        // The first entry for a name wins, and later registrations are silently ignored.
        if(!CameraTable_.ContainsKey(name))
            CameraTable_.Add(name, camera);
    }
}
