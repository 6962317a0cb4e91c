/*
 * Swaps every material slot on scene renderers for one assigned material. Objects named "shadow",
 * objects without a shared material, and objects carrying an Animation, ParticleSystem or
 * ParticleEmitter are skipped. The swap runs each time the component is selected in the editor,
 * through the gizmo callback.
 */
using System;
using UnityEngine;

public class CAddMaterial : MonoBehaviour
{
	public Material Material_;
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
			if (obj.name != "shadow" && obj.GetComponent<Renderer>() != null && obj.GetComponent<Renderer>().sharedMaterial != null)
			{
				
				animation = obj.GetComponent<Animation>();
				particleSys = obj.GetComponent<ParticleSystem>();
				particleEmitt = obj.GetComponent<ParticleEmitter>();
				
				if (animation == null && particleSys == null && particleEmitt == null)
				{
					// sharedMaterials hands back an array copy, so the slots are filled in that
					// copy and written back below; editing the copy alone would leave the renderer
					// unchanged.
					Material[] materials = obj.GetComponent<Renderer>().sharedMaterials;
					for(int i = 0; i < materials.Length; i ++)
					{
						materials[i] = Material_;
					}					
					obj.GetComponent<Renderer>().sharedMaterials = materials;
				}
			}
		}		
	}

	void OnDrawGizmosSelected()
	{
		AddMaterialFunction();
	}
}
