/*
 * Keeps reusable clones of bullet and buff prefabs, one list per id. The first request for an id
 * clones the given object four times, then activates and returns the first clone. Later requests
 * return the first clone whose activeSelf is false. When every clone is active, the list grows by
 * four more copies of its first element. Callers hand an object back by deactivating it. The two
 * Clear methods destroy every clone and empty the tables, so the next request rebuilds the pool
 * from the object it passes in.
 */
using UnityEngine;
using System.Collections.Generic;

public class CGamePool : ISingleton<CGamePool>
{
	#region Variable

	/// <summary>
	/// Number of clones made in each batch, both for the first fill of an id and for each growth
	/// step.
	/// </summary>
	private const int LIST_COUNT = 4;
	/// <summary>
	/// Keyed by bullet id. Element 0 of each list also serves as the template for later growth
	/// clones.
	/// </summary>
	private Dictionary<int, List<GameObject>> BulletTable_ = new Dictionary<int,List<GameObject>>();
    private Dictionary<int, List<GameObject>> BuffTable_ = new Dictionary<int, List<GameObject>>();

	#endregion

	#region Interface


	/// <summary>
	/// Obj is used only on the first request for an id; later calls ignore it and reuse the
	/// existing pool.
	/// </summary>
	public GameObject GetBulletById(int id, GameObject Obj)
	{
		if(BulletTable_.ContainsKey(id))
		{
			return GetBulletInList(id, BulletTable_[id]);
		}
		else 
		{
			return AddBullet(id, Obj);
		}	
	}

	private GameObject GetBulletInList(int id, List<GameObject> list)
	{
		int count = list.Count;
		for(int i = 0; i < count; ++i)
		{
			// A clone counts as free only while it is inactive, so callers must SetActive(false)
			// to give it back.
			if(!list[i].activeSelf)
			{
				return list[i];
			}
		}
		// All clones are busy, so four copies of list[0] are added. With count 4, they are named
		// Bullet_id_4 to Bullet_id_7.
		for(int m = 0; m < LIST_COUNT; m++)
		{
			GameObject obj  =  Object.Instantiate(list[0]) as GameObject;
			obj.name = "Bullet_" + id + "_" + (count + m);
			obj.SetActive(false);
			list.Add(obj);	
		}
		// list[count] is the first new clone. It is returned still inactive, while the
		// first-request path returns an active one.
		return list[count];
	}

	private GameObject AddBullet(int id, GameObject obj)
	{
		// GetBulletById only calls this when the id is absent, so the null branch is not reached
		// through that path.
		if(!BulletTable_.ContainsKey(id))
		{
			List<GameObject> list = AddBulletToList(id, obj);
			BulletTable_.Add(id, list);
			list[0].SetActive(true);
			return list[0];
		}
		else 
		{
			return null;	
		}	
	}

	private List<GameObject> AddBulletToList(int id, GameObject obj)
	{
		List<GameObject> list = new List<GameObject>();
		for(int i = 0; i < LIST_COUNT; ++i)
		{
			GameObject clone  =  Object.Instantiate(obj) as GameObject;
			clone.name = "Bullet_" + id + "_" + i;
			clone.SetActive(false);
			list.Add(clone);
		}
		return list;
	}
	
	/// <summary>
	/// The null check skips entries already destroyed elsewhere, since Unity's == treats destroyed
	/// objects as null.
	/// </summary>
	public void ClearAllBullet()
	{
		foreach(var val in BulletTable_)
		{
			for(int j = 0; j < val.Value.Count; ++j)
			{
				if(val.Value[j] != null )
				{
					Object.Destroy(val.Value[j]);
				}
			}
			val.Value.Clear();
		}
		BulletTable_.Clear();
		
	}
    #endregion

    #region Buff

    /// <summary>
    /// 为了避免子弹id与buffid相同，所以做了区分。
    /// buffid是子弹id的100倍
    /// </summary>
    public GameObject GetBuffById(int id, GameObject Obj)
    {
        // Integer division maps the buff id to a pool key, so 1200 and 1299 both become key 12.
        id /= 100;
        if (BuffTable_.ContainsKey(id))
        {
            return GetBuffInList(id, BuffTable_[id]);
        }
        else
        {
            return AddBuff(id, Obj);
        }	
    }

    /// <summary>
    /// Works the same way as GetBulletInList. These clones are also named with the Bullet_ prefix,
    /// using the divided id.
    /// </summary>
    private GameObject GetBuffInList(int id, List<GameObject> list)
    {
        int count = list.Count;
        for (int i = 0; i < count; ++i)
        {
            if (!list[i].activeSelf)
            {
                return list[i];
            }
        }
        for (int m = 0; m < LIST_COUNT; m++)
        {
            GameObject obj = Object.Instantiate(list[0]) as GameObject;
            obj.name = "Bullet_" + id + "_" + (count + m);
            obj.SetActive(false);
            list.Add(obj);
        }
        return list[count];
    }

    private GameObject AddBuff(int id, GameObject obj)
    {
        if (!BuffTable_.ContainsKey(id))
        {
            List<GameObject> list = AddBuffToList(id, obj);
            BuffTable_.Add(id, list);
            list[0].SetActive(true);
            return list[0];
        }
        else
        {
            return null;
        }
    }

    private List<GameObject> AddBuffToList(int id, GameObject obj)
    {
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < LIST_COUNT; ++i)
        {
            GameObject clone = Object.Instantiate(obj) as GameObject;
            clone.name = "Bullet_" + id + "_" + i;
            clone.SetActive(false);
            list.Add(clone);
        }
        return list;
    }

    /// <summary>
    /// Destroys every buff clone and empties BuffTable_, leaving bullets untouched.
    /// </summary>
    public void ClearAllBuff()
    {
        foreach (var val in BuffTable_)
        {
            for (int j = 0; j < val.Value.Count; ++j)
            {
                if (val.Value[j] != null)
                {
                    Object.Destroy(val.Value[j]);
                }
            }
            val.Value.Clear();
        }
        BuffTable_.Clear();
    }
    #endregion
}
