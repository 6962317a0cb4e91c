/*
 * Straight-flying bullet that moves forward every frame and is destroyed once it is farther than a
 * set distance from its spawn point. It applies its buff to the first object it touches that
 * carries the tag of the target given at construction.
 */
using UnityEngine;

namespace Calratec
{
    public class CTuDiGongBulletAction : CBulletAction, BulletRuleInterface
    {
        float MoveDistance_ = 0;
        string TargetTag_;

        Vector3 StartPos;
        public CTuDiGongBulletAction(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target,float distance)
            : base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;
            MoveDistance_ = distance;
            StartPos = pos;
            // The tag is captured now, so hits still work after the original target is gone. With
            // no target the tag is null and nothing is ever hit.
            TargetTag_ = target != null ? target.tag : null;
        }

        public void BulletUpdate()
        {
            Obj.transform.Translate(Data_.Speed_ * Time.deltaTime * Vector3.forward);
            // Range is checked only on every tenth frame, so the bullet can pass MoveDistance_ by
            // up to about ten frames of travel before Destroy runs.
            if (Time.frameCount % 10 == 0)
            {
                if (Vector3.Distance(Obj.transform.position, StartPos) > MoveDistance_)
                {
                    Destroy();
                }
            }
        }

        public void OnBoxColliderHandleEvent(GameObject col)
        {
            if (TargetTag_ != null && col.gameObject.tag == TargetTag_)
            {
                Target_ = col;
                CheckBuff();
                Destroy();
            }

        }
    }
}
