/*
 * Holds the string keys, int values and callback names that the platform kit and the game pass
 * between them, plus a product record used for payments. The keys cover settings given at
 * start-up, values read back after login, user-info fields, payment filters and callback methods.
 * The int constants are the values that some of those keys take. NtProduct pairs a game-side
 * product with its price, an exchange ratio and optional per-kit payment ids.
 */
using System.Collections.Generic;
using BrivoRix.Unity3d;

namespace BrivoRix.Unity3d
{
	public class ConstProp{
		//------------------------------------------------	
		// 初始化需要的配置数据 
		//------------------------------------------------		
		public const string SDK_NAME			= "SDK_NAME";
		public const string CPID 				= "CPID";
		public const string MERUHANT_ID 		= "MERUHANT_ID";
		public const string APP_URL_SCHEME	    = "APP_URL_SCHEME";
		public const string APP_NAME			= "APP_NAME";
		public const string APPID				= "APPID";
		public const string APP_KEY				= "APP_KEY";
		public const string APP_SECRET			= "APP_SECRET";
		public const string SERVER_ID			= "SERVER_ID";
		public const string SCR_ORIENTATION		= "SCR_ORIENTATION";
		/// <summary>
		/// These are the values for the SCR_ORIENTATION key. They run 1, 2, 4 and skip 3, so pass
		/// one of these constants rather than a counted number.
		/// </summary>
		public const int E_SO_PORTRAIT 			= 1;
		public const int E_SO_LANDSCAPE 		= 2;
		public const int E_SO_AUTO			 	= 4;
		public const string PAY_CB_URL			= "PAY_CB_URL";
		public const string PAY_CB_URL_DEBUG	= "PAY_CB_URL_DEBUG";
		public const string SDK_UPDATE_CHECK_STRICT	= "SDK_UPDATE_CHECK_STRICT";
		//------------------------------------------------
		// 获取的构造参数
		//------------------------------------------------
        public const string LOGIN_STAT = "LOGIN_STAT";
        /// <summary>
        /// This is the LOGIN_STAT value for nobody logged in. It is 0, the same number as
        /// AUTH_UNLOGIN further down.
        /// </summary>
        public const int E_LS_NOT_LOGIN = 0;
        public const string S_NOT_LOGIN_SESSION = "not_login";
        public const string INVALID_DEVICE_ID = "unknown_device";
        /// <summary>
        /// This is a float, like NtProduct.price, so the two compare without a cast.
        /// </summary>
        public const float C_MAX_PRICE = 10000;
        public const string INVALID_UID = "";
        /// <summary>
        /// PSEUDO_UID and INVALID_UID hold different text, so a test against one never matches the
        /// other.
        /// </summary>
        public const string PSEUDO_UID = "0";
        /// <summary>
        /// The key text is "UIN", not "UID", and FULL_UID's text is "FULL_UIN". A text search for
        /// these keys needs the UIN spelling.
        /// </summary>
        public const string UID = "UIN";
        public const string FULL_UID = "FULL_UIN";
        public const string DEVICE_ID = "DEVICE_ID";
        public const string USR_NAME = "USR_NAME";
        public const string SESSION = "SESSION";
        public const string GAME_UID = "GAME_UID";
        public const string GAME_NAME = "GAME_NAME";
        /// <summary>
        /// The MODE_ constants carry key text that begins with FEATURE_, so search by that prefix
        /// when looking for them as strings.
        /// </summary>
        public const string MODE_HAS_LOGOUT = "FEATURE_HAS_LOGOUT";
        public const string MODE_HAS_MANAGER = "FEATURE_HAS_MANAGER";
        public const string MODE_HAS_PAUSE_VIEW = "FEATURE_HAS_PAUSE_VIEW";
        public const string MODE_EXIT_VIEW = "FEATURE_EXIT_VIEW";

        /// <summary>
        /// These are the values for GAME_ENGINE. Unity is 1, between Cocos at 0 and Neox at 2.
        /// </summary>
        public const string GAME_ENGINE = "GAME_ENGINE";
        public const int ENGINE_COCOS = 0;
        public const int ENGINE_UNITY3D = 1;
        public const int ENGINE_NEOX = 2;

//------------------------------------------------
        // 编译条件
        //------------------------------------------------
        public const string ENABLE_EXLOGIN_GUEST = "ENABLE_EXLOGIN_GUEST";
        public const string ENABLE_EXLOGIN_WEIBO = "ENABLE_EXLOGIN_WEIBO";
        
        //------------------------------------------------
	    // UserInfoChange
	    public const string USERINFO_UID = "USERINFO_UID";
	    /// <summary>
	    /// In this group each key's text matches its constant name exactly, unlike UID and the
	    /// MODE_ keys above.
	    /// </summary>
	    public const string USERINFO_NAME = "USERINFO_NAME";
	    public const string USERINFO_GRADE = "USERINFO_GRADE";
	    public const string USERINFO_HOSTID = "USERINFO_HOSTID";
        public const string USERINFO_HOSTNAME = "USERINFO_HOSTNAME";
        public const string USERINFO_BALANCE = "USERINFO_BALANCE";
        public const string USERINFO_VIP = "USERINFO_VIP";
        public const string USERINFO_ORG = "USERINFO_ORG";
        public const string USERINFO_DATATYPE = "USERINFO_DATATYPE";
        public const string IS_ANTI_ADDICTION = "IS_ANTI_ADDICTION";
        public const string FORUM_URL = "FORUM_URL";
        public const string FORUM_TITLE = "FORUM_TITLE";
        public const string ORIGIN_GUEST_UID = "ORIGIN_GUEST_UID";
        //------------------------------------------------
        // 结账相关
        //------------------------------------------------
        public const string CURRENCY = "currency";
        /// <summary>
        /// The payment keys here, and splash_color below, use lower-case text while most keys above
        /// are upper case. Match the case exactly when reading or writing them.
        /// </summary>
        public const string RATE = "rate";
        public const string APP_DATA = "app_data";
	    
	    /// <summary>
	    /// 无网络登录场景或App创建时的背景色  参考值为: #33b5e5
	    /// </summary>
	    public const string SPLASH_COLOR	= "splash_color";
	    
	    //------------------------------------------------
	    // 悬浮窗
	    //------------------------------------------------
	    public const string FLOAT_BTN_POS			= "FLOAT_BTN_POS";
	    /// <summary>
	    /// These are the values for FLOAT_BTN_POS. 1 to 3 run down the left side from top to
	    /// bottom, 4 to 6 do the same on the right, and 7 and 8 are centre top and centre bottom.
	    /// </summary>
	    public const int FLOAT_BTN_POS_LEFT_TOP		= 1;
	    public const int FLOAT_BTN_POS_LEFT_CENTER	= 2;
	    public const int FLOAT_BTN_POS_LEFT_BOTTOM	= 3;
	    public const int FLOAT_BTN_POS_RIGHT_TOP	= 4;
	    public const int FLOAT_BTN_POS_RIGHT_CENTER	= 5;
	    public const int FLOAT_BTN_POS_RIGHT_BOTTOM	= 6;
	    public const int FLOAT_BTN_POS_CENTER_TOP	= 7;
	    public const int FLOAT_BTN_POS_CENTER_BOTTOM= 8;
	    public const string QUERY_RANK_LIMIT 		= "QUERY_RANK_LIMIT";
	    
	    //------------------------------------------------
	    // 支付过滤
	    //------------------------------------------------
	    public const string PAYTYPE = "PAYTYPE";
        public const string PAYCODE = "PAYCODE";

        //当游戏内部切换账号时，调用GameInnerSwitchUser之前回调该值为true
        public const string GAME_INNER_SWITCH_USER = "GAME_INNER_SWITCH_USER";

        public const string CPCODE = "CPCODE";

        //------------------------------------------------
        // SDK 角色功能
        //------------------------------------------------
        public const string CREATE_ROLE = "CREATE_ROLE";
	    
	    //------------------------------------------------
	    // SDK 登录状态
	    //------------------------------------------------
        public const int AUTH_UNLOGIN = 0;
        /// <summary>
        /// The login states are 0 for not logged in and 1 for a native login. The 0 matches
        /// E_LS_NOT_LOGIN.
        /// </summary>
        public const int AUTH_NATIVE = 1;
	    
	    //------------------------------------------------
	    // SDK 反射回调定义
	    //------------------------------------------------
        public const string CALLBACKTYPE_OnFinishInit       	= "OnFinishInit";
        /// <summary>
        /// Under the reflection heading these texts name the methods that receive callbacks, so
        /// each one must match its method name letter for letter.
        /// </summary>
        public const string CALLBACKTYPE_OnLoginDone        	= "OnLoginDone";
        /// <summary>
        /// Only this text starts with a lower-case o. Changing the case would stop it matching its
        /// receiver.
        /// </summary>
        public const string CALLBACKTYPE_OnLogoutDone       	= "onLogoutDone";
        public const string CALLBACKTYPE_OnLeaveSdk       		= "OnLeaveSdk";
        public const string CALLBACKTYPE_OnOrderCheck       	= "OnOrderCheck";
        public const string CALLBACKTYPE_OnContinue       		= "OnContinue";
        public const string CALLBACKTYPE_OnExitView       		= "OnExitView";
        public const string CALLBACKTYPE_OnQueryFriendList 		= "OnQueryFriendList";
        public const string CALLBACKTYPE_OnQueryAvailablesInvitees= "OnQueryAvailablesInvitees";
        public const string CALLBACKTYPE_OnQueryMyAccount       = "OnQueryMyAccount";
        public const string CALLBACKTYPE_OnApplyFriend       	= "OnApplyFriend";
        public const string CALLBACKTYPE_OnIsDarenUpdated       = "OnIsDarenUpdated";
        public const string CALLBACKTYPE_OnQueryRank       		= "OnQueryRank";
	    
	    //------------------------------------------------
	    // SDK 状态码定义
	    //------------------------------------------------
		public const int S_PREPARING  				= 0;
		/// <summary>
		/// The status codes skip 1 and 2. 3 is a kit check error, 4 means the GS check is running
		/// and 5 means it passed.
		/// </summary>
		public const int S_SDK_CHECK_ERR  			= 3;
		public const int S_GS_CHECKING    			= 4;
		public const int S_GS_CHECK_OK    			= 5;
		
		// SDK名称常量
		public const string SDK_NETEASE = "netease";
		/// <summary>
		/// These are kit name values. The sdkPids comment below says such names are the keys of
		/// that map.
		/// </summary>
		public const string SDK_YIXIN = "yixin";
	}
	
    //----------------------------------- 内部辅助类 -------------------------------------------//

	public class NtProduct{
	    public string id;	//游戏侧的商品id
	    public string name;
	    public float price;
        //汇率转化因子
        public int eRatio;
        //游戏侧商品id 与 sdk侧支付Id 的对应关系  dictionary中的key是sdkname value是sdk的支付id
        public Dictionary<string, string> sdkPids;
        
        //sdk可能要求的 支付渠道类型（ 标示了游戏商敲定的 支付方式）
        public string payChannel;
        
        /// <summary>
        /// This overload leaves sdkPids and payChannel null, so code that reads either must check
        /// for null.
        /// </summary>
        public NtProduct(string pId, string pName, float pPrice, int _eRatio){
            id = pId;
            name = pName;
            price = pPrice;
            eRatio = _eRatio;
        }
        
	    /// <summary>
	    /// This stores a reference to the caller's dictionary, not a copy, so later changes to that
	    /// dictionary show up here. payChannel is still left null.
	    /// </summary>
	    public NtProduct(string pId, string pName, float pPrice, int _eRatio, Dictionary<string, string> _sdkPids)
	    {
            id = pId;
	        name = pName;
	        price = pPrice;
            eRatio = _eRatio;
	        sdkPids = _sdkPids;
	    }
	}
	
}
