/*
 * Lottery entry holding an ID, a list of piece IDs and a set of float and int settings. Each
 * setting is stored as ObscuredFloat or ObscuredInt and exposed as a plain float or int through a
 * property whose getter and setter rely on the wrapper's implicit conversions. There is no logic
 * beyond these accessors.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Calratec
{
    public class CLotteryData
    {
        /// <summary>
        /// ID_ and SpecialPieces_ are plain public fields, and SpecialPieces_ stays null until
        /// assigned.
        /// </summary>
        public int ID_;
        public List<int> SpecialPieces_;
        private ObscuredFloat probability;
        public float Probability_
        {
            get { return probability; }
            set { probability = value; }
        }
        private ObscuredInt onceDiamond;
        public int OnceDiamond_
        {
            get { return onceDiamond; }
            set { onceDiamond = value; }
        }
        private ObscuredInt tenDiamond;
        public int TenDiamond_
        {
            get { return tenDiamond; }
            set { tenDiamond = value; }
        }
        /// <summary>
        /// From here on, the private field carries the trailing underscore and the public property
        /// does not, the reverse of the pairs above.
        /// </summary>
        private ObscuredFloat BackgroundMusic_;
        public float BackgroundMusic
        {
            get { return BackgroundMusic_; }
            set { BackgroundMusic_ = value; }
        }
        private ObscuredFloat VoiceMusic_;
        public float VoiceMusic
        {
            get { return VoiceMusic_; }
            set { VoiceMusic_ = value; }
        }
        private ObscuredFloat EffectMusic_;
        public float EffectMusic
        {
            get { return EffectMusic_; }
            set { EffectMusic_ = value; }
        }
        private ObscuredFloat DeadMusic_;
        public float DeadMusic
        {
            get { return DeadMusic_; }
            set { DeadMusic_ = value; }
        }
        private ObscuredFloat SkillMusic_;
        public float SkillMusic
        {
            get { return SkillMusic_; }
            set { SkillMusic_ = value; }
        }
        private ObscuredFloat AttackMusic_;
        public float AttackMusic
        {
            get { return AttackMusic_; }
            set { AttackMusic_ = value; }
        }
    }
}
