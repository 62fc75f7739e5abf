/*
 * Plays a role in the towns and checks both the screen and the server. Where asks the server's who
 * command for the role's place, printed as chapter/gate such as 101/10. Most steps read a screen
 * printout whose lines give an object's screen position after @, then tap that spot, so each step
 * passes on the screen it saw. EnterAt changes the role's map before entering, to start where a
 * new role would not yet be. TalkTo chains NPC talks, each one taking the screen left by the talk
 * before it.
 */
using System.Linq;
using GameServer;
using static Player;
using Xunit;

// Jobs D1-D6: walking in the towns, other players, changing town, the world map, NPC talks, dream land.
public class CityJobTests
{
    static string Where(Player p) => p.Server.Command("who");

    [Fact]
    public void D1_ATapOnTheFloorWalksThereATapOnAnNpcTalksAndTheTaskLeadsToItsNpc()
    {
        using var p = new Player();
        p.RegisterAndSignIn("city01");
        p.CreateAndEnter();
        // A new role enters at 101/10, the place every move below is measured from.
        Assert.Contains("at 101/10", Where(p));
        p.Type("tapped", "tap 300 650", "wait 2");                 // the sky above the floor: no move
        Assert.Contains("at 101/10", Where(p));
        // Higher on the screen is floor: the role walks there and the server reports it at 101/5.
        p.Type("tapped", "tap 300 120", "wait 3");
        Assert.Contains("at 101/5", Where(p));
        // Walking left brings the NPC on screen; the @ in the awaited text waits for its printed
        // position.
        string seen = p.Type("20501(Clone) @", "tap 40 120", "wait 3", "screen");
        p.Type("NpcName \"秦师傅\"", Tap(seen, "MainScene/20501(Clone)"), "wait 3", "screen");
        // The task tracker's auto path leads back to the task's NPC, whose task talk opens.
        p.Type("Content \"你醒了？\"", "click UI Root/UI_Main_Panel(Clone)/LeftTask/content/item(Clone)", "wait 4", "screen");
        // Following the auto path leaves the role on the same map.
        Assert.Contains("at 101/5", Where(p));
    }

    // Creates a role and enters the game where the server says it was last (chapter, gate).
    static void EnterAt(Player p, byte chapter, sbyte gate) => p.CreateAndEnter(setup: r => r.MapId = MapId.Make(chapter, (byte)gate));

    [Fact]
    public void D3_TheDoorsLeadFromThePracticeHallToTheCityAndHomeAndTheHallIsRefusedTooEarly()
    {
        using var p = new Player();
        p.RegisterAndSignIn("city03");
        // The gate -10 goes through the byte cast, so MapId gets 246, the same value InHall builds
        // with unchecked.
        EnterAt(p, 102, -10);
        string seen = p.Type("CityScene/door(Clone) @", "screen");
        seen = p.Type("MainScene/20501", Tap(seen, "CityScene/door(Clone)"), "wait 6", "screen");          // the hall's left door
        Assert.Contains("at 101/10", Where(p));
        // The same door path shows more than once on this screen, and the number picks which one
        // is tapped.
        p.Type("暂时还有其他事情没完成", Tap(seen, "MainScene/door(Clone)", 2), "wait 0.3", "screen");   // the hall's door: main task too early
        // Four walks to the left bring the city's doors onto the screen.
        seen = p.Type("MainScene/door(Clone) @", "tap 40 120", "wait 2", "tap 40 120", "wait 2", "tap 40 120", "wait 2", "tap 40 120", "wait 2", "screen");
        seen = p.Type("homeScene/door(Clone) @", Tap(seen, "MainScene/door(Clone)", 1), "wait 6", "screen");        // home's door on the city's left
        // Home is 103/-10, and its own door leads back out to 101/-11.
        Assert.Contains("at 103/-10", Where(p));
        p.Type("MainScene/20501", Tap(seen, "homeScene/door(Clone)"), "wait 6", "screen");
        Assert.Contains("at 101/-11", Where(p));
    }

    /// <summary>
    /// The talk panel's buttons are btn1 to btn4, each with a Lab label.
    /// </summary>
    const string Talk = "UI Root/UI_NPCTalk_Panel(Clone)";

    // Taps the town NPC (walking there first), checks its name on the talk panel and clicks the button with that label.
    static string TalkTo(Player p, string npc, string name, string button, string expected, string screen)
    {
        // Tapping the NPC walks there and opens the talk, whose name line is awaited.
        string talk = p.Type("NpcName \"" + name + "\"", Tap(screen, npc), "wait 2", "screen");
        // With no button the name check is all, and the talk screen goes back to the caller.
        if (button == null) return talk;
        // The button is found by its label, because which buttons show depends on the role.
        // FirstOrDefault yields 0 when none matches, and the assert then fails with the whole talk
        // screen.
        int n = Enumerable.Range(1, 4).FirstOrDefault(i => talk.Contains(Talk + "/btn" + i + "/Lab \"" + button + "\""));
        Assert.True(n > 0, talk);
        return p.Type(expected, "click " + Talk + "/btn" + n, "wait 1", "screen");
    }

    [Fact]
    public void D5_EachPracticeHallNpcOpensItsPanelAndEscortsWantLevelTen()
    {
        using var p = new Player();
        p.RegisterAndSignIn("city05");
        EnterAt(p, 102, -10);
        string seen = p.Type("CityScene/20512(Clone) @", "screen");
        seen = TalkTo(p, "CityScene/20512(Clone)", "杂货商", "商店", "UI_Shop_Panel(Clone)", seen);
        // With no button asked for, only the name is checked, and the talk screen is passed on.
        seen = TalkTo(p, "CityScene/20513(Clone)", "城主", null, null, seen);        // tasks: only after the main task
        seen = TalkTo(p, "CityScene/20515(Clone)", "神秘人", "押镖", "您未满10级", seen);    // no dice fragments: no exchange button
        // The refusal's screen is replaced by a fresh one after 3 seconds, before the next tap.
        seen = TalkTo(p, "CityScene/20514(Clone)", "钱庄掌柜", "兑换", "UI_Exchange_Panel(Clone)", p.Type("@", "wait 3", "screen"));
        TalkTo(p, "CityScene/20516(Clone)", "镖头", "组队", "UI_CreateTeam_Panel(Clone)", seen);
    }

    [Fact]
    public void D5_TheMysteriousManLeadsToTheBoardGame()
    {
        using var p = new Player();
        p.RegisterAndSignIn("city25");
        EnterAt(p, 102, 3);
        string seen = p.Type("CityScene/20515(Clone) @", "wait 2", "screen");
        // The leading newline makes the scene name match only at the start of a line.
        TalkTo(p, "CityScene/20515(Clone)", "神秘人", "出生地", "\nrichManScene", seen);
    }

    [Fact]
    public void D4_TheWorldMapLeadsToAnOpenedChapterAndBackButNotToALockedOne()
    {
        using var p = new Player();
        p.RegisterAndSignIn("city04");
        p.CreateAndEnter();
        string map = p.Type("gate2/Lv/LvPrefab(Clone) \"[C2D027]( 11-22 )\"", "click UI Root/UI_Main_Panel(Clone)/Head/btn_map", "wait 3", "screen");
        // Chapter 2's gate is locked, so the tap changes nothing and the role stays at 101/10.
        p.Type("tapped", Tap(map, "WorldMap/gate2"), "wait 2");                         // chapter 2 is not opened yet
        Assert.Contains("at 101/10", Where(p));
        // Gate 1 opens the chapter panel and moves the role to 1/0.
        p.Type("UI_Chapter(Clone)/MapList/List/Grid/2/Lv", Tap(map, "WorldMap/gate1"), "wait 4", "screen");
        Assert.Contains("at 1/0", Where(p));
        // The world button brings the map back, and gate 0 leads back to the city.
        map = p.Type("WorldMap/gate0 @", "click UI Root/UI_Chapter(Clone)/Btn_World/btn", "wait 3", "screen");
        p.Type("MainScene/20501(Clone) @", Tap(map, "WorldMap/gate0"), "wait 5", "screen");
        Assert.Contains("at 101/10", Where(p));
    }

    [Fact]
    public void D2_APlayerWalkingInTheCityIsSeenByAnotherThere()
    {
        using var first = new Player();
        first.RegisterAndSignIn("city02a");
        first.CreateAndEnter();
        // Both players share one server, so each can see the other.
        using var second = new Player(first.Server);
        second.RegisterAndSignIn("city02b");
        second.CreateAndEnter("JJ/jj");
        // The role created last belongs to the second player.
        string name = first.Server.World.AllRoles().Last().Name;
        // Before the second player moves, its name is not on the first player's screen.
        Assert.DoesNotContain("\"" + name + "\"", first.Type("MainScene", "screen"));
        second.Type("tapped", "tap 300 120", "wait 2");
        first.Type("/name \"" + name + "\"", "wait 2", "screen");
    }

    [Fact]
    public void D6_OnTheDreamLandTaskTheRoleWakesInTheDreamLandAndMeetsItsFormerLife()
    {
        using var p = new Player();
        p.RegisterAndSignIn("city06");
        // The role is created without entering, so its tasks can be set on the server first.
        p.Type("Lv.1", "click " + Create + "/Job/FY/fy", "click " + Create + "/Saizi/CreateBtn", "wait 5", "screen");
        var role = p.Server.World.AllRoles().Last();
        // The role's main tasks become just 10236, the one this test starts from.
        role.MainTasks.Clear(); role.MainTasks.Add(10236);
        role.Guide[1] = 1;                                          // the prelude was played
        string seen = p.Type("SkeletonRoot/root @", "click " + Select + "/Right/EnterGame", "wait 8", "screen");
        // The scene loaded is the dream land's.
        Assert.Contains("dreamLand/obj_", seen);
        p.Type("Content \"你就是我的前世么。\"", Tap(seen, "SkeletonRoot/root"), "wait 4", "screen");   // the former life, at the path's end
    }

    [Fact]
    public void D5_AtHomeTheLivingQuarterTalksAndItsCompoundWantsMaterials()
    {
        using var p = new Player();
        p.RegisterAndSignIn("city15");
        // 103/-10 is home, as D3 shows.
        EnterAt(p, 103, -10);
        string seen = p.Type("homeScene/Live @", "wait 2", "screen");
        // The living quarter speaks with the role's own name.
        TalkTo(p, "homeScene/Live", p.Server.World.AllRoles().Last().Name, "合成", "您当前无材料可合成", seen);   // the role itself speaks
    }
}
