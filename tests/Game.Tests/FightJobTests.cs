using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameServer;
using Xunit;
using static Player;

// Jobs G1-G8: gate fights, rounds and their animation, results, rejoin, replay, sweep, gate info.
public class FightJobTests
{
    const string Menu = "UI_ChapterScene/mask/Gate_menu(Clone)/SkeletonUtility-SkeletonRoot/root";

    // A new role of the job that stands in chapter 1 (as one who walked there), entering the game
    // on the chapter scene.
    static Role IntoChapter(Player p, string account, string job = "FY/fy", System.Action<Role> setup = null)
    {
        p.Type("", "wait 3");         // a busy machine starts slower
        p.RegisterAndSignIn(account);
        Role role = null;
        p.CreateAndEnter(job, r => { role = r; r.MapId = MapId.Make(1, 0, 1); setup?.Invoke(r); }, "UI_ChapterScene/gate1");
        return role;
    }

    [Fact]
    public void G1_G4_FightTheFirstGateWinAndGoBack()
    {
        using var p = new Player();
        p.Type("", "wait 3");
        p.RegisterAndSignIn("fighter1");
        p.CreateAndEnter();                                                   // the city; the world map, chapter 1
        Role r = p.Server.World.AllRoles().Single(x => x.Name != null && p.Server.World.AccountOf(x).Name == "fighter1");
        p.Type("WorldMap/gate1", "click UI Root/UI_Main_Panel(Clone)/Head/btn_map", "wait 4", "screen");
        p.Type("UI_ChapterScene/gate1/20101(Clone)", "touch WorldMap/gate1", "wait 6", "screen");
        p.Type("menu_fight(Clone)", "touch UI_ChapterScene/gate1", "wait 3", "screen");
        p.Type("fightScene/Fight_Objs/right_Objs/obj_20101", "touch " + Menu + "/1/menu_fight(Clone)", "wait 6", "screen");
        p.Type("clicked", "click UI Root/Fight_Panel/btn_enemy/btn");   // A5: the enemies' heads hidden, kept for the next fight
        Assert.Contains("\"showEnemy\":false", System.IO.File.ReadAllText(System.IO.Path.Combine(p.DataDir, "Assets/StreamingAssets/fightOptions.json")));
        // rounds run on their own (the first skill after each round's banner) until the monsters are down
        string won = p.Type("UI_FightResultWin_Panel(Clone)/DamageInfo", "wait 40", "screen");
        Assert.Contains("Coin/Val \"5\"", won);                   // chapter 1 gate 1: 5 coins, 60 exp
        Assert.Contains("经验+60", won);
        Assert.Equal(1, r.OpenGate);
        Assert.Equal(5, r.Coins);
        p.Type("UI_ChapterScene/gate1/tomb1", "click UI Root/UI_FightResultWin_Panel(Clone)/Btn_Back", "wait 5", "screen");
    }

    // Types the lines, then looks at the screen each tenth of a game second until it shows the text.
    static string Until(Player p, string expected, params string[] lines)
    {
        for (int i = 0; ; i++)
        {
            string seen = p.Type("> wait 0" + System.Environment.NewLine, lines.Concat(new[] { "screen", "wait 0" }).ToArray());
            if (seen.Contains(expected)) return seen;
            if (i >= 150) throw new Xunit.Sdk.XunitException("expected \"" + expected + "\" in:\n" + seen);
            lines = new[] { "wait 0.1" };
        }
    }

    const string Ui = "UI Root/Fight_Panel/", Skill = Ui + "ui_skill/SkeletonUtility-Root/root/bone/skill_",
        Head = Ui + "ui_change/changePos/SkeletonUtility-Root/root/bone/";

    // G2: in the round's banner and countdown the player presses a skill and picks its target, or
    // drags its head onto another slot; a skill beyond the power gathered is refused.
    [Fact]
    public void G2_AChosenSkillAndAChangeOfPlaceAreUsedInTheirRounds()
    {
        using var p = new Player();
        Role r = IntoChapter(p, "chooser1", setup: x => x.Skills[2] = 1);     // 灵符术 and 冰心诀 (1 power) learnt
        p.Type("menu_fight(Clone)", "touch UI_ChapterScene/gate1", "wait 3", "screen");
        p.Type("touched", "touch " + Menu + "/1/menu_fight(Clone)");
        Until(p, "UI Root/showRound(Clone)");                                   // round 1: its banner
        string seen = p.Type("> wait 0", "drag " + Skill + "2", "screen", "wait 0");  // no power yet
        Assert.Contains("无法使用,能量不足", seen);
        Assert.DoesNotContain("showTarget(Clone)/sightPos/-1", seen);
        p.Type("dragged", "drag " + Head + "1/head -> " + Head + "3/head");
        Until(p, Head + "3/head/name/name \"" + r.Name + "\"");
        Until(p, "showRound(Clone)/round \"3\"");                              // round 2 took slot 3's first skill (火符咒)
        p.Type("dragged", "drag " + Head + "3/head -> " + Head + "2/head");
        Until(p, Head + "2/head/name/name \"" + r.Name + "\"");
        Until(p, "showRound(Clone)/round \"4\"");
        p.Type("skillTips(Clone)/name \"冰心诀\"", "drag " + Skill + "2", "wait 0.2", "screen");
        p.Type("dragged", "drag UI Root/showTarget(Clone)/sightPos/-1");
        seen = Until(p, "showRound(Clone)/round \"5\"");
        Assert.Contains(Head + "2/head/power/power \"1\"", seen);            // 冰心诀 spent the power it gained
        Assert.Equal(2, r.Fight.All.Single(x => x.Role == r && x.ObjType == 0).Pos);
    }

    [Fact]
    public void G5_LogInAgainIntoTheRunningFight()
    {
        var server = Player.NewServer();
        string dir;
        Role r;
        using (var p = new Player(server))
        {
            r = IntoChapter(p, "rejoin1");
            p.Type("menu_fight(Clone)", "touch UI_ChapterScene/gate1", "wait 3", "screen");
            p.Type("fightScene/Fight_Objs/right_Objs/obj_20101", "touch " + Menu + "/1/menu_fight(Clone)", "wait 3", "screen");
            dir = p.DataDir;
        }
        Assert.NotNull(r.Fight);                                               // the fight goes on without the player
        using var q = new Player(server, dir);
        q.ToLoginPanel();
        q.Type(RegLogin, "click " + Login + "/Login/AccountBtn", "wait 1", "screen");
        q.Type("EnterGame", "type " + RegLogin + "/Form/AccountInput rejoin1", "type " + RegLogin + "/Form/PasswordInput secret1",
            "click " + RegLogin + "/Form/LoginButton", "wait 4", "screen");
        q.Type("fightScene/Fight_Objs/right_Objs/obj_20101", "click " + Select + "/Right/EnterGame", "wait 8", "screen");
        q.Type("UI_FightResultWin_Panel(Clone)/DamageInfo", "wait 40", "screen");
        Assert.Null(r.Fight);
        server.Dispose();
    }

    [Fact]
    public void G7_SweepAPassedGateAndNoSweepForTheNext()
    {
        using var p = new Player();
        Role r = IntoChapter(p, "sweeper1", setup: x =>
        {
            x.OpenGate = 1;                                                   // gate 1 passed, a sweep token in the bag
            x.Items[20] = new Item { Slot = 20, TypeId = 11096, IType = 20, Count = 2 };
        });
        int strength = r.Strength;
        p.Type("menu_wipe(Clone)", "touch UI_ChapterScene/gate1", "wait 3", "screen");
        p.Type("UI_ItemPlus_Panel(Clone)/ItemParent/Item(Clone)", "touch " + Menu + "/3/menu_wipe(Clone)", "wait 3", "screen");
        Assert.Equal(5, r.Coins);                                              // gate 1's coins, a token and 6 stamina spent
        Assert.Equal(1, r.Items[20].Count);
        Assert.Equal(strength - 6, r.Strength);
        // gate 2 is not passed yet: its menu offers the fight but no sweep
        string seen = p.Type("menu_fight(Clone)", "touch UI_ChapterScene/gate2", "wait 5", "screen");
        Assert.DoesNotContain("menu_wipe(Clone)", seen);
    }

    [Fact]
    public void G8_GateInfoAndTheChapterBox()
    {
        using var p = new Player();
        Role r = IntoChapter(p, "boxer1", setup: x =>
        {
            x.OpenGate = 6;
            for (byte g = 1; g <= 6; g++) x.Clears[(1, g)] = 1;
            x.Strength = 3;                                                   // a gate takes 6
        });
        p.Type("menu_fight(Clone)", "touch UI_ChapterScene/gate1", "wait 3", "screen");
        p.Type("UI_gateInfo_Panel(Clone)/coin/val \"5\"", "touch " + Menu + "/2/Menu_Info(Clone)", "wait 2", "screen");
        p.Type("UI_MsgBox(Clone)/Msg \"体力不足\"", "click UI Root/UI_gateInfo_Panel(Clone)/btn_fight", "wait 1", "screen");
        Assert.Null(r.Fight);
        p.Type("UI_gateInfo_Panel", "click UI Root/UI_gateInfo_Panel(Clone)/mask", "wait 1", "screen");
        p.Type("ChapterList/1/Slider/Label \"1/1\"", "click UI Root/UI_Main_Panel(Clone)/Down/btn_Info", "wait 2", "screen");
        p.Type("UI Root/Level_rewards(Clone)(Clone)", "click UI Root/UI_IntoChapter_panel(Clone)/Content/Btn", "wait 2", "screen");
        Assert.Equal(1, r.Boxes[1]);                                          // the first box: 1 of item 11001, 1 sweep token
        Assert.Contains(r.Items.Values, i => i.TypeId == 11096 && i.Count == 1);
    }

    // G3: every skill a role of each job can choose, the pet and monster skills, and the boss
    // skills the gates use, sent as the server sends a round (0x37/23, protobuf), play to their end
    // through FightModule in a fight scene set up from a 0x37/21 push.
    static readonly int[] Skills = { 1101, 1102, 1103, 1104, 1105, 1106, 1107, 1108, 1201, 1202, 1203, 1204, 1205, 1206, 1207, 1208,
        1301, 1302, 1303, 1304, 1305, 1306, 1307, 1308, 1401, 1402, 1403, 1404, 1405, 1406, 1407, 1408 };

    static void Frames(System.Func<bool> until, int max = 3000)
    {
        for (int i = 0; i < max && !until(); i++) UnityEngine.PlayerLoop.Step();
    }

    static fightScene Scene() => UnityEngine.PlayerLoop.Roots().Where(g => g.name == "fightScene")
        .Select(g => g.GetComponents<fightScene>().FirstOrDefault()).FirstOrDefault(x => x != null);

    static FIGHT_OBJECT_INFO At(byte pos) => ((Dictionary<byte, FIGHT_OBJECT_INFO>)typeof(fightScene)
        .GetField("dObjects", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Scene())).GetValueOrDefault(pos);
    static int Hp(byte pos) => At(pos)?.hp ?? -1;

    static string PlayRounds(Replies rp, System.Collections.Generic.IEnumerable<(int from, int to, int skill)> acts, int sub = 4, int key = 5, int value = -1, int type = 0)
    {
        var stuck = new System.Collections.Generic.List<string>();
        var scene = Scene();
        var playing = typeof(fightScene).GetField("playAnimIng", BindingFlags.NonPublic | BindingFlags.Instance);
        foreach (var (from, to, skill) in acts)
        {
            var a = new Replies.Anim { From = from, To = to, Type = type, Value = skill };
            if (sub >= 0) a.Subs.Add(new Replies.Anim { From = sub == 7 ? from : to, To = from, Key = key, Type = sub, Value = value });
            byte[] msg = Replies.Message(new System.Collections.Generic.List<Replies.Anim> { a });
            var pk = new ParsePack(new PackWriter(0x37, 0x23).U8(0).U16(msg.Length).Bytes(msg).ToArray());
            pk.addMove(7);
            new deal_recv().fn_0x37_0x23(pk, 0);
            Frames(() => !(bool)playing.GetValue(scene), 900);
            if ((bool)playing.GetValue(scene)) { stuck.Add(skill.ToString()); break; }
        }
        return string.Join(" ", stuck);
    }

    [Fact]
    public void G3_EverySkillPlaysToItsEnd()
    {
        new GameDataTests().ExpNeededToLevelUpComesFromTheRoleExpTable();   // the tables loaded
        Common.Singleton<GameData>.Instance._roleInfo.playerid = 9001;     // the player is the red unit at slot 1
        var rp = new Replies(new World(new Tables(System.IO.Path.Combine(Repo, "Resources"))));
        var f = new Fight(1) { Id = 1 };
        f.All.Add(new Fighter { Id = 9001, Pos = 1, TypeId = 20001, Hp = 500, HpMax = 500, Name = "a",
            Pet = new Fighter { Id = 9101, Pos = 11, ObjType = 1, TypeId = 30001, Hp = 100, HpMax = 100, Name = "p" } });
        f.All.Add(new Fighter { Id = 9002, Pos = 2, TypeId = 20004, Hp = 500, HpMax = 500, Name = "b" });
        f.All.Add(rp.Monster(20101, 1, 4));
        f.All.Add(rp.Monster(20027, 10, 5));
        f.All.Add(rp.Monster(20021, 12, 6));
        var pk = new ParsePack(rp.Setup(f, null).ToArray());
        pk.addMove(7);
        new deal_recv().fn_0x37_0x21(pk, 0);
        Frames(() => UnityEngine.GameObject.Find("changeTmp") == null && Scene() != null);
        Frames(() => false, 200);
        string stuck = PlayRounds(rp, Skills.Select(s => (1, 4, s)));
        Assert.Equal("", stuck);
        Assert.InRange(Hp(4), 0, f.All[2].HpMax - Skills.Length);  // each skill's hits reached the target's hp
        // monster and boss skills on the first red unit; a miss, a crit, power gained; a death
        int[] monster = { 1001, 1002, 20161, 20162, 20171, 20172, 20173, 20174 };
        Assert.Equal("", PlayRounds(rp, monster.Select(s => (5, 1, s))));
        Assert.Equal("", PlayRounds(rp, new[] { (4, 1, 1001), (4, 2, 1002) }));
        Assert.Equal("", PlayRounds(rp, new[] { (1, 4, 1101) }, 11));
        Assert.Equal("", PlayRounds(rp, new[] { (1, 4, 1101) }, 5));
        Assert.Equal("", PlayRounds(rp, new[] { (1, 4, 1101) }, 7, 1));
        Assert.Equal("", PlayRounds(rp, new[] { (1, 4, 1101) }, 9, 5, -100));
        Assert.Equal(0, Hp(4));
        // the pet's skills from its slot (11), buffs put on and taken off, and a change of places
        int[] pet = { 11501, 11502, 11503, 11504, 11505, 11511, 11512, 11513, 11514, 11515, 11516, 11517, 11518, 11521, 11522, 11523, 11524, 11525, 11526, 11527 };
        Assert.Equal("", PlayRounds(rp, pet.Select(s => (11, 5, s))));
        int[] add = { 13501, 13002, 13003, 13004, 13009, 13010, 13011, 13015, 10001, 10002, 10003, 10004, 10005, 10006, 12002, 11002, 13019, 10202,
            12028, 12036, 10151, 10152, 11003, 10159, 10160, 10112, 10102, 10117, 10157, 10013, 10011 };
        Assert.Equal("", PlayRounds(rp, add.Select(b => (2, 2, b)), -1, type: 2));
        int[] del = { 10153, 10158, 10201, 11003, 12008, 12011, 12013, 12015, 12016, 12019, 12025, 12026, 12030, 12031, 12034, 13005, 13006, 13002 };
        Assert.Equal("", PlayRounds(rp, del.Select(b => (2, 2, b)), -1, type: 3));
        Assert.Equal("", PlayRounds(rp, new[] { (1, 1, 1 << 16 | 2) }, -1, type: 12));
        Assert.Equal(9001u, At(2).id);                                        // the unit from slot 1 now stands at slot 2
    }

    // G6: nothing in the game asks for a record (GetVedioInfo has no caller); the test plays one as
    // cg_fightScene.setVedioInfo implies: the server's record of a fight it ran (0x33/08) is read by
    // deal_recv and replayed round by round in the fight scene, to every blue unit down.
    [Fact]
    public void G6_AFightRecordIsReplayed()
    {
        new GameDataTests().ExpNeededToLevelUpComesFromTheRoleExpTable();
        Common.Singleton<GameData>.Instance._roleInfo.playerid = 9001;        // the player watches a fight of its own
        var rp = new Replies(new World(new Tables(System.IO.Path.Combine(Repo, "Resources"))));
        var f = rp.StartFight(null, 0, MapId.Make(1, 2), new[] { new Fighter { Id = 9001, Pos = 1, TypeId = 20001, Hp = 500, HpMax = 500, Atk = 40, Exact = 100, Name = "a", Skills = { 1101 } } },
            rp.GateMonsters(1, 2));
        while (!f.Over) rp.PlayRound(null, f);
        var pk = new ParsePack(rp.Replay(null, new PackReader(System.BitConverter.GetBytes(f.Id))).ToArray());
        pk.addMove(7);
        FIGHT.fightRecord record = new deal_recv().fn_0x33_0x08(pk, 0);
        Assert.Equal(f.Rounds.Count, record.lsCmd.Count);
        Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.EFF_RAIN, () =>       // as 0x37/21 enters a fight
            Common.DDOLSingleton<changeScreen>.Instance.change<cg_fightScene>("fightScene").setVedioInfo(record, 1, 2));
        Frames(() => Scene() != null && Hp(4) == 0 && Hp(5) == 0, 6000);
        Assert.Equal(0, Hp(4) + Hp(5));
        Assert.InRange(Hp(1), 1, 499);                                        // the monsters hit back, the player stood
    }
}
