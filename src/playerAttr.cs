/*
 * Builds a role's secondary attribute totals and a combat-power score from the shared GameData
 * singleton. resetAttr drives the whole pass: it starts from the role's six primary stats, adds
 * primary stats from equipped items, has GameData.getTwoAttr turn them into a fresh dAttr, then
 * adds equipment secondary stats, skill and qihun bonuses, level growth and weapon-learning
 * bonuses before scoring. The order matters because the conversion replaces dAttr outright and the
 * score reads the finished dictionary. Both results hold only after resetAttr has run against
 * current role data.
 */
using UnityEngine;
using System.Collections.Generic;
using structDefine;
using dataDefine;
using Common;

public class playerAttr
{
	/// <summary>
	/// Secondary attribute totals by type. resetAttr swaps in the dictionary returned by
	/// getTwoAttr, so references taken to the old instance stop seeing updates.
	/// </summary>
	public Dictionary<ATTR_TYPE, int> dAttr = new Dictionary<ATTR_TYPE, int> ();

	// 战力计算要用到
	public byte power;
	public structDefine.equipInfo weapon;
	/// <summary>
	/// Combat-power score; it is accumulated in setRoleFightVal and then divided by 10, so it only
	/// has meaning right after resetAttr.
	/// </summary>
	public int fightVal;

	public playerAttr ()
	{
	}

	/// <summary>
	/// Recomputes everything from scratch; fightVal must be zeroed here because setRoleFightVal
	/// only adds to it.
	/// </summary>
	public void resetAttr ()
	{
		dAttr.Clear ();
		power = 0;
		weapon = null;
		fightVal = 0;

		// Equipment primary stats are merged before conversion so they feed into the secondary
		// values getTwoAttr derives from them.
		tagOneAttr oa = getOneAttr ();
		getEquipOneAttr (ref oa);

		// This replaces the dictionary that was just cleared; every later step adds onto the
		// converted result.
		dAttr = Singleton<GameData>.Instance.getTwoAttr (oa);
		// The field is passed by ref, so adds made inside land directly in this instance's dAttr.
		getEquipTwoAttr (ref dAttr);

		// Growth and weapon-learning use the indexer with +=, which reads the current value first,
		// so each key they touch must already exist by now or a KeyNotFoundException is thrown.
		gettwoAttrByGrow ();
		getTwoAttrByKungFu ();
		// Scoring runs last because it reads the completed dAttr.
		setRoleFightVal ();
	}

	/// <summary>
	/// Copies the role's own six primary stats into a new tagOneAttr, before any equipment is
	/// added.
	/// </summary>
	public tagOneAttr getOneAttr ()
	{
		return new tagOneAttr () {
			vit = Singleton<GameData>.Instance._roleInfo.vit,
			mag = Singleton<GameData>.Instance._roleInfo.mag,
			str = Singleton<GameData>.Instance._roleInfo.str,
			agi = Singleton<GameData>.Instance._roleInfo.agi,
			feat = Singleton<GameData>.Instance._roleInfo.feat,
			lucky = Singleton<GameData>.Instance._roleInfo.lucky,
		};
	}

	/// <summary>
	/// Adds level growth per attribute as lv * grow + base, truncated toward zero by the int cast.
	/// Example: lv 10, grow phy 2.5, base phy 30 gives 10 * 2.5 + 30 = 55 added to physical attack.
	/// </summary>
	private void gettwoAttrByGrow ()
	{
		int lv = Singleton<GameData>.Instance._roleInfo.lv;
		string job = Singleton<GameData>.Instance._roleInfo.job.ToString ();
		role2AttrBaseValue oa = Singleton<GameData>.Instance._ldb.getRole2BaseValue;
		// The growth table is keyed by the job value's string form; a job with no entry makes this
		// lookup throw.
		role2AttrGrow oaGrows = Singleton<GameData>.Instance._ldb.getRole2AttrGrow [job];

		dAttr [ATTR_TYPE.ATTR_PHY_ATTACK] += (int)(lv * oaGrows.phy + oa.phy);
		dAttr [ATTR_TYPE.ATTR_DEMO_DEFENSE] += (int)(lv * oaGrows.phydefence + oa.phydefence);
		dAttr [ATTR_TYPE.ATTR_DEMO_MAGIC] += (int)(lv * oaGrows.magic + oa.magic);
		dAttr [ATTR_TYPE.ATTR_DEMO_MAGIC_DEFENSE] += (int)(lv * oaGrows.magicDefence + oa.magicDefence);
		dAttr [ATTR_TYPE.ATTR_DEMO_MOVE_SPEED] += (int)(lv * oaGrows.speed + oa.speed);
		dAttr [ATTR_TYPE.ATTR_DEMO_CRIT_DAMAGE] += (int)(lv * oaGrows.critHarm + oa.critHarm);
		dAttr [ATTR_TYPE.ATTR_DEMO_CRIT] += (int)(lv * oaGrows.crit + oa.crit);
		dAttr [ATTR_TYPE.ATTR_DEMO_ACCURALCY] += (int)(lv * oaGrows.exact + oa.exact);
		dAttr [ATTR_TYPE.ATTR_DEMO_DODGE] += (int)(lv * oaGrows.dodge + oa.dodge);
		dAttr [ATTR_TYPE.ATTR_DEMO_HEALTH] += (int)(lv * oaGrows.hpMax + oa.hpMax);
	}

	/// <summary>
	/// Adds weapon-learning bonuses cumulatively: every entry below the learned level counts, so
	/// weaponLv 3 applies entries 0, 1 and 2. weaponLv must not exceed the list's count.
	/// </summary>
	private void getTwoAttrByKungFu ()
	{
		short iPracticeVal = Singleton<GameData>.Instance._roleInfo.practiceCount;
		short weaponLv = Singleton<GameData>.Instance.getWeaponLearnLv (iPracticeVal);
		List<ldbDefine.weaponLearnConfig.weaponLearn> lweaponLearns = Singleton<GameData>.Instance._ldb.getWeaponLearnConfig ().lsWeapinLearnConfig;
		for (int i = 0; i < weaponLv; i++) {
			// An entry of the general attack type raises both attack and magic by its value; every
			// other entry raises only its own type.
			if (lweaponLearns [i].attrType == ATTR_TYPE.ATTR_DEMO_ATTACK) {
				dAttr [ATTR_TYPE.ATTR_DEMO_ATTACK] += lweaponLearns [i].val;
				dAttr [ATTR_TYPE.ATTR_DEMO_MAGIC] += lweaponLearns [i].val;
			} else {
				dAttr [lweaponLearns [i].attrType] += lweaponLearns [i].val;
			}
		}
	}
		

	/// <summary>
	/// Folds each equipped item's four attribute slots into the primary stats; slots holding
	/// secondary types are dropped by oneAttrTypeToAttrVal, so every slot can be passed through
	/// unchecked.
	/// </summary>
	public void getEquipOneAttr (ref tagOneAttr oa)
	{
		// 装备一级属性
		List<structDefine.equipInfo> _equipAll = Singleton<GameData>.Instance._roleInfo.getEquipedEquip ();
		for (int i = 0; i < _equipAll.Count; i++) {
			equipInfo equipInfo = _equipAll [i];
			oneAttrTypeToAttrVal (equipInfo.base_attr1.type, equipInfo.base_attr1.val, ref oa);
			oneAttrTypeToAttrVal (equipInfo.base_attr2.type, equipInfo.base_attr2.val, ref oa);
			oneAttrTypeToAttrVal (equipInfo.attr1.type, equipInfo.attr1.val, ref oa);
			oneAttrTypeToAttrVal (equipInfo.attr2.type, equipInfo.attr2.val, ref oa);
		}
	}

	// 装备二级属性
	public void getEquipTwoAttr (ref Dictionary<ATTR_TYPE, int> dAttr)
	{
		// Counterpart of getEquipOneAttr: only slot types whose byte value is 10 or more are added
		// here, so types 0 and 7 to 9 are counted by neither method.
		List<structDefine.equipInfo> _equipAll = Singleton<GameData>.Instance._roleInfo.getEquipedEquip ();
		for (int i = 0; i < _equipAll.Count; i++) {
			structDefine.equipInfo equipInfo = _equipAll [i];
			if ((byte)equipInfo.base_attr1.type >= 10) {
				// Missing keys are created with the slot value, so equipment can add attribute
				// types the conversion did not produce.
				if (dAttr.ContainsKey (equipInfo.base_attr1.type)) {
					dAttr [equipInfo.base_attr1.type] += equipInfo.base_attr1.val;
				} else {
					dAttr.Add (equipInfo.base_attr1.type, (int)equipInfo.base_attr1.val);
				}
				// Only the two base slots also gain a quality bonus; the attr1 and attr2 slots add
				// their plain value.
				dAttr [equipInfo.base_attr1.type] += (int)equipInfo.getQualityBase1 ();
			}

			if ((byte)equipInfo.base_attr2.type >= 10) {
				if (dAttr.ContainsKey (equipInfo.base_attr2.type)) {
					dAttr [equipInfo.base_attr2.type] += equipInfo.base_attr2.val;
				} else {
					dAttr.Add (equipInfo.base_attr2.type, (int)equipInfo.base_attr2.val);
				}
				dAttr [equipInfo.base_attr2.type] += (int)equipInfo.getQualityBase2 ();
			}

			if ((byte)equipInfo.attr1.type >= 10) {
				if (dAttr.ContainsKey (equipInfo.attr1.type)) {
					dAttr [equipInfo.attr1.type] += equipInfo.attr1.val;
				} else {
					dAttr.Add (equipInfo.attr1.type, (int)equipInfo.attr1.val);
				}
			}

			if ((byte)equipInfo.attr2.type >= 10) {
				if (dAttr.ContainsKey (equipInfo.attr2.type)) {
					dAttr [equipInfo.attr2.type] += equipInfo.attr2.val;
				} else {
					dAttr.Add (equipInfo.attr2.type, (int)equipInfo.attr2.val);
				}
			}
		}

		// Each skill id found in dSkillInfo adds its level times a fixed factor to one attribute,
		// creating the key if absent and truncating toward zero. Example for skill 1102: level 7
		// gives 7 * 1.6 = 11.2, so attack rises by 11. Several skills stack on one attribute, such
		// as move speed from 1104, 1205, 1301 and 1402.
		if (Singleton<GameData>.Instance._roleInfo.dSkillInfo.ContainsKey (1101)) {
			short lv = Singleton<GameData>.Instance._roleInfo.dSkillInfo [1101];
			if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_HEALTH)) {
				// 每次护体加5
				dAttr [ATTR_TYPE.ATTR_DEMO_HEALTH] += (int)(5 * lv);
			} else {
				// 每次护体加5
				dAttr.Add (ATTR_TYPE.ATTR_DEMO_HEALTH, (int)(5 * lv));
			}
		}

		if (Singleton<GameData>.Instance._roleInfo.dSkillInfo.ContainsKey (1102)) {
			short lv = Singleton<GameData>.Instance._roleInfo.dSkillInfo [1102];
			if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_ATTACK)) {
				// 聚气每级+1.6攻击
				dAttr [ATTR_TYPE.ATTR_DEMO_ATTACK] += (int)(lv * 1.6f);
			} else {
				// 聚气每级+1.6攻击
				dAttr.Add (ATTR_TYPE.ATTR_DEMO_ATTACK, (int)(lv * 1.6f));
			}
		}

		if (Singleton<GameData>.Instance._roleInfo.dSkillInfo.ContainsKey (1103)) {
			short lv = Singleton<GameData>.Instance._roleInfo.dSkillInfo [1103];
			if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_MAGIC_DEFENSE)) {
				// 金刚每级+0.85
				dAttr [ATTR_TYPE.ATTR_DEMO_MAGIC_DEFENSE] += (int)(0.85f * lv);
			} else {
				// 金刚每级+0.85
				dAttr.Add (ATTR_TYPE.ATTR_DEMO_MAGIC_DEFENSE, (int)(0.85f * lv));
			}
		}

		if (Singleton<GameData>.Instance._roleInfo.dSkillInfo.ContainsKey (1104)) {
			short lv = Singleton<GameData>.Instance._roleInfo.dSkillInfo [1104];
			if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_MOVE_SPEED)) {
				// 疾影每级+0.3
				dAttr [ATTR_TYPE.ATTR_DEMO_MOVE_SPEED] += (int)(lv * 0.3f);
			} else {
				// 疾影每级+0.3
				dAttr.Add (ATTR_TYPE.ATTR_DEMO_MOVE_SPEED, (int)(lv * 0.3f));
			}
		}

		if (Singleton<GameData>.Instance._roleInfo.dSkillInfo.ContainsKey (1105)) {
			short lv = Singleton<GameData>.Instance._roleInfo.dSkillInfo [1105];
			if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_DEFENSE)) {
				// 硬甲每级+0.5
				dAttr [ATTR_TYPE.ATTR_DEMO_DEFENSE] += (int)(lv * 0.5f);
			} else {
				// 硬甲每级+0.5
				dAttr.Add (ATTR_TYPE.ATTR_DEMO_DEFENSE, (int)(lv * 0.5f));
			}
		}

		if (Singleton<GameData>.Instance._roleInfo.dSkillInfo.ContainsKey (1201)) {
			short lv = Singleton<GameData>.Instance._roleInfo.dSkillInfo [1201];
			if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_ACCURALCY)) {
				// 准视每级+1.6
				dAttr [ATTR_TYPE.ATTR_DEMO_ACCURALCY] += (int)(lv * 1.6f);
			} else {
				// 准视每级+1.6
				dAttr.Add (ATTR_TYPE.ATTR_DEMO_ACCURALCY, (int)(lv * 1.6f));
			}
		}

		if (Singleton<GameData>.Instance._roleInfo.dSkillInfo.ContainsKey (1202)) {
			short lv = Singleton<GameData>.Instance._roleInfo.dSkillInfo [1202];
			if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_CRIT_DAMAGE)) {
				// 神速每级+5
				dAttr [ATTR_TYPE.ATTR_DEMO_CRIT_DAMAGE] += (int)(lv * 5);
			} else {
				// 神速每级+5
				dAttr.Add (ATTR_TYPE.ATTR_DEMO_CRIT_DAMAGE, (int)(lv * 5));
			}
		}

		if (Singleton<GameData>.Instance._roleInfo.dSkillInfo.ContainsKey (1203)) {
			short lv = Singleton<GameData>.Instance._roleInfo.dSkillInfo [1203];
			if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_DODGE)) {
				// 鹰眼每级+0.5
				dAttr [ATTR_TYPE.ATTR_DEMO_DODGE] += (int)(lv * 0.5f);
			} else {
				// 鹰眼每级+0.5
				dAttr.Add (ATTR_TYPE.ATTR_DEMO_DODGE, (int)(lv * 0.5f));
			}
		}

		if (Singleton<GameData>.Instance._roleInfo.dSkillInfo.ContainsKey (1204)) {
			short lv = Singleton<GameData>.Instance._roleInfo.dSkillInfo [1204];
			if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_MAGIC)) {
				// 无我每级+2
				dAttr [ATTR_TYPE.ATTR_DEMO_MAGIC] += lv * 2;
			} else {
				// 无我每级+2
				dAttr.Add (ATTR_TYPE.ATTR_DEMO_MAGIC, lv * 2);
			}
		}

		if (Singleton<GameData>.Instance._roleInfo.dSkillInfo.ContainsKey (1205)) {
			short lv = Singleton<GameData>.Instance._roleInfo.dSkillInfo [1205];
			if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_MOVE_SPEED)) {
				// 输出增加疾影0.6
				dAttr [ATTR_TYPE.ATTR_DEMO_MOVE_SPEED] += (int)(lv * 0.6f);
			} else {
				// 输出增加疾影0.6
				dAttr.Add (ATTR_TYPE.ATTR_DEMO_MOVE_SPEED, (int)(lv * 0.6f));
			}
		}

		if (Singleton<GameData>.Instance._roleInfo.dSkillInfo.ContainsKey (1301)) {
			// 增加疾影
			short lv = Singleton<GameData>.Instance._roleInfo.dSkillInfo [1301];
			if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_MOVE_SPEED)) {
				dAttr [ATTR_TYPE.ATTR_DEMO_MOVE_SPEED] += (int)(lv * 1);
			} else {
				dAttr.Add (ATTR_TYPE.ATTR_DEMO_MOVE_SPEED, (int)(lv * 1));
			}
		}

		if (Singleton<GameData>.Instance._roleInfo.dSkillInfo.ContainsKey (1302)) {
			// 弓箭暗器 准视
			short lv = Singleton<GameData>.Instance._roleInfo.dSkillInfo [1302];
			if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_ACCURALCY)) {
				dAttr [ATTR_TYPE.ATTR_DEMO_ACCURALCY] += (int)(lv * 6.6f);
			} else {
				dAttr.Add (ATTR_TYPE.ATTR_DEMO_ACCURALCY, (int)(lv * 6.6f));
			}
		}

		if (Singleton<GameData>.Instance._roleInfo.dSkillInfo.ContainsKey (1303)) {
			// 弓箭暗器 法防
			short lv = Singleton<GameData>.Instance._roleInfo.dSkillInfo [1303];
			if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_MAGIC_DEFENSE)) {
				dAttr [ATTR_TYPE.ATTR_DEMO_MAGIC_DEFENSE] += (int)(lv * 1.6f);
			} else {
				dAttr.Add (ATTR_TYPE.ATTR_DEMO_MAGIC_DEFENSE, (int)(lv * 1.6f));
			}
		}

		if (Singleton<GameData>.Instance._roleInfo.dSkillInfo.ContainsKey (1304)) {
			// 弓箭暗器 暴击
			short lv = Singleton<GameData>.Instance._roleInfo.dSkillInfo [1304];
			if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_CRIT)) {
				// Crit from this skill is not a plain product; GameData.getBaojiValue derives it
				// from lv * 6.6 and the level.
				dAttr [ATTR_TYPE.ATTR_DEMO_CRIT] += Singleton<GameData>.Instance.getBaojiValue (lv * 6.6f,lv);
			} else {
				dAttr.Add (ATTR_TYPE.ATTR_DEMO_CRIT, Singleton<GameData>.Instance.getBaojiValue (lv * 6.6f,lv));
			}
		}

		if (Singleton<GameData>.Instance._roleInfo.dSkillInfo.ContainsKey (1305)) {
			short lv = Singleton<GameData>.Instance._roleInfo.dSkillInfo [1305];

			// 弓箭暗器 闪躲
			if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_DODGE)) {
				dAttr [ATTR_TYPE.ATTR_DEMO_DODGE] += (int)(lv * 5);
			} else {
				dAttr.Add (ATTR_TYPE.ATTR_DEMO_DODGE, (int)(lv * 5));
			}
		}

		if (Singleton<GameData>.Instance._roleInfo.dSkillInfo.ContainsKey (1401)) {
			short lv = Singleton<GameData>.Instance._roleInfo.dSkillInfo [1401];
			// 暗器判轮 血量
			if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_HEALTH)) {
				dAttr [ATTR_TYPE.ATTR_DEMO_HEALTH] += (int)(lv * 5);
			} else {
				dAttr.Add (ATTR_TYPE.ATTR_DEMO_HEALTH, (int)(lv * 5));
			}
		}

		if (Singleton<GameData>.Instance._roleInfo.dSkillInfo.ContainsKey (1402)) {
			short lv = Singleton<GameData>.Instance._roleInfo.dSkillInfo [1402];
			if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_MOVE_SPEED)) {
				dAttr [ATTR_TYPE.ATTR_DEMO_MOVE_SPEED] += (int)(lv * 0.3f);
			} else {
				dAttr.Add (ATTR_TYPE.ATTR_DEMO_MOVE_SPEED, (int)(lv * 0.3f));
			}
		}

		if (Singleton<GameData>.Instance._roleInfo.dSkillInfo.ContainsKey (1403)) {
			short lv = Singleton<GameData>.Instance._roleInfo.dSkillInfo [1403];
			if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_DEFENSE)) {
				dAttr [ATTR_TYPE.ATTR_DEMO_DEFENSE] += (int)(lv * 0.5f);
			} else {
				dAttr.Add (ATTR_TYPE.ATTR_DEMO_DEFENSE, (int)(lv * 0.5f));
			}
		}

		if (Singleton<GameData>.Instance._roleInfo.dSkillInfo.ContainsKey (1404)) {
			short lv = Singleton<GameData>.Instance._roleInfo.dSkillInfo [1404];
			if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_MAGIC_DEFENSE)) {
				dAttr [ATTR_TYPE.ATTR_DEMO_MAGIC_DEFENSE] += (int)(lv * 0.85f);
			} else {
				dAttr.Add (ATTR_TYPE.ATTR_DEMO_MAGIC_DEFENSE, (int)(lv * 0.85f));
			}
		}

		if (Singleton<GameData>.Instance._roleInfo.dSkillInfo.ContainsKey (1405)) {
			short lv = Singleton<GameData>.Instance._roleInfo.dSkillInfo [1405];
			if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_MAGIC)) {
				dAttr [ATTR_TYPE.ATTR_DEMO_MAGIC] += (int)(1.6f * lv);
			} else {
				dAttr.Add (ATTR_TYPE.ATTR_DEMO_MAGIC, (int)(1.6f * lv));
			}
		}

		// Qihun bonuses are first summed per attribute type across every qihun entry, so
		// truncation happens once per type rather than once per entry.
		Dictionary<byte, qihunInfo.qihunStruct> dQI = Singleton<GameData>.Instance._roleInfo.QihunInfo.dQInfo;
		Dictionary<ATTR_TYPE, int> tmpDQI = new Dictionary<ATTR_TYPE, int> ();
		foreach (qihunInfo.qihunStruct qI in dQI.Values) {
			for (int i = 0; i < qI.lsAttr.Count; i++) {
				if (tmpDQI.ContainsKey (qI.lsAttr [i].type)) {
					tmpDQI [qI.lsAttr [i].type] += qI.lsAttr [i].val;
				} else {
					tmpDQI.Add (qI.lsAttr [i].type, (int)qI.lsAttr [i].val);
				}
			}
		}
		Dictionary<ATTR_TYPE, int>.Enumerator iterQI = tmpDQI.GetEnumerator ();
		while (iterQI.MoveNext ()) {
			// Each type total is scaled by coefficient as a percentage: a total of 250 with
			// coefficient 120 adds 250 * 120 * 0.01 = 300. The indexer += requires each type to be
			// in dAttr already, unlike the Add fallbacks above.
			dAttr [iterQI.Current.Key] += (int)(iterQI.Current.Value * Singleton<GameData>.Instance._roleInfo.QihunInfo.coefficient * 0.01f);
		}
	}

	void oneAttrTypeToAttrVal (ATTR_TYPE type, float val, ref tagOneAttr oa)
	{

		// Only type byte values 1 to 6 can be primary stats; anything else leaves oa unchanged.
		if ((byte)type <= 6 && (byte)type >= 1) {
			if (type == ATTR_TYPE.Vit) {
				oa.vit += val;
			} else if (type == ATTR_TYPE.Mag) {
				oa.mag += val;
			} else if (type == ATTR_TYPE.Str) {
				oa.str += val;
			} else if (type == ATTR_TYPE.Agi) {
				oa.agi += val;
			} else if (type == ATTR_TYPE.Feat) {
				oa.feat += val;
			} else if (type == ATTR_TYPE.Lucky) {
				oa.lucky += val;
			}
		}

	}

	/// <summary>
	/// Scores the role as a weighted sum of skill levels and attribute totals, then scales it down
	/// by 10.
	/// </summary>
	void setRoleFightVal ()
	{
		// Every learned skill counts here, not only the ones given bonuses above; each level adds
		// 50.
		Dictionary<ushort, short>.Enumerator iterS = Singleton<GameData>.Instance._roleInfo.dSkillInfo.GetEnumerator ();
		while (iterS.MoveNext ()) {
			fightVal += iterS.Current.Value * 50;
		}

		if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_HEALTH)) {
			fightVal += dAttr [ATTR_TYPE.ATTR_DEMO_HEALTH] * 10;
		}
		if (dAttr.ContainsKey (ATTR_TYPE.ATTR_PHY_ATTACK)) {
			fightVal += dAttr [ATTR_TYPE.ATTR_PHY_ATTACK] * 45;
		}
		if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_MAGIC)) {
			fightVal += dAttr [ATTR_TYPE.ATTR_DEMO_MAGIC] * 45;
		}
		if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_DEFENSE)) {
			fightVal += dAttr [ATTR_TYPE.ATTR_DEMO_DEFENSE] * 135;
		}
		if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_MAGIC_DEFENSE)) {
			fightVal += dAttr [ATTR_TYPE.ATTR_DEMO_MAGIC_DEFENSE] * 135;
		}
		if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_MOVE_SPEED)) {
			fightVal += dAttr [ATTR_TYPE.ATTR_DEMO_MOVE_SPEED] * 22;
		}
		if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_ACCURALCY)) {
			fightVal += dAttr [ATTR_TYPE.ATTR_DEMO_ACCURALCY] * 78;
		}
		if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_DODGE)) {
			// Dodge is weighted by accuracy, evaluated left to right in integers: dodge 40,
			// accuracy 90 gives 3600 / 3 = 1200, then / 10 = 120. An accuracy entry must exist
			// whenever dodge does, or the lookup throws.
			fightVal += dAttr [ATTR_TYPE.ATTR_DEMO_DODGE] * dAttr [ATTR_TYPE.ATTR_DEMO_ACCURALCY] / 3 / 10;
		}
		if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_CRIT)) {
			fightVal += dAttr [ATTR_TYPE.ATTR_DEMO_CRIT] * 67;
		}
		if (dAttr.ContainsKey (ATTR_TYPE.ATTR_DEMO_CRIT_DAMAGE)) {
			fightVal += dAttr [ATTR_TYPE.ATTR_DEMO_CRIT_DAMAGE] * 45;
		}
		Dictionary<ATTR_TYPE, int>.Enumerator iterD = dAttr.GetEnumerator ();
		while (iterD.MoveNext ()) {
			// Every attribute type whose byte value is 21 or more adds 30 per point on top of the
			// fixed weights above.
			if ((byte)iterD.Current.Key >= 21) {
				fightVal += iterD.Current.Value * 30;
			}
		}

		// Integer division truncates, so 12345 becomes 1234.
		fightVal = (int)fightVal / 10;
	}
}
