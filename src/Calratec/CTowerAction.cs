/*
 * Runs one defending tower through a per-frame attack state machine. The constructor subscribes to
 * Messenger events, sets the level's price and skin, and calls InitData and then InitObj.
 * DownloadCompleteHandleEvent builds the trigger capsule, the helper object used for trial
 * rotation, and the animation callbacks. Each Update first checks for a player-chosen target and
 * then runs TowerStatusUpdate, which moves through IDLE → AIM → READY_ATTACK → ATTACKING →
 * FINISH_ATTTACK → IDLE. Trigger callbacks and Messenger events fill and empty AttackList and
 * AttackNatureList and clear AimTarget. Damage is dealt through AttackInterface_, and the
 * animation-complete callbacks decide whether the tower attacks again or finishes.
 */
using UnityEngine;

namespace Calratec
{
    /// <summary>
    /// 我军塔防单位动作
    /// </summary>
    public class CTowerAction : CObject, BoxColliderInterface, ResourceDownLoadInterface
    {
        /// <summary>
        /// 攻击动画类型
        /// </summary>
        public enum TowerStatusType
        {
            IDLE = 0,//空闲
            AIM,//瞄准
            READY_ATTACK,//准备攻击
            CHECK_ATTACK_STATY,//守备攻击
            ATTACKING,//攻击
            FINISH_ATTTACK,//攻击结束
            /// <summary>
            /// This state only plays the idle animation each frame, so the tower stays out of the
            /// attack cycle until another value is assigned to towerStatus.
            /// </summary>
            DISABLE_ATTACK_BUFF //释放大招时屏蔽攻击BUFF
        }

        /// <summary>
        /// 塔防数据
        /// </summary>
        public CTowerData BaseData;
        /// <summary>
        /// 塔防数据副本
        /// </summary>
        public CTowerData Data;

        /// <summary>
        /// Assigned nowhere in this class; the state in use is towerStatus.
        /// </summary>
        public int StatusIndex;//记录当前状态索引
        /// <summary>
        /// 根节点
        /// </summary>
        public Transform Root_;
        /// <summary>
        /// 攻击规则接口
        /// </summary>
        public AttackRuleInterface AttackInterface_;

        /// <summary>
        /// 角色自转角度
        /// </summary>
        public Quaternion CurRotation_;
        /// <summary>
        /// 攻击对象
        /// </summary>
        public CAttackList AttackList = new CAttackList();
        /// <summary>
        /// 自然物品对象
        /// </summary>
        public CAttackNatureList AttackNatureList = new CAttackNatureList();
        /// <summary>
        /// 攻击对象
        /// </summary>
        public GameObject attackTarget;
        /// <summary>
        /// 瞄准目标
        /// </summary>
        public GameObject AimTarget;

        /// <summary>
        /// 是否开始瞄准，瞄准过程中为true
        /// </summary>
        public bool isStartAim;
        /// <summary>
        /// 每帧旋转速度
        /// </summary>
        private float towerRotateSpeed = 15;

        /// <summary>
        /// Angle between the target direction and the helper object's forward, recorded on the
        /// first aiming frame; ImitationRotateCheck compares against it to choose the turn
        /// direction.
        /// </summary>
        private float lastAngle;
        /// <summary>
        /// Empty helper object that copies the tower's transform and is rotated as a trial, so the
        /// turn direction can be chosen before the visible tower moves.
        /// </summary>
        private GameObject ImitationObj;
        /// <summary>
        /// 监听对象
        /// </summary>
        public GameObject TowerBox_;

        /// <summary>
        /// 检测标志位
        /// </summary>
        private bool ischeck = true;
        /// <summary>
        /// 检测间隔帧
        /// </summary>
        private int checkIntervalTime = 1;
        /// <summary>
        /// 记录旋转是否初始化过了
        /// </summary>
        public bool recordLast = false;
        /// <summary>
        /// 计数
        /// </summary>
        private int lastFrameCount;
        /// <summary>
        /// 攻击次数
        /// </summary>
        public int attackCount;
        /// <summary>
        /// 最后一次攻击时间
        /// </summary>
        private float lastAttackTime = 0;

        /// <summary>
        /// 攻击范围
        /// </summary>
        public float AttackRange_ = 3;

        /// <summary>
        /// 攻击间隔
        /// </summary>
        public float intervalTime = 1;
        /// <summary>
        /// 攻击Hz值
        /// </summary>
        public float attackHz = 1;
        /// <summary>
        ///攻击等级 
        /// </summary>
        public int Level_ = 1;
        /// <summary>
        /// 价格
        /// </summary>
        public int Price_ = 1;

        /// <summary>
        /// 子弹目录
        /// </summary>
        public GameObject BulletRoot;
        /// <summary>
        /// 动作管理器
        /// </summary>
        public CAction towerAction_;
        /// <summary>
        /// 技能管理器
        /// </summary>
        public CTowerSkillManager TowerSkillManager_;


        /// <summary>
        /// 攻击力
        /// </summary>
        public int AttackValue = 1;
        /// <summary>
        /// 塔防部件
        /// </summary>
        public CTowerParts parts;


        /// <summary>
        /// 下一个状态是否是空闲状态
        /// </summary>
        private bool ISNextTowerStatuIdle = false;

        /// <summary>
        /// 每次攻击的次数
        /// </summary>
        public int AttackCountAttactOnece = 0;
        /// <summary>
        /// 每次攻击的次数
        /// </summary>
        public int AttackMaxCountAttactOnece = 1;
        /// <summary>
        /// 每次攻击间隔
        /// </summary>
        public float AttackIntervalTimeAttactOnece = 0;
        /// <summary>
        /// 每次攻击间隔记录时间
        /// </summary>
        private float LastAttackTimeAttactOnece;
        /// <summary>
        /// 塔的状态
        /// </summary>
        public TowerStatusType towerStatus = TowerStatusType.IDLE;

        /// <summary>
        /// 攻击延时
        /// </summary>
        private float AttackingDelayTime_ = 0f;
        /// <summary>
        /// 开始攻击时间
        /// </summary>
        private float StartAttackTime_ = 0f;
        /// <summary>
        /// 一次攻击伤害是否已经执行了
        /// </summary>
        private bool bIsAttackDamageComplete_ = false;
        /// <summary>
        /// 是否是技能攻击
        /// </summary>
        public bool bIsSkillAttack_ = false;

        /// <summary>
        /// 是否是暴击攻击
        /// </summary>
        public bool bIsAttackStrike = false;
        /// <summary>
        /// 是否禁用攻击BUFF
        /// </summary>
        public bool DisableAttackBuff = false;
        /// <summary>
        /// 临时向量计算
        /// </summary>
        private Vector3 tempVec;
        /// <summary>
        /// 目标朝向
        /// </summary>
        private Vector3 targetDir;
        /// <summary>
        /// 模拟塔朝向
        /// </summary>
        private float imitationAnger;
        /// <summary>
        /// 塔自身朝向
        /// </summary>
        private float towerRotateAnger;
        /// <summary>
        /// 临时攻击目标
        /// </summary>
        private GameObject tempAimTarget;
        /// <summary>
        /// 塔防构造函数
        /// </summary>
        /// <param name="data"></param>
        /// <param name="position"></param>
        /// <param name="level"></param>
        public CTowerAction(CTowerData data, Vector3 position, int level = 1, int type = 2)
        {
            // The handlers are registered here once and are removed in Destroy; OnUpgradeTower
            // does not touch them, so they stay in place across upgrades.
            Messenger.AddListener<GameObject>(new Callback<GameObject>(SelectedNatureEvent), ESystemEventType.EN_SELECTED_EVENT_NATURE);
            Messenger.AddListener<GameObject>(new Callback<GameObject>(SelectedEnemyEvent), ESystemEventType.EN_SELECTED_EVENT_ENEMY);
            Messenger.AddListener<CObject>(new Callback<CObject>(DeleteEnemyFromList), EEnemyEventType.EN_ENEMY_DELETE_ACTION_TO_TOWER);
            Messenger.AddListener<CObject>(new Callback<CObject>(DeleteEnemyFromList), EBossEventType.EN_BOSS_DELETE_ACTION);
            Messenger.AddListener<CObject>(new Callback<CObject>(DeleteNatureFromList), ENatureEventType.EN_NATURE_DELETE_ACTION);
            Messenger.AddListener<CTowerAction, int>(new Callback<CTowerAction, int>(OnTowerKillEnemy), ETowerEventType.EN_TOWER_KILL_ENEMY);
            Interface_ = this;
            // If no object named TowerRoot exists, Root_ stays null, and
            // DownloadCompleteHandleEvent then parents the tower to the scene root.
            GameObject root_ = GameObject.Find("TowerRoot");
            if (root_ != null)
            {
                Root_ = root_.transform;
            }
            BaseData = data;
            // Every template read in this class goes through Data, the result of
            // BaseData.TowerClone(), and not through BaseData.
            Data = BaseData.TowerClone();

            ResourceName = data.GetTemplete().PrefabName_;
            initPosition = position;
            // The default type of 2 differs from the default of 1 that CTowerBoxAciton uses.
            DownloadType = type;

            towerStatus = TowerStatusType.IDLE;
            Level_ = level;
            // Level 3 costs nothing. For a level outside 1–3, Price_ keeps its field default of 1
            // and this switch does not assign SkinName.
            switch (Level_)
            {
                case 1:
                    Price_ = (int)data.GetTemplete().CreatPrice_1_;
                    SkinName = data.GetTemplete().SkinName_1_;
                    break;
                case 2:
                    Price_ = (int)data.GetTemplete().CreatPrice_2_;
                    SkinName = data.GetTemplete().SkinName_2_;
                    break;
                case 3:
                    Price_ = 0;
                    SkinName = data.GetTemplete().SkinName_3_;
                    break;
            }
            // InitData runs before InitObj so that AttackRange_ already holds the level's range
            // when DownloadCompleteHandleEvent sizes the trigger capsule from it.
            InitData();
            InitObj();
        }
        /// <summary>
        /// 开始刷新
        /// </summary>
        public virtual void Start()
        {
            // This is an ordinary method, not a Unity message; DownloadCompleteHandleEvent calls
            // it last. If the loaded object has no CTowerParts, parts is null, and the effect
            // methods check for that.
            parts = Obj.GetComponent<CTowerParts>();
        }
        /// <summary>
        /// 刷新函数
        /// </summary>
        public override void Update()
        {
            // Player target selection is skipped during ATTACKING, so a click cannot switch
            // targets in the middle of an attack; the selection is picked up on the first frame
            // after the attack ends.
            if (towerStatus != TowerStatusType.ATTACKING)
            {
                //操作型选择攻击目标
                OperationSelecteTargetCheck();
            }
            TowerStatusUpdate();
        }
        /// <summary>
        /// 销毁
        /// </summary>
        public override void Destroy()
        {
            // Everything here, including listener removal, happens only when Obj is set. The
            // helper object and the trigger object are destroyed with the tower, and the tower is
            // then unregistered from CObjectDataManager.
            if (Obj != null)
            {
                Messenger.RemoveListener<GameObject>(new Callback<GameObject>(SelectedNatureEvent), ESystemEventType.EN_SELECTED_EVENT_NATURE);
                Messenger.RemoveListener<GameObject>(new Callback<GameObject>(SelectedEnemyEvent), ESystemEventType.EN_SELECTED_EVENT_ENEMY);
                Messenger.RemoveListener<CObject>(new Callback<CObject>(DeleteEnemyFromList), EEnemyEventType.EN_ENEMY_DELETE_ACTION_TO_TOWER);
                Messenger.RemoveListener<CObject>(new Callback<CObject>(DeleteEnemyFromList), EBossEventType.EN_BOSS_DELETE_ACTION);
                Messenger.RemoveListener<CObject>(new Callback<CObject>(DeleteNatureFromList), ENatureEventType.EN_NATURE_DELETE_ACTION);
                Messenger.RemoveListener<CTowerAction, int>(new Callback<CTowerAction, int>(OnTowerKillEnemy), ETowerEventType.EN_TOWER_KILL_ENEMY);

                GameObject.Destroy(Obj);
                GameObject.Destroy(ImitationObj);
                GameObject.Destroy(TowerBox_);
                ISingleton<CObjectDataManager>.Instance().DeleteAction(this);
            }
        }

        /// <summary>
        /// 释放技能回调函数
        /// </summary>
        public virtual void OnCompleteSkill1()
        {
            // This is the skill-animation counterpart of OnCompleteAttack. It moves straight to
            // FINISH_ATTTACK, and that state returns to IDLE on the next frame.
            towerStatus = TowerStatusType.FINISH_ATTTACK;
        }
        /// <summary>
        /// 攻击动画回调函数
        /// </summary>
        public virtual void OnCompleteAttack()
        {

            // During a skill attack the normal attack callback is ignored; OnCompleteSkill1 ends
            // the skill.
            if ((towerStatus == TowerStatusType.ATTACKING) && bIsSkillAttack_)
            {
                return;
            }
            // ISNextTowerStatuIdle is set by BoxExitCollider when the target leaves during a
            // normal attack. Dropping the target here lets the animation finish before the target
            // is released.
            if (ISNextTowerStatuIdle)
            {
                Logger.i("目标丢失  " + AimTarget);
                AimTarget = null;
                towerStatus = TowerStatusType.FINISH_ATTTACK;
                ISNextTowerStatuIdle = false;
            }
            if (AimTarget != null)
            {
                // With the target still held, the tower goes back to READY_ATTACK, and
                // TowerReadyAttack waits intervalTime from the timestamp taken below.
                towerStatus = TowerStatusType.READY_ATTACK;
                towerAction_.OnIdle(1);
            }
            else
            {
                towerStatus = TowerStatusType.FINISH_ATTTACK;
            }
            // lastAttackTime is measured from the end of the animation, not its start. For
            // example, with intervalTime 1 and an animation ending at t=5.2, the next attack
            // cannot start before t=6.2.
            lastAttackTime = Time.time;
        }
        /// <summary>
        /// 攻击动画回调函数
        /// </summary>
        public virtual void OnCompleteAttackStrike()
        {

            // This is identical to OnCompleteAttack and is bound to the critical-hit animation's
            // completion delegate.
            if ((towerStatus == TowerStatusType.ATTACKING) && bIsSkillAttack_)
            {
                return;
            }
            if (ISNextTowerStatuIdle)
            {
                Logger.i("目标丢失  " + AimTarget);
                AimTarget = null;
                towerStatus = TowerStatusType.FINISH_ATTTACK;
                ISNextTowerStatuIdle = false;
            }
            if (AimTarget != null)
            {
                towerStatus = TowerStatusType.READY_ATTACK;
                towerAction_.OnIdle(1);
            }
            else
            {
                towerStatus = TowerStatusType.FINISH_ATTTACK;
            }
            lastAttackTime = Time.time;
        }

        
        /// <summary>
        /// 进入事件回调
        /// </summary>
        /// <param name="collider"></param>
        public void BoxEnterCollider(GameObject collider)
        {
            // Enemy-tagged objects go to AttackList. Objects tagged Nature or fortress go to
            // AttackNatureList. Other tags are ignored.
            if (collider.tag.Equals("Enemy"))
            {
                AttackList.AddAttackObj(collider);
                Logger.i("目标进入 " + collider.name);
            }
            else if (collider.tag.Equals("Nature") || collider.tag.Equals("fortress"))
            {
                AttackNatureList.AddAttackObj(collider);
                Logger.i("目标进入 " + collider.name);
            }
        }
        /// <summary>
        /// 光柱范围内停留回调
        /// </summary>
        /// <param name="colloder"></param>
        public void BoxStayCollider(GameObject colloder)
        {

        }

        /// <summary>
        /// 退出事件回调
        /// </summary>
        /// <param name="collider"></param>
        public void BoxExitCollider(GameObject collider)
        {
            // Only enemy exits are handled. Nature entries are removed only through
            // DeleteNatureFromList.
            if (collider.tag.Equals("Enemy"))
            {
                if (AimTarget != null && collider.Equals(AimTarget))
                {
                    // If the current target leaves during a normal attack, the release is deferred
                    // to the animation callback. During a skill attack no flag is set, because
                    // TowerAttackingUpdate already clears AimTarget for skills.
                    if (towerStatus == TowerStatusType.ATTACKING)
                    {
                        if (!bIsSkillAttack_)
                        {
                            ISNextTowerStatuIdle = true;
                        }
                    }
                    else
                    {
                        // Outside an attack the target is dropped at once, and IDLE picks the next
                        // entry of AttackList.
                        AimTarget = null;
                        Logger.i("目标丢失  " + collider.name);
                        towerStatus = TowerStatusType.IDLE;
                    }
                }
                AttackList.RemoveAttackObj(collider);
            }
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData()
        {
            intervalTime = GetAttackInterval();
            attackHz = GetAttackHz();
            AttackRange_ = GetAttackRange();
            // Attribute_ is 1-based; attribute 1 reads PropertyAddList[0].
            int CrystalMagicNatureAddValue = CGameData.Instance().GetCrystalData().PropertyAddList[(int)Data.GetTemplete().Attribute_ - 1];
            AttackValue = GetAttackValue();
            // The crystal bonus is a percentage. For example, a bonus of 20 gives (100+20)/100 =
            // 1.2, so a base attack of 50 becomes 60. The int cast below truncates, so 55 × 1.2 =
            // 66.0 gives 66 and 33 × 1.1 ≈ 36.3 gives 36.
            float CrystalMagicNatureAddValueParam = (100+ (float)CrystalMagicNatureAddValue)/100;
            Debug.Log("攻击力加成： =="+ CrystalMagicNatureAddValueParam);
            AttackValue = (int)(AttackValue * CrystalMagicNatureAddValueParam);

            //数据初始化写在这里
            bIsAttackStrike = false;
            // Critical-hit and buff-disable flags are reset each time InitData runs, which
            // includes every upgrade.
            DisableAttackBuff = false;
        }
        /// <summary>
        /// 获取塔的攻击范围
        /// </summary>
        /// <returns></returns>
        public float GetAttackRange()
        {
            float result = 0;
            // Levels 1–3 read the template's _0_ … _2_ fields. Any other level returns a range of
            // 0, unlike GetAttackInterval and GetAttackHz, which fall back to the level 1 values.
            switch (Level_)
            {
                case 1:
                    result = Data.GetTemplete().AtkRange_0_;
                    break;
                case 2:
                    result = Data.GetTemplete().AtkRange_1_;
                    break;
                case 3:
                    result = Data.GetTemplete().AtkRange_2_;
                    break;
                default:
                    break;
            }
            return result; ;
        }
        /// <summary>
        /// 获取攻击力
        /// </summary>
        /// <returns></returns>
        public int GetAttackValue()
        {
            // Levels outside 1–3 give an attack value of 0.
            if (Level_ == 1)
                return (int)Data.GetTemplete().AtkPower_0_;
            else if (Level_ == 2)
                return (int)Data.GetTemplete().AtkPower_1_;
            else if (Level_ == 3)
                return (int)Data.GetTemplete().AtkPower_2_;
            else
                return 0;

        }
        /// <summary>
        /// 获取攻击间隔时间
        /// </summary>
        /// <returns></returns>
        public float GetAttackInterval()
        {
            float result = 0;
            switch (Level_)
            {
                case 1:
                    result = Data.GetTemplete().AttackInterval_0_;
                    break;
                case 2:
                    result = Data.GetTemplete().AttackInterval_1_;
                    break;
                case 3:
                    result = Data.GetTemplete().AttackInterval_2_;
                    break;
                // Unknown levels use the level 1 interval.
                default:
                    result = Data.GetTemplete().AttackInterval_0_;
                    break;
            }
            return result;
        }
        /// <summary>
        /// 获取攻击Hz数
        /// </summary>
        /// <returns></returns>
        public float GetAttackHz()
        {
            float result = 0;
            switch (Level_)
            {
                case 1:
                    result = Data.GetTemplete().AttackHz_0_;
                    break;
                case 2:
                    result = Data.GetTemplete().AttackHz_1_;
                    break;
                case 3:
                    result = Data.GetTemplete().AttackHz_2_;
                    break;
                // Unknown levels use the level 1 rate.
                default:
                    result = Data.GetTemplete().AttackHz_0_;
                    break;
            }
            return result;
        }
        /// <summary>
        /// 资源加载完成后回调
        /// </summary>
        public void DownloadCompleteHandleEvent()
        {
            // The loaded prefab must have a child named BulletRoot; otherwise Find returns null
            // and .gameObject throws.
            BulletRoot = Obj.transform.Find("BulletRoot").gameObject;
            Obj.transform.localScale = new Vector3(1, 1, 1);
            Obj.transform.parent = Root_;
            // The animation component and the skill manager are added at runtime. Their completion
            // delegates feed the state machine through OnCompleteSkill1, OnCompleteAttack and
            // OnCompleteAttackStrike.
            towerAction_ = Obj.AddComponent<CAction>();
            TowerSkillManager_ = Obj.AddComponent<CTowerSkillManager>();
            TowerSkillManager_.towerAction = this;
            //后续添加动作通知事件如攻击结束等
            towerAction_.OnSkill1Delegete_ += OnCompleteSkill1;
            towerAction_.OnAttackDelegete_ += OnCompleteAttack;
            towerAction_.OnAttackStrikeDelegete_ += OnCompleteAttackStrike;
            // The helper object shares the tower's parent, so its local rotation can be copied
            // from the tower in ImitationRotateCheck.
            ImitationObj = new GameObject();
            ImitationObj.transform.parent = Obj.transform.parent;
            ImitationObj.name = Obj.name + "_ImitationObj";

            // The detection volume is a separate object placed 0.3 units forward on Z from the
            // tower. It reports entries and exits to this class through CBoxCollider's Interface_.
            TowerBox_ = new GameObject("TowerBoxcollder");
            TowerBox_.transform.parent = Obj.transform.parent;
            TowerBox_.transform.position = Obj.transform.position + new Vector3(0, 0, 0.3f);
            TowerBox_.transform.rotation = Obj.transform.rotation;
            CBoxCollider boxCollider_ = TowerBox_.AddComponent<CBoxCollider>();
            boxCollider_.Interface_ = this;
            if (TowerBox_.GetComponent<Collider>() == null)
            {
                CapsuleCollider capsult = TowerBox_.AddComponent<CapsuleCollider>();
                // The capsule scales with the range. For AttackRange_ 3, the radius is 5.7 and the
                // height is 15.42. direction 2 lays the capsule along the local Z axis.
                capsult.radius = 1.9f * AttackRange_;
                capsult.height = 5.14f * AttackRange_;
                capsult.direction = 2;
                capsult.isTrigger = true;
            }
            if (TowerBox_.GetComponent<Rigidbody>() == null)
            {
                // Unity raises trigger events only when a Rigidbody is present on one side. Making
                // it kinematic stops physics from moving the volume.
                Rigidbody temp = TowerBox_.AddComponent<Rigidbody>();
                temp.isKinematic = true;
            }
            TowerBox_.transform.Rotate(new Vector3(0, 360, 0));
            Start();
        }
        /// <summary>
        /// 塔升级函数
        /// </summary>
        public void OnUpgradeTower()
        {
            // Upgrading recreates the visible object for the next skin and keeps the tower's
            // facing through CurRotation_. A level 3 tower skips both branches and only plays the
            // upgrade effect.
            if (Level_ == 1)
            {
                ++Level_;
                Price_ = (int)Data.GetTemplete().CreatPrice_2_;
                towerStatus = TowerStatusType.IDLE;
                if (Obj != null)
                {
                    CurRotation_ = Obj.transform.localRotation;
                    GameObject.Destroy(Obj);
                }
                if (ImitationObj != null)
                {
                    GameObject.Destroy(ImitationObj);
                }
                if (TowerBox_ != null)
                {
                    GameObject.Destroy(TowerBox_);
                }
                ImitationObj = null;
                TowerBox_ = null;
                Obj = null;
                SkinName = Data.GetTemplete().SkinName_2_;
                // InitObj must have set Obj again by the time it returns, or the next line throws.
                InitObj();
                Obj.transform.localRotation = CurRotation_;
                // InitData recomputes the interval, rate, range and attack value for the new
                // Level_.
                InitData();
            }
            else if (Level_ == 2)
            {
                ++Level_;
                Price_ = 0;
                if (Obj != null)
                {
                    CurRotation_ = Obj.transform.localRotation;
                    GameObject.Destroy(Obj);
                }
                if (ImitationObj != null)
                {
                    GameObject.Destroy(ImitationObj);
                }
                if (TowerBox_ != null)
                {
                    GameObject.Destroy(TowerBox_);
                }
                ImitationObj = null;
                TowerBox_ = null;
                Obj = null;
                // Unlike the level 1 branch, the status reset here comes after the old objects are
                // destroyed; both branches reach the same state before InitObj.
                towerStatus = TowerStatusType.IDLE;
                SkinName = Data.GetTemplete().SkinName_3_;
                InitObj();
                Obj.transform.localRotation = CurRotation_;
                InitData();
            }
            InstantiateUpdataGradeEffect();
        }
        /// <summary>
        /// 生成升级的时候资源资源
        /// </summary>
        private void InstantiateUpdataGradeEffect()
        {
            // The upgrade effect is placed 0.2 units above the tower and destroyed after one
            // second.
            GameObject resObj = GameObject.Instantiate(ISingleton<CSceneResourceDataManager>.Instance().GetAssetBundleObj("prefab_Effect_Tower_UpGrade")) as GameObject;//加载资源
            Vector3 vec = new Vector3(0, 0.2f, 0);//通知生成位置
            resObj.transform.position = Obj.transform.position + vec;
            GameObject.Destroy(resObj, 1);
        }
        /// <summary>
        /// 塔销毁函数
        /// </summary>
        public void OnDestroyTower()
        {
            Destroy();
        }
        /// <summary>
        /// 塔朝向检测
        /// </summary>
        private void TowerRotateCheck()
        {

            // isStartAim is set by StratAimTarget. Without a target or an active aim, the tower
            // goes straight to READY_ATTACK, where a missing target leads to FINISH_ATTTACK.
            if (AimTarget != null && isStartAim)
            {
                tempVec = AimTarget.transform.position;
                // The target point is flattened to the tower's height, so only the horizontal
                // angle counts.
                tempVec.y = Obj.transform.position.y;
                targetDir = tempVec - Obj.transform.position;
                // The first aiming frames run the trial rotation on the helper object. Once
                // ischeck is cleared, the real tower turns in the chosen direction.
                if (ischeck)
                {
                    ImitationRotateCheck(targetDir);
                }
                else
                {
                    TowerRotate(targetDir);
                }
            }
            else
            {
                towerStatus = TowerStatusType.READY_ATTACK;
            }
        }

        /// <summary>
        /// 塔状态更新
        /// </summary>
        private void TowerStatusUpdate()
        {
            switch (towerStatus)
            {
                // IDLE replays the idle animation every frame and looks for a target unless attack
                // buffs are disabled.
                case TowerStatusType.IDLE:
                    towerAction_.OnIdle(1);
                    if (!DisableAttackBuff)
                    {
                        TowerCheckAttack();
                    }
                    break;
                case TowerStatusType.AIM:
                    if (!DisableAttackBuff)
                    {
                        TowerRotateCheck();
                    }
                    break;
                case TowerStatusType.READY_ATTACK:
                    if (!DisableAttackBuff)
                    {
                        TowerReadyAttack();
                    }
                    break;
                case TowerStatusType.ATTACKING:
                    // A skill attack proceeds even while DisableAttackBuff is set; a normal attack
                    // pauses under that flag.
                    if (bIsSkillAttack_)
                    {
                        TowerAttackingUpdate();
                    }
                    else
                    {
                        if (!DisableAttackBuff)
                        {
                            TowerAttackingUpdate();
                        }
                    }
                    break;
                case TowerStatusType.FINISH_ATTTACK:
                    TowerAttackFinish();
                    break;
                case TowerStatusType.DISABLE_ATTACK_BUFF:
                    towerAction_.OnIdle(1);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 模拟塔检测角度
        /// </summary>
        /// <param name="targetDir"></param>
        private void ImitationRotateCheck(Vector3 targetDir)
        {
            // First call for a new target: copy the tower's transform onto the helper and record
            // the starting angle and frame. If the tower is already within 2× the turn step (30°
            // at speed 15), it snaps to the target and aiming ends.
            if (recordLast == true)
            {
                ImitationObj.transform.parent = Obj.transform.parent;
                ImitationObj.transform.position = Obj.transform.position;
                ImitationObj.transform.localScale = Obj.transform.localScale;
                ImitationObj.transform.localRotation = Obj.transform.localRotation;
                lastAngle = Vector3.Angle(targetDir, ImitationObj.transform.forward);
                lastFrameCount = Time.frameCount;
                recordLast = false;
                if (lastAngle <= Mathf.Abs(towerRotateSpeed) * 2)
                {
                    Obj.transform.LookAt(new Vector3(AimTarget.transform.position.x, 0, AimTarget.transform.position.z));
                    ischeck = false;
                    towerStatus = TowerStatusType.READY_ATTACK;
                    return;
                }

            }
            // After checkIntervalTime frames (one by default), the angle is compared again after
            // the helper's trial turn. For example, with a target 90° away, a wrong-way turn of
            // 15° gives 105°, which is greater than 90° and greater than 30°, so the sign of
            // towerRotateSpeed flips and the real tower turns the shorter way.
            if (Time.frameCount - lastFrameCount >= checkIntervalTime)
            {

                imitationAnger = Vector3.Angle(targetDir, ImitationObj.transform.forward);
                if (imitationAnger > lastAngle)
                {
                    if (imitationAnger > Mathf.Abs(towerRotateSpeed) * checkIntervalTime * 2)
                    {
                        // The flipped sign stays in the field, so the next target starts its trial
                        // in the last direction used.
                        towerRotateSpeed = -towerRotateSpeed;
                    }
                }
                // Clearing ischeck hands control to TowerRotate from the next AIM frame onward.
                ischeck = false;
            }
            ImitationObj.transform.Rotate(new Vector3(0, towerRotateSpeed, 0));
        }

        /// <summary>
        /// 塔旋转朝向
        /// </summary>
        /// <param name="targetDir"></param>
        private void TowerRotate(Vector3 targetDir)
        {
            towerRotateAnger = Vector3.Angle(targetDir, Obj.transform.forward);
            // The tower snaps to the target once it is within two turn steps. This keeps a 15°
            // step from overshooting and oscillating around the exact heading.
            if (towerRotateAnger <= Mathf.Abs(towerRotateSpeed) * 2)
            {
                Obj.transform.LookAt(new Vector3(AimTarget.transform.position.x, 0, AimTarget.transform.position.z));
                towerStatus = TowerStatusType.READY_ATTACK;
                return;
            }
            Obj.transform.Rotate(new Vector3(0, towerRotateSpeed, 0));
        }
        /// <summary>
        /// 丢失攻击目标
        /// </summary>
        private void LostAttackTarget()
        {
            // Resets the aim flags so that a stale aim from an earlier target is not reused, and
            // re-sorts AttackList by distance before TowerCheckAttack reads index 0.
            isStartAim = false;
            ischeck = false;
            recordLast = false;
            AttackList.AttackListSortByDistance();
        }

        /// <summary>
        /// 开始瞄准目标
        /// </summary>
        private void StratAimTarget()
        {
            Logger.i("得到目标 开始瞄准");
            isStartAim = true;
            // Setting ischeck and recordLast restarts the trial rotation in ImitationRotateCheck
            // for this target.
            ischeck = true;
            recordLast = true;
            towerStatus = TowerStatusType.AIM;
        }

        /// <summary>
        /// 塔攻击检测
        /// </summary>
        private void TowerCheckAttack()
        {
            if (AimTarget == null)
            {
                //防止残留对象影响
                LostAttackTarget();
                // The first entry of the sorted list is taken as the target.
                AimTarget = AttackList.GetAttackObjByIndex(0);
                if (AimTarget != null)
                {
                    StratAimTarget();
                }
                else
                {
                    // When index 0 holds no object, that slot is removed, so a later IDLE frame
                    // can reach the next entry.
                    AttackList.RemoveIndex(0);
                }
            }
            else
            {
                // A target that is already held, for example one kept after an attack ended, goes
                // straight back to aiming.
                towerStatus = TowerStatusType.AIM;
            }
        }
        /// <summary>
        /// 角色Y与目标保持水平
        /// </summary>
        private void TowerLookAtTarget()
        {
            // Only enemy targets are tracked between attacks; nature targets keep the facing set
            // during aiming. The look point uses y 0, so the tower only turns around its vertical
            // axis.
            if (AimTarget != null && AimTarget.tag.Equals("Enemy"))
            {
                Obj.transform.LookAt(new Vector3(AimTarget.transform.position.x, 0, AimTarget.transform.position.z));
                Logger.DrawLine(Obj.transform.position, AimTarget.transform.position, Color.red, Time.deltaTime);
            }
        }

      
        /// <summary>
        /// 开始攻击
        /// <param name="delay_time">延时</param>
        /// </summary>
        ///   
        public void StartAttack(float delay_time)
        {
            ISingleton<CAudioManager>.Instance().PlayAttackVioce(Data.GetTemplete().AttackEffect_);
            towerStatus = TowerStatusType.ATTACKING;
            StartAttackTime_ = Time.time;
            // The damage delay is scaled by the attack rate to match the faster animation. For
            // example, a delay of 0.6 at attackHz 2 gives 0.3 seconds.
            AttackingDelayTime_ = delay_time / attackHz;//实际延时值 
            bIsAttackDamageComplete_ = false;
            bIsSkillAttack_ = false;

            // Resetting the hit counter and the last-hit time lets the first hit of this attack
            // pass the spacing check.
            AttackCountAttactOnece = 0;
            LastAttackTimeAttactOnece = 0;
        }
        /// <summary>
        /// 触发技能攻击
        /// <param name="delay_time">延时</param>
        /// </summary>
        ///   
        public void StartSkill(float delay_time)
        {
            ISingleton<CAudioManager>.Instance().PlayVioce(Data.GetTemplete().SkillVoice_);
            ISingleton<CAudioManager>.Instance().PlaySkillAttackVioce(Data.GetTemplete().SkillEffect_);
            towerStatus = TowerStatusType.ATTACKING;
            StartAttackTime_ = Time.time;
            // A skill delay is used as given, without scaling by attackHz.
            AttackingDelayTime_ = delay_time;//实际延时值 
            bIsAttackDamageComplete_ = false;
            bIsSkillAttack_ = true;
            AttackCountAttactOnece = 0;
            LastAttackTimeAttactOnece = 0;
        }

        /// <summary>
        /// 攻击中更新
        /// </summary>
        private void TowerAttackingUpdate()
        {
            if (!bIsSkillAttack_)
            {
                TowerLookAtTarget();
            }
            else
            {
                // A skill drops the current target, so the tower searches again once the skill
                // ends.
                AimTarget = null;
            }
            //攻击字段

            if (!bIsAttackDamageComplete_ && Time.time > StartAttackTime_ + AttackingDelayTime_ && AttackInterface_ != null && (Time.time - LastAttackTimeAttactOnece > AttackIntervalTimeAttactOnece))
            {
                if (AttackCountAttactOnece < AttackMaxCountAttactOnece)
                {
                    if (bIsSkillAttack_)
                    {
                        // Each skill hit stores the current time under this tower's template ID in
                        // the scene's skill time list.
                        ISingleton<CGameSceneControl>.Instance().TowerSkillTimeList[Data.templeteID] = Time.time;
                    }
                    // The bool tells the attack rule whether this hit comes from a skill.
                    AttackInterface_.AttackDamage(bIsSkillAttack_);
                    LastAttackTimeAttactOnece = Time.time;
                    AttackCountAttactOnece++;
                }
                else
                {
                    bIsAttackDamageComplete_ = true;
                }
            }
        }
        /// <summary>
        /// 准备攻击
        /// </summary>
        private void TowerReadyAttack()
        {
            //如果大于攻击间隔执行攻击动作 否则时间累加
            if ((Time.time - lastAttackTime) >= intervalTime)
            {
                Logger.i("准备攻击");
                isStartAim = false;
                if (AttackInterface_ != null)
                {
                    if (AimTarget != null)
                    {
                        // attackTarget freezes the target for this attack. The animation plays at
                        // attackHz, and StartAttackByRule is left to start the damage phase.
                        attackCount++;
                        attackTarget = AimTarget;
                        if (bIsAttackStrike)
                        {
                            towerAction_.OnAttackStrike(attackHz);
                        }
                        else
                        {
                            towerAction_.OnAttack(attackHz);
                        }
                        AttackInterface_.StartAttackByRule();
                    }
                    else
                    {
                        // With the target gone, the cycle ends and IDLE looks for a new one.
                        attackTarget = null;
                        towerStatus = TowerStatusType.FINISH_ATTTACK;
                    }
                }
            }
            else
            {
                // While waiting for the interval, the tower keeps facing a moving enemy target.
                TowerLookAtTarget();
            }
        }
        /// <summary>
        /// 攻击结束
        /// </summary>
        private void TowerAttackFinish()
        {
            Logger.i("攻击结束");
            towerStatus = TowerStatusType.IDLE;
            // The idle animation starts in the same frame; TowerCheckAttack runs from the next
            // IDLE frame.
            towerAction_.OnIdle(1);

        }

        /// <summary>
        /// 操作型选择塔攻击目标监听
        /// </summary>
        private void OperationSelecteTargetCheck()
        {
            // The scene-wide selected target is taken only if it differs from the current target
            // and is in one of this tower's lists. Towers that do not hold it ignore it.
            if (ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_ != null && AimTarget != ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_)
            {
                tempAimTarget = ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_;

                if (AttackList.IsExistsAttackObj(tempAimTarget) || AttackNatureList.IsExistsAttackObj(tempAimTarget))
                {
                    AimTarget = tempAimTarget;
                    StratAimTarget();
                }
            }

        }


        /// <summary>
        /// 移除检测
        /// </summary>
        private void SelectedNatureEvent(GameObject obj)
        {
            // Clicking the current target again clears both the target and the scene selection.
            // Clicking another in-range object makes it the scene selection, which
            // OperationSelecteTargetCheck picks up on the next Update.
            if (AttackNatureList.IsExistsAttackObj(obj))
            {
                if (obj.Equals(AimTarget))
                {
                    AimTarget = null;
                    towerStatus = TowerStatusType.IDLE;
                    ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_ = null;
                }
                else
                {
                    ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_ = obj;
                }
            }
            else
            {

                // An out-of-range click drops the current target only when that target is tagged
                // Nature.
                Logger.i("警告不在攻击范围内");
                if (AimTarget != null && AimTarget.tag == "Nature")
                {
                    AimTarget = null;
                    towerStatus = TowerStatusType.IDLE;
                }
            }
        }
        /// <summary>
        /// 移除检测
        /// </summary>
        private void SelectedEnemyEvent(GameObject obj)
        {
            // This follows the same selection logic as SelectedNatureEvent, but checks AttackList
            // for membership.
            if (AttackList.IsExistsAttackObj(obj))
            {
                if (obj.Equals(AimTarget))
                {
                    AimTarget = null;
                    towerStatus = TowerStatusType.IDLE;
                    ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_ = null;
                }
                else
                {
                    ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_ = obj;
                }
            }
            else
            {
                Logger.i("警告不在攻击范围内");
                if (AimTarget != null && AimTarget.tag == "Nature")
                {
                    AimTarget = null;
                    towerStatus = TowerStatusType.IDLE;
                }
            }
        }

        /// <summary>
        /// 将攻击单位对象从玩家单位列表中移除
        /// </summary>
        /// <param name="obj"></param>
        public void DeleteEnemyFromList(CObject obj)
        {
            // Status is left as it is: IDLE then picks a new target, and READY_ATTACK moves to
            // FINISH_ATTTACK once the interval passes.
            if(obj != null && obj.Obj != null)
            {
                AttackList.RemoveAttackObj(obj.Obj);
                if (obj.Obj.Equals(AimTarget))
                {
                    AimTarget = null;
                }
            }
        }
        /// <summary>
        /// 将物品对象从玩家单位列表中移除
        /// </summary>
        /// <param name="obj"></param>
        public void DeleteNatureFromList(CObject obj)
        {
            if (obj != null && obj.Obj != null)
            {
                AttackNatureList.RemoveAttackObj(obj.Obj);
                if (obj.Obj.Equals(AimTarget))
                {
                    AimTarget = null;
                }
            }
        }

        /// <summary>
        /// 击杀敌人
        /// </summary>
        /// <param name="tower"></param>
        /// <param name="power"></param>
        private void OnTowerKillEnemy(CTowerAction tower, int power)
        {
            // The kill event goes to every tower, so each one checks that the event is its own
            // before reporting power for its template ID and notifying the attack rule.
            if (tower == this)
            {
                Messenger.Broadcast<int, int>(ETowerEventType.EN_TOWER_GET_POWER, Data.GetTemplete().ID_, power);
                if (AttackInterface_ != null)
                {
                    AttackInterface_.OnKillEnemyHandleEvent();
                }
            }

        }
        /// <summary>
        /// 播放塔的技能特效
        /// <param name="action">是否激活</param>
        /// </summary>
        ///   
        public void OnSkill1Effect(bool action = false)
        {
            if (parts != null)
            {
                for (int i = 0; i < parts.Effect_.Length; ++i)
                {
                    // When activating, each effect is switched off and then on, so an effect that
                    // is already active runs its enable logic again.
                    if (action)
                    {
                        parts.Effect_[i].SetActive(false);
                    }
                    parts.Effect_[i].SetActive(action);
                }
            }
        }
        /// <summary>
        /// 播放塔的技能特效
        /// <param name="action">是否激活</param>
        /// </summary>
        ///   
        public void PlayEffect(int index, bool action = false)
        {
            if (parts != null)
            {
                // The index must be valid for parts.Effect_, or an index error is thrown.
                if (action)
                {
                    parts.Effect_[index].SetActive(false);
                }
                parts.Effect_[index].SetActive(action);
            }
        }

        /// <summary>
        /// 触发BUFF效果
        /// </summary>
        /// <param name="prefab">效果预设体名字</param>
        public CBuffAction PlayTowerAttackEffect(string prefab, Vector3 postion, Vector3 offset, float time = 8)
        {
            // Builds a timed group buff, lasting 8 seconds by default, and returns the new buff
            // action to the caller.
            CBuffData bufferData = new CBuffData();
            bufferData.Type_ = EBuffType.Continue;
            bufferData.RangeType_ = EBuffRangeType.Group;
            bufferData.BCKind_ = EBuffContinueKind.None;
            bufferData.ContinueTime_ = time;
            CBuffAction buffer = new CBuffAction(prefab, bufferData, postion, offset, Vector3.zero);
            return buffer;
        }
    }
}
