using System.Linq;
using Xunit;

// Jobs I1-I11: the hero panel, items, the blacksmith, warehouse, compound and practice, typed as a
// new player would from the program's start.
public class HeroJobTests
{
    const string Hero = "UI Root/UI_RoleInfo_Panel(Clone)", Bag = Hero + "/Content/AttributeAndEquip/Backpack_Panel/Backpack/Grid/Page0",
        Pop = "UI Root/UI_PopupInfo_Panel(Clone)";

    // A new role of the level in the main city, given the items (operator lines "<itemId> <count>"), with
    // the hero panel's equipment and bag tab open.
    static Player InBag(string account, short lv, params string[] gifts)
    {
        var p = new Player();
        p.RegisterAndSignIn(account);
        p.CreateAndEnter(setup: r => r.Lv = lv);
        foreach (string g in gifts) p.Server.Command("give " + account + " " + g);
        p.Type("PlayerName_Label", "click UI Root/UI_Main_Panel(Clone)/Down/btn_Hero", "wait 2", "screen");
        p.Type(Bag + "/1/Num \"2\"", "click " + Hero + "/Equip_Toggle", "wait 1", "screen");
        return p;
    }

    // A new role walked from the main city's floor to the home door and into its home.
    static Player AtHome(string account)
    {
        var p = new Player();
        p.RegisterAndSignIn(account);
        p.CreateAndEnter();
        p.Type("homeScene/House @", "tap 20 200", "wait 4", "tap 20 200", "wait 4", "tap 20 200", "wait 4", "tap 20 200", "wait 4",
            "tap 99 151", "wait 8", "screen");
        return p;
    }

    [Fact]
    public void I1_TheHeroPanelShowsAttributesSkillsAndTheBag()
    {
        using var p = new Player();
        p.RegisterAndSignIn("hero11");
        p.CreateAndEnter();
        string seen = p.Type("PlayerName_Label", "click UI Root/UI_Main_Panel(Clone)/Down/btn_Hero", "wait 2", "screen");
        Assert.Contains("BaseInfo/Point/Value \"1\"", seen);          // level 1, no point put in yet
        Assert.Contains("Experience_Slider/Label \"0/100\"", seen);
        p.Server.Command("give hero11 exp 100");
        p.Type("PhysicalAttack/Value \"[ffffff]22\"", "wait 2", "screen");   // level 2: role2AttrBase's 20, role2AttrGrow's 1 a level
        p.Type(Bag + "/1/Num \"2\"", "click " + Hero + "/Equip_Toggle", "wait 1", "screen");   // the new role's two stamina potions
        p.Type("职　　业: 符医", "click " + Bag + "/0", "wait 1", "screen");                    // its job's first weapon
    }

    [Fact]
    public void I3_APointPutIntoVitalityCostsItsPotionButNotWithoutOne()
    {
        using var p = new Player();
        p.RegisterAndSignIn("hero13");
        p.CreateAndEnter();
        const string adjust = "click " + Hero + "/Content/AttributeAndEquip/PlayerInfo_Panel/BaseInfo/AdjustBtn",
            vit = Hero + "/Content/AttributeAndEquip/Adjust_Panel/Content/Physique";
        p.Type("PlayerName_Label", "click UI Root/UI_Main_Panel(Clone)/Down/btn_Hero", "wait 2", "screen");
        p.Type("材料不足", adjust, "wait 1", "click " + vit + "/Btn_Plus", "wait 1", "screen");
        p.Server.Command("give hero13 11071 3");                                   // three 体质药水
        p.Type(vit + "/HaveNum \"3\"", "click UI_MsgBox(Clone)/ConfirmButton", adjust, "wait 1", adjust, "wait 1", "screen");
        p.Type("确定如此分配吗", "click " + vit + "/Btn_Plus", "wait 1", "click " + Hero + "/Content/AttributeAndEquip/Adjust_Panel/ConfirmBtn", "wait 1", "screen");
        string seen = p.Type("Physique/Value \"[ffffff]1\"", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 2", "screen");
        Assert.Contains("BaseInfo/Point/Value \"0\"", seen);
        p.Type(vit + "/HaveNum \"2\"", adjust, "wait 1", "screen");                // one potion for the first point
    }

    [Fact]
    public void I5_BindTheWornWeaponsSoulAndRaiseTheHoldWithASoulStone()
    {
        using var p = new Player();
        p.RegisterAndSignIn("hero15");
        GameServer.Role r = null;
        p.CreateAndEnter(setup: x =>
        {
            r = x; r.MainTasks.Clear(); r.MainTasks.Add(10024);      // 器魂: guide 10024 binds the worn level-10 weapon's soul
            p.Server.Command("level hero15 10");
            p.Server.Command("give hero15 10022 1");                 // a level-10 weapon, first in the bag (task 10017's pay)
        });
        const string phy = Hero + "/Content/AttributeAndEquip/PlayerInfo_Panel/AttributeInfo/PhysicalAttack/Value \"[ffffff]";
        const string Lifted = "UI Root/GuideMask(Clone)/", xfs = Hero + "/Content/XFS_Panel";
        string seen = p.Type(phy, "click " + Lifted + "btn_Hero", "wait 3", "screen");
        int phyBefore = int.Parse(System.Text.RegularExpressions.Regex.Match(seen, System.Text.RegularExpressions.Regex.Escape(phy) + "(\\d+)").Groups[1].Value);
        p.Type(Lifted + "OnPut", "click " + Lifted + "Equip_Toggle", "wait 3", "click " + Lifted + "0", "wait 3", "screen");
        p.Type("吸附到同等级的器魂上", "click " + Lifted + "OnPut", "wait 3", "click " + Lifted + "XFS_Toggle", "wait 3", "screen");
        p.Type(Lifted + "ConfirmButton", "wait 3", "click UI Root/UI_NPCTalk_Panel(Clone)/BG", "wait 3", "click " + Lifted + "btn_attach", "wait 3", "screen");
        p.Type(Lifted + "Btn_Close", "click " + Lifted + "ConfirmButton", "wait 3", "screen");
        p.Type("clicked " + Hero + "/Btn_Close", "click " + Lifted + "Btn_Close", "wait 2");
        // The 器魂 tab reopened lists the guide's soul, and the panel has its one XFS_Toggle (no blank twin).
        seen = p.Type(xfs + "/0/des/desPrefab(Clone)/att1/val \"" + r.Qihun[10].Val[0] + "\"", "click UI Root/UI_Main_Panel(Clone)/Down/btn_Hero", "wait 2",
            "click " + Hero + "/XFS_Toggle", "wait 2", "screen") + p.Type("> wait 0.1", "wait 0.1");
        Assert.Single(seen.Split('\n'), l => l.TrimEnd() == Hero + "/XFS_Toggle");
        p.Server.Command("give hero15 10022 1");                     // a second level-10 weapon
        p.Server.Command("give hero15 11089 1");                     // a 2级魂石 (+2)
        p.Type(Pop + "/UseEquipBG_p/Two/OnPut", "click " + Hero + "/Equip_Toggle", "wait 1", "click " + Bag + "/3", "wait 1", "screen");
        p.Type("coefficientVal \"10%\"", "click " + Pop + "/UseEquipBG_p/Two/OnPut", "wait 1", "click " + Hero + "/XFS_Toggle", "wait 2", "screen");
        p.Type("确定吸附身上的武器吗", "click " + xfs + "/btn_attach", "wait 1", "screen");
        seen = p.Type(xfs + "/0/des/desPrefab(Clone)/att1 \"物理攻击:\"", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 3", "screen");
        Assert.DoesNotContain("Exception", seen);
        Assert.DoesNotContain(r.Items.Values, i => i.TypeId == 10022);  // the weapon went into level 10's soul
        Assert.Equal(10022, r.Qihun[10].TypeId);
        Assert.Contains(xfs + "/0/des/desPrefab(Clone)/att1/val \"" + r.Qihun[10].Val[0] + "\"", seen);   // the soul's own value
        p.Type(phy + (phyBefore + r.Qihun[10].Val[0] / 10) + "\"", "click " + Hero + "/Equip_Toggle", "wait 1", "screen");   // the hold's 10% of it
        p.Type("coefficientVal \"10%\"", "click " + Hero + "/XFS_Toggle", "wait 2", "screen");
        p.Type("addPanel/11089/NumLable \"x1\"", "click " + xfs + "/btn_add", "wait 1", "screen");
        p.Type("coefficientVal \"12%\"", "click " + xfs + "/addPanel/11089", "wait 1", "click " + xfs + "/addPanel/useBtn", "wait 2", "screen");
        p.Type("身上没有吸附药", "click " + xfs + "/addPanel", "wait 1", "click " + xfs + "/btn_add", "wait 1", "screen");   // the stone used up
    }

    [Fact]
    public void I8_ATaskAsksForShoesAndTheyAreHandedIn()
    {
        using var p = new Player();
        p.RegisterAndSignIn("hero18");
        GameServer.Role r = null;
        p.CreateAndEnter(setup: x => { r = x; r.MainTasks.Clear(); r.MainTasks.Add(10404); });   // 午初 asks for a pair of level-30 shoes
        const string give = "UI Root/UI_GiveWeapon_Panel(Clone)";
        p.Server.Command("give hero18 10263 1");                    // 渐无书: the task is met, the panel asks for it
        p.Type(give + "/content/22", "wait 3", "screen");            // the shoes, by their bag slot
        p.Type("未选择", "click " + give + "/btn_ok", "wait 1", "screen");
        p.Type("渐无书", "click " + give + "/content/22", "wait 1", "screen");
        string seen = p.Type("TaskNoticePanel(Clone)", "click " + give + "/btn_ok", "wait 3", "screen");
        Assert.DoesNotContain(give + "/content", seen);                 // closed
        Assert.DoesNotContain(r.Items.Values, i => i.TypeId == 10263);   // handed in
        Assert.Contains(r.Items.Values, i => i.TypeId == 11093);         // the reward's 武学残卷
        Assert.Contains((ushort)10404, r.DoneTasks);
    }

    [Fact]
    public void I4_EquipAWeaponAndUseAPotion()
    {
        using var p = InBag("hero14", 20, "10024 1", "11662 1");                                    // a level-30 weapon, a 20级装备礼盒
        p.Type(Pop + "/UseEquipBG_p/Two/OnPut", "click " + Bag + "/0", "wait 1", "screen");
        p.Type("Weapons/WearsEquip", "click " + Pop + "/UseEquipBG_p/Two/OnPut", "wait 1", "screen");
        p.Type("增加6点体力", "click " + Bag + "/1", "wait 1", "screen");
        string seen = p.Type(Bag + "/1/Num \"1\"", "click " + Pop + "/UseItemBG_p/UseBtn", "wait 1", "screen");
        Assert.Contains("Strength/lb_Content \"107/120\"", seen);
        p.Type("执徐", "click " + Bag + "/2", "wait 1", "screen");
        p.Type("等级不足", "click " + Pop + "/UseEquipBG_p/Two/OnPut", "wait 1", "screen");        // the role is level 20
        p.Type("20级装备礼包一套", "click UI_MsgBox(Clone)/ConfirmButton", "click " + Bag + "/3", "wait 1", "screen");
        seen = p.Type("范围(50-80)", "click " + Pop + "/UseItemBG_p/UseBtn", "wait 2", "click " + Bag + "/3", "wait 1", "screen");   // the box's hat 必弹
        var hat = p.Server.World.Find("hero14").Roles.Values.Single().Items.Values.Single(i => i.TypeId == 10202);
        seen += p.Type("HP/Value \"[ffffff]" + (700 + hat.Val[0]) + "\"", "click " + Pop + "/UseEquipBG_p/Two/OnPut", "wait 1", "screen");   // 200 and 25 a level
        Assert.DoesNotContain("Exception", seen);
    }

    [Fact]
    public void I2_LevelUpTheRoleAndASkillButNotWithoutTheExp()
    {
        using var p = new Player();
        p.RegisterAndSignIn("hero12");
        p.CreateAndEnter();
        p.Type("PlayerName_Label", "click UI Root/UI_Main_Panel(Clone)/Down/btn_Hero", "wait 2", "screen");
        p.Type("升级经验不够!!!", "click " + Hero + "/Content/AttributeAndEquip/Equipment_Panel/Exp/Upgrade_Button", "wait 1", "screen");
        p.Server.Command("give hero12 exp 620");      // 100 for level 2, 400 for level 3, 120 left
        p.Server.Command("give hero12 coins 250");
        p.Type("Exp/LV_Lab \"3\"", "wait 2", "screen");
        const string skills = Hero + "/Content/Skill_Panel";
        p.Type("Value_Coins \"200\"", "click " + Hero + "/Skill_Toggle", "wait 1", "click " + skills + "/SkillIcon_List/Skill1", "wait 1", "screen");
        p.Type("Skill1/LvSprite/LV_Label \"2\"", "click " + skills + "/Upgrade_Button", "wait 1", "screen");
        string seen = p.Type("你的金币不足", "click " + skills + "/Upgrade_Button", "wait 1", "screen");   // 50 coins left, 300 needed
        Assert.Contains("Data/Gold/lb_Content \"50\"", seen);
    }

    [Fact]
    public void I6_BreakDownEquipmentIntoOreButNotAFirstLevelPiece()
    {
        using var p = InBag("hero16", 1);
        p.Type("职　　业: 符医", "click " + Bag + "/0", "wait 1", "screen");
        p.Type("该物品不能被分解", "click " + Pop + "/UseEquipBG_p/Two/Split", "wait 1", "screen");     // the level-1 weapon
        p.Server.Command("give hero16 10022 1");                                                    // a level-10 weapon into slot 2
        p.Type("分水犀", "click UI_MsgBox(Clone)/ConfirmButton", "wait 1", "click " + Bag + "/2", "wait 1", "screen");
        p.Type("确定分解该物品吗", "click " + Pop + "/UseEquipBG_p/Two/Split", "wait 1", "screen");
        p.Type(Bag + "/2/Num \"2\"", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 1", "screen");   // two grade-2 ores
    }

    [Fact]
    public void I9_PutItemsInTheHomeWarehouseButAVaultNeedsItsVipLevel()
    {
        using var p = AtHome("hero19");
        const string w = "UI Root/UI_Warehouse_Panel(Clone)";
        p.Type(w + "/Right/RightScroll/RightGrid/item1/Num \"2\"", "tap 999 420", "wait 5", "screen");    // the house is the warehouse
        p.Type("增加6点体力", "click " + w + "/Right/RightScroll/RightGrid/item1", "wait 1", "screen");
        p.Type(w + "/Left/LeftScroll/LeftGrid/item0/Num \"2\"", "click " + Pop + "/UseItemBG_p/UseBtn", "wait 1", "screen");
        p.Type("VIP3开放", "click " + w + "/Left/Btn_Bank2", "wait 1", "screen");                        // a VIP 0 role has one vault
    }

    [Fact]
    public void I10_CompoundOreAtHomeButNotWithTooFewMaterials()
    {
        using var p = AtHome("hero20");
        const string c = "UI Root/UI_Compound_Panel(Clone)";
        p.Server.Command("give hero20 12001 7");
        p.Server.Command("give hero20 coins 500");
        p.Type("合成", "tap 1179 420", "wait 5", "screen");                                          // the living quarters' NPC
        p.Type("Right/NeedNum \"2\"", "click UI Root/UI_NPCTalk_Panel(Clone)/btn3", "wait 2", "screen");  // seven slag make two ores at most
        string seen = p.Type("Grid/12002/Num \"2\"", "click " + c + "/Right/Btn_Compound", "wait 3", "screen");
        Assert.Contains("Grid/12001/Num \"1\"", seen);
        Assert.Contains("Gold/lb_Content \"300\"", seen);
        p.Type("不合法的数量", "click " + c + "/Right/Btn_Compound", "wait 1", "screen");               // one slag left: nothing to make
    }

    [Fact]
    public void I11_PracticeAtHomeWithItsScrollsAndNoneLeftAsksForDiamonds()
    {
        using var p = AtHome("hero21");
        const string k = "UI Root/UI_KongFuStudy_Panel(Clone)/Content";
        p.Server.Command("give hero21 11093 1");
        p.Type("tapped 1200 200", "tap 1200 200");                                                      // walk right, the study comes into view
        string seen = p.Type("homeScene/Study/20609(Clone) @", "wait 3", "screen");
        p.Type(k + "/Cost/Val \"0/5\"", Player.Tap(seen, "homeScene/Study/20609(Clone)"), "wait 5", "screen");
        p.Type(k + "/Cost/Val \"1/5\"", "click " + k + "/Btn_Study", "wait 2", "screen");
        p.Type("材料不足,是否花费8元宝", "click " + k + "/Btn_Study", "wait 1", "screen");                 // four practices left at 2 diamonds
    }

    [Fact]
    public void I7_TheBlacksmithStrengthensASkillUpToTheWeaponsLevelRedrawsItRaisesItsQualityAndPassesItOn()
    {
        using var p = new Player();
        p.RegisterAndSignIn("hero27");
        p.Type("Lv.1", "click " + Player.Create + "/Job/FY/fy", "click " + Player.Create + "/Saizi/CreateBtn", "wait 5", "screen");
        var r = p.Server.World.AllRoles().Last();
        r.MapId = GameServer.MapId.Make(102, unchecked((byte)-10));   // last seen in the practice hall
        p.Server.Command("give hero27 10022 1");                     // a level-10 weapon
        p.Server.Command("give hero27 11351 1");                     // its FuncA scroll (one a ten levels)
        p.Server.Command("give hero27 12002 3");                     // two level-0 stones, one ore
        p.Server.Command("give hero27 coins 2000");
        var w = r.Items.Values.Single(i => i.TypeId == 10022);
        w.Attr[2] = (byte)dataDefine.ATTR_TYPE.FuncA; r.Diamond = 10;   // a first reset's diamonds
        w.Val[0] = 25; w.Val[1] = 12;                                // base attributes below their maximum: no extra strengthen
        p.Type("是否跳过序章", "click " + Player.Select + "/Right/EnterGame", "wait 5", "screen");
        string seen = p.Type("CityScene/20511(Clone) @", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 8", "screen");
        p.Type("铁匠", Player.Tap(seen, "CityScene/20511(Clone)"), "wait 4", "screen");
        const string st = "UI Root/UI_Blacksmith_Panel(Clone)/weaponSTPanel", q = "UI Root/UI_Blacksmith_Panel(Clone)/weaponQualityPanel";
        p.Type("UI_Blacksmith_Panel", "click UI Root/UI_NPCTalk_Panel(Clone)/btn2", "wait 2", "screen");
        p.Type(st + "/strongCountLabel \"(剩余4 次)\"", "click UI Root/UI_Blacksmith_Panel(Clone)/Menu/ST", "wait 1", "screen");
        seen = p.Type(st + "/strongCountLabel \"(剩余3 次)\"", "click " + st + "/strongBtn", "wait 3", "screen");
        Assert.Contains(st + "/weaponSkill(Clone)/stLvLabel \"max\"", seen);   // the skill's row: level 1 of 1
        Assert.Equal(1, w.Val[2]);
        p.Type("强化等级已满", "click " + st + "/strongBtn", "wait 1", "screen");   // a level-10 weapon's skills stop at 1
        p.Type("需要10元宝", "click UI_MsgBox(Clone)/ConfirmButton", "click " + st + "/refreshBtn", "wait 1", "screen");
        p.Type(st + "/refreshDiamondLabel \"20\"", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 3", "screen");
        Assert.Equal(0, r.Diamond);
        p.Type(q + "/m_things/val \"[ffffff]1/1[-]\"", "click UI Root/UI_Blacksmith_Panel(Clone)/Menu/Quality", "wait 1", "screen");
        p.Type(q + "/equips/item(Clone)/qualityLabel \"+1\"", "click " + q + "/btn_up", "wait 3", "screen");
        p.Type("金币不足", "click " + q + "/btn_up", "wait 1", "screen");                  // the next level wants 2000
        Assert.Equal(0, r.Coins);
        Assert.DoesNotContain(r.Items.Values, i => i.TypeId == 12002);   // the stones and ore spent
        p.Server.Command("give hero27 10022 1");                     // a second one, at +0, to inherit the +1
        var w2 = r.Items.Values.Single(i => i.TypeId == 10022 && i != w);
        p.Server.Command("give hero27 10022 1");                     // a third, at +0 with a strengthened skill
        var w3 = r.Items.Values.Single(i => i.TypeId == 10022 && i != w && i != w2);
        w3.Attr[2] = (byte)dataDefine.ATTR_TYPE.FuncA; w3.Val[2] = 1; p.Server.PushTo(r, GameServer.Replies.ItemPush(w3));
        const string inh = "UI Root/UI_Blacksmith_Panel(Clone)/weaponInheritPanel", row = inh + "/left_Panel/inheritItem(Clone)";
        var order = new[] { w, w2, w3 }.OrderBy(i => i.Slot).ToList();   // the rows go by slot
        int a = order.IndexOf(w) + 1, b = order.IndexOf(w2) + 1, c = order.IndexOf(w3) + 1;
        string Rows(string screen) => string.Join(" ", System.Text.RegularExpressions.Regex.Matches(screen, System.Text.RegularExpressions.Regex.Escape(row) + "/qualityLvLabel \"(.*?)\"").Select(m => m.Groups[1].Value));
        seen = p.Type(row, "click UI_MsgBox(Clone)/ConfirmButton", "wait 1", "click UI Root/UI_Blacksmith_Panel(Clone)/Menu/Inherit", "wait 1", "screen");
        Assert.Equal(string.Join(" ", order.Select(i => i == w ? "+1" : "+0")), Rows(seen));
        p.Type(inh + "/coinLabel \"[f60000]1000[-]\"", "click " + row + "#" + a, "wait 1", "screen");
        p.Type("[5ae76b]分水犀  +0[-]", "click " + row + "#" + c, "wait 1", "screen");                    // a target with a strengthened skill
        seen = p.Type("[ffffff]分水犀  +0[-]", "click " + row + "#" + b, "wait 1", "screen");             // then one with none: its star goes
        Assert.Single(seen.Substring(seen.LastIndexOf("> screen")).Split('\n'), l => l == inh + "/Right/attriItem(Clone)/starPic(Clone)");
        p.Type("铜钱不足", "click " + inh + "/inheritBtn", "wait 1", "screen");                             // 1000 coins for +1, none left
        p.Server.Command("give hero27 coins 1000");
        seen = p.Type(inh + "/qualityLabel\n", "wait 1", "click " + inh + "/inheritBtn", "wait 3", "screen");   // the choice cleared
        Assert.Equal(string.Join(" ", order.Select(i => i == w2 ? "+1" : "+0")), Rows(seen));
        Assert.Equal((0, 1, 0), ((int)w.Quality, (int)w2.Quality, r.Coins));
    }

    [Fact]
    public void I7_TheBlacksmithMakesAWeaponFromABookButNotWithoutTheCoins()
    {
        using var p = new Player();
        p.RegisterAndSignIn("hero17");
        string seen = p.CreateAndEnter(setup: r => r.MapId = GameServer.MapId.Make(102, unchecked((byte)-10)), expected: "CityScene/20511(Clone) @");   // last seen in the practice hall
        p.Server.Command("give hero17 11121 1");       // the book of 分水犀
        p.Server.Command("give hero17 11221 1");       // of the hat 有常
        p.Server.Command("give hero17 11101 1");       // of 受绳
        p.Server.Command("give hero17 12002 4");
        p.Server.Command("give hero17 coins 500");
        p.Type("铁匠", Player.Tap(seen, "CityScene/20511(Clone)"), "wait 4", "screen");
        const string make = "UI Root/UI_Blacksmith_Panel(Clone)/weaponMakePanel";
        p.Type(make + "/needItem(Clone)/numLabel \"[ffffff]4/2[-]\"", "click UI Root/UI_NPCTalk_Panel(Clone)/btn2", "wait 2", "screen");
        p.Type(make + "/needItem(Clone)/numLabel \"[ffffff]2/2[-]\"", "click " + make + "/makeBtn", "wait 3", "screen");   // the hat's book now
        p.Type("makeOkWeaponLabel \"", "click " + make + "/makeBtn", "wait 3", "screen");
        Assert.Contains(p.Server.World.Find("hero17").Roles.Values.Single().Items.Values, i => i.TypeId == 10201);   // 有常 made
        p.Type("铜钱不足", "click " + make + "/makeBtn", "wait 1", "screen");   // the third book, but 100 coins left of the 200 it needs
    }
}
