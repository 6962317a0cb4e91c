/*
 * Shows floating health bars over battle units. Each create event from enemies, bosses, nature
 * objects or crystals is handled by projecting the unit's world position through the main camera
 * to the screen. The result is converted back into the UI camera's space, where a bar is cloned
 * from a prefab. Each new bar is paired with its action in the shared CBattleBloodDataManager. A
 * delete event later removes that pairing. Listeners are added in OnEnable and removed in
 * OnDisable, so each enable/disable cycle leaves exactly one subscription per event.
 */
using UnityEngine;
using Calratec;
using System.Collections.Generic;
public class CBattleBloodUIManager : MonoBehaviour 
{
    /// <summary>
    /// Template for unit bars; its parent is also the UI parent for every spawned bar, crystal bars
    /// included.
    /// </summary>
    public GameObject Blood_;
    public GameObject CrystalBlood_;
    /// <summary>
    /// Scratch values shared by all create handlers, overwritten on every call and only meaningful
    /// within that call.
    /// </summary>
    private Vector2 ScreenPoint_;
    private Vector3 WorldPoint_;

    void Start()
    {

    }

    void OnEnable()
    {
        //添加事件监听，注意移除顺序
        //单位血条
        Messenger.AddListener<CObject>(OnCreateEnemyBloodHandleEvent, EEnemyEventType.EN_ENEMY_CREATE_BLOOD);
        Messenger.AddListener<CObject>(OnCreateBossBloodHandleEvent, EBossEventType.EN_BOSS_CREATE_BLOOD);
        Messenger.AddListener<CObject>(OnCreateNatureBloodHandleEvent, ENatureEventType.EN_NATURE_CREATE_BLOOD);
        Messenger.AddListener<CObject>(OnCreateCrystalBloodHandleEvent, ECrystalEventType.EN_CRYSTAL_CREATE_BLOOD);

        //血条销毁
        Messenger.AddListener<CObject>(OnDestoryBloodHandEvent, EEnemyEventType.EN_ENEMY_DELETE_ACTION);
        Messenger.AddListener<CObject>(OnDestoryBloodHandEvent, EBossEventType.EN_BOSS_DELETE_ACTION);
        Messenger.AddListener<CObject>(OnDestoryBloodHandEvent, ENatureEventType.EN_NATURE_DELETE_ACTION);
        Messenger.AddListener<CObject>(OnDestoryBloodHandEvent, ECrystalEventType.EN_CRYSTAL_DELETE_ACTION);
    }
    /// <summary>
    /// Spawns a bar only if the data manager has no bar for this action yet, so repeated create
    /// events for the same unit add nothing. The bar is placed 40 screen pixels above the unit's
    /// projected position. For example, a unit projected to screen (300, 200) gets a bar at (300,
    /// 240), converted to UI world space.
    /// </summary>
    private void OnCreateEnemyBloodHandleEvent(CObject obj)
    {
        
        GameObject thisGameObject = obj.Obj;
        if (thisGameObject != null)
        {
            if (!ISingleton<CBattleBloodDataManager>.Instance().IsExistBlood(obj))
            {
                CEnemyAction enemyAction = (CEnemyAction)obj;
                if (enemyAction != null)
                {
                    ScreenPoint_ = Camera.main.WorldToScreenPoint(enemyAction.Obj.transform.position);
                    // Screen y grows upward, so adding 40 lifts the bar above the unit; the
                    // Vector2 becomes a Vector3 with z = 0 for the UI camera.
                    WorldPoint_ = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(ScreenPoint_.x, ScreenPoint_.y + 40));
                    
                    GameObject spawnBlood = OnCreateBloodUISprite(thisGameObject.name, WorldPoint_, Blood.EN_ENEMY, Blood_);
                    ISingleton<CBattleBloodDataManager>.Instance().BloodList_.Add(spawnBlood, enemyAction);
                }
                else
                {
                    Debug.LogError("enemyAction null");
                }
            }
        }
        else
        {
            Debug.LogError("enemy gameObject null");
        }
    }
    /// <summary>
    /// Same flow as the enemy handler, but with the boss flag so the bar item can tell the kinds
    /// apart.
    /// </summary>
    private void OnCreateBossBloodHandleEvent(CObject obj)
    {
        GameObject thisGameObject = obj.Obj;
        if (thisGameObject != null)
        {
            if (!ISingleton<CBattleBloodDataManager>.Instance().IsExistBlood(obj))
            {
                CBossAction enemyAction = (CBossAction)obj;
                if (enemyAction != null)
                {
                    ScreenPoint_ = Camera.main.WorldToScreenPoint(enemyAction.Obj.transform.position);
                    WorldPoint_ = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(ScreenPoint_.x, ScreenPoint_.y + 40));

                    GameObject spawnBlood = OnCreateBloodUISprite(thisGameObject.name, WorldPoint_, Blood.EN_BOSS, Blood_);
                    ISingleton<CBattleBloodDataManager>.Instance().BloodList_.Add(spawnBlood, enemyAction);
                }
                else
                {
                    Debug.LogError("enemyAction null");
                }
            }
        }
        else
        {
            Debug.LogError("enemy gameObject null");
        }
    }
    /// <summary>
    /// Same flow as the enemy handler, then tints the child named "bloodup" a light green, RGB
    /// (125, 255, 168) scaled to 0–1.
    /// </summary>
    private void OnCreateForstBloodHandleEvent(CObject obj)
    {
        GameObject thisGameObject = obj.Obj;
        if (thisGameObject != null)
        {
            if (!ISingleton<CBattleBloodDataManager>.Instance().IsExistBlood(obj))
            {
                CFortressAction enemyAction = (CFortressAction)obj;
                if (enemyAction != null)
                {
                    ScreenPoint_ = Camera.main.WorldToScreenPoint(enemyAction.Obj.transform.position);
                    WorldPoint_ = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(ScreenPoint_.x, ScreenPoint_.y + 40));

                    GameObject spawnBlood = OnCreateBloodUISprite(thisGameObject.name, WorldPoint_, Blood.EN_FORTRESS, Blood_);
                    spawnBlood.transform.FindChild("bloodup").GetComponent<UISprite>().color = new Color(125 / 255.0f, 255 / 255.0f, 168 / 255.0f);
                    ISingleton<CBattleBloodDataManager>.Instance().BloodList_.Add(spawnBlood, enemyAction);
                }
                else
                {
                    Debug.LogError("enemyAction null");
                }
            }
        }
        else
        {
            Debug.LogError("enemy gameObject null");
        }
    }
    /// <summary>
    /// Same flow as the enemy handler, using the nature flag and the common bar prefab.
    /// </summary>
    private void OnCreateNatureBloodHandleEvent(CObject obj)
    {
        GameObject thisGameObject = obj.Obj;
        if (thisGameObject != null)
        {
            if (!ISingleton<CBattleBloodDataManager>.Instance().IsExistBlood(obj))
            {
                CNatureAction enemyAction = (CNatureAction)obj;
                if (enemyAction != null)
                {
                    ScreenPoint_ = Camera.main.WorldToScreenPoint(enemyAction.Obj.transform.position);
                    WorldPoint_ = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(ScreenPoint_.x, ScreenPoint_.y + 40));
                    
                    GameObject spawnBlood = OnCreateBloodUISprite(thisGameObject.name, WorldPoint_, Blood.EN_NATURE, Blood_);
                    ISingleton<CBattleBloodDataManager>.Instance().BloodList_.Add(spawnBlood, enemyAction);
                }
                else
                {
                    Debug.LogError("natureAction null");
                }
            }
        }
        else
        {
            Debug.LogError("nature gameObject null");
        }
    }
    /// <summary>
    /// Uses the separate crystal prefab and places the bar 20 pixels below the projected position
    /// instead of above it.
    /// </summary>
    private void OnCreateCrystalBloodHandleEvent(CObject obj)
    {  
        GameObject thisGameObject = obj.Obj;
        if (thisGameObject != null)
        {
            if (!ISingleton<CBattleBloodDataManager>.Instance().IsExistBlood(obj))
            {
                CCrystalAction crystalAction = (CCrystalAction)obj;
                if (crystalAction != null)
                {
                    ScreenPoint_ = Camera.main.WorldToScreenPoint(crystalAction.Obj.transform.position);
                    WorldPoint_ = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(ScreenPoint_.x, ScreenPoint_.y-20));

                    GameObject spawnBlood = OnCreateBloodUISprite(thisGameObject.name, WorldPoint_, Blood.EN_CRYSTAL, CrystalBlood_);
                    ISingleton<CBattleBloodDataManager>.Instance().BloodList_.Add(spawnBlood, crystalAction);
                }
                else
                {
                    Debug.Log("crystalAction null");
                }
            }
        }
        else
        {
            Debug.Log("crystalObj null");
        }
    }

    /// <summary>
    /// Clones the given prefab and returns null if the clone lacks a CBattleBloodUIItemManager,
    /// without setting up the clone in that case. On success it names the bar after the unit's
    /// GameObject, activates it, reparents it beside Blood_ and tags it with the kind flag.
    /// </summary>
    private GameObject OnCreateBloodUISprite(string name, Vector3 position, Blood flag, GameObject BloodPrefab)
    {
        GameObject spawnBloodUISprite = Instantiate(BloodPrefab) as GameObject;
        CBattleBloodUIItemManager Item = spawnBloodUISprite.GetComponent<CBattleBloodUIItemManager>();
        if (Item != null)
        {
            spawnBloodUISprite.name = name;
            // Activated explicitly so that an inactive template in the scene can still be cloned.
            spawnBloodUISprite.SetActive(true);
            spawnBloodUISprite.transform.parent = Blood_.transform.parent;
            // Scale is reset after reparenting so the bar does not inherit the prefab's or old
            // parent's scale.
            spawnBloodUISprite.transform.localScale = Vector3.one;
            // World position is set after reparenting so the projected point holds under the new
            // parent.
            spawnBloodUISprite.transform.position = position;
            Item.BloodFlag_ = flag;
            return spawnBloodUISprite;
        }
        else
        {
            Debug.LogError("Create Blood Error,BloodItem is null");
            return null;
        }
    }
    
    /// <summary>
    /// Shared by all four delete events. It looks up the bar paired with the action and drops that
    /// entry from the data manager's BloodList_. Actions without a bar are ignored.
    /// </summary>
    private void OnDestoryBloodHandEvent(CObject Action)
    {
        if (ISingleton<CBattleBloodDataManager>.Instance().IsExistBlood(Action))
        {
            GameObject obj = ISingleton<CBattleBloodDataManager>.Instance().GetGameObjectByAction(Action);
            ISingleton<CBattleBloodDataManager>.Instance().BloodList_.Remove(obj);
        }
    }
    void OnDisable()
    {
        // Pairings are cleared before unsubscribing, so a later OnEnable starts from an empty
        // list.
        ISingleton<CBattleBloodDataManager>.Instance().ClearAllAction();
        
        Messenger.RemoveListener<CObject>(OnCreateEnemyBloodHandleEvent, EEnemyEventType.EN_ENEMY_CREATE_BLOOD);
        Messenger.RemoveListener<CObject>(OnCreateBossBloodHandleEvent, EBossEventType.EN_BOSS_CREATE_BLOOD);
        Messenger.RemoveListener<CObject>(OnCreateNatureBloodHandleEvent, ENatureEventType.EN_NATURE_CREATE_BLOOD);
        Messenger.RemoveListener<CObject>(OnCreateCrystalBloodHandleEvent, ECrystalEventType.EN_CRYSTAL_CREATE_BLOOD);

        //血条销毁
        Messenger.RemoveListener<CObject>(OnDestoryBloodHandEvent, EEnemyEventType.EN_ENEMY_DELETE_ACTION);
        Messenger.RemoveListener<CObject>(OnDestoryBloodHandEvent, EBossEventType.EN_BOSS_DELETE_ACTION);
        Messenger.RemoveListener<CObject>(OnDestoryBloodHandEvent, ENatureEventType.EN_NATURE_DELETE_ACTION);
        Messenger.RemoveListener<CObject>(OnDestoryBloodHandEvent, ECrystalEventType.EN_CRYSTAL_DELETE_ACTION);
    }
}
