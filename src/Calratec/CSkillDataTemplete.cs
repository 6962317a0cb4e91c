/*
 * Field-only skill template holding a tower ID, name, description, a float value array, three
 * effect prefab names and a rate, all null or zero until assigned.
 */
namespace Calratec
{
    public class CSkillDataTemplete
    {

        public int TowerID_;
        public string strName_;
        public string strDesc_;
        public float [] ValueList;

        // SkillAttack_
        public string SkillAttackPrefab_;

        // SkillHit_
        public string SkillHitPrefab_;

        // SkillConti_
        public string SkillContiPrefab_;
        public float NatrueRate_;
    }
}
