/*
 * Catalogue filters and states: whether an entry is a tower or an enemy, a tower's collection
 * state, and which subset to list. IllustratedType numbers Single to Assist exactly as TowerType
 * does. It uses 4 to 6 for Normal, Elite and Boss, which differ from EnemyType's numbers, and has
 * All at 0.
 */
using System;

/// <summary>
/// 图鉴种类
/// </summary>
public enum IllustratedKind
{
    /// <summary>
    /// 防御塔
    /// </summary>
    Tower,
    /// <summary>
    /// 怪物
    /// </summary>
    Enemy,
}

/// <summary>
/// 图鉴防御塔状态
/// </summary>
public enum IllustratedTowerState
{
    None,
    Compose,        //合成
    Advanced,       //进阶
    Possess,        //拥有
    Collect,
    UnKnown,        //未知
}

/// <summary>
/// 图鉴种类
/// </summary>
public enum IllustratedType
{
    /// <summary>
    /// 选中全部
    /// </summary>
    All = 0,
    /// <summary>
    /// 单体
    /// </summary>
    Single = 1,
    /// <summary>
    /// 范围
    /// </summary>
    Range = 2,
    /// <summary>
    /// 辅助
    /// </summary>
    Assist = 3,
    /// <summary>
    /// 普通
    /// </summary>
    Normal = 4,
    /// <summary>
    /// 精英
    /// </summary>
    Elite = 5,
    /// <summary>
    /// Boss
    /// </summary>
    Boss = 6,
}
