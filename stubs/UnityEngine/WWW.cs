// Part of the plain stand-in for the Unity engine (and the phone): WWW over the unpacked phone package, files and real HTTP.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        byte[] data;
        string fault;
        AssetBundle bundle;

        public WWW(string url) : this(url, null, (IEnumerable<KeyValuePair<string, string>>)null)
        {
        }

        public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, Pairs(headers))
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, (IEnumerable<KeyValuePair<string, string>>)headers)
        {
        }

        WWW(string url, byte[] postData, IEnumerable<KeyValuePair<string, string>> headers)
        {
            this.url = url;
            if (url.StartsWith("http://") || url.StartsWith("https://"))
            {
                Task.Run(() => Fetch(postData, headers));
                return;
            }
            string path = null;
            if (url.StartsWith("jar:file://"))
            {
                int bang = url.IndexOf("!/");
                // A jar URL is read from an unpacked folder at the archive's path joined with the
                // entry path, not from inside the archive as Unity does on Android; a jar URL
                // without "!/" fails as unsupported.
                path = bang < 0 ? null : url.Substring(11, bang - 11) + "/" + url.Substring(bang + 2);
            }
            else if (url.StartsWith("file://"))
            {
                path = url.Substring(7);
            }
            try
            {
                if (path == null) throw new IOException("unsupported URL");
                data = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                fault = "Couldn't open file " + (path ?? url) + ": " + e.Message;
            }
            done = true;
        }

        static IEnumerable<KeyValuePair<string, string>> Pairs(Hashtable headers)
        {
            var list = new List<KeyValuePair<string, string>>();
            if (headers != null) foreach (DictionaryEntry e in headers) list.Add(new KeyValuePair<string, string>(e.Key.ToString(), e.Value == null ? "" : e.Value.ToString()));
            return list;
        }

        async Task Fetch(byte[] postData, IEnumerable<KeyValuePair<string, string>> headers)
        {
            try
            {
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null) request.Content = new ByteArrayContent(postData);
                if (headers != null)
                {
                    foreach (var h in headers)
                    {
                        if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                        {
                            request.Content.Headers.Remove(h.Key);
                            request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    }
                }
                using (HttpResponseMessage response = await http.SendAsync(request, cancel.Token))
                {
                    data = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) fault = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                fault = e.Message;
            }
            done = true;
        }

        public string url { get; private set; }
        public bool isDone => done;
        /// <summary>
        /// Progress jumps from 0 to 1 on completion, while Unity reports fractional progress during
        /// a download.
        /// </summary>
        public float progress => done ? 1f : 0f;
        public string error => done ? fault : null;
        public byte[] bytes => done && data != null ? data : new byte[0];
        public int bytesDownloaded => done && data != null ? data.Length : 0;
        public override bool keepWaiting => !done;

        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && done && data != null) bundle = AssetBundle.FromZip(data);
                return bundle;
            }
        }

        public void Dispose()
        {
            // Dispose here only cancels a pending HTTP request.
            cancel.Cancel();
        }
    }

    public sealed class WWWForm
    {
        readonly StringBuilder body = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (body.Length > 0) body.Append('&');
            body.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        public byte[] data => Encoding.UTF8.GetBytes(body.ToString());

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }
    }
}
