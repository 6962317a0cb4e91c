/*
 * Base for projectiles: it builds the bullet's GameObject, equips it to receive trigger hits, and
 * hands per-frame movement and hit handling to the BulletRuleInterface a subclass registers. On a
 * hit the subclass calls CheckBuff, which deals the bullet's direct damage to the target and then
 * any attached area or single buff. It then calls Destroy, which removes both the object and its
 * manager entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Calratec
{
    public class CBulletAction : CObject, BoxColliderInterface,ResourceDownLoadInterface
    {
        public CBulletData Data_;
        public GameObject Target_;
        /// <summary>
        /// Time the object was set up; continuous bullets measure their lifetime from it.
        /// </summary>
        public float StartTime_;
        /// <summary>
        /// Time of the last periodic tick, kept by subclasses.
        /// </summary>
        public float CurTime_;
        public BulletRuleInterface BulletInterface_;
        public CBulletAction(string name,CBulletData data,Vector3 position,Quaternion rotate ,GameObject target)
        {
            Interface_ = this;
            initPosition = position;
            initRotation = rotate;
            ResourceName = name;
            Data_ = data;
            DownloadType = 1;
            Target_ = target;
            // If the resource cannot be found, an empty named object is created and set up
            // immediately; otherwise InitObj is left to supply Obj.
            if (name == null || ISingleton<CSceneResourceDataManager>.Instance().GetAssetBundleObj(name) == null)
            {
                GameObject newObj = new GameObject(name);
                Obj = newObj;
                this.DownloadCompleteHandleEvent();
            }
            else
            {
                InitObj();
            }
        }
        #region ResourceDownLoadInterface implementation
        public void DownloadCompleteHandleEvent()
        {

            StartTime_ = Time.time;
            Obj.transform.parent = ISingleton<CGameSceneControl>.Instance().TowerRoot_;
            // A collider is added only when the prefab has none: a trigger Range_ wide, 3.75 high
            // and 0.05 deep.
            if (Obj.GetComponent<Collider>() == null)
            {
                BoxCollider boxCollider = Obj.AddComponent<BoxCollider>();
                boxCollider.size = new Vector3(Data_.Range_, 3.75f, 0.05f);
                boxCollider.center = Vector3.zero;
                boxCollider.isTrigger = true;
            }
            CBoxCollider colliderMono =Obj.AddComponent<CBoxCollider>();
            colliderMono.Interface_ = this;
            // Unity sends trigger events only when a Rigidbody is on one of the bodies; making it
            // kinematic stops physics from moving the bullet.
            Rigidbody rigidbody =Obj.AddComponent<Rigidbody>();
            rigidbody.isKinematic = true;
            Obj.transform.position = initPosition;
            Obj.transform.rotation = initRotation;
        }
        #endregion

        public override void Update()
        {
            // A bullet whose target has no enabled collider is destroyed; subclasses that override
            // Update skip this check.
            if (Target_ != null)
            {
                if (Target_.GetComponent<Collider>() == null || Target_.GetComponent<Collider>().enabled == false)
                {
                    Destroy();
                }
            }

            if (BulletInterface_ != null)
            {
                BulletInterface_.BulletUpdate();
            }
        }

        #region BoxColliderInterface implementation

        public void BoxEnterCollider(GameObject obj)
        {
            // Hits are forwarded only when a rule is registered; stay and exit events are ignored.
            if (BulletInterface_ != null && obj != null)
            {
                BulletInterface_.OnBoxColliderHandleEvent(obj);
            }
        }

        public void BoxStayCollider(GameObject obj)
        {

        }

        public void BoxExitCollider(GameObject obj)
        {

        }

        #endregion

        public int CheckHurt(CBulletData data,CObject enemy)
        {
            int hurt = 0;
            hurt = ISingleton<CSkillDataManager>.Instance().GetHurt(data.HurtValue_);
            return hurt;
        }
        /// <summary>
        /// 验证技能BUFF
        /// </summary>
        public void CheckBuff()
        {
            // The lookup finds the registered action for the target, and direct damage is dealt
            // only if one exists.
            CObject action = ISingleton<CObjectDataManager>.Instance().GetActionByObj(Target_.gameObject);
            //创建伤害BUFF
			CBuffData bufdata = new CBuffData();
			// Direct hit: a Normal, Single LifeDec buff of HurtValue_ that plays for OnceTime_
			// with the hurt prefab and chains SkillBuffData_ after the hit.
			bufdata.FromAction_ = Data_.FromAction_;
			bufdata.Type_ = EBuffType.Normal;
			bufdata.RangeType_ = EBuffRangeType.Single;
			bufdata.BCKind_ = EBuffContinueKind.LifeDec;
            bufdata.IsRate_ = false;
            bufdata.BuffValue_ = Data_.HurtValue_;
			bufdata.OnceTime_ =Data_.OnceTime_;
			bufdata.ContinueTime_ = -1;
            bufdata.SkillHitPrefab_=Data_.HurtName_;
            bufdata.NextBuffData_=Data_.SkillBuffData_;
            bufdata.Offset = Data_.Offset;
            bufdata.NatrueRate_ = Data_.NatrueRate_;
            bufdata.SkillRate_=Data_.SkillRate_;
            bufdata.IsSKillBuff_=Data_.IsSkill_;
            if (action != null)  
            {
               ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(action, bufdata, bufdata.FromAction_);  
            }
           if(Data_.BuffData_!=null)
           {
               // A Group buff spawns an effect attached to the target; with a positive
               // IntervalTime_ that effect deals damage on its own ticks, so the instant group hit
               // is skipped.
               if (Data_.BuffData_.RangeType_ == EBuffRangeType.Group)
               {
                   CBuffAction bufAction = new CBuffAction(Data_.BuffData_.SkillAttackPrefab_, Data_.BuffData_, Target_, Vector3.zero, Vector3.zero);
                   if (Data_.BuffData_.IntervalTime_ > 0)
                   {
                       return;//持续性的  不要伤害判断
                   }
                   else
                   {
                       CObject a = ISingleton<CObjectDataManager>.Instance().GetActionByObj(Target_.gameObject);
                       if (a != null)
                       {
                           List<CObject> list = ISingleton<CObjectDataManager>.Instance().GetCanAttackList();
                           // Otherwise the group hit lands at once within BuffData_.Range_ of the
                           // target's position.
                           ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(list, Data_.BuffData_, Data_.BuffData_.Range_, Target_.transform.position,Data_.FromAction_);
                       }
                   }
               }
               else if(Data_.BuffData_.RangeType_==EBuffRangeType.Single)
               {
                   CObject a = ISingleton<CObjectDataManager>.Instance().GetActionByObj(Target_.gameObject);
                   if(a!=null)
                   {
                       // A Single buff is credited to the buff data's own FromAction_, not to the
                       // bullet's.
                       ISingleton<CSkillDataManager>.instance.DamageByRangeSinge(a, Data_.BuffData_, Data_.BuffData_.FromAction_);
                   }
               }                                           
           }
           
        }

		public override void Destroy()
		{
			// Removal from the manager happens only when there is an object to destroy.
			if (Obj!=null) 
			{
				UnityEngine.GameObject.Destroy (Obj);
				ISingleton<CObjectDataManager>.Instance ().DeleteAction (this);
			}
		}
    }
}
