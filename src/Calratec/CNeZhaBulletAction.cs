/*
 * Moves a spear bullet out from a tower and back along a loop, with the radius rising and falling
 * over a fixed lifetime. A normal bullet flies toward the target position captured at creation. A
 * skill bullet also sweeps its angle around the tower from a start angle. Each Update recomputes
 * the position from elapsed time, turns the bullet to face the tower, re-arms its collider once at
 * the halfway point and destroys it when the lifetime is reached. Collisions apply the bullet's
 * buff to the object that was hit.
 */
namespace Calratec
{
    using UnityEngine;

    public class CNeZhaBulletAction : CBulletAction, BulletRuleInterface //火尖枪
    {
        private float StartFrame_;
        private float RunFrame_;
        private Vector3 TowerPostion_;
        private float[] TempValue;//临时保存属性，顺序画圆的三个属性值后的伤害减成
        private float Radius_ ;//半径
        private float Angle_;//转圈夹角
        private float StartAngle_;//初始转圈夹角
        private float BulletPosX_;
        private float BulletPosY_;
        private float BulletPosZ_;
        private bool IsResetCollider = false;
        private float TotalTime_;
        private float StartTime_;
        private float FrameTime_ = 0.02f;
        public CNeZhaBulletAction(string name,
            CBulletData data,
            Vector3 pos,
            Quaternion rotate,
            GameObject target,
            Vector3 targetPos,
            Vector3 towerPos,
            float[] value,
            float angle = 0)
            : base(name, data, pos, rotate, target)
        {
            
            BulletInterface_ = this;
            StartFrame_ = Time.time;
            TempValue = value;
            // Lifetime is TempValue[1] steps of FrameTime_, so TempValue[1] = 25 gives 0.5
            // seconds.
            TotalTime_ = TempValue[1] * FrameTime_;
            TowerPostion_ = towerPos;
            StartAngle_ = angle;
            if (!Data_.IsSkill_)
            {
                // Vector3.Angle is unsigned (0 to 180), so the sign is taken from z. A target
                // straight along -z gives 90, flipped to -90, and sin(-90) moves the bullet toward
                // -z.
                Angle_ = Vector3.Angle(new Vector3(1, 0, 0), targetPos - TowerPostion_);
                if (towerPos.z > targetPos.z)
                {
                    Angle_ = -Angle_;
                }
            }
            else
            {
                if (Obj.GetComponent<Collider>() != null)
                {
                    BoxCollider coll = Obj.GetComponent<BoxCollider>();
                    // Skill bullets swap the x and z extents of their box collider.
                    coll.size = new Vector3(coll.size.z, coll.size.y, coll.size.x);
                }
            }
        }

        public void BulletUpdate()
        {
           
        }

        public override void Update()
        {
            AttackBulletAI();
        }

        public void OnBoxColliderHandleEvent(GameObject col)
        {
            Target_ = col;
            CheckBuff();
            // Once the buff is cleared after the first hit, later collisions of this bullet carry
            // no BuffData_.
            Data_.BuffData_ = null;
        }

        void AttackBulletAI()
        {
            // Toggling the collider off and on once at half lifetime lets enter events fire again
            // for objects it still overlaps, so the returning spear can hit them a second time.
            if (RunFrame_ >= TotalTime_ / 2 && !IsResetCollider && Obj.GetComponent<Collider>() != null)
            {
                Obj.GetComponent<Collider>().enabled = false;
                Obj.GetComponent<Collider>().enabled = true;
                IsResetCollider = true;
            }
            // This check uses the elapsed time from the previous update, so the bullet is placed
            // once more and is destroyed on the next call.
            if (RunFrame_ >= TotalTime_)//子弹销毁
            {
                Destroy();
                return;
            }
           
            RunFrame_ = Time.time - StartFrame_;
            // Let n be the elapsed time in FrameTime_ steps. The radius is (TempValue[0] +
            // TempValue[3]) * n * (TempValue[1] - n), which is zero at launch and at the end and
            // peaks at n = TempValue[1] / 2. With a sum of 0.01 and TempValue[1] = 20, n = 10
            // gives 1 cell width.
            Radius_ = (TempValue[0] + TempValue[3]) * RunFrame_ / FrameTime_ * (TempValue[1] - RunFrame_ / FrameTime_);
            if (Data_.IsSkill_)
            {
                // The sweep follows the same rise-and-fall curve, so a skill bullet turns fastest
                // near launch and near the end and is back at StartAngle_ when its lifetime ends.
                Angle_ = StartAngle_ + (TempValue[2] * RunFrame_ / FrameTime_ * (TempValue[1] - RunFrame_ / FrameTime_));
            }
            BulletPosX_ = TowerPostion_.x + (Radius_ * Mathf.Cos(Angle_ * Mathf.Deg2Rad)) * CGlobleConfig.SCENE_ITEM_WIDTH;
            BulletPosY_ = TowerPostion_.y + 0.6f;
            BulletPosZ_ = TowerPostion_.z + (Radius_ * Mathf.Sin(Angle_ * Mathf.Deg2Rad)) * CGlobleConfig.SCENE_ITEM_WIDTH;

            Vector3 newPos = new Vector3(BulletPosX_, BulletPosY_,BulletPosZ_);
            Obj.transform.position = newPos;
            Obj.transform.LookAt(TowerPostion_);
        }
    }
}
