/*
 * Moves a straight-flying projectile that never turns; Update replaces the base per-frame logic,
 * so the base target-collider check does not run, and the bullet is destroyed once it is
 * MoveDistance_ from its spawn point.
 */
using UnityEngine;

namespace Calratec
{
    public class CBaiGuBulletAction : CBulletAction, BulletRuleInterface
    {
        float MoveDistance_;
        Vector3 StartPos;
        public CBaiGuBulletAction(string name,CBulletData data,Vector3 pos,Quaternion rotate , GameObject target,float distance) : base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;
            MoveDistance_ = distance;
            StartPos = pos;
        }
      
        public void BulletUpdate()
        {
          
        }


        public override void Update()
        {
            Obj.transform.Translate(Data_.Speed_ * Time.deltaTime * Vector3.forward);

            // Distance is checked only on every tenth frame, so a bullet can fly up to about ten
            // frames' travel past MoveDistance_.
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
            // Any object sharing the target's tag counts as a hit; Target_ is swapped to it so
            // CheckBuff damages what was actually struck.
            if (Target_ != null && col.gameObject.tag == Target_.gameObject.tag)
            {
                Target_ = col;
                CheckBuff();
                Destroy();
            }

        }
        }
}
