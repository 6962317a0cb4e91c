/*
 * Keeps a duplicate-free list of GameObjects with add, membership test, index lookup, checked
 * index access, copy-out and removal by object. It mirrors CAttackList but has no removal by index
 * and no sorting.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Calratec
{
    public class CAttackNatureList
    {
        private List<GameObject> attackList_ = new List<GameObject>();
        public CAttackNatureList()
        {

        }
        public bool IsExistsAttackObj(GameObject obj)
        {
            if (attackList_.Contains(obj))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Already-present objects are ignored, so each object is stored at most once.
        /// </summary>
        public void AddAttackObj(GameObject obj)
        {
            if (!IsExistsAttackObj(obj))
            {
                attackList_.Add(obj);
            }

        }
        public int GetIndexByObject(GameObject obj)
        {
            int count = attackList_.Count;
            //遍历查找索引
            for (int i = 0; i < count; i++)
            {
                if (attackList_[i] == obj)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Returns null for an index at or past the end, or for a stored object that is null or
        /// destroyed. A negative index is not checked.
        /// </summary>
        public GameObject GetAttackObjByIndex(int index)
        {
            if (index < attackList_.Count)
            {
                //可能删除， 封死不能用
                if (attackList_[index])
                {
                    return attackList_[index];
                }
            }
            return null;
        }
        /// <summary>
        /// Returns a new array, so later changes to the list do not affect what the caller holds.
        /// </summary>
        public GameObject[] GetAttackObjList()
        {
            return attackList_.ToArray();
        }
        public void RemoveAttackObj(GameObject obj)
        {
            if (IsExistsAttackObj(obj))
            {
                attackList_.Remove(obj);
            }
        }
      
        public int AttackListCount()
        {
            return attackList_.Count;
        }
    }
}
