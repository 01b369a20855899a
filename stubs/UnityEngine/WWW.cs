// Stand-in for UnityEngine.WWW: a real HTTP POST, done before the constructor returns (so a request to
// the loopback server is answered within the frame that sent it); prints what it sends and gets.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public bool isDone { get; private set; }
        /// <summary> Null on success; else the HTTP status ("404 Not Found") or what went wrong. </summary>
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);

        /// <summary> POSTs the data to the address with the headers (Content-Type goes on the content). </summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            Console.WriteLine("[WWW] POST " + url + " " + Encoding.UTF8.GetString(postData));
            try
            {
                using var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData) };
                foreach (var header in headers)
                {
                    if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                        request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                using var response = _client.Send(request);
                bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                string status = (int)response.StatusCode + " " + response.ReasonPhrase;
                error = response.IsSuccessStatusCode ? null : status;
                Console.WriteLine("[WWW] " + status + " " + text);
            }
            catch (Exception e)
            {
                error = e.Message;
                Console.WriteLine("[WWW] failed: " + error);
            }
            isDone = true;
        }

        public void Dispose() { }
    }
}
