/*
 * Holds game objects of several kinds (towers, enemies, bosses, nature objects, fortresses,
 * crystals, bullets) in one list, answers lookups over it and drives their per-frame updates.
 * Removal is soft: DeleteAction only raises IsDelete_, most queries skip flagged entries, and
 * entries stay in the list until Clear destroys them and empties it. Two skill fields, set and
 * cleared by the Set and Resume methods, decide in Update which objects advance while a skill is
 * chosen or played. Lookups scan the list linearly and return the first match in insertion order.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Calratec
{
    public class CObjectDataManager : ISingleton<CObjectDataManager>
    {
        /// <summary>
        /// Shared by all queries and by Update. Entries are appended in AddAction and removed only
        /// by Clear, so objects flagged deleted stay here.
        /// </summary>
        private List<CObject> ObjList_ = new List<CObject>();
        /// <summary>
        /// Non-null while a skill object is set. Update then advances only this object, the object
        /// in BySkillKillObj_, and enemies, which it stops first.
        /// </summary>
        private CObject CurSkillObj_;
        /// <summary>
        /// Update casts this to CEnemyAction, so only enemy objects belong here. Both Resume
        /// methods and Clear reset it together with CurSkillObj_.
        /// </summary>
        private CObject BySkillKillObj_;//被技能杀死的物体

        public CObjectDataManager()
        {
           
        }

        /// <summary>
        /// Duplicates are detected by reference. A new object gets IsDelete_ cleared on entry, but
        /// re-adding an object already in the list changes nothing, so one marked deleted stays
        /// marked.
        /// </summary>
        public void AddAction(CObject action)
        {
            if (!ObjList_.Contains(action))
            {
                action.IsDelete_ = false;
                ObjList_.Add(action);
            }
        }

        public CObject CurSkillObj
        {
            get { return CurSkillObj_; }
        }

        public void DeleteAction(CObject action)
        {
            // Only marks the object. It keeps its place in the list, and GetActionByObj and
            // GetTowerByObj, which do not test the flag, still find it.
            action.IsDelete_ = true;
        }

        public CObject GetActionByObj(GameObject obj)
        {
            for (int i = 0; i < ObjList_.Count;i++)
            {
                if (ObjList_[i].Obj == obj)
                {
                    return ObjList_[i];
                }
            }
            return null;
        }

        public CTowerAction GetTowerByObj(GameObject obj)
        {
            for (int i = 0; i < ObjList_.Count; i++)
            {
                if (ObjList_[i] is CTowerAction && ObjList_[i].Obj == obj)
                {
                    return (CTowerAction)ObjList_[i];
                }
            }
            return null;
        }
        /*
         * 获取可以升级的塔列表其中数量是数组的下标
         * */
        public List<int> GetListCanUpgradeTower(int gold)
        {
            // Collects StatusIndex of live towers whose nonzero Price_ does not exceed gold. With
            // gold 300 and towers priced 200, 0 and 400, only the first tower's index is returned,
            // and the list's Count is the number of towers that can be upgraded.
            List<int> List = new List<int>();
            for (int i = 0; i < ObjList_.Count; i++)
            {
                if (ObjList_[i] is CTowerAction && ObjList_[i].IsDelete_ == false)
                {
                    CTowerAction tower = (CTowerAction)ObjList_[i];
                    if (tower.Price_ <= gold && tower.Price_ != 0)
                    {
                        List.Add(tower.StatusIndex);
                    }
                }
            }
            return List;
        }

        public CEnemyAction GetEnemyByObj(GameObject obj)
        {
            for (int i = 0; i < ObjList_.Count; i++)
            {
                // Flagged enemies are skipped, so callers get null for an object already marked
                // deleted.
                if (ObjList_[i] is CEnemyAction && ObjList_[i].Obj == obj && ObjList_[i].IsDelete_ == false)
                {
                    return (CEnemyAction)ObjList_[i];
                }
            }
            return null;
        }

        public List<CNatureAction> GetNatureList()
        {
            List<CNatureAction> List = new List<CNatureAction>();
            for (int i = 0; i < ObjList_.Count; i++)
            {
                if (ObjList_[i] is CNatureAction && ObjList_[i].IsDelete_ == false)
                {
                    List.Add((CNatureAction)ObjList_[i]);
                }
            }
            return List;
        }

        public CObject GetNatureByObj(GameObject obj)
        {
            for (int i = 0; i < ObjList_.Count; i++)
            {
                // Fortresses match too, so the result may be either kind, and callers must test
                // the type before casting.
                if (ObjList_[i] is CNatureAction || ObjList_[i] is CFortressAction)
                {
                    if (ObjList_[i].Obj == obj && ObjList_[i].IsDelete_ == false)
                    {
                        return ObjList_[i];
                    }
                }
            }
            return null;
        }

        public CFortressAction GetFortressByObj(GameObject obj)
        {
            for (int i = 0; i < ObjList_.Count; i++)
            {
                if (ObjList_[i] is CFortressAction && ObjList_[i].Obj == obj && ObjList_[i].IsDelete_ == false)
                {
                    return (CFortressAction)ObjList_[i];
                }
            }
            return null;
        }

        public bool isHaveTower(int status)
        {
            for (int i = 0; i < ObjList_.Count; i++)
            {
                // Tower slots are identified by StatusIndex. The method answers whether any live
                // tower occupies the given slot.
                if (ObjList_[i] is CTowerAction && ((CTowerAction)ObjList_[i]).StatusIndex == status && ObjList_[i].IsDelete_ == false)
                {
                    return true;
                }
            }
            return false;
        }

        public CNatureAction GetNatureActionByStatus(int index)
        {
            for (int i = 0; i < ObjList_.Count; i++)
            {
                if (ObjList_[i] is CNatureAction && ((CNatureAction)ObjList_[i]).Index_ == index && ObjList_[i].IsDelete_ == false)
                {
                    return (CNatureAction)ObjList_[i];
                }
            }
            return null;
        }

        public CFortressAction GetFortressActionByIndex(int index)
        {
            for (int i = 0; i < ObjList_.Count; i++)
            {
                if (ObjList_[i] is CFortressAction && ((CFortressAction)ObjList_[i]).Index_ == index && ObjList_[i].IsDelete_ == false)
                {
                    return (CFortressAction)ObjList_[i];
                }
            }
            return null;
        }

        public CTowerAction GetActionByIndex(int index)
        {
            // Same test as isHaveTower, but returns the tower occupying the slot, or null.
            for (int i = 0; i < ObjList_.Count; i++)
            {
                if (ObjList_[i] is CTowerAction && ((CTowerAction)ObjList_[i]).StatusIndex == index && ObjList_[i].IsDelete_ == false)
                {
                    return (CTowerAction)ObjList_[i];
                }
            }
            return null;
        }

        public CCrystalAction GetCrystalByIndex(int index)
        {
            for (int i = 0; i < ObjList_.Count; i++)
            {
                if (ObjList_[i] is CCrystalAction && ((CCrystalAction)ObjList_[i]).Index_ == index && ObjList_[i].IsDelete_ == false)
                {
                    return (CCrystalAction)ObjList_[i];
                }
            }
            return null;
        }

        public int GetNatureCount()
        {
            int count = 0;
            for (int i = 0; i < ObjList_.Count; i++)
            {
                if (ObjList_[i] is CNatureAction && ObjList_[i].IsDelete_ == false)
                {
                    count++;
                }
            }
            return count;
        }

        public int GetEnemyCount()
        {
            int count = 0;
            for (int i = 0; i < ObjList_.Count; i++)
            {
                if (ObjList_[i] is CEnemyAction && ObjList_[i].IsDelete_ == false)
                {
                    count++;
                }
            }
            return count;
        }

        public int GetBossCount()
        {
            int count = 0;
            for (int i = 0; i < ObjList_.Count; i++)
            {
                if (ObjList_[i] is CBossAction && ObjList_[i].IsDelete_ == false)
                {
                    count++;
                }
            }
            return count;
        }
        public List<CEnemyAction> GetEnemyAcitonList()
        {
            List<CEnemyAction> list = new List<CEnemyAction>();
            for (int i = 0; i < ObjList_.Count; i++)
            {
                // Bosses are included alongside ordinary enemies.
                if (ObjList_[i] is CEnemyAction || ObjList_[i] is CBossAction)
                {
                    if (ObjList_[i].IsDelete_ == false)
                    {
                        list.Add((CEnemyAction)ObjList_[i]);
                    }
                }
            }
            return list;
        }

        public List<CObject> GetCanMoveEnemyAcitonObjList()
        {
            List<CObject> list = new List<CObject>();
            for (int i = 0; i < ObjList_.Count; i++)
            {
                if (ObjList_[i] is CEnemyAction || ObjList_[i] is CBossAction)
                {
                    if (ObjList_[i].IsDelete_ == false)
                    {
                        list.Add(ObjList_[i]);
                    }
                }
            }
            return list;
        }


        public List<CObject> GetEnemyAcitonObjList()
        {
            List<CObject> list = new List<CObject>();
            for (int i = 0; i < ObjList_.Count; i++)
            {
                if (ObjList_[i] is CEnemyAction || ObjList_[i] is CBossAction)
                {
                    if (ObjList_[i].IsDelete_ == false)
                    {
                        list.Add(ObjList_[i]);
                    }
                }
            }
            return list;
        }

        public List<CObject> GetCanAttackList()
        {
            List<CObject> list = new List<CObject>();
            for (int i = 0; i < ObjList_.Count; i++)
            {
                // Attack targets are the unflagged enemies, bosses, nature objects and fortresses.
                if (ObjList_[i] is CEnemyAction || ObjList_[i] is CBossAction || ObjList_[i] is CNatureAction || ObjList_[i] is CFortressAction)
                {
                    if (ObjList_[i].IsDelete_ == false)
                    {
                        list.Add(ObjList_[i]);
                    }
                }
            }
            return list;
        }

        public List<CTowerAction> GetTowerAcitonList()
        {
            List<CTowerAction> list = new List<CTowerAction>();
            for (int i = 0; i < ObjList_.Count; i++)
            {
                if (ObjList_[i] is CTowerAction && ObjList_[i].IsDelete_ == false)
                {
                    list.Add((CTowerAction)ObjList_[i]);
                }
            }
            return list;
        }

        public List<CBulletAction> GetBulletAcitonList()
        {
            List<CBulletAction> list = new List<CBulletAction>();
            for (int i = 0; i < ObjList_.Count; i++)
            {
                if (ObjList_[i] is CBulletAction && ObjList_[i].IsDelete_ == false)
                {
                    list.Add((CBulletAction)ObjList_[i]);
                }
            }
            return list;
        }
        public List<CTowerAction> GetTowerAcitonListByTemepleteID(int id)
        {
            List<CTowerAction> list = new List<CTowerAction>();
            for (int i = 0; i < ObjList_.Count; i++)
            {
                if (ObjList_[i] is CTowerAction && ObjList_[i].IsDelete_ == false)
                {
                    CTowerAction action = (CTowerAction)ObjList_[i];
                    // The template id comes from each tower's data, so towers of one kind match at
                    // any slot and any level.
                    if (action.Data.GetTemplete().ID_ == id)
                    {
                        list.Add((CTowerAction)ObjList_[i]);
                    }
                }
            }
            return list;
        }

        public int GetTowerCountByTempleteID(int id, int level)
        {
            int count = 0;
            for (int i = 0; i < ObjList_.Count; i++)
            {
                if (ObjList_[i] is CTowerAction && ObjList_[i].IsDelete_ == false)
                {
                    CTowerAction tower = (CTowerAction)ObjList_[i];
                    if (tower.Data.GetTemplete().ID_ == id)
                    {
                        // A tower counts when its Level_ is at or above the threshold. With level
                        // 2 and towers at levels 1, 2 and 3, the count is 2.
                        if (tower.Level_ >= level)
                        {
                            count++;
                        }
                    }
                }
            }

            return count;
        }

        public CTowerAction IsHaveTowerByTemepleteID(int id)
        {
            // Returns the first live tower of that template in list order, or null, so callers
            // test for null to learn whether one exists.
            for (int i = 0; i < ObjList_.Count; i++)
            {
                if (ObjList_[i] is CTowerAction && ObjList_[i].IsDelete_ == false)
                {
                    CTowerAction tower = (CTowerAction)ObjList_[i];
                    if (tower.Data.GetTemplete().ID_ == id)
                    {
                        return tower;
                    }
                }
            }
            return null;
        }

        public void ResumeSkill()
        {
            // Clearing both fields lets the next Update resume enemies and advance every object.
            // ResumeReadySkill does the same without broadcasting false on EN_CHOSE_BIG_SKILL.
            CurSkillObj_ = null;
            BySkillKillObj_ = null;
            Messenger.Broadcast(ESystemEventType.EN_CHOSE_BIG_SKILL, false);
        }

        public void ResumeReadySkill()
        {
            CurSkillObj_ = null;
            BySkillKillObj_ = null;
        }

        public void SetReadySkillObj(CObject obj)
        {
            // Sets the skill object silently. SetSkillObj does the same and also broadcasts true
            // on EN_CHOSE_BIG_SKILL.
            CurSkillObj_ = obj;
        }

        public void SetSkillObj(CObject obj)
        {
            CurSkillObj_ = obj;
            Messenger.Broadcast(ESystemEventType.EN_CHOSE_BIG_SKILL, true);
        }

        public void SetBySkillKillObj(CObject obj)
        {
            BySkillKillObj_ = obj;
        }

        public void Update()
        {
            // Count is read again on every pass, so objects added by an Update call during this
            // loop are updated in the same frame. IsDelete_ is not tested here, and any entry
            // whose Obj is non-null can be updated.
            for (int i = 0; i < ObjList_.Count; i++)
            {
                // Direction arrows ignore the game-started flag and the skill freeze, and they
                // update whenever their Obj exists.
                if (!(ObjList_[i] is CDirectionArrowAction))
                {
                    if (CGlobleConfig.isStartGame_ && ObjList_[i].Obj != null)
                    {
                        // With no skill pending, enemies are resumed, which undoes any earlier
                        // SetStop, and every object advances.
                        if (CurSkillObj_ == null)
                        {
                            if (ObjList_[i] is CEnemyAction)
                            {
                                ((CEnemyAction)ObjList_[i]).SetResume();
                            }
                            ObjList_[i].Update();
                        }
                        else if (CurSkillObj_ == ObjList_[i])
                        {
                            // The skill object advances. This test comes before the enemy branch,
                            // so an enemy chosen as the skill object is not stopped.
                            ObjList_[i].Update();
                        }
                        else if (BySkillKillObj_ == ObjList_[i])
                        {
                            ((CEnemyAction)ObjList_[i]).SetResume();
                            // Resumed before updating, so this object keeps running while other
                            // enemies are held.
                            ObjList_[i].Update();
                        }
                        else if (ObjList_[i] is CEnemyAction)
                        {
                            ((CEnemyAction)ObjList_[i]).SetStop();
                            // Other enemies are stopped but still updated each frame. Towers,
                            // bullets and other non-enemy objects get no Update until the skill
                            // fields are cleared.
                            ObjList_[i].Update();
                        }

                    }
                }
                else
                {
                    if (ObjList_[i].Obj != null)
                    {
                        ObjList_[i].Update();
                    }
                }
            }
        }

        public void Clear()
        {
            for (int i = 0; i < ObjList_.Count; i++)
            {
                // Destroy runs on each object, flagged or not, before the list is emptied. The
                // skill references are dropped too, so the next Update starts with no skill
                // pending.
                ObjList_[i].Destroy();
            }
            ObjList_.Clear();
            CurSkillObj_ = null;
            BySkillKillObj_ = null;

        }
    }
}
