// Stands in for the game's web side: the sign-in service (/api/auth/user/login|quicklogin|create),
// the resource host (game_res/notice.txt, area.txt, bundle/.../MajorVer.json, MinorVer.json and the
// bundles the operator publishes) and
// the payment page (/recharge). Plain HTTP/1.1 on 127.0.0.1, one request per connection.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace GameServer;

sealed class HttpFront
{
    // dataDefine.ERROR values the client turns into text with GameData.loginErrorToString.
    const int ERR_LOGIN = 1, ERR_ACCOUNTLENGTH = 5, ERR_PSDLENGTH = 6, ERR_ACCOUNTEXIST = 7;
    readonly StandInServer server;
    readonly World world;
    TcpListener listener;
    public int Port { get; private set; }

    // The operator's published bundles (relative path -> versionId, size), listed by MinorVer.json.
    readonly Dictionary<string, (int ver, long size)> bundles = new Dictionary<string, (int, long)>();
    readonly string bundleDir;
    readonly int apkVer;

    /// <summary>Every file under bundleDir is published as it is now: its time is its versionId.</summary>
    public HttpFront(StandInServer server, World world, string bundleDir, int apkVer)
    {
        this.server = server; this.world = world; this.bundleDir = bundleDir; this.apkVer = apkVer;
        if (!string.IsNullOrEmpty(bundleDir))
            foreach (var f in new DirectoryInfo(bundleDir).GetFiles("*", SearchOption.AllDirectories))
                bundles[Path.GetRelativePath(bundleDir, f.FullName).Replace('\\', '/')] =
                    ((int)new DateTimeOffset(f.LastWriteTimeUtc).ToUnixTimeSeconds(), f.Length);
    }

    public void Start(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        _ = Task.Run(AcceptLoop);
    }
    public void Stop() { try { listener?.Stop(); } catch { } }

    async Task AcceptLoop()
    {
        while (true)
        {
            TcpClient c;
            try { c = await listener.AcceptTcpClientAsync(); } catch { return; }
            _ = Task.Run(() => Serve(c));
        }
    }

    async Task Serve(TcpClient c)
    {
        using (c)
        {
            try
            {
                var s = c.GetStream();
                var head = new List<byte>();
                while (head.Count < 4 || head[^4] != '\r' || head[^3] != '\n' || head[^2] != '\r' || head[^1] != '\n')
                {
                    int b = s.ReadByte();
                    if (b < 0 || head.Count > 65536) return;
                    head.Add((byte)b);
                }
                string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n");
                string[] first = lines[0].Split(' ');
                int len = lines.Where(l => l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                               .Select(l => int.Parse(l.Substring(15).Trim())).FirstOrDefault();
                var body = new byte[len];
                for (int got = 0; got < len;) { int n = await s.ReadAsync(body, got, len - got); if (n <= 0) return; got += n; }
                string target = first.Length > 1 ? first[1] : "/";
                int q = target.IndexOf('?');
                string path = q < 0 ? target : target.Substring(0, q);
                var form = Form(Encoding.UTF8.GetString(body));
                foreach (var p in Form(q < 0 ? "" : target.Substring(q + 1))) form.TryAdd(p.Key, p.Value);
                byte[] bundle = Bundle(path);
                var (status, type, text) = bundle != null ? (200, "application/octet-stream", "") : Route(first[0], path, form);
                server.Log($"http {first[0]} {target} -> {status}");
                byte[] payload = bundle ?? Encoding.UTF8.GetBytes(text);
                string header = $"HTTP/1.1 {status} {(status == 200 ? "OK" : "Not Found")}\r\nContent-Type: {type}\r\nContent-Length: {payload.Length}\r\nConnection: close\r\n\r\n";
                await s.WriteAsync(Encoding.ASCII.GetBytes(header));
                await s.WriteAsync(payload);
            }
            catch (Exception e) { server.Log("http error: " + e.Message); }
        }
    }

    static Dictionary<string, string> Form(string s) => s.Split('&', StringSplitOptions.RemoveEmptyEntries)
        .Select(kv => kv.Split('=', 2)).GroupBy(kv => Unescape(kv[0]))
        .ToDictionary(g => g.Key, g => g.First().Length > 1 ? Unescape(g.First()[1]) : "");
    static string Unescape(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));

    (int, string, string) Route(string method, string path, Dictionary<string, string> f)
    {
        const string json = "application/json; charset=utf-8", text = "text/plain; charset=utf-8";
        string file = path.Substring(path.LastIndexOf('/') + 1);
        if (path.EndsWith("/api/auth/user/login/")) return (200, json, Login(f.GetValueOrDefault("account"), f.GetValueOrDefault("password")));
        if (path.EndsWith("/api/auth/user/quicklogin/")) return (200, json, QuickLogin(f.GetValueOrDefault("device_id")));
        if (path.EndsWith("/api/auth/user/create/")) return (200, json, Register(f.GetValueOrDefault("account"), f.GetValueOrDefault("password")));
        if (file == "notice.txt") return (200, text, Notice());
        if (file == "area.txt") return (200, text, AreaList());
        // The update check (GameUpdateModule): resVer is the newest bundle's versionId (1 with none).
        if (file == "MajorVer.json") return (200, json, $"{{\"apkVer\":{apkVer},\"resVer\":{bundles.Values.Select(b => b.ver).Append(1).Max()}}}");
        if (file == "MinorVer.json")
            return (200, json, "{" + string.Join(",", bundles.Select(b => $"\"{b.Key}\":{{\"versionId\":{b.Value.ver},\"bundleSize\":{b.Value.size},\"bundleHash\":\"\"}}")) + "}");
        if (path == "/recharge") return (200, "text/html; charset=utf-8", Recharge(f));
        return (404, text, "not found");
    }

    /// <summary>A published bundle's bytes as the file holds them now.</summary>
    byte[] Bundle(string path)
    {
        const string dir = "/game_res/bundle/android/";
        string rel = path.StartsWith(dir) ? Uri.UnescapeDataString(path.Substring(dir.Length)) : null;
        return rel != null && bundles.ContainsKey(rel) ? File.ReadAllBytes(Path.Combine(bundleDir, rel)) : null;
    }

    static string Reply(int errcode, string token = null) =>
        errcode == 0 ? $"{{\"status\":0,\"errcode\":0,\"result\":\"{token}\"}}" : $"{{\"status\":1,\"errcode\":{errcode},\"result\":null}}";

    static bool LengthOk(string s) => s != null && s.Length >= 4 && s.Length <= 16;   // UI_Register_Panel: 4 to 16

    string Login(string account, string password)
    {
        var a = account == null ? null : world.Find(account);
        if (a == null || a.Password != password) return Reply(ERR_LOGIN);
        return Reply(0, world.IssueToken(a));
    }

    string Register(string account, string password)
    {
        if (!LengthOk(account)) return Reply(ERR_ACCOUNTLENGTH);
        if (!LengthOk(password)) return Reply(ERR_PSDLENGTH);
        lock (world)
        {
            if (world.Find(account) != null) return Reply(ERR_ACCOUNTEXIST);
            return Reply(0, world.IssueToken(world.Create(account, password)));
        }
    }

    /// <summary>A guest account per device, made on its first quick login.</summary>
    string QuickLogin(string device)
    {
        if (string.IsNullOrEmpty(device)) return Reply(ERR_LOGIN);
        string key = "\u0001guest:" + device;   // not an account name a player can register
        lock (world) return Reply(0, world.IssueToken(world.Find(key) ?? world.Create(key, null)));
    }

    string Notice()
    {
        var roles = world.AllRoles().ToList();
        return "【公告】本机测试服务器\n" +
               $"服务器时间：{DateTime.Now:yyyy-MM-dd HH:mm}\n" +
               $"当前在线：{server.OnlineCount} 人，已创建角色：{roles.Count} 个。\n" +
               "本服务器不收取任何费用，充值页面不会扣款。";
    }

    /// <summary>area.txt as newLogin.parseAreaInfo reads it: CRLF lines (values end at '\r').</summary>
    string AreaList()
    {
        // AreaItem badges: 1 new, 2 smooth, 3 full, 4 maintenance (not selectable).
        int status = server.Muted ? 4 : !world.AllRoles().Any() ? 1 : server.OnlineCount >= 100 ? 3 : 2;
        return string.Concat(new[] { "[所有区]", "count=2", "area1=1", "areaname1=本机一区", "ip1=127.0.0.1",
            $"port1={server.TcpPort}", $"status1={status}", "area2=2", "areaname2=本机二区", "ip2=127.0.0.1",
            $"port2={server.TcpPort2}", $"status2={status}" }.Select(l => l + "\r\n"));
    }

    /// <summary>The payment page: takes the order and sends the form's "finished" event; the order goes
    /// to the pay SDK, which never pays (StandInServer.TakeOrder).</summary>
    string Recharge(Dictionary<string, string> f)
    {
        string v(string k) => WebUtility.HtmlEncode(f.GetValueOrDefault(k, ""));
        string order = server.TakeOrder(f);
        return "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>充值</title></head><body>" +
               $"<h3>{v("game")} 充值</h3><p>区 {v("area")}，角色 {v("player")}</p>" +
               $"<p>{v("item")} × {v("count")}，金额 {v("money")} 元（类型 {v("type")}）</p>" +
               (order == null ? "<p>订单无效。</p>" : $"<p>订单 {order}，<a href=\"uniwebview://event?ev=finished\">前往支付</a></p>") +
               "<p>测试服务器不接受付款，本订单不会完成。</p></body></html>";
    }
}
