/*
 * A homing bullet that turns toward its target every frame and moves forward by Speed_ *
 * deltaTime. It is destroyed if the target disappears. When it touches its own target, it applies
 * its buff through CheckBuff and is destroyed. Contact with any other object is ignored.
 */
using UnityEngine;

namespace Calratec
{
    public class CLeiZhenZiBulletAction : CBulletAction,BulletRuleInterface
    {
        private float MoveDistance_;
        private Vector3 StratPostion_;
        public CLeiZhenZiBulletAction(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target,float distance)
            : base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;
            StratPostion_ = pos;
            MoveDistance_ = distance;
        }


        public void BulletUpdate()
        {
            if (Target_ != null)
            {
                Obj.transform.LookAt(Target_.transform.position);
                Obj.transform.Translate(Data_.Speed_ * Time.deltaTime * Vector3.forward);
            }
            else
            {
                Destroy();
            }
        }
        public void OnBoxColliderHandleEvent(GameObject col)
        {
            if (Target_ != null && Target_.gameObject == col)
            {
                CheckBuff();
                Destroy();

            }
        }
    }
}
