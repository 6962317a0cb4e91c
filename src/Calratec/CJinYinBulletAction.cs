/*
 * Bouncing homing bullet. After each hit on a target not tagged "Nature", it applies its buff and
 * picks a random other enemy within BulletAttackRange of the enemy just hit. It then cuts its
 * damage by Rate_ and flies on. It stops once it has made BulletAttackCount such hits, when no
 * next target is found, or right after hitting a "Nature"-tagged object.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Calratec
{
    public class CJinYinBulletAction : CBulletAction, BulletRuleInterface
    {
        /// <summary>
        /// Maximum number of enemy hits before the bullet is destroyed; tempCount counts hits so
        /// far.
        /// </summary>
        private int BulletAttackCount;
        private float BulletAttackRange;
        private int tempCount;
        /// <summary>
        /// Scratch distance that GetBulletTarget overwrites for each enemy it checks.
        /// </summary>
        private float tempRange;
        private CJinYinTowerAction TowerAction_ = null;
        private float Rate_;
        public CJinYinBulletAction(string name,
                         CBulletData data,
                         Vector3 pos,
                         Quaternion rotate,
                         GameObject target,
                         int count,
                         float range,
                         CJinYinTowerAction action,
                         float rate)
            : base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;
            BulletAttackCount = count;
            BulletAttackRange = range;
            tempCount = 0;
            tempRange = 0.0f;
            TowerAction_ = action;
            Rate_ = rate;
        }

        public void BulletUpdate()
        {
            if (Target_ != null)
            {

                // Aims above the target's pivot by the spawn height, keeping the launch height
                // across bounces.
                Obj.transform.LookAt(Target_.transform.position + new Vector3(0, initPosition.y, 0));
                Obj.transform.Translate(Data_.Speed_ * Time.deltaTime * Vector3.forward);
            }
            else
            {
                Destroy();
            }
        }

		public void OnBoxColliderHandleEvent(GameObject col)
        {
            if (Target_ != null && Target_.gameObject == col)
            {

                CheckBuff();
                // A "Nature" target ends the flight after one hit; it does not bounce.
                if (col.tag == "Nature")
                {
                    Destroy();
                }
                else
                {
                    tempCount++;
                    // Chooses the next target before Target_ is reassigned, so the search is
                    // centred on the enemy just hit.
                    Target_ = GetBulletTarget();
                    // Damage shrinks on each hop and is truncated to int; starting from 100 with
                    // Rate_ 0.2 it goes 80, then 64, then 51.
                    Data_.HurtValue_ = (int)((float)Data_.HurtValue_ * (1.0f - Rate_));
                    // With a count of 3 the bullet is destroyed on the third enemy hit, even if
                    // more enemies are in range.
                    if (Target_ == null || tempCount >= BulletAttackCount)
                    {
                        Destroy();
                    }
                }

            }

        }

        public GameObject GetBulletTarget()
        {
            List<CEnemyAction> enemyList = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
            List<GameObject> tempList = new List<GameObject>();
            for (int i = 0; i < enemyList.Count; i++)
            {
                if (enemyList[i] != null && enemyList[i].Obj != null)
                {

                    tempRange = Vector3.Distance(enemyList[i].Obj.transform.position, Target_.transform.position);
                    // Only the enemy just hit is excluded, so an enemy hit earlier in the chain
                    // can be chosen again.
                    if (tempRange <= BulletAttackRange && enemyList[i].Obj != Target_)
                    {
                        tempList.Add(enemyList[i].Obj);
                    }
                }
            }
            if (tempList.Count > 0)
            {
                // Random.Range with int bounds excludes the upper bound, so every candidate has
                // the same chance.
                return tempList[Random.Range(0, tempList.Count)];
            }
            return null;
        }
    }
}
