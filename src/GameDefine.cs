/*
 * Game-wide enums and a small coordinate struct. They cover drag and mouse-button states, effect
 * identifiers, payment methods, red-dot badge kinds, fight object kinds, loading-screen styles,
 * three slot positions, and a double-precision x/y pair.
 */
using UnityEngine;

public enum DragButton
{
    none = 0,
    drag,
    buttonLeft,
    buttonRight,
}

/// <summary>
/// Effect ids take consecutive values from 0 in declaration order. Inserting or removing a member
/// shifts every later value, so add new effects at the end if the numbers are stored or sent
/// elsewhere.
/// </summary>
public enum EFFECT_TYPE
{
    UI_BTN = 0,
    UI_POP,
    FIGHT_TYFS,
    FIGHT_TYDX,
    FIGHT_CHANGE,
    FIGHT_TYJZ,
    FIGHT_TYZD,
    FIGHT_TYDK,
    FIGHT_ZLKZ,
    FIGHT_PADA,
    FIGHT_ZJ,
    FIGHT_SWK,
    FIGHT_LN,
    FIGHT_FS,
    FIGHT_FS1,
    FIGHT_FS2,
    FIGHT_ZHUA,
    FIGHT_SWORD,
    FIGHT_TYDJG,
    INGAME,
    NEWROLE,
    PET_UNLOCK,
    LEVELUP,
    WASH_LEVEL,
    LEVEL_STAR,
    PET_UP,
    WASH_SKILL,
    PET_LEARN,
    ALLFALL,
    JN_UNLOCK,
    WEAR,
    ADSORPTION,
    WASH_WEAPON,
    MAKE_WEAPON,
    WEAPON_UP,
    WEAPON_FALL,
    MOONCARD,
    FOOT,
    NEWFUNCTION,
    MONEY,
    WING,
    DIG,
    TASK_OK,
    SUCCESSFUL,
    JJ_HC,
    JJ_HWX,
    JJ_LFY,
    JJ_QHFC,
    FY_PC,
    FY_SW,
    SR_WZ,
    YH_ZX,
    shrimp_die,
    sea_hurt,
    crab_die,
    crab_SF,
    flower_die,
    flower_hurt,
    turtle_hurt,
    turtle_die,
    turtle_SF,
    toad_SF,
    toad_die,
    mouse_SF,
    mouse_die,
    mouse_hurt,
    liandao_die,
    liandao_hurt,
    liandao_SF,
    hag_attack,
    hag_hurt,
    hag_die,
    pig_attack,
    pig_die,
    pig_hurt,
    pig_SF,
    fish_hurt,
    fish_die,
    fish_SF,
    tiger_attack,
    tiger_SF,
    tiger_die,
    tiger_hurt,
    kirin_attack,
    kirin_SF,
    kirin_hurt,
    kirin_die,
    mulberry_SF,
    mulberry_hurt,
    mulberry_die,
    bamboo_die,
    bamboo_hurt,
    longnv_hurt,
    longnv_die,
    bone_attack,
    bone_SF,
    bone_hurt,
    spider_attack,
    spider_die,
    spider_SF,
    deer_die,
    deer_hurt,
    robber_hurt,
    robber_die,
    robber_SF,
    pirate_hurt,
    pirate_die,
    bat_die,
    bat_attack,
    bat_hurt,
    sox_SF,
    sox_hurt,
    sox_die,
    bird_die,
    bird_attack,
    bird_hurt,
    bird_SF,
    bird_wings,
    ribbit_die,
    ribbit_attack,
    moon_attack,
    moon_SF,
    moon_die,
    moon_hurt,
    gui_hurt,
    gui_die,
    moncky_SF,
    moncky_attack,
    moncky_swk,
    moncky_hurt,
    moncky_die,
    tb_SF,
    tb_hurt,
    tb_die,
    child_hurt,
    sd_skill2,
}

//支付方式
public enum E_PAY_TYPE : byte
{
    /// <summary>
    /// The enum is backed by a byte, so a payment method fits in a single byte.
    /// </summary>
    Ali = 0,
    WeXin = 1,
}

//红点类型
public enum E_RedPointType
{
    /// <summary>
    /// Numbering starts at 1, so 0 is not a valid badge type; each later member counts up by one
    /// from here.
    /// </summary>
    Skill = 1,
    Xifushi,
    MainTask,
    DailyTask,
    ReqFriend,
    NewFriend,
    PetUpStar,
    TacticalExp,
    TacticalBook,
    UnreadMail,
    ReqTeam,
}

public enum FIGHT_OBJ_TYPE
{
    PLAYER = 0,
    PET,
    MONSTER,
    MPLAYER,
}

public enum ShowLoadingType
{
    /// <summary>
    /// LOADING is 0, so a default-initialised value selects the loading screen.
    /// </summary>
    LOADING = 0,
    BLACK,
    EFF_RAIN,
}

public enum ThisPos
{
    /// <summary>
    /// Three slot indices with the values 0, 1 and 2.
    /// </summary>
    pos0 = 0,
    pos1,
    pos2,
}

public struct pos
{
    /// <summary>
    /// The coordinates are doubles, not floats.
    /// </summary>
    public double xPos;
    public double yPos;
}
