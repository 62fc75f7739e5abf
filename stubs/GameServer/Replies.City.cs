// Stands in for the game server's town side: a role's move (0x35/01) is told to the other roles
// online in the towns it leaves and enters (push 0x37/1E: who, where, u8 0 = not the receiver),
// as deal_recv.fn_0x37_0x1E reads it, so their clients show it walking (teamMgr); a weapon it
// puts on or takes off (0x35/19, the hero's slots) is told to those in its town (push 0x37/20: who).
namespace GameServer;

sealed partial class Replies
{
    partial void City()
    {
        On(0x35, 0x01, (s, r) =>
        {
            uint was = s.Role.MapId;
            var reply = MoveTo(s, r);
            if (s.Role.MapId != was) Tell(s, was, new PackWriter(0x37, 0x1E).U32(s.Role.Id).U32(s.Role.MapId).U8(0));
            return reply;
        });
        var change = Find(0x35, 0x19);
        if (change != null)
            On(0x35, 0x19, (s, r) =>
            {
                ushort weapon = s.Role.Weapon;
                var reply = change(s, r);
                if (s.Role.Weapon != weapon) Tell(s, s.Role.MapId, new PackWriter(0x37, 0x20).U32(s.Role.Id));
                return reply;
            });
    }

    /// <summary>Sends the push to the other roles online in the town the role was in or is in now.</summary>
    void Tell(GameSession s, uint was, PackWriter push)
    {
        byte from = MapId.Chapter(was), to = MapId.Chapter(s.Role.MapId);
        foreach (var o in s.Server.Online().Where(o => o != s && o.Role != s.Role))
        {
            byte at = MapId.Chapter(o.Role.MapId);
            if (at == from || at == to) o.Send(push);
        }
    }
}
