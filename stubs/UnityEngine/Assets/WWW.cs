// Stand-in of Unity's engine: WWW and WWWForm. The transfer is done at construction (blocking), so a
// coroutine that yields it always finds it done: http(s):// through HttpClient (GET, or a form POST as
// application/x-www-form-urlencoded), file:// from disk (a "<Name>.AssetBundle" folder, or one listed in
// BlankTextures.txt, opens as a bundle).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        public WWWForm()
        {
        }

        public void AddField(string fieldName, string value)
        {
            m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
        }
    }

    public sealed class WWW : IDisposable
    {
        private static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        private readonly string m_Url;
        private byte[] m_Bytes = new byte[0];
        private string m_Error;
        private string m_BundleFolder;
        private AssetBundle m_AssetBundle;
        private Texture2D m_Texture;

        public WWW(string url)
        {
            m_Url = url;
            Fetch(null);
        }

        public WWW(string url, WWWForm form)
        {
            m_Url = url;
            Fetch(form);
        }

        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }

        /// <summary>Null on success, else what went wrong.</summary>
        public string error { get { return m_Error; } }

        public byte[] bytes { get { return m_Bytes; } }

        public string text
        {
            get { return Encoding.UTF8.GetString(m_Bytes); }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (m_AssetBundle == null && m_BundleFolder != null)
                    m_AssetBundle = AssetBundle.OpenFolder(m_BundleFolder);
                if (m_AssetBundle == null && m_Error == null)
                    Debug.LogError("WWW.assetBundle: " + m_Url + " is not an asset bundle folder");
                return m_AssetBundle;
            }
        }

        /// <summary>A blank texture sized from the PNG header when the bytes are a PNG, else 8 x 8.</summary>
        public Texture2D texture
        {
            get
            {
                if (m_Texture == null)
                {
                    int w = 8;
                    int h = 8;
                    byte[] b = m_Bytes;
                    if (b.Length >= 24 && b[0] == 0x89 && b[1] == (byte)'P' && b[2] == (byte)'N' && b[3] == (byte)'G')
                    {
                        w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                        h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                    }
                    // Only the size is taken here. Unlike Unity, no pixels are decoded.
                    m_Texture = new Texture2D(w, h);
                }
                return m_Texture;
            }
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        /// <summary>
        /// Nothing is freed or aborted here, because the transfer is already over.
        /// </summary>
        public void Dispose()
        {
        }

        private void Fetch(WWWForm form)
        {
            if (string.IsNullOrEmpty(m_Url))
            {
                m_Error = "URL is empty";
                return;
            }
            if (m_Url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                ReadFile(Uri.UnescapeDataString(StripQuery(m_Url.Substring("file://".Length))));
                return;
            }
            if (m_Url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || m_Url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                Request(form);
                return;
            }
            if (m_Url.IndexOf("://", StringComparison.Ordinal) < 0)
            {
                ReadFile(StripQuery(m_Url));
                return;
            }
            m_Error = "Unsupported URL: " + m_Url;
        }

        private static string StripQuery(string path)
        {
            int q = path.IndexOf('?');
            return q < 0 ? path : path.Substring(0, q);
        }

        private void ReadFile(string path)
        {
            if (Directory.Exists(path) || AssetFiles.IsListedTexture(path))
            {
                m_BundleFolder = path;
                return;
            }
            if (!File.Exists(path))
            {
                m_Error = "Couldn't open file " + path;
                return;
            }
            m_Bytes = File.ReadAllBytes(path);
        }

        private void Request(WWWForm form)
        {
            try
            {
                HttpResponseMessage response;
                if (form != null)
                {
                    using (FormUrlEncodedContent content = new FormUrlEncodedContent(form.m_Fields))
                        response = s_Http.PostAsync(m_Url, content).GetAwaiter().GetResult();
                }
                else
                {
                    response = s_Http.GetAsync(m_Url).GetAwaiter().GetResult();
                }
                using (response)
                {
                    m_Bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode)
                        m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (HttpRequestException e)
            {
                m_Error = e.Message;
            }
            catch (System.Threading.Tasks.TaskCanceledException)
            {
                m_Error = "Request timeout";
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
        }
    }
}
