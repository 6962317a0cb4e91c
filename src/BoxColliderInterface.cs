/*
 * Three handlers a box-collider owner implements, each given the GameObject involved.
 */
using UnityEngine;

public interface BoxColliderInterface
{
    void BoxEnterCollider(GameObject Obj);
    void BoxStayCollider(GameObject Obj);
    void BoxExitCollider(GameObject Obj);
}
