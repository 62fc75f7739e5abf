// Stands in for the game server's and the sign-in service's database: accounts, tokens and roles,
// kept in memory for the life of the server.
using System.Text.Json.Nodes;

namespace GameServer;

sealed partial class Account
{
    public string Name, Password;
    public ulong NumId;
    public uint LastRole;
    public int VipExp;
    public long VipEndTime;
    public readonly SortedDictionary<byte, Role> Roles = new SortedDictionary<byte, Role>(); // slot 1-3 -> role
}

sealed partial class Role
{
    public uint Id;
    public byte Pos, Job, Sex;
    public short Lv = 1;
    public int Exp, Coins, Diamond;
    public string Name;
    public ushort Fashion, Ornament, Weapon;
    public byte WLight;
    public uint MapId;
    public int Strength; public long FatigueTime; public int StrengthBuys, StrengthBuysDay;
    public readonly short[] Skills = new short[8];          // levels of the job's eight skill slots
    public readonly float[] Attrs = new float[6];           // points put into vit, mag, str, agi, feat, lucky
    public readonly int[] Tactical = new int[5];            // exp of the five tactics
    public byte Tactic; public readonly uint[] Formation = new uint[3];
    public readonly Dictionary<byte, byte> Guide = new Dictionary<byte, byte>(); // guide type -> next step
    public byte OpenChapter = 1, OpenGate;                 // the newest chapter opened and the gates passed in it
    public int Practice;
    public readonly List<ushort> MainTasks = new List<ushort>(), BranchTasks = new List<ushort>();
    public byte SignIndex; public long SignNext;
    public bool[] VipBoxes;
    public long LastSeen;
}

/// <summary>MAPID as the client lays it out (structDefine.MAPID): bytes isWorld, flag, chapter, gate.</summary>
static class MapId
{
    public static uint Make(byte chapter, byte gate, byte flag = 0, byte isWorld = 0) => (uint)(isWorld | flag << 8 | chapter << 16 | gate << 24);
    public static byte Chapter(uint id) => (byte)(id >> 16);
    public static byte Gate(uint id) => (byte)(id >> 24);
}

sealed partial class World
{
    public readonly Tables Db;
    readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
    readonly Dictionary<string, Account> tokens = new Dictionary<string, Account>();
    ulong nextNum = 100001; uint nextRole = 1001;
    public World(Tables db) { Db = db; }

    public static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds() + ClockShift;

    public Account Find(string name) { lock (this) return accounts.GetValueOrDefault(name); }
    public Account Create(string name, string password)
    {
        lock (this)
        {
            var a = new Account { Name = name, Password = password, NumId = nextNum++ };
            accounts[name] = a;
            return a;
        }
    }
    public string IssueToken(Account a)
    {
        string t = Guid.NewGuid().ToString("N");
        lock (this) tokens[t] = a;
        return t;
    }
    public Account ByToken(string t) { lock (this) return tokens.GetValueOrDefault(t ?? ""); }

    public IEnumerable<Role> AllRoles() { lock (this) return accounts.Values.SelectMany(a => a.Roles.Values).ToList(); }
    public Role RoleById(uint id) => AllRoles().FirstOrDefault(r => r.Id == id);
    public Account AccountOf(Role r) { lock (this) return accounts.Values.FirstOrDefault(a => a.Roles.ContainsValue(r)); }
    public bool NameTaken(string name) => AllRoles().Any(r => r.Name == name);

    /// <summary>A new role: level 1 in the main city (chapter 101), its job's skills of learnLv 1 learnt, full stamina, the first main task taken.</summary>
    public Role NewRole(Account a, byte pos, byte job, byte sex, string name)
    {
        var r = new Role { Pos = pos, Job = job, Sex = sex, Name = name };
        lock (this) r.Id = nextRole++;
        r.MapId = MapId.Make(101, 10);        // MoveMgr enters the main city at gate (x) 10
        var des = Db.Get("SkillDescription") as JsonArray;
        var skills = Db.IntList(Db.Get("JobSkills")?[Replies.Jobs[job]]);
        for (int i = 0; i < Math.Min(skills.Count, r.Skills.Length); i++)
            if ((int?)des?.FirstOrDefault(n => (int)n["id"] == skills[i])?["learnLv"] <= r.Lv) r.Skills[i] = 1;
        r.Formation[0] = r.Id;
        r.Strength = Db.MaxFatigue(r.Lv, Db.VipLv(a.VipExp));
        r.FatigueTime = Now;
        ushort task = Db.FirstMainTask();
        if (task != 0) r.MainTasks.Add(task);
        r.VipBoxes = new bool[Db.Config("roleMaxVIPLv", 0)];
        lock (this) a.Roles[pos] = r;
        return r;
    }

    /// <summary>Stamina regained since the last count: one point per fatigueUpdataTime seconds, up to the cap.</summary>
    public void Regain(Account a, Role r)
    {
        int max = Db.MaxFatigue(r.Lv, Db.VipLv(a.VipExp)), step = Math.Max(1, Db.Config("fatigueUpdataTime", 300));
        long now = Now;
        if (r.Strength >= max) { r.FatigueTime = now; return; }
        long n = (now - r.FatigueTime) / step;
        if (n <= 0) return;
        r.Strength = (int)Math.Min(max, r.Strength + n);
        r.FatigueTime = r.Strength >= max ? now : r.FatigueTime + n * step;
    }

    // Random names: a family name and a given name, none already taken.
    static readonly string[] Family = { "李", "王", "张", "刘", "陈", "杨", "赵", "黄", "周", "吴", "徐", "孙", "胡", "朱", "高", "林", "何", "郭", "马", "罗", "慕容", "欧阳", "上官", "司马" };
    static readonly string[] Given = { "逍遥", "无忌", "清风", "明月", "长歌", "如烟", "青云", "傲天", "若雪", "惊鸿", "子墨", "沐阳", "凌霄", "飞羽", "星河", "寒山", "灵儿", "紫萱", "天行", "云舒" };
    readonly Random rnd = new Random();
    public List<string> RandomNames(int n)
    {
        var ls = new List<string>();
        for (int tries = 0; ls.Count < n && tries < n * 20; tries++)
        {
            string s; lock (rnd) s = Family[rnd.Next(Family.Length)] + Given[rnd.Next(Given.Length)];
            if (!ls.Contains(s) && !NameTaken(s)) ls.Add(s);
        }
        return ls;
    }
}
