/// <summary>
/// Integer tags 0 to 5, with EN_NULL as the zero default.
/// </summary>
public enum Blood
{
    EN_NULL = 0,
    EN_ENEMY = 1,
    EN_BOSS = 2,
    EN_FORTRESS = 3,
    EN_NATURE = 4,
    EN_CRYSTAL = 5,
};
