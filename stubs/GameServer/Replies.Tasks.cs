// Stands in for the game server's task rules: finishing main and branch tasks (0x35/40) with their
// taskConfig rewards and the next main task the table chains (push 0x37/28), taking a branch task
// from NPC 20513 (0x35/3F), the daily activity rewards (0x35/3E), the daily quiz (0x35/46) and
// digging with a treasure map (0x35/39).
using System.Text.Json.Nodes;

namespace GameServer;

sealed partial class Role
{
    public readonly HashSet<ushort> DoneTasks = new HashSet<ushort>();
    public readonly Dictionary<int, short> Daily = new Dictionary<int, short>();   // daily task -> progress today, -1 once its reward is taken
    public int DailyDay, QuizAnswered, QuizCombo;
}

sealed partial class World
{
    /// <summary>Seconds the server's clock runs ahead of this machine's (the operator's `clock`).</summary>
    public static long ClockShift;
}

sealed partial class Replies
{
    partial void Tasks()
    {
        On(0x35, 0x3F, RequestTask);
        On(0x35, 0x40, FinishTask);
        On(0x35, 0x3E, DayTaskReward);
        On(0x35, 0x46, AnswerCorrect);
        On(0x35, 0x39, UseTreasureMap);
    }

    JsonNode Task(int id) => db.Get("taskConfig")?[id.ToString()];

    /// <summary>Whether the role meets the conditions the server can see (its level); talks and
    /// the rest are the client's to count.</summary>
    static bool ConditionsMet(Role role, JsonNode task)
    {
        if (task?["dicCondition"] is not JsonObject conds) return true;
        foreach (var c in conds)
            if ((int)c.Value["type"] == 1 && role.Lv < (int)c.Value["tarAmount"]) return false;   // E_ConditionType.LevelUp
        return true;
    }

    /// <summary>u8 1 and the task id when the role holds the task and meets it: the reward's money
    /// (moneyType 1 coins, 2 diamonds), exp and the item for the role's job are paid as pushes, and a
    /// finished main task is followed by the next main task of taskConfig (push 0x37/28).</summary>
    PackWriter FinishTask(GameSession s, PackReader r)
    {
        ushort id = r.U16(); r.U8();
        var slots = Enumerable.Range(0, r.U8()).Select(_ => r.U16()).ToList();   // the equipment handed in (UI_GiveWeapon_Panel)
        var role = s.Role;
        var task = Task(id);
        var fail = new PackWriter(0x35, 0x40).U8(0);
        lock (role)
        {
            bool main = role.MainTasks.Contains(id);
            if (task == null || !main && !role.BranchTasks.Contains(id) || !ConditionsMet(role, task) || !HandIn(s, task, slots)) return fail;
            (main ? role.MainTasks : role.BranchTasks).Remove(id);
            role.DoneTasks.Add(id);
            var reward = task["reward"];
            int moneyType = (int?)reward?["moneyType"] ?? 0, money = (int?)reward?["money"] ?? 0, exp = (int?)reward?["exp"] ?? 0;
            if (moneyType == 1) { role.Coins += money; s.Then(new PackWriter(0x37, 0x01).U32(role.Coins)); }
            if (moneyType == 2) { role.Diamond += money; s.Then(new PackWriter(0x37, 0x0F).U32(role.Diamond)); }
            if (exp > 0) { role.Exp += exp; s.Then(new PackWriter(0x37, 0x15).U32(role.Exp).U16(role.Lv)); }
            if (reward?["dicItems"]?[role.Job.ToString()] is JsonNode item) AddItem(s, (ushort)(int)item["typeId"], (int)item["count"]);   // keyed by job
            ushort next = main ? NextMainTask(role, id) : (ushort)0;
            if (next != 0) { role.MainTasks.Add(next); s.Then(new PackWriter(0x37, 0x28).U16(next).U8(1)); }
            DailyDeed(s, DailyTaskDeed);
        }
        return new PackWriter(0x35, 0x40).U8(1).U16(id);
    }

    /// <summary>The main task that follows: the next higher main id (10000-19999) of taskConfig not yet done.</summary>
    ushort NextMainTask(Role role, ushort after) =>
        (ushort)db.Ids("taskConfig").FirstOrDefault(t => t > after && t < 20000 && !role.DoneTasks.Contains((ushort)t));

    /// <summary>A branch task (taskConfig ids from 20001) the role neither holds nor has done, while it
    /// may take more: u8 1, the task id and how many it may still take; u8 0 otherwise.</summary>
    PackWriter RequestTask(GameSession s, PackReader r)
    {
        var role = s.Role;
        lock (role)
        {
            int left = BranchTasksPerDay - role.BranchTasks.Count;
            ushort id = (ushort)db.Ids("taskConfig").FirstOrDefault(t => t > 20000 && t < 30000
                && !role.BranchTasks.Contains((ushort)t) && !role.DoneTasks.Contains((ushort)t));
            if (left <= 0 || id == 0) return new PackWriter(0x35, 0x3F).U8(0);
            role.BranchTasks.Add(id);
            return new PackWriter(0x35, 0x3F).U8(1).U16(id).U16(left - 1);
        }
    }

    // The deed each daily task (dailyTaskDes) counts; no table holds it.
    const int DailyTaskDeed = 1, DailyQuizDeed = 2;

    /// <summary>The role's daily progress, started afresh on a new day.</summary>
    static Dictionary<int, short> Today(Role role)
    {
        int day = (int)(World.Now / 86400);
        if (role.DailyDay != day) { role.DailyDay = day; role.Daily.Clear(); role.QuizAnswered = role.QuizCombo = 0; }
        return role.Daily;
    }

    /// <summary>One more of a daily task's deed, pushed as 0x37/1D while its reward is not taken.</summary>
    void DailyDeed(GameSession s, int id)
    {
        var daily = Today(s.Role);
        short now = daily.GetValueOrDefault(id);
        if (now < 0 || db.Get("dailyTaskDes")?[id.ToString()] == null) return;
        daily[id] = ++now;
        s.Then(new PackWriter(0x37, 0x1D).U16(id).U16(now));
    }

    /// <summary>Each daily task of dailyTaskDes (ids below 256) with today's progress, then the quiz answers today.</summary>
    PackWriter DayTasks(GameSession s, PackReader r)
    {
        lock (s.Role)
        {
            var daily = Today(s.Role);
            var ids = db.Ids("dailyTaskDes").Where(id => id < 256).ToList();
            var p = P(0x27).U8(ids.Count);
            foreach (int id in ids) p.U8(id).U16(daily.GetValueOrDefault(id));
            return p.U32(s.Role.QuizAnswered);
        }
    }

    /// <summary>A daily task's reward once its progress reached tarVal and it was not taken: u8 1, the
    /// money (coinsType 1 coins, 2 diamonds), exp and iCount's item as pushes, and 0x37/1D with progress -1 (taken); u8 0 otherwise.</summary>
    PackWriter DayTaskReward(GameSession s, PackReader r)
    {
        int id = r.U16();
        var role = s.Role;
        var des = db.Get("dailyTaskDes")?[id.ToString()];
        lock (role)
        {
            var daily = Today(role);
            short now = daily.GetValueOrDefault(id);
            if (des == null || now < 0 || now < (int)des["tarVal"]) return new PackWriter(0x35, 0x3E).U8(0);
            daily[id] = -1;
            int type = (int)des["coinsType"], coins = (int)des["coins"], exp = (int)des["exp"];
            if (type == 1) { role.Coins += coins; s.Then(new PackWriter(0x37, 0x01).U32(role.Coins)); }
            if (type == 2) { role.Diamond += coins; s.Then(new PackWriter(0x37, 0x0F).U32(role.Diamond)); }
            if (exp > 0) { role.Exp += exp; s.Then(new PackWriter(0x37, 0x15).U32(role.Exp).U16(role.Lv)); }
            if ((int?)des["iCount"]?["typeId"] is int item && item != 0) AddItem(s, (ushort)item, (int)des["iCount"]["count"]);
            s.Then(new PackWriter(0x37, 0x1D).U16(id).U16(0xFFFF));
        }
        return new PackWriter(0x35, 0x3E).U8(1);
    }

    /// <summary>The operator sets the server's clock to a time of day (China time, as the client shows
    /// it, e.g. 12:05), or back to this machine's with `off`.</summary>
    internal static string SetClock(string hhmm)
    {
        if (hhmm == "off") { World.ClockShift = 0; return "clock: this machine's"; }
        if (!TimeSpan.TryParse(hhmm, out var want)) return "clock <hh:mm> | clock off";
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), day = (now + 8 * 3600) % 86400;
        World.ClockShift = ((long)want.TotalSeconds - day + 86400) % 86400;
        return "clock: " + hhmm;
    }

    /// <summary>A right answer to the daily quiz (the client sends only those), up to questionMaxCount a day:
    /// u8 ok, u32 answers today, i32 the exp it gives (ten a level, pushed as 0x37/15), i16 right answers in a row.</summary>
    PackWriter AnswerCorrect(GameSession s, PackReader r)
    {
        var role = s.Role;
        lock (role)
        {
            Today(role);
            if (role.QuizAnswered >= db.Config("questionMaxCount", 20))
                return new PackWriter(0x35, 0x46).U8(0).U32(role.QuizAnswered).U32(0).U16(role.QuizCombo);
            role.QuizAnswered++; role.QuizCombo++;
            int exp = 10 * role.Lv;
            role.Exp += exp;
            s.Then(new PackWriter(0x37, 0x15).U32(role.Exp).U16(role.Lv));
            DailyDeed(s, DailyQuizDeed);
            return new PackWriter(0x35, 0x46).U8(1).U32(role.QuizAnswered).U32(exp).U16(role.QuizCombo);
        }
    }

    /// <summary>Digs with the treasure map in `slot`: the map of the chapter the role is in (11301 for
    /// chapter 1 on, ITEM_NUMBER.TREASURE1) is used up. What turns up follows the map's star as the client
    /// places the chest ((n³·5/2) % 6 + 1 for n maps): stars 1-6 are finds TYPE1-6, worth 50 coins a star.
    /// u8 1 and the E_TREASURE_EFFECT; u8 0 for anything but that map.</summary>
    PackWriter UseTreasureMap(GameSession s, PackReader r)
    {
        ushort slot = r.U16();
        var role = s.Role;
        lock (role)
        {
            byte chapter = MapId.Chapter(role.MapId);
            if (chapter < 1 || chapter > 6 || !role.Items.TryGetValue(slot, out var map) || map.TypeId != 11301 + chapter - 1)
                return new PackWriter(0x35, 0x39).U8(0);
            int n = map.Count, star = n * n * n * 5 / 2 % 6 + 1;
            TakeSlot(role, slot, 1, s.Then);
            role.Coins += 50 * star;
            s.Then(new PackWriter(0x37, 0x01).U32(role.Coins));
            return new PackWriter(0x35, 0x39).U8(1).U8(star);
        }
    }
}
