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
    static Role IntoChapter(Player p, string account, string job = "FY/fy")
    {
        p.Type("", "wait 3");         // a busy machine starts slower
        p.RegisterAndSignIn(account);
        p.Type("Lv.1", "click " + Create + "/Job/" + job, "click " + Create + "/Saizi/CreateBtn", "wait 5", "screen");
        Role r = p.Server.World.AllRoles().Single(x => p.Server.World.AccountOf(x).Name == account);
        r.MapId = MapId.Make(1, 0, 1);
        p.Type("是否跳过序章", "click " + Select + "/Right/EnterGame", "wait 5", "screen");
        p.Type("UI_ChapterScene/gate1", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 6", "screen");
        return r;
    }

    [Fact]
    public void G1_G4_FightTheFirstGateWinAndGoBack()
    {
        using var p = new Player();
        Role r = IntoChapter(p, "fighter1");
        p.Type("menu_fight(Clone)", "touch UI_ChapterScene/gate1", "wait 3", "screen");
        p.Type("fightScene/Fight_Objs/right_Objs/obj_20101", "touch " + Menu + "/1/menu_fight(Clone)", "wait 6", "screen");
        // rounds run on their own (the first skill after each round's banner) until the monsters are down
        string won = p.Type("UI_FightResultWin_Panel(Clone)/DamageInfo", "wait 40", "screen");
        Assert.Contains("Coin/Val \"5\"", won);                   // chapter 1 gate 1: 5 coins, 60 exp
        Assert.Contains("经验+60", won);
        Assert.Equal(1, r.OpenGate);
        Assert.Equal(5, r.Coins);
        p.Type("UI_ChapterScene/gate1/tomb1", "click UI Root/UI_FightResultWin_Panel(Clone)/Btn_Back", "wait 5", "screen");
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

    static int Hp(byte pos) => ((System.Collections.Generic.Dictionary<byte, FIGHT_OBJECT_INFO>)typeof(fightScene)
        .GetField("dObjects", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Scene()))[pos].hp;

    static string PlayRounds(Replies rp, System.Collections.Generic.IEnumerable<(int from, int to, int skill)> acts, int sub = 4, int key = 5, int value = -1)
    {
        var stuck = new System.Collections.Generic.List<string>();
        var scene = Scene();
        var playing = typeof(fightScene).GetField("playAnimIng", BindingFlags.NonPublic | BindingFlags.Instance);
        foreach (var (from, to, skill) in acts)
        {
            var a = new Replies.Anim { From = from, To = to, Type = 0, Value = skill };
            a.Subs.Add(new Replies.Anim { From = sub == 7 ? from : to, To = from, Key = key, Type = sub, Value = value });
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
        f.All.Add(new Fighter { Id = 9001, Pos = 1, TypeId = 20001, Hp = 500, HpMax = 500, Name = "a" });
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
        Assert.Equal("", PlayRounds(rp, new[] { (1, 4, 1101) }, 7, 7));
        Assert.Equal("", PlayRounds(rp, new[] { (1, 4, 1101) }, 9, 5, -100));
        Assert.Equal(0, Hp(4));
    }
}
