/// <summary>
/// Contract that attack-rule classes implement to start attacks, react to kills and apply damage.
/// </summary>
public interface AttackRuleInterface
{
    void StartAttackByRule();
    void OnKillEnemyHandleEvent();
    void AttackDamage(bool isskill);
}
