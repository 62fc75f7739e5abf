/*
 * Holds the full client-side state of one role as public fields: base stats, currencies, counters,
 * progress markers and collections for items, pets, mail, shops, friends, team setups and side
 * systems. The class has no behaviour of its own, and getRoleInfo adds the query and update
 * helpers on top of these fields. Every collection and nested object is created by a field
 * initializer, so none of them is null on a fresh instance unless a caller reassigns it.
 */
using UnityEngine;
using System.Collections.Generic;
using structDefine;
using dataDefine;
public class RoleInfo
{
	public playerAttr 				pAttr = new playerAttr ();
	public uint						playerid;//角色id
	public string					name;//姓名
	public SEX						sex;//性别
	public JOB						job;//职业
	public short					lv;//等级
	public int						exp;//经验
	public string					guildName;//行会
	public short 					attrPoint;//剩余属性点	
	public float					str;//力量
	public float					mag;//魔力
	public float					agi;//敏捷
	public float					vit;//体力
    public float                    feat;   //战功
	public float					lucky;//幸运


	public int 						coins;//钱
	public int						diamond;//钻石

	public byte						petCanHave;//可用宠物栏
	public byte 					weaponResetAttr;//武器属性重置锁定
	public ushort 					bossCount;//世界boss代次数

	public ushort					strengthCanBuyCnt;//可购买体力次数
	/// <summary>
	/// Raised by AddStrength, which caps it at GameData's maximum fatigue, and by the
	/// StrengthRecover coroutine; CheckStrength compares it against a per-gate cost.
	/// </summary>
	public short 					strength;//体力值
    /// <summary>
    /// Timestamp compared with Common.COM.getTimeStamp() in StrengthRecover; it is reset to the
    /// current time each time a recovery interval passes.
    /// </summary>
    public ulong                    fatigueUpdateTime;//疲劳恢复更新时间

	public short					practiceCount;//猜拳次数

	public byte						openChapter;//开启关卡
	public byte						openGate;//开启节数
	public long						eggMakeEndTime;//制作秘卷结束

    public int                      tradeCoins; //交易桌银币累计消费
    public float                    buyDiamond; //累计购买钻石

    public sportsInfo               sports = new sportsInfo();
    public List<tradeSelfItem> lsTsItem = new List<tradeSelfItem>();

    /// <summary>
    /// Keyed by player id; getRecmdFriend skips any player whose id is already a key here.
    /// </summary>
    public Dictionary<uint, playerInfo> dFriend = new Dictionary<uint, playerInfo>();
    public Dictionary<uint, playerInfo> dQueryFriend = new Dictionary<uint, playerInfo>();

	public leaveWork				work = new leaveWork ();//离线工作
	/// <summary>
	/// The team read by updateFatigue and by teamInfo.getMaxChapter/getMaxGate; singleTeamInfo and
	/// defTeamInfo are separate instances.
	/// </summary>
	public teamInfo					teamInfo = new teamInfo ();
	public teamInfo					singleTeamInfo = new teamInfo ();
	public teamInfo					defTeamInfo = new teamInfo ();
	public dayTask					dayTask = new dayTask ();
	public Task.TaskMgr				taskMgr = new Task.TaskMgr ();

	public MAPID					mapId;//当前地图id

    public signinData               signinInfo = new signinData();
	/// <summary>
	/// getSkillLvByIndex reads this with the indexer, so a skill id missing here makes that call
	/// throw.
	/// </summary>
	public Dictionary<ushort, short>	dSkillInfo = new Dictionary<ushort, short> ();//技能id->技能等级

    /// <summary>
    /// 妙计，所有药品原料、道具、材料,包括装备背包、角色身上装备（装备栏或包裹）
    /// </summary>
	public List<int>					lsTactical = new List<int> ();
	/// <summary>
	/// Keyed by slot number; the helpers split it by configured ranges (equipped below
	/// bagIndexBegin, then bag, warehouse and fashion ranges), so one dictionary holds every item
	/// location.
	/// </summary>
	public Dictionary<ushort, itemInfo>	dItem = new Dictionary<ushort, itemInfo> ();
    public Dictionary<uint, petInfo>	dPet = new Dictionary<uint, petInfo> ();//id->宠
	public Dictionary<uint, emailInfo>	dMail = new Dictionary<uint, emailInfo> ();
    public Dictionary<SHOP_TYPE, List<shopItemInfo>> dShop = new Dictionary<SHOP_TYPE, List<shopItemInfo>>();
    public Dictionary<NEWGUIDE_TYPE, byte> dNewGuideIndex = new Dictionary<NEWGUIDE_TYPE, byte>();

    public qihunInfo                        QihunInfo = new qihunInfo();
    public List<playerInfo> lsEmployInfo = new List<playerInfo>();

    public checkerboardInfo checkerboardInfo = new checkerboardInfo();

    public escortInfo escortInfo = new escortInfo();

    public List<bool> lsVIPBoxInfo = new List<bool>();
    public coinOrderInfo coinOrderInfo = new coinOrderInfo();
    public worldBossInfo worldBossInfo = new worldBossInfo();
}
