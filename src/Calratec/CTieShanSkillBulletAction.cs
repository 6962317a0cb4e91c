/*
 * Skill bullet that spirals outward around the tower on the horizontal plane, always facing the
 * tower, and applies its buff to each Enemy or Nature object it touches. The frame array drives
 * the path: frame[0] is the radius added and frame[1] the angle added per 0.02-second step.
 * frame[2] is the number of steps before the bullet destroys itself.
 */
using UnityEngine;

namespace Calratec
{
    public class CTieShanSkillBulletAction : CBulletAction, BulletRuleInterface
    {
        float FrameTime_ = 0.02f;
        Vector3 TowerPostion_;
        Vector3 BulletPostion_;

        //公式： x = R * cos(angle) + x0，y = R * sin(angle) + y0

        float StartFrame_;
        float RunFrame_;
        float DelayFrame_;
        float angle_;
        float range_;
        float BulletPosX_;
        float BulletPosY_;
        float BulletPosZ_;
        float[] TempValue;

        

        public CTieShanSkillBulletAction(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target, Vector3 towerpos, float[] frame)
            : base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;

            TempValue = frame;

            // Lifetime in seconds: a frame[2] of 50 gives 1 second.
            DelayFrame_ = TempValue[2] * FrameTime_;

            TowerPostion_ = towerpos;
            BulletPostion_ = pos;
            StartFrame_ = Time.time;//获取开始时间

            //解决特效方向问题
            if (Obj.GetComponent<Collider>() != null)
            {
                // Swaps the BoxCollider's x and z sizes. The collider found above is expected to
                // be a BoxCollider, since this GetComponent result is used without a null check of
                // its own.
                BoxCollider bo = Obj.GetComponent<BoxCollider>();

                bo.size = new Vector3(bo.size.z, bo.size.y, bo.size.x);
            }
        }

        public override void Update()
        {
            SkillBulletAI();
        }

        public void BulletUpdate()
        {
            
        }

        private void SkillBulletAI()
        {
            // The check uses the elapsed time from the previous frame, so one more step is drawn
            // after the lifetime has passed.
            if (RunFrame_ > DelayFrame_)
            {
                Destroy();
                return;
            }

            RunFrame_ = Time.time - StartFrame_;

            // Radius and angle both grow with elapsed time counted in 0.02-second steps. With
            // frame values of 0.1 and 10 at 0.5 seconds, 25 steps give a radius of 2.5 and an
            // angle of 250.
            range_ = (RunFrame_ / FrameTime_) * TempValue[0];

            angle_ = (RunFrame_ / FrameTime_) * TempValue[1];

            // Mathf.Cos and Mathf.Sin take radians, so angle_ is scaled by 0.017453292f first. The
            // height is kept from the current position.
            BulletPosX_ = TowerPostion_.x + range_ * Mathf.Cos(angle_ * 0.017453292f);

            BulletPosZ_ = TowerPostion_.z + range_ * Mathf.Sin(angle_ * 0.017453292f);

            if (Obj != null)
            {
                Obj.transform.position = new Vector3(BulletPosX_, Obj.transform.position.y, BulletPosZ_);
                Obj.transform.LookAt(TowerPostion_);
            }
        }

        public void OnBoxColliderHandleEvent(GameObject col)
        {
            if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Nature")
            {
                Target_ = col;
                CheckBuff();
            }
        }

    }
}
