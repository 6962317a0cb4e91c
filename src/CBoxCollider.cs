/*
 * Forwards Unity trigger enter, stay and exit events to the assigned BoxColliderInterface, passing
 * the other collider's GameObject; does nothing while no interface is set.
 */
using UnityEngine;
public class CBoxCollider : MonoBehaviour {

	public BoxColliderInterface Interface_;

	private void OnTriggerEnter(Collider obj)
	{
		if(Interface_ != null)
		{
			Interface_.BoxEnterCollider(obj.gameObject);
		}
	}
	private void OnTriggerStay(Collider obj)
	{
		if(Interface_ != null)
		{
			Interface_.BoxStayCollider(obj.gameObject);
		}
	}
	private void OnTriggerExit(Collider Obj)
	{
		if(Interface_ != null)
		{
			Interface_.BoxExitCollider(Obj.gameObject);
		}

	}
}
