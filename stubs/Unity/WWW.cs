/*
 * Stand-in for the Unity engine's WWW: a real HTTP GET, finished before the first yield on it. A
 * host name that the game names can be sent to this machine by a setting (WWW.Redirects: URL prefix
 * -> replacement), which the host sets; while Application.internetReachability says NotReachable,
 * requests fail as they would offline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        /// <summary>URL prefixes sent elsewhere, e.g. "https://time.example/" -> "http://127.0.0.1:5080/".</summary>
        public static readonly Dictionary<string, string> Redirects = new Dictionary<string, string>();

        private readonly Task<byte[]> _request;
        private string _error;

        public WWW(string url)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                _request = Task.FromException<byte[]>(new HttpRequestException("Cannot resolve destination host"));
                return;
            }
            string target = url;
            foreach (KeyValuePair<string, string> redirect in Redirects.Where(r => url.StartsWith(r.Key, StringComparison.OrdinalIgnoreCase)))
            {
                target = redirect.Value + url.Substring(redirect.Key.Length);
                break;
            }
            _request = _client.GetByteArrayAsync(target);
            try
            {
                _request.Wait();
            }
            catch (AggregateException)
            {
            }
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        public bool isDone
        {
            get { return _request.IsCompleted; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public string error
        {
            get
            {
                if (!isDone)
                {
                    return null;
                }
                if (_request.IsFaulted || _request.IsCanceled)
                {
                    _error = _error ?? (_request.Exception?.GetBaseException().Message ?? "Request cancelled");
                    return _error;
                }
                return null;
            }
        }

        public byte[] bytes
        {
            get { return isDone && error == null ? _request.Result : new byte[0]; }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }

        /// <summary>No renderer: a blank texture stands for the downloaded image.</summary>
        public Texture2D texture
        {
            get { return new Texture2D(); }
        }

        public AssetBundle assetBundle
        {
            get { return null; }
        }

        public void Dispose()
        {
        }
    }
}
