/*
 * Flies a bullet in a straight line, turned by angle, that buffs every Enemy or Nature object it
 * touches without stopping. It is removed once it is farther from the given point than when it
 * started.
 */
using UnityEngine;
namespace Calratec
{
	public class CDaPengSkillBullet : CBulletAction, BulletRuleInterface
	{
		private Vector3 TragetPostion_;
		private float Distance_;
		public CDaPengSkillBullet (string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target,float angle,Vector3 postion)
			: base (name, data, pos, rotate, target)
		{
			BulletInterface_ = this;
			Obj.transform.Rotate(0,angle,0);
			TragetPostion_ = postion;
			// This starting distance is the limit checked in Update.
			Distance_ = Vector3.Distance(Obj.transform.position,TragetPostion_);
		}
		
		public void BulletUpdate ()
		{
		}
		
		public override void Update ()
		{
			Obj.transform.Translate(Data_.Speed_ * Time.deltaTime * Vector3.forward);
			// Checked only every 10th frame. For example, a bullet aimed straight at a point 10
			// units away is removed after travelling more than 20 units.
			if (Time.frameCount % 10 == 0){
				if (Vector3.Distance(Obj.transform.position,TragetPostion_) > Distance_){
					Destroy();
				}
			}
		}
		
		/// <summary>
		/// Ons the box collider handle event.
		/// </summary>
		/// <param name="col">Col.</param>
		public void OnBoxColliderHandleEvent(GameObject col)
		{
			if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Nature"){
				// Each object hit becomes Target_ so CheckBuff applies to it; the bullet keeps
				// flying.
				Target_ = col;
				CheckBuff();
			}
		}
	}
}
