// Stands in for the game server's request handlers: one function per request (group, sub) that
// reads the request as sendPack writes it and builds the reply as deal_recv.fn_0xGG_0xSS reads it.
// This file: sign-in and keep-alive (0x11) and the role list (0x21).
namespace GameServer;

delegate PackWriter Reply(GameSession s, PackReader r);

sealed partial class Replies
{
    readonly World world;
    readonly Tables db;
    readonly Dictionary<int, Reply> table = new Dictionary<int, Reply>();

    public Replies(World world)
    {
        this.world = world; db = world.Db;
        // 0x11 sign-in
        On(0x11, 0x01, AuthToken, signedIn: false, role: false);
        On(0x11, 0x02, (s, r) => new PackWriter(0x11, 0x02).U32(World.Now), signedIn: false, role: false);
        // 0x21 roles
        On(0x21, 0x01, (s, r) => RoleList(s.Account), role: false);
        On(0x21, 0x02, RandomNames, role: false);
        On(0x21, 0x03, CreateRole, role: false);
        On(0x21, 0x05, SelectRole, role: false);
        OwnData();
        Actions();
        Tasks(); Fights(); Hero(); Pets(); Team(); Social(); Shops(); Activities();
        City();   // last: it tells others of what earlier replies change (moves, weapons)
    }

    // Each job group's replies, in its own file Replies.<Group>.cs.
    partial void City();
    partial void Tasks();
    partial void Fights();
    partial void Hero();
    partial void Pets();
    partial void Team();
    partial void Social();
    partial void Shops();
    partial void Activities();

    /// <summary>Registers a reply; unless told otherwise it needs a signed-in session with a role in the game.</summary>
    void On(int group, int sub, Reply fn, bool signedIn = true, bool role = true) =>
        table[group << 8 | sub] = (s, r) => (signedIn && s.Account == null) || (role && s.Role == null) ? null : fn(s, r);

    public Reply Find(ushort group, byte sub) => table.GetValueOrDefault(group << 8 | sub);

    /// <summary>u8 1 for a token the HTTP side issued.</summary>
    PackWriter AuthToken(GameSession s, PackReader r)
    {
        s.Account = world.ByToken(r.Str());
        s.Role = null;
        return new PackWriter(0x11, 0x01).U8(s.Account != null ? 1 : 0);
    }

    PackWriter RoleList(Account a)
    {
        var p = new PackWriter(0x21, 0x01).U32(a.LastRole);
        List<Role> roles; lock (world) roles = a.Roles.Values.ToList();
        p.U8(roles.Count);
        foreach (var x in roles)
            p.U8(x.Pos).U32(x.Id).U8(x.Job).U8(x.Sex).U16(x.Lv).Str(x.Name).U16(x.Fashion).U16(x.Ornament).U16(x.Weapon).U8(x.WLight);
        return p;
    }

    PackWriter RandomNames(GameSession s, PackReader r)
    {
        var names = world.RandomNames(r.U8());
        var p = new PackWriter(0x21, 0x02).U8(names.Count);
        foreach (var n in names) p.Str(n);
        return p;
    }

    /// <summary>dataDefine.CREATE_ROLE_ERROR: 0 none, 1 name taken, 2 all slots full, 3 slot taken, 4 anything else; then the new id.</summary>
    PackWriter CreateRole(GameSession s, PackReader r)
    {
        byte pos = r.U8(), job = r.U8(), sex = r.U8();
        string name = r.Str();
        int len = PackWriter.Gbk.GetByteCount(name);
        byte err; uint id = 0;
        lock (world)
        {
            if (s.Account.Roles.Count >= 3) err = 2;
            else if (pos < 1 || pos > 3) err = 4;
            else if (s.Account.Roles.ContainsKey(pos)) err = 3;
            else if (job < 1 || job > 4 || len < 4 || len > 16) err = 4;   // JOB_JJ..JOB_YH; UI_CreateRole_Panel: 4 to 16 bytes
            else if (world.NameTaken(name)) err = 1;
            else { err = 0; id = world.NewRole(s.Account, pos, job, sex, name).Id; }
        }
        return new PackWriter(0x21, 0x03).U8(err).U32(id);
    }

    PackWriter SelectRole(GameSession s, PackReader r)
    {
        byte pos = r.U8();
        lock (world) s.Role = s.Account.Roles.GetValueOrDefault(pos);
        if (s.Role != null) s.Account.LastRole = s.Role.Id;
        return new PackWriter(0x21, 0x05).U8(s.Role != null ? 1 : 0);
    }
}
