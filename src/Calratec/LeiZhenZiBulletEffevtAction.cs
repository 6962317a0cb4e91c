/*
 * Supports the LeiZhenZi beam visuals. CLeiZhenZiBulletManager is a component whose bulletEffect
 * list gives the particle objects that both LeiZhenZi beam classes read renderers from.
 * CLeiZhenZiBulletEffevtAction is the lasting beam the tower keeps for each locked target. Each
 * frame the beam faces its target and stretches its renderers to the horizontal distance from its
 * spawn point. It is destroyed when the target disappears or that distance exceeds MoveDistance_.
 */
using System.Collections.Generic;
using UnityEngine;
public class CLeiZhenZiBulletManager : MonoBehaviour
{
    public List<GameObject> bulletEffect = new List<GameObject>();

    private void Start()
    {
    }

    private void Update()
    {
    }
}
namespace Calratec
{
    public class CLeiZhenZiBulletEffevtAction : CBulletAction, BulletRuleInterface
    {
        private Vector3 tempTargetPostion;
        private float distance;
        private float MoveDistance_;
       private List<ParticleSystemRenderer> listEffet = new List<ParticleSystemRenderer>();
        public CLeiZhenZiBulletEffevtAction(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target,float distance)
            : base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;
                MoveDistance_ = distance;
               // The prefab needs a Collider and a CLeiZhenZiBulletManager, because both
               // GetComponent results are used without a null check. With the collider disabled,
               // the beam reports no contacts, and damage comes only from the separate hit
               // bullets.
               Obj.GetComponent<Collider>().enabled = false;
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
            if (Target_ != null)
            {
                tempTargetPostion = Target_.transform.position;
                // The target's height is replaced with the spawn height, so only horizontal
                // distance counts. For example, a spawn at (0,1,0) and a target at (6,0,8) give
                // 10.
                tempTargetPostion.y = initPosition.y;
                distance = Vector3.Distance(tempTargetPostion, initPosition);
            }
            for (int i = 0; i < listEffet.Count; i++)
            {
                listEffet[i].lengthScale = -distance;
            }
            // MoveDistance_ is (AttackRange_ + 0.5) * 2.13 as passed by the tower, so a target
            // that moves farther than that horizontally ends the beam.
            if (distance > MoveDistance_)
            {
                Destroy();
            }
        }
        public void BulletUpdate()
        {
            if (Target_ != null)
            {
                Obj.transform.LookAt(Target_.transform.position);
               SetBulletParticEffect();
            }
            else
            {
                Destroy();
            }
        }
        public void OnBoxColliderHandleEvent(GameObject col)
        {
            
        }

    }
}
