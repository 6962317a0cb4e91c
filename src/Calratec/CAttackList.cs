/*
 * Keeps an ordered list of GameObjects that a tower may attack. The list holds no duplicates. It
 * supports lookup, removal by object or by position, and an in-place sort by each enemy's
 * remaining distance. Adding and removing by object both go through IsExistsAttackObj, so an
 * object appears at most once. The sort reads distances from CObjectDataManager's enemy records.
 * Every swap involves two entries that both have a record, so an entry without one stays at its
 * index.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Calratec
{
    public class CAttackList
    {
        /// <summary>
        /// Holds each object at most once, because AddAttackObj checks for it before adding.
        /// </summary>
        private List<GameObject> attackList_=new List<GameObject>(); 
        public CAttackList()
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
        /// An object that is already present is ignored, so repeated adds leave both the contents
        /// and the order unchanged.
        /// </summary>
        public void AddAttackObj(GameObject obj)
        {
            if (!IsExistsAttackObj(obj))
            {
                attackList_.Add(obj);
            }

        }
        /// <summary>
        /// Linear scan comparing each entry with ==. Returns -1 when the object is absent.
        /// </summary>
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
        /// Returns null when index is at or past the end, or when the stored object is null or
        /// destroyed; Unity's bool conversion of a GameObject is false in both cases. Only the
        /// upper bound is checked, so callers pass a non-negative index.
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
        /// Returns a new array, so callers can loop over it while the list itself is changed.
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
        /// <summary>
        /// An index at or past the end is ignored. Otherwise the later entries shift down by one.
        /// </summary>
        public void RemoveIndex(int index)
        {
            if (index < attackList_.Count)
            {
                attackList_.RemoveAt(index);
            }
        }
        public int AttackListCount()
        {
            return attackList_.Count;
        }

        //以距离为标准进行排序
        public void AttackListSortByDistance()
        {
            // Bubble sort, ascending by RemainDistance. A pair is skipped when either entry is
            // null or has no enemy record. Example with distances 5, 2, 8: pass one swaps 5 and 2
            // to give 2, 5, 8 and leaves 5 and 8 alone; pass two then finds nothing to swap.
            for (int i = 0; i < (this.AttackListCount() - 1); ++i)//决定比较趟数，用元素个数据维持
            {
                for (int j = 0; j < this.AttackListCount() - i - 1; ++j)//每次冒出的大数不参与比较
                {

                    if (attackList_[j] != null && attackList_[j + 1] != null)
                    {
                        CEnemyAction enemy1 = CObjectDataManager.Instance().GetEnemyByObj(attackList_[j]);
                        CEnemyAction enemy2 = CObjectDataManager.Instance().GetEnemyByObj(attackList_[j + 1]);
                        if (enemy1 != null && enemy2 != null)
                        {
                            float t = enemy1.RemainDistance;
                            float t2 = enemy2.RemainDistance;                                     
                                                             //交换
                            if (t > t2)
                            {
                                GameObject temp = attackList_[j];
                                attackList_[j] = attackList_[j + 1];
                                attackList_[j + 1] = temp;
                            }
                        }
                    }

                }
            }
        }
    }
}
