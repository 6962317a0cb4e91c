using Calratec;

public class SEnemyGetSkill
{
    /// <summary>
    /// 获得敌人本身的详细信息
    /// </summary>
    public SBattleDamage battleDamage;
    /// <summary>
    /// 判断是减益还是增益技能
    /// </summary>
    public bool isReduce;
    /// <summary>
    /// 判断是重置还是增加技能的操作
    /// </summary>
    public bool isReset;
}

/// <summary>
/// 光环技能详细信息
/// </summary>
public class SEnemyHaloSkill
{  
    /// <summary>
    /// 开启或关闭光环技能
    /// </summary>
    public bool isActive;
    /// <summary>
    /// 获得技能的敌人信息
    /// </summary>
    public CEnemyAction enemyAction;
}
