// Stands in for Unity's web requests and for the content server behind them: a url's path is read
// under the folder that the environment variable CDN_ROOT names.
using System;
using System.IO;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private readonly string url;

        public bool isHttpError { get; private set; }

        public bool isNetworkError { get; private set; }

        public string error { get; private set; }

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        private UnityWebRequest(string url)
        {
            this.url = url;
        }

        public static UnityWebRequest Get(string url)
        {
            return new UnityWebRequest(url);
        }

        /// <summary>
        /// Done at once. No CDN_ROOT is a network error; no such file, an HTTP 404.
        /// </summary>
        public UnityWebRequest SendWebRequest()
        {
            string root = Environment.GetEnvironmentVariable("CDN_ROOT");
            string file = root == null ? null : Path.Combine(root, new Uri(url).AbsolutePath.TrimStart('/'));
            if (file == null)
            {
                isNetworkError = true;
                error = "Cannot resolve destination host";
            }
            else if (!File.Exists(file))
            {
                isHttpError = true;
                error = "HTTP/1.1 404 Not Found";
            }
            else
            {
                downloadHandler.data = File.ReadAllBytes(file);
            }
            return this;
        }

        /// <summary>
        /// Releases the downloaded data.
        /// </summary>
        public void Dispose()
        {
            downloadHandler.data = null;
        }
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }

        public string text
        {
            get { return data == null ? null : System.Text.Encoding.UTF8.GetString(data); }
        }
    }
}
