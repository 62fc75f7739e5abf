// Stands in for the game server's social side (jobs E, L, M): chat (0x39/04 and the pushes 0x37/07-0B),
// mail (0x31/10, 0x33/03, 0x35/1D, 0x35/1E, 0x35/3B, 0x39/05, push 0x37/10) and friends (0x31/17,
// 0x39/01-03, 0x33/06, pushes 0x37/0C-0E, 0x37/2B). Layouts follow deal_recv's handlers.
namespace GameServer;

sealed partial class Replies
{
    partial void Social()
    {
        On(0x39, 0x04, Chat);
        On(0x39, 0x01, AskFriend);
        On(0x39, 0x02, AcceptFriend);
        On(0x39, 0x03, DeleteFriend);
        On(0x33, 0x03, (s, r) => MailCard(s.Role, r.U32()));
        On(0x35, 0x1D, ReadMail);
        On(0x35, 0x1E, DeleteMail);
        On(0x35, 0x3B, TakeAttachment);
        On(0x39, 0x05, SendMail);
        On(0x33, 0x06, (s, r) =>
        {
            var x = world.RoleById(r.U32());
            bool on = x != null && s.Server.IsOnline(x);
            var p = new PackWriter(0x33, 0x06).U32(x?.Id ?? 0).U8(on ? 1 : 0);
            return on ? p : p.U64(x?.LastSeen ?? 0);
        });
    }

    /// <summary>Friend ids; the friends on line are told this role has come on line (push 0x37/2B).</summary>
    PackWriter Friends(GameSession s, PackReader r)
    {
        List<uint> ids; lock (s.Role) ids = s.Role.Friends.ToList();
        var p = new PackWriter(0x31, 0x17).U8(ids.Count);
        foreach (uint id in ids)
        {
            p.U32(id);
            if (world.RoleById(id) is Role f) s.Server.PushTo(f, new PackWriter(0x37, 0x2B).U32(s.Role.Id).U8(1));
        }
        return p;
    }

    /// <summary>A friend request: 0 the player is not on line, 1 already friends, 2 asked (the player
    /// gets push 0x37/0D), 3 no such player.</summary>
    PackWriter AskFriend(GameSession s, PackReader r)
    {
        var x = world.RoleById(r.U32());
        var p = new PackWriter(0x39, 0x01);
        if (x == null || x == s.Role) return p.U8(3);
        lock (world)
        {
            if (s.Role.Friends.Contains(x.Id)) return p.U8(1);
            if (!s.Server.IsOnline(x)) return p.U8(0);
            x.FriendAsks.Add(s.Role.Id);
        }
        s.Server.PushTo(x, new PackWriter(0x37, 0x0D).U32(s.Role.Id));
        return p.U8(2);
    }

    /// <summary>Accepts a pending request: both become friends and both get push 0x37/0E naming the other.</summary>
    PackWriter AcceptFriend(GameSession s, PackReader r)
    {
        uint id = r.U32();
        var x = world.RoleById(id);
        lock (world)
        {
            if (x == null || !s.Role.FriendAsks.Remove(id)) return new PackWriter(0x39, 0x02).U8(0);
            x.FriendAsks.Remove(s.Role.Id);
            s.Role.Friends.Add(id); x.Friends.Add(s.Role.Id);
        }
        s.Then(new PackWriter(0x37, 0x0E).U32(id));
        s.Server.PushTo(x, new PackWriter(0x37, 0x0E).U32(s.Role.Id));
        return new PackWriter(0x39, 0x02).U8(1).U32(id);
    }

    /// <summary>Ends a friendship on both sides; both get push 0x37/0C naming the other.</summary>
    PackWriter DeleteFriend(GameSession s, PackReader r)
    {
        uint id = r.U32();
        var x = world.RoleById(id);
        lock (world)
        {
            if (x == null || !s.Role.Friends.Remove(id)) return new PackWriter(0x39, 0x03).U8(0);
            x.Friends.Remove(s.Role.Id);
        }
        s.Then(new PackWriter(0x37, 0x0C).U32(id));
        s.Server.PushTo(x, new PackWriter(0x37, 0x0C).U32(s.Role.Id));
        return new PackWriter(0x39, 0x03).U8(1).U32(id);
    }

    // ---- mail ----

    PackWriter MailList(GameSession s, PackReader r)
    {
        List<uint> ids; lock (s.Role) ids = s.Role.Mails.Keys.ToList();
        var p = new PackWriter(0x31, 0x10).U8(ids.Count);
        foreach (uint id in ids) p.U32(id);
        return p;
    }

    /// <summary>One letter as fn_0x33_0x03 reads it (an unknown id gives an empty letter of that id).</summary>
    static PackWriter MailCard(Role role, uint id)
    {
        Mail m; lock (role) m = role.Mails.GetValueOrDefault(id) ?? new Mail { Id = id };
        return new PackWriter(0x33, 0x03).U32(m.Id).U64(m.Time).Str(m.Sender).Str(m.Text).U8(m.Read ? 1 : 0).U16(m.TypeId).U16(m.Count);
    }

    PackWriter ReadMail(GameSession s, PackReader r)
    {
        uint id = r.U32();
        lock (s.Role)
        {
            if (!s.Role.Mails.TryGetValue(id, out var m)) return new PackWriter(0x35, 0x1D).U8(0);
            m.Read = true;
        }
        return new PackWriter(0x35, 0x1D).U8(1).U32(id);
    }

    /// <summary>Deletes a letter; one still holding its attachment is kept (u8 0).</summary>
    PackWriter DeleteMail(GameSession s, PackReader r)
    {
        uint id = r.U32();
        lock (s.Role)
            if (!s.Role.Mails.TryGetValue(id, out var m) || m.TypeId != 0 || !s.Role.Mails.Remove(id)) return new PackWriter(0x35, 0x1E).U8(0);
        return new PackWriter(0x35, 0x1E).U8(1).U32(id);
    }

    /// <summary>Puts the attachment in the bag and, as the client does, drops the letter; a full bag refuses (u8 0).</summary>
    PackWriter TakeAttachment(GameSession s, PackReader r)
    {
        uint id = r.U32();
        lock (s.Role)
        {
            if (!s.Role.Mails.TryGetValue(id, out var m) || m.TypeId == 0 || !AddItem(s, m.TypeId, m.Count)) return new PackWriter(0x35, 0x3B).U8(0);
            s.Role.Mails.Remove(id);
            return new PackWriter(0x35, 0x3B).U8(1).U32(id).U16(m.TypeId).U16(m.Count);
        }
    }

    /// <summary>A letter to a friend, with count items of a bag slot when count > 0: that costs one
    /// sendMailItemNeedItem. Refused (u8 0) for a player who is not a friend, a full mailbox
    /// (mailMaxCount), an empty letter, or items the sender lacks. The receiver gets push 0x37/10.</summary>
    PackWriter SendMail(GameSession s, PackReader r)
    {
        uint to = r.U32();
        string text = r.Str();
        ushort slot = r.U16(), count = r.U16();
        var x = world.RoleById(to);
        var no = new PackWriter(0x39, 0x05).U8(0);
        ushort pigeon = (ushort)Cfg("sendMailItemNeedItem", 0);
        lock (world)
            if (x == null || !s.Role.Friends.Contains(to) || x.Mails.Count >= Cfg("mailMaxCount", 50)) return no;
        if (count == 0 && text.Trim() == "") return no;
        Item it;
        lock (s.Role)
        {
            s.Role.Items.TryGetValue(slot, out it);
            if (count > 0 && (it == null || !InBag(slot) || it.TypeId == pigeon || it.Count < count || CountOf(s.Role, pigeon) < 1)) return no;
            if (count > 0) { TakeItem(s, pigeon, 1); TakeSlot(s.Role, slot, count, s.Then); }
        }
        var m = new Mail { Sender = s.Role.Name, Text = text, Time = World.Now, TypeId = count > 0 ? it.TypeId : (ushort)0, Count = count };
        lock (x) { m.Id = world.NewMailId(); x.Mails[m.Id] = m; }
        s.Server.PushTo(x, new PackWriter(0x37, 0x10).U32(m.Id));
        return new PackWriter(0x39, 0x05).U8(1);
    }

    /// <summary>CHAT_TYPE: 1 private, 2 world, 3 guild, 4 team. A line goes to everyone it is meant for
    /// (world: every player in the game; private: sender and receiver, who must be on line); guild
    /// and team lines are refused (u8 0): this server keeps no guilds, and nobody is in a team.</summary>
    PackWriter Chat(GameSession s, PackReader r)
    {
        bool voice = r.U8() == 1;
        byte type = r.U8();
        uint to = type == 1 ? r.U32() : 0;
        string text = null; byte[] samples = null;
        if (voice) { samples = new byte[r.U16()]; for (int i = 0; i < samples.Length; i++) samples[i] = r.U8(); }
        else if ((text = r.Str()).Trim() == "") return ChatOk(false);
        PackWriter Line(int sub, bool withReceiver)
        {
            var p = new PackWriter(0x37, (byte)sub).U8(voice ? 1 : 0).U32(s.Role.Id);
            if (withReceiver) p.U32(to);
            if (!voice) return p.Str(text);
            p.U16(samples.Length);
            foreach (byte b in samples) p.U8(b);
            return p;
        }
        switch (type)
        {
            case 2:
                foreach (var o in s.Server.Online()) o.Send(Line(0x0A, false));
                return ChatOk(true);
            case 1 when !voice:
                var x = world.RoleById(to);
                if (x == null || x == s.Role || !s.Server.IsOnline(x)) return ChatOk(false);
                s.Server.PushTo(x, Line(0x0B, true));
                s.Then(Line(0x0B, true));
                return ChatOk(true);
            default: return ChatOk(false);
        }
    }
    static PackWriter ChatOk(bool ok) => new PackWriter(0x39, 0x04).U8(ok ? 1 : 0);
}

sealed class Mail
{
    public uint Id;
    public long Time;
    public string Sender = "", Text = "";
    public bool Read;
    public ushort TypeId, Count;     // the attachment, none when TypeId is 0
}

sealed partial class World
{
    uint lastMail;
    public uint NewMailId() { lock (this) return ++lastMail; }
}

sealed partial class Role
{
    public readonly SortedDictionary<uint, Mail> Mails = new SortedDictionary<uint, Mail>();
    public readonly HashSet<uint> Friends = new HashSet<uint>(), FriendAsks = new HashSet<uint>(); // friends; players asking to be one
}
