// Part of a plain stand-in for Unity (UnityEngine.Networking): a web request, sent for real over HTTP.
// SendWebRequest runs the request as a background task on one shared HttpClient; the operation it
// returns is done when the reply (or the failure) has been taken in.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient();

        private readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        private readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        private readonly string m_Url;
        private readonly string m_Method;
        private UnityWebRequestAsyncOperation m_Operation;
        private long m_ResponseCode;

        public DownloadHandler downloadHandler { get; set; }

        public UploadHandler uploadHandler { get; set; }

        /// <summary>
        /// The HTTP status of the reply; 0 until it arrives, and 0 when no reply came at all.
        /// </summary>
        public long responseCode
        {
            get { return Interlocked.Read(ref m_ResponseCode); }
        }

        public UnityWebRequest() : this(null, "GET")
        {
        }

        public UnityWebRequest(string url) : this(url, "GET")
        {
        }

        public UnityWebRequest(string url, string method)
        {
            m_Url = url;
            m_Method = method;
        }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler) : this(url, method)
        {
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public void SetRequestHeader(string name, string value)
        {
            m_Headers[name] = value;
        }

        /// <summary>
        /// Starts the request; a request is sent once, and a second call returns the same operation.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Operation != null)
            {
                return m_Operation;
            }
            m_Operation = new UnityWebRequestAsyncOperation();
            HttpRequestMessage message = BuildMessage();
            Task.Run(() => Run(message));
            return m_Operation;
        }

        private HttpRequestMessage BuildMessage()
        {
            HttpRequestMessage message = new HttpRequestMessage();
            message.Method = new HttpMethod(m_Method);
            if (uploadHandler != null && uploadHandler.data != null)
            {
                message.Content = new ByteArrayContent(uploadHandler.data);
                message.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            }
            foreach (KeyValuePair<string, string> header in m_Headers)
            {
                if (message.Content != null && header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                {
                    message.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(header.Value);
                }
                else
                {
                    message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            return message;
        }

        private async Task Run(HttpRequestMessage message)
        {
            try
            {
                message.RequestUri = new Uri(m_Url);
                using (HttpResponseMessage response = await s_Client.SendAsync(message, m_Cancel.Token))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync(m_Cancel.Token);
                    if (downloadHandler != null)
                    {
                        downloadHandler.ReceiveData(body);
                    }
                    Interlocked.Exchange(ref m_ResponseCode, (long)response.StatusCode);
                }
            }
            catch (Exception)
            {
                // No reply: the connection failed, the url was bad, or the request was disposed.
                Interlocked.Exchange(ref m_ResponseCode, 0L);
            }
            finally
            {
                message.Dispose();
                m_Operation.progress = 1f;
                m_Operation.isDone = true;
            }
        }

        /// <summary>
        /// Stops a request still under way and lets go of both handlers.
        /// </summary>
        public void Dispose()
        {
            m_Cancel.Cancel();
            if (downloadHandler != null)
            {
                downloadHandler.Dispose();
            }
            if (uploadHandler != null)
            {
                uploadHandler.Dispose();
            }
        }
    }
}
