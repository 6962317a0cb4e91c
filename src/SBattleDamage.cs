using Calratec;

/// <summary>
/// 伤害信息
/// </summary>
public class SBattleDamage
{
    /// <summary>
    /// 技能的发出者
    /// </summary>
    public CObject FromAction;
    /// <summary>
    /// 使用的技能信息
    /// </summary>
    public CBuffData Buff;
    /// <summary>
    /// 技能的接受着
    /// </summary>
    public CObject ToAction;
}
