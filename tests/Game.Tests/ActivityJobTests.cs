using System.Linq;
using System.Text.RegularExpressions;
using GameServer;
using Xunit;

// Activities (jobs N1-N10), each from the program's start as a new player types it.
public class ActivityJobTests
{
    const string Main = "UI Root/UI_Main_Panel(Clone)/Right/", Sign = "UI Root/UI_SignIn_Panel(Clone)";

    // A new role in the main city; a level above 1 is the operator's, set before entering.
    static Player InCity(string account, int level = 1, StandInServer server = null)
    {
        var p = new Player(server);
        p.Type("", "wait 3");         // a busy machine starts slower
        p.RegisterAndSignIn(account);
        p.CreateAndEnter(setup: r => { if (level > 1) p.Server.Command($"level {account} {level}"); });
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
        using var server = Player.NewServer();
        server.Command("clock 10:00");                      // the client reads the day's time at entry
        try
        {
            using var p = InCity("cal01", 1, server);
            string cards = "UI Root/UI_Activity_Panel(Clone)/Content/Panel/Content/Activity(Clone)";
            p.Type("nameLabel \"劫镖\"", "click " + Main + "btn_Active", "wait 2", "screen");
            p.Type("您现在还不能去黎武城", "click " + cards + "#4/goBtn", "wait 1", "screen");
            // The quiz runs 12:00-12:30 China time: before it the card says it is still to come.
            p.Type("活动还没开始", "click " + cards + "#1/goBtn", "wait 1", "screen");
        }
        finally { server.Command("clock off"); }
    }

    [Fact]
    public void N2_ArenaPanelRulesAndItsMatchWindow()
    {
        using var p = InCity("arena01", 12);
        const string A = "UI Root/UI_FightSport_Panel(Clone)";
        p.Type(A + "/LeftInfo/WinRate/Val \"0%\"", "tap -18 344", "wait 6", "screen");   // the arena (20604), open from level 12
        p.Type("挑战胜利获得3积分", "click " + A + "/Btn_Rules", "wait 1", "screen");
        // Matching opens 20:30-21:30 China time (the server's clock); outside it the panel says so.
        p.Server.Command("clock 19:00");
        try { p.Type("活动在20:30—21:30开启", "click " + A + "/Btn_Match", "wait 0.3", "screen"); }
        finally { p.Server.Command("clock off"); }
    }

    [Fact]
    public void N2_TwoRolesMatchInTheArenaWindowAndFight()
    {
        const string A = "UI Root/UI_FightSport_Panel(Clone)";
        using var first = InCity("arenaA", 12);
        first.Server.Command("clock 21:00");                 // in the match window (20:30-21:30 China time)
        try
        {
            using var second = InCity("arenaB", 12, first.Server);
            foreach (var p in new[] { first, second }) p.Type(A + "/LeftInfo/WinRate/Val", "tap -18 344", "wait 6", "screen");
            first.Type("clicked", "click " + A + "/Btn_Match", "wait 1");
            second.Type("clicked", "click " + A + "/Btn_Match", "wait 1");
            // Every ten seconds a waiting client asks for an opponent: the two roles fight each other.
            first.Type("Fight_Objs/right_Objs/obj_20002", "wait 14", "screen");      // the other role (a talisman healer too)
            second.Type("Fight_Objs/right_Objs/obj_20002", "wait 1", "screen");
            // Both play the rounds to the result, where each sees its own role in the Self row.
            string R = "UI Root/UI_SportsResult_Panel(Clone)/DamageInfo/", a = NameOf(first, "arenaA"), b = NameOf(first, "arenaB");
            second.Type("", "wait 80");
            string one = first.Type(R + "Self/1/Name \"" + a + "\"", "wait 70", "screen"), two = second.Type(R + "Self/1/Name \"" + b + "\"", "screen");
            Assert.Contains(R + "Enemy/1/Name \"" + b + "\"", one);
            Assert.Contains(R + "Enemy/1/Name \"" + a + "\"", two);
            // The loser sees the arena coin it got (a win gives 3, a loss 1).
            Assert.Contains("UI_SportsResult_Panel(Clone)/Coin/Val \"1\"", one.Contains("Result \"失败\"") ? one : two);
        }
        finally { first.Server.Command("clock off"); }
    }

    static string NameOf(Player p, string account) => p.Server.World.Find(account).Roles.Values.Last().Name;

    [Fact]
    public void N3_MonsterTowerResetOnceADayWithoutVip()
    {
        using var p = InCity("tower01", 20);
        const string T = "UI Root/UI_MonsterTower_Panel(Clone)";
        p.Type(T + "/fightCountLabel \"1/1\"", "tap 580 715", "wait 6", "screen");   // the tower building (20605), open from level 20
        p.Type("确定要重置吗?", "click " + T + "/resetBtn", "wait 1", "screen");
        p.Type(T + "/fightCountLabel \"0/1\"", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 2", "screen");
        // The day's one reset is used: a second is refused and nothing changes.
        string seen = p.Type(T + "/fightCountLabel \"0/1\"", "click " + T + "/resetBtn", "wait 1", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 2", "screen");
        Assert.Contains(T + "/topFloorLabel \"1\"", seen);
        p.Type("fightScene/Fight_Objs/right_Objs/obj_20101", "click " + T + "/fightBtn", "wait 8", "screen");   // floor 1's monster
    }

    [Fact]
    public void N4_TrialShowsTodaysThreeBosses()
    {
        using var p = InCity("trial01", 15);
        const string T = "UI Root/UI_Trial_Panel(Clone)";
        string seen = p.Type(T + "/Rewards/Count/Val \"2/2\"", "tap -430 464", "wait 6", "screen");   // the trial hall (20603), open from level 15
        var slots = System.Text.RegularExpressions.Regex.Matches(seen, @"UI_Trial_Panel\(Clone\)/Content/(\d)\r?$", System.Text.RegularExpressions.RegexOptions.Multiline);
        Assert.Equal(3, slots.Count);                  // slots are renamed to their boss ids, 1-5
        string second = slots[1].Groups[1].Value;
        string coin = new[] { "500", "600", "700", "800", "900" }[int.Parse(second) - 1];   // trialConfig's coins
        p.Type(T + "/Rewards/Coin/Val \"" + coin + "\"", "click " + T + "/Content/" + second, "wait 1", "screen");
        p.Type("fightScene/Fight_Objs/right_Objs/obj_2001" + second, "click " + T + "/Btn_Start", "wait 8", "screen");   // boss n is monster 20010 + n
    }

    // A new role that stands in the practice hall (102), as one who walked there.
    static Player InHall(string account, int level = 1, int coins = 0)
    {
        var p = new Player();
        p.Type("", "wait 3");
        p.RegisterAndSignIn(account);
        p.CreateAndEnter(setup: r => { r.MapId = MapId.Make(102, 10); r.Lv = (short)level; r.Coins = coins; });
        return p;
    }

    static string Spot(string screen, string path) =>
        Regex.Match(screen, Regex.Escape(path) + @" @(-?\d+),(-?\d+)") is var m && m.Success ? m.Groups[1].Value + " " + m.Groups[2].Value : throw new Xunit.Sdk.XunitException("no " + path + " in:\n" + screen);

    [Fact]
    public void N8_BoardGameThrowsAndItsRefusals()
    {
        using var p = InHall("board01");
        const string B = "UI Root/UI_RichMan_Panel(Clone)";
        string seen = p.Type("20515(Clone) @", "screen");
        p.Type("btn3/Lab \"出生地\"", "tap " + Spot(seen, "CityScene/20515(Clone)"), "wait 4", "screen");
        p.Type(B + "/numLabel \"3\"", "click UI Root/UI_NPCTalk_Panel(Clone)/btn3", "wait 6", "screen");   // the board, three free dice
        Assert.Contains("richManScene/15/rewardSp", seen = p.Type(B + "/numLabel \"2\"", "click " + B + "/throwDiceBtn", "wait 5", "screen"));
        Assert.Matches(Regex.Escape(B) + "/jifenLabel \"[1-6]\"", seen);              // the roll is the score
        p.Type("元宝不足", "click " + B + "/buyDiceBtn", "wait 0.3", "screen");            // a die costs 20 diamonds
        p.Type("积分商店要VIP1级开放", "click " + B + "/shopBtn", "wait 0.3", "screen");
    }

    [Fact]
    public void N7_EscortTakeACartAndTooFewDiamonds()
    {
        using var p = InHall("dart01", 20, 5000);
        const string D = "UI Root/UI_ChargeDart_Panel(Clone)";
        string seen = p.Type("20515(Clone) @", "screen");
        p.Type("btn2/Lab \"押镖\"", "tap " + Spot(seen, "CityScene/20515(Clone)"), "wait 4", "screen");
        p.Type(D + "/Content/yabiao/1/coin/value \"2000\"", "click UI Root/UI_NPCTalk_Panel(Clone)/btn2", "wait 3", "screen");
        p.Type("确定押镖吗？", "click " + D + "/Content/yabiao/0", "wait 0.5", "screen");        // the diamonds cart: 10 diamonds
        p.Type("元宝不足", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 0.3", "screen");
        p.Type("确定押镖吗？", "click " + D + "/Content/yabiao/1", "wait 0.5", "screen");        // the stamina cart: 2000 coins
        seen = p.Type("Biaoche/Time/Label \"09:", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 3", "screen");
        Assert.Contains(D + "/Head/Coins/Value \"3000\"", seen);
        Assert.DoesNotContain(D + "/Content/yabiao/", seen);                                   // the cart runs: the choice is gone
        // Giving the cart up to plunder: nobody else escorts, so there is nothing to plunder.
        p.Type("确认放弃当前镖车去劫镖吗", "click " + D + "/Toggle/jiebiao", "wait 0.5", "screen");
        p.Type(D + "/Buttom/KaiShiYaBiao", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 1", "screen");
        p.Type("没有可劫的镖", "click " + D + "/Buttom/KaiShiYaBiao", "wait 0.5", "screen");
    }

    [Fact]
    public void N5_WorldBossPanelBoxesNoTeamAndAFightAfterItsWindow()
    {
        using var p = new Player();
        p.Type("", "wait 3");
        p.RegisterAndSignIn("boss01");
        p.CreateAndEnter(setup: r => { p.Server.Command("level boss01 8"); p.Server.Command("clock 23:58"); });   // the client takes the time at entry: the window ends at 23:59
        try
        {
            const string W = "UI Root/UI_Boss_Panel(Clone)";
            p.Type("nameLabel \"Boss战\"", "click " + Main + "btn_Active", "wait 2", "screen");
            string go = "click UI Root/UI_Activity_Panel(Clone)/Content/Panel/Content/Activity(Clone)#3/goBtn";
            if (System.DateTime.Now.DayOfWeek is System.DayOfWeek.Saturday or System.DayOfWeek.Sunday) { p.Type("活动只在工作日开放", go, "wait 0.3", "screen"); return; }
            p.Type(W + "/Head/CountValue \"3\"", go, "wait 3", "screen");                  // bossCount fights a day
            p.Type("还没有达到条件", "click " + W + "/Boss/Box1", "wait 0.3", "screen");      // the boss has lost no hp yet
            p.Type("一个人前往还是太危险了", "click " + W + "/Btn_Challenge", "wait 0.3", "screen");
            // Others' damage today leaves the first box (bossCount times a level-60 swordsman's 1970 hp) one hp short.
            var w = p.Server.World;
            lock (w) { w.BossDay = (int)((World.Now + 8 * 3600) / 86400); w.BossLoseHp = 3 * 1970 - 1; }
            // After the window (by the game's clock) the panel says so and still asks for the fight, which the server runs.
            for (int i = 0; !p.Type("> wait 0.1", "wait 5", "click " + W + "/Btn_Challenge", "wait 0.3", "screen", "wait 0.1").Contains("活动时间已过"); i++) Assert.True(i < 100);
            p.Type("UI_FightResultFail_Panel(Clone)", "wait 25", "screen");                 // the level-60 boss wins
            var role = w.Find("boss01").Roles.Values.Last();
            Assert.True(role.BossDamage > 0);
            p.Type(W + "/Rank/Grid/0/Harm \"[16b9c2]伤害 " + role.BossDamage + "\"", "click UI Root/UI_FightResultFail_Panel(Clone)/Btn_Back", "wait 6", "screen");
            // The server's window ends too; first place's reward: its coins and 10 魂石 (11090), shown as they come.
            p.Server.Command("clock 23:59:01");
            p.Type("numLabel \"x10\"", "click " + W + "/MineRank/Btn", "wait 0.5", "screen");
            Assert.Contains(role.Items.Values, i => i.TypeId == 11090 && i.Count == 10);
            p.Type(W + "/MineRank", "click " + W + "/Boss/Box1", "wait 1", "screen");      // the fight's damage opened it
            Assert.Contains(role.Items.Values, i => i.TypeId == 11401);                    // fightBossReward's first box
        }
        finally { p.Server.Command("clock off"); }
    }

    [Fact]
    public void N10_NewYearPanelTooEarlyToTravel()
    {
        using var p = InCity("year01");
        p.Type("UI_NewYear_Panel(Clone)/role4", "click " + Main + "btn_NewYear", "wait 1", "screen");
        p.Type("您现在还不能去黎武城", "click UI Root/UI_NewYear_Panel(Clone)/bg", "wait 1", "screen");
    }

    [Fact]
    public void N6_ALeaderTakesTheBossRoomTheMemberJoinsAndBothFightTheChapterBoss()
    {
        const string Menu = "UI_ChapterScene/mask/Gate_menu(Clone)/SkeletonUtility-SkeletonRoot/root";
        using var a = new Player();
        using var b = new Player(a.Server);
        var w = a.Server.World;
        a.RegisterAndSignIn("broom01");
        a.Type("Lv.1", "click " + Player.Create + "/Job/FY/fy", "click " + Player.Create + "/Saizi/CreateBtn", "wait 5", "screen");
        b.RegisterAndSignIn("broom02");
        b.Type("Lv.1", "click " + Player.Create + "/Job/JJ/jj", "click " + Player.Create + "/Saizi/CreateBtn", "wait 5", "screen");
        Role leader = w.AllRoles().First(), member = w.AllRoles().Last();
        var t = new GameServer.Team { Id = leader.Id, Des = "" };             // a team as H1 makes one
        t.Slots[0] = leader.Id; t.Slots[1] = member.Id;
        w.Teams[t.Id] = t;
        leader.MapId = MapId.Make(1, 0, 2); leader.OpenGate = 6;              // chapter 1 in team mode, six gates passed
        leader.Lv = member.Lv = 40;
        b.Type("UI_Main_Panel(Clone)", "click " + Player.Select + "/Right/EnterGame", "wait 5", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 8", "screen");
        a.Type("是否跳过序章", "click " + Player.Select + "/Right/EnterGame", "wait 5", "screen");
        a.Type("UI_ChapterScene/gate7", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 6", "screen");
        a.Type("menu_fight(Clone)", "touch UI_ChapterScene/gate7", "wait 5", "screen");     // the boss gate: walk there
        a.Type("UI_TeamWait_Panel(Clone)", "touch " + Menu + "/1/menu_fight(Clone)", "wait 3", "screen");
        b.Type("是否加入房间?", "wait 1", "screen");
        b.Type("UI_TeamWait_Panel(Clone)", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 2", "screen");
        a.Type("clicked", "click UI Root/UI_TeamWait_Panel(Clone)/Btn_Start", "wait 1");
        a.Type("fightScene/Fight_Objs/right_Objs/obj_20021", "wait 6", "screen");          // chapter 1's boss
        b.Type("fightScene/Fight_Objs/right_Objs/obj_20021", "wait 6", "screen");
        // Rounds run on their own in both programs (each plays only while it waits); the result comes to both.
        b.Type("", "wait 25");
        a.Type("UI_FightResultWin_Panel(Clone)", "wait 25", "screen");
        b.Type("UI_FightResultWin_Panel(Clone)", "screen");
        Assert.Equal(2, leader.OpenChapter);                                  // the boss beaten opens chapter 2
    }
}
