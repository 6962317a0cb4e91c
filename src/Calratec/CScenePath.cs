/*
 * Two small records: a path point with a horizontal flag and a position, and a string-keyed hidden
 * tower map.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Calratec
{
    public class CScenePath
    {
        public bool bIsHorizontal_;
        public Vector3 pos = new Vector3();
    }

    //Hidden Tower 配置 存档数据 隐藏塔状态
    public class CHiddenTower
    {
        public Dictionary<string, int> HiddenTower;
    }
}
