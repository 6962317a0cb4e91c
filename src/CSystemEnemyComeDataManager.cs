/*
 * Holds one enemy template, set by callers and read when the enemy-arrival and new-enemy windows
 * open.
 */
using Calratec;

public class CSystemEnemyComeDataManager : ISingleton<CSystemEnemyComeDataManager> {
    CEnemyTemplete Enemy_;

    public CSystemEnemyComeDataManager() {
    }

    public void SetEnemyID(CEnemyTemplete id) {
        Enemy_ = id;
    }

    public CEnemyTemplete GetEnemyID() {
        return Enemy_;
    }
}
