using System.Text.RegularExpressions;
using Xunit;

// Jobs D1-D6: walking in the towns, other players, changing town, the world map, NPC talks, dream land.
public class CityJobTests
{
    // Where `screen` says a tap hits the object at that path ("path @x,y").
    static string Spot(string screen, string path) =>
        Regex.Match(screen, Regex.Escape(path) + @" @(-?\d+),(-?\d+)") is var m && m.Success
            ? m.Groups[1].Value + " " + m.Groups[2].Value : throw new Xunit.Sdk.XunitException("no " + path + " in:\n" + screen);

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
        string seen = p.Type("20502(Clone) @", "tap 300 200", "wait 3", "screen");
        Assert.Contains("at 101/5", Where(p));
        p.Type("NpcName \"午初\"", "tap " + Spot(seen, "MainScene/20502(Clone)"), "wait 3", "screen");
    }
}
