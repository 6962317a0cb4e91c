/*
 * Carries the values for one bullet as public fields: the firing object, damage, range, speed and
 * rates, plus two buff references, a normal one and a skill one, both null by default.
 */
using UnityEngine;
using LitJson;

namespace Calratec
{
    public class CBulletData
    {
        public CObject FromAction_ = null;

        public int HurtValue_ = 0;

        public float Range_ = 0;

        public float Speed_ = 0;

        public CBuffData BuffData_ = null;

        public CBuffData SkillBuffData_ = null;

        public Vector3 Offset;

        public float OnceTime_ = 0;

        public float NatrueRate_ = 0;

        public float SkillRate_ = 0;

        public string HurtName_ = string.Empty;

        public bool IsSkill_ = false;
    }

}
