/*
 * Stands a loopback TcpListener in for the server and steps the game's loop by hand. Two requests
 * go out through sendPack.sendMail and are read raw from the accepted socket. Two replies built
 * with CreatePack then come back in two sends, the first one cut short. The test checks that the
 * reader waits for whole packets and hands each to the request's callback with its fields.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Common;
using UnityEngine;
using Xunit;

// The packet layout as the game writes and reads it, over a real loopback connection.
public class PacketTests
{
    static void StepUntil(System.Func<bool> done)
    {
        // At most 300 steps, each followed by a 2 ms sleep, before the condition has to hold.
        for (int i = 0; i < 300 && !done(); i++) { PlayerLoop.Step(); System.Threading.Thread.Sleep(2); }
        Assert.True(done());
    }

    static byte[] Reply(uint id, string text, float f, ulong big)
    {
        var p = new CreatePack();
        p.createHeader();
        p.addShort(0x39);
        p.addByte(0x05);
        p.addInt(id);
        p.addString_word(text);
        p.AddRange(System.BitConverter.GetBytes(f));
        p.AddRange(System.BitConverter.GetBytes(big));
        p.createOver();
        return p.ToArray();
    }

    [Fact]
    public void RequestsAndSplitOrJoinedRepliesKeepTheLayout()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        bool connected = false;
        // Port 0 lets the listener pick a free port, read back from its endpoint.
        DDOLSingleton<socket>.Instance.connectServer("127.0.0.1", (ushort)((IPEndPoint)listener.LocalEndpoint).Port, ok => connected = ok);
        StepUntil(() => connected);
        Socket server = listener.AcceptSocket();

        var got = new List<string>();
        System.Action<uint, ParsePack, deal_recv> cb = (len, p, d) =>
            got.Add(len + ":" + p.getInt() + ":" + p.getString_word() + ":" + p.getFloat() + ":" + p.getInt64());
        Assert.True(sendPack.sendMail(7, "hi", 21, 1, false, cb));
        Assert.True(sendPack.sendMail(8, "yo", 22, 1, false, cb));
        var buf = new byte[40];
        // Receive may return fewer bytes than asked for, so the loop runs until all 40 bytes of
        // the two requests are in.
        int n = 0;
        while (n < 40) n += server.Receive(buf, n, 40 - n, SocketFlags.None);
        // Only the first request is compared.
        Assert.Equal(new byte[] { 20, 0, 0, 0, 0x39, 0, 5, 7, 0, 0, 0, 2, 0, (byte)'h', (byte)'i', 0, 21, 0, 1, 0 }, buf.Take(20).ToArray());

        // 0x01020304 prints as 16909060 and 1UL << 40 as 1099511627776; the second reply carries
        // an empty string and a negative float.
        byte[] a = Reply(0x01020304, "好", 1.5f, 1UL << 40), b = Reply(9, "", -2f, 3);
        // Five bytes are not a whole packet, so no callback may run yet.
        server.Send(a.Take(5).ToArray());
        for (int i = 0; i < 5; i++) { PlayerLoop.Step(); System.Threading.Thread.Sleep(2); }
        Assert.Empty(got);
        // The rest of the first reply and all of the second arrive in one send and produce both
        // callbacks.
        server.Send(a.Skip(5).Concat(b).ToArray());
        StepUntil(() => got.Count == 2);
        Assert.Equal(new[] { (a.Length - 7) + ":16909060:好:1.5:1099511627776", (b.Length - 7) + ":9::-2:3" }, got);

        DDOLSingleton<socket>.Instance.closeSocket();
        server.Close();
        listener.Stop();
    }
}
