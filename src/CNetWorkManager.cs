/*
 * Maintains one TCP connection to a game server: it packs outgoing protobuf messages into a binary
 * frame, splits incoming bytes back into commands, and passes those commands to registered
 * handlers. SendObject reconnects if needed, picks a session id from login state, and hashes it
 * with the player id. It then writes header, command, player id, hash, payload and trailer into
 * one array and hands it to the socket client. Incoming bytes enter a shared buffer through Put,
 * where Decode splits off complete frames and DoDecode turns each body into a command.
 * DoFixUpdate, called from the game loop, empties the client's queue and calls the handlers stored
 * under each command's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using System.Net;
using Sellelio.Unity.Net.Client;
using Sellelio.Unity.Net.IO;
using ProtoBuf;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Net.Cache;
using Calratec;
public class CNetWorkManager : IDisposable
{
    public const int HEAD = 1907063004;
    public const int END = 495434263;
    /// <summary>
    /// Read from the environment on every access, so a changed variable takes effect on the next
    /// connect.
    /// </summary>
    public static string URL { get { return Environment.GetEnvironmentVariable("GAME_SERVER_HOST") ?? "203.0.113.10"; } }
    /// <summary>
    /// int.Parse throws FormatException if the variable holds anything other than an integer.
    /// </summary>
    public static int PORT { get { return int.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "7091"); } }
    public delegate void MessageDispatchHandle(ProtobufCommand protobufCommand);

    /// <summary>
    /// Overwritten on every SendObject call; it feeds the per-packet hash.
    /// </summary>
    public static string SessionId = string.Empty;
    private static CNetWorkManager Instance_ = null;

    /// <summary>
    /// Holds received bytes across calls to Put, so a frame split over several reads can be
    /// completed later. The starting size is 32768.
    /// </summary>
    private DynamicBuffer _buffer = new DynamicBuffer(32768, Endian.Little);
    private AsyncUnitySocketClient client = null;
    /// <summary>
    /// Cleared by SendObject and set by SetResiveData, so it can mark whether a reply has arrived
    /// since the last send.
    /// </summary>
    public bool IsResiveData = false;
    public bool isDistroy = false;
    /// <summary>
    /// Keyed by the ENetWorkCommand name as a string. Each value is a multicast delegate holding
    /// every handler for that command.
    /// </summary>
    private Dictionary<string, MessageDispatchHandle> messageDispatchEventHandleTable_;
    ProtobufTransform protobufDecodeObj_ = null;
    /// <summary>
    /// Shared scratch field written by both registration methods.
    /// </summary>
    private string Command;
    public CNetWorkManager()
    {
        Debug.Log("初始化网络");
        // The dispatch table must exist before connecting, because handlers are looked up as soon
        // as messages are dispatched.
        InitDispatchData();
        ConnectTcp(IPAddress.Parse(URL), PORT);
        // Gives the asynchronous connect 100 ms to finish before isConnected is checked. A slower
        // connect is reported as a failure here.
        System.Threading.Thread.Sleep(100);
        if (client.isConnected)
        {
            Debug.Log("连接服务器成功！");
        }
        else
        {
            Debug.LogWarning("连接服务器失败！");
        }
    }

    public static CNetWorkManager GetInstance()
    {
        // The instance is created lazily on the first call, which also opens the connection.
        if (Instance_ == null)
        {
            Instance_ =new CNetWorkManager();
        }
        return Instance_;
    }

    public void Dispose()
    {
        Disconnect();
    }

    public bool ConnectNetWork()
    {
        Debug.Log("尝试连接");
        // ConnectTcp returns any existing client unchanged, so this only reconnects after
        // Disconnect has set the client to null.
        ConnectTcp(IPAddress.Parse(URL), PORT);
        System.Threading.Thread.Sleep(100);
        if (client.isConnected)
        {
            Debug.Log("连接服务器成功！");
            return true;
        }
        else
        {
            Debug.LogWarning("连接服务器失败！");
            return false;
        }
    }
    public bool IsHaveNetWork()
    {
        if (client != null && client.isConnected)
        {
            Debug.Log("连接成功中！");
            return true;
        }
        else
        {
            Debug.LogWarning("连接服务器失败！");
            // Drops the stale client first so that ConnectNetWork builds a fresh one.
            Disconnect();
            if (!ConnectNetWork())
            {
                return false;
            }
            return true;
        }
    }

    private void InitDispatchData()
    {
        messageDispatchEventHandleTable_ = new Dictionary<string, MessageDispatchHandle>();
        GoogleProtobufNetPackageHandler protoBufHandler_ = GoogleProtobufNetPackageHandler.GetInstance();
        // The same CProtoBufferDecode instance is given to the shared package handler and kept in
        // protobufDecodeObj_, which DoDecode uses.
        protoBufHandler_.SetProtoBufDecodeObj(protobufDecodeObj_ = new CProtoBufferDecode());
    }

    public void RegistMessageEventHandle(ENetWorkCommand stringCmd, MessageDispatchHandle handle)
    {
        Command = stringCmd.ToString();
        if (!messageDispatchEventHandleTable_.ContainsKey(Command))
        {
            // The first handler creates the entry. Later handlers are combined into the same
            // delegate chain, so all of them run.
            messageDispatchEventHandleTable_.Add(Command, handle);
        }
        else
            messageDispatchEventHandleTable_[Command] += handle;
    }

    public void UnRegistMessageEventHandle(ENetWorkCommand stringCmd, MessageDispatchHandle handle)
    {
        Command = stringCmd.ToString();
        // The Dictionary indexer throws KeyNotFoundException if nothing was registered for this
        // command. Removing the last handler leaves a null value, which the dispatch methods check
        // for.
        messageDispatchEventHandleTable_[Command] -= handle;
    }

    public AsyncUnitySocketClient ConnectTcp(IPAddress ip, int port)
    {
        if (client != null)
        {
            return client;
        }

        client = new AsyncUnitySocketClient();
        client.Connect(ip, port);

        return client;
    }

    ///<summary>
    /// 检查与安全策略服务器的连接
    ///</summary>
    ///<param name="serverIp">服务器地址</param>
    ///<returns>与安全策略服务器是否连接正常</returns>
    protected bool Crossdomain(string serverIp)
    {
        // Only the Windows web player checks the policy server; every other platform returns true
        // at once.
        if (Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
            int i = 0;
            // Asks the first DNS address of serverIp for a socket policy on port 843. The attempt
            // is retried while the counter is below ten.
            for (; !Security.PrefetchSocketPolicy(Dns.GetHostAddresses(serverIp)[0].ToString(), 843); i++)
            {
                if (i >= 10)
                    break;
            }
            // Returns false whenever the counter has reached ten, including when the attempt made
            // at count ten succeeded.
            if (i >= 10)
            {
                return false;
            }
        }

        return true;
    }

    public void Disconnect()
    {
        
        if (client == null)
        {
            return;
        }
        client.Disconnect();
        // Pending received messages are cleared before disposal, so none of them are dispatched
        // after a disconnect.
        if (client.Message != null)
        {
            client.Message.Clear();
        }
        client.Dispose();
        // Setting the client to null makes DoFixUpdate return early and lets ConnectTcp create a
        // new client.
        client = null;
        Debug.Log("客户端主动断开连接！");
    }

    public AsyncUnitySocketClient Client { get { return client; } }

    public static string byte2hex(byte[] b,int start,int end) // 二行制转字符串  
    {
        String hs = "";
        for (int n = start; n < end; n++)
        {
            // Each byte becomes two lowercase hex digits, for example 0x0A gives "0a".
            string stmp = ((int)(b[n] & 0xff)).ToString("X2").ToLower();
            if (stmp.Length == 1)
                hs = hs + "0";
            hs = hs + stmp;
        }
        return hs;
    }

    public byte[] GetUTF8(string content)
    {
        byte[] sources = Encoding.UTF8.GetBytes(content);
        return sources;
    }

    public string ConvertBase64(byte[] sources)
    {
        string result = Convert.ToBase64String(sources);
        return result;
    }

    public byte[] GetHash(byte[] sources)
    {
        // Produces the 16-byte MD5 digest. SendObject uses only its last four bytes.
        MD5CryptoServiceProvider md5CSP = new MD5CryptoServiceProvider();
        byte[] hashResult = md5CSP.ComputeHash(sources);
        return hashResult;
    }

    public bool SendObject<Template>(Template obj, int command,int playerid)
    {
        if (client != null && client.isConnected)
        {
            Debug.Log("连接服务器成功！");
            IsResiveData = false;
        }
        else
        {
            Debug.LogWarning("连接服务器失败！");
            Disconnect();
            if (!ConnectNetWork())
            {
                return false;
            }
        }

        // Chooses the session id in order: the stored account id after a successful login, then
        // the device udid, then the saved account id if an earlier login exists, and otherwise the
        // configured account id.
        if (CGlobleConfig.IsLoginSuccess)
        {
            Debug.Log("使用  CGameDataConfig.Instance().ReadPlayerData().PlayerDeviceData_.Account_id;;");
            SessionId = CGameData.Instance().PlayerDeviceData_.Account_id;
        }
        else if (!CGlobleConfig.IsLoginNetEase)
        {
            Debug.Log("使用   CGlobleConfig.strUdid;");
            SessionId = CGlobleConfig.strUdid;
        }
        else if (ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_)
        {
            Debug.Log("使用  CGameDataConfig.Instance().ReadPlayerData().PlayerDeviceData_.Account_id;");
            SessionId = ISingleton<CGameDataConfig>.Instance().ReadPlayerData().PlayerDeviceData_.Account_id;
        }//设备登陆过款游戏
        else
        {
            Debug.Log("使用 CGlobleConfig.strAccoundid;");
            SessionId = CGlobleConfig.strAccoundid;
        }//设备未登陆过
        // The player id is written in decimal and followed by the session id. For example, 42 and
        // "abc" give the UTF-8 bytes of "42abc".
        byte[] hashData = GetUTF8(playerid + SessionId.ToString());
        byte[] hashResult=GetHash(hashData);

        // The last four digest bytes become eight hex characters.
        string ResultMD5 = byte2hex(hashResult, hashResult.Length - 4, hashResult.Length);

        MemoryStream ms = new MemoryStream();
        ms.Position = 0;
        Template t = obj;
        ProtoBuf.Serializer.Serialize<Template>(ms, t);
        byte[] b = new byte[ms.Length];
        // GetBuffer can return an array longer than the stream, so only ms.Length bytes are
        // copied.
        byte[] b1 = ms.GetBuffer();        
        for (int i = 0; i < ms.Length; i++)
        {
            b[i] = b1[i];
        }
        int ValidateLength = b.Length;
        // The frame has four 4-byte fields, the payload, 16 hash bytes and a 4-byte trailer. A
        // 10-byte payload gives 10 + 36 = 46 bytes.
        int length = 4 + 4 + 4 + 4 + ValidateLength + 16 + 4;
        byte[] result = new byte[length];
        byte[] head =BitConverter.GetBytes(HEAD);
        // Reversing the machine-order bytes sends the integer big-endian on little-endian hosts.
        // Command and player id are written the same way.
        Array.Reverse(head);
        for (int i = 0; i < head.Length; i++)
        {
            result[i] = head[i];
        }
        // The length field counts the whole frame, including the header and trailer, so it equals
        // result.Length.
        byte[] lengthBytes = BitConverter.GetBytes((ValidateLength + 16 + 16 + 4));
        Array.Reverse(lengthBytes);
        for (int i = 0; i < lengthBytes.Length; i++)
        {
            result[i + 4] = lengthBytes[i];
        }
        byte[] commandBytes = BitConverter.GetBytes((int)command);
        Array.Reverse(commandBytes);
        for (int j = 0; j < commandBytes.Length; j++)
        {
            result[j + 8] = commandBytes[j];
        }
        byte[] PlayerIdBytes = BitConverter.GetBytes((int)playerid);
        Array.Reverse(PlayerIdBytes);
        for (int j = 0; j < PlayerIdBytes.Length; j++)
        {
            result[j + 12] = PlayerIdBytes[j];
        }
        byte[] ResultMD5Bytes = System.Text.Encoding.ASCII.GetBytes(ResultMD5);
        // Each of the eight ASCII hex characters is stored as a zero byte followed by the
        // character, which fills offsets 16 to 31.
        for (int j = 0; j < ResultMD5.Length; j++)
        {
            result[j * 2 + 16] = 0;
            result[j * 2 + 16 + 1] = ResultMD5Bytes[j];
        }
        for (int i = 0; i < b.Length; i++)
        {
            // The payload always starts at offset 32, directly after the hash area.
            result[i + 32] = b[i];
        }
        // The trailer is written in BitConverter's machine order, without the reversal used for
        // the other integers.
        byte[] endBytes = BitConverter.GetBytes((int)END);
        for (int i = 0; i < endBytes.Length; i++)
        {
            result[result.Length - 4 + i] = endBytes[i];
        }

        client.SendMessage(result);
        Debug.Log("发送数据：     " + DateTime.Now);

        return true;
    }

    /// <summary>  
    /// 创建POST方式的HTTP请求  
    /// </summary>  
    /// <param name="url">请求的URL</param>  
    /// <param name="msg">随同请求POST的数据</param>  
    public void CreatePostHttpResponse(string url, byte[] msg)
    {
        //创建请求对象  
        HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
        request.Method = "POST";
        request.ContentType = "application/x-www-form-urlencoded";
        request.ServicePoint.Expect100Continue = false;
        request.ServicePoint.UseNagleAlgorithm = false;
        request.ServicePoint.ConnectionLimit = 65500;
        request.AllowWriteStreamBuffering = false;
        request.ContentLength = msg.Length;
        // Requests time out after 10 seconds. HTTP 1.0 without keep-alive and with no caching
        // makes each call a separate, uncached exchange.
        request.Timeout = 1000 * 10;
        request.KeepAlive = false;
        request.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
        request.ProtocolVersion = HttpVersion.Version10;
        request.UserAgent = "Mozilla/4.0   (compatible;   MSIE   6.0;   Windows   NT   5.1;   SV1;   .NET   CLR  2.0.50727) ";
        try
        {
            using (Stream outstream = request.GetRequestStream())
            {
                outstream.Write(msg, 0, msg.Length);
                outstream.Flush();
            }
        }
        catch (Exception e)
        {
            // A failure while writing the body is only printed. GetResponse still runs afterwards
            // and may throw on its own.
            Console.WriteLine(e);
        }
        using ( HttpWebResponse response = request.GetResponse() as HttpWebResponse)
        {
            string retString = "";
            using (Stream instream = response.GetResponseStream())
            {
                using (StreamReader sr = new StreamReader(instream, Encoding.GetEncoding("utf-8")))
                {
                    // The response is read as UTF-8 and only logged, because the method returns
                    // nothing.
                    retString = sr.ReadToEnd();
                    Debug.Log("retString ====" + retString.Length + "   " + retString);
                }
            }
        }
    }

    public void Post(string url, byte[] data)
    {
    }

    public List<ICommand> Put(byte[] data, int offset, int count)
    {
        _buffer.Write(data, offset, count);
        // Appends the new bytes and returns every complete frame now available. Incomplete
        // trailing bytes stay in the buffer.
        return Decode();
    }

    public List<ICommand> Decode()
    {
        List<ICommand> result = new List<ICommand>();
        Decode(result);
        // PickUp runs only when at least one command was produced.
        if (result.Count > 0)
            _buffer.PickUp();
        return result;
    }

    public void Decode(List<ICommand> result)
    {
        Debug.Log("收到" + _buffer.ReadableBytes + "字节");
        // With fewer than eight readable bytes the header and length cannot be read, so nothing is
        // consumed.
        if (_buffer.ReadableBytes < 8)
            return;
        int num = 0;
        int readerIndex = _buffer.ReaderIndex;
        //解析包头
        byte[] buff_ = new byte[4];
        for (num = 0; num < buff_.Length; num++)
        {
            buff_[num] = _buffer.ReadByte();
        }
        // Fields arrive big-endian. They are reversed into BitConverter's order before conversion.
        Array.Reverse(buff_);

        Int32 head = BitConverter.ToInt32((byte[])buff_, 0);
        if (head != CNetWorkManager.HEAD)
        {
            return;   
        }
        //解析包长度
        byte[] bLength = new byte[4];
        for (num = 0; num < bLength.Length; num++)
        {
            bLength[num] = _buffer.ReadByte();
        }
        Array.Reverse(bLength);
        // The length field includes its own 8 header bytes. Subtracting them leaves the byte count
        // still unread in this frame.
        int contentLength = BitConverter.ToInt32((byte[])bLength, 0)-8;
        // A body shorter than 8 bytes cannot hold the command and player id, so decoding stops.
        if (contentLength < 8)
        {
            return;
        }
        if (contentLength > this._buffer.ReadableBytes)
        {
            // For a partial frame, the reader index is rewound to the header so the whole frame is
            // parsed again once more bytes arrive.
            _buffer.ReaderIndex = readerIndex;
            return;
        }
        else if (contentLength == _buffer.ReadableBytes)
        {
            ICommand cmd = DoDecode(contentLength);
            if (cmd != null)
                result.Add(cmd);
            return;
        }
        else
        {
            ICommand cmd = DoDecode(contentLength);
            if (cmd != null)
                result.Add(cmd);
           
            // Moves to the start of the next frame. For example, a frame starting at 0 with
            // contentLength 38 leads to index 46 before the recursive call.
            _buffer.ReaderIndex = (readerIndex + contentLength + 8);
            Decode(result);
            return; 
        } 
        
    }


    private ICommand DoDecode(int contentLength)
    {
        Debug.Log("进入解码");
        //解析命令
        byte[] commandBytes = new byte[4];
        for (int i = 0; i < commandBytes.Length; i++)
        {
            commandBytes[i] = _buffer.ReadByte();
        }
        Array.Reverse(commandBytes);
        int commandCode = BitConverter.ToInt32((byte[])commandBytes, 0);
        //解析PlayerId
        byte[] playerIdBytes = new byte[4];
        for (int i = 0; i < playerIdBytes.Length; i++)
        {
            playerIdBytes[i] = _buffer.ReadByte();
        }
        Array.Reverse(playerIdBytes);
        int playerId = BitConverter.ToInt32((byte[])playerIdBytes, 0);
        //解析Data
        byte[] bytes = new byte[contentLength - 8];
        for (int i = 0; i < bytes.Length; i++)
        {
            bytes[i] = _buffer.ReadByte();
        }
        //序列化Data
        MemoryStream ms = new MemoryStream(bytes);
        // The command code selects the message type that the decoder builds from the body bytes.
        return protobufDecodeObj_.Transform(commandCode, ms);
    }

    public void SetResiveData()
    {
        IsResiveData = true;
    }

    public void DoFixUpdate()
    {
        if (client == null)
        {
            return;
        }

        // Runs on the caller's thread, so handlers execute inside the game loop rather than on the
        // socket thread. Commands with no handler are dropped.
        while (client.Message.Count > 0) //有协议到来
        {
            ProtobufCommand message = (ProtobufCommand)client.Message.Dequeue();
            string cmd = message.GetStringCommand();
            Debug.Log("接收到消息：" + cmd);
            if (messageDispatchEventHandleTable_.ContainsKey(cmd))
            {
                MessageDispatchHandle handle = messageDispatchEventHandleTable_[cmd];
                if (handle != null)
                    handle(message);
            }
        }
    }

    public void AnalisysMessage(object message)
    {
        // Dispatches a single message the same way DoFixUpdate does. The cast throws
        // InvalidCastException for anything that is not a ProtobufCommand.
        ProtobufCommand msg = (ProtobufCommand)message;
        string cmd = msg.GetStringCommand();
        if (messageDispatchEventHandleTable_.ContainsKey(cmd))
        {
            MessageDispatchHandle handle = messageDispatchEventHandleTable_[cmd];
            if (handle != null)
                handle(msg);
        }
    }

    public void DoDestory()
    {
        Disconnect();
    }
}
