using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

// Tasks, the daily quiz, the treasure map, the prelude and the guide (jobs C5, F1-F4, P1-P2),
// from the program's start as a new player types them.
public class TaskJobTests
{
    const string Main = "UI Root/UI_Main_Panel(Clone)", Talk = "UI Root/UI_NPCTalk_Panel(Clone)", Hero = "UI Root/UI_RoleInfo_Panel(Clone)";

    [Fact]
    public void F1_TheFirstTaskIsTalkedThroughAndTheNextOneFollows()
    {
        using var p = new Player();
        p.RegisterAndSignIn("task01");
        p.CreateAndEnter();
        // The guide's first words, then the task bar walks the role to 午初, whose talk finishes the task.
        p.Type("LeftTask/content/item(Clone)/name \"与午初对话\"", "click " + Talk + "/BG", "wait 1", "screen");
        p.Type("btn1/Lab \"完成\"", "click " + Main + "/LeftTask/content/item(Clone)", "wait 6", "screen");
        p.Type("taskName \"初试身手\"", "click " + Talk + "/btn1", "wait 4", "screen");
        p.Type("LeftTask/content/item(Clone)/name \"击败边春滩的虾兵\"", "wait 1", "screen");
        p.Type("Gold/lb_Content \"100\"", "wait 3", "screen");   // the reward's coins, counted up
    }

    [Fact]
    public void F1_ABranchTaskIsTakenFrom李大闯AndHandedIn()
    {
        using var p = new Player();
        p.RegisterAndSignIn("task08");
        p.CreateAndEnter(setup: r =>
        {
            r.MapId = GameServer.MapId.Make(102, unchecked((byte)-10));   // in the practice hall, main task 10113 reached
            r.MainTasks.Clear(); r.MainTasks.Add(10113);
        }, expected: "CityScene/20513(Clone)");
        string seen = p.Type("可领任务次数: 3", "touch CityScene/20513(Clone)", "wait 4", "screen");
        string take = Regex.Match(seen, Regex.Escape(Talk) + @"/btn\d+(?=/Lab ""任务"")").Value;
        p.Type("taskName \"城中委托\"", "click " + take, "wait 2", "screen");          // 0x35/3F: the branch task
        p.Type("btn1/Lab \"完成\"", "touch CityScene/20513(Clone)", "wait 4", "screen");  // back to him: hand it in
        p.Type("clicked", "click " + Talk + "/btn1", "wait 2");
        Assert.Equal(200, p.Server.World.AllRoles().Last().Coins);
        Assert.Empty(p.Server.World.AllRoles().Last().BranchTasks);
    }

    [Fact]
    public void F1_TheCollectTaskCountsAndTheChainGoesOnIntoTheDreamLand()
    {
        using var p = new Player();
        p.RegisterAndSignIn("task09");
        GameServer.Role r = null;
        p.CreateAndEnter(setup: x =>
        {
            r = x; r.MainTasks.Clear(); r.MainTasks.Add(10119);     // 5 被遗弃的信物 to collect
            p.Server.Command("level task09 16");                      // level 16: 10136 is met as it comes
        });
        p.Server.Command("give task09 11011 4");
        p.Type("(4/5)", "wait 2", "screen");
        p.Server.Command("give task09 11011 1");
        p.Type("LeftTask/content/item(Clone)/name \"与午初对话\"", "wait 3", "screen");   // 10119 and 10136 done: 10235
        p.Type("你要睡着了", "click " + Main + "/LeftTask/content/item(Clone)", "wait 8", "screen");
        string seen = p.Type("dreamLand/obj_", "click " + Talk + "/btn1", "wait 12", "screen");   // asleep in the dream land: 10236
        p.Type("你就是我的前世么", Tap(seen, "SkeletonRoot/root"), "wait 6", "screen");
        p.Type("交给午初一双30级鞋子", "click " + Talk + "/btn1", "wait 12", "screen");     // its reward paid, awake in the city: 10404
        Assert.Contains((ushort)10236, r.DoneTasks);
        Assert.Equal(2500, r.Coins);                                 // 500 + 500 + 500 + 1000
    }

    [Fact]
    public void C5_ThePreludeRefusedToSkipPlaysItsThreeRoundsIntoTheCity()
    {
        using var p = new Player();
        p.RegisterAndSignIn("task07");
        p.Type("Lv.1", "click " + Player.Create + "/Job/FY/fy", "click " + Player.Create + "/Saizi/CreateBtn", "wait 5", "screen");
        p.Type("是否跳过序章", "click " + Player.Select + "/Right/EnterGame", "wait 5", "screen");
        p.Type("师兄,山下的精怪越来越多了", "click UI_MsgBox(Clone)/TwoButton/CancelButton", "wait 17", "screen");
        string bone = "UI Root/ui_skill/SkeletonUtility-Root/root/bone/", pos = "UI Root/ui_change/changePos/SkeletonUtility-Root/root/bone/";
        var talks = Enumerable.Repeat(new[] { "click " + Talk + "/BG", "wait 3" }, 10).SelectMany(x => x).ToList();
        p.Type("GuideMask(Clone)/Mask/Hand", talks.Concat(new[] { "wait 10", "screen" }).ToArray());           // round 1: a skill, then its target
        p.Type("Mask/BlackBg", "click " + bone + "skill_4", "wait 1", "click UI Root/round1Tar", "wait 20", "screen");
        // round 2: drag slot 3 onto 1, which Scenes/Prelude.txt puts at (-100, -100): the UI camera shows it there
        p.Type("tapped", "click " + pos + "3/head", "wait 0.2", "tap -35360 -35640");
        p.Type("clicked UI Root/round3Tar", "wait 20", "click " + bone + "skill_1", "wait 1", "click UI Root/round3Tar");   // round 3
        p.Type("精怪已退", talks.Take(10).Concat(new[] { "wait 10", "screen" }).ToArray());
        p.Type("UI_Main_Panel(Clone)", talks.Take(6).Concat(new[] { "wait 8", "screen" }).ToArray());
        Assert.Equal(1, p.Server.World.AllRoles().Last().Guide[1]);   // FinishGuide: the prelude is done
    }

    [Fact]
    public void F2_ADailyTaskReachedPaysOnceAndAnUnreachedOneCannotBeTaken()
    {
        using var p = new Player();
        p.RegisterAndSignIn("task02");
        p.CreateAndEnter();
        FinishFirstTask(p);
        string daily = "UI Root/UI_Task_Panel(Clone)/dailyPanel/item(Clone)";
        string seen = p.Type("nameLabel \"每日答题\"", "click " + Main + "/Down/btn_Task", "wait 2", "screen");
        Assert.Contains(daily + "/progressLabel \"0/5\"", seen);     // the quiz task: not reached, no reward to take
        p.Type("clicked", "click " + daily + "/cangetPic", "wait 2");
        seen = p.Type("progressLabel \"已完成\"", "screen");
        Assert.DoesNotContain(daily + "/cangetPic", seen);                    // taken: nothing left to take
        p.Type("Gold/lb_Content \"400\"", "wait 3", "screen");         // 100 for the task, 300 for the daily task
    }

    // F1's way through the first task: the guide's words, the task bar's path to 午初, her talk and 完成.
    static void FinishFirstTask(Player p)
    {
        p.Type("LeftTask/content/item(Clone)/name \"与午初对话\"", "click " + Talk + "/BG", "wait 1", "screen");
        p.Type("btn1/Lab \"完成\"", "click " + Main + "/LeftTask/content/item(Clone)", "wait 6", "screen");
        p.Type("taskName \"初试身手\"", "click " + Talk + "/btn1", "wait 3", "screen");
    }

    [Fact]
    public void P1_TheGuideLeadsANewRoleStepByStepTo午初()
    {
        using var p = new Player();
        p.RegisterAndSignIn("task03");
        p.CreateAndEnter();
        Assert.Equal(1, p.Server.World.AllRoles().Last().Guide[1]);   // the prelude skipped (0x35/3C) is done
        string seen = p.Type("xszyClickGround @", "click " + Talk + "/BG", "wait 1", "screen");   // step 0 said: the ground to tap shows
        Assert.Contains("GuideMask(Clone)/Mask/Hand", seen);
        seen = p.Type("我在这儿呢", Tap(seen, "MainScene/xszyClickGround"), "wait 5", "screen");       // step 1: the role walks there
        seen = p.Type("20502(Clone) @", "click " + Talk + "/BG", "wait 1", "screen");                // step 2 said
        seen = p.Type("btn1/Lab \"完成\"", Tap(seen, "MainScene/20502(Clone)"), "wait 5", "screen");   // step 3: 午初 tapped, her task talk
        Assert.DoesNotContain("GuideMask(Clone)/Mask", seen);                                       // the guide is over
    }

    [Fact]
    public void P1_ALaterGuideLiftsEachOfItsButtonsInTurn()
    {
        using var p = new Player();
        p.RegisterAndSignIn("task10");
        p.CreateAndEnter(setup: r => { r.MainTasks.Clear(); r.MainTasks.Add(10004); });   // 秦师傅 met: guide 10004, the weapon put on
        const string Lifted = "UI Root/GuideMask(Clone)/";
        p.Type(Lifted + "btn_Hero", "wait 1", "screen");
        p.Type(Lifted + "Equip_Toggle", "click " + Lifted + "btn_Hero", "wait 3", "screen");
        p.Type(Lifted + "0", "click " + Lifted + "Equip_Toggle", "wait 3", "screen");         // the weapon's bag cell
        p.Type(Lifted + "OnPut", "click " + Lifted + "0", "wait 3", "screen");
        p.Type(Lifted + "Btn_Close", "click " + Lifted + "OnPut", "wait 3", "screen");
        p.Type("LeftTask/content/item(Clone)/name \"与午初对话\"", "click " + Lifted + "Btn_Close", "wait 3", "screen");   // worn: 10005 next
        // 午初's talk of the growth a fight stores: its exp lifts the role to 10 by itself, and 10006 begins.
        p.Type("btn1/Lab \"完成\"", "click " + Main + "/LeftTask/content/item(Clone)", "wait 8", "screen");
        p.Type("收集1个海底奇珍交给午初", "click " + Talk + "/btn1", "wait 5", "screen");
        // Guide 10006: the hero panel's 升级 and its box's 确定 raise the role to 11.
        string seen = p.Type(Lifted + "Upgrade_Button", "wait 1", "click " + Lifted + "btn_Hero", "wait 3", "screen");
        Assert.Contains("Exp/LV_Lab \"10\"", seen);
        p.Type("确认升级吗", "click " + Lifted + "Upgrade_Button", "wait 2", "screen");
        p.Type(Lifted + "ConfirmButton", "wait 1", "screen");
        p.Type("LV_Lab \"11\"", "click " + Lifted + "ConfirmButton", "wait 3", "screen");
        p.Type(Lifted + "Btn_Close", "wait 1", "screen");
        Assert.Equal(11, p.Server.World.AllRoles().Last().Lv);
        seen = p.Type("clicked " + Hero + "/Btn_Close", "click " + Lifted + "Btn_Close", "wait 2", "screen");
        Assert.DoesNotContain("GuideMask(Clone)/Mask", seen);                                  // the guide is over
        // Guide 10102 at home with 10032's six 矿渣 and coins: the living quarters' third button 合成, the panel's 合成 and 关闭.
        using var q = new Player(p.Server);
        q.RegisterAndSignIn("task11");
        seen = q.CreateAndEnter(setup: r => { r.MainTasks.Clear(); r.MainTasks.Add(10102); r.MapId = GameServer.MapId.Make(103, unchecked((byte)-10)); },
            expected: "homeScene/Live @");
        q.Server.Command("give task11 12001 6");
        q.Server.Command("give task11 coins 200");
        q.Type(Lifted + "btn3/Lab \"合成\"", Tap(seen, "homeScene/Live"), "wait 5", "screen");
        q.Type(Lifted + "Btn_Compound", "click " + Lifted + "btn3", "wait 3", "screen");
        q.Type("Grid/12002/Num \"2\"", "click " + Lifted + "Btn_Compound", "wait 3", "screen");
        seen = q.Type("clicked UI Root/UI_Compound_Panel(Clone)/Btn_Close", "click " + Lifted + "Btn_Close", "wait 2", "screen");
        Assert.DoesNotContain("GuideMask(Clone)/Mask", seen);
    }

    [Fact]
    public void P2_TheArenaUnlockShowsAtItsLevelOnly()
    {
        using var p = new Player();
        p.RegisterAndSignIn("task04");
        p.CreateAndEnter();
        p.Server.Command("give task04 exp 50600");   // the operator's exp: the client levels up by itself to 10
        string up = "click " + Hero + "/Content/AttributeAndEquip/Equipment_Panel/Exp/Upgrade_Button", yes = "click UI_MsgBox(Clone)/TwoButton/ConfirmButton";
        p.Type("LV_Lab \"10\"", "wait 3", "click " + Main + "/Down/btn_Hero", "wait 2", "screen");
        string seen = p.Type("LV_Lab \"11\"", up, "wait 1", yes, "wait 2", "screen");
        Assert.DoesNotContain("UI_Deblocking_Panel", seen);                      // level 11 opens nothing
        p.Type("完成竞技场任务可获得丰厚奖励", up, "wait 1", yes, "wait 3", "screen");  // 12 opens the arena
        p.Type("clicked", "click UI Root/UI_Deblocking_Panel(Clone)/Mask", "wait 1");
        seen = p.Type("升级经验不够", up, "wait 1", "screen");                        // no exp left for 13
        Assert.DoesNotContain("UI_Deblocking_Panel", seen);
    }

    [Fact]
    public void F3_TheDailyQuizInItsHourTakesARightAnswerAndShowsAWrongOne()
    {
        using var p = new Player();
        p.Server.Command("clock 12:05");   // the quiz's hour (activityConfig 答题), China time
        try
        {
            p.RegisterAndSignIn("task05");
            p.CreateAndEnter();
            p.Server.Command("give task05 exp 28500");   // level 10, where the quiz opens
            string bubble = "MainScene/obj_20002/bubble(Clone)", quiz = "UI Root/UI_Question_Panel(Clone)/Question";
            string seen = p.Type("Head/LV \"10\"", "wait 22", "screen");             // the bubble's count-down runs out
            seen = p.Type(quiz + "/Question \"", Tap(seen, bubble, 0.5f), "wait 1", "screen");
            p.Type("Result/correct", "click " + Answer(seen, true), "wait 0.5", "screen");
            seen = p.Type(bubble + " @", "wait 22", "screen");                            // and again after the cool-down
            seen = p.Type(quiz + "/Question \"", Tap(seen, bubble, 0.5f), "wait 1", "screen");
            p.Type("clicked", "click " + Answer(seen, false), "wait 0.5");
            seen = p.Type("Result/error", "screen");
            Assert.DoesNotContain("Result/correct", seen);
            // The daily quiz task counted the right answer only.
            p.Type("progressLabel \"1/5\"", "wait 2", "click " + Main + "/Down/btn_Task", "wait 2", "screen");
        }
        finally { p.Server.Command("clock off"); }
    }

    [Fact]
    public void F4_DigWithATreasureMapAndTheChestMovesOn()
    {
        using var p = new Player();
        p.RegisterAndSignIn("task06");
        p.CreateAndEnter(setup: r =>
        {
            r.MapId = GameServer.MapId.Make(1, 0, 1);                             // last seen in chapter 1, alone
            p.Server.Command("give task06 11301 5");                              // five maps: the chest at gate 1
        }, expected: "gate1/treasure(Clone)");
        string menu = "UI_ChapterScene/mask/Gate_menu(Clone)/SkeletonUtility-SkeletonRoot/root";
        string seen = p.Type("menu_treasure", "touch UI_ChapterScene/gate1", "wait 3", "screen");
        string dig = Regex.Match(seen, Regex.Escape(menu) + @"/\d+/menu_treasure\(Clone\)").Value;
        seen = p.Type("好像挖到了什么金属", "touch " + dig, "wait 4", "screen");   // a one-star find: 50 coins
        Assert.Contains("gate5/treasure(Clone)", seen);                           // four maps left: the chest at gate 5
        p.Type("请先通关前一关卡", "click " + Talk + "/BG", "wait 1", "touch UI_ChapterScene/gate5", "wait 1", "screen");
        Assert.Equal(50, p.Server.World.AllRoles().Last().Coins);
    }

    // The quiz's right (or a wrong) answer button, by questionConfig's answer to the question shown.
    static string Answer(string screen, bool right)
    {
        string q = "UI Root/UI_Question_Panel(Clone)/Question";
        string topic = Regex.Matches(screen, Regex.Escape(q) + "/Question \"(.*)\"")[^1].Groups[1].Value;
        var all = JsonDocument.Parse(File.ReadAllText(Path.Combine(Player.Repo, "Resources/LDB/questionConfig.json"))).RootElement;
        string answer = all.EnumerateArray().First(x => x.GetProperty("topic").GetString() == topic).GetProperty("answer").GetString();
        var labels = Regex.Matches(screen, Regex.Escape(q) + "/Answer/(\\w)/Lab \"(.*)\"").Cast<Match>();
        return q + "/Answer/" + labels.Last(m => (m.Groups[2].Value == answer) == right).Groups[1].Value;
    }

    // A tap on the screen point `screen` shows for the object's collider.
    // (plus a half pixel to the centre of a tiny collider's pixel).
    static string Tap(string screen, string path, float half = 0)
    {
        var m = Regex.Matches(screen, Regex.Escape(path) + @" @(-?\d+),(-?\d+)");
        return FormattableString.Invariant($"tap {int.Parse(m[^1].Groups[1].Value) + half} {int.Parse(m[^1].Groups[2].Value) + half}");
    }
}
