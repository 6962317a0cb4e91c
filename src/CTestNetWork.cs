/*
 * Shows the shared network client's connection state, offers on-screen buttons to connect or
 * disconnect it, and holds two helpers that POST byte payloads over HTTP. Update reads the client
 * from the CNetWorkManager singleton; the client may be null before login, so every read is
 * guarded. OnDestroy disconnects, so the connection ends with this component. TestWWW only runs
 * when started as a coroutine, while CreatePostHttpResponse blocks its calling thread.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System;
using System.Text;

public class CTestNetWork : MonoBehaviour {

    bool isTrue;

    public UILabel DownloadProcess_;
    // Use this for initialization

    void Start() {
        // Clears every stored PlayerPrefs key on each start, so each run begins with no saved
        // values.
        PlayerPrefs.DeleteAll();
    }
    public void Update()
    {
        // The modulo limits polling to every 30th frame (frames 30, 60, 90…), and the null check
        // must come before any isConnected read.
        if (Time.frameCount % 30 == 0 && CNetWorkManager.GetInstance().Client!=null)
        {
            Debug.Log("NetConnet  " + CNetWorkManager.GetInstance().Client.isConnected);

            if (CNetWorkManager.GetInstance().Client.isConnected)
            {
                DownloadProcess_.color = Color.white;
            }
            else
            {
                DownloadProcess_.color = Color.red;
            }
                     DownloadProcess_.text = "NetConnet   " + CNetWorkManager.GetInstance().Client.isConnected;
        }
    }
    public void OnGUI()
    {
        // GUI.Button returns true only for the click event, so each press triggers one call even
        // though OnGUI runs several times per frame.
        if (GUI.Button(new Rect(100, 100, 100, 100), "login"))
        {
        
            CNetWorkManager.GetInstance().IsHaveNetWork();
        }

        if (GUI.Button(new Rect(100, 250, 100, 100), "NetDisable"))
        {

            CNetWorkManager.GetInstance().Disconnect();
        }
    }

    public IEnumerator TestWWW()
    {
        string url = "http://" + (Environment.GetEnvironmentVariable("GAME_SERVER_HOST") ?? "203.0.113.14") + ":" + CNetWorkManager.PORT;

        byte[] data = new byte[] { 1, 1,1,12,3};
        
       Dictionary<string, string> headers = new Dictionary<string, string>();

        headers.Add("Content-Type", "application/x-www-form-urlencoded");
        headers.Add("CONTENT_TYPE", "text/plain");
        headers.Add("Content-Length", data.Length.ToString());
        headers.Add("Transfer-Encoding", "trunked");
        // Passing post data makes WWW send a POST instead of a GET.
        WWW www = new WWW(url, data, headers);

        // Suspends the coroutine until the request completes or fails.
        yield return www;

        if (www.error != null)
        {
            Debug.Log("收到错误消息：     " + www.error);
        }
        else
        {
            Debug.Log("收到数据：    " + www.bytes + "       Length：" + www.bytes.Length);
        }
    }

    public static void CreatePostHttpResponse(string url, byte[] msg)
    {

        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
        request.Method = "POST";

        request.ContentType = "application/x-www-form-urlencoded";

        request.ServicePoint.Expect100Continue = true;
        request.ServicePoint.UseNagleAlgorithm = false; //禁止Nagle算法加快载入速度 

        request.ServicePoint.ConnectionLimit = 65500;  //定义最大连接数  

        // With buffering off, ContentLength must be set before GetRequestStream and must equal the
        // bytes written.
        request.AllowWriteStreamBuffering = false;   //禁止缓冲加快载入速度 
        request.Proxy = null;				//定义空代理服务器，不查找代理服务器加快载入速度，可以大大提升httpWebRquest.GetResponse()的速度。
        request.ContentLength = msg.Length;
        // GetResponse waits up to 10000 ms (10 s) before throwing.
        request.Timeout = 10000;
        request.KeepAlive = false;
        request.ProtocolVersion = HttpVersion.Version10;



        // This limit is process-wide and affects every later request.
        ServicePointManager.DefaultConnectionLimit = 20000;  //定义ServicePointManager的最大连接数

        request.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; GTB6; .NET CLR 1.1.4322; .NET CLR 2.0.50727; .NET CLR 3.0.04506.648; .NET CLR 3.5.21022)";
   
        using (var req = request.GetRequestStream())
        {
            req.Write(msg, 0, msg.Length);
            req.Flush();
        }

        // Throws WebException on timeout or an error status; nothing here catches it.
        using (HttpWebResponse respose = (HttpWebResponse)request.GetResponse())
        {
            string data = string.Empty;
            using (Stream reqStream = respose.GetResponseStream())
            {
                using (StreamReader reader = new StreamReader(reqStream, System.Text.Encoding.GetEncoding("utf-8")))
                {
                    data = reader.ReadToEnd();

                }
            }
        }
    }


    void OnDestroy()
    {
        CNetWorkManager.GetInstance().Disconnect();

    }
}
