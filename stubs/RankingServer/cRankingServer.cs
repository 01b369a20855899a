// Stand-in for Color Soccer's own game server: the web API behind cWebPacketHandler
// (/login, /setProfile, /setRanking, /getRanking), answering over HTTP on a loopback address
// and keeping users, profiles and best scores in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RankingServer
{
    /// <summary>
    /// The game's server: POST JSON bodies in the form of cWebPacketReqBase and its packets,
    /// answers in the form of cWebPacketResBase (header.resultCode 1 success, 0 refused).
    /// </summary>
    public class cRankingServer : IDisposable
    {
        /// <summary> One registered user. </summary>
        private class cUser
        {
            public string token;
            public int country;
            public string nickname = string.Empty;
            public int score;
            public bool ranked;
            public int order;
        }

        private readonly Dictionary<string, cUser> _users = new Dictionary<string, cUser>();
        private HttpListener _listener;
        private Thread _thread;

        /// <summary>
        /// Starts listening on inBaseAddress (e.g. "http://127.0.0.1:18080").
        /// </summary>
        public void Start(string inBaseAddress)
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add(inBaseAddress.TrimEnd('/') + "/");
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        /// <summary>
        /// Stops listening.
        /// </summary>
        public void Stop()
        {
            if (_listener == null) return;
            _listener.Close();
            _thread.Join();
            _listener = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }

                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();

                JObject answer = null;
                lock (_users)
                    answer = Answer(context.Request.Url.AbsolutePath, body);

                if (answer == null)
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    continue;
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
                context.Response.ContentType = "application/json;charset=UTF-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// The answer to a request on inPath, or null for an unknown path.
        /// </summary>
        private JObject Answer(string inPath, string inBody)
        {
            if (inPath != "/login" && inPath != "/setProfile" && inPath != "/setRanking" && inPath != "/getRanking")
                return null;

            JObject request;
            try { request = JObject.Parse(inBody); }
            catch (JsonException) { return Result(0); }

            string userId = (string)request["userInfo"]?["userId"];
            string token = (string)request["userInfo"]?["token"];
            if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(token))
                return Result(0);

            cUser user;
            if (inPath == "/login")
            {
                if (_users.TryGetValue(userId, out user) == false)
                {
                    user = new cUser { order = _users.Count };
                    _users.Add(userId, user);
                }
                user.token = token;

                JObject login = Result(1);
                login["resultCode"] = 1;
                login["profile"] = Profile(user);
                return login;
            }

            if (_users.TryGetValue(userId, out user) == false || user.token != token)
                return Result(0);

            switch (inPath)
            {
                case "/setProfile":
                    user.country = (int?)request["profile"]?["country"] ?? 0;
                    user.nickname = (string)request["profile"]?["nickname"] ?? string.Empty;
                    return Result(1);

                case "/setRanking":
                    KeepScore(user, (int?)request["score"] ?? 0);
                    return Result(1);

                default:
                    KeepScore(user, (int?)request["score"] ?? 0);
                    var list = new JArray();
                    int rank = 1;
                    foreach (cUser each in _users.Values.Where(x => x.ranked).OrderByDescending(x => x.score).ThenBy(x => x.order))
                    {
                        list.Add(new JObject
                        {
                            ["myRanking"] = each == user,
                            ["rank"] = rank++,
                            ["score"] = each.score,
                            ["profile"] = Profile(each),
                        });
                    }
                    JObject ranking = Result(1);
                    ranking["body"] = new JObject
                    {
                        ["topRankingList"] = new JArray(list.Take(3).Select(x => x.DeepClone())),
                        ["rankingList"] = list,
                    };
                    return ranking;
            }
        }

        private static void KeepScore(cUser inUser, int inScore)
        {
            if (inUser.ranked == false || inScore > inUser.score)
                inUser.score = inScore;
            inUser.ranked = true;
        }

        private static JObject Profile(cUser inUser)
        {
            return new JObject { ["country"] = inUser.country, ["nickname"] = inUser.nickname };
        }

        private static JObject Result(int inResultCode)
        {
            return new JObject { ["header"] = new JObject { ["resultCode"] = inResultCode } };
        }
    }
}
