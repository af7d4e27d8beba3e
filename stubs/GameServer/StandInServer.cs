// Plain stand-in of the game's web service (a game server, not rebuilt): it serves
// http://127.0.0.1:PORT/webservice/index.php, reads both request forms the game sends (form fields
// "method" and "params", or a {"request":"{\"method\":...,\"params\":...}"} body), keeps each user it
// sees in memory and answers {"error":0,"data":{...}}, or {"error":1} when a request can't be done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class StandInServer : IDisposable
    {
        class User
        {
            public string id;
            public double gold;
            public double diamond;
            public int level = 1;
        }

        readonly HttpListener listener = new HttpListener();
        readonly List<User> users = new List<User>();
        readonly double startGold;
        readonly double startDiamond;

        public StandInServer(int port, double gold, double diamond)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            startGold = gold;
            startDiamond = diamond;
            Url = "http://127.0.0.1:" + port + "/webservice/index.php";
        }

        public string Url { get; private set; }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                string reply;
                try { reply = Handle(context.Request); }
                catch (Exception) { reply = "{\"error\":1}"; }
                byte[] body = System.Text.Encoding.UTF8.GetBytes(reply);
                context.Response.ContentType = "application/json";
                context.Response.StatusCode = reply == null ? 404 : 200;
                if (reply != null) context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        string Handle(HttpListenerRequest request)
        {
            if (request.Url.AbsolutePath != "/webservice/index.php") return null;
            string text = new StreamReader(request.InputStream).ReadToEnd();
            string method;
            JObject parameters;
            if ((request.ContentType ?? string.Empty).StartsWith("application/x-www-form-urlencoded"))
            {
                var form = HttpUtility.ParseQueryString(text);
                method = form["method"];
                parameters = JObject.Parse(form["params"] ?? "{}");
            }
            else
            {
                JObject inner = JObject.Parse((string)JObject.Parse(text)["request"]);
                method = (string)inner["method"];
                parameters = (JObject)inner["params"] ?? new JObject();
            }
            Console.WriteLine("Request " + method + " " + parameters.ToString(Formatting.None));
            lock (users)
            {
                JObject data = Answer(method, parameters);
                return data == null ? "{\"error\":1}" : new JObject { ["error"] = 0, ["data"] = data }.ToString(Formatting.None);
            }
        }

        User Get(string id)
        {
            User user = users.Find(u => u.id == id);
            if (user == null)
            {
                user = new User { id = id, gold = startGold, diamond = startDiamond };
                users.Add(user);
            }
            return user;
        }

        /// <summary>The data of the answer, or null when the request can't be done.</summary>
        JObject Answer(string method, JObject p)
        {
            switch (method)
            {
                case "convertMoney":
                {
                    User user = Get((string)p["user_id_"]);
                    double quantity = (double)p["quantity"];
                    if ((string)p["type"] == "gold")
                    {
                        if (quantity < 0 || user.gold < quantity) return null;
                        user.gold -= quantity;
                        user.diamond += Math.Floor(quantity / 1500);
                    }
                    else
                    {
                        if (quantity < 0 || user.diamond < quantity) return null;
                        user.diamond -= quantity;
                        user.gold += quantity * 1000;
                    }
                    return new JObject { ["gold"] = user.gold, ["diamond"] = user.diamond };
                }
                case "getAward":
                    Get((string)p["user_id"]);
                    return new JObject();
                case "LoginRequest":
                {
                    User me = Get((string)p["userid"]);
                    if (string.IsNullOrEmpty((string)p["access_token1"])) return new JObject { ["status"] = 0 };
                    JArray friends = new JArray(users.Where(u => u != me).Select(u => new JObject { ["user_id"] = u.id, ["gold"] = u.gold, ["level"] = u.level }));
                    return new JObject { ["status"] = 1, ["friends"] = friends, ["requests"] = new JArray() };
                }
                case "LeaderBoardRequest":
                    Get((string)p["userid"]);
                    return new JObject
                    {
                        ["leaders"] = new JArray(users.OrderByDescending(u => u.gold).Select(u => new JObject { ["sns_type"] = 1, ["user_id"] = u.id, ["username"] = u.id, ["gold"] = u.gold, ["level"] = u.level }))
                    };
                case "SendGiftRequest":
                    Get((string)p["userid"]);
                    return new JObject();
                default:
                    return null;
            }
        }
    }
}
