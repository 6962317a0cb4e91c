/*
 * Carries a loaded AssetBundle along with its name and a window type.
 */
using UnityEngine;

/// <summary>
/// 资源加载结果
/// </summary>
public struct SAssetResult
{
    public AssetBundle AssetBundleObj;
    public string strName;
    public EUIWindowType uiType;
}
