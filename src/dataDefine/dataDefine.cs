/*
 * Declares the numeric codes shared across the game: attributes, camps, chat channels, errors,
 * scenes, fight rooms, item kinds and ids, jobs, pet traits, shops, skill targets and more. Most
 * of these enums are byte-based, so every member must fit in 0 to 255; ITEM_NUMBER uses ushort and
 * WAIT_KEY uses uint. Several enums give extra names to existing values. Those names compare
 * equal, and a switch cannot list two of them as separate case labels because duplicate case
 * values don't compile.
 */
namespace dataDefine
{
    /// <summary>
    /// This enum has a single member and an int base, so default(ACTIVEEXCHANGE) is 0, which has no
    /// name here.
    /// </summary>
    public enum ACTIVEEXCHANGE
    {
        DICE = 1
    }

    /// <summary>
    /// Values 1-6 match the six fields of structDefine.tagOneAttr by name. The numbered blocks are
    /// 1-6, 10-21, 81-87 and 100-101, and the gaps hold no names, so casting 7 gives an unnamed
    /// value for which Enum.IsDefined returns false.
    /// </summary>
    public enum ATTR_TYPE : byte
    {
        None = 0,
        Vit = 1,
        Mag = 2,
        Str = 3,
        Agi = 4,
        Feat = 5,
        Lucky = 6,
        Hp = 10,
        HpMax = 11,
        PhyHarm = 12,
        PhyDef = 13,
        MagHarm = 14,
        MagDef = 15,
        Dodge = 16,
        Exact = 17,
        Speed = 18,
        CritHarm = 19,
        Crit = 20,
        Blood = 21,
        FuncA = 81,
        FuncB = 82,
        FuncC = 83,
        FuncD = 84,
        FuncE = 85,
        FuncF = 86,
        FuncG = 87,
        ATTR_DEMO_ATTACK = 100,
        ATTR_DEMO_POWER = 101,
        // Other names the code uses for the members above.
        Null = None, ATTR_TYPE_NULL = None,
        /// <summary>
        /// Each alias is the same value, not a new member: ATTR_FIT == Vit == 1. Enum.GetValues
        /// therefore lists such values several times, and with this many aliases ToString on a
        /// shared value can return any of its names, so keys built from names should not depend on
        /// which one comes back.
        /// </summary>
        ATTR_FIT = Vit, ATTR_INTEL = Mag, ATTR_STRENGTH = Str, ATTR_CLEVER = Agi, ATTR_GAS = Feat, ATTR_SEXY = Lucky,
        /// <summary>
        /// ATTR_TYPE_HP is HpMax (11), not Hp (10); Hp has no alias at all.
        /// </summary>
        ATTR_DEMO_HEALTH = HpMax, ATTR_HP_MAX = HpMax, ATTR_MAXHP = HpMax, ATTR_TYPE_HP = HpMax,
        ATTR_PHY_ATTACK = PhyHarm, ATTR_PHYHARM = PhyHarm, ATTR_FIGHT_PHY_ATT = PhyHarm, ATTR_TYPE_PHYHARM = PhyHarm, POTENTIAL_PATTACK = PhyHarm,
        ATTR_DEMO_DEFENSE = PhyDef, ATTR_PHY_DEFENCE = PhyDef, ATTR_PHYDEF = PhyDef, ATTR_FIGHT_PHY_DEF = PhyDef, ATTR_TYPE_PHYDEF = PhyDef, POTENTIAL_PDEF = PhyDef,
        ATTR_DEMO_MAGIC = MagHarm, ATTR_MAG_ATTACK = MagHarm, ATTR_MAGHARM = MagHarm, ATTR_FIGHT_MAG_ATT = MagHarm, ATTR_TYPE_MAGHARM = MagHarm, POTENTIAL_MATTACK = MagHarm,
        ATTR_DEMO_MAGIC_DEFENSE = MagDef, ATTR_MAG_DEFENCE = MagDef, ATTR_MAGDEF = MagDef, ATTR_FIGHT_MAG_DEF = MagDef, ATTR_TYPE_MAGDEF = MagDef, POTENTIAL_MDEF = MagDef,
        ATTR_DEMO_DODGE = Dodge, ATTR_DODGE = Dodge, ATTR_TYPE_DODGE = Dodge,
        ATTR_DEMO_ACCURALCY = Exact, ATTR_EXACT = Exact, ATTR_TYPE_EXACT = Exact,
        ATTR_DEMO_MOVE_SPEED = Speed, ATTR_SPEED = Speed, ATTR_FIGHT_SPEED = Speed, ATTR_TYPE_SPEED = Speed,
        ATTR_DEMO_CRIT_DAMAGE = CritHarm, ATTR_CRIT_HARM = CritHarm, ATTR_TYPE_CRITHARM = CritHarm,
        ATTR_DEMO_CRIT = Crit, ATTR_CRIT = Crit, ATTR_TYPE_CRIT = Crit
    }

    /// <summary>
    /// default(CAMP) is CMD_RED (0), so an unset camp reads as CMD_RED rather than CMP_NONE (2).
    /// </summary>
    public enum CAMP : byte
    {
        CMD_RED = 0,
        CMD_BLUE = 1,
        CMP_NONE = 2
    }

    /// <summary>
    /// Values start at 1, so a zero byte from an unset field matches no channel.
    /// </summary>
    public enum CHAT_TYPE : byte
    {
        CHAT_PRIVATE = 1,
        CHAT_WORLD = 2,
        CHAT_GUILD = 3,
        CHAT_TEAM = 4,
        CHAT_SYSTEM = 5
    }

    public enum CREATE_ROLE_ERROR : byte
    {
        ERROR_NONE = 0,
        ERROR_NAME = 1,
        ERROR_MAX = 2,
        ERROR_POSHAVE = 3,
        ERROR_BUG = 4
    }

    /// <summary>
    /// CHAPTER_1 through CHAPTER_6 sit at 4-9, after the three CRTY entries, so CHAPTER_n equals n
    /// + 3; for example, CHAPTER_4 is 7.
    /// </summary>
    public enum CRTY_CHAPTER : byte
    {
        CHAPTER_CRTY1 = 1,
        CHAPTER_CRTY2 = 2,
        CHAPTER_CRTY3 = 3,
        CHAPTER_1 = 4,
        CHAPTER_2 = 5,
        CHAPTER_3 = 6,
        CHAPTER_4 = 7,
        CHAPTER_5 = 8,
        CHAPTER_6 = 9
    }

    /// <summary>
    /// The 13 distinct values are 1-13, and the 11 aliases below add no new values, so
    /// Enum.GetValues returns 24 entries.
    /// </summary>
    public enum DAYQUESTIONTYPE
    {
        LEVEL10 = 1,
        LEVEL20 = 2,
        LEVEL30 = 3,
        LEVEL40 = 4,
        LEVEL50 = 5,
        LEVEL60 = 6,
        JJ = 7,
        FY = 8,
        SR = 9,
        YH = 10,
        NORMAL = 11,
        DATE = 12,
        ROLE = 13,
        // Names config.setQuestion uses: general questions, chapter n for level n*10, the job questions.
        TYPE_DOUBLE_CHOICE = NORMAL,
        TYPE_CHAPTER_1 = LEVEL10, TYPE_CHAPTER_2 = LEVEL20, TYPE_CHAPTER_3 = LEVEL30,
        TYPE_CHAPTER_4 = LEVEL40, TYPE_CHAPTER_5 = LEVEL50, TYPE_CHAPTER_6 = LEVEL60,
        /// <summary>
        /// JJ, FY, SR and YH (7-10) come in the same order as JOB_JJ through JOB_YH (1-4), so each
        /// of these question types equals the matching JOB value + 6; for example, TYPE_SHIRONG is
        /// 9 and JOB_SR is 3.
        /// </summary>
        TYPE_JUEJIAN = JJ, TYPE_FANYUN = FY, TYPE_SHIRONG = SR, TYPE_YUHUO = YH
    }

    /// <summary>
    /// Values 0-81 are in use without gaps, so a new code takes 82, and anything past 255 won't
    /// compile. Codes prefixed COR_ and HINT_ are interleaved with ERR_ ones, so no range check can
    /// separate them.
    /// </summary>
    public enum ERROR : byte
    {
        ERR_NONE = 0,
        ERR_LOGIN = 1,
        ERR_ONLINE = 2,
        ERR_OFFLINE = 3,
        ERR_BEOFFLINE = 4,
        ERR_ACCOUNTLENGTH = 5,
        ERR_PSDLENGTH = 6,
        ERR_ACCOUNTEXIST = 7,
        ERR_PSDDIFFERENT = 8,
        ERR_NAMEEXIST = 9,
        ERR_NAMELENGTH = 10,
        ERR_SERVERFULL = 11,
        ERR_SERVERMAINTENANCE = 12,
        ERR_NOSELECTROLE = 13,
        COR_LOGIN = 14,
        COR_REGISTER = 15,
        COR_CREATEROLE = 16,
        ERR_NOOPEN = 17,
        ERR_IDNOEXIST = 18,
        ERR_JUSTNUM = 19,
        ERR_PLAYEROFFLINE = 20,
        COR_SENDAPPLY = 21,
        ERR_TEAMNAME = 22,
        COR_ADDTEAM = 23,
        ERR_TEAMBREAK = 24,
        ERR_BETEAMEXIT = 25,
        ERR_SAVETEAMTAC = 26,
        HINT_JOINTEAM = 27,
        HINT_TEAMEXIT = 28,
        HINT_JOINFIGHT = 29,
        ERR_NOMONTHCARD = 30,
        COR_PUTAWAY = 31,
        COR_SOLDOUT = 32,
        COR_GETBACK = 33,
        HINT_BUY = 34,
        COR_BUY = 35,
        ERR_COINNOTENOUGH = 36,
        ERR_NUMMAX = 37,
        COR_PAY = 38,
        COR_BUYMONTHCARD = 39,
        COR_BUYVIT = 40,
        ERR_NOVIT = 41,
        ERR_FAST = 42,
        HINT_RESET = 43,
        HINT_FIGHT = 44,
        ERR_FIGHTMAX = 45,
        ERR_ATTMAX = 46,
        ERR_LVMAX = 47,
        ERR_JOB = 48,
        ERR_NOGUILD = 49,
        ERR_NOTEAM = 50,
        ERR_ITEMNOTENENOUGH = 51,
        HINT_COINNOTENOUGH = 52,
        HINT_DIAMONDNOTENOUGH = 53,
        HINT_UPGRADE = 54,
        HINT_EXPNOTENOUGH = 55,
        COR_SKILLUP = 56,
        ERR_LVNOTENOUGH = 57,
        ERR_SKILLNOTDEBLOCK = 58,
        COR_SKILLDEBLOCK = 59,
        COR_LEAENTAC = 60,
        ERR_NOPET = 61,
        HINT_WASHWEAPON = 62,
        HINT_WASHPET = 63,
        HINT_INTENSIFY = 64,
        HINT_UPSTAR = 65,
        ERR_STARMAX = 66,
        ERR_SKILLREPERT = 67,
        COR_SKILLFORGET = 68,
        HINT_SKILLFORGET = 69,
        COR_SAVE = 70,
        // Client-side messages, looked up by name in the error-string table (getErrorString).
        Login_SUCCESS = 71,
        STRENGTH_NOT_ENOUGH = 72,
        FATIGUE_ERROR2 = 73,
        ATTR_COINS = 74,
        ATTR_HUNGRY = 75,
        ITEM_LACK_NEED = 76,
        ERROR_GOODS_SHORT = 77,
        SHOW_PET_RESET1 = 78,
        FIGHT_JOINGATE_CHARPTER = 79,
        NEWFRIEND_NOTONLINE = 80,
        NEWFRIEND_NOTEXITS = 81
    }

    /// <summary>
    /// NONE is 0, so default(E_MATTYPE) is NONE.
    /// </summary>
    public enum E_MATTYPE : byte
    {
        NONE = 0,
        STONE = 1,
        HERBAL = 2,
        FUR = 3
    }

    /// <summary>
    /// Ids start at 100, so default(E_SCENE_ID) is 0, which is not DEFAULT (100) and has no name.
    /// </summary>
    public enum E_SCENE_ID : byte
    {
        DEFAULT = 100,
        MAIN = 101,
        LWC = 102,
        HOME = 103,
        SINGLECHAPTER = 104,
        TEAMCHAPTER = 105
    }

    public enum FIGHT_ROOM_TYPE : byte
    {
        FIGHT_TYPE_SINGLE = 0,
        FIGHT_TYPE_ZHENYAOTA = 1,
        FIGHT_TYPE_SHILIAN = 2,
        FIGHT_TYPE_PVP = 3,
        FIGHT_TYPE_NO_AGAIN = 4,
        FIGHT_TYPE_CHARGEDART = 5,
        FIGHT_TYPE_LEAVE = 6,
        FIGHT_TYPE_WORLD_BOSS = 7,
        FIGHT_TYPE_GROUP = 8,
        FIGHT_TYPE_BOSS = 9,
        FIGHT_TYPE_VEDIO = 10,
        /// <summary>
        /// FIGHT_TYPE_PVE is another name for FIGHT_TYPE_SINGLE (0), not a separate room type, so a
        /// switch may list only one of them.
        /// </summary>
        FIGHT_TYPE_PVE = FIGHT_TYPE_SINGLE
    }

    public enum GATE_MODE : byte
    {
        GATEMODEL_NONE = 0,
        GATEMODEL_SINGLE = 1,
        GATEMODEL_MULTIPLE = 2
    }

    /// <summary>
    /// Values 1-8 are equipment and fashion slots, and 20-30 are the itITEMn kinds, where itITEMn
    /// equals 20 + n; for example, itITEM5 is 25.
    /// </summary>
    public enum ITEMTYPE : byte
    {
        itNONE = 0,
        itWEAPON = 1,
        itHAT = 2,
        itCLOTHES = 3,
        itBELT = 4,
        itSHOES = 5,
        itNECKLACE = 6,
        itORNAMENT = 7,
        itFASHION = 8,
        itITEM0 = 20,
        itITEM1 = 21,
        itITEM2 = 22,
        itITEM3 = 23,
        itITEM4 = 24,
        itITEM5 = 25,
        itITEM6 = 26,
        itITEM7 = 27,
        itITEM8 = 28,
        itITEM9 = 29,
        itITEM10 = 30,
        // Exchange categories (UI_Exchange_Panel tabs 0-17) and the quality-upgrade bound.
        ITEMTYPE_WEAPON = itWEAPON, ITEMTYPE_HELMET = itHAT, ITEMTYPE_ARMOR = itCLOTHES, ITEMTYPE_CAPE = itBELT,
        ITEMTYPE_BOOTS = itSHOES, ITEMTYPE_SHOULDER = itNECKLACE, ITEMTYPE_EGG = itITEM8, ITEMTYPE_REVIVEHEALTH = itITEM5,
        /// <summary>
        /// itDECK and ITEMTYPE_SKIN both equal itFASHION (8), so the value alone cannot tell them
        /// apart.
        /// </summary>
        ITEMTYPE_MATERIAL = itITEM0, ITEMTYPE_SKIN = itFASHION, itDECK = itFASHION,
        // Kinds this game's items never have, so their tabs list nothing.
        ITEMTYPE_FAINTED = 31, ITEMTYPE_RETURNEGG = 32, ITEMTYPE_RESETPOINT = 33, ITEMTYPE_TOKEN = 34,
        /// <summary>
        /// Values 31-37 follow itITEM10 (30) directly, so a new itITEM11 would take 31 and equal
        /// ITEMTYPE_FAINTED.
        /// </summary>
        ITEMTYPE_STOREITEM = 35, ITEMTYPE_LATENTCYITEM = 36, ITEMTYPE_RUNEFRAGMENT = 37
    }

    public enum ITEM_COLOR : byte
    {
        COLOR_WHITE = 0,
        COLOR_GREEN = 1,
        COLOR_BLUE = 2,
        COLOR_PURPLE = 3
    }

    /// <summary>
    /// Concrete item ids, ushort-based so each fits 0-65535. Members are not listed in numeric
    /// order, but within each group the ids run consecutively; for example, NUM_STONE1 + 2 is
    /// 12004, which is NUM_STONE3.
    /// </summary>
    public enum ITEM_NUMBER : ushort
    {
        TREASURE1 = 11301,
        NUM_STONE1 = 12002,
        NUM_STONE2 = 12003,
        NUM_STONE3 = 12004,
        NUM_STONE4 = 12005,
        NUM_STONE5 = 12006,
        NUM_STONE6 = 12007,
        NUM_FUR1 = 12022,
        NUM_FUR2 = 12023,
        NUM_FUR3 = 12024,
        NUM_FUR4 = 12025,
        NUM_FUR5 = 12026,
        NUM_FUR6 = 12027,
        NUM_PETEXP1 = 11401,
        NUM_PETEXP2 = 11402,
        NUM_PETEXP3 = 11403,
        NUM_TACBOOK1 = 11081,
        NUM_TACBOOK2 = 11082,
        NUM_TACBOOK3 = 11083,
        NUM_TACBOOK4 = 11084,
        NUM_TACBOOK5 = 11085,
        NUM_XFSYS1 = 11088,
        NUM_XFSYS2 = 11089,
        NUM_XFSYS3 = 11090
    }

    public enum JOB : byte
    {
        JOB_NONE = 0,
        JOB_JJ = 1,
        JOB_FY = 2,
        JOB_SR = 3,
        JOB_YH = 4,
        // Names config's item builder uses: Common is "any job", the weapon blocks 10001/10021/10041/10061
        // follow the jj, fy, sr, yh order. ToString() keys tables and names the first-declared member
        // of a value only while the enum has at most 16 members, so add no more here.
        Common = JOB_NONE,
        /// <summary>
        /// Each alias compares equal to its JOB_ value, so (JOB)2 == JOB.Hunter == JOB.JOB_FY.
        /// </summary>
        Warrior = JOB_JJ, Hunter = JOB_FY, Assassin = JOB_SR, Magical = JOB_YH
    }

    public enum LEAVE_WORK_TYPE : byte
    {
        WORKTYPE_NONE = 0,
        WORKTYPE_MINING = 1,
        WORKTYPE_HUNTING = 2,
        WORKTYPE_COLLECT = 3
    }

    public enum NEWGUIDE_TYPE : byte
    {
        GUIDE_TYPE_1 = 1
    }

    public enum PETCHARACTER : byte
    {
        CHARACTER_NONE = 0,
        CHARACTER_FEROCIOUS = 1,
        CHARACTER_CLEVER = 2,
        CHARACTER_STRONG = 3,
        CHARACTER_ALL = 4,
        /// <summary>
        /// These are aliases only, so there are still just five values, 0-4; for example,
        /// CHARACTER_WISDOM, CHARACTER_INTELLIGENCE and PET_CHARACTER_ZH all equal CHARACTER_CLEVER
        /// (2).
        /// </summary>
        CHARACTER_FEROCITY = CHARACTER_FEROCIOUS, CHARACTER_WISDOM = CHARACTER_CLEVER, CHARACTER_INTELLIGENCE = CHARACTER_CLEVER,
        CHARACTER_STEADY = CHARACTER_STRONG, CHARACTER_PLODDISH = CHARACTER_STRONG,
        PET_CHARACTER_CX = CHARACTER_FEROCIOUS, PET_CHARACTER_ZH = CHARACTER_CLEVER, PET_CHARACTER_SX = CHARACTER_STRONG, PET_CHARACTER_HX = CHARACTER_ALL
    }

    public enum PETSTATE : byte
    {
        STATE_NOFIGHT = 0,
        STATE_FIGHT = 1
    }

    /// <summary>
    /// Values start at 1, so a zero price type names no member.
    /// </summary>
    public enum PRICE_TYPE : byte
    {
        PRICE_COINS = 1,
        PRICE_DIAMOND = 2,
        PRICE_PK = 3,
        PRICE_CHECKERBPARD = 4
    }

    public enum PUBLIC_BAG_TYPE : byte
    {
        BAG_TYPE_DEFAULT = 0,
        BAG_TYPE_MAIL = 1,
        BAG_TYPE_TRASHOP = 2
    }

    public enum RANK_TYPE : byte
    {
        RANK_LV = 1,
        RANK_PVP = 2,
        RANK_FIGHTVAL = 3,
        /// <summary>
        /// Level, Sorts and FightVal reuse the values 1-3, so Enum.Parse accepts either spelling
        /// and gives the same rank.
        /// </summary>
        Level = RANK_LV, Sorts = RANK_PVP, FightVal = RANK_FIGHTVAL
    }

    public enum SEX : byte
    {
        SEX_NONE = 0,
        SEX_MAN = 1,
        SEX_WOMAN = 2
    }

    /// <summary>
    /// SHOP is int-based and starts at 0, while SHOP_TYPE below is byte-based and starts at 1, so
    /// their numbers don't line up; SHOP_SPORTS and SHOP1 are both 1.
    /// </summary>
    public enum SHOP
    {
        SHOP_NOR = 0,
        SHOP_SPORTS = 1,
        SHOP_CHECKERBPARD = 2
    }

    public enum SHOP_TYPE : byte
    {
        SHOP1 = 1,
        SHOP2 = 2,
        SHOP3 = 3,
        SHOP4 = 4
    }

    /// <summary>
    /// Values 0-2 carry OTHER names and 3-6 carry SELF names, so comparing against SKILL_POINT_SELF
    /// (3) splits the two groups.
    /// </summary>
    public enum SKILL_ATK_POS : byte
    {
        SKILL_POINT_OTHER_12 = 0,
        SKILL_POINT_OTHER_ALL = 1,
        SKILL_POINT_OTHER_ANY = 2,
        SKILL_POINT_SELF = 3,
        SKILL_POINT_SELF_12 = 4,
        SKILL_POINT_SELF_ALL = 5,
        SKILL_POINT_SELF_ANY = 6
    }

    /// <summary>
    /// The layers step by 100 from 1000 to 1300, keeping ACTIVITY &lt; LOADING &lt; MSGBOX &lt;
    /// GUIDE. An offset under 100 keeps a layer below the next one; for example, MSGBOX + 50 is
    /// 1250, which is below GUIDE at 1300.
    /// </summary>
    public enum SORTORDER
    {
        ACTIVITY = 1000,
        LOADING = 1100,
        MSGBOX = 1200,
        GUIDE = 1300
    }

    public enum TACTICAL : byte
    {
        TACTICAL_NONE = 0,
        TACTICAL_1 = 1,
        TACTICAL_2 = 2,
        TACTICAL_3 = 3,
        TACTICAL_4 = 4,
        TACTICAL_5 = 5
    }

    /// <summary>
    /// default(TRADESTATE) is TRADESTATE_WAITING (0).
    /// </summary>
    public enum TRADESTATE : byte
    {
        TRADESTATE_WAITING = 0,
        TRADESTATE_FINISH = 1,
        TRADESTATE_TIMEOUT = 2
    }

    /// <summary>
    /// Every member is uint-based with the top bit set, so casting one to int needs an unchecked
    /// conversion and gives a negative number; for example, ENUM_RECHARGE becomes -2147483647.
    /// </summary>
    public enum WAIT_KEY : uint
    {
        ENUM_RECHARGE = 0x80000001u,
        ENUM_HATCHNEWPET = 0x80000002u,
        ENUM_FIGHTOVERSLEEP = 0x80000003u
    }

    public enum WEAPON_LIGHT : byte
    {
        LIGHT_NONE = 0,
        LIGHT_ONE = 1,
        LIGHT_TWO = 2
    }
}
