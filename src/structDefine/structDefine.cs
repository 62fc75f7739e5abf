/*
 * Defines the data classes that describe roles, items, equipment, pets, mail, shops, trades, teams
 * and other systems on the client. Most are plain field holders. equipInfo computes colour, weapon
 * light, intensify level and quality bonuses from its attributes, and it reads equipment ranges
 * and quality bonuses from GameData's _ldb config. petInfo reads its attributes from the same
 * config. teamInfo's chapter helpers read GameData's role team data instead of their own instance.
 */
using UnityEngine;
using System.Collections.Generic;
using ldbDefine;
using dataDefine;


namespace structDefine
{
    public class selectPlayerInfo
    {
        /// <summary>
        /// Expected range 0 to 2 per its comment; nothing here enforces it.
        /// </summary>
        public byte pos;//角色位置0~2
        public uint playerid;//角色id
        public JOB job;//职业
        public SEX sex;//性别
        public short lv;//等级
        public string name;
        //发型
        public ushort fashion;
        //时装
        public ushort ornament;
        //武器
        public ushort weapon;
        //发亮
        public WEAPON_LIGHT wLight;//锻造武器后的随机属性
    }
	/// <summary>
	/// 物品数量信息（简易结构）
	/// </summary>
	[System.Serializable]
	public class itemCount
	{
		public ushort typeId;		// 物品id
		public short count;			// 物品数目

		public itemCount ()
		{
		}
		public itemCount (ushort _typeId, short _count)
		{
			typeId = _typeId;
			count = _count;
		}
	}
	
	/// <summary>
	/// 物品信息（原料、材料、道具）
	/// </summary>
	[System.Serializable]
	public class itemInfo
	{
		public bool isSelf;//是否己方
		public bool isEquip;	//是否是装备
		public uint id;			//唯一id
		public ushort slot;		//所在格子位置
		public ITEMTYPE iType;	//物品类型
		/// <summary>
		/// Created up front, so itemCount.typeId and itemCount.count can be read on any new
		/// itemInfo, including the empty results returned by getRoleInfo lookups.
		/// </summary>
		public itemCount itemCount = new itemCount ();
		public int price;		//物品价格
		public int special;				//装备名称ID，药品专家，道具宝箱开出装备
	}
	
	/// <summary>
	/// 装备信息
	/// </summary>
	[System.Serializable]
	public class equipInfo : itemInfo
	{
        public JOB job;//职业
		public short lv;//可装备等级
		public ATTR_INFO base_attr1;
		public ATTR_INFO base_attr2;
		public ATTR_INFO attr1;//强化属性1
		public ATTR_INFO attr2;//强化属性2
		public string maker;//制造者
		public ushort qualityLv;//品阶等级
		
		public ITEM_COLOR getItemColor ()
		{
			// Counts enhancement attributes that are not Null, from 0 to 2. With both present, it
			// adds one more when either base value reaches the configured maximum for the type.
			// For example, two enhancements and base_attr1.val equal to range.attr1.maxVal give 3.
			// The count is then cast to ITEM_COLOR, and non-equipment is always white.
			if (!isEquip)
			{
				return ITEM_COLOR.COLOR_WHITE;
			}
			byte color = 0;
			if (attr1.type != ATTR_TYPE.Null)
			{
				++color;
			}
			if (attr2.type != ATTR_TYPE.Null)
			{
				++color;
			}
			EQUIP_ATTR_RANGE range = Common.Singleton<GameData>.Instance._ldb.getEquipAttrRange (itemCount.typeId);
			if (color >= 2)
			{
				if (base_attr1.val >= range.attr1.maxVal || base_attr2.val >= range.attr2.maxVal)
				{
					++color;
				}
			}
			return (ITEM_COLOR)color;
		}
		public WEAPON_LIGHT getWeaponLight ()
		{
			if (iType != ITEMTYPE.itWEAPON)
			{
				return WEAPON_LIGHT.LIGHT_NONE;
			}
			byte light = 0;
			// Weapons below level 10 have no light. Otherwise each enhancement whose value reaches
			// lv/10 (integer division) adds one. For example, lv 25 gives a threshold of 2, so
			// attr1.val 3 and attr2.val 1 give light 1.
			if (iType != ITEMTYPE.itWEAPON || lv < 10)
			{
				return WEAPON_LIGHT.LIGHT_NONE;
			}
			if (attr1.val >= (lv / 10))
			{
				++light;
			}
			if (attr2.val >= (lv / 10))
			{
				++light;
			}
			return (WEAPON_LIGHT)light;
		}
		public short getIntensify ()
		{
			if (iType != ITEMTYPE.itWEAPON)
			{
				return 0;
			}
			// Sums the values of the enhancement attributes that are not Null, and only for
			// weapons. For example, 4 and 3 give 7, and anything else returns 0.
			short intensifyLv = 0;
			if (attr1.type != ATTR_TYPE.Null)
			{
				intensifyLv += attr1.val;
			}
			if (attr2.type != ATTR_TYPE.Null)
			{
				intensifyLv += attr2.val;
			}
			return intensifyLv;
		}
		public double getQualityBase1 ()
		{
			// qualityLv is truncated to byte for the lookup, so only its low 8 bits are used.
			return Common.Singleton<GameData>.Instance._ldb.getQualityAddAttr (base_attr1.type, (byte)qualityLv);
		}
		public double getQualityBase2 ()
		{
			return Common.Singleton<GameData>.Instance._ldb.getQualityAddAttr (base_attr2.type, (byte)qualityLv);
		}
		[System.Serializable]
		public struct ATTR_INFO
		{
			public short val;
			public ATTR_TYPE type;
			public ATTR_INFO (short _val, ATTR_TYPE _type)
			{
				val = _val;
				type = _type;
			}
		}
	}
	
	/// <summary>
	/// 宠物信息
	/// </summary>
	public class petInfo
	{
		public uint playerid;//所属玩家id
		public bool isSelf;//是否己方
		public uint id;//宠物唯一id
		public PETSTATE state;//宠物出战状态
		public ushort typeId;//宠物id
		public PETCHARACTER character;//宠物性格
		public short useLv;//宠物当前等级
		public int exp;//宠物当前经验
		public int nextExp;//宠物下一等级经验
		public petAptitude aptitude = new petAptitude ();//潜力
		public int proficiency;//熟练度
		public byte star;//星级
		public float grow;//生长率
		public ushort activeSkill;//主动技能
		public Dictionary<byte, ushort> dicSkill = new Dictionary<byte, ushort> ();//index->技能id
		public byte canEatCnt;//可喂食次数
		public byte aptitudeUseCount;//使用保存潜力次数

        public class petAptitude
        {
            public short    Hp_Aptitude;
            public short    PhyHarm_Aptitude;
            public short    PhyDef_Aptitude;
            public short    MagHarm_Aptitude;
            public short    MagDef_Aptitude;
            public short    Dodge_Aptitude;
            public short    Exact_Aptitude;
            public short    Speed_Aptitude;
            public short    CritHarm_Aptitude;
            public short    Crit_Aptitude;
        }
		
		/// <summary>
		/// 获取指定技能位置
		/// </summary>
		/// <returns>The skill slot.</returns>
		/// <param name="skillId">Skill identifier.</param>
		public short getSkillSlot (ushort skillId)
		{
			// The active skill reports position 0, and other skills report their dicSkill key. If
			// the skill is on neither, the result is -1.
			if (skillId == this.activeSkill)
			{
				return 0;
			}
			foreach (KeyValuePair<byte, ushort> kv in dicSkill)
			{
				if (kv.Value == skillId)
				{
					return kv.Key;
				}
			}
			return -1;
		}	
		public Dictionary<ATTR_TYPE, int> getPetAttr ()
		{
            // The level passed to the config is derived from exp through GameData, not taken from
            // useLv.
            return Common.Singleton<GameData>.Instance._ldb.getPetAttr(this.character, Common.Singleton<GameData>.Instance.getPetLv(this.exp), this.star, this.proficiency, this.grow, this.aptitude);
		}
	}

    public class signinData
    {
        public byte index;//已签到次数
        public ulong acceptTime;
        public List<itemCount> lsItemInfo = new List<itemCount>();//月签累签索引
        /// <summary>
        /// Clears the sign-in count, the accept time and the reward list in place, keeping the same
        /// list instance.
        /// </summary>
        public void reset()
        {
            index = 0;
            acceptTime = 0;
            lsItemInfo.Clear();
        }
    }
	/// <summary>
	/// 邮件信息
	/// </summary>
	public class emailInfo
	{
		public uint id;
		public ulong time;//发送时间
		public string sender;//发送者
		public string context;//内容
		public bool isRead;//是否已读
		public itemCount item = new itemCount ();//物品
	}
    public class helpRoleInfo
    {
        public uint id;
        public ushort lv;
        public uint fightVal;
        public uint price;
	}

	public class shopItemInfo
    {
        public ushort typeId;
		public short itemCt;
        public int price;
        public PRICE_TYPE pType;
    }
    public class sportsInfo
    {
        public int win;
        public int loss;
        public int curScore;
        public int maxScore;
        public int num;
    }
    /// <summary>
    /// 玩家交易物品信息
    /// </summary>
    public class tradeSelfItem
    {
        public uint                     id;
        public itemCount                ic = new itemCount();
        public itemInfo                 info;
        public ulong                    endTime;
        public int                      price;
        public TRADESTATE               tState;
    }
	/// <summary>
	/// 交易物品信息
	/// </summary>
	public class tradeItemInfo
	{
		public uint tradeId;
		public itemCount ic = new itemCount ();
		public ITEM_COLOR iColor;
		public byte strengthenLv;
		public uint itemId;

		public int price;
		public PRICE_TYPE pType;

		public ulong endTime;
	}
	
	/// <summary>
	/// 玩家信息
	/// </summary>
	public class playerInfo
	{
		public uint id;
		public short vipLv;
		public bool isOnLine;
		public ulong offLineTime;
		public JOB job;
		public SEX sex;
		public short lv;
		public WEAPON_LIGHT wLight;//锻造武器后的随机属性
		
		public ushort weapon;//武器
		public ushort ornament;//时装
		public ushort fashion;//发饰
		public string name;
		public int fightVal;
		public int curScore;//当前积分
		public int maxScore;
		public MAPID mapId;
	}
	
	/// <summary>
	/// 离线工作
	/// </summary>
	public class leaveWork
	{
		public bool	isExploreing;//是否在远征
		public bool timeIsFull;//是否达到最长时间
		public List<itemCount> lsReward = new List<itemCount> ();
	}
	public class rankInfo
	{
		public RANK_TYPE rType = RANK_TYPE.RANK_LV;
		/// <summary>
		/// Struct stored by value in dicPlayerVal, so changing an entry means reading it, modifying
		/// it and writing it back under its key.
		/// </summary>
		public struct pvInfo
		{
			public int val;
			public string name;
			public ushort job;
			public int rank;
		}
		//玩家排行榜
		public Dictionary<uint, pvInfo> dicPlayerVal = new Dictionary<uint, pvInfo> ();
	}
	public class POSTION
	{
		public CAMP camp;
		public byte pos;
	}
	/// <summary>
	/// 队伍信息
	/// </summary>
	public class teamInfo
	{
		/// <summary>
		/// 角色信息
		/// </summary>
		public struct pInfo
		{
			//共同
			public uint objId;//玩家id/宠物id
			public byte pos;//位置
			public bool isEmployer;//是否雇佣者
			public bool isPet;//是否宠物
			public short vipLv;
			public ushort vit;//体力值
			public bool onLine;//是否在线
			public ulong offLineTime;//离线时间
			public ushort bossCount;//stage / level
			public JOB job;
			public ushort lv;
			//玩家
			public WEAPON_LIGHT weaponLight;
			public ushort weaponId;
			public ushort headFashionId;
			public ushort fashionId;
			public uint fightVal;
			public uint mapid;
			//宠
			public string name;
			/// <summary>
			/// Only the id and position are required; every other field defaults to zero, false,
			/// JOB_NONE, LIGHT_NONE or null.
			/// </summary>
			public pInfo (uint _id, byte _pos, bool _isEmployer = false, bool _isPet = false, short _vipLv = 0, ushort _vit = 0, bool _onLine = false, ulong _offLineTime = 0, ushort _bossCount = 0, JOB _job = JOB.JOB_NONE,
                ushort _lv = 0, WEAPON_LIGHT _weaponLight = WEAPON_LIGHT.LIGHT_NONE, ushort _weaponId = 0, ushort _headFashionId = 0, ushort _fashionId = 0, uint _fightVal = 0, uint _mapid = 0, string _name = null)
			{
				this.objId = _id;
				this.pos = _pos;
				this.isEmployer = _isEmployer;
				this.isPet = _isPet;
				this.vipLv = _vipLv;
				this.vit = _vit;
				this.onLine = _onLine;
				this.offLineTime = _offLineTime;
				this.bossCount = _bossCount;
				this.job = _job;
				this.lv = _lv;
				this.weaponLight = _weaponLight;
				this.weaponId = _weaponId;
				this.headFashionId = _headFashionId;
				this.fashionId = _fashionId;
				this.fightVal = _fightVal;
				this.mapid = _mapid;
				this.name = _name;
			}
		}
		public List<pInfo> lsPlayerInfo = new List<pInfo> ();
		public Dictionary<uint, petInfo> dPet = new Dictionary<uint, petInfo> ();//指定套神兽
		public string des;
		public TACTICAL tactical;//战略
		public uint teamId;
		public JOB job;
		public ushort lv;
		public uint fightVal;//战斗力
		public byte teamNum;//队伍中角色个数
		public string teamName;
		//新手引导所需
		public Dictionary<byte, byte> _dOpenChapter = new Dictionary<byte, byte>();//开启章->节
		public byte getMaxChapter ()
	    {
	        // Reads GameData's role teamInfo, not this instance. It starts at 1, so an empty map
	        // still yields chapter 1.
	        byte maxChapter = 1;
	        foreach (byte chapter in Common.Singleton<GameData>.Instance._roleInfo.teamInfo._dOpenChapter.Keys)
	        {
	            if (chapter > maxChapter)
	            {
	                maxChapter = chapter;
	            }
	        }
	        return maxChapter;
	    }
	    public byte getMaxGate ()
	    {
            byte maxGate = 0;
	        // Returns the gate stored for the highest chapter. When that chapter is not a key, for
	        // example an empty map with default chapter 1, the result is 0.
	        if (Common.Singleton<GameData>.Instance._roleInfo.teamInfo._dOpenChapter.ContainsKey (getMaxChapter ()))
	        {
                maxGate = Common.Singleton<GameData>.Instance._roleInfo.teamInfo._dOpenChapter [getMaxChapter ()];
	        }
            return maxGate;
	    }
		/// <summary>
		/// 重设队伍信息
		/// </summary>
		public void reset ()
		{
			// Clears the members, id, tactic, chapter map and pet set; job, lv, fightVal, teamNum
			// and teamName keep their values.
			lsPlayerInfo.Clear ();
			teamId = 0;
			tactical = TACTICAL.TACTICAL_NONE;
            _dOpenChapter.Clear();
			dPet.Clear ();
			des = null;
		}
		
	}
	/// <summary>
	/// 玩家每日任务
	/// </summary>
	public class dayTask
	{
		public class datTaskStruct
		{
			public byte id;//玩家每日任务标识（玩家唯一任务id）
			public short curVal;//客户端任务完成度显示
		}
		public List<datTaskStruct> lsDayTask = new List<datTaskStruct> ();
	    /// <summary>
	    /// 完成日常活动
	    /// </summary>
		public int dayAnsweredConut;
	}
	public class qihunInfo
	{
		public Dictionary<byte, qihunStruct> dQInfo = new Dictionary<byte, qihunStruct> ();
		public uint coefficient;

		public struct qihunStruct
	    {
            public byte                     lv;
            public ushort                   typeId;
            /// <summary>
            /// Has no initializer, so a default qihunStruct carries a null list.
            /// </summary>
            public List<equipInfo.ATTR_INFO> lsAttr;
        }
	}

    #region 副本精英
    public class chapterProgress
    {
        public int chapterId;
        public int boxId;
        public List<int> progress;
        public bool boxIsOpen;
    }
    #endregion

    public class checkerboardInfo
    {
        /// <summary>
        /// curIdx, canUseTime and score are plain counters; nothing in this class updates or bounds
        /// them.
        /// </summary>
        public int curIdx;
        public int canUseTime;
        public byte checkerboardId;

        public int score;
    }

    public class escortInfo
    {
        public ushort dartATime;
        public ushort dartBTime;
        public ushort dartCTime;
        public ulong startTime;
        /// <summary>
        /// 每天镖车个数
        /// </summary>
        public byte dartCount;
        public byte plunderedCount;

        public byte dartType;

        public byte canPlunderCount;
    }
}
