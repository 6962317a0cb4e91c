/*
 * A bullet that flies straight along its forward axis, turned by its construction angle. It
 * removes itself past a set distance from its spawn point, or on hitting any object with the
 * target's tag.
 */
using UnityEngine;

namespace Calratec
{
    public class CHongHaiErBulletAction : CBulletAction, BulletRuleInterface
    {
        private float MoveDistance_;
        private Vector3 StartPos;
        public CHongHaiErBulletAction(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target, float distance, float angle)
            : base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;
            MoveDistance_ = distance;
            StartPos = pos;
            Obj.transform.Rotate(0, angle, 0);
        }

        public void BulletUpdate()
        {
             
        } 
        public override void Update()
        {
            Obj.transform.Translate(Data_.Speed_ * Time.deltaTime * Vector3.forward);
            // The range check runs only on every tenth frame, so the bullet can fly up to ten
            // frames past MoveDistance_ before it is removed.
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
            if (Target_ != null && col.gameObject.tag == Target_.gameObject.tag)
            {
                // The object that was hit replaces Target_ before CheckBuff, so the buff lands on
                // whatever same-tagged object the bullet struck.
                Target_ = col;
                CheckBuff();
                Destroy();
            }
        }

    }
}
