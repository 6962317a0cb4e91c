/*
 * A homing bullet that turns toward its target and moves forward on each update. It applies its
 * buff and removes itself once within 0.5 units or on touching the target itself. If the target is
 * gone, it is removed without any effect.
 */
using UnityEngine;

namespace Calratec
{
    public class CHeiXiongJingBulletAction : CBulletAction, BulletRuleInterface
    {
        public CHeiXiongJingBulletAction(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target)
            : base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;
        }

        public void BulletUpdate()
        {
            if (Target_ != null)
            {
                // The bullet keeps steering until it is within 0.5 units, so a moving target is
                // followed rather than aimed at once.
                if (Mathf.Abs(Vector3.Distance(Obj.transform.position, Target_.transform.position)) > .5f)
                {
                    // 朝向目标
                    Obj.transform.LookAt(Target_.transform.position);
                    // 移动到目标
                    Obj.transform.Translate(Data_.Speed_ * Time.deltaTime * Vector3.forward);
                }
                else
                {
                    CheckBuff(); 
                    Destroy();
                }
            }
            else
            {
                Destroy();
            }
        }
        public void OnBoxColliderHandleEvent(GameObject col)
        {
            // Only the exact target object triggers a hit, unlike the fan bullets, which accept
            // any object with the same tag.
            if (Target_ != null&&Target_.gameObject == col)
            {
                CheckBuff();
                Destroy(); 
            }
        }

    }
}
