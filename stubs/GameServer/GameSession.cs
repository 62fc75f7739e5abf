// Stands in for the game server's side of one client connection: reads the client's packets
// (socket.cs framing), hands each to Replies and writes the answer back with the same group/sub.
using System.Net.Sockets;

namespace GameServer;

sealed class GameSession
{
    readonly StandInServer server;
    public StandInServer Server => server;
    readonly TcpClient client;
    readonly NetworkStream stream;
    readonly Replies replies;
    public Account Account;
    public Role Role;

    public GameSession(StandInServer server, TcpClient client, Replies replies)
    {
        this.server = server; this.client = client; this.replies = replies;
        stream = client.GetStream();
    }

    public async Task Run()
    {
        try
        {
            var head = new byte[7];
            while (await ReadAll(head))
            {
                int len = BitConverter.ToInt32(head, 0);   // little-endian like the client
                ushort group = BitConverter.ToUInt16(head, 4);
                byte sub = head[6];
                if (len < 7 || len > 1 << 20) break;
                var body = new byte[len - 7];
                if (!await ReadAll(body)) break;
                Handle(group, sub, body);
            }
        }
        catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException) { }
        if (Role != null) Role.LastSeen = World.Now;
        Close();
    }

    async Task<bool> ReadAll(byte[] buf)
    {
        for (int got = 0; got < buf.Length;)
        {
            int n = await stream.ReadAsync(buf, got, buf.Length - got);
            if (n <= 0) return false;
            got += n;
        }
        return true;
    }

    void Handle(ushort group, byte sub, byte[] body)
    {
        string name = $"0x{group:X2}/{sub:X2}";
        if (server.Muted) { server.Log($"muted, no answer to {name}"); return; }
        var fn = replies.Find(group, sub);
        if (fn == null) { server.Log($"unknown request {name} ({body.Length} bytes), no answer"); return; }
        PackWriter reply;
        try { reply = fn(this, new PackReader(body)); }
        catch (Exception e) { server.Log($"{name} failed: {e}"); return; }
        if (reply == null && then.Count == 0) { server.Log($"{name} not answered (not signed in or no role)"); return; }
        if (reply != null) Send(reply);
        foreach (var p in then) Send(p);
        then.Clear();
    }

    readonly List<PackWriter> then = new List<PackWriter>();
    /// <summary>A push that follows the reply being built (or stands alone for a request that has no reply).</summary>
    public void Then(PackWriter p) => then.Add(p);

    public void Send(PackWriter p)
    {
        byte[] a = p.ToArray();
        try { lock (stream) stream.Write(a, 0, a.Length); } catch { }
    }

    public void Close() { try { client.Close(); } catch { } }
}
