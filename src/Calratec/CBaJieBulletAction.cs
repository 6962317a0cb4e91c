/*
 * Drives a homing projectile: each frame it turns toward its target and steps forward by Speed_
 * times the frame time, and once the remaining distance fits within one step it applies its hit
 * through the base CheckBuff. A continuous BuffData_ keeps the bullet parked at the target,
 * re-applying CheckBuff every IntervalTime_ until ContinueTime_ has passed since StartTime_. Any
 * other bullet hits once and is destroyed, and a trigger contact with the target gives that same
 * single hit early.
 */
using UnityEngine;

namespace Calratec
{
    public class CBaJieBulletAction : CBulletAction, BulletRuleInterface
    {
                                      
        public CBaJieBulletAction(string name,CBulletData data,Vector3 pos,Quaternion rotate ,GameObject target) : base(name, data, pos, rotate, target)
        {
            // Registering itself lets the base Update call BulletUpdate and lets trigger hits
            // reach OnBoxColliderHandleEvent.
            BulletInterface_ = this;
        }
        #region BulletRuleInterface implementation

        public void BulletUpdate()
        {
            if (Target_ != null)
            {
                if (Mathf.Abs(Vector3.Distance(Obj.transform.position, Target_.transform.position)) > (Data_.Speed_ * Time.deltaTime))
                {
                    Obj.transform.LookAt(Target_.transform.position);
                    Obj.transform.Translate(Data_.Speed_ * Time.deltaTime * Vector3.forward);
                   
                }
                else
                {
                    if (Data_.BuffData_ != null && Data_.BuffData_.Type_ == EBuffType.Continue)
                    {
                        //持续性的BUFF 
                        if (Time.time < (StartTime_ + Data_.BuffData_.ContinueTime_))
                        {
                            // CurTime_ starts at its default of 0, so the first tick fires once
                            // Time.time passes IntervalTime_; e.g. with IntervalTime_ 0.5, a tick
                            // at 3.2 blocks the next one until after 3.7.
                            if (Time.time > (CurTime_+Data_.BuffData_.IntervalTime_))
                            {
                                CurTime_ = Time.time;
                                CheckBuff();
                            }
                        }
                        else
                        {
                            Destroy();
                        }
                    }
                    else
                    {
                        CheckBuff();
                        Destroy();
                    }
                }
            }
            else
            {
                Destroy();
            }
         
        }

        public void OnBoxColliderHandleEvent(GameObject col)
        {
            if (Target_ != null && Target_.gameObject == col && !(Data_.BuffData_ != null && Data_.BuffData_.Type_ == EBuffType.Continue))
            {
                CheckBuff();
                Destroy();
            }  
        }

        #endregion
    }
}
