/*
 * Holds inspector-assigned references to a tower's child objects, such as its heads, anchor,
 * weapon point, bullet collider, effects and mesh, for other components to read.
 */
using UnityEngine;

public class CTowerParts : MonoBehaviour
{

    public GameObject BulletCollider;
    // 塔头部
    public GameObject Head_;
    // 塔中部
    public GameObject Center_;

    // 塔左头部
    public GameObject LeftHead_;
    // 塔右头部
    public GameObject RightHead_;

    // 塔锚点
    public GameObject Anchor_;

    //武器点（视、武器）
    public GameObject Weapon_;

    public GameObject[] Effect_;
    public GameObject MeshRendeder;
}
