/*
 * Posts a JSON body on a thread-pool thread, not the caller's, and hands the callback one of two
 * shapes: the body of a successful answer with a null message, or an empty result with a status
 * line or an exception's message.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Framework.Network
{
    /// <summary>
    /// HTTP POST in the background; the callback gets the answer's body, or an empty result and the
    /// error's message.
    /// </summary>
    public class XHttp
    {
        /// <summary>
        /// timeout is in milliseconds and covers the whole exchange of one request.
        /// </summary>
        public void RequestAsync(string url, string userAgent, string postData, int timeout, bool flag, Action<string, string> callback)
        {
            Task.Run(() =>
            {
                // These defaults form the failure shape; result changes only on a success status,
                // so the caller can test the message for null to tell success from failure.
                string result = string.Empty;
                string message = null;
                try
                {
                    using (HttpClient client = new HttpClient())
                    {
                        client.Timeout = TimeSpan.FromMilliseconds(timeout);
                        client.DefaultRequestHeaders.UserAgent.TryParseAdd(userAgent);
                        // Result blocks only this worker thread, and a failure arrives wrapped in
                        // an AggregateException, which GetBaseException unwraps in the catch.
                        using (HttpResponseMessage response = client.PostAsync(url, new StringContent(postData, Encoding.UTF8, "application/json")).Result)
                        {
                            string body = response.Content.ReadAsStringAsync().Result;
                            if (response.IsSuccessStatusCode)
                            {
                                result = body;
                            }
                            else
                            {
                                // An answer of status 404 with reason "Not Found" gives the
                                // message "404 Not Found".
                                message = (int)response.StatusCode + " " + response.ReasonPhrase;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // A timeout lands here too, with the message of the cancelled task.
                    message = e.GetBaseException().Message;
                }
                callback(result, message);
            });
        }
    }
}
