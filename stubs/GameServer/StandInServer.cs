// Stands in for the game's servers, which are not part of the project: the sign-in web service, the
// resource host and the game server itself, on 127.0.0.1. Replies are computed from the request,
// per-account state held in memory, and the Resources/LDB tables the client reads.
using System.Net;
using System.Net.Sockets;

namespace GameServer;

public sealed partial class StandInServer : IDisposable
{
    readonly World world;
    readonly HttpFront http;
    readonly Replies replies;
    readonly List<GameSession> sessions = new List<GameSession>();
    TcpListener tcp, tcp2;

    /// <summary>bundleDir: a folder of bundle files to publish for the update check (none if null);
    /// apkVer: the client version the update check asks for.</summary>
    public StandInServer(string resourcesDir, string bundleDir = null, int apkVer = 1)
    {
        world = new World(new Tables(resourcesDir));
        http = new HttpFront(this, world, bundleDir, apkVer);
        replies = new Replies(world);
    }

    internal World World => world;
    public int HttpPort => http.Port;
    public int TcpPort { get; private set; }
    /// <summary>The second area's game port: the same game server and accounts as TcpPort's.</summary>
    public int TcpPort2 { get; private set; }
    internal bool Muted { get; private set; }
    internal bool IsOnline(Role r) { lock (sessions) return sessions.Any(s => s.Role == r); }
    internal List<GameSession> Online() { lock (sessions) return sessions.Where(s => s.Role != null).ToList(); }
    /// <summary>Pushes a packet to every client playing that role.</summary>
    internal void PushTo(Role r, PackWriter p) { foreach (var s in Online().Where(s => s.Role == r)) s.Send(p); }
    internal int OnlineCount { get { lock (sessions) return sessions.Count(s => s.Role != null); } }

    /// <summary>Starts the listeners on loopback (the second area's on a free port); 0 picks a free port.</summary>
    public void Start(int httpPort = 0, int tcpPort = 0)
    {
        tcp = new TcpListener(IPAddress.Loopback, tcpPort);
        tcp.Start();
        TcpPort = ((IPEndPoint)tcp.LocalEndpoint).Port;
        tcp2 = new TcpListener(IPAddress.Loopback, 0);
        tcp2.Start();
        TcpPort2 = ((IPEndPoint)tcp2.LocalEndpoint).Port;
        http.Start(httpPort);
        _ = Task.Run(() => AcceptLoop(tcp));
        _ = Task.Run(() => AcceptLoop(tcp2));
        Log($"http on 127.0.0.1:{HttpPort}, game on 127.0.0.1:{TcpPort} and :{TcpPort2}");
    }

    async Task AcceptLoop(TcpListener tcp)
    {
        while (true)
        {
            TcpClient c;
            try { c = await tcp.AcceptTcpClientAsync(); } catch { return; }
            var s = new GameSession(this, c, replies);
            lock (sessions) sessions.Add(s);
            _ = Task.Run(async () => { await s.Run(); lock (sessions) sessions.Remove(s); });
        }
    }

    /// <summary>An operator's typed line; returns what it did.</summary>
    public string Command(string line)
    {
        string[] w = (line ?? "").Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string cmd = w.Length > 0 ? w[0].ToLowerInvariant() : "";
        List<GameSession> all; lock (sessions) all = sessions.ToList();
        switch (cmd)
        {
            case "say" when w.Length > 1:
                string text = line.Trim().Substring(3).Trim();
                foreach (var s in all) s.Send(new PackWriter(0x10, 0x01).Str(text));
                return $"said to {all.Count} client(s): {text}";
            case "notice" when w.Length > 1:     // a system line (0x37/09): the chat's system channel and the broadcast bar
                string notice = line.Trim().Substring(6).Trim();
                foreach (var s in Online()) s.Send(new PackWriter(0x37, 0x09).U8(0).Str(notice));
                return $"noticed to {OnlineCount} player(s): {notice}";
            case "kick" when w.Length > 1:
            case "kickmsg" when w.Length > 2:
                var hit = all.Where(s => s.Account != null && (s.Account.Name == w[1] || s.Role?.Name == w[1])).ToList();
                foreach (var s in hit) s.Send(cmd == "kick" ? new PackWriter(0x10, 0x02) : new PackWriter(0x10, 0x03).Str(w[2]));
                return $"kicked {hit.Count} client(s) of {w[1]}";
            case "give" when w.Length > 2 && w[2].Split(' ') is [var what, var n] && int.TryParse(n, out int count):
                return replies.Give(this, w[1], what, count);
            case "level" when w.Length > 2 && short.TryParse(w[2], out short lv):
                return replies.SetLevel(w[1], lv);
            case "mute": Muted = true; return "muted: requests get no answer";
            case "unmute": Muted = false; return "unmuted: requests are answered";
            case "clock" when w.Length > 1:
                return Replies.SetClock(w[1]);
            case "who":
                return string.Join("\n", all.Select(s => $"{s.Account?.Name ?? "(not signed in)"} {s.Role?.Name}{(s.Role == null ? "" : $" at {MapId.Chapter(s.Role.MapId)}/{(sbyte)MapId.Gate(s.Role.MapId)}")}")) is var t && t != "" ? t : "nobody connected";
            default:
                return "commands: say <text> | notice <text> | kick <account> | kickmsg <account> <text> | give <account> <itemId|exp|coins> <count> | level <account> <lv> | clock <hh:mm>|off | mute | unmute | who";
        }
    }

    internal void Log(string msg) => Console.Error.WriteLine("[server] " + msg);

    public void Dispose()
    {
        try { tcp?.Stop(); } catch { }
        try { tcp2?.Stop(); } catch { }
        http.Stop();
        lock (sessions) foreach (var s in sessions) s.Close();
    }
}
