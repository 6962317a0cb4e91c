/*
 * Represents a destructible scenery object on the battle grid that towers can hit with skill
 * buffs. The constructor records the data and grid index and starts loading the resource.
 * DownloadCompleteHandleEvent then attaches colliders, places the object under NatureRoot and
 * calls InitData, which subscribes to the skill-buff event and fills HP. OnReceiveBuff keeps only
 * buffs aimed at this object and subtracts life-decrease damage. When HP runs out, OnDestroyNature
 * frees the grid cells, drops coins, notifies listeners and tears the object down.
 */
namespace Calratec
{
    using System;
    using UnityEngine;

    public class CNatureAction : CObject, BoxColliderInterface, ResourceDownLoadInterface
    {
        public CNatureData NatureData;
        private Transform Root_;
        public int HP;
        public int HPMax;
        public int Index_;
        /// <summary>
        /// Requires a GameObject named NatureRoot in the scene; the loaded object is parented to it
        /// once loading finishes.
        /// </summary>
        public CNatureAction(string name, CNatureData data, int index, Vector3 position, int type = 1) 
        {
            NatureData = data;
            GameObject root = GameObject.Find("NatureRoot");
            Root_ = root.transform;
            ResourceName = name;
            initPosition = position;
            DownloadType = type;
            Index_ = index;
            Interface_ = this;
            InitObj();
        }

        /// <summary>
        /// Runs once the resource has loaded, so Obj and its components are only touched from here
        /// on, and HP stays unset until InitData at the end.
        /// </summary>
        public void DownloadCompleteHandleEvent()
        {
            CBoxCollider collider = Obj.AddComponent<CBoxCollider>();
            collider.Interface_ = this;
            Obj.name = Index_.ToString();
          
            BoxCollider coll = Obj.GetComponent<BoxCollider>();
            if (coll == null)
            {
                coll = Obj.AddComponent<BoxCollider>();
            }
            coll.size = new Vector3(coll.size.x, coll.size.y, coll.size.z);
            // Objects larger than one cell are shifted onto their footprint. Size 2 moves half a
            // cell along +x, Size 3 half a cell along -z, and Size 4 half a cell along both +x and
            // +z. Any other size keeps the given position.
            switch (NatureData.Size)
            {
                case 2:
                    initPosition += new Vector3(CGlobleConfig.SCENE_ITEM_WIDTH * 0.5f, 0, 0);
                    break;
                case 3:
                    initPosition += new Vector3(0, 0, -CGlobleConfig.SCENE_ITEM_HEIGHT * 0.5f);
                    break;
                case 4:
                    initPosition += new Vector3(CGlobleConfig.SCENE_ITEM_WIDTH * 0.5f, 0, CGlobleConfig.SCENE_ITEM_HEIGHT * 0.5f);
                    break;
                default:
                    break;
            }
         
            Obj.transform.parent = Root_;
            Obj.transform.position = initPosition;
            InitData();
        }

       
        public void BoxEnterCollider(GameObject obj)
        {
           
        }

        public void BoxStayCollider(GameObject Obj)
        {
            
        }

        public void BoxExitCollider(GameObject Obj)
        {
            
        }

        void InitData()
        {
           // The buff event goes to every listener, so each nature object receives every skill
           // buff and must filter by target itself.
           Messenger.AddListener<SBattleDamage>(OnReceiveBuff, ETowerEventType.EN_TOWER_SKILL_BUFF);
            HPMax = NatureData.HP;
            HP = HPMax;
        }

        void OnReceiveBuff(SBattleDamage battleDamage)
        {
            if (battleDamage.ToAction != this)
            {
                return;
            }
            if (battleDamage.Buff.BCKind_==EBuffContinueKind.LifeDec)
            {
                OnPlaySkillHitBuff(battleDamage.Buff);
                int hurt = 0;
                // A rate buff takes a share of current HP, not maximum HP. Rate_ 0.25 on 400 HP
                // gives 100, then 75 on the next hit at 300 HP.
                if (battleDamage.Buff.IsRate_)
                {
                    hurt = (int)(battleDamage.Buff.Rate_ * HP);
                }
                else
                {
                    hurt = (int)battleDamage.Buff.BuffValue_;
                }
                // The hurt value is recorded in battle data even when it is zero.
                ISingleton<CGameSceneControl>.Instance().BattleData.SetAttackValue(hurt);
                if (hurt > 0)
                {
                    // Being at full HP marks the first damaging hit, which is when the blood bar
                    // is created.
                    if (HP == HPMax)
                    {
                        //创建血条
                        Messenger.Broadcast<CObject>(ENatureEventType.EN_NATURE_CREATE_BLOOD, this);
                    }
                    if (HP > 0)
                    {
                        // Damage equal to or above current HP clamps HP to 0 and destroys the
                        // object.
                        if (hurt < HP)
                        {
                            HP -= hurt;
                        }
                        else
                        {
                            HP = 0;
                            OnDestroyNature();
                        }
                       
                    }
                    else
                    {
                        OnDestroyNature();
                    }
                }
                
            }
        }

        /// <summary>
        /// The coin drop is broadcast with Obj before Destroy removes it. The cells unlocked by
        /// OnNatureDestroy are made active for towers again after teardown.
        /// </summary>
        public void OnDestroyNature()
        {
            //自然物销毁后解锁格子
            ISingleton<CGameSceneControl>.Instance().OnNatureDestroy(Index_, NatureData.Size);
            Messenger.Broadcast<int, GameObject,int>(ENatureEventType.EN_NATURE_DROPOUT, NatureData.GoldCoin,Obj, 0);
            Messenger.Broadcast<CObject>(ENatureEventType.EN_NATURE_DELETE_ACTION, this);
            Destroy();
           
           ISingleton<CGameSceneControl>.Instance().SetTowerBoxActive(Index_, NatureData.Size, true ,false);

            ISingleton<CGameSceneControl>.Instance().AddNatureKillNumber(NatureData.ID);
        }

        public override void Destroy()
        {
            // Guarded on Obj, so a nature object whose resource never loaded, and so never
            // subscribed, skips unsubscribing and removal.
            if (Obj!=null)
            {
                Messenger.RemoveListener<SBattleDamage>(OnReceiveBuff, ETowerEventType.EN_TOWER_SKILL_BUFF);
                GameObject.Destroy(Obj);
                ISingleton<CObjectDataManager>.Instance().DeleteAction(this);
            }
        }
        void OnPlaySkillHitBuff(CBuffData Buff)
        {
            // The hit effect is spawned unless ExistEffect_ already lists this prefab name and the
            // name is non-empty. Each spawn records the name there.
            if (!ExistEffect_.isExist(Buff.SkillHitPrefab_) || (ExistEffect_.isExist(Buff.SkillHitPrefab_) && Buff.SkillHitPrefab_.Equals(string.Empty)))
            {
               CBuffAction buffAction = new CBuffAction(Buff.SkillHitPrefab_, Buff, Obj, Buff.Offset, Buff.Angle);
                ExistEffect_.AddEffect(Buff.SkillHitPrefab_);
            }          
        }


    }
}
