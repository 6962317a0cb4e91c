/*
 * Homing bullet that steers toward its target on every update and is destroyed when the target is
 * null. On touching that exact target it applies its own buff, asks the owning tower to place an
 * area buff on the target, and then destroys itself.
 */
using UnityEngine;
namespace Calratec
{
    public class CZhiZhuBulletAction : CBulletAction, BulletRuleInterface
    {
        /// <summary>
        /// Owning tower, used only to call OnBulletColliderBuff on a hit.
        /// </summary>
        CZhiZhuTowerAction zhihzuTowerAction;
        public CZhiZhuBulletAction(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target, CZhiZhuTowerAction action)
            : base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;
            zhihzuTowerAction = action;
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
                zhihzuTowerAction.OnBulletColliderBuff(Target_);
                Destroy();

            }

        }
    }
}
