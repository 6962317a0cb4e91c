/**
 * 游戏日志系统： 
 * 激活记录
 * 创建角色记录
 * 登录记录
 * 注销记录
 * 充值记录
 * 元宝使用记录
 * 元宝获得记录
 * 副本记录
 * 获得成就记录
 * 获得每日任务记录
 * 获取宝石获得经验记录
 * 加点记录
 * 升级记录
 * 抽卡记录
 * 武将进化记录
 * 限时礼包
 * 
 **/

using System.Collections.Generic;
using UnityEngine;
using System;
using LitJson;

namespace Calratec
{
    /// <summary>
	/// 激活记录 存log
	/// </summary>
	public class CActivationLog
    {
        /// <summary>
        /// 激活时间
        /// </summary>
        public string active_time;
        /// <summary>
		/// 玩家登录IP
		/// </summary>
        public string ip;
        /// <summary>
		/// 玩家登录IPV6 地址	
		/// </summary>
        public string ipv6;
        /// <summary>
        /// 硬件型号
        /// </summary>
        public string device_model;
        /// <summary>
		/// 客户端操作系统名称
		/// </summary>
		public string os_name;
        /// <summary>
		/// 客户端操作系统版本
		/// </summary>
		public string os_ver;
        /// <summary>
		/// MAC地址
		/// </summary>
		public string mac_addr;
        /// <summary>
		/// 设备的唯一标识号
		/// </summary>
		public string udid;
        /// <summary>
		/// 国家信息
		/// </summary>
		public int nation;
        /// <summary>
		/// 渠道号
		/// </summary>
		public string app_channel;
        /// <summary>
		/// 游戏版本
		/// </summary>
		public string app_ver;

        public void ForTest()
        {
            active_time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            ip = CGlobleConfig.strIP;
            ipv6 = CGlobleConfig.strIpV6;
            device_model = CGlobleConfig.strDeviceModel;
            os_name = CGlobleConfig.strOSName;
            os_ver = CGlobleConfig.strOSVer;
            mac_addr = CGlobleConfig.strMACddr;
            udid = CGlobleConfig.strUdid;
            nation = CGlobleConfig.iNation;
            app_channel = CGlobleConfig.App_channel;
            app_ver = CGlobleConfig.App_ver;
        }
    }

    public class CCreateAccountLog
    {
       
        /// <summary>
		/// 玩家登录IP
		/// </summary>
        public string ip;
        /// <summary>
		/// 玩家登录IPV6 地址	
		/// </summary>
        public string ipv6;
        /// <summary>
        /// 硬件型号
        /// </summary>
        public string device_model;
        /// <summary>
		/// 客户端操作系统名称
		/// </summary>
		public string os_name;
        /// <summary>
		/// 客户端操作系统版本
		/// </summary>
		public string os_ver;
        /// <summary>
		/// MAC地址
		/// </summary>
		public string mac_addr;
        /// <summary>
		/// 设备的唯一标识号
		/// </summary>
		public string udid;
        /// <summary>
		/// 国家信息
		/// </summary>
		public int nation;
        /// <summary>
		/// 渠道号
		/// </summary>
		public string app_channel;
        /// <summary>
		/// 游戏版本
		/// </summary>
		public string app_ver;
        /// <summary>
        /// 新账号
        /// </summary>
        public string account_id;
        /// <summary>
        /// 旧账号
        /// </summary>
        public string old_accound_id;
        /// <summary>
        /// 创建时间
        /// </summary>
        public string create_time;
        public void ForTest(string aid, string old_aid)
        {
            ip = CGlobleConfig.strIP;
            ipv6 = CGlobleConfig.strIpV6;
            device_model = CGlobleConfig.strDeviceModel;
            os_name = CGlobleConfig.strOSName;
            os_ver = CGlobleConfig.strOSVer;
            mac_addr = CGlobleConfig.strMACddr;
            udid = CGlobleConfig.strUdid;
            nation = CGlobleConfig.iNation;
            app_channel = CGlobleConfig.App_channel;
            app_ver = CGlobleConfig.App_ver;
            account_id = aid;
            old_accound_id = old_aid;
            create_time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }

    /// <summary>
    /// 游戏行为Log
    /// </summary>
    public class CGameLogManager
    {
        public List<CLogItem> LogList;
        public CGameLogManager()
        {
            LogList = new List<CLogItem>();
        }

        /// <summary>
        /// 激活
        /// </summary>
        public void CreateActivationLog()
        {
            CActivationLog log = new CActivationLog();
            log.ForTest();
            CLogItem item=new CLogItem(log);
            AddLog(item);
        }
        /// <summary>
        /// 创建角色
        /// </summary>
        /// <param name="account_id"></param>
        /// <param name="old_account_id"></param>
        public void CreateCreateAccountLog(string account_id, string old_account_id)
        {
            CCreateAccountLog log = new CCreateAccountLog();
            log.ForTest(account_id, old_account_id);
            CLogItem item = new CLogItem(log);
            AddLog(item);
        }
        /// <summary>
        /// 登录Log
        /// </summary>
        public void CreateLoginRoleLog()
        {
            CLoginRoleLog log = new CLoginRoleLog();
            log.ForTest();
            CLogItem item = new CLogItem(log);
            AddLog(item);
        }

        /// <summary>
        /// 退出Log
        /// </summary>
        public void CreateLogOutRoleLog()
        {
            CLogoutRoleLog log = new CLogoutRoleLog();
            log.ForTest();
            CLogItem item = new CLogItem(log);
            AddLog(item);
        }
        /// <summary>
        /// 充值记录
        /// </summary>
        /// <param name="diamond"></param>
        public void CreatePrepaidLog(int diamond, int money_cash, string method, int paystate, string detail, string paychannel, string sn)
        {
            CPrepaidLog log = new CPrepaidLog();
            log.ForTest(diamond, money_cash, method, paystate, detail, paychannel, sn);
            CLogItem item = new CLogItem(log);
            AddLog(item);
            CreateAchievementDetailsLog(4, diamond);
        }

        /// <summary>
        /// 元宝使用记录
        /// </summary>
        /// <param name="reason"></param>
        /// <param name="cost_yuanbao"></param>
        /// <param name="free_yuanbao"></param>
        public void CreateYuanBaoUseLog(string reason, int cost_yuanbao, int free_yuanbao)
        {
            CYuanbaoUseLog log = new CYuanbaoUseLog();
            log.ForTest(reason, cost_yuanbao, free_yuanbao);
            CLogItem item = new CLogItem(log);
            AddLog(item);
        }
        /// <summary>
        /// 元宝获得记录
        /// </summary>
        /// <param name="reason"></param>
        /// <param name="details"></param>
        /// <param name="get_gold"></param>
        public void CreateYuanBaoGainLog(string reason, string details, int get_gold)
        {
            CYuanBaoGainLog log = new CYuanBaoGainLog();
            log.ForTest(reason, details, get_gold);
            CLogItem item = new CLogItem(log);
            AddLog(item);
            CreateAchievementDetailsLog(2, get_gold);
        }
        /// <summary>
        /// 守卫副本Log
        /// </summary>
        /// <param name="data"></param>
        public void CreateGuardLog(CBattleData data)
        {
            CSceneGuardLog log = new CSceneGuardLog();
            log.forTest(data);
            CLogItem item = new CLogItem(log);
            AddLog(item);
            CreateAchievementDetailsLog(data);
            CreateResourceChangeLog(11, string.Empty, "[]", 1, 0, JsonMapper.ToJson(data.GetGoodsList), string.Empty);
            CreateYuanBaoUseLog("Guard", data.cost_yuanbao, data.cost_free_yuanabo);
            CreateYuanBaoGainLog("Guard", string.Empty, data.get_free_yuanbao);
            CreateYuanBaoGainLog("ExtraTask", string.Empty, data.get_task_yuanbao);
        }
        /// <summary>
        /// 资源增加Log
        /// type=0 卖卡获得资源
        /// type=1 购买体力 获得资源
        /// type=2 体力回复  要消耗道具
        /// type=3 周登陆
        /// type=4 周认证
        /// type=5 成就
        /// type=6 日常任务
        /// type=7  礼包
        /// type=8 邮箱
        /// type=9 副本奖励
        /// type=10 锻造获得资源
        /// type=11 守卫副本获得
        /// type=12 宝石获得
        /// type=13 限时礼包获得
        /// type=14 抽卡
         /// type=15 GM后台
        /// </summary>
        /// <param name="type"></param>
        /// <param name="des"></param>
        /// <param name="costitem"></param>
        /// <param name="costlife"></param>
        /// <param name="getlife"></param>
        /// <param name="getitem"></param>
        /// <param name="heroid"></param>
        public void CreateResourceChangeLog(int type, string des, string costitem, int costlife, int getlife, string getitem, string heroid = "")
        {
            CResourceChangeLog log = new CResourceChangeLog();
            string reason = string.Empty;
            switch (type)
            {
                case 0:
                    reason = "Sell";
                    break;
                case 1:
                    reason = "BuyStamina";
                    break;
                case 2:
                    reason = "ReStamina";
                    break;
                case 3:
                    reason = "WeekLogin";
                    break;
                case 4:
                    reason = "BuWeekLogin";
                    break;
                case 5:
                    reason = "Achievement";
                    break;
                case 6:
                    reason = "DailyTask";
                    break;
                case 7:
                    reason = "Gife";
                    break;
                case 8:
                    reason = "Mail";
                    break;
                case 9:
                    reason = "Dungeon";
                    break;
                case 10:
                    reason = "HeroCraft";
                    break;
                case 11:
                    reason = "Guard";
                    break;
                case 12:
                    reason = "Feed";
                    break;
                case 13:
                    reason = "LimitBuy";
                    break;
                case 14:
                    reason = "DrawCard";
                    break;
                case 15:
                    reason = "GM";
                    break;
                case 16:
                    reason = "Evolution";
                    break;
                case 17:
                    reason = "DailyDungeon";
                    break;
                default:
                    reason = "System";
                    break;
            }
            log.ForTest(reason, des, costitem, costlife, getlife, getitem, heroid);
            CLogItem item = new CLogItem(log);
            AddLog(item);
        }
        
        /// <summary>
        /// 记录获得成就Log
        /// </summary>
        /// <param name="achievementid"></param>
        public void CreateAchievementCompleteLog(int achievementid)
        {
            CAchievementLog log = new CAchievementLog();
            log.ForTest(achievementid, 1);
            CLogItem item = new CLogItem(log);
            AddLog(item);
        }
        /// <summary>
        /// 记录日常任务Log
        /// </summary>
        /// <param name="dailytaskid"></param>
        public void CreateDailyTaskCompleteLog(int dailytaskid)
        {
            CDailyTaskLog log = new CDailyTaskLog();
            log.ForTest(dailytaskid, 1); 
            CLogItem item = new CLogItem(log);
            AddLog(item);
        }
        /// <summary>
        /// 获得宝石Log
        /// </summary>
        /// <param name="baoshi"></param>
        public void CreateFeedCompleteLog(int baoshi)
        {
            CFeedLog log = new CFeedLog();
            log.ForTest(baoshi);
            CLogItem item = new CLogItem(log);
            AddLog(item);
        }

        /// <summary>
        /// 加点Log
        /// </summary>
        /// <param name="adddetails"></param>
        /// <param name="costpoint"></param>
        public void CreateAddPointCompletLog(string adddetails, int costpoint, int isreset = 0)
        {
            CAddPointLog log = new CAddPointLog();
            log.ForTest(adddetails, costpoint, isreset);
            CLogItem item = new CLogItem(log);
            AddLog(item);
        }
        public void CreateDrawCardLog(int type)
        {
            CDrawCardLog log = new CDrawCardLog();
            log.ForTest(type);
            CLogItem item = new CLogItem(log);
            AddLog(item);
        }

        public void CreateGetMailCompleteLog(int mailid)
        {
            CMailDataLog log = new CMailDataLog();
            log.ForTest(mailid);
            CLogItem item = new CLogItem(log);
            AddLog(item);
        }
        /// <summary>
        /// 升级Log
        /// </summary>
        /// <param name="addlevel"></param>
        /// <param name="point_num"></param>
        /// <param name="baoshi"></param>
        /// <param name="exp"></param>
        public void CreateLevelUpLog(int addlevel, int point_num, int baoshi, int exp)
        {
            CLevelUpLog log = new CLevelUpLog();
            log.ForTest(addlevel, point_num, baoshi, exp);
            CLogItem item = new CLogItem(log);
            AddLog(item);
        }
        /// <summary>
        /// 成就数据统计
        /// </summary>
        /// <param name="type"> 0 升级
        ///                     1  通过副本
        ///                     2 元宝使用记录
        ///                     3 获得体力上限
        ///                     4 充值
        ///                     5进化次数 
        ///                     6 已拥有英雄
        ///                     7 八戒等级
        ///                     8  所有英雄等级4级以上
        ///                     9  购买限时礼包
        ///                     10 获取宝石经验
        /// </param>
        /// <param name="num">对数据进行修改的参数</param>
        public void CreateAchievementDetailsLog(int type, int num)
        {
            CAchievementDetailLog log = new CAchievementDetailLog();
            log.ForTest(type, num);
            CLogItem item = new CLogItem(log);
            AddLog(item);
        }
        /// <summary>
        /// 通过副本成就数据统计
        /// </summary>
        /// <param name="data">副本数据作为参数</param>
        public void CreateAchievementDetailsLog(CBattleData data)
        {
            CAchievementDetailLog log = new CAchievementDetailLog();
            log.ForTest(1, data);
            CLogItem item = new CLogItem(log);
            AddLog(item);

        }
        /// <summary>
        /// 限时礼包Log
        /// </summary>
        /// <param name="id"></param>
        public void CreateLimitBuyLog(int id)
        {
            CLimitBuyLog log = new CLimitBuyLog();
            log.ForTest(id);
            CLogItem item = new CLogItem(log);
            AddLog(item);
        }
        /// <summary>
        /// 记录获得宝石而得到经验的行为
        /// </summary>
        /// <param name="baoshi"></param>
        /// <param name="exp"></param>
        public void CreateDigestionLog(int baoshi, int exp)
        {
            CDigestionLog log = new CDigestionLog();
            log.ForTest(baoshi, exp);
            CLogItem item = new CLogItem(log);
            AddLog(item);
        }
        /// <summary>
        /// 武将进化行为
        /// </summary>
        /// <param name="heroid"></param>
        /// <param name="itemid"></param>
        /// <param name="star"></param>
        public void CreateEvolutionLog(int heroid, int itemid, int star)
        {
            CEvolutionLog log = new CEvolutionLog();
            log.ForTest(heroid, itemid, star);
            CLogItem item = new CLogItem(log);
            AddLog(item);
        }
        public void AddLog(CLogItem item)
        {
            LogList.Add(item);
        }
    }
   
    /// <summary>
    /// 登录游戏记录
    /// </summary>
    public class CLoginRoleLog
    {
        /// <summary>
        /// 玩家IP
        /// </summary>
        public string ip;
        /// <summary>
        /// IPV6
        /// </summary>
        public string ipv6;
        /// <summary>
        /// 设备信息
        /// </summary>
        public string device_model;
        /// <summary>
        /// 设备高
        /// </summary>
        public int device_height;
        /// <summary>
        /// 设备宽
        /// </summary>
        public int device_width;
        /// <summary>
        /// 操作系统名称
        /// </summary>
        public string os_name;
        /// <summary>
        /// 操作系统版本
        /// </summary>
        public string os_ver;
        /// <summary>
        /// MAC地址
        /// </summary>
        public string mac_addr;
        /// <summary>
        /// 设备唯一标识
        /// </summary>
        public string udid;
        /// <summary>
        /// 国家
        /// </summary>
        public int nation;
        /// <summary>
        /// 设备运营商
        /// </summary>
        public string isp;
        /// <summary>
        /// 设备网络状况
        /// </summary>
        public string network;
        /// <summary>
        /// 渠道
        /// </summary>
        public string app_channel;
        /// <summary>
        /// 当前游戏版本
        /// </summary>
        public string app_ver;
        /// <summary>
        /// 角色的账号
        /// </summary>
        public string account_id;
        /// <summary>
        /// 角色的旧账号
        /// </summary>
        public string old_accountid;
        /// <summary>
        /// 角色创建时间
        /// </summary>
        public string create_time;
        /// <summary>
        /// 登陆时间
        /// </summary>
        public string login_time;
        public void ForTest()
        {
            ip = CGlobleConfig.strIP;
            ipv6 = CGlobleConfig.strIpV6;
            device_model = CGlobleConfig.strDeviceModel;
            os_name = CGlobleConfig.strOSName;
            os_ver = CGlobleConfig.strOSVer;
            mac_addr = CGlobleConfig.strMACddr;
            udid = CGlobleConfig.strUdid;
            nation = CGlobleConfig.iNation;
            app_channel = CGlobleConfig.App_channel;
            app_ver = CGlobleConfig.App_ver;
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id;
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id;
            create_time = CGameData.Instance().GetPlayerDeviceData().CreateTime;
            login_time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }

    /// <summary>
    /// 退出游戏Log
    /// </summary>
    public class CLogoutRoleLog
    {
        /// <summary>
        /// 玩家IP
        /// </summary>
        public string ip;
        /// <summary>
        /// IPV6
        /// </summary>
        public string ipv6;
        /// <summary>
        /// 设备信息
        /// </summary>
        public string device_model;
        /// <summary>
        /// 设备高
        /// </summary>
        public int device_height;
        /// <summary>
        /// 设备宽
        /// </summary>
        public int device_width;
        /// <summary>
        /// 操作系统名称
        /// </summary>
        public string os_name;
        /// <summary>
        /// 操作系统版本
        /// </summary>
        public string os_ver;
        /// <summary>
        /// MAC地址
        /// </summary>
        public string mac_addr;
        /// <summary>
        /// 设备唯一标识
        /// </summary>
        public string udid;
        /// <summary>
        /// 国家
        /// </summary>
        public int nation;
        /// <summary>
        /// 设备运营商
        /// </summary>
        public string isp;
        /// <summary>
        /// 设备网络状况
        /// </summary>
        public string network;
        /// <summary>
        /// 渠道
        /// </summary>
        public string app_channel;
        /// <summary>
        /// 当前游戏版本
        /// </summary>
        public string app_ver;
        /// <summary>
        /// 角色的账号
        /// </summary>
        public string account_id;
        /// <summary>
        /// 角色的旧账号
        /// </summary>
        public string old_accountid;
        /// <summary>
        /// 角色创建时间
        /// </summary>
        public string create_time;
        /// <summary>
        /// 退出时角色的等级
        /// </summary>
        public int role_level;
        /// <summary>
        /// 退出时间
        /// </summary>
        public string logout_time;
        /// <summary>
        /// 退出时拥有的武将
        /// </summary>
        public string hero_list;
        public void ForTest()
        {
            ip = CGlobleConfig.strIP;
            ipv6 = CGlobleConfig.strIpV6;
            device_model = CGlobleConfig.strDeviceModel;
            os_name = CGlobleConfig.strOSName;
            os_ver = CGlobleConfig.strOSVer;
            mac_addr = CGlobleConfig.strMACddr;
            udid = CGlobleConfig.strUdid;
            nation = CGlobleConfig.iNation;
            app_channel = CGlobleConfig.App_channel;
            app_ver = CGlobleConfig.App_ver;
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id;
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id;
            create_time = CGameData.Instance().GetPlayerDeviceData().CreateTime;
            role_level = CGameData.Instance().GetCrystalData().Level;
            hero_list = JsonMapper.ToJson(CGameData.Instance().GetHaveTowerList());
            logout_time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }

    /// <summary>
    /// 充值log
    /// </summary>
    public class CPrepaidLog
    {
        /// <summary>
        /// 新账号
        /// </summary>
        public string account_id;
        /// <summary>
        /// 旧账号
        /// </summary>
        public string old_accountid;
        /// <summary>
        /// 渠道
        /// </summary>
        public string app_channel;
        /// <summary>
        /// Mac地址
        /// </summary>
        public string mac_addr;
        /// <summary>
        /// 设备唯一标识
        /// </summary>
        public string udid;
        /// <summary>
        /// 支付渠道
        /// </summary>
        public string pay_channel;
        /// <summary>
        /// 充值获得元宝（收费）
        /// </summary>
        public int yuanbao;
        /// <summary>
        /// 额外奖励元宝（非收费）
        /// </summary>
        public int free_yuanbao;
        /// <summary>
        /// 消费金额
        /// </summary>
        public float cash;
        /// <summary>
        /// 充值后剩余元宝（收费）
        /// </summary>
        public int left_yuanbao;
        /// <summary>
        /// 充值后剩余元宝（非收费）
        /// </summary>
        public int left_free_yuanbao;
        /// <summary>
        /// 充值时间
        /// </summary>
        public System.DateTime pay_time;
        /// <summary>
        /// 充值方式
        /// </summary>
        public string pay_method;
        /// <summary>
        /// 消费计费点ID
        /// </summary>
        public string sn;
        /// <summary>
        /// 充值描述
        /// </summary>
        public string prepaid_detail;
        /// <summary>
        /// 充值结果状态
        /// </summary>
        public int pay_state;
        /// <summary>
        /// 当前进度
        /// </summary>
        public int winlevel;
        public void ForTest(int diamond, int money_cash, string method, int paystate, string detail, string paychannel, string _sn)
        {
            mac_addr = CGlobleConfig.strMACddr;
            udid = CGlobleConfig.strUdid;
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
            pay_channel = paychannel;
            yuanbao = diamond;
            free_yuanbao = 0;
            cash = money_cash;
            left_yuanbao = CGameData.Instance().BuyDiamond;
            left_free_yuanbao = CGameData.Instance().FreeDiamond;
            pay_time = System.DateTime.Now;
            pay_method = method;
            sn = _sn;
            prepaid_detail = detail;
            pay_state = paystate;
            winlevel = CGameData.Instance().GetSceneProgress().WinLevel;
        }
    }

    /// <summary>
    /// 商城购买
    /// </summary>
    public class CItemBuyLog
    {
        /// <summary>
        /// 账号id
        /// </summary>
        public string account_id;
        /// <summary>
        /// 旧账号id
        /// </summary>
        public string old_accountid;
        /// <summary>
        /// 渠道
        /// </summary>
        public string app_channel;
        /// <summary>
        /// 角色等级
        /// </summary>
        public int role_level;
        /// <summary>
        /// 设备mac地址
        /// </summary>
        public string mac_addr;
        /// <summary>
        /// 设备号
        /// </summary>
        public string udid;
        /// <summary>
        /// 物品id
        /// </summary>
        public string item_id;
        /// <summary>
        /// 物品类型
        /// </summary>
        public string item_type;
        /// <summary>
        /// 购买时间
        /// </summary>
        public string buy_time;
        /// <summary>
        /// 物品数量
        /// </summary>
        public int count;
        /// <summary>
        /// 原价
        /// </summary>
        public int price;
        /// <summary>
        /// 收费货币总额
        /// </summary>
        public int yuanbao;
        /// <summary>
        /// 免费货币总额
        /// </summary>
        public int free_yuanbao;
        /// <summary>
        /// 购买后剩余的收费货币总额
        /// </summary>
        public int left_yuanbao;
        /// <summary>
        /// 购买后剩余的免费货币总额
        /// </summary>
        public int left_free_yuanbao;
        public void ForTest(string id, string type, int cost_yuanbao, int number, int buy_price)
        {
            mac_addr = CGlobleConfig.strMACddr;
            udid = CGlobleConfig.strUdid;
            app_channel = CGlobleConfig.App_channel;
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
            role_level = CGameData.Instance().GetCrystalData().Level;
            item_id=id;
            item_type=type;
            yuanbao=cost_yuanbao;
            count=number;
            buy_time=System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            price=buy_price;
            free_yuanbao=0;
            left_yuanbao = CGameData.Instance().BuyDiamond;
            left_free_yuanbao = CGameData.Instance().FreeDiamond;
        }
    }

    /// <summary>
    /// 元宝消耗记录
    /// </summary>
    public class CYuanbaoUseLog
    {
        /// <summary>
		/// 账号id
		/// </summary>
        public string account_id;
        /// <summary>
        /// 旧账号id
        /// </summary>
        public string old_accountid;
        /// <summary>
        /// 角色等级 
        /// </summary>
        public int role_level;
        /// <summary>
        /// 消耗元宝的原因
        /// </summary>
        public string reason;
        /// <summary>
        /// 消耗收费元宝加和
        /// </summary>
        public int yuanbao;
        /// <summary>
        /// 消耗非收费元宝加和
        /// </summary>
        public int free_yuanbao;
        /// <summary>
        /// 用元宝后剩余收费元宝总额
        /// </summary>
        public int left_yuanbao;
        /// <summary>
        /// 用元宝后剩余的非收费元宝总额
        /// </summary>
        public int left_free_yuanbao;
        public void ForTest(string str_reason, int coust_yuanbao, int freeyuanbao)
        {
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
            role_level = CGameData.Instance().GetCrystalData().Level;
            reason = str_reason;
            yuanbao = coust_yuanbao;
            free_yuanbao = freeyuanbao;
            left_yuanbao = CGameData.Instance().BuyDiamond;
            left_free_yuanbao = CGameData.Instance().FreeDiamond;

        }
    }
    /// <summary>
    /// 元宝获得记录
    /// </summary>
    public class CYuanBaoGainLog
    {
        /// <summary>
        /// 账号id
        /// </summary>
        public string account_id;
        /// <summary>
        /// 旧账号id
        /// </summary>
        public string old_accountid;
        /// <summary>
        /// 元宝获得原因
        /// </summary>
        public string reason;
        /// <summary>
        /// 元宝获得详情
        /// </summary>
        public string details;
        /// <summary>
        /// 非收费加和
        /// </summary>
        public int free_yuanbao;
        /// <summary>
        /// 获得元宝后剩余收费总额
        /// </summary>
        public int left_yuanbao;
        /// <summary>
        /// 获得元宝后剩余非收费总额
        /// </summary>
        public int left_free_yuanbao;

        public void ForTest(string str_reason, string detail, int get_gold)
        {
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
            reason = str_reason;
            details = detail;
            free_yuanbao = get_gold;
            left_yuanbao = CGameData.Instance().BuyDiamond;
            left_free_yuanbao = CGameData.Instance().FreeDiamond;
        }

    }
    /// <summary>
    /// 守卫副本log
    /// </summary>
    public class CSceneGuardLog
    {
        /// <summary>
		/// 账号id
		/// </summary>
        public string account_id;
        /// <summary>
        /// 旧账号id
        /// </summary>
        public string old_accountid;
        /// <summary>
        /// 副本ID
        /// </summary>
        public int customs_id;
        /// <summary>
        /// 副本评级
        /// </summary>
        public int customs_star;
        /// <summary>
        /// 战斗结束状态
        /// </summary>
        public int end_state;
        /// <summary>
        /// 副本额外任务
        /// </summary>
        public List<int> extra_task;
        /// <summary>
        /// 使用的技能
        /// </summary>
        public string hero_skill_account;
        /// <summary>
        /// 副本作战武将Json信息
        /// </summary>
        public string heromessage;
        /// <summary>
        /// 副本时长
        /// </summary>
        public int duration;
        /// <summary>
        /// 副本buy_pantao
        /// </summary>
        public int buy_pantao;
        /// <summary>
        /// 副本最大伤害
        /// </summary>
        public int max_harm;
        public void forTest(CBattleData data)
        {
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
            end_state = data.end_state;
            extra_task = new List<int>();
            for (int i = 0; i < data.extra_task.Length; i++)
            {
                extra_task.Add(data.extra_task[i]);
            }
            hero_skill_account = JsonMapper.ToJson(data.hero_skill_account);
            heromessage = JsonMapper.ToJson(data.heroinfomation);
            customs_id = data.customs_id;
            customs_star = data.customs_star;
            end_state = data.end_state;
            buy_pantao = data.pantao.buy_pantao;
            max_harm = data.MaxAttackValue;
        }
    }
    /// <summary>
    /// 资源增加Log
    /// </summary>
    public class CResourceChangeLog
    {
        /// <summary>
		/// 账号id
		/// </summary>
        public string account_id;
        /// <summary>
        /// 旧账号id
        /// </summary>
        public string old_accountid;

        public string reason;

        public string details;

        public string cost_item;

        public int cost_stamina;

        public int stamina;

        public string get_item;

        public string get_hero;
        public void ForTest(string reson, string des, string costitem, int costlife, int getlife, string getitem, string heroid)
        {

            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
            reason = reson;
            details = des;
            cost_item = costitem;
            cost_stamina = costlife;
            stamina = getlife;
            get_item = getitem;
            get_hero = heroid;
        }
    }
    /// <summary>
    /// 卖道具的Log
    /// </summary>
    public class CSellGoods
    {
        public int item_id;
        public int item_num;
    }
    /// <summary>
    /// 成就完成Log
    /// </summary>
    public class CAchievementLog
    {
        /// <summary>
		/// 账号id
		/// </summary>
        public string account_id;
        /// <summary>
        /// 旧账号id
        /// </summary>
        public string old_accountid;
        public int Achievement_id;
        public int is_get;
        public void ForTest(int achievementid, int get = 1)
        {
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
            Achievement_id = achievementid;
            is_get = get;
        }

    }
    /// <summary>
    /// 日常任务Log
    /// </summary>
    public class CDailyTaskLog
    {
        /// <summary>
		/// 账号id
		/// </summary>
        public string account_id;
        /// <summary>
        /// 旧账号id
        /// </summary>
        public string old_accountid;
        public int DailyTask_id;
        public int is_get;
        public void ForTest(int task_id, int get = 1)
        {
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
            DailyTask_id = task_id;
            is_get = get;
        }

    }
    /// <summary>
    /// 获得宝石的Log
    /// </summary>
    public class CFeedLog
    {
        /// <summary>
		/// 账号id
		/// </summary>
        public string account_id;
        /// <summary>
        /// 旧账号id
        /// </summary>
        public string old_accountid;
        public int add_baoshi;
        public void ForTest(int baoshi)
        {
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
            add_baoshi = baoshi;
        }

    }
    /// <summary>
    /// 加点Log
    /// </summary>
    public class CAddPointLog
    {
        /// <summary>
        /// 账号id
        /// </summary>
        public string account_id;
        /// <summary>
        /// 旧账号id
        /// </summary>
        public string old_accountid;
        public int RePoint;
        public string Point_dict;
        public int Point_cost;
        public void ForTest(string addpoint, int costpoint, int isreset = 0)
        {
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
            RePoint = isreset;
            Point_dict = addpoint;
            Point_cost = costpoint;
        }

    }
    /// <summary>
    /// 加点数据Log
    /// </summary>
    public class CAddPoint
    {
        public int Point_id;
        public int Point_num;
    }

    /// <summary>
    /// 抽卡log
    /// </summary>
    public class CDrawCardLog
    {
        /// <summary>
        /// 账号id
        /// </summary>
        public string account_id;
        /// <summary>
        /// 旧账号id
        /// </summary>
        public string old_accountid;
        /// <summary>
        /// 抽卡消耗类型
        /// </summary>
        public int type;
        public void ForTest(int i_type)
        {
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
            type = i_type;
        }
    }
}
