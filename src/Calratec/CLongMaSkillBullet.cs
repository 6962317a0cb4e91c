/*
 * A sweeping skill bullet that ignores targets. Its overridden Update moves it along its local
 * left axis each frame and destroys it once its world x drops below -20. The tower spawns it at x
 * 20 with identity rotation, so it crosses from x 20 to -20. Each Enemy or Nature object it
 * touches becomes Target_, receives the bullet's buff, and is passed to the tower's
 * LongMaFristSkillCollider for a slow. The bullet is not destroyed on contact.
 */
using UnityEngine;

namespace Calratec
{
    public class CLongMaSkillBullet : CBulletAction, BulletRuleInterface
    {
        private CLongMaTowerAction TowerAction;
        public CLongMaSkillBullet(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target,CLongMaTowerAction action)
            : base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;
            TowerAction = action;
        }

        public void SkillBulletUpdate()
        {
            Obj.transform.Translate(Data_.Speed_ * Time.deltaTime * Vector3.left);
          
            if(Obj.transform.position.x < -20)
            {
                Destroy();
            }
            
        }

        public void BulletUpdate()
        {
        }

        public override void Update()
        {
            SkillBulletUpdate();
        }

        public void OnBoxColliderHandleEvent(GameObject col)
        {
            if("Enemy" == col.tag || "Nature" == col.tag)
            {
                Target_ = col;
                CheckBuff();
                TowerAction.LongMaFristSkillCollider(Target_);

            }
        }
    }
}
