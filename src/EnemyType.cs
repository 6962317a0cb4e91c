/// <summary>
/// 怪物类型
/// </summary>
public enum EnemyType
{
    /// <summary>
    /// Numbering starts at 1, so 0 is no enemy type.
    /// </summary>
    Normal_Creeps = 1,  //普通
    Strong_Creeps = 2,  //精英
    TowerBoss = 3,
    EnemyBoss = 4,
    RandomBoss = 5,
}
