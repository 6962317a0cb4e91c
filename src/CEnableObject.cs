using System;
using UnityEngine;

public class CEnableObject : MonoBehaviour 
{
	Animation 		animation;
	ParticleSystem 	particleSys;
	ParticleEmitter particleEmitt;

	public void AddMaterialFunction()
	{
		UnityEngine.Object[] objs = UnityEngine.Object.FindObjectsOfType( typeof(GameObject) );
		
		foreach (GameObject obj in objs) 
		{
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
		AddMaterialFunction();
	}
}
