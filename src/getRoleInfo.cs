/*
 * Answers questions about the role's items, pets, skills, friends and fatigue by scanning the
 * collections inherited from RoleInfo. Slot ranges and limits come from the config returned by
 * GameData's _ldb, and GameData's checkInBag/checkInWareHouse decide which part of dItem a slot
 * belongs to. Several lookups return a freshly constructed empty object rather than null, so
 * chained reads such as itemCount.count stay valid. Fatigue is spent and regained through
 * CheckStrength, AddStrength and the StrengthRecover coroutine, and that coroutine reports each
 * point to the server through cmdAssign. Some members read or write GameData's _roleInfo instead
 * of this instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using dataDefine;
using structDefine;
using ldbDefine;
public class getRoleInfo : RoleInfo
{

	public getRoleInfo ()
	{
	
	}
	/// <summary>
	/// Returns null when nothing occupies the slot.
	/// </summary>
	public itemInfo getItemBySlot (ushort slot)
	{
		if (dItem.ContainsKey (slot))
		{
			return dItem [slot];
		}
		return null;
	}
	/// <summary>
	/// 背包中获取指定类型的可用物品
	/// </summary>
	public itemInfo getCanUseItemByType (ITEMTYPE eType)
	{
		// Scans every slot in dItem, not only the bag, and returns the first match in dictionary
		// order. Equipment counts only when its job equals the role's job and its required level
		// is at most the role's level; non-equipment of the type is returned at once.
		foreach (itemInfo item in dItem.Values)
		{
			if (item.iType == eType)
			{
				if (item.isEquip)
				{
					// Relies on every item flagged isEquip being an equipInfo instance, or the
					// cast throws.
					equipInfo equip = (equipInfo)item;
					if (equip.job == this.job && equip.lv <= this.lv)
					{
						return item;
					}
				}
				else
				{
					return item;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// 获取背包空格子数量
	/// </summary>
	public ushort getEmptyCnt ()
	{	
		// Only bag items are counted, since dItem also holds equipped, warehouse and fashion
		// slots; clamped at zero.
		int emptyCnt = Common.Singleton<GameData>.Instance._ldb.getConfigInfo ().maxBagCount - getBagItems ().Count;
		if (emptyCnt < 0)
			emptyCnt = 0;
		return (ushort)emptyCnt;
	}

	/// <summary>
	/// 获取背包可用空格的slot位置
	/// </summary>
	/// <returns>The none item slot.</returns>
	public ushort getBagEmptySlot ()
	{
		// Returns the lowest free slot in [bagIndexBegin, bagIndexBegin + maxBagCount), or 0 when
		// every slot is taken. For example, with begin 20 and count 3, slots 20 and 21 taken and
		// 22 free, the result is 22.
		ushort begin = Common.Singleton<GameData>.Instance._ldb.getConfigInfo ().bagIndexBegin;
		ushort end = (ushort)(begin + Common.Singleton<GameData>.Instance._ldb.getConfigInfo ().maxBagCount);
		ushort emptyIndex = 0;
		while (begin < end)
		{
			if (dItem.ContainsKey (begin))
			{
				++begin;
			}
			else
			{
				emptyIndex = begin;
				break;
			}
		}
		return emptyIndex;
	}
	/// <summary>
	/// 获取仓库可用空格的slot位置
	/// </summary>
	/// <returns>The none item slot.</returns>
	public ushort getWareHouseEmptySlot ()
	{
		// Each entry of lsVipLvOpenWareHouse that the VIP level reaches opens one block of 20
		// warehouse slots. For example, thresholds [0, 3, 6] and VIP 4 give level 2, so 40 usable
		// slots.
		ushort wareHouseLv = 0;//仓库等级
		short vipLv = Common.Singleton<GameData>.Instance.getVipLv ();
		for (int i=0; i < Common.Singleton<GameData>.Instance._ldb.getConfigInfo ().lsVipLvOpenWareHouse.Count; i++)
		{
			if (vipLv >= Common.Singleton<GameData>.Instance._ldb.getConfigInfo ().lsVipLvOpenWareHouse [i])
			{
				wareHouseLv += 1;
			}
		}
		ushort begin = Common.Singleton<GameData>.Instance._ldb.getConfigInfo ().wareHouseIndexBegin;
		ushort end = (ushort)(begin + wareHouseLv * (20));
		ushort emptyIndex = end;
		// Walks past occupied slots even beyond end, and stops at the first free one. If that free
		// slot is at or past end, it shows a message box and returns 0; otherwise it returns the
		// free slot.
		while (true)
		{
			if (dItem.ContainsKey (begin))
			{
				++begin;
			}
			else
			{
				if (begin >= end)
				{
					Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox ("仓库已满");
					return 0;
				}
				emptyIndex = begin;
				break;
			}
		}
		return emptyIndex;
	}
	/// <summary>
	/// 获取时装可用空格的slot位置
	/// </summary>
	/// <returns>The none item slot.</returns>
	public ushort getFashionEmptySlot ()
	{
		ushort begin = Common.Singleton<GameData>.Instance._ldb.getConfigInfo ().fashionIndexBegin;//时装使用slot位置不定
		// fashionMaxCount is used as the absolute upper slot number, not as a count added to
		// begin; 0 is returned when no slot below it is free.
		ushort end = Common.Singleton<GameData>.Instance._ldb.getConfigInfo ().fashionMaxCount;
		ushort emptyIndex = 0;
		while (begin < end)
		{
			if (dItem.ContainsKey (begin))
			{
				++begin;
			}
			else
			{
				emptyIndex = begin;
				break;
			}
		}
		return emptyIndex;
	}
	/// <summary>
	/// 装备栏中已装备的装备
	/// </summary>
	public List<equipInfo> getEquipedEquip ()
	{
		List<equipInfo> ls = new List<equipInfo> ();
		foreach (KeyValuePair<ushort,itemInfo> iter in dItem)
		{	
			// Any slot below bagIndexBegin is treated as equipped, and its value is cast to
			// equipInfo, so a plain itemInfo stored there makes the cast throw.
			if (iter.Key < Common.Singleton<GameData>.Instance._ldb.getConfigInfo ().bagIndexBegin)
			{
				ls.Add ((equipInfo)iter.Value);
			}
		}
		return ls;
	}
	/// <summary>
	/// 获取包裹内物品
	/// </summary>
	public List<itemInfo> getBagItems ()
	{
		List<itemInfo> ls = new List<itemInfo> ();
		foreach (KeyValuePair<ushort,itemInfo> kv in dItem)
		{
			if (Common.Singleton<GameData>.Instance.checkInBag (kv.Key))
				ls.Add (kv.Value);
		}
		return ls;
	}
	/// <summary>
	/// 获取仓库内物品
	/// </summary>
	public List<itemInfo> getWareHouseItems ()
	{
		List<itemInfo> ls = new List<itemInfo> ();
		foreach (KeyValuePair<ushort,itemInfo> kv in dItem)
		{
			if (Common.Singleton<GameData>.Instance.checkInWareHouse (kv.Key))
				ls.Add (kv.Value);
		}
		return ls;
	}
	/// <summary>
	/// 包裹中根据物品typeid获取物品
	/// </summary>
	public itemInfo getItemByTypeId (ushort typeId)
	{
		// Returns a new empty itemInfo, with count 0, instead of null when nothing matches.
		// getTreasureMap and checkCanSweep rely on that to read itemCount.count directly.
		itemInfo item = new itemInfo ();
		if (dItem.Count == 0)
		{
			return item;
		}
		foreach (KeyValuePair<ushort, itemInfo> kv in dItem)
		{
			// Checks the item's own slot field rather than the dictionary key, and stops at the
			// first bag item of that type, so stacks in other slots are not summed.
			if (Common.Singleton<GameData>.Instance.checkInBag (kv.Value.slot))
			{
				if (kv.Value.itemCount.typeId == typeId)
				{
					item = kv.Value;
					break;
				}
			}
		}
		return item;
	}
	/// <summary>
	/// 仓库中获取指定物品
	/// </summary>
	public itemInfo getWareHouseItemByTypeId (ushort typeId)
	{
		itemInfo item = new itemInfo ();
		if (dItem.Count == 0)
		{
			return item;
		}
		foreach (KeyValuePair<ushort, itemInfo> kv in dItem)
		{
			if (Common.Singleton<GameData>.Instance.checkInWareHouse (kv.Value.slot))
			{
				if (kv.Value.itemCount.typeId == typeId)
				{
					item = kv.Value;
					break;
				}
			}
		}
		return item;
	}
	/// <summary>
	/// 获取出战神兽
	/// </summary>
	public petInfo getFightPet ()
	{
		// Returns an empty petInfo when no pet has STATE_FIGHT; otherwise it returns the first
		// such pet in dictionary order.
		petInfo pet = new petInfo ();
		if (dPet.Count == 0)
		{
			return pet;
		}
		foreach (KeyValuePair<uint, petInfo> kv in dPet)
		{
			if (kv.Value.state == PETSTATE.STATE_FIGHT)
			{
				pet = kv.Value;
				break;
			}
		}
		return pet;
	}
	/// <summary>
	/// 获取玉玺星级（藏宝）
	/// </summary>
	public byte getTreasureMap (byte chapter)
	{
		byte ret = 0;
		// Looks up the chapter's item type in the bag through getItemByTypeId, then derives a
		// value from its count.
		ushort TypeId = Common.Singleton<GameData>.Instance.getTreasureTypeIdByChapter (chapter);
		itemInfo item = getItemByTypeId (TypeId);
		if (item.itemCount.count > 0)
		{
			// Maps count to 1..6 as (count³·5/2) mod 6 + 1, using int arithmetic. For example,
			// count 2 gives 8·5/2 = 20, and 20 mod 6 = 2, so the result is 3. A count of 0 or less
			// returns 0.
			ret = (byte)((item.itemCount.count * item.itemCount.count * item.itemCount.count * 5 / 2) % 6 + 1);
		}
		return ret;
	}
	/// <summary>
	/// 是否能扫荡
	/// </summary>
	/// <returns><c>true</c>, if can sweep was checked, <c>false</c> otherwise.</returns>
	public bool checkCanSweep ()
	{
		ushort TypeId = 11096;
		// True only when the bag holds at least one item of this fixed type id with a nonzero
		// count.
		return getItemByTypeId (TypeId).itemCount.count == 0 ? false : true;
	}
	/// <summary>
	/// 推荐指定数量的好友
	/// </summary>
	/// <param name="_num">Number.</param>
	public List<playerInfo> getRecmdFriend (int _num)
	{
		int begin = 0;
		int recmdNum, total;//比较数
		// total is the number of players to return, capped at the known player count; recmdNum
		// sizes the copy buffer as the larger of the two.
		if (_num <= Common.Singleton<GameData>.Instance._dPlayerInfo.Count)
		{
			total = _num;
			recmdNum = Common.Singleton<GameData>.Instance._dPlayerInfo.Count;
		}
		else
		{
			total = Common.Singleton<GameData>.Instance._dPlayerInfo.Count;
			recmdNum = _num;
		}
		//将字典中所有数据复制进一个数组
		playerInfo[] tempInfo = new playerInfo[recmdNum];
		Common.Singleton<GameData>.Instance._dPlayerInfo.Values.CopyTo (tempInfo, 0);
		//从数组中随机截取连续的50个元素
		int cpLen = 0;
		// Takes a window of at most 50 consecutive players. For example, with 120 known players,
		// begin is 70 and Random.Range(0, 70) picks a start from 0 to 69 (the int overload
		// excludes the upper bound). With 50 or fewer players, begin is 0 and the window starts at
		// 0.
		if (50 < Common.Singleton<GameData>.Instance._dPlayerInfo.Count)
		{
			begin = Common.Singleton<GameData>.Instance._dPlayerInfo.Count - 50;
			cpLen = 50;
		}
		else
		{
			begin = 0;
			cpLen = Common.Singleton<GameData>.Instance._dPlayerInfo.Count;
		}
		playerInfo[] dInfoArr = new playerInfo[cpLen];
		int randomBegin = UnityEngine.Random.Range (0, begin);
		System.Array.Copy (tempInfo, randomBegin, dInfoArr, 0, cpLen);
		//推荐好友
		List<playerInfo> recmdInfo = new List<playerInfo> ();
		foreach (playerInfo _pInfo in dInfoArr)
		{
			// Only online players who are neither this role nor an existing friend are
			// recommended; the loop stops as soon as total of them are found.
			if (_pInfo.isOnLine //在线玩家
			    	&& _pInfo.id != Common.Singleton<GameData>.Instance._roleInfo.playerid //不是自己
			    	&& !Common.Singleton<GameData>.Instance._roleInfo.dFriend.ContainsKey (_pInfo.id)) //不是好友
			{
				recmdInfo.Add (_pInfo);
			}
			//达到推荐数量就跳出循环
			if (recmdInfo.Count >= total)
			{
				break;
			}
		}
		return recmdInfo;
	}
	/// <summary>
	/// 根据材料类型，获取所有该类型的材料
	/// </summary>
	/// <returns>The by etype.</returns>
	/// <param name="type">Type.</param>
	public List<itemInfo> getMatByEtype (E_MATTYPE type)
	{
		meltingConfig c = Common.Singleton<GameData>.Instance._ldb.getMeltingConfig ();
		
		ushort beginTypeId = 0;
		ushort endTypeId = 0;
		// Bounds are inclusive typeId ranges from the melting config. An unlisted type leaves both
		// bounds at 0, so only typeId 0 would match. Only items in the bag are returned.
		switch (type)
		{
		case E_MATTYPE.STONE:
			beginTypeId = c.stone_Rang.begin_value;
			endTypeId = c.stone_Rang.end_value;
			break;
		case E_MATTYPE.HERBAL:
			beginTypeId = c.herbal_Rang.begin_value;
			endTypeId = c.herbal_Rang.end_value;
			break;
		case E_MATTYPE.FUR:
			beginTypeId = c.fur_Rang.begin_value;
			endTypeId = c.fur_Rang.end_value;
			break;
		}
		List<itemInfo> lsR = new List<itemInfo> ();
		foreach (KeyValuePair<ushort, itemInfo> kv in dItem)
		{
			if (kv.Value.itemCount.typeId >= beginTypeId && kv.Value.itemCount.typeId <= endTypeId
			    	&& Common.Singleton<GameData>.Instance.checkInBag (kv.Value.slot))
			{
				lsR.Add (kv.Value);
			}
		}
		return lsR;
	}

	/// <summary>
	/// 获取最高的技能等级
	/// </summary>
	/// <returns>The highest skill lv.</returns>
	public short getHighestSkillLv ()
	{
		// Starts at 0, so an empty skill table, or one holding only negative levels, returns 0.
		short highestLv = 0;
		foreach (short lv in dSkillInfo.Values)
		{
			if (lv > highestLv)
			{
				highestLv = lv;
			}
		}
		return highestLv;
	}

	/// <summary>
	/// 根据对应的技能位置获取对应技能的等级
	/// </summary>
	public short getSkillLvByIndex (byte index)
	{
		// Maps the job and position to a skill id through GameData, then indexes dSkillInfo
		// directly; an unlearned skill throws KeyNotFoundException.
		ushort skillId = Common.Singleton<GameData>.Instance.getSkillId (this.job, index);
		return dSkillInfo [skillId];
	}
	/// <summary>
	/// 创造pActorInfo
	/// </summary>
	/// <returns>The play level info.</returns>
	public playerInfo createPinfo ()
	{
		// Builds a playerInfo snapshot of this role for display and exchange, marked online with
		// offLineTime 0. VIP level comes from GameData, and appearance comes from fixed equipment
		// slots.
		playerInfo _pInfo = new playerInfo ();
		
		_pInfo.id = this.playerid;
		_pInfo.vipLv = Common.Singleton<GameData>.Instance.getVipLv ();
		_pInfo.isOnLine = true;
		_pInfo.offLineTime = 0;
		_pInfo.job = this.job;
		_pInfo.sex = this.sex;
		_pInfo.lv = this.lv;
		//武器发亮状态
		if (this.dItem.ContainsKey (1) && this.dItem [1] != null && this.dItem [1].isEquip == true)
		{
			equipInfo _weapon = (equipInfo)this.dItem [1];
			_pInfo.wLight = _weapon.getWeaponLight ();
			_pInfo.weapon = this.dItem [1].itemCount.typeId;
		}
		//时装
		if (this.dItem.ContainsKey (7) && this.dItem [7] != null)
		{
			_pInfo.ornament = this.dItem [7].itemCount.typeId;
		}
		//头饰
		if (this.dItem.ContainsKey (8) && this.dItem [8] != null)
		{
			_pInfo.fashion = this.dItem [8].itemCount.typeId;
		}
		_pInfo.name = this.name;
		_pInfo.fightVal = this.pAttr.fightVal;
		_pInfo.maxScore = this.sports.maxScore;
		_pInfo.curScore = this.sports.curScore;
		_pInfo.mapId = mapId;
		return _pInfo;
	}
	/// <summary>
	/// True as soon as some item below the warehouse range is either an itITEM1 in the bag or a
	/// weapon-type equipment whose required level is 10 or more.
	/// </summary>
	public bool checkShow20511 ()
	{
		foreach (KeyValuePair<ushort,itemInfo> kv in dItem)
		{
			if (kv.Value.slot < Common.Singleton<GameData>.Instance._ldb.getConfigInfo ().wareHouseIndexBegin)
			{
				if (kv.Value.iType == ITEMTYPE.itITEM1 && Common.Singleton<GameData>.Instance.checkInBag (kv.Value.slot))
					return true;
                if (kv.Value.isEquip)
                {
                    equipInfo equip = (equipInfo)kv.Value;
                    if (equip.iType == ITEMTYPE.itWEAPON && equip.lv >= 10)
                        return true;
                }
			}
		}
		return false;
	}
    public bool CheckStrength(MAPID mapId)
    {
        ldbDefine.CONFIG_INFO ci = Common.Singleton<GameData>.Instance._ldb.getConfigInfo();
        int needStrength = 0;
        // Gates 6 and 7 each use their own configured cost, and every other gate uses
        // gateNeedFatigue.
        switch (mapId.gate)
        {
            case 6:
                needStrength = ci.smallBossNeedFatigue;
                break;
            case 7:
                needStrength = ci.bossNeedFatigue;
                break;
            default:
                needStrength = ci.gateNeedFatigue;
                break;
        }

        return strength >= needStrength;
    }
    public void AddStrength(short num)
    {
        // Only the upper bound is enforced; a negative num is added as is, with no lower limit.
        strength += num;
        if (strength > Common.Singleton<GameData>.Instance.getSelfMaxFatigue())
        {
            strength = (short)Common.Singleton<GameData>.Instance.getSelfMaxFatigue();
        }
    }
    /// <summary>
    /// Unity coroutine that runs once per frame. Each time fatigueUpdataTime seconds have passed
    /// since fatigueUpdateTime, it resets that timestamp, adds one point, and sends fc_strengthAdd
    /// with the new value. It ends when strength reaches the maximum, including when it is already
    /// full at an interval boundary.
    /// </summary>
    public IEnumerator StrengthRecover()
    {
        while (true)
        {
            if (Common.COM.getTimeStamp() - Common.Singleton<GameData>.Instance._roleInfo.fatigueUpdateTime >= (ulong)Common.Singleton<GameData>.Instance._ldb.getConfigInfo().fatigueUpdataTime)
            {
                // The timestamp is reset before the full check, so the next interval is always
                // measured from now.
                Common.Singleton<GameData>.Instance._roleInfo.fatigueUpdateTime = Common.COM.getTimeStamp();
                if (strength >= Common.Singleton<GameData>.Instance.getSelfMaxFatigue())
                {
                    break;
                }
                Common.Singleton<GameData>.Instance._roleInfo.AddStrength(1);
                Common.Singleton<cmdAssign>.Instance.sendCmd(cmdAssign.CMD.fc_strengthAdd, new object[] { strength });
                if (strength >= Common.Singleton<GameData>.Instance.getSelfMaxFatigue())
                {
                    break;
                }
            }
            yield return null;
        }
    }
	/// <summary>
	/// 更新雇佣者的状态
	/// </summary>
	public void updateFatigue (uint playerid, ushort fatigue, bool isOnline)
	{
		// Every team entry with this object id is updated, not just the first.
		for (int i = 0; i < teamInfo.lsPlayerInfo.Count; i++)
		{
			if (teamInfo.lsPlayerInfo [i].objId == playerid)
            {
				teamInfo.pInfo info = teamInfo.lsPlayerInfo [i];
				info.vit = fatigue;
				info.onLine = isOnline;
				// pInfo is a struct, so info is a copy; writing it back into the list is what
				// makes the change stick.
				teamInfo.lsPlayerInfo [i] = info;
			}
		}
	}

    /// <summary>
    /// 更新宠物出战状态
    /// </summary>
    public void updatePetFightState(uint id, PETSTATE state)
    {
        foreach (KeyValuePair<uint, petInfo> kv in this.dPet)
        {
            // Resets every pet to STATE_NOFIGHT first, so after the loop only pets whose id
            // matches carry the given state.
            kv.Value.state = PETSTATE.STATE_NOFIGHT;
            if (kv.Value.id == id)
            {
                kv.Value.state = state;
            }
        }
    }
	/// <summary>
	/// 根据类型获取玩家的属性
	/// </summary>
	/// <returns>The ATTR value by type.</returns>
	/// <param name="type">Type.</param>
	public float get1AttrValByType (ATTR_TYPE type)
	{
		// Reads from GameData's _roleInfo rather than this instance; a type outside the six
		// handled ones returns 0.
		float val = 0;
		switch (type)
		{
		case ATTR_TYPE.Str:
			val = Common.Singleton<GameData>.Instance._roleInfo.str;
			break;
		case ATTR_TYPE.Mag:
			val = Common.Singleton<GameData>.Instance._roleInfo.mag;
			break;
		case ATTR_TYPE.Agi:
			val = Common.Singleton<GameData>.Instance._roleInfo.agi;
			break;
		case ATTR_TYPE.Vit:
			val = Common.Singleton<GameData>.Instance._roleInfo.vit;
			break;
		case ATTR_TYPE.Feat:
			val = Common.Singleton<GameData>.Instance._roleInfo.feat;
			break;
		case ATTR_TYPE.Lucky:
			val = Common.Singleton<GameData>.Instance._roleInfo.lucky;
			break;
		}
		return val;
	}
	public void updateRole1Attr (ATTR_TYPE type, float val)
	{
		// Writes to GameData's _roleInfo rather than this instance; an unhandled type changes
		// nothing.
		switch (type)
		{
		case ATTR_TYPE.Str:
			Common.Singleton<GameData>.Instance._roleInfo.str = val;
			break;
		case ATTR_TYPE.Mag:
			Common.Singleton<GameData>.Instance._roleInfo.mag = val;
			break;
		case ATTR_TYPE.Agi:
			Common.Singleton<GameData>.Instance._roleInfo.agi = val;
			break;
		case ATTR_TYPE.Vit:
			Common.Singleton<GameData>.Instance._roleInfo.vit = val;
			break;
		case ATTR_TYPE.Feat:
			Common.Singleton<GameData>.Instance._roleInfo.feat = val;
			break;
		case ATTR_TYPE.Lucky:
			Common.Singleton<GameData>.Instance._roleInfo.lucky = val;
			break;
		}
	}

}
