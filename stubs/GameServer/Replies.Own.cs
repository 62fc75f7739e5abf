// Stands in for the game server's own-data queries (group 0x31): each reply is the selected role's
// state, laid out as deal_recv.fn_0x31_0xSS reads it. Lists the role has nothing in are sent empty.
using System.Text.Json.Nodes;

namespace GameServer;

sealed partial class Replies
{
    static PackWriter P(int sub) => new PackWriter(0x31, (byte)sub);

    void OwnData()
    {
        On(0x31, 0x01, (s, r) => P(0x01).U32(s.Role.Id).Str(s.Role.Name).U8(s.Role.Sex).U8(s.Role.Job).U16(s.Role.Lv).U32(s.Role.Exp));
        On(0x31, 0x02, (s, r) => P(0x02).U64((long)s.Account.NumId).U64(s.Account.VipEndTime).U32(s.Account.VipExp).U16(0).U64(0));
        // Free points are level minus the points put in (the client recomputes them the same way).
        On(0x31, 0x03, (s, r) =>
        {
            var p = P(0x03).U16((int)(s.Role.Lv - s.Role.Attrs.Sum()));
            foreach (float a in s.Role.Attrs) p.F32(a);
            return p;
        });
        On(0x31, 0x04, (s, r) => P(0x04).U32(s.Role.Coins));
        On(0x31, 0x05, (s, r) => P(0x05).U32(s.Role.Diamond));
        On(0x31, 0x06, (s, r) => P(0x06).U64(World.Now));
        On(0x31, 0x07, Fatigue);
        On(0x31, 0x08, (s, r) => { var p = P(0x08); foreach (short l in s.Role.Skills) p.U16(l); return p; });
        On(0x31, 0x09, (s, r) => { var p = P(0x09); foreach (int e in s.Role.Tactical) p.U32(e); return p; });
        On(0x31, 0x0A, (s, r) => P(0x0A).U16(s.Role.Practice));
        On(0x31, 0x0C, ItemList);                                  // the handler reads nothing: items follow as 0x37/04 pushes (Replies.Hero.cs)
        On(0x31, 0x0D, (s, r) => P(0x0D).U32(s.Role.MapId));
        On(0x31, 0x0E, (s, r) => PetList(s));
        On(0x31, 0x0F, SigninInfo);
        On(0x31, 0x10, MailList);
        On(0x31, 0x11, EmployList);
        On(0x31, 0x12, (s, r) => P(0x12).U8(s.Role.OpenChapter).U8(s.Role.OpenGate));
        On(0x31, 0x13, (s, r) => P(0x13).U32(HatchLeft(s.Role)));  // seconds left of the egg hatching
        On(0x31, 0x14, ArenaInfo);                                  // arena: win, loss, best, arena coins, score
        On(0x31, 0x15, SaleItems);                                 // trade: coins to take, own items on sale (Replies.Shops.cs)
        On(0x31, 0x16, ExchangeItems);                             // exchange listing of a kind (Replies.Shops.cs)
        On(0x31, 0x17, Friends);
        On(0x31, 0x18, (s, r) => CollectInfo(s));                  // home work (Replies.Pets.cs)
        On(0x31, 0x19, (s, r) => { var p = P(0x19); for (int i = 0; i < db.Config("roleMaxVIPLv", 0); i++) p.U8(s.Role.VipBoxes.ElementAtOrDefault(i) ? 1 : 0); return p; });
        On(0x31, 0x1A, Rank);
        On(0x31, 0x1C, (s, r) => P(0x1C).U8(1).U8(s.Role.OpenChapter).U8(s.Role.OpenGate));
        On(0x31, 0x1D, QueryBoss);                                  // in a boss room or its fight
        On(0x31, 0x1E, CoinOrders);                                // coin orders on the market (Replies.Shops.cs)
        On(0x31, 0x22, (s, r) =>
        {
            var p = P(0x22).U8(s.Role.Tactic);
            for (int i = 0; i < 3; i++) p.U32(s.Role.Formation[i]).U8(i + 1);
            return p;
        });
        On(0x31, 0x23, SelfCoinOrders);                            // own coin orders (Replies.Shops.cs)
        On(0x31, 0x24, TowerInfo);                                  // tower: the floor to fight, resets used today
        On(0x31, 0x25, TrialBosses);                                // today's trial bosses and their fights
        On(0x31, 0x26, WorldBossInfo);                              // world boss: own rank, damage, fights, boxes; the boss
        On(0x31, 0x27, DayTasks);                                  // Replies.Tasks.cs
        On(0x31, 0x28, (s, r) => P(0x28).U8(1).U8(s.Role.Guide.GetValueOrDefault((byte)1)));   // NEWGUIDE_TYPE.GUIDE_TYPE_1: 0 = prelude not done
        On(0x31, 0x29, IsFighting);                                // Replies.Fights.cs
        On(0x31, 0x2A, WeaponResets);                              // weapon resets used today (Replies.Hero.cs)
        On(0x31, 0x2B, (s, r) =>
        {
            var p = P(0x2B).U16(BranchTasksPerDay - s.Role.BranchTasks.Count).U8(1).U16(s.Role.MainTasks.Count);
            foreach (ushort t in s.Role.MainTasks) p.U16(t);
            p.U8(2).U16(s.Role.BranchTasks.Count);
            foreach (ushort t in s.Role.BranchTasks) p.U16(t);
            return p;
        });
        On(0x31, 0x2C, BossRoomNum);                                // leaders waiting in the boss room of the role's chapter
        On(0x31, 0x2D, QihunInfo);                                 // soul binding (Replies.Hero.cs)
        On(0x31, 0x2E, BoardInfo);                                  // rich-man board: grid, dice, board, score
        On(0x31, 0x2F, EscortInfo);                                 // escort: carts today, the running cart, plunders
        On(0x31, 0x30, WorldBossRank);                              // world boss damage ranking
    }

    /// <summary>Branch tasks a role may take a day (no table holds it).</summary>
    const int BranchTasksPerDay = 3;

    /// <summary>Stamina, when it last grew, and buys left today (one plus the VIP level a day).</summary>
    PackWriter Fatigue(GameSession s, PackReader r)
    {
        var role = s.Role;
        lock (role)
        {
            world.Regain(s.Account, role);
            int today = (int)(World.Now / 86400);
            if (role.StrengthBuysDay != today) { role.StrengthBuysDay = today; role.StrengthBuys = 0; }
            int left = 1 + db.VipLv(s.Account.VipExp) - role.StrengthBuys;
            return P(0x07).U16(role.Strength).U64(role.FatigueTime).U16(Math.Max(0, left));
        }
    }

    /// <summary>Days signed this week, when the next sign-in opens, and the seven days' rewards:
    /// SignRewards.</summary>
    PackWriter SigninInfo(GameSession s, PackReader r)
    {
        if (s.Role.SignIndex >= 7 && World.Now >= s.Role.SignNext) s.Role.SignIndex = 0;   // a new week after the seventh day
        var p = P(0x0F).U8(s.Role.SignIndex).U64(s.Role.SignNext);
        var items = SignRewards();
        for (int d = 0; d < 7; d++) p.U16(items.ElementAtOrDefault(d).type).U16(items.ElementAtOrDefault(d).count);
        return p;
    }

    /// <summary>Mercenaries: the other accounts' roles of the asked job.</summary>
    PackWriter EmployList(GameSession s, PackReader r)
    {
        byte job = r.U8();
        var ls = world.AllRoles().Where(x => x.Job == job && !s.Account.Roles.ContainsValue(x)).Take(20).ToList();
        var p = P(0x11).U8(1).U8(ls.Count).U8(job);
        foreach (var x in ls) p.U32(x.Id).U16(FightVal(x) / 100).U32(0).U32(0);
        return p;
    }

    /// <summary>The fight value as the client rates its own role (playerAttr.resetAttr): the points put in and the worn
    /// equipment's primary attributes turned into secondary ones (GameData.getTwoAttr), the worn equipment's secondary
    /// attributes, the skills' bonuses, the bound weapon souls, growth by level (role2AttrBase/Grow) and the practised
    /// kung fu (weaponLearnConfig), weighed as setRoleFightVal weighs them. Keys are ATTR_TYPE values: 11 hp,
    /// 12 physical attack, 100 attack, 13 defence, 14 magic, 15 magic defence, 16 dodge, 17 hit, 18 speed, 19 crit damage, 20 crit.
    /// (qualityUpAddAttr, the equipment's quality bonus, is empty.)</summary>
    int FightVal(Role x)
    {
        var worn = x.Items.Values.Where(e => e.Slot < Cfg("bagIndexBegin", 20)).ToList();
        double[] o = x.Attrs.Select(v => (double)v).ToArray();               // vit, mag, str, agi, feat, lucky
        foreach (var e in worn) for (int k = 0; k < 4; k++) if (e.Attr[k] >= 1 && e.Attr[k] <= 6) o[e.Attr[k] - 1] += e.Val[k];
        var a = new Dictionary<int, int>
        {
            [11] = 0, [12] = (int)(o[2] * 5.5 + o[3] * 2), [13] = (int)(o[0] * 2.8 + o[3] * 1.85 + o[2] * 0.5), [14] = (int)(o[1] * 5.5),
            [15] = (int)(o[1] * 0.5 + o[4] * 0.6 + o[5] * 0.85), [16] = 0, [17] = 0, [18] = (int)(o[3] * 0.25),
            [19] = (int)(o[4] * 17 + o[5] * 15), [20] = (int)(o[4] * 0.3 + o[5] * 0.6),
        };
        void Add(int k, int v) => a[k] = a.GetValueOrDefault(k) + v;
        foreach (var e in worn) for (int k = 0; k < 4; k++) if (e.Attr[k] >= 10) Add(e.Attr[k], e.Val[k]);
        var ids = db.IntList(db.Get("JobSkills")?[Jobs[x.Job]]);
        for (int i = 0; i < Math.Min(8, ids.Count); i++)
        {
            short lv = x.Skills[i];
            if (ids[i] == 1304) { float c = lv * 6.6f; Add(20, c <= 0 ? 0 : (int)(c * 100f / (c + 100f * Math.Max(1, (int)lv)))); }   // GameData.getBaojiValue
            else if (SkillBonus.TryGetValue(ids[i], out var b)) Add(b.attr, (int)(lv * b.per));
        }
        foreach (var g in x.Qihun.Values.SelectMany(w => new[] { 0, 1 }.Select(k => (t: w.Attr[k], v: (int)w.Val[k]))).GroupBy(q => q.t))
            Add(g.Key, (int)(g.Sum(q => q.v) * x.QihunCoef * 0.01f));
        JsonNode bas = db.Get("role2AttrBase"), grow = db.Get("role2AttrGrow")?[Jobs[x.Job]];
        foreach (var (k, name) in new[] { (12, "phy"), (13, "phydefence"), (14, "magic"), (15, "magicDefence"), (18, "speed"), (19, "critHarm"), (20, "crit"), (17, "exact"), (16, "dodge"), (11, "hpMax") })
            Add(k, (int)(x.Lv * (grow?[name]?.GetValue<double>() ?? 0) + (bas?[name]?.GetValue<double>() ?? 0)));
        var learn = (db.Get("weaponLearnConfig")?["lsWeapinLearnConfig"] as JsonArray ?? new JsonArray()).ToList();
        int learnt = learn.TakeWhile(e => ((int?)e?["needItem"]?["count"] ?? 0) <= x.Practice).Count(), max = Cfg("weaponLearnMaxLv", 0);
        foreach (var e in learn.Take(max > 0 ? Math.Min(max, learnt) : learnt))
        {
            int t = (int)e["attrType"], v = (int)e["val"];
            Add(t, v);
            if (t == 100) Add(14, v);                                     // attack raises magic as much
        }
        int V(int k) => a.GetValueOrDefault(k);
        return (50 * x.Skills.Sum(l => l) + V(11) * 10 + (V(12) + V(14)) * 45 + (V(13) + V(15)) * 135 + V(18) * 22 + V(17) * 78
            + V(16) * V(17) / 3 / 10 + V(20) * 67 + V(19) * 45 + a.Where(kv => kv.Key >= 21).Sum(kv => kv.Value * 30)) / 10;
    }

    /// <summary>playerAttr.getEquipTwoAttr's skill bonuses: skill id -> ATTR_TYPE and the bonus a level.</summary>
    static readonly Dictionary<int, (int attr, float per)> SkillBonus = new Dictionary<int, (int, float)>
    {
        [1101] = (11, 5), [1102] = (100, 1.6f), [1103] = (15, 0.85f), [1104] = (18, 0.3f), [1105] = (13, 0.5f),
        [1201] = (17, 1.6f), [1202] = (19, 5), [1203] = (16, 0.5f), [1204] = (14, 2), [1205] = (18, 0.6f),
        [1301] = (18, 1), [1302] = (17, 6.6f), [1303] = (15, 1.6f), [1305] = (16, 5),
        [1401] = (11, 5), [1402] = (18, 0.3f), [1403] = (13, 0.5f), [1404] = (15, 0.85f), [1405] = (14, 1.6f),
    };

    /// <summary>RANK_TYPE 1 level, 2 arena score, 3 fight value: the top 50 roles, best last (the client
    /// ranks by place in the packet and UI_Rank_Panel shows the highest place first).</summary>
    PackWriter Rank(GameSession s, PackReader r)
    {
        byte type = r.U8();
        Func<Role, int> val = type == 1 ? x => x.Lv : type == 3 ? FightVal : x => x.ArenaScore;
        var ls = world.AllRoles().OrderByDescending(val).ThenBy(x => x.Id).Take(50).Reverse().ToList();
        var p = P(0x1A).U8(type).U8(ls.Count);
        foreach (var x in ls) p.U32(x.Id).U32(val(x));
        return p;
    }
}
