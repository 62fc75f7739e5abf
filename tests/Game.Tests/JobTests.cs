/*
 * Each test starts a new player program and types what a new player would, using Player's helpers
 * for the usual steps: login panel, sign-in, role creation and entering. Server commands stand in
 * for the operator: say, kick and mute cause events the client must show, and who lists the
 * connected players. Tests that restart a player on the same server create it with NewServer and
 * dispose it themselves after the last player.
 */
using System.IO;
using Xunit;
using static Player;

// One test a job, from the program's start, as a new player types it (README's sample run).
public class JobTests
{
    /// <summary>
    /// Clicking this item sets the area label to the first area's name, as B2 checks.
    /// </summary>
    const string AreaOne = "UI Root/UI_SelArea_Panel(Clone)/Content/SelArea/AreaList/Grid/AreaItem(Clone)#1";

    [Fact]
    public void A3_TheTablesLoadAtStart()
    {
        using var p = new Player();
        string seen = p.Type("UI_Notice_Panel", "wait 3", "screen");
        // A failed table load would print one of these texts on the notice screen.
        Assert.DoesNotContain("加载失败", seen);
        Assert.DoesNotContain("Error:", seen);
    }

    [Fact]
    public void B1_TheNoticeIsShown()
    {
        using var p = new Player();
        p.Type("本机测试服务器", "wait 3", "screen");
    }

    [Fact]
    public void B2_TheAreaListIsShownAndAnAreaChosen()
    {
        using var p = new Player();
        p.ToLoginPanel();
        // Opening the area list shows the second area's item.
        p.Type("SelArea/AreaList/Grid/AreaItem(Clone)/Label \"本机二区\"", "click " + Login + "/Login/Area", "wait 1", "screen");
        p.Type("Login/Area/AreaLabel \"本机一区\"", "click " + AreaOne, "wait 1", "screen");   // the last listed is preselected
    }

    [Fact]
    public void B3_RegisterAnAccountAndATakenNameIsRefused()
    {
        using var first = new Player();
        // The first player takes the name that the second then tries.
        first.RegisterAndSignIn("hero01");
        using var second = new Player(first.Server);
        second.ToLoginPanel();
        second.Type(Register, "click " + Login + "/Login/AccountBtn", "wait 1", "click " + RegLogin + "/Form/RegisterButton", "wait 1", "screen");
        // Both password fields match, so the refusal concerns the account name.
        second.Type("该帐号已被注册", "type " + Register + "/Form/AccountInput hero01", "type " + Register + "/Form/PasswordInput other22",
            "type " + Register + "/Form/FirmPasswordInput other22", "click " + Register + "/Form/RegisterButton", "wait 0.5", "screen");
    }

    [Fact]
    public void B4_LogInAndAWrongPasswordIsRefused()
    {
        var server = Player.NewServer();
        // The first player's sign-in registers hero02 with secret1, the password the later
        // successful login uses.
        using (var first = new Player(server)) first.RegisterAndSignIn("hero02");
        using var p = new Player(server);
        p.ToLoginPanel();
        p.Type(RegLogin, "click " + Login + "/Login/AccountBtn", "wait 1", "screen");
        p.Type("登录失败:帐号或密码错误", "type " + RegLogin + "/Form/AccountInput hero02", "type " + RegLogin + "/Form/PasswordInput wrong99",
            "click " + RegLogin + "/Form/LoginButton", "wait 0.5", "screen");
        // The right password reaches role creation, since the account has no role yet.
        p.Type("CreateRole_Panel", "type " + RegLogin + "/Form/PasswordInput secret1", "click " + RegLogin + "/Form/LoginButton", "wait 4", "screen");
        server.Dispose();
    }

    [Fact]
    public void B5_AGuestLogsInWithoutAnAccount()
    {
        using var p = new Player();
        p.ToLoginPanel();
        p.Type("游客登录", "click " + Login + "/Login/StartGameButton", "wait 4", "screen");
        // The guest login asks for confirmation in a message box first.
        p.Type("CreateRole_Panel", "click UI_MsgBox(Clone)/ConfirmButton", "wait 4", "screen");
    }

    [Fact]
    public void B6_TheLastAccountAndAreaAreRememberedOnTheNextStart()
    {
        var server = Player.NewServer();
        string data;
        using (var first = new Player(server)) { first.RegisterAndSignIn("hero03"); data = first.DataDir; }
        // Signing in writes the history file that the next start reads.
        Assert.True(File.Exists(Path.Combine(data, "Assets/StreamingAssets/historyAccount.json")));
        using (var again = new Player(server, data))
        {
            // The account is shown even before the notice is closed.
            again.Type("AccountLabel \"hero03\"", "wait 3", "click " + Notice + "/CloseButton", "wait 1", "screen");
            again.Type("AreaLabel \"本机一区\"", "click " + Login + "/Login/Area", "wait 1", "click " + AreaOne, "wait 1", "screen");
            // Starting goes to role creation, since hero03 has no role.
            again.Type("CreateRole_Panel", "click " + Login + "/Login/StartGameButton", "wait 4", "screen");
        }
        // A third start still shows the area chosen in the second.
        using var third = new Player(server, data);
        third.Type("AreaLabel \"本机一区\"", "wait 3", "click " + Notice + "/CloseButton", "wait 1", "screen");
        server.Dispose();
    }

    [Fact]
    public void B7_KeepAlivesKeepThePlayerConnected()
    {
        using var p = new Player();
        p.RegisterAndSignIn("hero04");
        p.CreateAndEnter("YH/yh");
        // 25 game seconds pass with no disconnect text while the keep-alives run.
        string seen = p.Type("UI_Main_Panel(Clone)", "wait 25", "screen");
        Assert.DoesNotContain("断开", seen);
        // The server still lists the account as connected.
        Assert.Contains("hero04", p.Server.Command("who"));
    }

    [Fact]
    public void B8_ASystemMessageIsShownAndAKickReturnsToLogin()
    {
        using var p = new Player();
        p.RegisterAndSignIn("hero05");
        p.CreateAndEnter();
        // A broadcast from the server shows as a message on the main screen.
        p.Server.Command("say 今晚八点维护");
        p.Type("Msg \"今晚八点维护\"", "wait 1", "screen");
        p.Server.Command("kick hero05");
        p.Type("UI_Login_Panel(Clone)", "wait 2", "screen");
    }

    [Fact]
    public void B9_AnUnansweredRequestReturnsToLogin()
    {
        using var p = new Player();
        p.RegisterAndSignIn("hero06");
        p.Type("Lv.1", "click " + Create + "/Saizi/CreateBtn", "wait 5", "screen");
        // The server stops answering, so entering the game waits in vain and the client gives up
        // within the 12 seconds.
        p.Server.Command("mute");
        p.Type("和服务器断开连接", "click " + Select + "/Right/EnterGame", "wait 12", "screen");
        // Confirming the disconnect box goes back to login.
        p.Type("UI_Login_Panel(Clone)", "click UI_MsgBox(Clone)/ConfirmButton", "wait 3", "screen");
    }

    [Fact]
    public void C1_TheRoleListShowsTheCreatedRole()
    {
        using var p = new Player();
        p.RegisterAndSignIn("hero07");
        string seen = p.Type("Lv.1", "click " + Create + "/Saizi/CreateBtn", "wait 5", "screen");
        Assert.Contains("Left/Role1/Name", seen);
    }

    [Fact]
    public void C2_ARandomNameIsOffered()
    {
        using var p = new Player();
        p.RegisterAndSignIn("hero08");
        // Waits until the name field's value is printed.
        string screen = p.Type("NameInput [", "screen");
        // The offered name is not empty.
        Assert.DoesNotContain("NameInput []", screen);
    }

    [Fact]
    public void C3_ARoleOfEachJobIsCreatedAndAnEmptyNameRefused()
    {
        using var p = new Player();
        p.RegisterAndSignIn("hero09");
        // Typing with no text empties the name field, so creating the role is refused.
        p.Type("角色名不能为空", "type " + Create + "/Saizi/NameInput", "click " + Create + "/Saizi/CreateBtn", "wait 0.5", "screen");
        string[] jobs = { "JJ/jj", "FY/fy", "SR/sr" };
        for (int i = 0; i < jobs.Length; i++)
        {
            // From the second role on, the selection panel's button leads back to role creation.
            if (i > 0) p.Type("CreateRole_Panel", "click " + Select + "/CreateRole", "wait 2", "screen");
            // Each created role takes the next slot in the role list.
            p.Type("Role" + (i + 1) + "/Name", "click " + Create + "/Saizi", "wait 1", "click " + Create + "/Job/" + jobs[i],
                "click " + Create + "/Saizi/CreateBtn", "wait 5", "screen");
        }
    }

    [Fact]
    public void C4_EnteringTheGameLoadsTheCityAndTheMainScreen()
    {
        using var p = new Player();
        p.RegisterAndSignIn("hero10");
        p.CreateAndEnter();
        string seen = p.Type("MainScene", "screen");
        // Entering loads the city without an error line.
        Assert.DoesNotContain("Error:", seen);
    }
}
