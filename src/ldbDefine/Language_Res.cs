/*
 * Declares plain data holders for game settings and display text: level caps and costs, attribute
 * and skill text, items, chapters and stages, NPC and task dialogue, crafting, melting, shop, VIP,
 * pet aptitudes and reward tables. Nearly every type is public fields only, so whoever fills an
 * instance decides its content. Many lookups are dictionaries with string keys even where the key
 * looks numeric, so callers must turn numbers into matching strings, as getDiamondByRmb does with
 * ToString. Some collections start empty; others stay null until assigned, so check which kind a
 * field is before reading it.
 */
namespace ldbDefine
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Global limits, costs and item ids as scalar fields. Its collections are created with the
    /// object, so a fresh instance has empty collections, never null ones.
    /// </summary>
    public class CONFIG_INFO
    {
        public short roleMaxLv;
        public short petMaxLv;
        public byte petMaxStar;
        public int fatigueUpdataTime;
        public double tradeWithdrawDeposit;
        public uint tradeKeepTime;
        public int ResetSportsColdTime;
        public int ResetChallengeCount;
        public byte gateNeedFatigue;
        public byte smallBossNeedFatigue;
        public byte bossNeedFatigue;
        public byte stuffMergeNeedCount;
        public byte stuffMergeNeedCoin;
        public byte maxBagCount;
        public byte bagIndexBegin;
        public byte fashionIndexBegin;
        public byte fashionMaxCount;
        public byte maxWareHouseCount;
        public byte wareHouseIndexBegin;
        public byte buyFatigue;
        public byte buyFatigueNeedDiamond;
        public byte weaponLearnMaxLv;
        public byte maxMakeStuffCount;
        public int strengthenNeedCoins;
        public ushort resetPetNeedItem;
        public ushort strengthenPetGrowNeedItem;
        public ushort addPetAptitudeNeedItem;
        public ushort learnWeaponNeedItem;
        public ushort delPetSkillNeedItem;
        public ushort sendMailItemNeedItem;
        public ushort mailMaxCount;
        public ushort sweepNeedItem;
        public byte bossRoomGate;
        public string monthCard;
        public string normalCard;
        public ushort BossRoomMaxWait;
        public ushort TacBookBegin;
        public ushort AttrStoneBegin;
        public int questionMaxCount;
        public int bossCount;
        public int questionSpace;
        public short roleMaxVIPLv;
        /// <summary>
        /// Keyed by string. The indexer throws KeyNotFoundException for a missing key, so read it
        /// with ContainsKey or TryGetValue unless every key is known to be loaded.
        /// </summary>
        public Dictionary<string, short> dOpenLv = new Dictionary<string, short>();
        /// <summary>
        /// These lists start empty. Indexing past Count throws ArgumentOutOfRangeException, so
        /// check the length before reading a position.
        /// </summary>
        public List<short> lsVipLvOpenWareHouse = new List<short>();
        public List<short> lsVipLvOpenSaleCount = new List<short>();
        public List<int> lsTakePetCountNeedVip = new List<int>();
        public List<short> lsCoinsOrderCount = new List<short>();
    }

    /// <summary>
    /// Two lookup tables. dAttrToString maps one string to another. dAttrDes needs two string keys,
    /// an outer one and an inner one, to reach an ATTR_DES.
    /// </summary>
    public class EQUIP_ATTR_DES
    {
        public Dictionary<string, string> dAttrToString = new Dictionary<string, string>();
        /// <summary>
        /// ATTR_DES is a struct, so reading a value gives a copy. To change an entry, assign a
        /// whole new value back through both keys.
        /// </summary>
        public Dictionary<string, Dictionary<string, ATTR_DES>> dAttrDes = new Dictionary<string, Dictionary<string, ATTR_DES>>();

        /// <summary>
        /// Name and description pair. A default instance has both strings null.
        /// </summary>
        public struct ATTR_DES
        {
            public string name;
            public string des;

            public ATTR_DES(string _name, string _des)
            {
                this.name = _name;
                this.des = _des;
            }
        }
    }

    /// <summary>
    /// Two attribute ranges tied to one equipment type id. The ranges are structs, so unassigned
    /// ones hold the enum's zero value and 0 for min and max.
    /// </summary>
    public class EQUIP_ATTR_RANGE
    {
        public ushort equipTypeId;
        public ATTR_RANGE attr1;
        public ATTR_RANGE attr2;

        public struct ATTR_RANGE
        {
            public dataDefine.ATTR_TYPE attrType;
            public int minVal;
            public int maxVal;

            /// <summary>
            /// Stores min and max exactly as given. Nothing here checks that min is not greater
            /// than max.
            /// </summary>
            public ATTR_RANGE(dataDefine.ATTR_TYPE t, int min, int max)
            {
                this.attrType = t;
                this.minVal = min;
                this.maxVal = max;
            }
        }
    }

    /// <summary>
    /// Per-skill data and text: learn level, job, range, prerequisites and display strings.
    /// </summary>
    public class SKILL_DES
    {
        public ushort id;
        public string name;
        public byte needPower;
        public short learnLv;
        public dataDefine.JOB job;
        public double attackRange;
        public byte usePos;
        public dataDefine.SKILL_ATK_POS SAP;
        /// <summary>
        /// Ids of other skills, starts empty. An empty list puts no skill on the skill's
        /// prerequisites.
        /// </summary>
        public List<ushort> learnNeedSkill = new List<ushort>();
        /// <summary>
        /// Keyed by string like the other tables, and starts empty.
        /// </summary>
        public Dictionary<string, string> fightDes = new Dictionary<string, string>();
        public List<string> lsDes = new List<string>();
        public string des;
    }

    /// <summary>
    /// Text and id for one pet skill, tagged with a pet character and whether the skill is active.
    /// </summary>
    public class PETSKILL_DES
    {
        public dataDefine.PETCHARACTER character;
        public string name;
        public string des;
        public ushort id;
        public SKILL_TYPE skillType;

        /// <summary>
        /// Backed by a byte. Casting any byte other than 0 or 1 gives a value with no name, and it
        /// is not rejected.
        /// </summary>
        public enum SKILL_TYPE : byte
        {
            SKILL_ACTIVE    = 0,
            SKILL_UNACTIVE  = 1,
        }
    }

    /// <summary>
    /// Describes one item type. The parameterless constructor relies on the field initializers, so
    /// job is JOB_NONE and useLv is 0.
    /// </summary>
    public class ITEM_DES
    {
        public ushort typeId;
        public string typeName;
        public dataDefine.ITEMTYPE eType;
        public string itemName;
        public dataDefine.JOB job = dataDefine.JOB.JOB_NONE;
        public short useLv = 0;
        public string des;
        public string getAdd;
        public int effect;
        public string func;

        public ITEM_DES() { }
        /// <summary>
        /// Casts the raw byte to ITEMTYPE without any check. The optional parameters come in a
        /// fixed order: get, _func, e, j, lv. A positional call that sets e must also pass both
        /// strings before it; otherwise use named arguments.
        /// </summary>
        public ITEM_DES(ushort id, byte type, string tn, string iname, string d, string get = "获得途径: 未知", string _func = "功能：未知", int e = 0, dataDefine.JOB j = dataDefine.JOB.JOB_NONE, short lv = 0) {
            this.typeId = id;
            this.eType = (dataDefine.ITEMTYPE)type;
            this.typeName = tn;
            this.itemName = iname;
            this.des = d;
            this.getAdd = get;
            this.effect = e;
            this.job = j;
            this.useLv = lv;
            this.func = _func;
        }
    }

    /// <summary>
    /// Unlike most types here, lsItem and lsMonster have no initializer, so they are null until
    /// assigned.
    /// </summary>
    public class CHAPTER_DES
    {
        public byte chapter;
        public string name;
        public string nameDes;
        public string des;
        public string recomondLv;
        public List<ushort> lsItem;
        public List<ushort> lsMonster;
    }

    /// <summary>
    /// Upgrade cost: a stone count plus string-keyed item ids. The dictionary starts empty.
    /// </summary>
    public class WEAPON_STRENGTHEN_CONFIG {
        public ushort needStone;
        public Dictionary<string, ushort> dAttrTypeNeedItem = new Dictionary<string, ushort>();
    }

    /// <summary>
    /// One NPC's line and its button labels. dButton maps one string to another and starts empty.
    /// </summary>
    public class NPC_SAY
    {
        public ushort npcId;
        public string npcName;
        public string npcSay;
        public Dictionary<string, string> dButton = new Dictionary<string, string>();
    }

    /// <summary>
    /// Dialogue for an NPC within one task. lsNotDoneSay and lsDoneSay are separate lists, and the
    /// caller chooses which to show.
    /// </summary>
    public class TASKNPC_SAY
    {
        public ushort taskId;
        public ushort npcId;
        public string npcName;
        public List<UI_NPCTalk_Panel.NpcIdSay> lsNotDoneSay = new List<UI_NPCTalk_Panel.NpcIdSay>();
        public List<UI_NPCTalk_Panel.NpcIdSay> lsDoneSay = new List<UI_NPCTalk_Panel.NpcIdSay>();
        public string doneBtn;
        public string notDoneBtn;
        public string doOthers;
    }

    /// <summary>
    /// Stage data reached through two string keys, to a gateInfo struct.
    /// </summary>
    public class CHAPACTER_INFO
    {
        /// <summary>
        /// gateInfo is a struct holding lists. A copy read from here shares those list objects, so
        /// adding to a copy's list changes the stored one, but assigning a field on the copy does
        /// not.
        /// </summary>
        public Dictionary<string, Dictionary<string, gateInfo>> dChapterInfo = new Dictionary<string, Dictionary<string, gateInfo>>();

        public struct POSITION
        {
            public double x;
            public double y;
            public POSITION(double _x, double _y)
            {
                this.x = _x;
                this.y = _y;
            }
        }
        /// <summary>
        /// Coin and experience amounts for solo and team play. The two reward lists are null in a
        /// default value.
        /// </summary>
        public struct REWARD {
            public ushort coin;
            public ushort exp;
            public ushort teamCoin;
            public ushort teamExp;
            public List<ushort> lsSingleReward;
            public List<ushort> lsTeamReward;
        }

        /// <summary>
        /// Both monType and monTypes are kept; nothing here ties one to the other. lsMoveTo and
        /// monTypes are null unless set.
        /// </summary>
        public struct gateInfo
        {
            public string tombType;
            public ushort monType;
            public List<ushort> monTypes;
            public short monLv;
            public double x;
            public double y;
            public ushort typeId;
            public List<POSITION> lsMoveTo;
            public REWARD gateReward;
        }
    }

    public class NPC_INFO {
        public string name;
        public string job;
        public string des;
    }

    /// <summary>
    /// Pairs a pet type id with a second type id and a fight count.
    /// </summary>
    public class PET_INFO
    {
        public ushort petTypeId;
        public ushort jingpoTypeId;
        public int maxFightCount;
    }

    /// <summary>
    /// Task text, level requirement and rewards. iCount is created with the object.
    /// </summary>
    public class TASK_DES
    {
        public ushort taskId;
        public string taskName;
        public string taskDes;
        public ushort needLv;
        public short tarVal;
        public dataDefine.PRICE_TYPE coinsType;
        public structDefine.itemCount iCount = new structDefine.itemCount();
        public int coins;
        //奖励经验
        public int exp;
        public string iconPic;
    }

    /// <summary>
    /// Task definition. Conditions are keyed by string, and reward is created up front, so reading
    /// reward.money on a fresh instance gives 0, not an exception.
    /// </summary>
    public class TaskStruct
    {
        public ushort taskId;
        public byte update;
        public bool isGuide;
        public string taskName;
        public string taskDes;
        public string taskInformation;
        public Dictionary<string, Task.TarCondition> dicCondition = new Dictionary<string, Task.TarCondition>();
        public TaskReward reward = new TaskReward();
        public string iconPic;
    }

    /// <summary>
    /// Money type is a raw byte here, not an enum, so any byte value can be stored.
    /// </summary>
    public class TaskReward
    {
        public byte moneyType;
        public int money;
        public int exp;
        public Dictionary<string, structDefine.itemCount> dicItems = new Dictionary<string, structDefine.itemCount>();
    }

    /// <summary>
    /// One guide step: its type, text, an NPC id and screen offsets.
    /// </summary>
    public class GUIDE
    {
        public GuideStepType stepType;
        public string des;
        public int npcId;
        public int spineMaskOffY;
        public int desPosX;
        public int desPosY;
    }
    
    /// <summary>
    /// The only type in this file marked Serializable, so serializers that need the attribute can
    /// write its public fields, lists included.
    /// </summary>
    [Serializable]
    public class equipMakeConfig
    {
        public ushort makeBookTypeId;                       //制作书典型号
        public ushort toItemTypeId;                         //制作目标物品typeId
        public List<structDefine.itemCount> lsNeedItem = new List<structDefine.itemCount>();           //需要的各种物品
        public int needCoins;                               //需要的银币
        public short needFatigue;                           //需要消耗的体力
        public short needSkillLv;                           //需要的技能
        public List<structDefine.itemCount> lsRandomItem = new List<structDefine.itemCount>();         //典籍之外可能制作的物品
    }

    /// <summary>
    /// Item-to-item conversion rules plus three id ranges.
    /// </summary>
    public class meltingConfig {
        public struct meltingItem {
            public ushort item;
            public ushort toItem;
            public short needCount;
            public int needCoins;
        }

        public struct meltingItem_Rang {
            public ushort begin_value;
            public ushort end_value;
        }

        /// <summary>
        /// Ranges are structs created as zero, so an unset range has begin_value and end_value both
        /// 0.
        /// </summary>
        public meltingItem_Rang stone_Rang = new meltingItem_Rang();
        public meltingItem_Rang herbal_Rang = new meltingItem_Rang();
        public meltingItem_Rang fur_Rang = new meltingItem_Rang();
        /// <summary>
        /// String-keyed. Values are structs, so edits to a value read out are lost unless it is
        /// written back.
        /// </summary>
        public Dictionary<string, meltingItem> dMeltingItem = new Dictionary<string, meltingItem>();
    }

    public class weaponLearnConfig {
        /// <summary>
        /// A class, not a struct, so list entries are references and editing one changes the stored
        /// entry.
        /// </summary>
        public class weaponLearn {
            public short lv;                                    //当前等级
            public dataDefine.ATTR_TYPE attrType;               //属性类型
            public int val;                                     //属性值
            public string name;                                 //属性名称
            public string des;                                  //属性描述
            public structDefine.itemCount needItem = new structDefine.itemCount();            //需要的物品
        }

        public List<weaponLearn> lsWeapinLearnConfig = new List<weaponLearn>();
        /// <summary>
        /// Starts at 2 unless the loader changes it.
        /// </summary>
        public short price = 2;                     //购买物品的单价
    }

    /// <summary>
    /// One entry with a byte id, a name, description lines and effect text.
    /// </summary>
    public class tacticalConfig {
        public byte id;                             //心法id
        public string name;                         //心法名称
        public List<string> lsDes = new List<string>();                       //心法描述
        public string allEffect;                    //心法效果
        public string des;
    }

    /// <summary>
    /// Month card settings and a table of money amounts to diamonds.
    /// </summary>
    public class diamondBuyConfig {
        public string monthCard;                                //月卡id
        public int day;                                         //月卡时间
        public Dictionary<string, int> dDiamondBuy = new Dictionary<string, int>();               //钻石兑换比例  key为人民币金额，value为获得钻石
        
        /// <summary>
        /// Looks up the string form of rmb. For example, with dDiamondBuy holding "6"→60, an input
        /// of 6 gives 60 and 7 gives 0. Keys must be plain decimal strings, because "06" never
        /// matches. A missing key and a stored 0 both return 0.
        /// </summary>
        public int getDiamondByRmb(int rmb) {
            if (this.dDiamondBuy.ContainsKey(rmb.ToString())) {
                return this.dDiamondBuy[rmb.ToString()];
            }
            return 0;
        }
    }

    /// <summary>
    /// Per-chapter world settings. Movement is bounded by minX and maxX.
    /// </summary>
    public class cityConfig {
        public byte chapter;                        //章节数
        public byte openChapter;                    //开启这一章大世界需要通关大关
        public double maxX;                         //大世界最大行走位置
        public double minX;                         //大世界最小行走位置
    }

    /// <summary>
    /// Three tables keyed by string, each starting empty.
    /// </summary>
    public class petAttrConfig {
        public Dictionary<string, structDefine.tagTwoAttr> dInitAttr = new Dictionary<string, structDefine.tagTwoAttr>();            //弟子初始属性

        public Dictionary<string, structDefine.tagTwoAttr> dUpStarAddAttr = new Dictionary<string, structDefine.tagTwoAttr>();        //弟子升星加成属性

        public Dictionary<string, structDefine.tagTwoAttr> dFightCountAddAttr = new Dictionary<string, structDefine.tagTwoAttr>();            //弟子额外出战加成属性
    }

    /// <summary>
    /// Level with position and scale values.
    /// </summary>
    public class weaponLearnEffectConfig {
        public int     level;
        public double  pos;
        public double  scale;
    }

    /// <summary>
    /// Stage table keyed by string. The inner lists are null until assigned.
    /// </summary>
    public class monsterTowerConfig {
        public class monsterConfig {
            public List<ushort> targetList;                    //通关目标
            public int exp;                                   //收取的经验
            public List<ushort> rewardList;                  //各种药材奖励
        }

        public int vipLvReset;                                  //vip等级低于此等级可重置过关斩将进度
        public Dictionary<string, monsterConfig> dMonster = new Dictionary<string, monsterConfig>();           //过关斩将关卡信息
    }

    /// <summary>
    /// rewardList is null until assigned.
    /// </summary>
    public class trialConfig {
        public ushort maxCount;                                  //最大进度数量
        public ushort coin;                                      //奖励铜币
        public ushort exp;                                       //奖励经验值
        public List<ushort> rewardList;                                //各种药材奖励
    }

    /// <summary>
    /// pType defaults to coins, so an entry with no price type set is priced in coins.
    /// </summary>
    public class shopItemConfig {
        public ushort typeId;
        public int price;
        public byte state;
        public dataDefine.PRICE_TYPE pType = dataDefine.PRICE_TYPE.PRICE_COINS;
        public bool isEquip;                    //是否为装备
    }

    /// <summary>
    /// privilegeInfo and Items have no initializer and are null until assigned.
    /// </summary>
    public class vipPrivilege {
        public ushort vipLv;                                               //vip等级
        public ushort price;                                               //价格  rmb
        public List<string> privilegeInfo;                                 //特权说明
        public Dictionary<string, List<vipItem>> Items;                    //物品
    }

    /// <summary>
    /// Adds a count to ITEM_DES. Constructors are not inherited, so only the implicit parameterless
    /// one exists, leaving job JOB_NONE and useLv 0.
    /// </summary>
    public class vipItem : ITEM_DES {
        public int count;            //物品数量
    }

    /// <summary>
    /// cardItems is null until assigned.
    /// </summary>
    public class monthCard {
        public List<vipItem> cardItems;               //购买月卡获赠的物品
    }

    /// <summary>
    /// Six counters per chapter plus a list of items earned.
    /// </summary>
    public class ChapterProgress {
        public int gate_1;                                //简单关卡完成次数
        public int gate_2;                                //普通关卡完成次数
        public int gate_3;                                //困难关卡完成次数
        public int gate_4;                                //简单关卡宝箱领取状态
        public int gate_5;                                //普通关卡宝箱领取状态
        public int gate_6;                                //困难关卡宝箱领取状态
        public List<structDefine.itemCount> rewards = new List<structDefine.itemCount>();           //关卡完成后获得的物品
    }

    /// <summary>
    /// Contains only the nested question type and no data of its own.
    /// </summary>
    public class DayQuestion
    {
        public class questionStruct {
            public string topic;
            public dataDefine.DAYQUESTIONTYPE type;
            public List<string> lsAnswers;
            public string answer;
            /// <summary>
            /// Stores the list reference as given, so later changes to the caller's list show
            /// through. Nothing checks that answer appears in lsAnswers.
            /// </summary>
            public questionStruct(string t, dataDefine.DAYQUESTIONTYPE tp, List<string> ls, string sr) {
                this.topic = t;
                this.type = tp;
                this.lsAnswers = ls;
                this.answer = sr;
            }
            public questionStruct() { }
        };    
    }

    /// <summary>
    /// Every field is null until assigned.
    /// </summary>
    public class preludeAnims {
        public dataDefine.JOB job;
        public Dictionary<string, byte> fightObjId;
        public List<string> fightBg;
        public List<tagEvent_Info> fightEvent;
    }

    /// <summary>
    /// Starts with an empty list.
    /// </summary>
    public class preludeNPCTalk {
        public List<UI_NPCTalk_Panel.NpcIdSay> lspreludeTalk = new List<UI_NPCTalk_Panel.NpcIdSay>();
    }

    /// <summary>
    /// Settings for one award option: use count, level requirement, price type and cost, and a time
    /// value.
    /// </summary>
    public class ChargeDartAward {
        public string awardDes;
        public int ChargeDartType;
        public int canUseCount;
        public int needLevel;
        public dataDefine.PRICE_TYPE type;
        public int cost;
        public ushort costTime;
    }

    /// <summary>
    /// items is null until assigned.
    /// </summary>
    public class ActivityInfo {
        public string name;
        public string time;
        public string typePic;
        public List<structDefine.itemCount> items;
    }

    /// <summary>
    /// Coin and experience costs.
    /// </summary>
    public class roleSkillStruct {
        public int needCoins;
        public int needExp;
    }

    /// <summary>
    /// Ten aptitude values for one id.
    /// </summary>
    public class petAptitude
    {

        #region
        public ushort id;
        public Int16 Hp_Aptitude;                               //生命力资质
        public Int16 PhyHarm_Aptitude;                          //攻击力资质
        public Int16 PhyDef_Aptitude;                           //韧性资质
        public Int16 MagHarm_Aptitude;                          //法力值资质
        public Int16 MagDef_Aptitude;                           //禅力值资质
        public Int16 Dodge_Aptitude;                            //闪避资质
        public Int16 Exact_Aptitude;                            //命中资质
        public Int16 Speed_Aptitude;                            //速度资质
        public Int16 CritHarm_Aptitude;                         //暴击伤害资质
        public Int16 Crit_Aptitude;                             //暴击资质
        #endregion

        public petAptitude() { }

        #region 痛
        /// <summary>
        /// All ten aptitude arguments are Int16, so passing two of them in the wrong order still
        /// compiles. Keep the declared order.
        /// </summary>
        public petAptitude(ushort _id, Int16 _Hp_Aptitude,      //生命力资质
        Int16 _PhyHarm_Aptitude,                                //攻击力资质
        Int16 _PhyDef_Aptitude,                                 //韧性资质
        Int16 _MagHarm_Aptitude,                                //法力值资质
        Int16 _MagDef_Aptitude,                                 //禅力值资质
        Int16 _Dodge_Aptitude,                                  //闪避资质
        Int16 _Exact_Aptitude,                                  //命中资质
        Int16 _Speed_Aptitude,                                  //速度资质
        Int16 _CritHarm_Aptitude,                               //暴击伤害资质
        Int16 _Crit_Aptitude                                    //暴击资质
        ) {
            this.id = _id;
            this.Hp_Aptitude = _Hp_Aptitude;
            this.PhyHarm_Aptitude = _PhyHarm_Aptitude;
            this.PhyDef_Aptitude = _PhyDef_Aptitude;
            this.MagHarm_Aptitude = _MagHarm_Aptitude;
            this.MagDef_Aptitude = _MagDef_Aptitude;
            this.Dodge_Aptitude = _Dodge_Aptitude;
            this.Exact_Aptitude = _Exact_Aptitude;
            this.Speed_Aptitude = _Speed_Aptitude;
            this.CritHarm_Aptitude = _CritHarm_Aptitude;
            this.Crit_Aptitude = _Crit_Aptitude;
        }
        #endregion
    }

    /// <summary>
    /// The same ten aptitude fields as petAptitude, tied to a pet character instead of an id.
    /// </summary>
    public class petAptitudeByNature
    {
        #region
        public dataDefine.PETCHARACTER ch;
        public Int16 Hp_Aptitude;                               //生命力资质
        public Int16 PhyHarm_Aptitude;                          //攻击力资质
        public Int16 PhyDef_Aptitude;                           //韧性资质
        public Int16 MagHarm_Aptitude;                          //法力值资质
        public Int16 MagDef_Aptitude;                           //禅力值资质
        public Int16 Dodge_Aptitude;                            //闪避资质
        public Int16 Exact_Aptitude;                            //命中资质
        public Int16 Speed_Aptitude;                            //速度资质
        public Int16 CritHarm_Aptitude;                         //暴击伤害资质
        public Int16 Crit_Aptitude;                             //暴击资质
        #endregion

        public petAptitudeByNature() { }

        #region 痛
        /// <summary>
        /// The argument order matches petAptitude's constructor after the first argument.
        /// </summary>
        public petAptitudeByNature(dataDefine.PETCHARACTER _ch, Int16 _Hp_Aptitude,      //生命力资质
        Int16 _PhyHarm_Aptitude,                                //攻击力资质
        Int16 _PhyDef_Aptitude,                                 //韧性资质
        Int16 _MagHarm_Aptitude,                                //法力值资质
        Int16 _MagDef_Aptitude,                                 //禅力值资质
        Int16 _Dodge_Aptitude,                                  //闪避资质
        Int16 _Exact_Aptitude,                                  //命中资质
        Int16 _Speed_Aptitude,                                  //速度资质
        Int16 _CritHarm_Aptitude,                               //暴击伤害资质
        Int16 _Crit_Aptitude                                    //暴击资质
        ) {
            this.ch = _ch;
            this.Hp_Aptitude = _Hp_Aptitude;
            this.PhyHarm_Aptitude = _PhyHarm_Aptitude;
            this.PhyDef_Aptitude = _PhyDef_Aptitude;
            this.MagHarm_Aptitude = _MagHarm_Aptitude;
            this.MagDef_Aptitude = _MagDef_Aptitude;
            this.Dodge_Aptitude = _Dodge_Aptitude;
            this.Exact_Aptitude = _Exact_Aptitude;
            this.Speed_Aptitude = _Speed_Aptitude;
            this.CritHarm_Aptitude = _CritHarm_Aptitude;
            this.Crit_Aptitude = _Crit_Aptitude;
        }
        #endregion
    }

    /// <summary>
    /// Title plus two coin amounts.
    /// </summary>
    public class fightSports{
        public string title;
        public int coins;
        public int fightCoins;
    }

    /// <summary>
    /// Title plus coins and a count.
    /// </summary>
    public class fightBossReward{
        public string title;
        public int coins;
        public int hunshiCount;
    }
}
