/*
 * Effect fade modes, random-move axis sets and tower kinds. TowerType starts at 1 and matches
 * IllustratedType's Single, Range and Assist numbers.
 */
using UnityEngine;

/// <summary>
/// 动画状态。
/// </summary>
public enum FadeInOutStatus { In, Out, InOut, In_OutAfterCollision, InAfterCollision, OutAfterCollision, InOutAfterCollision }

/// <summary>
/// 随机方向。
/// </summary>
public enum RandomMoveCoordinates { None, XY, XZ, YZ, XYZ }


public enum TowerType
{
    Single = 1,//单体
    Range = 2,//范围
    Assist = 3,//辅助
}
