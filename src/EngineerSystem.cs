/*
 * Completion hooks: a parameterless delegate for a finished load, a callback when an effect or
 * buff effect finishes showing, and a callback after resources download.
 */
using UnityEngine;

/// <summary>
/// 工程师系统加载完成
/// </summary>
public delegate void OnCompleteStatusHandleEvent();

public interface EffectPlayInterface
{
    /// <summary>
    /// effect接口显示完成。
    /// </summary>
    void EffectPlayCompleteHandleEvent();

    /// <summary>
    /// buffeffect接口显示完成。
    /// </summary>
    void EndBuffCompleteHandleEvent();
}

/// <summary>
/// 资源下载成功后的回调
/// </summary>
public interface ResourceDownLoadInterface
{
    /// <summary>
    /// 资源下载完成后进行的操作。
    /// </summary>
    void DownloadCompleteHandleEvent();
}
