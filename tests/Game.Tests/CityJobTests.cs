using System;
using System.Linq;
using System.Text.RegularExpressions;
using GameServer;
using static Player;
using Xunit;

// Jobs D1-D6: walking in the towns, other players, changing town, the world map, NPC talks, dream land.
public class CityJobTests
{
    // Where `screen` says a tap hits the object at that path ("path @x,y").
    // A tap on the object at that path, at the point `screen` gives for it ("path @x,y"), kept on the
    // screen for an object half off its edge.
    static string Tap(string screen, string path, int nth = 0) =>
        Regex.Matches(screen, Regex.Escape(path) + @" @(-?\d+),(-?\d+)").ElementAtOrDefault(nth) is Match m
            ? "tap " + Math.Clamp(int.Parse(m.Groups[1].Value), 20, 1260) + " " + m.Groups[2].Value
            : throw new Xunit.Sdk.XunitException("no " + path + " in:\n" + screen);

    static string Where(Player p) => p.Server.Command("who");

    [Fact]
    public void D1_ATapOnTheFloorWalksThereAndATapOnAnNpcWalksToItAndTalks()
    {
        using var p = new Player();
        p.RegisterAndSignIn("city01");
        p.CreateAndEnter();
        Assert.Contains("at 101/10", Where(p));
        p.Type("tapped", "tap 300 650", "wait 2");                 // the sky above the floor: no move
        Assert.Contains("at 101/10", Where(p));
        p.Type("tapped", "tap 300 200", "wait 3");
        Assert.Contains("at 101/5", Where(p));
        string seen = p.Type("20501(Clone) @", "tap 40 200", "wait 3", "screen");
        p.Type("NpcName \"秦师傅\"", Tap(seen, "MainScene/20501(Clone)"), "wait 3", "screen");
    }

    // Creates a role and enters the game where the server says it was last (chapter, gate).
    static void EnterAt(Player p, byte chapter, sbyte gate)
    {
        p.Type("Lv.1", "click " + Create + "/Job/FY/fy", "click " + Create + "/Saizi/CreateBtn", "wait 5", "screen");
        p.Server.World.AllRoles().Last().MapId = MapId.Make(chapter, (byte)gate);
        p.Type("是否跳过序章", "click " + Select + "/Right/EnterGame", "wait 5", "screen");
        p.Type("UI_Main_Panel(Clone)", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 8", "screen");
    }

    [Fact]
    public void D3_TheDoorsLeadFromThePracticeHallToTheCityAndHomeAndTheHallIsRefusedTooEarly()
    {
        using var p = new Player();
        p.RegisterAndSignIn("city03");
        EnterAt(p, 102, -10);
        string seen = p.Type("CityScene/door(Clone) @", "screen");
        seen = p.Type("MainScene/20501", Tap(seen, "CityScene/door(Clone)"), "wait 6", "screen");          // the hall's left door
        Assert.Contains("at 101/10", Where(p));
        p.Type("暂时还有其他事情没完成", Tap(seen, "MainScene/door(Clone)", 2), "wait 0.3", "screen");   // the hall's door: main task too early
        seen = p.Type("MainScene/door(Clone) @", "tap 40 200", "wait 2", "tap 40 200", "wait 2", "tap 40 200", "wait 2", "tap 40 200", "wait 2", "screen");
        seen = p.Type("homeScene/door(Clone) @", Tap(seen, "MainScene/door(Clone)", 1), "wait 6", "screen");        // home's door on the city's left
        Assert.Contains("at 103/-10", Where(p));
        p.Type("MainScene/20501", Tap(seen, "homeScene/door(Clone)"), "wait 6", "screen");
        Assert.Contains("at 101/-11", Where(p));
    }
}
