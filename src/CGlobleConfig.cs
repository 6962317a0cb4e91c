/*
 * Holds game-wide settings as static members of one class. Most members are constant strings and
 * numbers: layer and tag names, prefab, texture and sound names, product ids, grid geometry and
 * gameplay limits. The rest is mutable static state that any code can read or overwrite, such as
 * cameras, login and pause flags and device details. The helper methods build on these values.
 * GetRealPoint turns a cell index into a world position using the SCENE_* fields, GetHeroDebrisMax
 * looks up per-star shard counts, ChangeType parses an object's string form into a requested type,
 * and the tween helpers attach and configure UITweener components on a GameObject.
 */
using System;
using UnityEngine;

/// <summary>
/// 全局效果配置
/// </summary>
public class CGlobleConfig
{
    // 文件根路径
    public const string PATH_EDITOR_ROOT = "Assets/client_resources/editor_data/";

    public const string Vesion = "1";
    // UI层
    public const string LAYER_UI = "layer_ui";
    // 弹出框层
    public const string LAYER_ADD_UI = "layer_add_ui";
    // 场景 层
    public const string LAYER_SCENE = "layer_scene";
    // 塔层
    public const string LAYER_TOWER = "layer_tower";

    public const string LAYER_TOWER_MESH = "layer_tower_mesh";
    // 树层
    public const string LAYER_NATURE = "layer_nature";
    // 怪物层
    public const string LAYER_ENEMY = "layer_enemy";
    // 默认层
    public const string LAYER_DEFAULT = "Default";
    // 特效层
    public const string LATER_EFFECT = "layer_effect";
    //路
    public const string LAYER_ROAD = "layer_road";

    public const string LAYER_LIGHT = "layer_light";

    public const string LAYER_LOOK = "layer_look";

    // 可点击 sTag
    public const string TAG_CLICKABLE = "Clickable";
    // 场景 sTag
    public const string TAG_SCENE = "Scene";
    // 怪物 sTag
    public const string TAG_ENEMY = "Enemy";
    // 装饰 sTag
    public const string TAG_NATURE = "Nature";
    // 塔 sTag
    public const string TAG_TOWER = "Tower";
    //子弹 sTag
    public const string TAG_BULLET = "Bullet";
    //技能子弹
    public const string TAG_SKILLBULLET = "SkillBullet";
    //BUFF特效sTag
    public const string TAG_BUFFEFFECT = "BuffEffect";
    //累升符TAG
    public const string TAG_UPGRADE = "Upgrade";
    //水晶TAG
    public const string TAG_CRYSTAL = "Crystal";

    /// <summary>
    /// Unlike the other tags, this value starts in lower case; Unity tag comparisons are
    /// case-sensitive, so it must match the tag exactly as it is defined.
    /// </summary>
    public const string TAG_FORTRESS = "fortress";
    // UI预支资源路径
    public const string PREFABS_UI_PATH = "Prefabs/UI/";
    // 游戏数据文件
    public const string GAME_DATA_FILE = "Data/";
    //BUFF图标预制
    public const string PREFABS_BUFF = "Buff";
    //BUFF数量
    public const int BUFF_NUMBER = 21;

    public const string PREFAB_BUFF_NAME = "prefab_buff_4";

    //随机宝箱
    public const string PREFABS_RADOM_BOSS = "prefab_RandomBoss";

    /// <summary>
    /// These are static readonly rather than const because they concatenate Application paths that
    /// are only known at run time; they are evaluated when the class is first initialized, and the
    /// trailing slash lets callers append a relative name directly.
    /// </summary>
    public static readonly string LATER_RES_PATH_PRFIX = "file://" + Application.persistentDataPath + "/";
    // 资源路径前缀
    public static readonly string RES_PATH_PRFIX = "jar:file://" + Application.dataPath + "!/assets/";
    // 数据读取路径
    public static string GAME_DATA_REFILE = Application.dataPath + "/" + GAME_DATA_FILE;

    /// <summary>
    /// Origin of the map grid: the top-left corner of cell 0 is at x -11.5, z 8.7. GetRealPoint
    /// moves columns toward +x by SCENE_ITEM_WIDTH and rows toward -z by SCENE_ITEM_HEIGHT.
    /// </summary>
    public const float SCENE_START_X = -11.5f;
    /// <summary>
    /// SCENE_START_Y, SCENE_ITEM_WIDTH and SCENE_ITEM_HEIGHT are static fields, not consts, so they
    /// can be changed at run time, and GetRealPoint uses the current value on its next call.
    /// </summary>
    public static float SCENE_START_Y = 0f;
    public const float SCENE_START_Z = 8.7f;
    public static float SCENE_ITEM_WIDTH = 1.77f;
    public static float SCENE_ITEM_HEIGHT = 2.5f;

    /// <summary>
    /// 13 columns by 7 rows gives 91 cells, indices 0 to 90, spanning 13 * 1.77 = 23.01 in x and 7
    /// * 2.5 = 17.5 in z. GetRealPoint uses the literal 13 for its column count, so a change here
    /// has to be matched there.
    /// </summary>
    public const int MAP_WIDTH = 13;
    public const int MAP_HEIGHT = 7;

    //悬浮水晶
    public const string PREFAB_CRYSTAL = "prefab_Crystal";
    public const string PREFAB_CRYSTAL_TEXTURE_BROKEN_1 = "texture_crystal_2";
    public const string PREFAB_CRYSTAL_TEXTURE_BROKEN_2 = "texture_crystal_3";
    public const string PREFAB_CRYSTAL_TEXTURE_NORMAL = "texture_crystal_1";
    //宝箱
    public const string PREFAB_TOWER_BOX = "prefab_tower_box";
    //传送阵
    public const string PREFAB_SCENE_START = "Effects_chuansongzhen";
    //弹药箱
    public const string PREFAB_AMMO = "prefab_Ammo";
    public const string PREFAB_ANNIE = "prefab_Annie";

    /// <summary>
    /// This mutable static has the same value as TOWER_MESH_POSTION_Z, but the two are independent,
    /// so changing one leaves the other as it is.
    /// </summary>
    public static float BASE_PARAM = 1.414f;

    // 塔在 y 轴距离
    public const float TOWER_POSTION_Y = 1.11f;
    // 树在 y 轴距离
    public const float NATURE_POSTION_Y = 0.1f;
    // 怪物在 y 轴距离
    public const float Enemy_POSTION_Y = 0f;
    // 塔网格的 y 轴距离
    public const float TOWER_MESH_POSTION_Y = 0.005f;
    //网格y
    public const float WG_POSTION_Y = TOWER_MESH_POSTION_Y;
    // 塔网格的 z 轴距离
    public const float TOWER_MESH_POSTION_Z = 1.414f;
    // 塔网格的 x 轴距离
    public const float TOWER_MESH_POSTION_X = 1f;
    // 可放建塔的检测碰撞区大小比例
    public const float COLLIDER_SIZE_X_Z = 1.867694f;
    //塔的碰撞区半径
    public const float COLLIDER_BASE_RADIUS = 1.9f;
    //塔碰撞区高度
    public const float COLLIDER_BASE_HEIGHT = 5.14f;
    //塔碰撞方向
    public const int COLLIDER_DIRECTION = 2;
    // 塔碰撞区大小比例
    public const float COLLIDE_BASE_SIZE = 2.13f;
    //子弹碰撞大小
    public const float BULLET_COLLIDER_SIZE_X = 0.05f;
    /// <summary>
    /// Together with the X and Z sizes, this makes the bullet collider a thin box: 0.05 across in x
    /// and z and 3.75 along y.
    /// </summary>
    public const float BULLET_COLLIDER_SIZE_Y = 3.75f;
    public const float BULLET_COLLIDER_SIZE_Z = 0.05f;
    //主界面按钮音效
    public const string VOICE_BUTTON = "button";
    //开始界面logo声音
    public const string VOICE_LOGO = "logo";
    // 主界面发射炮台
    public const string VOICE_SMOOTH = "smooth";
    // 主界面选中英雄
    public const string VOICE_SELECT = "select";
    // 主界面取消选中
    public const string VOICE_CANCEL = "cancel";
    // 开始游戏
    public const string VOICE_START = "start";
    // 战斗界面经验球
    public const string VOICE_EATING = "eatting";
    // 战斗界面金币
    public const string VOICE_RAISE = "raise";
    // 战斗界面升级
    public const string VOICE_LEVELUP = "levelup";
    // 战斗界面受到攻击
    public const string VOICE_DEAL = "deal";
    // 战斗界面BOSS出现
    public const string VOICE_NEWHERO = "newhero";
    // 战斗界面开始战斗
    public const string VOICE_FIGHT = "fight";
    // 地图界面创建塔
    public const string VOICE_CREATTOWER = "build";
    // 地图界面升级塔
    public const string VOICE_UPGRADE = "upgrade";
    // 地图界面拆塔
    public const string VOICE_REMOVE = "remove";
    // 地图界面不能建塔
    public const string VOICE_FORBID = "forbid";
    // 召唤插入大师界面出现
    public const string VOICE_APPEAR = "appear";
    // 召唤插入大师界面胜利
    public const string VOICE_WIN = "victory";
    // 召唤插入大师界面失败
    public const string VOICE_FAIL = "failure";

    //默认相机
    public static Camera SceneCamera;
    //UI相机
    public static Camera UICamera;
    //弹出UI相机
    public static Camera UIAddCamera;
    //特效相机
    public static Camera EffectCamera;

    /// <summary>
    /// All camera fields here start null and must be assigned before any code dereferences them.
    /// </summary>
    public static Camera LightCamera;

    public static Camera LookCamera;

    /// <summary>
    /// Static flags like these live for the whole app domain, so they keep their values across
    /// scene loads until code resets them.
    /// </summary>
    public static bool isStartGame_ = false;

    public static bool IsCreateTower_ = false;

    /// <summary>
    /// GetDeviceData reads this flag to choose the App_channel string.
    /// </summary>
    public static bool IsLoginNetEase = false;

    public static bool IsLoginSuccess = false;

    //增加 下载相关数据
    public static bool isDownloadOnePackage = false;
    public static int NetWorkType = 0;  //0：未知，1：wifi网络，2：2G或3G
    /// <summary>
    /// Account, session and device details start empty, except the device id, which has a fixed
    /// default. Nothing in this class sets them.
    /// </summary>
    public static string strAccoundid = string.Empty; //账号id
    public static string strSessionid = string.Empty; //sessionid
    public static string strUdid = "a67b5904403ea0de";            //设备唯一id
    public static string strIP = string.Empty;               //IP
    public static string strIpV6 = string.Empty;           //IPv6
    public static string strMACddr = string.Empty;          //MAC地址
    public static string strOSName = string.Empty;         //操作系统名称
    public static string strOSVer = string.Empty;              //操作系统版本
    public static string strDeviceModel = string.Empty;         //设备型号

    public static int iNation = 86;  //国家
    public static string App_channel = string.Empty;  //平台
    /// <summary>
    /// This version string is independent of the Vesion constant above; the two are not linked.
    /// </summary>
    public static string App_ver = "1.0";  //版本号

    /// <summary>
    /// These are plain flags; this class only stores them and does not itself change
    /// Time.timeScale.
    /// </summary>
    public static bool isPause = false;
    public static bool isSpeed = false;

    public static int ShopPanelIndex = 2;

    public const int MaxLevel = 60;
    /// <summary>
    /// MaxLifeTime is 10 * 60 = 600 and MaxEatTime is 5 * 60 = 300.
    /// </summary>
    public const int MaxLifeTime = 10 * 60;
    public const int MaxEatTime = 5 * 60;
    public const int MaxGetExp = 5;
    public const int AddCheckGold = 100;

    public const int NewbieGuide_Depth = 45;

    public const float TIME_SCALE_VALUE = 0.8f;

    public const float TOWER_SKILL_COOL_TIME = 5.0f;

    public static bool IsRegisterProduct = false;

    public const int SKILL_HERO_GOLD = 50;
    public const int maxLifeNum = 5;

    /// <summary>
    /// Kept as strings: as 14-digit numbers these ids would exceed the int range.
    /// </summary>
    public const string EN_Shop_Diamond1 = "30000824998215";
    public const string EN_Shop_Diamond2 = "30000824998201";
    public const string EN_Shop_Diamond3 = "30000824998202";
    public const string EN_Shop_Diamond4 = "30000824998203";
    public const string EN_Shop_Diamond5 = "30000824998204";
    public const string EN_Shop_Diamond6 = "30000824998205";

    //每个星级英雄碎片对应要20/50/100/150
    private static readonly int[] HeroDebris = new int[] { 20, 50, 100, 150 };

    /// <summary>
    /// Star levels 1 to 4 map to HeroDebris[0] to [3], so level 3 returns 100. Any other level,
    /// including 0, negatives and 5 or more, returns 0 instead of indexing outside the array.
    /// </summary>
    public static int GetHeroDebrisMax(int starLevel)
    {
        if (starLevel == 1)
            return HeroDebris[0];
        else if (starLevel == 2)
            return HeroDebris[1];
        else if (starLevel == 3)
            return HeroDebris[2];
        else if (starLevel == 4)
            return HeroDebris[3];
        else return 0;
    }
    /// <summary>
    /// 平台和版本数据
    /// </summary>
    public static void GetDeviceData()
    {
        // Only App_channel is set here: a fixed channel string when the login flag is true, an
        // empty string otherwise. The other device fields are left untouched.
        if (!CGlobleConfig.IsLoginNetEase)
        {
            CGlobleConfig.App_channel = string.Empty;

        }
        else
        {
            CGlobleConfig.App_channel = "zenvalor";
        }
    }

    /// <summary>
    ///获得真实坐标点
    /// </summary>
    public static Vector3 GetRealPoint(int index, bool Flag = true)
    {
        // true selects the cell centre, false the top-left corner of the cell.
        if (Flag)
        {
            return GetRealPoint(index, EAnchorType.Center);
        }
        return GetRealPoint(index, EAnchorType.TopLeft);
    }


    /// <summary>
    /// Splits index into column index % 13 and row index / 13 (integer division), then offsets from
    /// the grid origin. x grows by SCENE_ITEM_WIDTH per column and z shrinks by SCENE_ITEM_HEIGHT
    /// per row; each anchor adds none, half or a whole cell on top. y is always SCENE_START_Y.
    /// </summary>
    public static Vector3 GetRealPoint(int index, EAnchorType type)
    {
        // index is not range-checked: values past 90 keep going down past the seventh row, and
        // negative values give negative columns because C# % keeps the sign of the dividend.
        switch (type)
        {
            case EAnchorType.TopLeft:
                // Cell 0 returns (-11.5, SCENE_START_Y, 8.7), the grid origin itself.
                return new Vector3(SCENE_START_X + SCENE_ITEM_WIDTH * (index % 13), SCENE_START_Y, SCENE_START_Z - SCENE_ITEM_HEIGHT * (int)(index / 13));            //左上
            case EAnchorType.Top:
                return new Vector3(SCENE_START_X + SCENE_ITEM_WIDTH * (index % 13) + SCENE_ITEM_WIDTH * 0.5f, SCENE_START_Y, SCENE_START_Z - SCENE_ITEM_HEIGHT * (int)(index / 13));           //上
            case EAnchorType.TopRight:
                return new Vector3(SCENE_START_X + SCENE_ITEM_WIDTH * (index % 13) + SCENE_ITEM_WIDTH, SCENE_START_Y, SCENE_START_Z - SCENE_ITEM_HEIGHT * (int)(index / 13));      //右上
            case EAnchorType.CenterLeft:
                return new Vector3(SCENE_START_X + SCENE_ITEM_WIDTH * (index % 13), SCENE_START_Y, SCENE_START_Z - SCENE_ITEM_HEIGHT * (index / 13 + 0.5f));       //左中
            case EAnchorType.Center:
                // Example: index 15 is column 2, row 1, so x = -11.5 + 1.77 * 2 + 0.885 = -7.075
                // and z = 8.7 - 2.5 * 1.5 = 4.95.
                return new Vector3(SCENE_START_X + SCENE_ITEM_WIDTH * (index % 13) + SCENE_ITEM_WIDTH * 0.5f, SCENE_START_Y, SCENE_START_Z - SCENE_ITEM_HEIGHT * (index / 13 + 0.5f));          //中
            case EAnchorType.CenterRight:
                return new Vector3(SCENE_START_X + SCENE_ITEM_WIDTH * (index % 13) + SCENE_ITEM_WIDTH, SCENE_START_Y, SCENE_START_Z - SCENE_ITEM_HEIGHT * (index / 13 + 0.5f));     //右中
            case EAnchorType.BottomLeft:
                // Bottom anchors use row + 1, which is the top edge of the next row; index 0 gives
                // z = 8.7 - 2.5 = 6.2.
                return new Vector3(SCENE_START_X + SCENE_ITEM_WIDTH * (index % 13), SCENE_START_Y, SCENE_START_Z - SCENE_ITEM_HEIGHT * (int)(index / 13 + 1));      //左下
            case EAnchorType.Bottom:
                return new Vector3(SCENE_START_X + SCENE_ITEM_WIDTH * (index % 13) + SCENE_ITEM_WIDTH * 0.5f, SCENE_START_Y, SCENE_START_Z - SCENE_ITEM_HEIGHT * (int)(index / 13 + 1));          //下
            case EAnchorType.BottomRight:
                return new Vector3(SCENE_START_X + SCENE_ITEM_WIDTH * (index % 13) + SCENE_ITEM_WIDTH, SCENE_START_Y, SCENE_START_Z - SCENE_ITEM_HEIGHT * (int)(index / 13 + 1));     //右下
            default:
                return new Vector3(SCENE_START_X + SCENE_ITEM_WIDTH * (index % 13), SCENE_START_Y, SCENE_START_Z - SCENE_ITEM_HEIGHT * index / 13f);                                  //左上
        }
    }


    /// <summary>
    /// 强制转换格式
    /// </summary>
    public static T ChangeType<T>(object obj)
    {
        // default(T) serves only as a type probe: for T of int, float or bool it boxes 0, 0f or
        // false, so the matching is-test succeeds. For reference types it is null and all three
        // tests fail. T must match exactly, so long or double skip these branches.
        T t = default(T);
        int iCount = 0;
        float fValue = 0;
        bool bFlage = false;

        string Type = null;

        if (t is int)
        {
            // obj always goes through Convert.ToString, so the string "12" and the int 12 both
            // parse. A null obj becomes an empty string, fails to parse and throws.
            if (!int.TryParse(Convert.ToString(obj), out iCount))
                throw new Exception("转换int类型失败");
            t = (T)Convert.ChangeType(iCount, typeof(T));
            return t;
        }
        if (t is float)
        {
            // float.TryParse uses the current culture, so "1.5" can fail to parse where the
            // decimal separator is a comma.
            if (!float.TryParse(Convert.ToString(obj), out fValue))
                throw new Exception("转换float类型失败");
            t = (T)Convert.ChangeType(fValue, typeof(T));
            return t;
        }
        if (t is bool)
        {
            // bool.TryParse accepts only "true" or "false" in any letter case, with surrounding
            // whitespace allowed; "1" or "yes" throws.
            if (!bool.TryParse(Convert.ToString(obj), out bFlage))
                throw new Exception("转换bool类型失败");
            t = (T)Convert.ChangeType(bFlage, typeof(T));
            return t;
        }

        // Every other T, such as string, long or an enum, receives the string form through
        // Convert.ChangeType. That call throws for unconvertible text and for enum targets, and
        // the exception propagates unchanged.
        Type = Convert.ToString(obj);
        try
        {
            return (T)Convert.ChangeType(Type, typeof(T));
        }
        catch
        {
            throw;
        }
        return t;
    }

    /// <summary>
    /// 按下控件事件处理
    /// </summary>
    public static void OnPressHandleEvent(GameObject obj, bool press)
    {
        // Scales the object to 1.1 while it is pressed and back to exactly 1 on release, so any
        // earlier custom localScale is overwritten on both the press and the release.
        if (press)
        {
            obj.transform.localScale = Vector3.one * 1.1f;
        }
        else
        {
            obj.transform.localScale = Vector3.one;
        }
    }

    #region 动画函数
    /// <summary>
    /// 位移动画
    /// </summary>
    /// <param name="from">开始点</param>
    /// <param name="to">终点</param>
    /// <param name="duration">时间</param>
    /// <param name="delay">延迟</param>
    /// <param name="method">速度变化方式</param>
    /// <param name="style">效果</param>
    public static TweenPosition AddToweenPosition(GameObject obj, Vector3 from, Vector3 to, float duration, float delay, UITweener.Method method = UITweener.Method.Linear, UITweener.Style style = UITweener.Style.Once)
    {
        // Reuses an existing TweenPosition when there is one, so repeated calls reconfigure a
        // single component rather than stacking several. Returns null only when obj is null.
        if (obj != null)
        {
            TweenPosition tweenPosition = obj.GetComponent<TweenPosition>();

            if (tweenPosition == null)
            {
                tweenPosition = obj.AddComponent<TweenPosition>();
            }

            if (tweenPosition != null)
            {
                tweenPosition.from = from;
                tweenPosition.to = to;
                tweenPosition.method = method;
                tweenPosition.style = style;
                tweenPosition.duration = duration;
                tweenPosition.delay = delay;
                tweenPosition.enabled = true;
                return tweenPosition;
            }
        }
        return null;
    }

    /// <summary>
    /// 缩放动画
    /// </summary>
    /// <param name="from">开始点</param>
    /// <param name="to">终点</param>
    /// <param name="duration">时间</param>
    /// <param name="delay">延迟</param>
    /// <param name="method">速度变化方式</param>
    /// <param name="style">效果</param>
    public static TweenScale AddToweenScale(GameObject obj, Vector3 from, Vector3 to, float duration, float delay, UITweener.Method method = UITweener.Method.Linear, UITweener.Style style = UITweener.Style.Once)
    {
        if (obj != null)
        {
            TweenScale tweenSacle = obj.GetComponent<TweenScale>();

            if (tweenSacle == null)
            {
                tweenSacle = obj.AddComponent<TweenScale>();
            }

            if (tweenSacle != null)
            {
                // Unlike the position and rotation helpers, the found or just-added component is
                // destroyed and a fresh TweenScale is added and configured, so no setting from a
                // previous scale tween carries over.
                UnityEngine.GameObject.Destroy(tweenSacle);
                tweenSacle = obj.AddComponent<TweenScale>();
                tweenSacle.from = from;
                tweenSacle.to = to;
                tweenSacle.method = method;
                tweenSacle.style = style;
                tweenSacle.duration = duration;
                tweenSacle.delay = delay;
                tweenSacle.enabled = true;
                return tweenSacle;
            }
        }
        return null;
    }

    /// <summary>
    /// 旋转动画
    /// </summary>
    public static TweenRotation AddToweenRotation(GameObject obj, Vector3 from, Vector3 to, float duration, float delay, UITweener.Method method = UITweener.Method.Linear, UITweener.Style style = UITweener.Style.Once)
    {
        // Follows the same reuse pattern as AddToweenPosition: an existing TweenRotation is
        // reconfigured rather than a new one added.
        if (obj != null)
        {
            TweenRotation tweenSacle = obj.GetComponent<TweenRotation>();

            if (tweenSacle == null)
            {
                tweenSacle = obj.AddComponent<TweenRotation>();
            }

            if (tweenSacle != null)
            {
                tweenSacle.from = from;
                tweenSacle.to = to;
                tweenSacle.method = method;
                tweenSacle.style = style;
                tweenSacle.duration = duration;
                tweenSacle.delay = delay;
                tweenSacle.enabled = true;
                return tweenSacle;
            }
        }
        return null;
    }
    #endregion
}
