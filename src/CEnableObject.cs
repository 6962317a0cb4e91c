using System;
using UnityEngine;

public class CEnableObject : MonoBehaviour 
{
	Animation 		animation;
	ParticleSystem 	particleSys;
	ParticleEmitter particleEmitt;

	public void EnableObjectFunction()
	{
		UnityEngine.Object[] objs = Resources.FindObjectsOfTypeAll( typeof(GameObject) );
		
		foreach (GameObject obj in objs) 
		{
#if UNITY_EDITOR
			if (UnityEditor.EditorUtility.IsPersistent(obj) || obj.hideFlags != HideFlags.None)
				continue;
#endif
			animation = obj.GetComponent<Animation>();
			particleSys = obj.GetComponent<ParticleSystem>();
			particleEmitt = obj.GetComponent<ParticleEmitter>();

			// 非特效对象
			if (animation == null && particleSys == null && particleEmitt == null && 
			    !obj.activeSelf ) 
			{
				obj.SetActive( true );
			}
		}		
	}
	void OnDrawGizmosSelected()
	{
		EnableObjectFunction();
	}
}
