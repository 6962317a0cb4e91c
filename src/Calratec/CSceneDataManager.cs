/*
 * Turns a touch on the game view into a selection event. AddListen subscribes
 * OnTouchBeginHandleEvent to the touch-begin message, and RemoveListen unsubscribes it, with
 * Isremove_ blocking a second removal until AddListen runs again. Each touch casts a ray from the
 * main camera and tests layers in a fixed priority: enemies, nature objects, tower slots, road,
 * then scenery. The first layer hit decides which EGameChoseType is broadcast for the UI, and most
 * branches also broadcast the clicked enemy or null. IsChoseSkill_, read through the singleton,
 * switches a click on an occupied tower slot between skill choice and upgrade.
 */
using UnityEngine;
using Calratec;

namespace Calratec
{
    public class CSceneDataManager : ISingleton<CSceneDataManager>
    {
        public CSceneAction SceneAction_;

        public CCrystalAction CrystalAction_;

        public CFortressAction FortressAction_;

        /// <summary>
        /// Reused by every raycast in the handler. Each Raycast call overwrites Hit, so its
        /// contents apply only inside the branch whose test succeeded.
        /// </summary>
        private Ray Gunsight;
        private RaycastHit Hit;


        //choseSkill的时候选中的目标
        public GameObject SelectAttackTarget_ = null;

        public bool IsChoseSkill_;
        public bool IsOnSkillingStatus_;

        public CSceneDataManager()
        {
        }

        private bool Isremove_;
        public void AddListen()
        {
            // Cleared here so that a later RemoveListen unsubscribes again.
            Isremove_ = false;
            Messenger.AddListener<Vector3>(OnTouchBeginHandleEvent, ESystemEventType.EN_TOUCH_EVENT_BEGIN);
        }

        public void RemoveListen()
        {
            if (Isremove_)
            {
                return;
            }
            Messenger.RemoveListener<Vector3>(OnTouchBeginHandleEvent, ESystemEventType.EN_TOUCH_EVENT_BEGIN);
            Isremove_ = true;
        }

        private void OnTouchBeginHandleEvent(Vector3 mouseposition)
        {
            // The mouseposition argument is not used, and the ray is built from
            // Input.mousePosition.
            Gunsight = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Each mask is one bit shifted to the named layer's index, so a layer at index 9 gives
            // 1 << 9 = 512 and Raycast sees only colliders on that layer.
            LayerMask mTower = 1 << LayerMask.NameToLayer("layer_tower_mesh");
            LayerMask mEnemy = 1 << LayerMask.NameToLayer("layer_enemy");
            LayerMask mNature = 1 << LayerMask.NameToLayer("layer_nature");
            float maxDistance = 100f;


            // Touches over the UI stop here, and nothing in the world is selected.
            if (UICamera.isOverUI)
            {
                Logger.i("您点击到了UI层");
                return;
            }
            else
            {
                // Each test masks a single layer, so an enemy anywhere along the ray within 100
                // units wins over a tower slot or road, even one nearer the camera.
                if (Physics.Raycast(Gunsight, out Hit, maxDistance, mEnemy.value))
                {
                    Logger.i("您点击到了怪物");
                    //选中了某一个路面上的怪物的处理
                    SChoseType choseType;
                    choseType.type = EGameChoseType.CLICK_THING;
                    choseType.index = 0;
                    choseType.pos = Vector3.zero;
                    choseType.obj = Hit.collider.gameObject;
                    Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, choseType);
                    // GetEnemyByObj returns null for an enemy already flagged deleted, so
                    // listeners may receive null here too.
                    Messenger.Broadcast<CEnemyAction>(ESystemEventType.EN_CLICK_ENEMY, ISingleton<CObjectDataManager>.Instance().GetEnemyByObj(Hit.collider.gameObject));

                }
                else if (Physics.Raycast(Gunsight, out Hit, maxDistance, mNature.value))
                {
                    Logger.i("您点击到了scene可攻击的对象");
                    //选中了场景中某一质点的处理
                    Logger.i("Hit.collider.name---" + Hit.collider.name);
                    SChoseType choseType;
                    choseType.type = EGameChoseType.CLICK_THING;
                    choseType.index = 0;
                    choseType.pos = Vector3.zero;
                    choseType.obj = Hit.collider.gameObject;
                    Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, choseType);
                    Messenger.Broadcast<CEnemyAction>(ESystemEventType.EN_CLICK_ENEMY, null);
                }
                else if (Physics.Raycast(Gunsight, out Hit, maxDistance, mTower.value))
                {
                    Logger.i("Hit.collider.name" + Hit.collider.name);
                    // Tower slot colliders must be named with their integer slot index, because
                    // int.Parse throws FormatException on any other name.
                    int index = int.Parse(Hit.collider.name);
                    if (ISingleton<CObjectDataManager>.Instance().isHaveTower(index))
                    {
                        Logger.i("英雄的升级或卖掉处理");
                        //选中了某一个点的处理
                        SChoseType choseType;
                        // When IsChoseSkill_ is set, clicking an occupied slot picks that tower
                        // for a skill and does not open the upgrade choice.
                        if (ISingleton<CSceneDataManager>.Instance().IsChoseSkill_)
                        {
                            choseType.type = EGameChoseType.CHOSE_SKILL;
                            choseType.index = index;
                            choseType.pos = Vector3.zero;
                            choseType.obj = null;
                            Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, choseType);
                        }
                        else
                        {
                            choseType.type = EGameChoseType.UPGRADE_TOWER;
                            choseType.index = index;
                            choseType.pos = Vector3.zero;
                            choseType.obj = null;
                            Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, choseType);
                        }

                        Messenger.Broadcast<CEnemyAction>(ESystemEventType.EN_CLICK_ENEMY, null);
                    }
                    else
                    {
                        Logger.i("可以建造英雄的弹出英雄界面处理");
                        //选中了某一个点的处理
                        SChoseType choseType;
                        // An empty slot asks for the build choice, and unlike the other branches,
                        // this one sends no EN_CLICK_ENEMY.
                        choseType.type = EGameChoseType.CREATE_TOWER;
                        choseType.index = index;
                        choseType.pos = Vector3.zero;
                        choseType.obj = null;
                        Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, choseType);
                    }
                }
                else if (Physics.Raycast(Gunsight, out Hit, maxDistance, 1 << LayerMask.NameToLayer("layer_road")))
                {
                    Logger.i(" 点击到路上:" + Hit.point);
                    SChoseType choseType;
                    // Road and scenery both report NO_CAN_CLICK and carry the world hit point in
                    // pos. A ray that hits none of the five layers broadcasts nothing.
                    choseType.type = EGameChoseType.NO_CAN_CLICK;
                    choseType.index = 0;
                    choseType.pos = Hit.point;
                    choseType.obj = null;
                    Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, choseType);
                    Messenger.Broadcast<CEnemyAction>(ESystemEventType.EN_CLICK_ENEMY, null);
                }
                else if (Physics.Raycast(Gunsight, out Hit, maxDistance, 1 << LayerMask.NameToLayer("layer_scene")))
                {
                    Logger.i("不可点击的位置:" + Hit.point);
                    SChoseType choseType;
                    choseType.type = EGameChoseType.NO_CAN_CLICK;
                    choseType.index = 0;
                    choseType.pos = Hit.point;
                    choseType.obj = null;
                    Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, choseType);
                    Messenger.Broadcast<CEnemyAction>(ESystemEventType.EN_CLICK_ENEMY, null);
                }
            }
        }
    }
}
