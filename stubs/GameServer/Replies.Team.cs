// Stands in for the game server's teams: creating, listing, joining and leaving one (0x35/26-2A,
// 0x31/1F-21, 0x33/07, 0x33/0A; pushes 0x37/16, 0x37/25), hired mercenaries (0x35/06, 0x35/08) and the
// formations and tactics (0x35/2B, 0x35/2D, tactic books 0x35/0A, push 0x37/1A), and the team gate lobby: a leader
// entering a team gate opens a room the members are asked to (0x37/18), join (0x35/31, push 0x37/19), leave
// (0x35/2F) and see (0x31/0B), until the leader starts the fight (0x35/30). A team's id is its leader's role id.
namespace GameServer;

sealed class Team
{
    public uint Id;
    public string Des;
    public byte Tactic;
    public readonly uint[] Slots = new uint[3];        // role ids by position 1-3, 0 empty
    public readonly bool[] Hired = new bool[3];        // a mercenary, not a member
    public readonly int[] HiredVit = new int[3];
    public readonly List<uint> Applicants = new List<uint>();
    public uint RoomMap;                               // the team gate the leader opened a room for, 0 none
    public readonly List<uint> Joined = new List<uint>();
}

sealed partial class World
{
    public readonly Dictionary<uint, Team> Teams = new Dictionary<uint, Team>();
    /// <summary>The team the role is a member of (a mercenary belongs to none).</summary>
    public Team TeamOf(Role r) { lock (this) return Teams.Values.FirstOrDefault(t => Enumerable.Range(0, 3).Any(i => t.Slots[i] == r.Id && !t.Hired[i])); }
}

sealed partial class Replies
{
    const int TeamsPerPage = 1;   // one team a reply; TeamListPanel asks for the next page when its list springs back

    partial void Team()
    {
        On(0x35, 0x26, CreateTeam);
        On(0x31, 0x1F, TeamList);
        On(0x31, 0x20, (s, r) => world.TeamOf(s.Role) is Team t ? new PackWriter(0x31, 0x20).U8(1).U32(t.Id) : new PackWriter(0x31, 0x20).U8(0));
        On(0x33, 0x07, (s, r) => TeamInfo(s, r.U32()));
        On(0x31, 0x21, (s, r) =>
        {
            var t = LedTeam(s.Role);
            List<uint> ids; lock (world) ids = t?.Applicants.ToList() ?? new List<uint>();
            var p = new PackWriter(0x31, 0x21).U16(ids.Count);
            foreach (uint id in ids) p.U32(id);
            return p;
        });
        On(0x35, 0x28, RequestJoin);
        On(0x35, 0x2A, AcceptJoin);
        On(0x35, 0x29, (s, r) =>
        {
            uint id = r.U32();
            var t = LedTeam(s.Role);
            lock (world) return new PackWriter(0x35, 0x29).U8(t != null && t.Applicants.Remove(id) ? 1 : 0);
        });
        On(0x35, 0x27, ExitTeam);
        On(0x33, 0x0A, TeamVit);
        On(0x35, 0x06, Employ);
        On(0x35, 0x08, BuyEmployerVit);
        On(0x35, 0x2B, (s, r) => SaveFormation(s, r, 0x2B));
        On(0x35, 0x2D, (s, r) => SaveFormation(s, r, 0x2D));
        On(0x35, 0x0A, UseTacticalBook);
        On(0x31, 0x0B, (s, r) =>
        {
            var t = world.TeamOf(s.Role);
            List<uint> ids; lock (world) ids = t?.RoomMap > 0 ? t.Joined.ToList() : new List<uint>();
            var p = new PackWriter(0x31, 0x0B).U8(ids.Count);
            foreach (uint id in ids) p.U32(id);
            return p;
        });
        On(0x35, 0x31, (s, r) => new PackWriter(0x35, 0x31).U8(RoomCall(s, true) ? 1 : 0));
        On(0x35, 0x2F, (s, r) => new PackWriter(0x35, 0x2F).U8(RoomCall(s, false) ? 1 : 0));
        On(0x35, 0x30, StartGateFight);
    }

    /// <summary>The leader's team gate: a room its on-line members are asked to (0x37/18); false when the role leads no team.</summary>
    bool OpenGateRoom(StandInServer server, Role role, uint map)
    {
        var t = LedTeam(role);
        if (t == null) return false;
        lock (world) { t.RoomMap = map; t.Joined.Clear(); t.Joined.Add(role.Id); }
        for (int i = 0; i < 3; i++)
            if (!t.Hired[i] && t.Slots[i] != role.Id && world.RoleById(t.Slots[i]) is Role m) server.PushTo(m, new PackWriter(0x37, 0x18).U32(map));
        return true;
    }

    /// <summary>A member joins the open room (refused once the fight started or with none open) or leaves it;
    /// the leader leaving closes it. The room hears of it (0x37/19).</summary>
    bool RoomCall(GameSession s, bool join)
    {
        var t = world.TeamOf(s.Role);
        uint map = t?.RoomMap ?? 0;
        lock (world)
        {
            if (t == null || t.RoomMap == 0 || join == t.Joined.Contains(s.Role.Id)) return false;
            if (join) t.Joined.Add(s.Role.Id);
            else if (s.Role.Id == t.Id) { t.RoomMap = 0; t.Joined.Clear(); }
            else t.Joined.Remove(s.Role.Id);
        }
        TellTeam(s, t, new PackWriter(0x37, 0x19).U8(join ? 1 : 0).U32(s.Role.Id), null);
        if (!join && s.Role.Id == t.Id) LeaveBossRoom(s, map);      // a boss room's turn passes on
        return true;
    }

    /// <summary>The leader starts the gate fight with the members in the room and the hired mercenaries, at their team positions, as a
    /// team room (FIGHT_TYPE_GROUP 8: the client counts it a team gate, gives position change to the leader, opens FightChat).</summary>
    PackWriter StartGateFight(GameSession s, PackReader r)
    {
        var t = LedTeam(s.Role);
        uint map; List<Role> roles;
        lock (world)
        {
            map = t?.RoomMap ?? 0;
            if (map == 0) return new PackWriter(0x35, 0x30).U8(0);
            roles = t.Joined.Select(world.RoleById).Where(x => x != null).ToList();
            t.RoomMap = 0; t.Joined.Clear();
        }
        byte chapter = MapId.Chapter(map), gate = MapId.Gate(map);
        foreach (var m in roles) m.MapId = map;
        bool boss = gate == db.Config("bossRoomGate", 7);                    // the chapter boss room (FIGHT_TYPE_BOSS)
        var red = roles.Select(m => RoleFighter(m, (byte)(Array.IndexOf(t.Slots, m.Id) + 1))).ToList();
        red.AddRange(GateSide(s.Role, map).Where(f => f.Role == null));       // the hired mercenaries
        StartFight(s.Server, (byte)(boss ? 9 : 8), map, red.OrderBy(f => f.Pos).ToList(),
            GateMonsters(chapter, gate), f => { GateEnd(s, f, chapter, gate); if (boss) LeaveBossRoom(s, map); }, t.Tactic, asker: s);
        return new PackWriter(0x35, 0x30).U8(1);
    }

    /// <summary>The book in a bag slot (tactic n's is TacBookBegin + n - 1) is used up and lifts tactic n to
    /// the next level of tacticalExp (push 0x37/1A).</summary>
    PackWriter UseTacticalBook(GameSession s, PackReader r)
    {
        ushort slot = r.U16();
        Item it; lock (s.Role) it = s.Role.Items.GetValueOrDefault(slot);
        int n = it == null ? 0 : it.TypeId - db.Config("TacBookBegin", 0) + 1;
        if (n < 1 || n > s.Role.Tactical.Length || !TakeSlot(s.Role, slot, 1, s.Then)) return new PackWriter(0x35, 0x0A).U8(0);
        var need = db.IntList(db.Get("tacticalExp"));
        lock (s.Role) s.Role.Tactical[n - 1] = need.FirstOrDefault(e => e > s.Role.Tactical[n - 1], need.LastOrDefault());
        s.Then(new PackWriter(0x37, 0x1A).U8(n).U32(s.Role.Tactical[n - 1]));
        return new PackWriter(0x35, 0x0A).U8(1);
    }

    Team LedTeam(Role r) { lock (world) return world.Teams.GetValueOrDefault(r.Id); }

    /// <summary>u8 1 and the description; refused (u8 0) for a role already in a team.</summary>
    PackWriter CreateTeam(GameSession s, PackReader r)
    {
        string des = r.Str();
        lock (world)
        {
            if (world.TeamOf(s.Role) != null) return new PackWriter(0x35, 0x26).U8(0);
            var t = new Team { Id = s.Role.Id, Des = des, Tactic = s.Role.Tactic };
            t.Slots[0] = s.Role.Id;
            world.Teams[t.Id] = t;
        }
        return new PackWriter(0x35, 0x26).U8(1).Str(des);
    }

    /// <summary>A page of the teams whose leader is on line (onLine 1) or not (0), the flag sent back first.</summary>
    PackWriter TeamList(GameSession s, PackReader r)
    {
        byte page = r.U8(), onLine = r.U8();
        List<Team> all; lock (world) all = world.Teams.Values.OrderBy(t => t.Id).ToList();
        var ls = all.Where(t => world.RoleById(t.Id) is Role l && s.Server.IsOnline(l) == (onLine == 1)).ToList();
        var shown = ls.Skip(page * TeamsPerPage).Take(TeamsPerPage).ToList();
        var p = new PackWriter(0x31, 0x1F).U8(onLine).U16(shown.Count);
        foreach (var t in shown)
        {
            var leader = world.RoleById(t.Id);
            var members = t.Slots.Where(id => id != 0).Select(world.RoleById).Where(x => x != null).ToList();
            p.U32(t.Id).U8(leader.Job).U16(leader.Lv).U32(members.Sum(FightVal)).U8(members.Count).Str(t.Des).Str(leader.Name);
        }
        return p;
    }

    /// <summary>The team's three slots as fn_0x33_0x07 reads them; u8 0 for no such team.</summary>
    PackWriter TeamInfo(GameSession s, uint id)
    {
        Team t; lock (world) t = world.Teams.GetValueOrDefault(id);
        var p = new PackWriter(0x33, 0x07);
        if (t == null) return p.U8(0);
        p.U8(1).U8(t.Tactic).U32(t.Id).Str(t.Des);
        for (int i = 0; i < 3; i++)
        {
            var x = world.RoleById(t.Slots[i]);
            p.U8(i + 1).U8(0).U8(t.Hired[i] ? 0 : 1).U32(x?.Id ?? 0);
            if (x == null) continue;
            var owner = world.AccountOf(x);
            bool online = s.Server.IsOnline(x);
            p.U16(db.VipLv(owner?.VipExp ?? 0)).U16(t.Hired[i] ? t.HiredVit[i] : x.Strength).U8(online ? 1 : 0).U64(online ? 0 : x.LastSeen)
             .U8(x.Job).U16(x.Lv).U8(x.WLight).U16(x.Weapon).U16(x.Ornament).U16(x.Fashion).U32(FightVal(x)).U32(x.MapId).Str(x.Name);
        }
        return p;
    }

    /// <summary>Asks to join: the leader is told (0x37/25). Refused for a full team, one's own team or a role in a team.</summary>
    PackWriter RequestJoin(GameSession s, PackReader r)
    {
        uint id = r.U32();
        Team t;
        lock (world)
        {
            t = world.Teams.GetValueOrDefault(id);
            if (t == null || world.TeamOf(s.Role) != null || !t.Slots.Contains(0u) || t.Applicants.Contains(s.Role.Id))
                return new PackWriter(0x35, 0x28).U8(0);
            t.Applicants.Add(s.Role.Id);
        }
        if (world.RoleById(t.Id) is Role leader) s.Server.PushTo(leader, new PackWriter(0x37, 0x25).U32(s.Role.Id));
        return new PackWriter(0x35, 0x28).U8(1);
    }

    /// <summary>The leader takes an applicant into the first free slot; u8 0 when the applicant joined another team meanwhile.</summary>
    PackWriter AcceptJoin(GameSession s, PackReader r)
    {
        uint id = r.U32();
        var t = LedTeam(s.Role);
        var x = world.RoleById(id);
        int pos;
        lock (world)
        {
            if (t == null || x == null || !t.Applicants.Remove(id) || world.TeamOf(x) != null || (pos = Array.IndexOf(t.Slots, 0u)) < 0)
                return new PackWriter(0x35, 0x2A).U8(0);
            t.Slots[pos] = id; t.Hired[pos] = false;
        }
        TellTeam(s, t, new PackWriter(0x37, 0x16).U32(id).U8(pos + 1).U8(1).U8(1), x);
        return new PackWriter(0x35, 0x2A).U8(1);
    }

    /// <summary>A member leaves or the leader puts one out (0x37/16 to all, the one out included); the leader
    /// leaving ends the team, each member told it is out.</summary>
    PackWriter ExitTeam(GameSession s, PackReader r)
    {
        uint id = r.U32();
        var t = world.TeamOf(s.Role);
        int pos = t == null ? -1 : Array.IndexOf(t.Slots, id);
        if (pos < 0 || id != s.Role.Id && t.Id != s.Role.Id) return new PackWriter(0x35, 0x27).U8(0);
        if (id == t.Id)
        {
            lock (world) world.Teams.Remove(t.Id);
            for (int i = 0; i < 3; i++)
                if (!t.Hired[i] && world.RoleById(t.Slots[i]) is Role m) s.Server.PushTo(m, new PackWriter(0x37, 0x16).U32(m.Id).U8(i + 1).U8(0).U8(1));
        }
        else
        {
            var gone = world.RoleById(id);
            bool hired = t.Hired[pos];
            lock (world) { t.Slots[pos] = 0; t.Hired[pos] = false; }
            TellTeam(s, t, new PackWriter(0x37, 0x16).U32(id).U8(pos + 1).U8(0).U8(hired ? 0 : 1), hired ? null : gone);
        }
        return new PackWriter(0x35, 0x27).U8(1);
    }

    /// <summary>Pushes to every member of the team (mercenaries are not players here) and to one more role.</summary>
    void TellTeam(GameSession s, Team t, PackWriter p, Role also)
    {
        var to = Enumerable.Range(0, 3).Where(i => !t.Hired[i]).Select(i => world.RoleById(t.Slots[i])).Append(also).Where(x => x != null).Distinct();
        foreach (var m in to) s.Server.PushTo(m, p);
    }

    /// <summary>Stamina of the three slots of one's team (the single team when in none).</summary>
    PackWriter TeamVit(GameSession s, PackReader r)
    {
        var t = world.TeamOf(s.Role);
        var p = new PackWriter(0x33, 0x0A);
        for (int i = 0; i < 3; i++)
        {
            uint id = t != null ? t.Slots[i] : s.Role.Formation[i];
            var x = world.RoleById(id);
            if (x == null) { p.U32(0).U8(0).U16(0); continue; }
            if (world.AccountOf(x) is Account a) lock (x) world.Regain(a, x);
            p.U32(id).U8(0).U16(t != null && t.Hired[i] ? t.HiredVit[i] : x.Strength);
        }
        return p;
    }

    /// <summary>The leader hires another account's role into a free slot for 500 coins a level (EmployItem's
    /// price; push 0x37/01), with that role's full stamina.</summary>
    PackWriter Employ(GameSession s, PackReader r)
    {
        uint id = r.U32();
        var t = LedTeam(s.Role);
        var x = world.RoleById(id);
        int pos;
        lock (world)
        {
            if (t == null || x == null || s.Account.Roles.ContainsValue(x) || t.Slots.Contains(id) || (pos = Array.IndexOf(t.Slots, 0u)) < 0
                || s.Role.Coins < x.Lv * 500)
                return new PackWriter(0x35, 0x06).U8(0);
            s.Role.Coins -= x.Lv * 500;
            t.Slots[pos] = id; t.Hired[pos] = true;
            t.HiredVit[pos] = db.MaxFatigue(x.Lv, db.VipLv(world.AccountOf(x)?.VipExp ?? 0));
        }
        s.Then(new PackWriter(0x37, 0x01).U32(s.Role.Coins));
        TellTeam(s, t, new PackWriter(0x37, 0x16).U32(id).U8(pos + 1).U8(1).U8(0), null);
        return new PackWriter(0x35, 0x06).U8(1);
    }

    /// <summary>Refills a hired mercenary's stamina for configInfo.buyFatigueNeedDiamond diamonds (push 0x37/0F).</summary>
    PackWriter BuyEmployerVit(GameSession s, PackReader r)
    {
        uint id = r.U32();
        var t = LedTeam(s.Role);
        int pos = t == null ? -1 : Array.IndexOf(t.Slots, id), price = db.Config("buyFatigueNeedDiamond", 0);
        var x = world.RoleById(id);
        if (pos < 0 || !t.Hired[pos] || x == null || s.Role.Diamond < price) return new PackWriter(0x35, 0x08).U8(0).U32(id).U16(0);
        lock (s.Role) s.Role.Diamond -= price;
        t.HiredVit[pos] = db.MaxFatigue(x.Lv, db.VipLv(world.AccountOf(x)?.VipExp ?? 0));
        s.Then(new PackWriter(0x37, 0x0F).U32(s.Role.Diamond));
        return new PackWriter(0x35, 0x08).U8(1).U32(id).U16(t.HiredVit[pos]);
    }

    /// <summary>Saves the tactic and the three positions of the single team (0x2B: the role and what it takes along)
    /// or of the led team (0x2D: its members, each once).</summary>
    PackWriter SaveFormation(GameSession s, PackReader r, byte sub)
    {
        byte tactic = r.U8();
        var ids = new uint[3]; var pos = new byte[3];
        for (int i = 0; i < 3; i++) { ids[i] = r.U32(); pos[i] = r.U8(); }
        var t = sub == 0x2D ? LedTeam(s.Role) : null;
        var set = ids.Where(id => id != 0).ToList();
        bool ok = tactic <= s.Role.Tactical.Length && pos.All(x => x >= 1 && x <= 3) && pos.Distinct().Count() == 3 && set.Distinct().Count() == set.Count
                  && (sub == 0x2B ? set.Contains(s.Role.Id) : t != null && set.ToHashSet().SetEquals(t.Slots.Where(id => id != 0)));
        if (ok && sub == 0x2B)
            lock (s.Role) { s.Role.Tactic = tactic; for (int i = 0; i < 3; i++) s.Role.Formation[pos[i] - 1] = ids[i]; }
        else if (ok)
            lock (world)
            {
                var slots = (uint[])t.Slots.Clone(); var hired = (bool[])t.Hired.Clone(); var vit = (int[])t.HiredVit.Clone();
                t.Tactic = tactic;
                for (int i = 0; i < 3; i++)
                {
                    int from = Array.IndexOf(slots, ids[i]);
                    t.Slots[pos[i] - 1] = ids[i];
                    t.Hired[pos[i] - 1] = from >= 0 && ids[i] != 0 && hired[from];
                    t.HiredVit[pos[i] - 1] = from >= 0 && ids[i] != 0 ? vit[from] : 0;
                }
            }
        if (ok && t != null) TellTeam(s, t, new PackWriter(0x37, 0x17).U32(t.Id), null);
        return new PackWriter(0x35, sub).U8(ok ? 1 : 0);
    }
}
