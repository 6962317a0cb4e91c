/*
 * Contract for a bullet rule: an update step and a handler given a GameObject from a box-collider
 * event.
 */
using UnityEngine;

public interface BulletRuleInterface
{
    void BulletUpdate();
    void OnBoxColliderHandleEvent(GameObject col);
}
