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

public enum ETowerId
{
    ET_TOWER_WUKONG = 1, ET_TOWER_LONMAI, ET_TOWER_BAJIE, ET_TOWER_SHAHESHANG, ET_TOWER_HEIXIONGGUAI,
    ET_TOWER_WENSHU, ET_TOWER_ZHIZHU, ET_TOWER_TAIBAI, ET_TOWER_JYINJINGYAO, ET_TOWER_HEIXIONGJING,
    ET_TOWER_BAIGU, ET_TOWER_HONGHAIER, ET_TOWER_DOUDOUGONG, ET_TOWER_MILEFO, ET_TOWER_CAISHEN,
    ET_TOWER_KONGQUE, ET_TOWER_TIESHANGONG, ET_TOWER_DAPENG, ET_TOWER_HULIJING, ET_TOWER_NEZHA,
    ET_TOWER_NIUMOWANG, ET_TOWER_LEIZHENZI, ET_TOWER_ERLANGSHEN, ET_TOWER_CHANGE, ET_TOWER_GUANYIN
}
