/*
 * Runs the client's single TCP connection. connectServer opens it in a coroutine with a
 * five-second limit and starts a receive loop on socket callback threads. That loop appends bytes
 * to m_lsPack and cuts them into length-prefixed packets in m_lsFinish, which the game drains with
 * getRecvPack under the same lock. send registers a reply handler with PackDeal before writing,
 * Update sends a keepalive every ten seconds, and closeSocket drops the socket, the handlers and
 * both buffers.
 */
using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;

public partial class socket : DDOLSingleton<socket>
{
    private float _waitTime;
    private Socket sock;
    private const int MAX_BUFFER_SIZE = 0x400;
    /// <summary>
    /// One receive buffer serves every BeginReceive, so received bytes are copied out before the
    /// next receive starts.
    /// </summary>
    private byte[] m_buffer = new byte[0x400];
    private List<byte> m_lsPack = new List<byte>();
    private List<byte[]> m_lsFinish = new List<byte[]>();

    public bool checkNetIsOk(Action cb)
    {
        if (!this.checkNetValid())
        {
            return false;
        }
        return sendPack.keepConnect(delegate (uint s, ParsePack p, deal_recv d)
        {
            d.fn_0x11_0x02(p, s);
            cb();
        });
    }

    public bool checkNetValid()
    {
        // Poll with SelectRead returns true when the peer has closed or when unread data is
        // waiting; either case makes this false.
        return ((this.sock != null) && !this.sock.Poll(1, SelectMode.SelectRead));
    }

    public void closeSocket()
    {
        if (this.sock != null)
        {
            this.sock.Close();
            this.sock = null;
            // Pending reply callbacks and partly received data belong to the old connection, so
            // they are discarded with it.
            DDOLSingleton<PackDeal>.Instance.clearAllCb();
            this.m_lsPack.Clear();
            this.m_lsFinish.Clear();
        }
    }

    public void connectServer(string ip, ushort port, Action<bool> cb)
    {
        DDOLSingleton<comStart>.Instance.StartCoroutine(this._connect(ip, port, delegate (bool b)
        {
            if (b)
            {
                SocketError error3;
                // The out error reports an immediate failure to start receiving; later failures
                // show up in recvPack.
                this.sock.BeginReceive(this.m_buffer, 0, 0x400, SocketFlags.None, out error3, new AsyncCallback(this.recvPack), null);
                if (error3 == SocketError.Success)
                {
                    cb(true);
                }
                else
                {
                    cb(false);
                }
            }
            else
            {
                cb(false);
            }
        }));
    }

    private IEnumerator _connect(string ip, ushort port, Action<bool> cb)
    {
        yield return null;
        this.m_lsFinish.Clear();
        this.m_lsPack.Clear();
        float wait_time = 5f;
        this.sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        IAsyncResult connResult = this.sock.BeginConnect(ip, port, null, null);
        // Polls once per frame using frame time; a connection that fails early still waits out the
        // five seconds, since only success ends the loop sooner.
        while (true)
        {
            if (connResult.IsCompleted && this.sock.Connected)
            {
                break;
            }
            wait_time -= Time.deltaTime;
            if (wait_time <= 0f)
            {
                break;
            }
            yield return null;
        }
        if (!connResult.IsCompleted || !this.sock.Connected)
        {
            this.sock.Close();
            this.sock = null;
            cb(false);
        }
        else
        {
            cb(true);
        }
    }

    public byte[] getRecvPack()
    {
        byte[] res = null;
        // The lock matches the one in recvPack, where finished packets are added from a socket
        // callback thread.
        lock (this)
        {
            if (this.m_lsFinish.Count != 0)
            {
                res = this.m_lsFinish[0];
                this.m_lsFinish.RemoveAt(0);
            }
        }
        return res;
    }

    /// <summary>
    /// Queues cb_recv with PackDeal under the reply's handler name (group and sub from the header),
    /// then writes the packet; false without a socket, and a failed write also calls cb_fail.
    /// </summary>
    public bool send(byte[] pack, Action<uint, ParsePack, deal_recv> cb_recv, Action cb_fail)
    {
        PackDeal pd = DDOLSingleton<PackDeal>.Instance;
        if (this.sock == null)
        {
            return false;
        }
        if (cb_recv != null)
        {
            // Bytes 4-5 hold the group as a little-endian short and byte 6 holds the sub-command,
            // as CreatePack writes them. Group 0x11 with sub 0x02 gives fn_0x11_0x02, and a group
            // above 0xFF prints more than two digits. Registering before the write means a fast
            // reply already finds its handler.
            pd.setRecvCb("fn_0x" + (pack[4] | (pack[5] << 8)).ToString("X2") + "_0x" + pack[6].ToString("X2"), cb_recv);
        }
        SocketError error = SocketError.SocketError;
        try
        {
            if (this.sock.Send(pack, 0, pack.Length, SocketFlags.None, out error) == pack.Length && error == SocketError.Success)
            {
                return true;
            }
        }
        catch (Exception e)
        {
            Debug.LogError("send failed: " + e.Message);
        }
        if (cb_fail != null)
        {
            cb_fail();
        }
        return false;
    }

    /// <summary>
    /// Moves one complete packet (its first 4 bytes give the total length, header included) from
    /// the front of buf to the finished list; false when only part of one has arrived.
    /// </summary>
    private bool checkPack(List<byte> buf)
    {
        if (buf.Count < 4)
        {
            return false;
        }
        // For example, 0A 00 00 00 gives 10: with 8 bytes buffered nothing happens, and with 25
        // the first 10 become a packet and 15 stay. The minimum of 7 is the 4 length bytes plus
        // the group and sub-command.
        int len = buf[0] | (buf[1] << 8) | (buf[2] << 16) | (buf[3] << 24);
        if (len < 7)
        {
            // A length shorter than the header cannot be framed: the stream is dropped.
            buf.Clear();
            return false;
        }
        if (len > buf.Count)
        {
            return false;
        }
        this.m_lsFinish.Add(buf.GetRange(0, len).ToArray());
        buf.RemoveRange(0, len);
        return true;
    }

    private void Update()
    {
        // Frame time accumulates whatever the connection state, and every 10 s a keepalive is sent
        // without a reply handler.
        this._waitTime += Time.deltaTime;
        if (this._waitTime >= 10f)
        {
            this._waitTime = 0f;
            sendPack.keepConnect(null);
        }
    }

    private void recvPack(IAsyncResult ar)
    {
        // Uses a local copy because closeSocket may null sock from another thread. A
        // SocketException closes only if sock is still this socket, so a newer connection
        // survives.
        Socket s = this.sock;
        if (s != null)
        {
            int recvCount;
            try
            {
                recvCount = s.EndReceive(ar);
            }
            catch (SocketException)
            {
                if (this.sock == s)
                {
                    this.closeSocket();
                }
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            // Zero bytes means the peer closed the connection.
            if (recvCount <= 0)
            {
                this.closeSocket();
                return;
            }
            else
            {
                byte[] rest = new byte[recvCount];
                Array.Copy(this.m_buffer, rest, recvCount);
                this.m_lsPack.AddRange(rest);
                lock (this)
                {
                    // Repeats until checkPack finds no complete packet, so one read that carries
                    // several packets yields them all.
                    while (this.checkPack(this.m_lsPack))
                        ;
                }
            }
            SocketError errorCode;
            try
            {
                s.BeginReceive(this.m_buffer, 0, 0x400, SocketFlags.None, out errorCode, new AsyncCallback(this.recvPack), null);
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }
}
