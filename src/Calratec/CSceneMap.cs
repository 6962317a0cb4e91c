/*
 * Layout records without logic. CRoad holds a list of roads, each a list of x, y, z points.
 * CSceneMap joins one road with string-keyed int dictionaries, a tower list and crystal settings,
 * and CDropGoods pairs a goods ID with a float value.
 */
using System.Collections.Generic;

namespace Calratec
{
    public class CDropGoods
    {
        public int DropGoodsId;
        public float DropGoodsValue;
    }

    public class CRoadItem
    {
        public float x;
        public float y;
        public float z;
    }

    public class CRoadList
    {
        public List<CRoadItem> list = new List<CRoadItem>();
    }

    public class CRoad
    {
        /// <summary>
        /// RoadDic is a List, not a dictionary, so roads are reached by index.
        /// </summary>
        public List<CRoadList> RoadDic = new List<CRoadList>();
    }
    /// <summary>
    /// 地图数据结构
    /// </summary>
    public class CSceneMap
    {
        public CRoad Road;

        public Dictionary<string, int> HiddenTower;

        //追加随机传送落点，怪物移动终点
        public Dictionary<string, int> HiddenGoods;

        public List<int> Tower;

        public Dictionary<string, int> Nature;
        public int Crystal;
        public int Crystaltype;
        public bool isHorizontal;

        //多场景预留貌似没用到
        public int EnemyTowerIndex;
        public int EnemyTowerId;

    }
}
