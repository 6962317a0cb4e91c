/*
 * Makes sure this object has a child named "shadow" scaled to 1.3. If the child is absent, the
 * prefab is instantiated under this transform, loses its "(Clone)" suffix and copies the prefab's
 * local pose. Otherwise the existing child is only rescaled.
 */
using System;
using UnityEngine;

public class CAddPrefab : MonoBehaviour 
{
	public GameObject	Prefab_;

	public void AddPrefabFunction()
	{
		Transform tempT = gameObject.transform.FindChild( "shadow" );		
		if( tempT == null )
		{	
			GameObject gTemp = Instantiate( Prefab_ ) as GameObject;
			gTemp.transform.parent = this.transform;
			gTemp.name = gTemp.name.Replace ("(Clone)", string.Empty);
			gTemp.transform.localScale = new Vector3( 1.3f, 1.3f, 1.3f );
			gTemp.transform.localPosition = Prefab_.transform.localPosition;
			gTemp.transform.localRotation = Prefab_.transform.localRotation;
		}
		else
		{
			GameObject gTemp = tempT.gameObject;
			gTemp.transform.localScale = new Vector3( 1.3f, 1.3f, 1.3f );
		}
	}
	void OnDrawGizmosSelected ()
	{
		AddPrefabFunction ();
	}
}
