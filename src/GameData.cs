using System.Collections.Generic;
using UnityEngine;
using dataDefine;
using structDefine;
using ldbDefine;

/// <summary>
/// The session's shared state (account, current role, caches of other players, trade and item
/// records, rankings, login data) and the rules worked out from that state and the LDB tables.
/// Level tables (vipExp, petExp, tacticalExp, roleExp, weaponLearnConfig) are read the same way:
/// entry lv is what leaves level lv, and a level is the count of thresholds reached.
/// </summary>
public class GameData : Common.Singleton<GameData>
{
	public getRoleInfo						_roleInfo = new getRoleInfo ();
	public ldbJson							_ldb = new ldbJson ();
	public AccountInfo						_account = new AccountInfo ();
	public Font								_font2;

	public Dictionary<uint, playerInfo>		_dPlayerInfo = new Dictionary<uint, playerInfo> ();//其他玩家
	public Dictionary<uint, tradeItemInfo>	_dTiInfo = new Dictionary<uint, tradeItemInfo> ();//交易物品
	public Dictionary<uint, itemInfo>		_dTmpItem = new Dictionary<uint, itemInfo> ();//物品id->物品
	public Dictionary<uint, rankInfo.pvInfo>	_dFightValRank = new Dictionary<uint, rankInfo.pvInfo> ();
	public Dictionary<uint, rankInfo.pvInfo>	_dLevelRank = new Dictionary<uint, rankInfo.pvInfo> ();
	public Dictionary<uint, rankInfo.pvInfo>	_dSportRank = new Dictionary<uint, rankInfo.pvInfo> ();

	public string							_token;
	public string							_notice;
	public string							_areaInfo;
	public string							_ip;
	public ushort							_port;
	public uint								_lastSelectRole;
	public long								_serverTime;//服务器时间戳
	public int								_startTime;//收到服务器时间时的本地秒数
	public bool								isFirstLogin = true;

	/// <summary>
	/// 切换角色前清空上个角色的数据和本次会话的缓存; the old task manager's handlers are removed.
	/// </summary>
	public void ClearCache ()
	{
		_roleInfo.taskMgr.UnRegister ();
		_roleInfo = new getRoleInfo ();
		_dPlayerInfo = new Dictionary<uint, playerInfo> ();
		_dTiInfo = new Dictionary<uint, tradeItemInfo> ();
		_dTmpItem = new Dictionary<uint, itemInfo> ();
		_dFightValRank = new Dictionary<uint, rankInfo.pvInfo> ();
		_dLevelRank = new Dictionary<uint, rankInfo.pvInfo> ();
		_dSportRank = new Dictionary<uint, rankInfo.pvInfo> ();
	}

	static int lvByExp (List<int> ls, long exp)
	{
		int lv = 0;
		while (lv < ls.Count && ls [lv] <= exp)
			++lv;
		return lv;
	}

	static int needByLv (List<int> ls, int lv)
	{
		return ls.Count == 0 ? 0 : ls [System.Math.Clamp (lv, 0, ls.Count - 1)];
	}

	#region 格子 (slot ranges from configInfo, as getRoleInfo fills them)
	public bool checkOnPut (ushort slot)
	{
		return slot > 0 && slot < _ldb.getConfigInfo ().bagIndexBegin;
	}
	public bool checkInBag (ushort slot)
	{
		CONFIG_INFO ci = _ldb.getConfigInfo ();
		return slot >= ci.bagIndexBegin && slot < ci.bagIndexBegin + ci.maxBagCount;
	}
	public bool checkInWareHouse (ushort slot)
	{
		CONFIG_INFO ci = _ldb.getConfigInfo ();
		return slot >= ci.wareHouseIndexBegin && slot < ci.wareHouseIndexBegin + ci.maxWareHouseCount;
	}
	public bool checkInFashion (ushort slot)
	{
		// fashionMaxCount is the end slot itself, as in getFashionEmptySlot.
		CONFIG_INFO ci = _ldb.getConfigInfo ();
		return slot >= ci.fashionIndexBegin && slot < ci.fashionMaxCount;
	}
	#endregion

	#region 物品
	public ITEMTYPE getITypeByTypeId (ushort typeId)
	{
		ITEM_DES des = _ldb.getItemDes (typeId);
		return des == null ? ITEMTYPE.itNONE : des.eType;
	}
	/// <summary>
	/// 可穿戴的物品类型 (itWEAPON..itFASHION) 是装备.
	/// </summary>
	public bool IsEquip (ushort typeId)
	{
		ITEMTYPE t = getITypeByTypeId (typeId);
		return t >= ITEMTYPE.itWEAPON && t <= ITEMTYPE.itFASHION;
	}
	/// <summary>
	/// 品质框: the same frames the panels load for white, green, blue and purple.
	/// </summary>
	public string getFrameName (ITEM_COLOR color)
	{
		switch (color) {
		case ITEM_COLOR.COLOR_GREEN: return "itemkuang3";
		case ITEM_COLOR.COLOR_BLUE: return "itemkuang4";
		case ITEM_COLOR.COLOR_PURPLE: return "itemkuang5";
		default: return "itemkuang7";
		}
	}
	/// <summary>
	/// NGUI colour tag opening a name in the item's quality colour; the caller closes it with [-].
	/// Same colours as config's green/blue/purple helpers.
	/// </summary>
	public string getItemColor (ITEM_COLOR color)
	{
		switch (color) {
		case ITEM_COLOR.COLOR_GREEN: return "[5ae76b]";
		case ITEM_COLOR.COLOR_BLUE: return "[4285a4]";
		case ITEM_COLOR.COLOR_PURPLE: return "[834a96]";
		default: return "[ffffff]";
		}
	}
	public int getEggCount ()
	{
		int cnt = 0;
		foreach (itemInfo item in _roleInfo.dItem.Values)
			if (item.iType == ITEMTYPE.itITEM8 && checkInBag (item.slot))
				++cnt;
		return cnt;
	}
	/// <summary>
	/// 藏宝图: chapter n uses the n-th map after TREASURE1.
	/// </summary>
	public ushort getTreasureTypeIdByChapter (byte chapter)
	{
		return (ushort)((ushort)ITEM_NUMBER.TREASURE1 + chapter - 1);
	}
	/// <summary>
	/// 合成目标: the meltingConfig entry of the material.
	/// </summary>
	public ushort getCompoundTypeId (ushort typeId)
	{
		return _ldb.getMeltingItem (typeId).toItem;
	}
	#endregion

	#region 职业、技能
	/// <summary>
	/// 角色模型/头像 typeId: 20001..20004 for JJ, FY, SR, YH.
	/// </summary>
	public ushort JobToTypeId (JOB job)
	{
		return (ushort)(20000 + (byte)job);
	}
	public string GetJobName (JOB job)
	{
		return _ldb.getJobName (JobToTypeId (job));
	}
	/// <summary>
	/// index is the 1-based skill slot in the job's list (JobSkills); 0 when there is none.
	/// </summary>
	public ushort getSkillId (JOB job, int index)
	{
		List<ushort> ls = _ldb.getJobSkills (job);
		return (ls != null && index >= 1 && index <= ls.Count) ? ls [index - 1] : (ushort)0;
	}
	/// <summary>
	/// roleSkillConfig: per skill id, entry lv is the cost of raising the skill from lv.
	/// </summary>
	public void getRoleSkillUpNeedExpAndCoins (ushort skillId, short lv, ref int coins, ref int exp)
	{
		coins = 0;
		exp = 0;
		List<roleSkillStruct> ls;
		if (!_ldb.getRoleSkillExpAndCoin ().TryGetValue (skillId.ToString (), out ls) || ls.Count == 0)
			return;
		roleSkillStruct s = ls [System.Math.Clamp (lv, 0, ls.Count - 1)];
		coins = s.needCoins;
		exp = s.needExp;
	}
	/// <summary>
	/// 武学修炼等级: needItem.count of each entry is the total practice count that completes it.
	/// </summary>
	public short getWeaponLearnLv (long practiceCount)
	{
		List<weaponLearnConfig.weaponLearn> ls = _ldb.getWeaponLearnConfig ().lsWeapinLearnConfig;
		int lv = 0;
		while (lv < ls.Count && ls [lv].needItem.count <= practiceCount)
			++lv;
		byte max = _ldb.getConfigInfo ().weaponLearnMaxLv;
		return (short)(max > 0 && lv > max ? max : lv);
	}
	/// <summary>
	/// 心法等级 from its exp; capped one below the table end, whose entry callers show as the next
	/// threshold.
	/// </summary>
	public byte getTacticalLvByExp (int exp)
	{
		List<int> ls = _ldb.getTacticalExp ();
		return (byte)System.Math.Min (lvByExp (ls, exp), System.Math.Max (ls.Count - 1, 0));
	}
	#endregion

	#region 等级、VIP
	/// <summary>
	/// roleExp: exp is counted within the level, entry lv is what level lv needs.
	/// </summary>
	public int getLvUpNeedExp (int lv)
	{
		return needByLv (_ldb.getRoleExp (), lv);
	}
	/// <summary>
	/// vipExp holds the total VIP exp of levels 1..roleMaxVIPLv; the server's tier (tmpVipLv)
	/// counts until tmpVipTime.
	/// </summary>
	public short getVipLv ()
	{
		int lv = lvByExp (_ldb.getVipExp (), _account.vipExp);
		if (_account.tmpVipLv > lv && _account.tmpVipTime > Common.COM.getTimeStamp ())
			lv = _account.tmpVipLv;
		short max = _ldb.getConfigInfo ().roleMaxVIPLv;
		return (short)(max > 0 && lv > max ? max : lv);
	}
	public int getVipNextLvNeedExp (int vipLv)
	{
		return needByLv (_ldb.getVipExp (), vipLv);
	}
	/// <summary>
	/// petExp holds total exp; entry 0 is where level 1 starts.
	/// </summary>
	public byte getPetLv (int exp)
	{
		int lv = lvByExp (_ldb.getPetExp (), exp);
		short max = _ldb.getConfigInfo ().petMaxLv;
		return (byte)(max > 0 && lv > max ? max : lv);
	}
	public int getPetNextLvNeedExp (int lv)
	{
		return needByLv (_ldb.getPetExp (), lv);
	}
	#endregion

	#region 体力
	public int getSelfMaxFatigue ()
	{
		return getMaxFatigue (_roleInfo.lv, getVipLv ());
	}
	/// <summary>
	/// No table holds the cap: chosen as 100, plus one per level and ten per VIP level.
	/// </summary>
	public int getMaxFatigue (short lv, int vipLv)
	{
		return 100 + lv + 10 * vipLv;
	}
	/// <summary>
	/// 雇佣者体力 costs what buying one's own fatigue costs.
	/// </summary>
	public int getEmployerVit ()
	{
		return _ldb.getConfigInfo ().buyFatigueNeedDiamond;
	}
	#endregion

	#region 宠物
	/// <summary>
	/// Four slots are open; each lsTakePetCountNeedVip level reached opens one more.
	/// </summary>
	public int getMaxPetCount ()
	{
		int cnt = 4;
		short vipLv = getVipLv ();
		foreach (int need in _ldb.getConfigInfo ().lsTakePetCountNeedVip)
			if (vipLv >= need)
				++cnt;
		return cnt;
	}
	// No table gives the next four pet rules; each is the plainest count that grows with its input.
	public short getPetStarLvNeedItemCount (int star)
	{
		return (short)(star + 1);
	}
	public int getMaxAptitudeUseCount (int star)
	{
		return star + 1;
	}
	public int getPetJingPo (byte lv)
	{
		return lv / 10 + 1;
	}
	/// <summary>
	/// Slot 0 is the active skill, 1..5 the passive ones.
	/// </summary>
	public int getPetSkillUnLockSlotNeedDiamond (int skillIndex)
	{
		return 100 * (skillIndex + 1);
	}
	/// <summary>
	/// 遗忘技能: one of the configured item.
	/// </summary>
	public void getForgetPetSkillNeedItem (ref ushort typeId, ref short num)
	{
		typeId = _ldb.getConfigInfo ().delPetSkillNeedItem;
		num = 1;
	}
	/// <summary>
	/// 孵化加速: one diamond per started ten minutes left.
	/// </summary>
	public int getDiamondByEndTime (long endTime)
	{
		long left = endTime - (long)Common.COM.getTimeStamp ();
		return left <= 0 ? 0 : (int)((left + 599) / 600);
	}
	#endregion

	#region 装备
	/// <summary>
	/// Both quality costs are strengthenNeedCoins per quality level.
	/// </summary>
	public int getEquipQualityUpNeedCoins (byte toLv)
	{
		return _ldb.getConfigInfo ().strengthenNeedCoins * toLv;
	}
	public int getEquipQualityMoveToNeedCoins (byte qualityLv)
	{
		return _ldb.getConfigInfo ().strengthenNeedCoins * qualityLv;
	}
	/// <summary>
	/// 洗练: ten diamonds, ten more for each reset already made today.
	/// </summary>
	public int getResetWeaponNeedDiamond (int resetCount)
	{
		return 10 * (resetCount + 1);
	}
	/// <summary>
	/// Strengthens left: each of the two strengthen attributes may reach lv/10 + 1 (one past the
	/// light level of getWeaponLight); a base attribute at its maximum allows one more.
	/// </summary>
	public int getWeaponStrongCount (short lv, bool haveMax, short intensify)
	{
		return 2 * (lv / 10 + 1) + (haveMax ? 1 : 0) - intensify;
	}
	#endregion

	#region 属性
	/// <summary>
	/// 二级属性 from the primary ones, with the formulas Adjust_Panel shows; hit, dodge and health
	/// start at 0 and come from growth and equipment.
	/// </summary>
	public Dictionary<ATTR_TYPE, int> getTwoAttr (tagOneAttr oa)
	{
		return new Dictionary<ATTR_TYPE, int> () {
			{ ATTR_TYPE.ATTR_DEMO_HEALTH, 0 },
			{ ATTR_TYPE.ATTR_PHY_ATTACK, (int)(oa.str * 5.5 + oa.agi * 2) },
			{ ATTR_TYPE.ATTR_DEMO_DEFENSE, (int)(oa.vit * 2.8 + oa.agi * 1.85 + oa.str * 0.5) },
			{ ATTR_TYPE.ATTR_DEMO_MAGIC, (int)(oa.mag * 5.5) },
			{ ATTR_TYPE.ATTR_DEMO_MAGIC_DEFENSE, (int)(oa.mag * 0.5 + oa.feat * 0.6 + oa.lucky * 0.85) },
			{ ATTR_TYPE.ATTR_DEMO_DODGE, 0 },
			{ ATTR_TYPE.ATTR_DEMO_ACCURALCY, 0 },
			{ ATTR_TYPE.ATTR_DEMO_MOVE_SPEED, (int)(oa.agi * 0.25) },
			{ ATTR_TYPE.ATTR_DEMO_CRIT_DAMAGE, (int)(oa.feat * 17 + oa.lucky * 15) },
			{ ATTR_TYPE.ATTR_DEMO_CRIT, (int)(oa.feat * 0.3 + oa.lucky * 0.6) },
		};
	}
	/// <summary>
	/// 暴击率 (%) from a crit rating; chosen to fall off with level: val*100/(val + 100*lv).
	/// </summary>
	public int getBaojiValue (float val, short lv)
	{
		return val <= 0 ? 0 : (int)(val * 100f / (val + 100f * System.Math.Max (1, (int)lv)));
	}
	#endregion

	#region 玩法次数
	/// <summary>
	/// ResetChallengeCount, one more at or above the tower's vipLvReset.
	/// </summary>
	public int getTowerResetCount ()
	{
		int cnt = _ldb.getConfigInfo ().ResetChallengeCount;
		int vip = _ldb.getMonsterTowerDic.vipLvReset;
		return (vip > 0 && getVipLv () >= vip) ? cnt + 1 : cnt;
	}
	/// <summary>
	/// 每天可以劫镖6次 (the escort rules text).
	/// </summary>
	public int getMaxPlunderDartCount ()
	{
		return 6;
	}
	/// <summary>
	/// 寄卖组数: lsCoinsOrderCount at the VIP level (its first entry below VIP 1).
	/// </summary>
	public ushort getMaxCoinSellCount ()
	{
		List<short> ls = _ldb.getConfigInfo ().lsCoinsOrderCount;
		return ls.Count == 0 ? (ushort)0 : (ushort)ls [System.Math.Clamp (getVipLv () - 1, 0, ls.Count - 1)];
	}
	/// <summary>
	/// Diamonds per lot of a coin order: one, so an order's ratio is its coins per diamond.
	/// </summary>
	public int getEarningsOfCoins ()
	{
		return 1;
	}
	#endregion

	/// <summary>
	/// 登录服务器的错误码 through the errorString table (keyed by ERROR names); the bare code when it
	/// has no text.
	/// </summary>
	public string loginErrorToString (int errcode)
	{
		string s = (errcode >= 0 && errcode <= byte.MaxValue) ? _ldb.getErrorString ((ERROR)errcode) : null;
		return s ?? errcode.ToString ();
	}
}
