/*
 * Forces a .NET garbage collection when DestroyAll is called, and holds no state.
 */
using UnityEngine;

public class CGameDestroy {

    public void DestroyAll() 
    {
        System.GC.Collect();
    }
}
