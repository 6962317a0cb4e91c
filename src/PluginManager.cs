using UnityEngine;

public class PluginManager : MonoBehaviour
{
    public static bool needClear = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public static void CheckNeedClear()
    {
    }

}
