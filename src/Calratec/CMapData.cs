/*
 * Map record holding an ID and name, plus a max level, required level and unlock price stored as
 * ObscuredInt behind int properties. It also holds three unlock ID lists and the list of scene
 * records for the map, and has no logic beyond the accessors.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Calratec
{
    public class CMapData
    {
        #region Public Data
        public int ID;
        public string strName;
        private ObscuredInt maxLevel_;
        public int MaxLevel
        {
            get { return maxLevel_; }
            set { maxLevel_ = value; }
        }
        private ObscuredInt needLevel_;
        public int NeedLevel
        {
            get { return needLevel_; }
            set { needLevel_ = value; }
        }

        private ObscuredInt unlockPrice_;
        public int UnlockPrice_
        {
            get { return unlockPrice_; }
            set { unlockPrice_ = value; }
        }
        /// <summary>
        /// Each list property hands out the stored list object itself, so changes made through it
        /// affect this map.
        /// </summary>
        private List<int> UnlockDerisList_1_;
        public List<int> UnlockDerisList_1
        {
            get { return UnlockDerisList_1_; }
            set { UnlockDerisList_1_ = value; }
        }
        private List<int> UnlockDerisList_2_;
        public List<int> UnlockDerisList_2
        {
            get { return UnlockDerisList_2_; }
            set { UnlockDerisList_2_ = value; }
        }
        private List<int> UnlockDerisList_3_;
        public List<int> UnlockDerisList_3
        {
            get { return UnlockDerisList_3_; }
            set { UnlockDerisList_3_ = value; }
        }
        #endregion
        /// <summary>
        /// Public field with no property, left null until assigned.
        /// </summary>
        public List<CSceneData> LevelList_;

    }
}
