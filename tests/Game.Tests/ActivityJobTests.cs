using Xunit;

// Activities (jobs N1-N10), each from the program's start as a new player types it.
public class ActivityJobTests
{
    const string Main = "UI Root/UI_Main_Panel(Clone)/Right/", Sign = "UI Root/UI_SignIn_Panel(Clone)";

    static Player InCity(string account)
    {
        var p = new Player();
        p.RegisterAndSignIn(account);
        p.CreateAndEnter();
        return p;
    }

    [Fact]
    public void N9_SignInOnceADay()
    {
        using var p = InCity("sign01");
        p.Type("Content/0/CanSign", "click " + Main + "btn_Sign", "wait 2", "screen");
        p.Type("9001/haveSign", "click " + Sign + "/Content/0/9001", "wait 2", "screen");
        // Reopened the same day: nothing to claim, a press on tomorrow's slot only shows the item.
        string seen = p.Type("UI_SmallPopInfo_Panel(Clone)/Name \"未知的防具\"", "click " + Sign + "/btn_Close", "wait 1",
            "click " + Main + "btn_Sign", "wait 2", "click " + Sign + "/Content/1/9002", "wait 1", "screen");
        Assert.DoesNotContain("CanSign", seen);
        Assert.DoesNotContain("9002/haveSign", seen);
    }

    [Fact]
    public void N1_ActivityCalendarCardsAndTheirWindows()
    {
        using var p = InCity("cal01");
        string cards = "UI Root/UI_Activity_Panel(Clone)/Content/Panel/Content/Activity(Clone)";
        p.Type("nameLabel \"劫镖\"", "click " + Main + "btn_Active", "wait 2", "screen");
        p.Type("您现在还不能去黎武城", "click " + cards + "#4/goBtn", "wait 1", "screen");
        // The quiz runs 12:00-12:30 China time: outside it the card says whether it is still to come.
        var now = System.DateTime.UtcNow.AddHours(8).TimeOfDay;
        if (now < new System.TimeSpan(12, 0, 0) || now >= new System.TimeSpan(12, 31, 0))
            p.Type(now.Hours < 12 ? "活动还没开始" : "活动结束了", "click " + cards + "#1/goBtn", "wait 1", "screen");
    }

    [Fact]
    public void N10_NewYearPanelTooEarlyToTravel()
    {
        using var p = InCity("year01");
        p.Type("UI_NewYear_Panel(Clone)/role4", "click " + Main + "btn_NewYear", "wait 1", "screen");
        p.Type("您现在还不能去黎武城", "click UI Root/UI_NewYear_Panel(Clone)/bg", "wait 1", "screen");
    }
}
