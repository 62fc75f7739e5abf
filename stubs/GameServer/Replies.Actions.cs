// Stands in for the game server's queries by id (0x33) and actions (0x35) that entering the city
// and walking in it send: player cards, chapter progress, moves and the guide.
namespace GameServer;

sealed partial class Replies
{
    void Actions()
    {
        On(0x33, 0x05, PlayerInfo);
        On(0x33, 0x0B, ChapterProgress);                           // Replies.Fights.cs
        On(0x35, 0x01, MoveTo);
        On(0x35, 0x3C, FinishGuide);
    }

    /// <summary>Player cards for a list of ids: u8 1 and the card for a known role, u8 0 and the id otherwise.</summary>
    PackWriter PlayerInfo(GameSession s, PackReader r)
    {
        int n = r.U8();
        var p = new PackWriter(0x33, 0x05).U8(n);
        for (int i = 0; i < n; i++)
        {
            uint id = r.U32();
            var x = world.RoleById(id);
            if (x == null) { p.U8(0).U32(id); continue; }
            var owner = world.AccountOf(x);
            bool online = s.Server.IsOnline(x);
            p.U8(1).U32(x.Id).U16(db.VipLv(owner?.VipExp ?? 0)).U8(online ? 1 : 0).U64(online ? 0 : x.LastSeen)
             .U8(x.Job).U8(x.Sex).U16(x.Lv).U8(x.WLight).U16(x.Weapon).U16(x.Ornament).U16(x.Fashion)
             .Str(x.Name).U32(FightVal(x)).U32(0).U32(0).U32(x.MapId);
        }
        return p;
    }

    /// <summary>Moves to a town (101 main city, 102 practice hall, 103 home) or to an opened chapter; anything else is refused (u8 0).</summary>
    PackWriter MoveTo(GameSession s, PackReader r)
    {
        uint map = r.U32();
        byte chapter = MapId.Chapter(map);
        bool ok = chapter >= 101 && chapter <= 103 || chapter >= 1 && chapter <= s.Role.OpenChapter;
        var p = new PackWriter(0x35, 0x01).U8(ok ? 1 : 0);
        if (ok) { s.Role.MapId = map; p.U32(map); }
        return p;
    }

    /// <summary>Guide step `value` of guide `type` is done: the guide moves on to the next step, which the reply carries.</summary>
    PackWriter FinishGuide(GameSession s, PackReader r)
    {
        byte type = r.U8(), value = r.U8();
        byte next = (byte)Math.Min(255, value + 1);
        lock (s.Role) s.Role.Guide[type] = Math.Max(next, s.Role.Guide.GetValueOrDefault(type));
        return new PackWriter(0x35, 0x3C).U8(type).U8(s.Role.Guide[type]);
    }
}
