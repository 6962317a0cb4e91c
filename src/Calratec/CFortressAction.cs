/*
 * A scene object with hit points that takes damage from tower buffs and plays animation states in
 * response to enemy wave events. DownloadCompleteHandleEvent places the loaded object, caches its
 * model and effect children, and wires the completion delegates before InitData subscribes to
 * events and sets HP. OnPlay is the only place CurStatusType_ changes. Update polls the current
 * state, and when a one-shot clip stops playing or is missing, it runs the matching delegate:
 * attack leads to attack2, dead leads to Idle, and boom leads to Destroy. Destroy unsubscribes
 * from events, removes the object, frees its grid boxes and grants gold.
 */
using UnityEngine;

namespace Calratec
{
    public class CFortressAction : CObject ,BoxColliderInterface, ResourceDownLoadInterface
    {
        public CNatureData NatureData;
        private Transform Root_ = null;
        /// <summary>
        /// HP starts at HPMax, which InitData sets to half of NatureData.HP truncated to int; an HP
        /// of 101 gives 50.
        /// </summary>
        public int HP = 0;
        public int HPMax = 0;
        /// <summary>
        /// Index_ becomes the GameObject's name and is the index passed to SetTowerBoxActive in
        /// Destroy.
        /// </summary>
        public int Index_ = 0;
        private Animation Animation_ = null;
        private GameObject IdelEffect_ = null;
        private GameObject BoomEffect_ = null;
        private OnCompleteStatusHandleEvent OnAttackDelegete_ = null;
        private OnCompleteStatusHandleEvent OnDeadDelegete_ = null;
        private OnCompleteStatusHandleEvent OnBoomDelegete_ = null;
        /// <summary>
        /// This value selects what Update polls.
        /// </summary>
        private EStatusType CurStatusType_ = EStatusType.Idle;
        public CFortressAction(string name, CNatureData data, int index, Vector3 position, int type = 1)
        {
            NatureData = data;
            // A GameObject named NatureRoot must exist when the constructor runs; otherwise
            // reading its transform throws.
            GameObject obj = GameObject.Find("NatureRoot");
            Root_ = obj.transform;
            ResourceName = name;
            initPosition = position;
            DownloadType = type;
            Index_ = index;
            Interface_ = this;
            InitObj();
        }
        public void DownloadCompleteHandleEvent()
        {
            // Because this adds to initPosition, each call shifts the object again. The x offset
            // is half an item width, and the z offset is half an item height minus 1.7; with width
            // 2 and height 2, (0,0,0) becomes (1,0,-0.7).
            initPosition += new Vector3(CGlobleConfig.SCENE_ITEM_WIDTH * 0.5f, 0f, (CGlobleConfig.SCENE_ITEM_HEIGHT*0.5f)-1.7f);
            Obj.transform.parent = Root_;
            Obj.transform.position = initPosition;
            // The Nature tag is what CHongHaiErSkillBulletAction checks before broadcasting a hit.
            Obj.tag = "Nature";
            Obj.name = Index_.ToString();
            // The prefab needs children named Model, Effect_Idle and Effect_Boom; if one is
            // missing, the chained call throws.
            Animation_ = Obj.transform.FindChild("Model").GetComponent<Animation>();
            IdelEffect_ = Obj.transform.FindChild("Effect_Idle").gameObject;
            BoomEffect_ = Obj.transform.FindChild("Effect_Boom").gameObject;
            OnAttackDelegete_ = OnAttackCompleteHandleEvent;
            OnDeadDelegete_ = OnDeadCompleteHandleEvent;
            OnBoomDelegete_ = OnBoomCompleteHandleEvent;
            // InitData must come after the delegates are set, because it starts the Idle state
            // that Update polls.
            InitData();
        }

        public override void Update()
        {
            switch (CurStatusType_)
            { 
                // Idle and Attack2 play looping clips (see OnPlay), so there is no end to wait
                // for.
                case EStatusType.Idle:break;
                case EStatusType.Attack: UpdateAttack(); break;
                case EStatusType.Attack2: break;
                case EStatusType.Dead: UpdateDead(); break;
                case EStatusType.Boom: UpdateBoom(); break;
            }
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
        private void InitData()
        {
            // Destroy removes these same three listeners; if they stayed registered, broadcasts
            // would keep reaching a destroyed fortress.
            Messenger.AddListener<SBattleDamage>(OnReceiveBuff, (System.Enum)ETowerEventType.EN_TOWER_SKILL_BUFF);
            Messenger.AddListener(OnReceiveEnemySart, (System.Enum)EEnemyEventType.EN_ENEMY_COME_START);
            Messenger.AddListener(OnReceiveEnemyEnd, (System.Enum)EEnemyEventType.EN_ENEMY_COME_END);
            HPMax = (int)(NatureData.HP * 0.5f);
            HP = HPMax;
            OnPlay("Idle");
            IdelEffect_.SetActive(true);
            BoomEffect_.SetActive(false);
        }
        private void OnReceiveBuff(SBattleDamage battleDamage)
        {
            // Every tower skill buff broadcast reaches every fortress, so anything not addressed
            // to this instance is ignored.
            if (battleDamage.ToAction != this)
                return;
            // Only normal LifeDec buffs hurt the fortress. A rate buff scales the current HP, so
            // Rate_ 0.25 at HP 80 deals 20; otherwise the flat BuffValue_ is used.
            if (battleDamage.Buff.Type_ == EBuffType.Normal && battleDamage.Buff.BCKind_ == EBuffContinueKind.LifeDec)
            {
                CBuffAction buff = new CBuffAction(battleDamage.Buff.SkillHitPrefab_, battleDamage.Buff, Obj, Vector3.zero, Vector3.zero);
                int damage = 0;
                if (battleDamage.Buff.IsRate_)
                    damage = (int)(battleDamage.Buff.Rate_ * HP);
                else
                    damage = (int)(battleDamage.Buff.BuffValue_);
                // The damage is recorded before the sign check, so zero or negative values are
                // still passed to the battle data.
                ISingleton<CGameSceneControl>.Instance().BattleData.SetAttackValue(damage);
                if (damage > 0)
                { 
                    if(HP>0)
                    {
                        // A hit equal to or above the remaining HP drops HP to 0 and starts
                        // destruction; with HP 60, a hit of 100 or 60 both destroy.
                        if (damage < HP)
                        {
                            HP -= damage;
                        }
                        else
                        { 
                            HP = 0;
                            OnDestroyNature();
                        }
                    }else
                    { 
                        OnDestroyNature();
                    }
                    // After each positive hit, listeners receive the max and current HP, e.g. (50,
                    // 30).
                    Messenger.Broadcast<int, int>((System.Enum)EBossEventType.EN_FORTRESS_HURT_EVNET, HPMax, HP);
                }
            }
                
        }
        private void OnReceiveEnemySart()
        {
            // Once the boom state has started, wave events cannot switch the animation, so the
            // boom-to-Destroy chain is not interrupted.
            if (CurStatusType_ == EStatusType.Boom)
                return;
            OnPlay("attack");
        }
        private void OnReceiveEnemyEnd()
        {
            if (CurStatusType_ == EStatusType.Boom)
                return;
            OnPlay("dead");
        }
        private void OnAttackCompleteHandleEvent()
        {
            OnPlay("attack2");
        }
        private void OnDeadCompleteHandleEvent()
        {
            OnPlay("Idle");
        }
        private void OnBoomCompleteHandleEvent()
        {
            Destroy();
        }
        private void OnDestroyNature()
        { 
            IdelEffect_.SetActive(false);
            BoomEffect_.SetActive(true);
            Messenger.Broadcast<CObject>((System.Enum)EBossEventType.EN_FORTRESS_DELETE_ACTION, this);
            OnPlay("boom");
        }
        /// <summary>
        /// An unrecognised name leaves the state unchanged. Idle and attack2 loop, while the other
        /// clips play once so the Update pollers can detect their end. If the Animation or clip is
        /// missing, only the state changes, and the poller treats the missing clip as finished on
        /// the next Update.
        /// </summary>
        private void OnPlay(string name)
        {
            if (name == "Idle")
                CurStatusType_ = EStatusType.Idle;
            else if (name == "attack")
                CurStatusType_ = EStatusType.Attack;
            else if (name == "attack2")
                CurStatusType_ = EStatusType.Attack2;
            else if (name == "dead")
                CurStatusType_ = EStatusType.Dead;
            else if (name == "boom")
                CurStatusType_ = EStatusType.Boom;
            if (Animation_ != null && Animation_[name] != null)
            {
                if(name=="Idle"||name=="attack2")
                    Animation_[name].wrapMode = WrapMode.Loop;
                else
                    Animation_[name].wrapMode = WrapMode.Once;
                Animation_.CrossFade(name);
            }
        }
        /// <summary>
        /// When the one-shot attack clip ends, or if it is missing, the fortress moves to the
        /// looping attack2 state, which Update does not poll.
        /// </summary>
        private void UpdateAttack()
        {
            if (Animation_ != null && Animation_["attack"] != null)
            { 
                if(!Animation_.IsPlaying("attack"))
                {
                    if (OnAttackDelegete_ != null)
                    {
                        OnAttackDelegete_();
                    }
                }
            }else
            {
                if (OnAttackDelegete_ != null)
                {
                    OnAttackDelegete_();
                }
            }
        }
        /// <summary>
        /// When the dead clip ends, the fortress returns to Idle, so it can attack again on the
        /// next wave start.
        /// </summary>
        private void UpdateDead()
        {
            if (Animation_ != null && Animation_["dead"] != null)
            {
                if (!Animation_.IsPlaying("dead"))
                {
                    if (OnDeadDelegete_ != null)
                    {
                        OnDeadDelegete_();
                    }
                }
            }else
            {
                if (OnDeadDelegete_ != null)
                {
                    OnDeadDelegete_();
                }
            }
            
        }
        /// <summary>
        /// When the boom clip ends, or if it is missing, the fortress destroys itself.
        /// </summary>
        private void UpdateBoom()
        {
            if (Animation_ != null && Animation_["boom"] != null)
            {
                if (!Animation_.IsPlaying("boom"))
                {
                    if (OnBoomDelegete_ != null)
                    {
                        OnBoomDelegete_();
                    }
                }
            }else
            {
                if (OnBoomDelegete_ != null)
                {
                    OnBoomDelegete_();
                }
            }
        }
        public override void Destroy()
        {
            // The whole teardown is guarded by Obj, so nothing happens if the object was never
            // loaded. It calls SetTowerBoxActive for Index_ and NatureData.Size, and credits
            // GoldCoin through both AddGold and AddGetGold.
            if (Obj != null)
            {
                Messenger.RemoveListener<SBattleDamage>(OnReceiveBuff, (System.Enum)ETowerEventType.EN_TOWER_SKILL_BUFF);
                Messenger.RemoveListener(OnReceiveEnemySart, (System.Enum)EEnemyEventType.EN_ENEMY_COME_START);
                Messenger.RemoveListener(OnReceiveEnemyEnd, (System.Enum)EEnemyEventType.EN_ENEMY_COME_END);
                GameObject.Destroy(Obj);
                ISingleton<CObjectDataManager>.Instance().DeleteAction(this);
                ISingleton<CGameSceneControl>.Instance().SetTowerBoxActive(Index_, NatureData.Size, true, false);
                ISingleton<CGameSceneControl>.Instance().AddGold(NatureData.GoldCoin);
                ISingleton<CGameSceneControl>.Instance().AddGetGold(NatureData.GoldCoin);
            }
        }
    }
}
