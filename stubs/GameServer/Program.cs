// Stand-in for the game's PHP server (not its code): an HttpListener on 127.0.0.1 that answers each
// .php endpoint the connectors call, in MessagePack (JSON when e=j), computed from the request and
// an in-memory store of accounts. It also serves the asset bundles (zip archives of TextAssets) that
// AssetBundleConnector downloads. Usage: GameServer [port] [--exit-on-stdin-close] (port also from
// env GAME_SERVER_PORT, default 8080); it prints "listening on http://127.0.0.1:<port>/" once ready.
// With --exit-on-stdin-close it ends when its standard input closes (a test that started it ended).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8080;
            string fromEnv = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            bool exitOnStdinClose = Array.IndexOf(args, "--exit-on-stdin-close") >= 0;
            args = Array.FindAll(args, a => !a.StartsWith("--"));
            if (args.Length > 0) port = int.Parse(args[0]);
            else if (!string.IsNullOrEmpty(fromEnv)) port = int.Parse(fromEnv);
            using (var server = new Server(port, Server.FindResources()))
            {
                server.Start();
                Console.WriteLine("listening on " + server.BaseUrl);
                Console.Out.Flush();
                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
                if (exitOnStdinClose) new Thread(() => { try { while (Console.In.ReadLine() != null) { } } catch { } stop.Set(); }) { IsBackground = true }.Start();
                stop.Wait();
            }
            return 0;
        }
    }

    // One HTTP request as the handlers see it.
    public sealed class Request
    {
        public string Path;
        public Dictionary<string, string> Form = new Dictionary<string, string>();
        public List<string> SessionCookies = new List<string>();

        public string Get(string key, string def = "") { return Form.TryGetValue(key, out string v) ? v : def; }
        public int GetInt(string key, int def = 0) { return int.TryParse(Get(key), out int v) ? v : def; }
        public bool Has(string key) { return Form.ContainsKey(key); }
    }

    // One answer: a map (serialized as MessagePack or JSON), or raw bytes.
    public sealed class Answer
    {
        public Dictionary<string, object> Map;
        public byte[] Raw;
        public string ContentType = "application/octet-stream";
        public string SetCookie;
        public int Status = 200;
    }

    public sealed class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Thread thread;
        public readonly Game Game;
        // where the server notes what a request carried that its answer does not show (none by default)
        public Action<string> Log;
        public int Port { get; private set; }
        public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }

        public Server(int port, string resourcesRoot)
        {
            Port = port;
            Game = new Game(this, resourcesRoot);
            listener.Prefixes.Add(BaseUrl);
            thread = new Thread(Loop) { IsBackground = true, Name = "GameServer" };
        }

        // The repo's Resources folder: the first one found walking up from the current directory.
        public static string FindResources()
        {
            string env = Environment.GetEnvironmentVariable("GAME_SERVER_RESOURCES");
            if (!string.IsNullOrEmpty(env)) return env;
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) return Path.Combine(d.FullName, "Resources");
            return null;
        }

        public void Start()
        {
            listener.Start();
            thread.Start();
        }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            try
            {
                Request req = Parse(ctx.Request);
                Answer answer;
                lock (Game) answer = Game.Handle(req);
                byte[] body = answer.Raw;
                if (answer.Map != null)
                {
                    if (req.Get("e") == "j")
                    {
                        body = Encoding.UTF8.GetBytes(System.Text.Json.JsonSerializer.Serialize(answer.Map));
                        answer.ContentType = "application/json";
                    }
                    else
                    {
                        body = MessagePack.MessagePackSerializer.Serialize<object>(answer.Map, MessagePack.Resolvers.ContractlessStandardResolver.Options);
                        answer.ContentType = "application/x-msgpack";
                    }
                }
                ctx.Response.StatusCode = answer.Status;
                ctx.Response.ContentType = answer.ContentType;
                if (answer.SetCookie != null) ctx.Response.AddHeader("Set-Cookie", answer.SetCookie);
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer: " + e);
                try { ctx.Response.StatusCode = 500; } catch { }
            }
            finally
            {
                try { ctx.Response.Close(); } catch { }
            }
        }

        static Request Parse(HttpListenerRequest r)
        {
            var req = new Request { Path = r.Url.AbsolutePath.TrimStart('/') };
            AddPairs(req.Form, r.Url.Query.TrimStart('?'));
            if (r.HasEntityBody)
                using (var reader = new StreamReader(r.InputStream, Encoding.UTF8))
                    AddPairs(req.Form, reader.ReadToEnd());
            string cookie = r.Headers["Cookie"];
            if (cookie != null)
                foreach (string part in cookie.Split(';', ','))
                {
                    string[] kv = part.Trim().Split('=', 2);
                    if (kv.Length == 2 && kv[0] == "PHPSESSID") req.SessionCookies.Add(kv[1]);
                }
            return req;
        }

        static void AddPairs(Dictionary<string, string> form, string s)
        {
            foreach (string pair in s.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split('=', 2);
                form[Uri.UnescapeDataString(kv[0].Replace('+', ' '))] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
            }
        }

        public void Dispose()
        {
            try { listener.Stop(); listener.Close(); } catch { }
        }
    }
}
