/*
 * Holds a table mapping integer commands to string commands, loaded from the "Remote_config"
 * bundle. LoadResource starts the download, and LoadConfig parses each "value:key" line and then
 * broadcasts EN_CONFIG_COMPLETE. Lookups only return entries after that event.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// 网络指令配置文件
/// </summary>
public class CRemoteConfig : ISingleton<CRemoteConfig>
{
    //整形网络指令,字符串网络指令 
    private Dictionary<int, string> remoteDictionary_ = null;
    private string strAssetPath_ = "Remote_config";

    public CRemoteConfig()
    {
        remoteDictionary_ = new Dictionary<int, string>();
    }
    /// <summary>
    /// 加载资源
    /// </summary>
    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, LoadConfig, false);
    }
    /// <summary>
    /// 远程字符串加载解析
    /// </summary>
    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            // On failure the table keeps its previous contents and no completion event is sent.
            return;
        }
        remoteDictionary_.Clear();
        TextAsset configstring = asset.mainAsset as TextAsset;
        MemoryStream stream = new MemoryStream(configstring.bytes);
        StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8);
        while (!reader.EndOfStream)
        {
            string line = reader.ReadLine();
            if (line == null || line == string.Empty || line.Length == 0)
            {
                continue;
            }
            // Splits on ':' only; "Login:1001" yields key 1001 and value "Login", and any third
            // part is ignored.
            string[] keyvalueString = line.Split(":"[0]);
            if (keyvalueString == null || keyvalueString.Length < 2)
            {
                continue;
            }
            Debug.Log("解析网络指令：key("+ int.Parse(keyvalueString[1])+"),value("+ keyvalueString[0]+")");
            // int.Parse throws on a non-numeric key and Add throws on a repeated key, stopping the
            // parse before the broadcast.
            remoteDictionary_.Add(int.Parse(keyvalueString[1]), keyvalueString[0]);
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    /// <summary>
    /// 通过key获取字符串指令
    /// </summary>
    public string GetStringCommand(int key)
    {
        if (remoteDictionary_.ContainsKey(key))
        {
            return remoteDictionary_[key];
        }
        Debug.Log("指令不存在");
        return null;
    }
    /// <summary>
    /// 通过value获取hash指令
    /// </summary>
    public int GetHashCodeCommand(string value)
    {
        // Reverse lookup by scanning entries; returns 0 when no entry has this value, which cannot
        // be told apart from a real key 0.
        if (remoteDictionary_.ContainsValue(value))
        {
            foreach (KeyValuePair<int, string> valuePair in remoteDictionary_)
            {
                if (valuePair.Value.Equals(value))
                {
                    return valuePair.Key;
                }
            }
        }
        Debug.Log("方法或者对象不存在指令集里面");
        return 0;
    }

}
/// <summary>
/// 字符串指令集合
/// </summary>
public class SStringCommand : ISingleton<SStringCommand>
{
}
