using System.Diagnostics;
using System.Threading;
using Xunit;

// Pets (J1-J7): a new role has no pet; it hatches one from an egg at home (J6), the egg being what
// NPC 20502 hands over for main task 10006 — here the operator's `give` line puts it in the bag.
public class PetJobTests
{
    const string Egg = "homeScene/20608(Clone)", Hatch = "UI Root/UI_EggHatch_Panel(Clone)";
    const int HatchSeconds = 10;   // the stand-in server's hatch time (Replies.Pets.cs)

    // From the main city through the home door to the egg.
    static void GoHome(Player p) => p.Type("孵化处", "tap MainScene/door(Clone)#2", "wait 14", "screen");

    // Hatches the first egg of the bag and takes the pet once the server's hatch time is over.
    static string HatchPet(Player p)
    {
        p.Type(Hatch + "/Pet/Name", "tap " + Egg, "wait 7", "screen");
        var sw = Stopwatch.StartNew();
        p.Type("hatchTime \"00:00:", "click " + Hatch + "/Btn_Hatch", "wait 1", "screen");
        p.Type("\"可领取\"", "wait " + HatchSeconds, "screen");
        Thread.Sleep(System.Math.Max(0, HatchSeconds * 1000 + 1200 - (int)sw.ElapsedMilliseconds));
        return p.Type("UI_GetPet_Panel(Clone)", "tap " + Egg, "wait 6", "screen");
    }

    [Fact]
    public void J6_HatchAnEggAtHomeAndTakeThePet()
    {
        using var p = new Player();
        p.RegisterAndSignIn("pets06");
        p.CreateAndEnter();
        GoHome(p);
        p.Type("身上还没有宠物蛋哦", "tap " + Egg, "wait 7", "screen");
        p.Type("gave 1 x 11701", "click UI_MsgBox(Clone)/ConfirmButton", "server give pets06 11701 1", "wait 1");
        string seen = HatchPet(p);
        Assert.Contains("NamePanel/Name \"虾兵\"", seen);
        Assert.Contains("Lv/Val \"1\"", seen);
    }
}
