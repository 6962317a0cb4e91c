/*
 * Piercing straight bullet. It flies forward from its spawn point and applies its buff to every
 * Enemy or Nature object it touches without stopping. It destroys itself once it is farther than
 * MoveDistance_ from where it started.
 */
using UnityEngine;

namespace Calratec
{
    public class CTieShanBulletAction : CBulletAction , BulletRuleInterface
    {
        private float MoveDistance_;
        private Vector3 StartPos;

		public CTieShanBulletAction(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target, float distance)
            : base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;
            MoveDistance_ = distance;
            StartPos = pos;
        }

        public void BulletUpdate()
        {

        }

        /// <summary>
        /// Movement is handled here instead of in BulletUpdate, and it ignores Target_ entirely.
        /// </summary>
        public override void Update()
        {
            Obj.transform.Translate(Data_.Speed_ * Time.deltaTime * Vector3.forward);

            // Distance is checked only every tenth frame, so the bullet can travel up to nine
            // extra frames beyond MoveDistance_.
            if (Time.frameCount % 10 == 0 && Vector3.Distance(Obj.transform.position, StartPos) > MoveDistance_)
            {
                Destroy();
            }
        }

        //撞怪、检验撞怪的正确性
        public void OnBoxColliderHandleEvent(GameObject col)
        {
            if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Nature")
            {
                // Target_ is replaced on each hit, so CheckBuff sees the object just struck.
                Target_ = col;
                CheckBuff();
            }
        }
    }
}
