using Xunit;

// Tasks, the daily quiz, the treasure map, the prelude and the guide (jobs C5, F1-F4, P1-P2),
// from the program's start as a new player types them.
public class TaskJobTests
{
    const string Main = "UI Root/UI_Main_Panel(Clone)", Talk = "UI Root/UI_NPCTalk_Panel(Clone)";

    [Fact]
    public void F1_TheFirstTaskIsTalkedThroughAndTheNextOneFollows()
    {
        using var p = new Player();
        p.RegisterAndSignIn("task01");
        p.CreateAndEnter();
        // The guide's first words, then the task bar walks the role to 午初, whose talk finishes the task.
        p.Type("LeftTask/content/item(Clone)/name \"与午初对话\"", "click " + Talk + "/BG", "wait 1", "screen");
        p.Type("btn1/Lab \"完成\"", "click " + Main + "/LeftTask/content/item(Clone)", "wait 6", "screen");
        string seen = p.Type("taskName \"初试身手\"", "click " + Talk + "/btn1", "wait 4", "screen");
        Assert.Contains("LeftTask/content/item(Clone)/name \"击败边春滩的虾兵\"", seen);
        p.Type("Gold/lb_Content \"100\"", "wait 3", "screen");   // the reward's coins, counted up
    }
}
