// Stands in for the game server's fight rooms: gate fights (0x35/2E), rounds (0x41/01-03 with the
// pushes 0x37/21 setup, 0x37/22 round, 0x37/23 round animation, 0x37/24 result), leaving and rejoining
// a fight, replays (0x33/08), gate sweeps (0x35/3D) and chapter boxes (0x35/45).
// The fight is plain: every living fighter, fastest first, uses its chosen (or first) skill on a
// living enemy; damage is twice the attack less the defence, crits and misses by the rates of the
// role2Attr tables. Other groups start fights with StartFight(...).
using System.Text.Json.Nodes;

namespace GameServer;

/// <summary>One unit on the stage. Pos is the server slot: red 1-3, blue 4-6 (pets +10).</summary>
sealed class Fighter
{
    public uint Id; public byte Pos, ObjType; public short Lv; public ushort TypeId, Weapon; public string Name = "";
    public int Hp, HpMax, Atk, Def, Speed, Crit, CritHarm = 150, Exact = 90, Dodge, Power;
    public List<int> Skills = new List<int>();              // the first is used when nothing is chosen
    public Role Role;                                       // the player behind a role fighter
    public Fighter Pet;
    public int Chosen, Dealt, Taken;                        // this round's skill; damage totals
    public byte StartPos; public int StartHp;               // as the fight began (replays)
    public bool Red => Pos <= 3 || Pos >= 11 && Pos <= 13;
}

/// <summary>A running fight: both sides, the round counter and the record a replay plays.</summary>
sealed class Fight
{
    public uint Id; public byte Type; public uint MapId; public byte RedTactic, BlueTactic;
    public List<Fighter> All = new List<Fighter>();
    public byte Round; public bool Over, RedWon;
    public readonly Random Rnd;
    public readonly List<byte[]> Rounds = new List<byte[]>();
    /// <summary>Called once when one side is down (red won or not), before the results are pushed:
    /// fills coins, diamond, exp and items per player.</summary>
    public Action<Fight> OnEnd;
    public int Coins, Diamond, Exp, LostCoins; public List<(int item, int count)> Items = new List<(int, int)>();
    public Fight(int seed) { Rnd = new Random(seed); }
    public IEnumerable<Fighter> Units => All.Concat(All.Where(f => f.Pet != null).Select(f => f.Pet));
    public IEnumerable<Role> Players => All.Where(f => f.Role != null && f.ObjType == 0).Select(f => f.Role);
}

sealed partial class Role
{
    public Fight Fight;
    public readonly Dictionary<(byte chapter, byte gate), int> Clears = new Dictionary<(byte, byte), int>(); // gate wins and sweeps
    public readonly Dictionary<byte, byte> Boxes = new Dictionary<byte, byte>();                            // chapter -> boxes opened
}

static class FightPack
{
    public static PackWriter Bytes(this PackWriter p, byte[] b) { foreach (byte x in b) p.U8(x); return p; }
}

sealed partial class World
{
    public readonly Dictionary<uint, Fight> Records = new Dictionary<uint, Fight>();
    public uint NextFight = 1;
}

sealed partial class Replies
{
    partial void Fights()
    {
        On(0x35, 0x2E, IntoGateFight);
        On(0x41, 0x01, (s, r) => { RoundBegin(s, r.U8()); return null; });
        On(0x41, 0x02, (s, r) => { byte round = r.U8(); Choose(s, round, r.U16(), 0); return null; });
        On(0x41, 0x03, (s, r) => { byte round = r.U8(); Choose(s, round, 0, r.U8()); return null; });
        On(0x35, 0x23, (s, r) => { var f = s.Role.Fight; if (f != null && f.Over) s.Role.Fight = null; return new PackWriter(0x35, 0x23).U8(1).U32(f?.Id ?? 0); });
        On(0x33, 0x08, Replay);
        On(0x35, 0x3D, GateSweep);
        On(0x35, 0x45, OpenChapterBox);


    }

    // ---- fighters from the tables ----

    /// <summary>role2AttrBase plus role2AttrGrow (by job name) for each level past the first.</summary>
    (float phy, float mag, float pdef, float mdef, float speed, float crit, float critHarm, float exact, float dodge, float hp) Attrs(string job, int lv)
    {
        JsonNode b = db.Get("role2AttrBase"), g = db.Get("role2AttrGrow")?[job];
        float V(string k) => (float)((b?[k]?.GetValue<double>() ?? 0) + (g?[k]?.GetValue<double>() ?? 0) * (lv - 1));
        return (V("phy"), V("magic"), V("phydefence"), V("magicDefence"), V("speed"), V("crit"), V("critHarm"), V("exact"), V("dodge"), V("hpMax"));
    }

    internal static readonly string[] Jobs = { "", "JOB_JJ", "JOB_FY", "JOB_SR", "JOB_YH" };

    /// <summary>A role as a fighter at a slot: its job's attributes at its level, its learnt skills (JobSkills order),
    /// and its fighting pet beside it (half its hp and attack, the pet's active skill or the plain pet attack 1002).</summary>
    internal Fighter RoleFighter(Role r, byte pos)
    {
        var a = Attrs(Jobs[r.Job], r.Lv);
        var skills = db.IntList(db.Get("JobSkills")?[Jobs[r.Job]]);
        var f = new Fighter
        {
            Id = r.Id, Pos = pos, ObjType = 0, Lv = r.Lv, TypeId = (ushort)(20000 + r.Job), Weapon = r.Weapon, Name = r.Name, Role = r,
            HpMax = (int)a.hp, Atk = (int)Math.Max(a.phy, a.mag), Def = (int)Math.Max(a.pdef, a.mdef), Speed = (int)a.speed,
            Crit = (int)a.crit, CritHarm = (int)a.critHarm, Exact = (int)a.exact, Dodge = (int)a.dodge,
            Skills = skills.Where((id, i) => i < r.Skills.Length && r.Skills[i] > 0).ToList(),
        };
        f.Hp = f.HpMax;
        var pet = r.Pets.FirstOrDefault(x => x.Fight);
        if (pet != null)
            f.Pet = new Fighter
            {
                Id = pet.Id, Pos = (byte)(pos + 10), ObjType = 1, Lv = (short)PetLv(pet.Exp), TypeId = pet.Type, Role = r, Hp = f.HpMax / 2, HpMax = f.HpMax / 2,
                Atk = f.Atk / 2, Def = f.Def, Speed = f.Speed - 2, Crit = f.Crit, Exact = f.Exact, Dodge = f.Dodge,
                Skills = { pet.Active != 0 && pet.Active != Pet.Locked ? pet.Active : 1002 },
            };
        return f;
    }

    /// <summary>Boss skills the client animates (fm_createAnimArray): 2CGn is skill n of the boss of chapter C, gate G.</summary>
    static readonly int[] BossSkills = { 20161, 20162, 20171, 20172, 20173, 20174, 20261, 20262, 20271, 20272, 20273, 20361, 20362, 20363,
        20371, 20372, 20373, 20374, 20375, 20461, 20462, 20463, 20471, 20472, 20473, 20474, 20561, 20562, 20563, 20564, 20571, 20572, 20573,
        20661, 20662, 20663, 20671, 20672 };

    /// <summary>A monster of a type and level at a slot: a quarter of a swordsman's hp and attack at that level;
    /// a gate boss (chapter, gate given) uses its boss skills, others the plain move-and-attack (1001).</summary>
    internal Fighter Monster(int typeId, int lv, byte pos, byte chapter = 0, byte gate = 0)
    {
        var a = Attrs("JOB_JJ", Math.Max(1, lv));
        var f = new Fighter
        {
            Id = (uint)pos, Pos = pos, ObjType = 2, Lv = (short)lv, TypeId = (ushort)typeId,
            HpMax = (int)(a.hp / 4), Atk = (int)(a.phy * 0.6f), Def = (int)a.pdef, Speed = (int)a.speed - 1,
            Crit = (int)a.crit, CritHarm = (int)a.critHarm, Exact = (int)a.exact, Dodge = (int)a.dodge,
        };
        int prefix = 20000 + chapter * 100 + gate * 10;
        f.Skills = pos == 4 ? BossSkills.Where(id => id / 10 * 10 == prefix).ToList() : new List<int>();
        if (f.Skills.Count == 0) f.Skills.Add(1001);
        f.Hp = f.HpMax;
        return f;
    }

    // ---- starting a fight ----

    /// <summary>Starts a fight of FIGHT_ROOM_TYPE `type` on `mapId` between the red side (player roles and
    /// other fighters, e.g. RoleFighter/Monster results with red slots 1-3) and the blue side (slots 4-6),
    /// and pushes the 0x37/21 setup to every player role in it (blue players see it from their side; the
    /// asking session gets it after its reply).
    /// Rounds then run on the players' 0x41 requests; the end pushes 0x37/24 after onEnd fills the rewards.</summary>
    internal Fight StartFight(StandInServer server, byte type, uint mapId, IList<Fighter> red, IList<Fighter> blue, Action<Fight> onEnd = null, byte redTactic = 0, byte blueTactic = 0, GameSession asker = null)
    {
        Fight f;
        lock (world) f = new Fight((int)mapId * 31 + red.Count) { Id = world.NextFight++, Type = type, MapId = mapId, OnEnd = onEnd, RedTactic = redTactic, BlueTactic = blueTactic };
        f.All.AddRange(red); f.All.AddRange(blue);
        foreach (var u in f.Units) { u.StartPos = u.Pos; u.StartHp = u.Hp; }
        lock (world) world.Records[f.Id] = f;
        foreach (var r in f.Players)
        {
            r.Fight = f;
            if (asker?.Role == r) asker.Then(Setup(f, r)); else server.PushTo(r, Setup(f, r));
        }
        return f;
    }

    /// <summary>The fight monsters of a gate: chapterConfigInfo's monTypes at monLv, the first at blue slot 4.</summary>
    internal List<Fighter> GateMonsters(byte chapter, byte gate)
    {
        var g = db.Get("chapterConfigInfo")?["dChapterInfo"]?[chapter.ToString()]?[gate.ToString()];
        var types = db.IntList(g?["monTypes"]);
        int lv = (int)(g?["monLv"]?.GetValue<double>() ?? 1);
        return types.Take(3).Select((t, i) => Monster(t, lv, (byte)(4 + i), chapter, gate)).ToList();
    }

    /// <summary>0x37/21: pet fight, map, own camp, room type, then each side's tactic and units (own side first).</summary>
    internal PackWriter Setup(Fight f, Role self)
    {
        bool blue = self != null && f.All.Any(x => x.Role == self && !x.Red);
        var p = new PackWriter(0x37, 0x21).U8(0).U32(f.MapId).U8(blue ? 1 : 0).U8(f.Type);
        foreach (bool side in blue ? new[] { false, true } : new[] { true, false })
        {
            var ls = f.All.Where(x => x.Red == side).ToList();
            p.U8(side ? f.RedTactic : f.BlueTactic).U8(ls.Count);
            foreach (var x in ls)
            {
                Unit(p, x);
                p.U8(x.Pet != null ? 1 : 0);
                if (x.Pet != null) Unit(p, x.Pet).U8(x.Pet.Skills.Count);
            }
        }
        return p;
    }

    static PackWriter Unit(PackWriter p, Fighter x, bool start = false) =>
        p.U32(x.Id).U8(start ? x.StartPos : x.Pos).U8(x.ObjType).U16(x.Lv).U16(x.TypeId).U8(0).U16(x.Weapon).U8(0).U16(0).U16(0)
         .Str(x.Name).U32(start ? x.StartHp : x.Hp).U32(x.HpMax).U8(start ? 0 : x.Power).U8((start ? x.StartHp : x.Hp) <= 0 ? 1 : 0);

    // ---- gate fights ----

    // OpenGate counts the gates passed in the newest chapter (chapterScene: the next one may be fought).
    static bool Cleared(Role r, byte chapter, byte gate) => chapter < r.OpenChapter || chapter == r.OpenChapter && gate <= r.OpenGate;
    static bool Opened(Role r, byte chapter, byte gate) => chapter < r.OpenChapter || chapter == r.OpenChapter && gate <= r.OpenGate + 1;

    /// <summary>configInfo's stamina a gate costs: gate 6 the small boss, gate 7 the boss, others a plain gate.</summary>
    int GateFatigue(byte gate) => db.Config(gate == 6 ? "smallBossNeedFatigue" : gate == 7 ? "bossNeedFatigue" : "gateNeedFatigue", 0);

    /// <summary>u8 1 and the 0x37/21 setup for an opened gate of chapters 1-6 and enough stamina; u8 0 otherwise.</summary>
    PackWriter IntoGateFight(GameSession s, PackReader r)
    {
        uint map = r.U32();
        byte chapter = MapId.Chapter(map), gate = MapId.Gate(map);
        var role = s.Role;
        lock (role) world.Regain(s.Account, role);
        if ((byte)(map >> 8) == 2 && OpenGateRoom(s.Server, s.Role, map)) return new PackWriter(0x35, 0x2E).U8(1);   // GATEMODEL_MULTIPLE: the team's lobby
        var monsters = chapter >= 1 && chapter <= 6 ? GateMonsters(chapter, gate) : new List<Fighter>();
        if (monsters.Count == 0 || !Opened(role, chapter, gate) || role.Strength < GateFatigue(gate) || role.Fight != null && !role.Fight.Over)
            return new PackWriter(0x35, 0x2E).U8(0);
        role.MapId = map;
        StartFight(s.Server, 0, map, GateSide(role, map), monsters, f => GateEnd(s, f, chapter, gate), asker: s);
        return new PackWriter(0x35, 0x2E).U8(1);
    }

    /// <summary>The red side of a gate fight: the role at slot 1, or, in a team gate (map flag 2) its leader
    /// brings, every member at its team slot (a hired mercenary fights without a player behind it).</summary>
    List<Fighter> GateSide(Role role, uint map)
    {
        var t = (map >> 8 & 0xFF) == 2 ? LedTeam(role) : null;
        if (t == null) return new List<Fighter> { RoleFighter(role, 1) };
        var side = new List<Fighter>();
        for (int i = 0; i < 3; i++)
        {
            var x = t.Slots[i] != 0 ? world.RoleById(t.Slots[i]) : null;
            if (x == null) continue;
            var f = RoleFighter(x, (byte)(i + 1));
            if (t.Hired[i]) f.Role = null;
            side.Add(f);
        }
        return side;
    }

    /// <summary>A won gate: chapterConfigInfo's coins and exp, one of its reward items, its stamina, and the next gate opened.</summary>
    void GateEnd(GameSession s, Fight f, byte chapter, byte gate)
    {
        if (!f.RedWon) return;
        var reward = db.Get("chapterConfigInfo")?["dChapterInfo"]?[chapter.ToString()]?[gate.ToString()]?["gateReward"];
        f.Coins = (int)(reward?["coin"]?.GetValue<double>() ?? 0);
        f.Exp = (int)(reward?["exp"]?.GetValue<double>() ?? 0);
        var items = db.IntList(reward?["lsSingleReward"]);
        if (items.Count > 0) f.Items.Add((items[f.Rnd.Next(items.Count)], 1));
        foreach (var role in f.Players)
        {
            foreach (var (item, n) in f.Items) AddItem(role, (ushort)item, n, p => s.Server.PushTo(role, p));
            lock (role)
            {
                role.Clears[(chapter, gate)] = role.Clears.GetValueOrDefault((chapter, gate)) + 1;
                role.Strength -= GateFatigue(gate);
                if (chapter == role.OpenChapter && gate == role.OpenGate + 1)
                {
                    bool last = db.Get("chapterConfigInfo")?["dChapterInfo"]?[chapter.ToString()]?[(gate + 1).ToString()] == null;
                    if (last && chapter < 6) { role.OpenChapter++; role.OpenGate = 0; } else role.OpenGate++;
                }
            }
            Reward(s.Server, role, f.Coins, f.Exp);
        }
    }

    /// <summary>Adds coins and exp and pushes the new totals (0x37/01 coins, 0x37/15 exp and level, 0x37/11 stamina).</summary>
    internal void Reward(StandInServer server, Role role, int coins, int exp)
    {
        var a = world.AccountOf(role);
        lock (role) { role.Coins += coins; role.Exp += exp; }
        server.PushTo(role, new PackWriter(0x37, 0x01).U32(role.Coins));
        server.PushTo(role, new PackWriter(0x37, 0x15).U32(role.Exp).U16(role.Lv));
        int today = (int)(World.Now / 86400);
        int left = role.StrengthBuysDay == today ? 1 + db.VipLv(a?.VipExp ?? 0) - role.StrengthBuys : 1 + db.VipLv(a?.VipExp ?? 0);
        server.PushTo(role, new PackWriter(0x37, 0x11).U16(role.Strength).U64(role.FatigueTime).U16(Math.Max(0, left)));
    }

    /// <summary>0x31/29: u8 1 for a role whose fight still runs, followed by its setup again (0x37/21) so the client rejoins it.</summary>
    PackWriter IsFighting(GameSession s, PackReader r)
    {
        var f = s.Role.Fight;
        if (f == null || f.Over) return new PackWriter(0x31, 0x29).U8(0);
        s.Then(new PackWriter(0x31, 0x29).U8(1));
        s.Then(Setup(f, s.Role));
        return null;
    }

    // ---- rounds ----

    /// <summary>0x41/01: the round the fight is at (0x37/22); a rejoined client asks again and gets the same round.</summary>
    void RoundBegin(GameSession s, byte round)
    {
        var f = s.Role.Fight;
        if (f == null || f.Over) return;
        s.Then(new PackWriter(0x37, 0x22).U8(f.Round + 1));
    }

    /// <summary>0x41/02 (a skill and target) or 0x41/03 (a position change) for round `round`; when every
    /// living player of the fight has chosen, the round is played.</summary>
    void Choose(GameSession s, byte round, int skill, byte change)
    {
        var f = s.Role.Fight;
        if (f == null || f.Over || round != f.Round + 1) return;
        lock (f)
        {
            var me = f.All.FirstOrDefault(x => x.Role == s.Role && x.ObjType == 0);
            if (me == null || me.Chosen != 0) return;
            me.Chosen = change != 0 ? -change : me.Skills.Contains(skill) ? skill : me.Skills.FirstOrDefault();
            if (f.All.Any(x => x.Role != null && x.ObjType == 0 && x.Hp > 0 && x.Chosen == 0 && s.Server.IsOnline(x.Role))) return;
            PlayRound(s.Server, f);
        }
    }

    const int Skill = 0, Hurt = 4, Crit = 5, HP = 6, SP = 7, Dead = 9, CritDead = 10, Miss = 11, Transpos = 12;
    const int KeyBegin = 1, KeyHurt = 5;

    internal sealed class Anim { public int From, To, Key, Type, Value; public List<Anim> Subs = new List<Anim>(); }

    internal void PlayRound(StandInServer server, Fight f)
    {
        f.Round++;
        var anims = new List<Anim>();
        foreach (var x in f.Units.Where(u => u.Hp > 0).OrderByDescending(u => u.Speed).ThenBy(u => u.Pos).ToList())
        {
            if (x.Hp <= 0 || f.Over || f.All.Any(o => o.Pet == x && o.Hp <= 0)) continue;     // a pet falls out with its owner
            if (x.Chosen < 0) { anims.Add(Swap(f, x, -x.Chosen)); continue; }
            anims.Add(Act(f, x));
            f.Over = !f.All.Any(u => u.Red && u.Hp > 0) || !f.All.Any(u => !u.Red && u.Hp > 0);   // pets are not hit
        }
        foreach (var x in f.All) x.Chosen = 0;
        f.RedWon = f.Over && f.All.Any(u => u.Red && u.Hp > 0);
        byte[] msg = Message(anims);
        f.Rounds.Add(msg);
        foreach (var r in f.Players)
        {
            bool blue = f.All.Any(x => x.Role == r && !x.Red);
            server.PushTo(r, new PackWriter(0x37, 0x23).U8(blue ? 1 : 0).U16(msg.Length).Bytes(msg));
        }
        if (f.Over) End(server, f);
    }

    /// <summary>One fighter's action: its skill on the first living enemy (all enemies for SAP 1); a skill
    /// aimed at its own side (SAP 3-6) heals; the power it costs is spent and one gained, shown as the action
    /// begins (CmdProcessor plays a sub-command on each throw of its key, and a skill may move back more than once).</summary>
    Anim Act(Fight f, Fighter x)
    {
        int skill = x.Chosen > 0 ? x.Chosen : x.Skills.FirstOrDefault();
        var des = SkillDes(skill);
        int need = (int)(des?["needPower"]?.GetValue<double>() ?? 0), sap = (int)(des?["SAP"]?.GetValue<double>() ?? 0);
        if (need > x.Power) { skill = x.Skills.FirstOrDefault(); need = 0; sap = (int)(SkillDes(skill)?["SAP"]?.GetValue<double>() ?? 0); }
        var enemies = f.Units.Where(u => u.Red != x.Red && u.Hp > 0 && u.Pos < 10).OrderBy(u => u.Pos).ToList();
        bool own = sap >= 3;
        var targets = own ? new List<Fighter> { x } : sap == 1 ? enemies : enemies.Take(1).ToList();
        var a = new Anim { From = x.Pos, To = targets.FirstOrDefault()?.Pos ?? x.Pos, Type = Skill, Value = skill };
        foreach (var t in targets)
        {
            if (own) { int heal = Math.Min(t.HpMax - t.Hp, x.Atk); t.Hp += heal; a.Subs.Add(new Anim { From = t.Pos, To = x.Pos, Key = KeyHurt, Type = HP, Value = heal }); continue; }
            if (f.Rnd.Next(100) >= x.Exact - t.Dodge) { a.Subs.Add(new Anim { From = t.Pos, To = x.Pos, Key = KeyHurt, Type = Miss }); continue; }
            bool crit = f.Rnd.Next(100) < x.Crit;
            int dmg = Math.Max(1, 2 * x.Atk - t.Def) * (crit ? x.CritHarm : 100) / 100;
            dmg = Math.Min(dmg, t.Hp);
            t.Hp -= dmg; x.Dealt += dmg; t.Taken += dmg;
            int type = t.Hp <= 0 ? (crit ? CritDead : Dead) : crit ? Crit : Hurt;
            a.Subs.Add(new Anim { From = t.Pos, To = x.Pos, Key = KeyHurt, Type = type, Value = -dmg });
        }
        int power = Math.Min(5, x.Power - need + 1);
        if (power != x.Power) a.Subs.Add(new Anim { From = x.Pos, To = x.Pos, Key = KeyBegin, Type = SP, Value = power - x.Power });
        x.Power = power;
        return a;
    }

    JsonNode SkillDes(int id) => (db.Get("SkillDescription") as JsonArray)?.FirstOrDefault(n => (int)n["id"].GetValue<double>() == id);

    /// <summary>eCHANGE_POS 1: slots 1-2, 2: 1-3, 3: 2-3 of the player's side (value: from slot << 16 | to slot).</summary>
    static Anim Swap(Fight f, Fighter x, int change)
    {
        int off = x.Red ? 0 : 3;
        int p1 = (change == 3 ? 2 : 1) + off, p2 = (change == 1 ? 2 : 3) + off;
        foreach (var u in f.All) if (u.Pos == p1) u.Pos = (byte)p2; else if (u.Pos == p2) u.Pos = (byte)p1;
        foreach (var u in f.All) if (u.Pet != null) u.Pet.Pos = (byte)(u.Pos + 10);
        return new Anim { From = x.Pos, To = x.Pos, Type = Transpos, Value = p1 << 16 | p2 };
    }

    /// <summary>0x37/24 to every player: won, room type, coins (LostCoins to a loser), diamond, exp, items (when won), then each
    /// unit's damage dealt and taken (FightStatistics).</summary>
    void End(StandInServer server, Fight f)
    {
        f.OnEnd?.Invoke(f);
        foreach (var r in f.Players)
        {
            bool won = f.All.Any(x => x.Role == r && x.Red == f.RedWon);
            var p = new PackWriter(0x37, 0x24).U8(won ? 1 : 0).U8(f.Type).U32(won ? f.Coins : f.LostCoins).U32(won ? f.Diamond : 0).U32(won ? f.Exp : 0);
            if (won) { p.U8(f.Items.Count); foreach (var (item, n) in f.Items) p.U16(item).U16(n); }
            p.U8(f.All.Count);
            foreach (var x in f.All) p.U32(x.Id).U32(x.Dealt).U32(x.Taken);
            server.PushTo(r, p);
            r.Fight = null;
        }
    }

    // ---- Fight_Animation (protobuf, fields as FIGHT/fight_animation.cs declares them) ----

    internal static byte[] Message(List<Anim> anims)
    {
        var o = new List<byte>();
        foreach (var a in anims) Field(o, 1, Item(a));
        return o.ToArray();
    }
    static byte[] Item(Anim a)
    {
        var o = new List<byte>();
        int[] v = { a.From, a.To, a.Key, 0, a.Type, a.Value };
        for (int i = 0; i < v.Length; i++) if (v[i] != 0) { Varint(o, (ulong)(i + 1) << 3); Varint(o, (ulong)(long)v[i]); }
        foreach (var s in a.Subs) Field(o, 7, Item(s));
        return o.ToArray();
    }
    static void Field(List<byte> o, int n, byte[] body) { Varint(o, (ulong)(n << 3 | 2)); Varint(o, (ulong)body.Length); o.AddRange(body); }
    static void Varint(List<byte> o, ulong v) { do { byte b = (byte)(v & 0x7F); v >>= 7; o.Add(v != 0 ? (byte)(b | 0x80) : b); } while (v != 0); }

    // ---- replay, sweep, chapter boxes ----

    /// <summary>0x35/3D: a passed gate cleared again at once for a sweep token (item 11096) and its stamina:
    /// u8 1, the map, exp, coins, bound coins (none) and the items, as chapterScene.CbSweepResult reads them; u8 0 otherwise.</summary>
    PackWriter GateSweep(GameSession s, PackReader r)
    {
        uint map = r.U32();
        byte chapter = MapId.Chapter(map), gate = MapId.Gate(map);
        var role = s.Role;
        var reward = db.Get("chapterConfigInfo")?["dChapterInfo"]?[chapter.ToString()]?[gate.ToString()]?["gateReward"];
        lock (role) world.Regain(s.Account, role);
        if (reward == null || gate == 0 || !Cleared(role, chapter, gate) || role.Strength < GateFatigue(gate) || CountOf(role, 11096) == 0)
            return new PackWriter(0x35, 0x3D).U8(0);
        TakeItem(s, 11096, 1);
        var items = db.IntList(reward["lsSingleReward"]);
        int item = items.Count > 0 ? items[new Random().Next(items.Count)] : 0;
        if (item != 0) AddItem(s, (ushort)item, 1);
        int coins = (int)reward["coin"].GetValue<double>(), exp = (int)reward["exp"].GetValue<double>();
        lock (role) { role.Strength -= GateFatigue(gate); role.Clears[(chapter, gate)] = role.Clears.GetValueOrDefault((chapter, gate)) + 1; }
        Reward(s.Server, role, coins, exp);
        var p = new PackWriter(0x35, 0x3D).U8(1).U32(map).U32(exp).U32(coins).U32(0).U8(item != 0 ? 1 : 0);
        if (item != 0) p.U16(item).U16(1);
        return p;
    }

    /// <summary>A chapter's next box (ChapterProgressConfig: rows of the clears each of gates 1-6 needs, and
    /// the rewards), whether it is open, and the role's clears of gates 1-6 (0x33/0B).</summary>
    internal PackWriter ChapterProgress(GameSession s, PackReader r)
    {
        byte chapter = r.U8();
        var rows = db.Get("ChapterProgressConfig")?[chapter.ToString()] as JsonArray;
        int opened = s.Role.Boxes.GetValueOrDefault(chapter), box = Math.Min(opened + 1, Math.Max(1, rows?.Count ?? 1));
        var p = new PackWriter(0x33, 0x0B).U8(chapter).U8(box).U8(opened >= box ? 1 : 0);
        for (byte g = 1; g <= 6; g++) p.U32(s.Role.Clears.GetValueOrDefault((chapter, g)));
        return p;
    }

    /// <summary>0x35/45: opens the chapter's next box when every gate has its clears: u8 1 and the rewards given; u8 0 otherwise.</summary>
    PackWriter OpenChapterBox(GameSession s, PackReader r)
    {
        byte chapter = r.U8();
        var role = s.Role;
        var rows = db.Get("ChapterProgressConfig")?[chapter.ToString()] as JsonArray;
        int opened = role.Boxes.GetValueOrDefault(chapter);
        var row = rows != null && opened < rows.Count ? rows[opened] : null;
        if (row == null || Enumerable.Range(1, 6).Any(g => role.Clears.GetValueOrDefault((chapter, (byte)g)) < (int)row["gate_" + g].GetValue<double>()))
            return new PackWriter(0x35, 0x45).U8(0).U8(0);
        var rewards = (row["rewards"] as JsonArray ?? new JsonArray()).Select(x => ((int)x["typeId"].GetValue<double>(), (int)x["count"].GetValue<double>())).ToList();
        foreach (var (item, n) in rewards) AddItem(s, (ushort)item, n);
        lock (role) role.Boxes[chapter] = (byte)(opened + 1);
        var p = new PackWriter(0x35, 0x45).U8(1).U8(rewards.Count);
        foreach (var (item, n) in rewards) p.U16(item).U16(n);
        return p;
    }

    /// <summary>0x33/08: the record of a fight by id: winner, rounds, both sides, damage totals, each round's message.</summary>
    internal PackWriter Replay(GameSession s, PackReader r)
    {
        uint id = r.U32();
        Fight f; lock (world) f = world.Records.GetValueOrDefault(id);
        var p = new PackWriter(0x33, 0x08).U32(id).U8(f != null && f.Over ? 1 : 0);
        if (f == null || !f.Over) return p;
        p.U8(f.RedWon ? 0 : 1).U8(f.Rounds.Count);
        foreach (bool red in new[] { true, false })
        {
            var ls = f.All.Where(x => x.Red == red).ToList();
            p.U8(red ? f.RedTactic : f.BlueTactic).U8(ls.Count);
            foreach (var x in ls) Unit(p, x, true).U8(0);
        }
        p.U8(f.All.Count);
        foreach (var x in f.All) p.U32(x.Id).U32(x.Dealt).U32(x.Taken);
        foreach (var m in f.Rounds) p.U16(m.Length).Bytes(m);
        return p;
    }
}
