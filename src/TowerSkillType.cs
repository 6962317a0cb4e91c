/// <summary>
/// Tower attack slots: Normal at 0, then PassiveSkill, three numbered skills and BigSkill.
/// </summary>
public enum TowerSkillType
{
    Normal = 0,         // just normal weapon
    PassiveSkill,       //热科加尔
    FirstSkill,         // 1st skill
    SecondSkill,        // 2nd skill
    ThirdSkill,         // 3rd skill
    BigSkill,           // big skill
}
