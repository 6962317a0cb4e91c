/*
 * Turns one incoming server message body into a typed protobuf-net object, chosen by an integer
 * command code, and wraps it with that command's name in a ProtobufCommand. Transform casts the
 * code to ENetWorkCommand and walks a chain of equality tests. The first matching branch
 * deserializes the whole stream as that command's message type, logs it and returns. Many logging
 * commands share the LogMsg type, so the command name is what tells them apart. A code that
 * matches no branch yields a ProtobufCommand carrying -1 in place of a message.
 */
using System.IO;
using Sellelio.Unity;
using Sellelio.Unity.Net.Client;
using ProtoBuf;
using LitJson;
using pb_message;
//解码将Stream解码为SysSERVO 
public class CProtoBufferDecode : ProtobufTransform
{
	/// <summary>
	/// Holds no fields, so one instance can decode any number of messages and calls share no state.
	/// </summary>
	public CProtoBufferDecode ()
	{
	}
	
	/// <summary>
	/// The returned command's name is always eOutCommand.ToString(). For a defined member this is
	/// its identifier, such as "EN_NW_LOGIN". For a number with no matching member it is the
	/// digits, so 9999 gives "9999". Protobuf-net's Deserialize reads from the stream's current
	/// position to its end, so the stream should hold exactly one message body.
	/// </summary>
	public Sellelio.Unity.Net.Client.ICommand Transform(int hashcodeCommand, Stream stream)
	{
		// An enum cast never checks its input. An undefined code becomes an enum value that
		// matches no branch and ends in the -1 result below.
		ENetWorkCommand eOutCommand = (ENetWorkCommand)(hashcodeCommand);
		// Logs every command before decoding, including ones that end in the -1 result, so the log
		// shows what arrived even when decoding throws.
		UnityEngine.Debug.Log ("Command==" + eOutCommand);

		// Server errors come back under their own command, with an ErrorMsg body instead of the
		// reply the client expected.
		if (eOutCommand == ENetWorkCommand.EN_NW_ERROR)
		{
			// Nothing here catches exceptions, so a truncated or malformed body thrown by the
			// serializer reaches whoever called Transform.
			ErrorMsg vo = ProtoBuf.Serializer.Deserialize<ErrorMsg>(stream);
			// Logs the msg and code fields next to the object, since the object's default string
			// form may not show its contents.
			UnityEngine.Debug.Log("接受SysResVO:"+vo+"   "+vo.msg+"   "+vo.code);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_LOGIN)
		{
			// Login and register (below) both decode to Player, so a listener can tell them apart
			// only by the command name.
			Player vo = ProtoBuf.Serializer.Deserialize<Player>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_LOG_INSTALL)
		{
			// This and every following EN_NW_LOG_* branch up to the cheat entry are the same apart
			// from the enum value. Each decodes LogMsg and logs the command name, because the
			// payload type alone cannot show which log event it was.
			LogMsg ui = ProtoBuf.Serializer.Deserialize<LogMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui+"Command =  "+eOutCommand.ToString());
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_LOG_ACTIVATION)
		{
			LogMsg ui = ProtoBuf.Serializer.Deserialize<LogMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui+"Command =  "+eOutCommand.ToString());
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_REGISTER)
		{
			// Same payload as login, which lets one Player handler serve both replies when it keys
			// on the name.
			Player vo = ProtoBuf.Serializer.Deserialize<Player>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_LOG_USER_LOGIN)
		{
			LogMsg ui = ProtoBuf.Serializer.Deserialize<LogMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui+"Command =  "+eOutCommand.ToString());
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_LOG_USER_LOGOUT)
		{
			LogMsg ui = ProtoBuf.Serializer.Deserialize<LogMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui+"Command =  "+eOutCommand.ToString());
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_LOG_PREPAID_LOG)
		{
			LogMsg ui = ProtoBuf.Serializer.Deserialize<LogMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui+"Command =  "+eOutCommand.ToString());
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_LOG_USE_YUANBAO)
		{
			LogMsg ui = ProtoBuf.Serializer.Deserialize<LogMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui+"Command =  "+eOutCommand.ToString());
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_LOG_GAIN_YUANBAO)
		{
			LogMsg ui = ProtoBuf.Serializer.Deserialize<LogMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui+"Command =  "+eOutCommand.ToString());
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_LOG_GUARD)
		{
			LogMsg ui = ProtoBuf.Serializer.Deserialize<LogMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui+"Command =  "+eOutCommand.ToString());
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_LOG_RESOURCE_CHANGE)
		{
			LogMsg ui = ProtoBuf.Serializer.Deserialize<LogMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui+"Command =  "+eOutCommand.ToString());
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_LOG_ACHIEVEMENT)
		{
			LogMsg ui = ProtoBuf.Serializer.Deserialize<LogMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui+"Command =  "+eOutCommand.ToString());
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_LOG_DAILY_TASK_LOG)
		{
			LogMsg ui = ProtoBuf.Serializer.Deserialize<LogMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui+"Command =  "+eOutCommand.ToString());
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_LOG_FEED)
		{
			LogMsg ui = ProtoBuf.Serializer.Deserialize<LogMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui+"Command =  "+eOutCommand.ToString());
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_LOG_ADD_POINT)
		{
			LogMsg ui = ProtoBuf.Serializer.Deserialize<LogMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui+"Command =  "+eOutCommand.ToString());
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_LOG_CARD)
		{
			LogMsg ui = ProtoBuf.Serializer.Deserialize<LogMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui+"Command =  "+eOutCommand.ToString());
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_LOG_GET_MAIL)
		{
			LogMsg ui = ProtoBuf.Serializer.Deserialize<LogMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui+"Command =  "+eOutCommand.ToString());
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_LOG_LEVEL_UP)
		{
			LogMsg ui = ProtoBuf.Serializer.Deserialize<LogMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui+"Command =  "+eOutCommand.ToString());
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_LOG_GET_ACHIEVEMENT_DETAIL)
		{
			LogMsg ui = ProtoBuf.Serializer.Deserialize<LogMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui+"Command =  "+eOutCommand.ToString());
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_LOG_LIMIT_BUY)
		{
			LogMsg ui = ProtoBuf.Serializer.Deserialize<LogMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui+"Command =  "+eOutCommand.ToString());
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_LOG_DIGESTION)
		{
			LogMsg ui = ProtoBuf.Serializer.Deserialize<LogMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui+"Command =  "+eOutCommand.ToString());
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_LOG_CHEAT)
		{
			LogMsg ui = ProtoBuf.Serializer.Deserialize<LogMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui+"Command =  "+eOutCommand.ToString());
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_CHECK_USER)
		{
			// The user-check reply has its own message type, CheckUserMsg, and does not share
			// LogMsg despite sitting among the log branches.
			CheckUserMsg ui = ProtoBuf.Serializer.Deserialize<CheckUserMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui);
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_GET_RECORD)
		{
			// From here on most branches map one command to one dedicated message type, and the
			// log line omits the command name.
			RecordMsg vo = ProtoBuf.Serializer.Deserialize<RecordMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_SAVE_RECORD)
		{
			// Saving and fetching a record use different reply types, RecordMsg and SaveRecordMsg,
			// so a handler for one cannot cast the other's payload.
			SaveRecordMsg vo = ProtoBuf.Serializer.Deserialize<SaveRecordMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_GET_SCENE_INFO)
		{
			GetSceneMsg vo = ProtoBuf.Serializer.Deserialize<GetSceneMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_GET_CUSTOM)
		{
			GetCustomsMsg vo = ProtoBuf.Serializer.Deserialize<GetCustomsMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_GET_TASK)
		{//获取任务列表
			TaskMsgs vo = ProtoBuf.Serializer.Deserialize<TaskMsgs>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_GAIN_TASK)
		{//领取任务
			GainTaskMsg vo = ProtoBuf.Serializer.Deserialize<GainTaskMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_GET_ACHIEVEMENT)
		{//成就页面
			GetAchievementMsg vo = ProtoBuf.Serializer.Deserialize<GetAchievementMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_GET_GOODS_ITEM)
		{//查询物品
			// The goods-item query replies with the player's full item list (PlayerItemList), not
			// a single item.
			PlayerItemList vo = ProtoBuf.Serializer.Deserialize<PlayerItemList>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_GET_TOWERLIST)
		{//招募栏
			// The tower-list command decodes to PlayerHerosMsg. The reply type comes from this
			// mapping, not from the command's name.
			PlayerHerosMsg vo = ProtoBuf.Serializer.Deserialize<PlayerHerosMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_SHOP_BUY_FOOD)
		{//购买好感经验
			BuyFoodMsg vo = ProtoBuf.Serializer.Deserialize<BuyFoodMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_SHOP_BUY_LIMIT_ITEM)
		{//购买限时道具
			BuyTimeItemMsg vo = ProtoBuf.Serializer.Deserialize<BuyTimeItemMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_SHOP_GET_LIMIT_ITEM)
		{//获取限时道具
			GetTimeItemMsg vo = ProtoBuf.Serializer.Deserialize<GetTimeItemMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_CHECK_GET_INFO)
		{//领奖页面信息
			GetSignInfoMsg vo = ProtoBuf.Serializer.Deserialize<GetSignInfoMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_CHECK_DO_CHECK)
		{//签到成功
			// Normal sign-in and make-up sign-in (next branch) both decode to SignMsg. Only the
			// command name separates a fresh check-in from a back-filled one.
			SignMsg vo = ProtoBuf.Serializer.Deserialize<SignMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_CHECK_ADD_CHECK)
		{//补签
			SignMsg vo = ProtoBuf.Serializer.Deserialize<SignMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_GET_EMAIL)
		{//简单邮箱页面
			SimpleEmaiMsgs vo = ProtoBuf.Serializer.Deserialize<SimpleEmaiMsgs>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_EMAIL_GAIN_APPEND)
		{//领邮件奖励
			GainEmaiAppendMsg vo = ProtoBuf.Serializer.Deserialize<GainEmaiAppendMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_EMAIL_GET_DETAIL_MAIL)
		{//获取具体邮件
			// The inbox reply (SimpleEmaiMsgs above) and a single mail (EmaiMsg) are different
			// types, so a detail request must go through this branch to get the full mail.
			EmaiMsg vo = ProtoBuf.Serializer.Deserialize<EmaiMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_LOG_CHECK_LOGTIME)
		{//获取玩家时间校验信息
			GetCTimeMsg vo = ProtoBuf.Serializer.Deserialize<GetCTimeMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_LOG_GET_VISITOR_PID)
		{//获取玩家游客登录的唯一 id
			GetVisitorPidMsg vo = ProtoBuf.Serializer.Deserialize<GetVisitorPidMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_PLAYER_PAY_INIT)
		{//支付初始化
			PayInitMsg vo = ProtoBuf.Serializer.Deserialize<PayInitMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_PLAYER_CHECK_ORDERID_INIT)
		{//获取实时订单状态结果
			// The live order-status reply decodes as MapyResultMsg.
			MapyResultMsg vo = ProtoBuf.Serializer.Deserialize<MapyResultMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand == ENetWorkCommand.EN_NW_PLAYER_NOT_DELIVER_ORDERID_INIT)
		{//获取未发货订单
			// Undelivered orders come back as a GetNoGetPayMsg, which is separate from the live
			// status result above.
			GetNoGetPayMsg vo = ProtoBuf.Serializer.Deserialize<GetNoGetPayMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+vo);
			return new ProtobufCommand(eOutCommand.ToString(), vo);
		}else if (eOutCommand ==ENetWorkCommand.EN_NW_LOG_EVOLUTION)
		{
			// The evolution log also decodes to LogMsg but sits after the other branches. Unlike
			// the earlier LogMsg branches, its log line leaves out the command name.
			LogMsg ui = ProtoBuf.Serializer.Deserialize<LogMsg>(stream);
			UnityEngine.Debug.Log("接受SysResVO:"+ui);
			return new ProtobufCommand(eOutCommand.ToString(), ui);
		}
		// Reached only when no branch matched. The stream is left unread, and the raw code is
		// logged next to the cast value so undefined numbers can be traced.
		UnityEngine.Debug.Log("接受错误码:"+hashcodeCommand+" , "+eOutCommand);
		// Passes the integer -1 where a message object would go. Code that receives this command
		// should check the payload's type before casting it to a message class.
		return new ProtobufCommand(eOutCommand.ToString(), -1);
	}
}
