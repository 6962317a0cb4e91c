/*
 * Holds a chosen object: its kind, index, position and GameObject.
 */
using UnityEngine;

/// <summary>
/// 选中对象的信息
/// </summary>
public struct SChoseType
{
    public EGameChoseType type;
    public int index;
    public Vector3 pos;
    public GameObject obj;
}
