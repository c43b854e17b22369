// Stand-in for UnityEngine.WWW: a real HTTP GET (HttpClient, which honours http_proxy) started at
// construction; a coroutine that yields it resumes once isDone.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        private volatile bool m_done;
        private string m_text = "";
        private string m_error;

        public WWW(string url)
        {
            Task.Run(() => Fetch(url));
        }

        private async Task Fetch(string url)
        {
            try
            {
                using (HttpResponseMessage response = await s_client.GetAsync(url))
                {
                    m_text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                m_error = e.Message;
            }
            m_done = true;
        }

        // The response body ("" until done or on failure).
        public string text { get { return m_text; } }

        // null on success, else what went wrong.
        public string error { get { return m_error; } }

        internal bool isDone { get { return m_done; } }
    }
}
