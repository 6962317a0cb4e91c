/*
 * Keeps a registry that pairs each health-bar GameObject with the CObject whose health it shows,
 * so bar widgets can find their object and callers can find an object's bar. Lookup by bar is a
 * dictionary key lookup; lookup by object walks the entries.
 */
using System.Collections.Generic;
using UnityEngine;
using Calratec;

public class CBattleBloodDataManager : ISingleton<CBattleBloodDataManager> 
{
    public Dictionary<GameObject, CObject> BloodList_ = new Dictionary<GameObject, CObject>();
	
    /// <summary>
    /// 是否存在血条
    /// </summary>
    public bool IsExistBlood(CObject aciton)
    {
        if (BloodList_.ContainsValue(aciton))
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// 得到action的血条
    /// </summary>
    public GameObject GetGameObjectByAction(CObject Obj)
    {
        // Linear scan over all pairs: if one object is paired with several bars, whichever the
        // enumeration reaches first is returned.
        foreach (KeyValuePair<GameObject, CObject> v in BloodList_)
        {
            if (v.Value == Obj)
            {
                return v.Key;
            }
        }
        return null;
    }
    /// <summary>
    /// 得到血条对应的action
    /// </summary>
    public CObject GetActionByGameObject(GameObject Obj)
    {
        if (BloodList_.ContainsKey(Obj))
        {
            return BloodList_[Obj];
        }
        return null;
    }
    /// <summary>
    /// 清空所有血条
    /// </summary>
    public void ClearAllAction()
    {
        BloodList_.Clear();
    }
}
