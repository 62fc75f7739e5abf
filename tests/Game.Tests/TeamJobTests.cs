/*
 * Brings players together in teams at the practice hall NPC, then checks joining and leaving, a
 * refused request, hiring a mercenary and buying its stamina, raising and saving a tactic, and a
 * team gate fight. Checks read the screen dumps that Type returns, and they also read the server's
 * World directly for teams, coins, diamonds, tactics and fights. AtTeamNpc and Join drive the UI
 * to a common start. H3 instead builds its team in World before either player enters.
 */
using System.Linq;
using GameServer;
using static Player;
using Xunit;

// Jobs H1-H4: teams at NPC 20516 in the practice hall, mercenaries, the team gate lobby, formations.
public class TeamJobTests
{
    /// <summary>
    /// Menu is the gate menu path under the chapter scene. Its child 1 holds the fight entry that
    /// H3 touches.
    /// </summary>
    const string Team = "UI Root/UI_CreateTeam_Panel(Clone)", Menu = "UI_ChapterScene/mask/Gate_menu(Clone)/SkeletonUtility-SkeletonRoot/root";
    // A new role entering the game in the practice hall beside NPC 20516, its team panel open.
    static string AtTeamNpc(Player p, string account, int coins = 0, int diamonds = 0)
    {
        p.RegisterAndSignIn(account);
        // setup gives the role its map, coins and diamonds before it enters, so a test can fix its
        // starting money.
        string seen = p.CreateAndEnter(setup: r => { r.MapId = MapId.Make(102, 6); r.Coins = coins; r.Diamond = diamonds; }, expected: "CityScene/20516(Clone) @");
        p.Type("押镖路险", Tap(seen, "CityScene/20516(Clone)"), "wait 3", "screen");
        // btn2 on the NPC's talk panel opens the team panel, and the dump of that panel is
        // returned.
        return p.Type("UI_CreateTeam_Panel(Clone)", "click UI Root/UI_NPCTalk_Panel(Clone)/btn2", "wait 2", "screen");
    }

    // The leader creates a team; another player asks to join from the list and is taken in.
    static void Join(Player a, Player b)
    {
        AtTeamNpc(a, "team01");
        // The same button creates a team when the player has none and leaves the team when it has
        // one, as H1 shows.
        a.Type("clicked", "click " + Team + "/TeamListPanel/CreateLeaveBtn", "wait 1");
        a.Type("的队伍", "type " + Team + "/CreateTeamPanel/desc 一起打怪", "click " + Team + "/CreateTeamPanel/createBtn", "wait 2", "screen");
        AtTeamNpc(b, "team02");
        // b must see the team by its description before it can apply.
        b.Type("teamItem(Clone)/desLabel \"一起打怪\"", "wait 1", "screen");
        b.Type("clicked", "click " + Team + "/TeamListPanel/leaderOnLineContent/teamItem(Clone)/jionBtn", "wait 1");
        a.Type("applyItem(Clone)/nameLabel", "wait 2", "screen");
        a.Type("clicked", "click " + Team + "/TeamListPanel/applyItemParent/applyItem(Clone)/agreeBtn", "wait 2");
    }

    /// <summary>
    /// Counts filled slots, where a 0 id means empty. Single throws unless the world holds exactly
    /// one team.
    /// </summary>
    static int Members(Player p) => p.Server.World.Teams.Values.Single().Slots.Count(id => id != 0);

    [Fact]
    public void H1_CreateJoinLeaveAndARefusedRequest()
    {
        using var a = new Player();
        using var b = new Player(a.Server);
        Join(a, b);
        // The leader is the first role and the member the last, in creation order.
        string leader = a.Server.World.AllRoles().First().Name, member = a.Server.World.AllRoles().Last().Name;
        b.Type("player(Clone)/nameLabel \"" + leader + "\"", "wait 1", "screen");
        Assert.Equal(2, Members(a));
        a.Type("player(Clone)/nameLabel \"" + member + "\"", "wait 1", "screen");

        // The member leaves with the same button the leader used to create the team.
        b.Type("clicked", "click " + Team + "/TeamListPanel/CreateLeaveBtn", "wait 2");
        Assert.Equal(1, Members(a));
        // Two seconds later, a's panel no longer lists the member.
        string seen = a.Type("MidContent", "wait 2", "screen");
        Assert.DoesNotContain("nameLabel \"" + member + "\"", seen);

        // The member waits two seconds and then applies again.
        b.Type("clicked", "wait 2", "click " + Team + "/TeamListPanel/leaderOnLineContent/teamItem(Clone)/jionBtn", "wait 1");
        a.Type("applyItem(Clone)/nameLabel", "wait 2", "screen");
        a.Type("clicked", "click " + Team + "/TeamListPanel/ClearAllApplyBtn", "wait 2");   // refused
        Assert.Equal(1, Members(a));
        // Clearing all requests also empties the team's applicant list on the server.
        Assert.Empty(a.Server.World.Teams.Values.Single().Applicants);
    }

    [Fact]
    public void H2_HireAMercenaryForCoinsOnceAndBuyItsStamina()
    {
        using var a = new Player();
        // b only creates a role and is then disposed, which leaves an offline role to hire.
        using (var b = new Player(a.Server))
        {
            b.RegisterAndSignIn("team03");
            b.Type("Lv.1", "click " + Create + "/Job/JJ/jj", "click " + Create + "/Saizi/CreateBtn", "wait 5", "screen");
        }
        // That role is the only one in the world at this point.
        string hired = a.Server.World.AllRoles().Single().Name;
        // a starts with 800 coins and 50 diamonds.
        AtTeamNpc(a, "team04", coins: 800, diamonds: 50);
        a.Type("clicked", "click " + Team + "/TeamListPanel/CreateLeaveBtn", "wait 1");
        a.Type("的队伍", "click " + Team + "/CreateTeamPanel/createBtn", "wait 2", "screen");
        string item = Team + "/TeamListPanel/employPanel/EmployItemParent/employItem(Clone)";
        a.Type(item + "/nameLabel \"" + hired + "\"", "click " + Team + "/TeamListPanel/employBtn", "wait 2", "screen");
        a.Type("雇佣", "click " + item + "/employBtn", "wait 1", "screen");
        // Confirming the hire puts the hired role's row into the team.
        a.Type("player(Clone)/nameLabel \"" + hired + "\"", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 3", "screen");
        // a's role is the last one. It had 800 coins before and has 300 after, so the hire cost
        // 500.
        Assert.Equal(300, a.Server.World.AllRoles().Last().Coins);
        string seen = a.Type(item + "/flagPic", "wait 1", "screen");          // hired: no second hire offered
        Assert.DoesNotContain(item + "/employBtn", seen);
        a.Type("元宝购买体力", "click " + Team + "/MidContent/player(Clone)#2/addTiliBtn", "wait 1", "screen");   // the mercenary's stamina
        // Confirming buys the stamina with diamonds.
        a.Type("clicked", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 2");
        // 50 diamonds less 20 leaves 30.
        Assert.Equal(30, a.Server.World.AllRoles().Last().Diamond);        // buyFatigueNeedDiamond 20
    }

    [Fact]
    public void H4_ATacticBookLiftsATacticThatTheFormationThenKeeps()
    {
        using var p = new Player();
        p.RegisterAndSignIn("team05");
        p.CreateAndEnter();
        // Gives team05 one of item 11081. It raises only the first tactic in the list, as the
        // second is refused for lack of its book.
        p.Server.Command("give team05 11081 1");
        const string Tac = "UI Root/UI_Tactical_Panel(Clone)", List = "UI Root/UI_TacticalInfo_Panel(Clone)/Content/Left/List/";
        p.Type(Tac, "click UI Root/UI_Main_Panel(Clone)/Down/btn_Tac", "wait 2", "screen");
        // The info panel shows the first tactic at level 1.
        p.Type(List + "1/Study(Clone)/Lv/Val \"1\"", "click " + Tac + "/Right/BtnBg/Btn_TacInfo", "wait 2", "screen");
        p.Type("背包中没有该阵法书", "click " + List + "2/Study(Clone)/Up", "wait 1", "screen");
        // After the message is dismissed, the book lifts the first tactic to level 2.
        p.Type(List + "1/Study(Clone)/Lv/Val \"2\"", "click UI_MsgBox(Clone)/ConfirmButton", "click " + List + "1/Study(Clone)/Up", "wait 2", "screen");
        // The server now holds 100 in the role's first Tactical entry.
        Assert.Equal(100, p.Server.World.AllRoles().Single().Tactical[0]);
        p.Type("保存成功", "click UI Root/UI_TacticalInfo_Panel(Clone)/Content/Btn_Close", "click " + Tac + "/Right/SelectTac/1",
            "click " + Tac + "/Right/BtnShadow/Btn_Save", "wait 1", "screen");
        // Choosing tactic 1 and saving makes it the role's Tactic.
        Assert.Equal(1, p.Server.World.AllRoles().Single().Tactic);
    }

    [Fact]
    public void H3_TheLeaderOpensATeamGateTheMemberJoinsAndTheFightStartsForBoth()
    {
        using var a = new Player();
        using var b = new Player(a.Server);
        var w = a.Server.World;
        a.RegisterAndSignIn("team06");
        a.Type("Lv.1", "click " + Create + "/Job/FY/fy", "click " + Create + "/Saizi/CreateBtn", "wait 5", "screen");
        b.RegisterAndSignIn("team07");
        b.Type("Lv.1", "click " + Create + "/Job/JJ/jj", "click " + Create + "/Saizi/CreateBtn", "wait 5", "screen");
        Role leader = w.AllRoles().First(), member = w.AllRoles().Last();
        var t = new GameServer.Team { Id = leader.Id, Des = "" };             // a team as H1 makes one, the member third
        t.Slots[0] = leader.Id; t.Slots[2] = member.Id;
        t.Slots[1] = w.NewRole(w.Create("team08", "secret1"), 1, 3, 1, "雇来刺客").Id; t.Hired[1] = true;   // and a mercenary as H2 hires one
        w.Teams[t.Id] = t;
        leader.MapId = MapId.Make(1, 0, 2);                                   // on chapter 1 in team mode
        // b enters first, so it is in the game to be asked when a opens the room.
        b.Type("UI_Main_Panel(Clone)", "click " + Select + "/Right/EnterGame", "wait 5", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 8", "screen");
        a.Type("是否跳过序章", "click " + Select + "/Right/EnterGame", "wait 5", "screen");
        a.Type("UI_ChapterScene/gate1", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 6", "screen");
        a.Type("menu_fight(Clone)", "touch UI_ChapterScene/gate1", "wait 3", "screen");
        a.Type("UI_TeamWait_Panel(Clone)", "touch " + Menu + "/1/menu_fight(Clone)", "wait 3", "screen");
        b.Type("是否加入房间?", "wait 1", "screen");
        b.Type("UI_TeamWait_Panel(Clone)", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 2", "screen");
        // Only the leader and the member join the room. The mercenary is not in Joined.
        Assert.Equal(2, t.Joined.Count);
        a.Type("clicked", "click UI Root/UI_TeamWait_Panel(Clone)/Btn_Start", "wait 1");
        a.Type("fightScene/Fight_Objs", "wait 6", "screen");
        b.Type("fightScene/Fight_Objs", "wait 6", "screen");
        // Two players are in the fight.
        Assert.Equal(2, leader.Fight.Players.Count());
        // There are three red objects of type 0, one for each filled slot, the mercenary included.
        Assert.Equal(3, leader.Fight.All.Count(x => x.Red && x.ObjType == 0));
        a.Type("> wait 40", "wait 40");                                      // both play on: the member at slot 3 takes its slot's skill
        // The win panel must show for b within another 40 seconds.
        b.Type("UI_FightResultWin_Panel(Clone)", "wait 40", "screen");
    }
}
