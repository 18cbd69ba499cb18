// Stand-in for UnityEngine's WWW and WWWForm: real HTTP through HttpClient on a background task; the environment
// variable GAME_SERVER replaces scheme, host and port of every http(s) URL (engine stand-in; not Unity's code).
// A request is answered on the frame after it was made, whatever the real time it took.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }

    public sealed class WWW : CustomYieldInstruction
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        readonly Task m_Task;
        readonly int m_Frame = Time.frameCount;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        Texture2D m_Texture;

        public WWW(string url) : this(url, (WWWForm)null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            string target = Redirect(url);
            if (target == null)
            {
                m_Error = "Cannot resolve destination host";
                m_Task = Task.CompletedTask;
                return;
            }
            HttpContent content = form == null ? null : new FormUrlEncodedContent(form.m_Fields);
            m_Task = Task.Run(() => Fetch(target, content));
        }

        // GAME_SERVER's scheme, host and port with the URL's path and query; null when unset or not http(s).
        static string Redirect(string url)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrEmpty(server) || !Uri.TryCreate(url, UriKind.Absolute, out Uri uri)
                || uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
            {
                return null;
            }
            return server.TrimEnd('/') + uri.PathAndQuery;
        }

        async Task Fetch(string target, HttpContent content)
        {
            try
            {
                using (HttpResponseMessage response = content == null ? await s_Client.GetAsync(target) : await s_Client.PostAsync(target, content))
                {
                    m_Bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                m_Error = e is TaskCanceledException ? "Request timeout" : e.Message;
            }
        }

        public string url { get; }

        // Done from the next frame on: the first look then waits for the reply, so runs repeat frame for frame.
        public bool isDone => Time.frameCount > m_Frame && m_Task.Wait(TimeSpan.FromSeconds(40));

        public string error => isDone ? m_Error : null;
        public byte[] bytes => isDone ? m_Bytes : new byte[0];
        public string text => isDone ? Encoding.UTF8.GetString(m_Bytes) : "";

        public override bool keepWaiting => !isDone;

        // The downloaded image; what is not an image gives Unity's 8x8 error texture.
        public Texture2D texture
        {
            get
            {
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(8, 8);
                    LoadImageIntoTexture(m_Texture);
                }
                return m_Texture;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            if (!tex.LoadImage(bytes) || tex.width == 0)
            {
                tex.width = 8;
                tex.height = 8;
            }
        }
    }
}

namespace UnityEngine.Networking
{
    // Stand-in so `using UnityEngine.Networking;` resolves; src calls none of its members.
    public class UnityWebRequest
    {
    }
}
