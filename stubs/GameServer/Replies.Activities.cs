// Stands in for the game server's activities (jobs N1-N10): daily sign-in, the activity calendar,
// the monster tower, the trial bosses, the arena, the world boss, the chapter boss room, escort and
// the board game. Days turn at midnight China time (COM.ConvertTimeToDateTime adds 8 hours).
namespace GameServer;

sealed partial class Role
{
    public int TowerChapter = 1, TowerFloor, TowerResets, TowerDay;   // monster tower: chapter, floors cleared, resets used on TowerDay
    public readonly List<int> TrialsBeaten = new List<int>(); public int TrialDay;
}

sealed partial class Replies
{
    /// <summary>The day number (China time) of a Unix time, and the start of the next one.</summary>
    static int Day(long t) => (int)((t + 8 * 3600) / 86400);
    static long NextDay(long t) => (Day(t) + 1) * 86400L - 8 * 3600;

    partial void Activities()
    {
        On(0x35, 0x0F, Signin);
    }

    /// <summary>The seven days' sign-in rewards: the first seven item types of itemDes, day n giving n of them.</summary>
    List<(int type, int count)> SignRewards() => db.Ids("itemDes").Take(7).Select((t, d) => (t, d + 1)).ToList();

    /// <summary>Today's sign-in: refused (u8 0) before the next sign-in opens or after the seventh day;
    /// else the day's reward goes to the bag and the next sign-in opens tomorrow.</summary>
    PackWriter Signin(GameSession s, PackReader r)
    {
        var role = s.Role; var rewards = SignRewards();
        lock (role)
        {
            if (World.Now < role.SignNext || role.SignIndex >= rewards.Count) return new PackWriter(0x35, 0x0F).U8(0);
            var (type, count) = rewards[role.SignIndex++];
            role.SignNext = NextDay(World.Now);
            GiveItem(s, type, count);
            return new PackWriter(0x35, 0x0F).U8(1).U16(type).U16(count);
        }
    }

    /// <summary>Puts items into the role's bag (the bag is the hero/items group's).</summary>
    partial void GiveItem(GameSession s, int type, int count);
}
