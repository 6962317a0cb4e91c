/*
 * Record of ID, name, prefab name, HP, gold coin value and size. Only the gold coin value is held
 * as ObscuredInt; the rest are plain fields behind pass-through properties.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Calratec
{
    public class CNatureData
    {
        #region Interface

        #region Property
        //ID_
        private int id_;
        /// <summary>
        /// Name_ is a public field with no property, declared between id_ and ID.
        /// </summary>
        public string Name_;
        public int ID
        {
            get { return id_; }
            set { id_ = value; }
        }

        // 预设物体名称
        private string prefabName_;
        public string PrefabName
        {
            get { return prefabName_; }
            set { prefabName_ = value; }
        }

        // HP_
        private int hp_;
        public int HP
        {
            get { return hp_; }
            set { hp_ = value; }
        }

        // GoldCoin_
        private ObscuredInt goldCoin_;
        public int GoldCoin
        {
            get { return goldCoin_; }
            set { goldCoin_ = value; }
        }

        // Size_
        private int size_;
        public int Size
        {
            get { return size_; }
            set { size_ = value; }
        }
        #endregion

        #endregion
    }
}
