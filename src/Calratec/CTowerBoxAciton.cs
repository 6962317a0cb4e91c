/*
 * Places one tower slot in the scene. The constructor sets the resource name, position, load type
 * and index, then calls InitObj. DownloadCompleteHandleEvent then prepares the loaded object as a
 * clickable slot under TowerBoxRoot with a flat box collider, subscribes to the UI choice event,
 * and shows the slot marker. SetActive and SetTower switch the marker and the collider. Destroy
 * only removes the subscription.
 */
using UnityEngine;

namespace Calratec
{
    /// <summary>
    /// 塔防位置动作
    /// </summary>
    public class CTowerBoxAciton : CObject, ResourceDownLoadInterface
    {
        /// <summary>
        /// 塔防盒子根对象节点
        /// </summary>
        public Transform Root_;
        /// <summary>
        /// 盒子索引号
        /// </summary>
        public int Index_;
        /// <summary>
        /// 显示图形对象
        /// </summary>
        private GameObject GrawShow_;
        /// <summary>
        /// 塔防碰撞体组件
        /// </summary>
        private BoxCollider Collider_;

        private CTowerBoxManager GrawManager_;
        /// <summary>
        /// 构造 
        /// <param name="index">塔防盒子索引</param>
        /// <param name="position">位置</param>
        /// <param name="type">加载类型</param>
        /// </summary>
        ///   
        public CTowerBoxAciton(string name, int index, Vector3 position, int type = 1)
        {
            GameObject root_ = GameObject.Find("TowerBoxRoot");
            // If no object named TowerBoxRoot exists, root_ is null and this line throws.
            Root_ = root_.transform;

            ResourceName = name;
            initPosition = position;
            DownloadType = type;
            Index_ = index;
            Interface_ = this;

            InitObj();
        }

        /// <summary>
        /// 资源加载完成后回调处理
        /// </summary>
        public void DownloadCompleteHandleEvent()
        {
            Obj.layer = LayerMask.NameToLayer("layer_tower_mesh");
            // The object is named after its slot index; slot 7 is named "7".
            Obj.name = Index_.ToString();
            Obj.tag = "Clickable";
            // The loaded prefab must have a child named center, which serves as the visible
            // marker.
            GrawShow_ = Obj.transform.FindChild("center").gameObject;
            GrawManager_ = Obj.GetComponent<CTowerBoxManager>();
            Obj.transform.parent = Root_;
            Obj.transform.position = initPosition;
            Collider_ = Obj.AddComponent<BoxCollider>();
            // The collider has zero height and the scene item's width and depth, so it is a flat
            // clickable area.
            Collider_.size = new Vector3(CGlobleConfig.SCENE_ITEM_WIDTH, 0, CGlobleConfig.SCENE_ITEM_HEIGHT);
            Messenger.AddListener<SChoseType>(new Callback<SChoseType>(OnChoseThingHandleEvent), ESystemEventType.EN_CHOSE_THING_EVENT_UI);
            GrawManager_.IsGrawShow = true;
            GrawManager_.Show();
        }
        /// <summary>
        /// 响应事件选中事件 
        /// <param name="type">选中事件类型</param>
        /// </summary>
        ///   
        private void OnChoseThingHandleEvent(SChoseType type)
        {
            if (type.type == EGameChoseType.NO_CAN_CLICK)
            {
                GrawManager_.IsGrawShow = true;
                GrawManager_.Show();
            }
        }
        /// <summary>
        /// 设置显示
        /// <param name="flag">是否显示</param>
        /// </summary>
        public void SetActive(bool flag)
        {
            // Only Obj is checked; GrawShow_ and Collider_ are set in the same handler that
            // finishes Obj's setup.
            if (Obj != null)
            {
                GrawShow_.SetActive(flag);
                Collider_.enabled = flag;
            }
        }
        /// <summary>
        /// 设置塔防
        /// </summary>
        ///  
        public void SetTower()
        {
            if (Collider_ != null)
            {
                Collider_.enabled = true;
            }
        }
        /// <summary>
        /// 销毁处理
        /// </summary>
        ///   
        public override void Destroy()
        {
            // Only the subscription is removed here; Obj itself is not destroyed.
            Messenger.RemoveListener<SChoseType>(new Callback<SChoseType>(OnChoseThingHandleEvent), ESystemEventType.EN_CHOSE_THING_EVENT_UI);
        }
    }
}
