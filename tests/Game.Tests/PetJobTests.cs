using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Player;

// Pets (J1-J7): a new role has no pet; it hatches one from an egg at home (J6), the egg being what
// NPC 20502 hands over for main task 10006 (the other tests have the operator's `give` line put it in the bag).
public class PetJobTests
{
    const string Egg = "homeScene/20608(Clone)", Hatch = "UI Root/UI_EggHatch_Panel(Clone)";
    const string Pets = "UI Root/UI_Pet_Panel(Clone)", Box = "UI_MsgBox(Clone)/TwoButton/ConfirmButton";

    // A tap on the n-th scene object at the path, where `screen` shows it now (the camera follows the role).
    static string Tap(Player p, string path, int nth = 1) =>
        "tap " + Regex.Matches(p.Type(path + " @", "screen"), "^" + Regex.Escape(path) + " @(-?\\d+),(-?\\d+)", RegexOptions.Multiline)[nth - 1].Result("$1 $2");

    // The operator's line `give <account> <item> <count>` (the test holds the server).
    static void Give(Player p, string what) => Assert.StartsWith("gave", p.Server.Command("give " + what));

    // From the main city through the home door (the second door) to the egg.
    static void GoHome(Player p) => p.Type("孵化处", Tap(p, "MainScene/door(Clone)", 2), "wait 18", "screen");

    // Hatches the first egg of the bag (ten minutes on the server) and takes the pet early for a diamond.
    static string HatchPet(Player p)
    {
        p.Type(Hatch + "/Pet/Name", "touch " + Egg, "wait 7", "screen");
        p.Type("hatchTime \"00:09:", "click " + Hatch + "/Btn_Hatch", "wait 1", "screen");
        p.Type("确定花费1元宝领取宠物吗?", "touch " + Egg, "wait 1", "screen");
        return p.Type("UI_GetPet_Panel(Clone)", "click " + Box, "wait 6", "screen");
    }

    // A new role in the main city with one pet hatched from egg 11701 (虾兵), back in the home scene.
    static Player WithPet(string account, GameServer.StandInServer server = null)
    {
        var p = new Player(server);
        p.RegisterAndSignIn(account);
        p.CreateAndEnter(setup: r => r.Diamond = 1);   // the diamond that takes the pet early
        Give(p, account + " 11701 1");
        GoHome(p);
        HatchPet(p);
        p.Type("UI_Main_Panel", "click UI Root/UI_GetPet_Panel(Clone)/Shadow", "wait 1", "screen");
        return p;
    }

    [Fact]
    public void J6_HatchAnEggAtHomeAndTakeThePet()
    {
        using var p = new Player();
        p.RegisterAndSignIn("pets06");
        GameServer.Role role = null;
        // 午初 wants a 海底奇珍, and it is in the bag: 10006 is met, so its guide does not start.
        p.CreateAndEnter(setup: r => { role = r; r.MainTasks.Clear(); r.MainTasks.Add(10006); Give(p, "pets06 11002 1"); });
        p.Type("(1/1)", "wait 1", "screen");
        const string Talk = "UI Root/UI_NPCTalk_Panel(Clone)", Lifted = "UI Root/GuideMask(Clone)/";
        p.Type("btn1/Lab \"完成\"", "click UI Root/UI_Main_Panel(Clone)/LeftTask/content/item(Clone)", "wait 8", "screen");   // to her
        p.Type("在家园孵化一只宠物", "click " + Talk + "/btn1", "wait 5", "screen");     // her egg and 10 diamonds: main task 10007
        Assert.Equal(0, role.Items.Values.Count(i => i.TypeId == 11002));              // the 海底奇珍 handed in
        // Guide 10007 at a player's pace: the hatchery, 孵化, the hatchery again while the egg hatches, its box, the pet.
        p.Type("宠物蛋放进孵化处就能孵出宠物了", "click UI Root/UI_Main_Panel(Clone)/LeftTask/content/item(Clone)", "wait 18", "screen");
        p.Type(Lifted + "Btn_Hatch", "click " + Talk + "/BG", "wait 2", "touch " + Egg, "wait 7", "screen");
        p.Type("hatchTime \"00:09:", "wait 30", "click " + Lifted + "Btn_Hatch", "wait 1", "screen");
        p.Type("确定花费1元宝领取宠物吗?", "wait 30", "touch " + Egg, "wait 1", "screen");
        p.Type(Lifted + "ConfirmButton", "wait 1", "screen");
        string seen = p.Type(Lifted + "Shadow", "wait 30", "click " + Lifted + "ConfirmButton", "wait 6", "screen");
        Assert.Contains("NamePanel/Name \"虾兵\"", seen);
        Assert.Contains("Lv/Val \"1\"", seen);
        p.Type("让宠物上阵", "click " + Lifted + "Shadow", "wait 3", "screen");            // the guide's end: 10008 next
        Assert.Equal(9, role.Diamond);
    }

    [Fact]
    public void J1_ThePetListShowsThePetAndItsDetails()
    {
        using var p = WithPet("pets01");
        string seen = p.Type(Pets + "/attributePanel/useLabel", "click UI Root/UI_Main_Panel(Clone)/Down/btn_Pet", "wait 3", "screen");
        Assert.Contains(Pets + "/petName \"虾兵\"", seen);
        Assert.Contains(Pets + "/petItemContent/petItem(Clone)/lvLabel \"1\"", seen);
        Assert.Contains(Pets + "/expLabel \"0/100\"", seen);
        Assert.Contains("aptitude(Clone)/lab \"生命资质:\"", seen);
        Assert.Contains("skillitem(Clone)/starLvUnlock \"3星解锁\"", seen);
        Assert.Contains("petItem(Clone)/lockPic/Label \"VIP2 解锁\"", seen);   // slots past four wait for VIP levels
    }

    [Fact]
    public void J2_FeedExpThenLearnAndForgetASkill()
    {
        using var p = WithPet("pets02");
        foreach (string item in new[] { "11401 3", "11501 1", "11511 1", "11521 1", "11801 4" }) Give(p, "pets02 " + item);
        p.Type(Pets + "/fightCountBtn/Num \"0\"", "click UI Root/UI_Main_Panel(Clone)/Down/btn_Pet", "wait 3", "screen");
        // A level-1 role's pet may reach 100 exp: one pill of 200 asks first, then tops it up to level 2.
        p.Type("宠物等级不能超过角色等级", "click " + Pets + "/addExpBtn", "wait 1", "click " + Pets + "/AddPetExp_Panel/expItem(Clone)", "wait 1", "screen");
        p.Type(Pets + "/lvLabel \"2\"", "click " + Box, "wait 1", "click " + Pets + "/AddPetExp_Panel/useBtn", "wait 3", "screen");
        p.Type("经验完全溢出", "click " + Pets + "/addExpBtn", "wait 1", "click " + Pets + "/AddPetExp_Panel/expItem(Clone)", "wait 0.3", "screen");
        // The open active slot takes the book of the pet's character; forgetting it needs a 忘却丹.
        p.Type("skillitem(Clone)/skillIcon", "click " + Pets + "/AddPetExp_Panel", "click " + Pets + "/attributePanel/skillitem(Clone)", "wait 2",
            "click UI Root/UI_PetLearnSkill_Panel(Clone)/learnBtn", "wait 4", "screen");
        p.Type("背包里没有忘却丹", "click " + Pets + "/attributePanel/skillitem(Clone)", "wait 1", "click " + Pets + "/forgetSKillPanel/fogetBtn", "wait 0.3", "screen");
        Give(p, "pets02 11094 1");
        p.Type("确定忘却这个技能吗", "click " + Pets + "/attributePanel/skillitem(Clone)", "wait 1", "click " + Pets + "/forgetSKillPanel/fogetBtn", "wait 1", "screen");
        string seen = p.Type("skillitem(Clone)/activeSkillLockObj", "click " + Box, "wait 4", "screen");
        Assert.DoesNotContain("skillitem(Clone)/skillIcon", seen);
        // Four of its souls, all taken at once, give it four fights.
        p.Type("11801/nameLabel \"魄·虾兵\"", "click " + Pets + "/fightCountBtn", "wait 1", "screen");
        p.Type(Pets + "/fightCountBtn/Num \"4\"", "click " + Pets + "/AddPetFight_Panel/oneKeyBtn", "click " + Pets + "/AddPetFight_Panel/useBtn", "wait 3", "screen");
    }

    [Fact]
    public void J3_StarUpWithTheSoulAndStrengthenTheGrowth()
    {
        using var p = WithPet("pets03");
        Give(p, "pets03 11801 1");
        Give(p, "pets03 11406 1");
        p.Type(Pets + "/upstarPanel/itemPanel/2/countLab \"1/1\"", "click UI Root/UI_Main_Panel(Clone)/Down/btn_Pet", "wait 3", "screen");
        p.Type("确定升星吗", "click " + Pets + "/upstarPanel/btn_UpSatr", "wait 1", "screen");
        // One star takes one soul, opens the first star slot, and the next star asks for two.
        string seen = p.Type("UI_PetEvolve(Clone)", "click " + Box, "wait 5", "screen");
        Assert.Contains(Pets + "/upstarPanel/itemPanel/2/countLab \"0/2\"", seen);
        Assert.DoesNotContain("starLvUnlock \"1星解锁\"", seen);
        Assert.Contains("starLvUnlock \"2星解锁\"", seen);
        p.Type("确定强化宠物成长吗", "click " + Pets + "/upstarPanel/btn_GrowUp", "wait 1", "screen");
        p.Type("剩余次数:4", "click " + Box, "wait 4", "screen");
        // 洗炼 draws character, aptitudes and growth anew: a before/after view, and the card shows the new growth.
        Give(p, "pets03 11405 1");
        p.Type("确定洗炼吗", "click UI Root/UI_PetEvolve(Clone)", "wait 1", "click " + Pets + "/upstarPanel/btn_Refresh", "wait 1", "screen");
        seen = p.Type("name_2/NamePanel(Clone)/Name \"虾兵\"", "click " + Box, "wait 5", "screen");
        Assert.Contains($"growLabel \"{p.Server.World.AllRoles().Last().Pets.Single().Grow / 1000f:f2}\"", seen);
    }

    [Fact]
    public void J5_ReleaseThePetAtNpc20502ForItsSoul()
    {
        using var p = WithPet("pets05");
        const string Talk = "UI Root/UI_NPCTalk_Panel(Clone)", Analyse = "UI Root/UI_PetAnalyse_Panel(Clone)";
        p.Type("MainScene/20502(Clone) @", Tap(p, "homeScene/door(Clone)"), "wait 14", "screen");
        p.Type("btn2/Lab \"选择做别的\"", Tap(p, "MainScene/20502(Clone)"), "wait 6", "screen");
        p.Type("btn2/Lab \"弟子鉴定\"", "click " + Talk + "/btn2", "wait 2", "screen");
        p.Type(Analyse + "/soulNumLabel \"可提取 1个精魄\"", "click " + Talk + "/btn2", "wait 2", "screen");
        p.Type("确定放生宠物吗", "click " + Analyse + "/getSoulBtn", "wait 1", "screen");
        string seen = p.Type(Analyse + "/getSoulBtn", "click " + Box, "wait 3", "screen");
        for (int i = 0; i < 10 && seen.Contains("soulNumLabel"); i++) seen = p.Type(Analyse + "/getSoulBtn", "wait 0.5", "screen");   // a busy machine answers later
        Assert.DoesNotContain("soulNumLabel", seen);
        Assert.DoesNotContain("nameLabel \"虾兵\"", seen);                  // its cell is empty
        // With no pet left the NPC has nothing to release.
        p.Type("btn2/Lab \"选择做别的\"", "click " + Analyse + "/closeBtn", "wait 1", Tap(p, "MainScene/20502(Clone)"), "wait 4", "screen");
        p.Type("没有宠物可以放生", "click " + Talk + "/btn2", "wait 1", "click " + Talk + "/btn2", "wait 0.3", "screen");
    }

    [Fact]
    public void J7_HomeWorkRewardsAreCollectedAtHome()
    {
        using var p = new Player();
        p.RegisterAndSignIn("pets07");
        // The home shows work rewards from main task 10119 on; this role has worked an hour (six rewards).
        GameServer.Role role = null;
        p.CreateAndEnter(setup: r => { role = r; r.MainTasks.Clear(); r.MainTasks.Add(10119); r.WorkFrom = GameServer.World.Now - 3600; });
        GoHome(p);
        // A tap on any bubble takes them all: six 强筋丸(小) into the bag, and the bubbles burst.
        string seen = p.Type("UI_ItemPlus_Panel(Clone)", Tap(p, "homeScene/homeCircle(Clone)(Clone)/SkeletonUtility-SkeletonRoot/root/qp"), "wait 3", "screen");
        Assert.DoesNotContain("homeCircle(Clone)(Clone)", seen);
        Assert.Equal(6, role.Items.Values.Where(i => i.TypeId == 11401).Sum(i => i.Count));
    }

    [Fact]
    public void J4_SetTheFightingPetInTheTeamFormation()
    {
        var server = Player.NewServer();
        string data;
        GameServer.Role role;
        using (var p = WithPet("pets04", server))
        {
            role = server.World.AllRoles().Last();
            data = p.DataDir;
        }
        role.MapId = GameServer.MapId.Make(102, 6);               // next time in the practice hall, by NPC 20516
        using var q = new Player(server, data);
        const string Team = "UI Root/UI_CreateTeam_Panel(Clone)";
        q.Type("SelectRole_Panel", "wait 3", "click " + Notice + "/CloseButton", "wait 1", "click " + Login + "/Login/StartGameButton", "wait 4", "screen");
        q.Type("CityScene/20516(Clone) @", "click " + Select + "/Right/EnterGame", "wait 8", "screen");
        q.Type("UI_CreateTeam_Panel(Clone)", Tap(q, "CityScene/20516(Clone)"), "wait 3", "click UI Root/UI_NPCTalk_Panel(Clone)/btn2", "wait 2", "screen");
        q.Type("的队伍", "click " + Team + "/TeamListPanel/CreateLeaveBtn", "wait 1", "click " + Team + "/CreateTeamPanel/createBtn", "wait 2", "screen");
        // The team's formation lists the pet; a tap sends it to fight (the server pushes the change back).
        string pet = "UI Root/UI_Tactical_Panel(Clone)/Right/SelectPet/Grid/" + role.Pets.Single().Id;
        q.Type(pet + "/Level \"1\"", "click " + Team + "/TeamListPanel/BuzhenBtn", "wait 3", "screen");
        // Its fight mark starts hidden: a first tap sends it to fight, a second rests it.
        q.Type(pet + "/State", "click " + pet, "wait 2", "screen");
        Assert.True(role.Pets.Single().Fight);
        string seen = q.Type(pet + "/Frame", "wait 1.5", "click " + pet, "wait 2", "screen");
        Assert.DoesNotContain(pet + "/State", seen);
        Assert.False(role.Pets.Single().Fight);
        server.Dispose();
    }
}
