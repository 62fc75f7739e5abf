// Stands in for the game server's town side: a role's move (0x35/01) is told to the other roles
// online in the towns it leaves and enters (push 0x37/1E: who, where, u8 0 = not the receiver),
// as deal_recv.fn_0x37_0x1E reads it, so their clients show it walking (teamMgr).
namespace GameServer;

sealed partial class Replies
{
    partial void City()
    {
        On(0x35, 0x01, (s, r) =>
        {
            uint was = s.Role.MapId;
            var reply = MoveTo(s, r);
            if (s.Role.MapId != was) TellMoved(s, was);
            return reply;
        });
    }

    void TellMoved(GameSession s, uint was)
    {
        byte from = MapId.Chapter(was), to = MapId.Chapter(s.Role.MapId);
        foreach (var o in s.Server.Online().Where(o => o != s && o.Role != s.Role))
        {
            byte at = MapId.Chapter(o.Role.MapId);
            if (at == from || at == to) o.Send(new PackWriter(0x37, 0x1E).U32(s.Role.Id).U32(s.Role.MapId).U8(0));
        }
    }
}
