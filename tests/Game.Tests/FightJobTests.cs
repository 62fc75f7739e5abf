using System.Linq;
using System.Reflection;
using GameServer;
using Xunit;
using static Player;

// Jobs G1-G8: gate fights, rounds and their animation, results, rejoin, replay, sweep, gate info.
public class FightJobTests
{
    const string Menu = "UI_ChapterScene/mask/Gate_menu(Clone)/SkeletonUtility-SkeletonRoot/root";
    static World WorldOf(StandInServer s) => (World)typeof(StandInServer).GetField("world", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s);

    // A new role of the job that stands in chapter 1 (as one who walked there), entering the game
    // on the chapter scene.
    static Role IntoChapter(Player p, string account, string job = "FY/fy")
    {
        p.Type("", "wait 3");         // a busy machine starts slower
        p.RegisterAndSignIn(account);
        p.Type("Lv.1", "click " + Create + "/Job/" + job, "click " + Create + "/Saizi/CreateBtn", "wait 5", "screen");
        Role r = WorldOf(p.Server).AllRoles().Single(x => WorldOf(p.Server).AccountOf(x).Name == account);
        r.MapId = MapId.Make(1, 0, 1);
        p.Type("是否跳过序章", "click " + Select + "/Right/EnterGame", "wait 5", "screen");
        p.Type("UI_ChapterScene/gate1", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 6", "screen");
        return r;
    }

    [Fact]
    public void G1_EnterTheFirstGateFight()
    {
        using var p = new Player();
        Role r = IntoChapter(p, "fighter1");
        p.Type("menu_fight(Clone)", "touch UI_ChapterScene/gate1", "wait 3", "screen");
        p.Type("fightScene/Fight_Objs/right_Objs/obj_20101", "touch " + Menu + "/1/menu_fight(Clone)", "wait 6", "screen");
    }
}
