// Stands in for the game server's activities (jobs N1-N10): daily sign-in, the activity calendar,
// the monster tower, the trial bosses, the arena, the world boss, the chapter boss room, escort and
// the board game. Days turn at midnight China time (COM.ConvertTimeToDateTime adds 8 hours).
using System.Text.Json.Nodes;

namespace GameServer;

sealed partial class Role
{
    public int TowerFloor = 1, TowerResets, TowerDay;   // monster tower: the floor to fight, resets used on TowerDay
    public readonly int[] DartTimes = new int[3]; public int DartDay, DartType, DartCount, DartRobbed, Plunders; public long DartStart;
    public int BossDay, BossFights, BossDamage; public readonly bool[] BossBoxes = new bool[3]; public bool BossRankTaken;
    public int Board = 1, BoardIdx, Dice, DiceDay, BoardScore;
    public int ArenaWin, ArenaLoss, ArenaBest, ArenaCoins, ArenaScore;
    public readonly Dictionary<int, int> TrialTimes = new Dictionary<int, int>(); public int TrialDay;   // trial boss -> fights today
}

sealed partial class Replies
{
    /// <summary>The day number (China time) of a Unix time, and the start of the next one.</summary>
    static int Day(long t) => (int)((t + 8 * 3600) / 86400);
    static long NextDay(long t) => (Day(t) + 1) * 86400L - 8 * 3600;

    partial void Activities()
    {
        On(0x35, 0x0F, Signin);
        On(0x35, 0x3A, ResetTower);
        On(0x35, 0x43, TowerFight);
        On(0x35, 0x44, TrialFight);
        On(0x35, 0x1F, IntoPvp);
        On(0x35, 0x20, SportsFight);
        On(0x35, 0x47, ThrowDice);
        On(0x35, 0x48, BuyDice);
        On(0x35, 0xF0, DiceExchange);
        On(0x35, 0x49, TakeDart);
        On(0x35, 0x4A, FinishDart);
        On(0x35, 0x4B, DartFight);
        On(0x35, 0x4C, PlunderDart);
        On(0x35, 0x53, WorldBossFight);
        On(0x35, 0x51, WorldBossBox);
        On(0x35, 0x52, WorldBossRankReward);
        On(0x35, 0x41, IntoBossRoom);
        On(0x35, 0x42, (s, r) => { LeaveBossRoom(s, r.U32()); return new PackWriter(0x35, 0x42).U8(1); });
        On(0x35, 0x1C, (s, r) => { lock (pvpQueue) pvpQueue.Remove(s.Role); return new PackWriter(0x35, 0x1C).U8(1); });
    }

    /// <summary>Starts a fight (FIGHT_ROOM_TYPE `type`) of the session's role against up to three monsters
    /// of a level; false when the role is already fighting or there is nothing to fight.</summary>
    bool Fight(GameSession s, byte type, IEnumerable<int> monsters, int lv, Action<Fight> end)
    {
        var role = s.Role;
        var blue = monsters.Take(3).Select((t, i) => Monster(t, lv, (byte)(4 + i))).ToList();
        if (blue.Count == 0 || role.Fight != null && !role.Fight.Over) return false;
        StartFight(s.Server, type, role.MapId, new[] { RoleFighter(role, 1) }, blue, end, asker: s);
        return true;
    }

    /// <summary>A won activity fight's rewards, shown on the result and given: coins, exp, one of each item.</summary>
    void Win(StandInServer server, Fight f, Role role, int coins, int exp, IEnumerable<int> items)
    {
        f.Coins = coins; f.Exp = exp;
        foreach (int it in items) if (AddItem(role, (ushort)it, 1, p => server.PushTo(role, p))) f.Items.Add((it, 1));
        Reward(server, role, coins, exp);
    }

    /// <summary>The operator sets the level of an account's roles (they see it when they next enter the game).</summary>
    internal string SetLevel(string account, short lv)
    {
        var roles = world.Find(account)?.Roles.Values.ToList();
        if (roles == null || roles.Count == 0) return "no role for " + account;
        foreach (var x in roles) x.Lv = lv;
        return $"{account}: level {lv}";
    }

    // ---- N3 monster tower: floors of monsterTowerConfig, climbed one fight at a time; resets a day
    // are ResetChallengeCount, one more from VIP level vipLvReset on ----

    void TowerDay(Role r)
    {
        int today = Day(World.Now);
        if (r.TowerDay != today) { r.TowerDay = today; r.TowerResets = 0; }
    }

    int TowerResetsADay(Account a)
    {
        int vip = db.Get("monsterTowerConfig")?["vipLvReset"]?.GetValue<int>() ?? 0;
        return db.Config("ResetChallengeCount", 1) + (vip > 0 && db.VipLv(a.VipExp) >= vip ? 1 : 0);
    }

    /// <summary>The floor's monsters (targetList); a win climbs a floor (past the top, the tower is done).</summary>
    PackWriter TowerFight(GameSession s, PackReader r)
    {
        var role = s.Role; JsonNode floor;
        lock (role) floor = db.Get("monsterTowerConfig")?["dMonster"]?[role.TowerFloor.ToString()];
        int n = role.TowerFloor;
        bool ok = floor != null && Fight(s, 1, db.IntList(floor["targetList"]), 5 * n, f =>
        {
            if (!f.RedWon) return;
            lock (role) if (role.TowerFloor == n) role.TowerFloor++;
            Win(s.Server, f, role, 0, floor["exp"]?.GetValue<int>() ?? 0, db.IntList(floor["rewardList"]));
        });
        return new PackWriter(0x35, 0x43).U8(ok ? 1 : 0);
    }

    PackWriter TowerInfo(GameSession s, PackReader r) { lock (s.Role) { TowerDay(s.Role); return P(0x24).U8(s.Role.TowerFloor).U8(s.Role.TowerResets); } }

    /// <summary>Back to the first floor: u8 ok, resets used today, the floor; refused (u8 0) when today's resets are used.</summary>
    PackWriter ResetTower(GameSession s, PackReader r)
    {
        var role = s.Role;
        lock (role)
        {
            TowerDay(role);
            if (role.TowerResets >= TowerResetsADay(s.Account)) return new PackWriter(0x35, 0x3A).U8(0);
            role.TowerResets++; role.TowerFloor = 1;
            return new PackWriter(0x35, 0x3A).U8(1).U8(role.TowerResets).U8(role.TowerFloor);
        }
    }

    /// <summary>The seven days' sign-in rewards: the first seven item types of itemDes, day n giving n of them.</summary>
    List<(int type, int count)> SignRewards() => db.Ids("itemDes").Take(7).Select((t, d) => (t, d + 1)).ToList();

    /// <summary>Today's sign-in: refused (u8 0) before the next sign-in opens, after the seventh day or with a full bag;
    /// else the day's reward goes to the bag and the next sign-in opens tomorrow.</summary>
    PackWriter Signin(GameSession s, PackReader r)
    {
        var role = s.Role; var rewards = SignRewards();
        lock (role)
        {
            if (World.Now < role.SignNext || role.SignIndex >= rewards.Count) return new PackWriter(0x35, 0x0F).U8(0);
            var (type, count) = rewards[role.SignIndex];
            if (!AddItem(s, (ushort)type, count)) return new PackWriter(0x35, 0x0F).U8(0);   // bag full
            role.SignIndex++;
            role.SignNext = NextDay(World.Now);
            return new PackWriter(0x35, 0x0F).U8(1).U16(type).U16(count);
        }
    }
}

sealed partial class Replies
{
    // ---- N4 trial bosses: three of trialConfig's bosses a day, turn about; each may be fought maxCount
    // times a day; boss n is monster 20010 + n ----

    List<int> TrialsToday(Role r)
    {
        int today = Day(World.Now);
        if (r.TrialDay != today) { r.TrialDay = today; r.TrialTimes.Clear(); }
        var ids = db.Ids("trialConfig");
        return ids.Count == 0 ? ids : Enumerable.Range(0, Math.Min(3, ids.Count)).Select(i => ids[(today + i) % ids.Count]).ToList();
    }

    /// <summary>u8 count, then each boss and the fights it had today.</summary>
    PackWriter TrialBosses(GameSession s, PackReader r)
    {
        lock (s.Role)
        {
            var ids = TrialsToday(s.Role);
            var p = P(0x25).U8(ids.Count);
            foreach (int id in ids) p.U8(id).U8(s.Role.TrialTimes.GetValueOrDefault(id));
            return p;
        }
    }

    /// <summary>A fight with one of today's bosses while it has fights left (u8 0 otherwise); the fight counts when it starts.</summary>
    PackWriter TrialFight(GameSession s, PackReader r)
    {
        int boss = r.U8(); var role = s.Role;
        bool ok;
        lock (role)
        {
            int max = db.Get("trialConfig")?[boss.ToString()]?["maxCount"]?.GetValue<int>() ?? 0;
            ok = TrialsToday(role).Contains(boss) && role.TrialTimes.GetValueOrDefault(boss) < max
                && Fight(s, 2, new[] { 20010 + boss }, role.Lv, f =>
                {
                    var c = db.Get("trialConfig")?[boss.ToString()];
                    if (f.RedWon) Win(s.Server, f, role, c?["coin"]?.GetValue<int>() ?? 0, c?["exp"]?.GetValue<int>() ?? 0, db.IntList(c?["rewardList"]));
                });
            if (ok) role.TrialTimes[boss] = role.TrialTimes.GetValueOrDefault(boss) + 1;
        }
        return new PackWriter(0x35, 0x44).U8(ok ? 1 : 0);
    }
}

sealed partial class Replies
{
    // ---- N2 arena: roles queue from 20:30 to 21:30 China time (UI_FightSport_Panel's window); a
    // queued role asking for a match fights another queued role ----

    readonly List<Role> pvpQueue = new List<Role>();

    static bool ArenaOpen() { long t = (World.Now + 8 * 3600) % 86400; return t >= 20 * 3600 + 30 * 60 && t < 21 * 3600 + 30 * 60; }

    PackWriter ArenaInfo(GameSession s, PackReader r) =>
        P(0x14).U32(s.Role.ArenaWin).U32(s.Role.ArenaLoss).U32(s.Role.ArenaBest).U32(s.Role.ArenaCoins).U32(s.Role.ArenaScore);

    PackWriter IntoPvp(GameSession s, PackReader r)
    {
        bool ok = ArenaOpen();
        if (ok) lock (pvpQueue) if (!pvpQueue.Contains(s.Role)) pvpQueue.Add(s.Role);
        return new PackWriter(0x35, 0x1F).U8(ok ? 1 : 0);
    }

    /// <summary>u8 1 when another queued role (online, not fighting) was found and the fight with it started; u8 0 while nobody else waits.</summary>
    PackWriter SportsFight(GameSession s, PackReader r)
    {
        Role other;
        lock (pvpQueue)
        {
            other = pvpQueue.FirstOrDefault(x => x != s.Role && s.Server.IsOnline(x));
            if (other == null || !pvpQueue.Contains(s.Role)) return new PackWriter(0x35, 0x20).U8(0);
            pvpQueue.Remove(other); pvpQueue.Remove(s.Role);
        }
        var me = s.Role;
        if (other.Fight != null && !other.Fight.Over || me.Fight != null && !me.Fight.Over) return new PackWriter(0x35, 0x20).U8(0);
        StartFight(s.Server, 3, me.MapId, new[] { RoleFighter(me, 1) }, new[] { RoleFighter(other, 4) }, f =>
        {
            f.Diamond = 3; f.Coins = 3; f.LostCoins = 1;      // the result panel shows the winner's points, each side's coins
            ArenaResult(s.Server, me, f.RedWon); ArenaResult(s.Server, other, !f.RedWon);
        }, asker: s);
        return new PackWriter(0x35, 0x20).U8(1);
    }

    /// <summary>UI_FightRules_Panel's rule: a win gives 3 points and 3 arena coins, a loss takes a point and gives 1 coin.</summary>
    static void ArenaResult(StandInServer server, Role r, bool won)
    {
        lock (r)
        {
            if (won) { r.ArenaWin++; r.ArenaScore += 3; r.ArenaCoins += 3; }
            else { r.ArenaLoss++; r.ArenaScore = Math.Max(0, r.ArenaScore - 1); r.ArenaCoins += 1; }
            r.ArenaBest = Math.Max(r.ArenaBest, r.ArenaScore);
        }
        server.PushTo(r, new PackWriter(0x37, 0x03).U32(r.ArenaCoins));
    }
}

sealed partial class Replies
{
    // ---- N8 board game: richManMapConfig's boards; free dice a day, more for diamonds (the board's
    // cost) or for the six dice fragments; each throw moves on (bouncing back from the last grid),
    // gives the grid's reward and adds the roll to the score; landing on the last grid gives the
    // board's award and starts the next board ----

    const int FreeDice = 3;
    static readonly ushort[] DiceFragments = { 13001, 13002, 13003, 13004, 13005, 13006 };   // npcSay_button's fragments

    JsonNode BoardOf(Role r) => db.Get("richManMapConfig")?[r.Board.ToString()];

    void DiceDay(Role r)
    {
        int today = Day(World.Now);
        if (r.DiceDay != today) { r.DiceDay = today; r.Dice = Math.Max(r.Dice, FreeDice); }
    }

    PackWriter BoardInfo(GameSession s, PackReader r)
    {
        var role = s.Role;
        lock (role)
        {
            DiceDay(role);
            return BoardOf(role) == null ? P(0x2E).U8(0) : P(0x2E).U8(1).U32(role.BoardIdx).U32(role.Dice).U8(role.Board).U32(role.BoardScore);
        }
    }

    /// <summary>u8 ok, dice left, the roll, the new grid, then u8 1 with the next board and the award list
    /// at the board's end, or u8 0 with the grid's reward (type 0 for none). Refused (u8 0) without dice.</summary>
    PackWriter ThrowDice(GameSession s, PackReader r)
    {
        var role = s.Role;
        lock (role)
        {
            DiceDay(role);
            var board = BoardOf(role);
            var grids = board?["gridInfoList"] as JsonArray;
            if (grids == null || grids.Count == 0 || role.Dice <= 0) return new PackWriter(0x35, 0x47).U8(0);
            int roll, total = grids.Count;
            roll = Random.Shared.Next(1, 7);
            role.Dice--;
            int to = role.BoardIdx + roll;
            bool end = to == total;
            role.BoardIdx = to > total ? total - (to - total) : to;
            role.BoardScore += roll;
            s.Then(new PackWriter(0x37, 0x2D).U32(role.BoardScore));
            var p = new PackWriter(0x35, 0x47).U8(1).U32(role.Dice).U8(roll).U32(role.BoardIdx);
            if (end)
            {
                var award = (board["totleAward"] as JsonArray)?.Select(a => (t: a["typeId"].GetValue<int>(), n: a["count"].GetValue<int>())).ToList() ?? new();
                foreach (var (t, n) in award) AddItem(s, (ushort)t, n);
                if (db.Get("richManMapConfig")?[(role.Board + 1).ToString()] != null) role.Board++; else role.Board = 1;
                role.BoardIdx = 0;
                p.U8(1).U8(role.Board).U8(award.Count);
                foreach (var (t, n) in award) p.U16(t).U16(n);
                return p;
            }
            var g = grids[role.BoardIdx - 1];
            int type = g["reward"]?["typeId"]?.GetValue<int>() ?? 0, count = g["reward"]?["count"]?.GetValue<int>() ?? 0;
            if (type == 0 || (g["rewardLv"]?.GetValue<int>() ?? 8) >= 8 || !AddItem(s, (ushort)type, count)) type = count = 0;
            return p.U8(0).U16(type).U16(count);
        }
    }

    /// <summary>A die for the board's cost in diamonds: u8 ok and the dice now (0x37/0F the diamonds left); refused (u8 0) when short.</summary>
    PackWriter BuyDice(GameSession s, PackReader r)
    {
        var role = s.Role;
        lock (role)
        {
            DiceDay(role);
            int cost = BoardOf(role)?["cost"]?.GetValue<int>() ?? 0;
            if (cost <= 0 || role.Diamond < cost) return new PackWriter(0x35, 0x48).U8(0);
            role.Diamond -= cost; role.Dice++;
            s.Then(new PackWriter(0x37, 0x0F).U32(role.Diamond));
            return new PackWriter(0x35, 0x48).U8(1).U32(role.Dice);
        }
    }

    /// <summary>ACTIVEEXCHANGE 1: one of each of the six dice fragments for a die; u8 ok and the type.</summary>
    PackWriter DiceExchange(GameSession s, PackReader r)
    {
        byte type = r.U8(); var role = s.Role;
        lock (role)
        {
            bool ok = type == 1 && DiceFragments.All(f => CountOf(role, f) > 0);
            if (ok) { foreach (var f in DiceFragments) TakeItem(s, f, 1); DiceDay(role); role.Dice++; }
            return new PackWriter(0x35, 0xF0).U8(ok ? 1 : 0).U8(type);
        }
    }
}

sealed partial class Replies
{
    // ---- N7 escort (NPC 20515): chargeDartConfig's three carts, canUseCount of each a day; a cart runs
    // costTime seconds with three boxes; robbers (a fight) or another role's plunder take a box;
    // plunders a day are GameData.getMaxPlunderDartCount's six ----

    const int MaxPlunders = 6;

    void DartDay(Role r)
    {
        int today = Day(World.Now);
        if (r.DartDay != today) { r.DartDay = today; Array.Clear(r.DartTimes); r.Plunders = 0; }
    }

    JsonNode Dart(int type) => db.Get("chargeDartConfig")?[type.ToString()];

    /// <summary>The coins cart's cost and coins by level (UI_ChargeDart_Panel's steps: 500 and 3000 a ten levels, to 60).</summary>
    static int LevelStep(int lv) => Math.Min(6, lv / 10);

    PackWriter EscortInfo(GameSession s, PackReader r)
    {
        var x = s.Role;
        lock (x)
        {
            DartDay(x);
            return P(0x2F).U8(1).U16(x.DartTimes[0]).U16(x.DartTimes[1]).U16(x.DartTimes[2]).U64(x.DartStart)
                .U8(x.DartCount).U8(x.DartRobbed).U8(x.DartType).U8(x.Plunders);
        }
    }

    /// <summary>A cart of the type, paid in its price type: u8 ok, the start, boxes, times robbed, type.
    /// Refused (u8 0) below needLevel, with a cart running, with today's carts of the type used, or short of money.</summary>
    PackWriter TakeDart(GameSession s, PackReader r)
    {
        int type = r.U8(); var x = s.Role; var c = Dart(type);
        lock (x)
        {
            DartDay(x);
            int cost = type == 2 ? 500 * LevelStep(x.Lv) : c?["cost"]?.GetValue<int>() ?? 0;
            bool diamonds = (c?["type"]?.GetValue<int>() ?? 1) == 2;
            if (c == null || x.DartStart != 0 || x.Lv < c["needLevel"].GetValue<int>() || x.DartTimes[type] >= c["canUseCount"].GetValue<int>()
                || (diamonds ? x.Diamond : x.Coins) < cost) return new PackWriter(0x35, 0x49).U8(0);
            if (diamonds) { x.Diamond -= cost; s.Then(new PackWriter(0x37, 0x0F).U32(x.Diamond)); }
            else { x.Coins -= cost; s.Then(new PackWriter(0x37, 0x01).U32(x.Coins)); }
            x.DartStart = World.Now; x.DartType = type; x.DartCount = 3; x.DartRobbed = 0;
            return new PackWriter(0x35, 0x49).U8(1).U64(x.DartStart).U8(x.DartCount).U8(x.DartRobbed).U8(x.DartType);
        }
    }

    /// <summary>Ends the running cart (it counts as today's either way): after costTime with boxes left, u8 1, the type and
    /// boxes, and the reward a box (5 diamonds, 5 stamina, or the coins of the level step); before that, u8 0 (given up).</summary>
    PackWriter FinishDart(GameSession s, PackReader r)
    {
        var x = s.Role;
        lock (x)
        {
            DartDay(x);
            if (x.DartStart == 0) return new PackWriter(0x35, 0x4A).U8(0);
            bool done = World.Now - x.DartStart >= (Dart(x.DartType)?["costTime"]?.GetValue<int>() ?? 0) && x.DartCount > 0;
            x.DartTimes[x.DartType]++; x.DartStart = 0;
            if (!done) return new PackWriter(0x35, 0x4A).U8(0);
            int n = x.DartCount;
            if (x.DartType == 0) { x.Diamond += 5 * n / 3; s.Then(new PackWriter(0x37, 0x0F).U32(x.Diamond)); }
            else if (x.DartType == 1) { x.Strength += 5 * n / 3; Reward(s.Server, x, 0, 0); }   // pushes the stamina
            else { x.Coins += 3000 * LevelStep(x.Lv) * n / 3; s.Then(new PackWriter(0x37, 0x01).U32(x.Coins)); }
            return new PackWriter(0x35, 0x4A).U8(1).U8(x.DartType).U8(x.DartCount);
        }
    }

    /// <summary>Robbers stop the running cart: a fight (FIGHT_TYPE_CHARGEDART) with two monsters of the role's level;
    /// a lost fight costs a box. u8 1 when it started; else u8 0, the type and boxes.</summary>
    PackWriter DartFight(GameSession s, PackReader r)
    {
        var x = s.Role;
        lock (x)
        {
            if (x.DartStart != 0 && Fight(s, 5, new[] { 20101, 20102 }, x.Lv, f => { if (!f.RedWon) lock (x) x.DartCount = Math.Max(0, x.DartCount - 1); }))
                return new PackWriter(0x35, 0x4B).U8(1);
            return new PackWriter(0x35, 0x4B).U8(0).U8(x.DartType).U8(x.DartCount);
        }
    }

    /// <summary>A fight with another role's running cart (its role defends it); a win takes a box: the plunderer
    /// gets a third of the cart's coins step (at least 100). u8 ok and the plunders used today; u8 0 when none runs or none are left.</summary>
    PackWriter PlunderDart(GameSession s, PackReader r)
    {
        var x = s.Role;
        lock (x) DartDay(x);
        var target = world.AllRoles().FirstOrDefault(o => o != x && o.DartStart != 0 && o.DartCount > 0 && o.DartRobbed < 2);
        if (target == null || x.Plunders >= MaxPlunders || x.Fight != null && !x.Fight.Over) return new PackWriter(0x35, 0x4C).U8(0).U8(x.Plunders);
        lock (x) x.Plunders++;
        StartFight(s.Server, 5, x.MapId, new[] { RoleFighter(x, 1) }, new[] { RoleFighter(target, 4) }, f =>
        {
            if (!f.RedWon) return;
            lock (target) { target.DartCount--; target.DartRobbed++; }
            Win(s.Server, f, x, Math.Max(100, 1000 * LevelStep(target.Lv)), 0, new int[0]);
        }, asker: s);
        return new PackWriter(0x35, 0x4C).U8(1).U8(x.Plunders);
    }
}

sealed partial class World { public int BossDay, BossLoseHp; }

sealed partial class Replies
{
    // ---- N5 world boss: monster 20201 at the top level (roleMaxLv), fought bossCount times a day (the panel
    // asks in and after activityConfig's "Boss战" window) with what is left of the day's hp; the damage all roles
    // deal opens fightBossReward's three boxes at a quarter, half and three quarters of its hp; after the window,
    // rankBossReward by damage rank ----

    const int BossId = 20201;

    /// <summary>The boss as a fighter: the monster of its type at the top level, with the day's hp.</summary>
    Fighter Boss()
    {
        var b = Monster(BossId, db.Config("roleMaxLv", 60), 4);
        b.Hp = b.HpMax = BossHp;
        return b;
    }

    /// <summary>The day's hp: a quarter (the first box) is bossCount times a top-level swordsman's hp, about what a
    /// strong role deals in its day's fights.</summary>
    int BossHp => 4 * db.Config("bossCount", 3) * (int)Attrs("JOB_JJ", db.Config("roleMaxLv", 60)).hp;
    int[] BossBoxHp => new[] { BossHp / 4, BossHp / 2, BossHp * 3 / 4 };

    void BossDay(Role r)
    {
        int today = Day(World.Now);
        lock (world) if (world.BossDay != today) { world.BossDay = today; world.BossLoseHp = 0; }
        if (r.BossDay != today) { r.BossDay = today; r.BossFights = r.BossDamage = 0; Array.Clear(r.BossBoxes); r.BossRankTaken = false; }
    }

    /// <summary>The window of activityConfig's "Boss战" (China time): 0 before, 1 in it, 2 after.</summary>
    int BossWindow()
    {
        string time = (db.Get("activityConfig") as JsonArray)?.FirstOrDefault(a => (string)a["name"] == "Boss战")?["time"]?.GetValue<string>();
        if (time == null) return 0;
        var t = TimeSpan.FromSeconds((World.Now + 8 * 3600) % 86400);
        var se = time.Split('-').Select(TimeSpan.Parse).ToArray();
        return t < se[0] ? 0 : t < se[1] ? 1 : 2;
    }

    List<Role> BossRanking() => world.AllRoles().Where(x => x.BossDay == Day(World.Now) && x.BossDamage > 0).OrderByDescending(x => x.BossDamage).ToList();

    PackWriter WorldBossInfo(GameSession s, PackReader r)
    {
        var x = s.Role;
        lock (x)
        {
            BossDay(x);
            int rank = BossRanking().IndexOf(x) + 1;
            var p = P(0x26).U16(rank == 0 ? 101 : rank).U32(x.BossDamage).U8(x.BossFights).U8(x.BossRankTaken ? 1 : 0);
            foreach (bool b in x.BossBoxes) p.U8(b ? 1 : 0);
            p.U16(BossId).U32(world.BossLoseHp);
            foreach (int h in BossBoxHp) p.U32(h);
            return p.U32(BossHp);
        }
    }

    PackWriter WorldBossRank(GameSession s, PackReader r)
    {
        var ls = BossRanking().Take(10).ToList();
        var p = P(0x30).U16(ls.Count);
        foreach (var x in ls) p.U32(x.BossDamage).Str(x.Name);
        return p;
    }

    /// <summary>A fight with the boss (FIGHT_TYPE_WORLD_BOSS) at what is left of its day's hp, while the day's fights
    /// last and it stands: the damage the role (and its pet) deals counts for it and against the boss. u8 ok and the fights used.</summary>
    PackWriter WorldBossFight(GameSession s, PackReader r)
    {
        var x = s.Role;
        lock (x)
        {
            BossDay(x);
            var boss = Boss();
            boss.Hp -= world.BossLoseHp;
            bool ok = x.BossFights < db.Config("bossCount", 3) && boss.Hp > 0 && (x.Fight == null || x.Fight.Over);
            if (ok) StartFight(s.Server, 7, x.MapId, new[] { RoleFighter(x, 1) }, new[] { boss }, f =>
            {
                int dealt = f.Units.Where(u => u.Role == x).Sum(u => u.Dealt);
                lock (x) x.BossDamage += dealt;
                lock (world) world.BossLoseHp = Math.Min(BossHp, world.BossLoseHp + dealt);
            }, asker: s);
            if (ok) x.BossFights++;
            return new PackWriter(0x35, 0x53).U8(ok ? 1 : 0).U8(x.BossFights);
        }
    }

    /// <summary>Box 1-3 once the boss lost its hp step and the role fought it today: the box's fightBossReward. u8 ok and the box.</summary>
    PackWriter WorldBossBox(GameSession s, PackReader r)
    {
        int box = r.U8(); var x = s.Role;
        lock (x)
        {
            BossDay(x);
            var items = db.Get("fightBossReward")?[box.ToString()] as JsonArray;
            bool ok = items != null && box >= 1 && box <= 3 && !x.BossBoxes[box - 1] && x.BossDamage > 0 && world.BossLoseHp >= BossBoxHp[box - 1];
            if (ok)
            {
                x.BossBoxes[box - 1] = true;
                foreach (var it in items) AddItem(s, (ushort)it["typeId"].GetValue<int>(), it["count"].GetValue<int>());
            }
            return new PackWriter(0x35, 0x51).U8(ok ? 1 : 0).U8(box);
        }
    }

    /// <summary>After the window, once: rankBossReward's coins and hunshiCount 魂石 (11090, as the boss rules show it) for the
    /// damage rank (1, 2-3, 4-10, the rest). u8 ok and the items given.</summary>
    PackWriter WorldBossRankReward(GameSession s, PackReader r)
    {
        var x = s.Role;
        lock (x)
        {
            BossDay(x);
            var table = db.Get("rankBossReward") as JsonArray;
            int rank = BossRanking().IndexOf(x) + 1;
            if (table == null || table.Count == 0 || BossWindow() != 2 || rank == 0 || x.BossRankTaken) return new PackWriter(0x35, 0x52).U8(0);
            x.BossRankTaken = true;
            int row = Math.Min(table.Count - 1, rank == 1 ? 0 : rank <= 3 ? 1 : rank <= 10 ? 2 : 3);
            x.Coins += table[row]["coins"].GetValue<int>();
            s.Then(new PackWriter(0x37, 0x01).U32(x.Coins));
            int n = table[row]["hunshiCount"]?.GetValue<int>() ?? 0;
            bool given = n > 0 && AddItem(s, 11090, n);
            var p = new PackWriter(0x35, 0x52).U8(1).U16(given ? 1 : 0);
            return given ? p.U16(11090).U16(n) : p;
        }
    }
}

sealed partial class Replies
{
    // ---- N6 chapter boss room: leaders queue for a chapter's boss gate (up to BossRoomMaxWait); the head of
    // the queue has its turn: its team's room opens (members asked, 0x37/18) and the leader's start fights the
    // chapter's boss (StartGateFight, FIGHT_TYPE_BOSS); the fight's end or the leader leaving the room passes
    // the turn on, and every waiting client hears of the new head (0x37/2A) ----

    readonly Dictionary<uint, List<Role>> bossRooms = new Dictionary<uint, List<Role>>();

    List<Role> BossRoom(uint map) { lock (bossRooms) return bossRooms.TryGetValue(map, out var q) ? q : bossRooms[map] = new List<Role>(); }

    /// <summary>u8 ok, the number waiting, the team id whose room opened (0: waiting for the turn); u8 0 when the room is full.</summary>
    PackWriter IntoBossRoom(GameSession s, PackReader r)
    {
        uint map = r.U32(); var q = BossRoom(map); int n; bool head;
        lock (q)
        {
            if (!q.Contains(s.Role) && q.Count >= db.Config("BossRoomMaxWait", 60)) return new PackWriter(0x35, 0x41).U8(0).U16(q.Count).U32(0);
            if (!q.Contains(s.Role)) q.Add(s.Role);
            n = q.Count; head = q[0] == s.Role;
        }
        if (head && OpenGateRoom(s.Server, s.Role, map)) return new PackWriter(0x35, 0x41).U8(1).U16(n).U32(s.Role.Id);
        if (head) s.Then(new PackWriter(0x37, 0x2A).U32(s.Role.Id));
        return new PackWriter(0x35, 0x41).U8(1).U16(n).U32(0);
    }

    void LeaveBossRoom(GameSession s, uint map)
    {
        var q = BossRoom(map); List<Role> waiting;
        lock (q)
        {
            bool wasHead = q.Count > 0 && q[0] == s.Role;
            if (!q.Remove(s.Role) || !wasHead || q.Count == 0) return;
            waiting = q.ToList();
        }
        OpenGateRoom(s.Server, waiting[0], map);
        foreach (var w in waiting) s.Server.PushTo(w, new PackWriter(0x37, 0x2A).U32(waiting[0].Id));
    }

    PackWriter BossRoomNum(GameSession s, PackReader r) { var q = BossRoom(s.Role.MapId); lock (q) return P(0x2C).U8(1).U16(q.Count); }

    /// <summary>u8 1 while the role waits in a boss room or fights its boss.</summary>
    PackWriter QueryBoss(GameSession s, PackReader r)
    {
        var f = s.Role.Fight; var q = BossRoom(s.Role.MapId);
        lock (q) return P(0x1D).U8(q.Contains(s.Role) || f != null && !f.Over && f.Type == 9 ? 1 : 0);
    }
}
