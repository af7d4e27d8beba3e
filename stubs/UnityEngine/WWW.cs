// Stand-in for Unity's WWW and WWWForm (Unity engine, not rebuilt): a real HTTP POST of the form's
// fields; the engine's frame waits for the answer, so a coroutine that yields it resumes the next frame.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Posts at construction and joins Engine.requests. error is the status line or exception
    /// message, and text is the body, read even when the status is not a success.
    /// </summary>
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> answer;
        string failure;

        public WWW(string url, WWWForm form)
        {
            answer = Post(url, form.fields);
            Engine.requests.Add(this);
        }

        async Task<string> Post(string url, List<KeyValuePair<string, string>> fields)
        {
            try
            {
                using (HttpResponseMessage response = await http.PostAsync(url, new FormUrlEncodedContent(fields)))
                {
                    if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                    return await response.Content.ReadAsStringAsync();
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
                return string.Empty;
            }
        }

        internal void Wait()
        {
            answer.Wait();
        }

        public bool isDone { get { return answer.IsCompleted; } }
        public string text { get { return isDone ? answer.Result : string.Empty; } }
        public string data { get { return text; } }
        public string error { get { return isDone ? failure : null; } }
    }
}
