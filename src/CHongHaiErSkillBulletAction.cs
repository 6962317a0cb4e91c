/*
 * Broadcasts any object tagged Enemy or Nature that enters this trigger, passing it with the
 * EN_HONGHAIER_SKILL_BULLET event.
 */
using UnityEngine;

public class CHongHaiErSkillBulletAction : MonoBehaviour {
    public CHongHaiErSkillBulletAction()
    {
    }
    void OnTriggerEnter(Collider obj)
    {
        if ("Enemy" == obj.gameObject.tag || "Nature" == obj.gameObject.tag)
        {
            Messenger.Broadcast<GameObject>((System.Enum)ESystemEventType.EN_HONGHAIER_SKILL_BULLET, obj.gameObject);
        }
    }
}
