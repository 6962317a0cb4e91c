/*
 * Skill record with an ID, name, two descriptions, a required level held as ObscuredInt, four
 * float values and three effect prefab names. CTangSengData compares NeedLevel with its level and
 * uses ID - 1 as the flag index.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Calratec
{
    public class CTangSengSkill
    {
        public int ID;

        public string strName;

        public string strDesc1;

        public string strDesc2;
        private ObscuredInt needLevel_;
        public int NeedLevel
        {
            get { return needLevel_; }
            set { needLevel_ = value; }
        }

        public float[] ValueList = new float[4];

        // SkillAttack_
        public string SkillAttackPrefab_;

        // SkillHit_
        public string SkillHitPrefab_;

        // SkillConti_
        public string SkillContiPrefab_;
    }
}
