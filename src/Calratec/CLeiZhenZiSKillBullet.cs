/*
 * A lightning skill bullet that the LeiZhenZi tower spawns for each enemy in range. It follows its
 * target and stretches its particle renderers to the horizontal distance from its spawn point to
 * that target. It expires after DelayTime_ seconds. Collisions do nothing, because the skill's
 * damage and stop come from buffs the tower applies directly.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Calratec
{
    public class CLeiZhenZiSKillBullet : CBulletAction, BulletRuleInterface
    {
         private Vector3 tempTargetPostion;
        private float distance;
        private float DelayTime_;
        private float StartTime_;
            private List<ParticleSystemRenderer> listEffet = new List<ParticleSystemRenderer>();
        public CLeiZhenZiSKillBullet(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target,float delayTime,GameObject parent)
            : base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;
            DelayTime_ = delayTime;
            StartTime_ = Time.time;
            Obj.transform.position = pos;
            Obj.transform.rotation = rotate;
                // The prefab must carry a CLeiZhenZiBulletManager. Its bulletEffect objects supply
                // the renderers that are stretched every frame.
                CLeiZhenZiBulletManager manager = Obj.GetComponent<CLeiZhenZiBulletManager>();
                List<GameObject> listEffect = manager.bulletEffect;
                for (int i = 0; i < listEffect.Count; i++)
                {
                    ParticleSystemRenderer temp = listEffect[i].GetComponent<ParticleSystemRenderer>();
                    listEffet.Add(temp);
                }
        }
        private void SetBulletParticEffect()
        {

            tempTargetPostion = Target_.transform.position;
            // The target's height is replaced with the spawn height, so only horizontal distance
            // counts. For example, a spawn at (0,1,0) and a target at (3,0,4) give a distance of
            // 5.
            tempTargetPostion.y = initPosition.y;
            distance = Vector3.Distance(tempTargetPostion, initPosition);
            for (int i = 0; i < listEffet.Count; i++)
            {
                listEffet[i].lengthScale = -distance;
            }
        }
        public void BulletUpdate()
        {
            if (Target_ != null)
            {
                Obj.transform.LookAt(Target_.transform.position);
                Obj.transform.Translate(Data_.Speed_ * Time.deltaTime * Vector3.forward);
                SetBulletParticEffect();
            }else
            {
                Destroy();
            }

            // StartTime_ is taken in the constructor, so the bullet lives for DelayTime_ seconds,
            // which the tower passes as skill value 4.
            if (Time.time - StartTime_ > DelayTime_)
            {
                Destroy();
            }
        
        }
        public void OnBoxColliderHandleEvent(GameObject col)
        {
            
        }
        
        
    }
}
