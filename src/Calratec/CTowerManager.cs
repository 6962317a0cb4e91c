/*
 * Holds a player's state for each tower, plus the shape of tower attack data. CTowerData keeps
 * ownership, chip counts and star level in obscured fields, exposed through plain int and bool
 * properties. It looks up its CTowerTemplete from the CTowerTempleteConfig singleton by templeteID
 * the first time it is needed. CanHave and CanAdvanced combine that state with CGameData and
 * CGlobleConfig to decide whether a tower can be unlocked or raised a star, and AddStarLevel
 * applies the raise.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Calratec
{
	/// <summary>
	/// 塔的数据 
	/// </summary>
	public class CTowerData
    {
        /// <summary>
        /// Cached template. It is null until GetTemplete or SetTemplete fills it and is not fetched
        /// again once set, so a later change to templeteID keeps the old template.
        /// </summary>
        CTowerTemplete Templete = null;
        /// <summary>
        /// Obscured backing fields; the properties below convert them implicitly to and from plain
        /// int and bool.
        /// </summary>
        private ObscuredInt templeteID_;
        private ObscuredBool isHave_;
        private ObscuredInt chipNumber_;
        private ObscuredInt needChipNum_;
        private ObscuredInt TowerStar_;
       
        public int templeteID
        {
            get
            {
                return templeteID_;
            }
            set
            {
                templeteID_ = value;
            }
        }
        public bool IsHave_
        {
            get
            {
                return isHave_;
            }
            set
            {
                isHave_ = value;
            }
        }
        public int ChipNumber_
        {
            get
            {
                return chipNumber_;
            }
            set
            {
                chipNumber_ = value;
            }
        }
        public int NeedChipNum_
        {
            get
            {
                return needChipNum_;
            }
            set
            {
                needChipNum_ = value;
            }
        }
        
        public int TowerStar
        {
            get
            {
                return TowerStar_;
            }
            set
            {
                TowerStar_ = value;
            }
        }

        /// <summary>
        /// Shallow copy: value fields are duplicated, but the clone shares the cached Templete
        /// reference with the original.
        /// </summary>
        public CTowerData TowerClone()
        {
            return MemberwiseClone() as CTowerData;
        }
        public CTowerTemplete GetTemplete()
        {
			if (Templete == null)
			{
                Templete = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(templeteID);
			}
            return Templete;
        }
        public void SetTemplete(CTowerTemplete templete)
        {
            Templete = templete;
        }
        public bool CanHave()
        {
            GetTemplete();
            // GetTemplete above is called only to fill Templete, which this check reads. Without
            // the downloaded tower pack, only template IDs up to 4 and a fixed list of exceptions
            // can be unlocked: ID 6 passes, while ID 7 returns false.
            if (!CGameData.Instance().IsDownLoadTower && Templete.ID_ > 4 && Templete.ID_ != 6
                 && Templete.ID_ != 8 && Templete.ID_ != 19 && Templete.ID_ != 20
                 && Templete.ID_ != 14 && Templete.ID_ != 16)
            {
                return false;
            }
			// Example: 30 chips against a need of 30 on a tower not yet owned gives true; a need
			// of 0 always gives false.
			return ChipNumber_ >= NeedChipNum_ && NeedChipNum_ > 0 && !IsHave_;
        }
        
        public bool CanAdvanced()
        {
            // At star 4 with at least GetHeroDebrisMax(4) chips this gives true; at star 5 or
            // above it is always false.
            return IsHave_ && TowerStar < 5 && ChipNumber_ >= CGlobleConfig.GetHeroDebrisMax(TowerStar);
        }

		public void AddStarLevel(int level = 1)
		{
			// No upper bound is applied here; the 5-star limit is checked only in CanAdvanced.
			TowerStar_ += level;
		}
        public void InitWuKong()
        {
        }
        public void InitBajie()
        {
        }
        public void InitShaHeShang()
        {
        }
        public void InitLongMa()
        {
        }
        public void InitHeiXiong()
        {
        }
        public void InitNeZha()
        {
        }
        public void InitHuangPao()
        {
        }
        public void InitHongHaiEr()
        {
        }
        public void InitJinYin()
        {
        }
        public void InitBaiGu(){
        }
	}

	/// <summary>
	/// 塔的攻击数据
	/// </summary>
	public class CTowerAttackData
    {
        public int Id_;
        public string Name_;
        public string DetailDesc_;
        /// <summary>
        /// 星级与星级伤害
        /// </summary>
        public float[] ValueList_;
        /// <summary>
        /// 攻击特效
        /// </summary>
        public string AttackEffect_;
        /// <summary>
        /// 受击特效
        /// </summary>
        public string HurtEffect_;
        public string ContiEffect_;
    }
}
