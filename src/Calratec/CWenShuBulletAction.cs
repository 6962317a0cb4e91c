/*
 * Straight-flying bullet that applies its buff to every Enemy- or Nature-tagged object it touches.
 * It is removed only once it is farther than a set distance from its spawn point.
 */
using UnityEngine;
namespace Calratec
{
    public class CWenShuBulletAction : CBulletAction, BulletRuleInterface
    {
        float MoveDistance_ = 0;

        Vector3 StartPos;
        public CWenShuBulletAction(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target, float distance)
            : base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;
            StartPos = pos;
            MoveDistance_ = distance;
        }

        public void BulletUpdate()
        {
        }
        /// <summary>
        /// Movement lives in this Update override while BulletUpdate stays empty. The range check
        /// runs only on every tenth frame.
        /// </summary>
        public override void Update()
        {
            Obj.transform.Translate(Data_.Speed_ * Time.deltaTime * Vector3.forward);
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
            // No Destroy here, so the bullet keeps flying and each further matching collider also
            // gets the buff. Target_ is set to the latest hit before CheckBuff runs.
            if (col.gameObject.tag=="Enemy"||col.gameObject.tag =="Nature")
            {
                Target_ = col;
                CheckBuff();
              
            }

        }
    }
}
