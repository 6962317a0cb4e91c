/*
 * Homing bullet that turns toward its target on every update and moves forward. It is destroyed as
 * soon as the target reference is null. It applies its buff and is destroyed only when it touches
 * that exact target object.
 */
using UnityEngine;
namespace Calratec
{
    public class CWuKongBulletAction : CBulletAction, BulletRuleInterface
    {
        public CWuKongBulletAction(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target)
            : base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;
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
