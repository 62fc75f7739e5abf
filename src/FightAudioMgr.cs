/// <summary>
/// Turns a type id into a sound effect for fight events and plays it through PlayEffect.Play. Each
/// method that takes an id sets a default EFFECT_TYPE, overwrites it from a switch over ids 20101
/// to 20130, and plays the result. An id outside that range therefore still makes a sound, the
/// method's default. PlayMiss and PlayChangePos take no id and play fixed effects. The methods hold
/// no state and can be called in any order.
/// </summary>
public class FightAudioMgr{
    /// <summary>
    /// Every id from 20101 to 20130 has its own case here, so the FIGHT_TYFS default plays only for
    /// ids outside that range. For example, PlayDead(20105) plays toad_die and PlayDead(5) plays
    /// FIGHT_TYFS.
    /// </summary>
    public static void PlayDead(uint typeId)
    {
        EFFECT_TYPE tmp = EFFECT_TYPE.FIGHT_TYFS;
        switch (typeId)
        {
            case 20101: tmp = EFFECT_TYPE.shrimp_die;
                break;
            case 20102: tmp = EFFECT_TYPE.crab_die;
                break;
            case 20103: tmp = EFFECT_TYPE.flower_die;
                break;
            case 20104: tmp = EFFECT_TYPE.turtle_die;
                break;
            case 20105: tmp = EFFECT_TYPE.toad_die;
                break;
            case 20106: tmp = EFFECT_TYPE.mouse_die;
                // Several ids share a clip here: 20107 and 20123 both give hag_die, 20106 and
                // 20125 give mouse_die, and 20116 and 20119 give pirate_die. Changing one of these
                // cases does not change its partner.
                break;
            case 20107: tmp = EFFECT_TYPE.hag_die;
                break;
            case 20108: tmp = EFFECT_TYPE.liandao_die;
                break;
            case 20109: tmp = EFFECT_TYPE.pig_die;
                break;
            case 20110: tmp = EFFECT_TYPE.fish_die;
                break;
            // Each method keeps its own table. 20111 gives bamboo_die here, FIGHT_TYZD in
            // PlayAttack, FIGHT_SWK in PlayAttack2 and bamboo_hurt in PlayHurt. A new id therefore
            // needs a case in each of the four switches.
            case 20111: tmp = EFFECT_TYPE.bamboo_die;
                break;
            case 20112: tmp = EFFECT_TYPE.longnv_die;
                break;
            case 20113: tmp = EFFECT_TYPE.mulberry_die;
                break;
            case 20114: tmp = EFFECT_TYPE.tiger_die;
                break;
            case 20115: tmp = EFFECT_TYPE.kirin_die;
                break;
            case 20116: tmp = EFFECT_TYPE.pirate_die;
                break;
            case 20117: tmp = EFFECT_TYPE.robber_die;
                break;
            case 20118: tmp = EFFECT_TYPE.spider_die;
                break;
            case 20119: tmp = EFFECT_TYPE.pirate_die;
                break;
            case 20120: tmp = EFFECT_TYPE.deer_die;
                break;
            case 20121: tmp = EFFECT_TYPE.bird_die;
                break;
            case 20122: tmp = EFFECT_TYPE.bat_die;
                break;
            case 20123: tmp = EFFECT_TYPE.hag_die;
                break;
            case 20124: tmp = EFFECT_TYPE.sox_die;
                break;
            case 20125: tmp = EFFECT_TYPE.mouse_die;
                break;
            case 20126: tmp = EFFECT_TYPE.child_hurt;
                break;
            case 20127: tmp = EFFECT_TYPE.moncky_die;
                break;
            case 20128: tmp = EFFECT_TYPE.gui_die;
                break;
            case 20129: tmp = EFFECT_TYPE.tb_die;
                break;
            case 20130: tmp = EFFECT_TYPE.moon_die;
                break;
        }
        // Plays whatever type the switch left in tmp. The path lookup and playback happen in
        // PlayEffect.Play.
        PlayEffect.Play(tmp);
    }
    /// <summary>
    /// Most ids map to a shared FIGHT_ clip rather than one of their own. FIGHT_TYZD covers 20102,
    /// 20103, 20104, 20111 and 20126; FIGHT_PADA covers 20105, 20106 and 20113; FIGHT_ZLKZ covers
    /// 20108, 20117 and 20129.
    /// </summary>
    public static void PlayAttack(uint typeId)
    {
        // The default matches the case for 20101, so 20101, 20116, 20123 and any id outside 20101
        // to 20130 all play FIGHT_TYJZ. The 20101 case leaves tmp as it already was.
        EFFECT_TYPE tmp = EFFECT_TYPE.FIGHT_TYJZ;
        switch (typeId)
        {
            case 20101: tmp = EFFECT_TYPE.FIGHT_TYJZ;
                break;
            case 20102: tmp = EFFECT_TYPE.FIGHT_TYZD;
                break;
            case 20103: tmp = EFFECT_TYPE.FIGHT_TYZD;
                break;
            case 20104: tmp = EFFECT_TYPE.FIGHT_TYZD;
                break;
            case 20105: tmp = EFFECT_TYPE.FIGHT_PADA;
                break;
            case 20106: tmp = EFFECT_TYPE.FIGHT_PADA;
                break;
            case 20107: tmp = EFFECT_TYPE.hag_attack;
                break;
            case 20108: tmp = EFFECT_TYPE.FIGHT_ZLKZ;
                break;
            case 20109: tmp = EFFECT_TYPE.pig_attack;
                break;
            // 20110 and 20112 share FIGHT_LN, and 20120 and 20124 share FIGHT_ZJ.
            case 20110: tmp = EFFECT_TYPE.FIGHT_LN;
                break;
            case 20111: tmp = EFFECT_TYPE.FIGHT_TYZD;
                break;
            case 20112: tmp = EFFECT_TYPE.FIGHT_LN;
                break;
            case 20113: tmp = EFFECT_TYPE.FIGHT_PADA;
                break;
            case 20114: tmp = EFFECT_TYPE.tiger_attack;
                break;
            case 20115: tmp = EFFECT_TYPE.kirin_attack;
                break;
            case 20116: tmp = EFFECT_TYPE.FIGHT_TYJZ;
                break;
            case 20117: tmp = EFFECT_TYPE.FIGHT_ZLKZ;
                break;
            case 20118: tmp = EFFECT_TYPE.spider_attack;
                break;
            case 20119: tmp = EFFECT_TYPE.bone_attack;
                break;
            case 20120: tmp = EFFECT_TYPE.FIGHT_ZJ;
                break;
            case 20121: tmp = EFFECT_TYPE.bird_attack;
                break;
            case 20122: tmp = EFFECT_TYPE.bat_attack;
                break;
            case 20123: tmp = EFFECT_TYPE.FIGHT_TYJZ;
                break;
            case 20124: tmp = EFFECT_TYPE.FIGHT_ZJ;
                break;
            case 20125: tmp = EFFECT_TYPE.ribbit_attack;
                break;
            case 20126: tmp = EFFECT_TYPE.FIGHT_TYZD;
                break;
            case 20127: tmp = EFFECT_TYPE.moncky_attack;
                break;
            case 20128: tmp = EFFECT_TYPE.FIGHT_ZHUA;
                break;
            case 20129: tmp = EFFECT_TYPE.FIGHT_ZLKZ;
                break;
            case 20130: tmp = EFFECT_TYPE.moon_attack;
                break;

        }
        // Every id in 20101 to 20130 reaches a case, so a case that is dropped falls back to
        // FIGHT_TYJZ quietly rather than failing.
        PlayEffect.Play(tmp);
    }

    /// <summary>
    /// Uses the same id range as PlayAttack but its own table. For example, 20102 plays crab_SF
    /// here but FIGHT_TYZD in PlayAttack.
    /// </summary>
    public static void PlayAttack2(uint typeId)
    {
        // No case in this switch yields FIGHT_TYJZ, so PlayAttack2 plays it only when the id falls
        // outside 20101 to 20130.
        EFFECT_TYPE tmp = EFFECT_TYPE.FIGHT_TYJZ;
        switch (typeId)
        {
            case 20101: tmp = EFFECT_TYPE.FIGHT_SWK;
                break;
            case 20102: tmp = EFFECT_TYPE.crab_SF;
                break;
            // FIGHT_TYFS is shared by eight ids here: 20103, 20107, 20116, 20120, 20122, 20123,
            // 20125 and 20126.
            case 20103: tmp = EFFECT_TYPE.FIGHT_TYFS;
                break;
            case 20104: tmp = EFFECT_TYPE.turtle_SF;
                break;
            case 20105: tmp = EFFECT_TYPE.toad_SF;
                break;
            case 20106: tmp = EFFECT_TYPE.mouse_SF;
                break;
            case 20107: tmp = EFFECT_TYPE.FIGHT_TYFS;
                break;
            case 20108: tmp = EFFECT_TYPE.liandao_SF;
                break;
            case 20109: tmp = EFFECT_TYPE.pig_SF;
                break;
            case 20110: tmp = EFFECT_TYPE.fish_SF;
                break;
            // 20101 and 20111 both play FIGHT_SWK, and 20110 and 20112 both play fish_SF.
            case 20111: tmp = EFFECT_TYPE.FIGHT_SWK;
                break;
            case 20112: tmp = EFFECT_TYPE.fish_SF;
                break;
            case 20113: tmp = EFFECT_TYPE.mulberry_SF;
                break;
            case 20114: tmp = EFFECT_TYPE.tiger_SF;
                break;
            case 20115: tmp = EFFECT_TYPE.kirin_SF;
                break;
            case 20116: tmp = EFFECT_TYPE.FIGHT_TYFS;
                break;
            case 20117: tmp = EFFECT_TYPE.robber_SF;
                break;
            case 20118: tmp = EFFECT_TYPE.spider_SF;
                break;
            case 20119: tmp = EFFECT_TYPE.bone_SF;
                break;
            case 20120: tmp = EFFECT_TYPE.FIGHT_TYFS;
                break;
            case 20121: tmp = EFFECT_TYPE.bird_SF;
                break;
            case 20122: tmp = EFFECT_TYPE.FIGHT_TYFS;
                break;
            case 20123: tmp = EFFECT_TYPE.FIGHT_TYFS;
                break;
            case 20124: tmp = EFFECT_TYPE.sox_SF;
                break;
            case 20125: tmp = EFFECT_TYPE.FIGHT_TYFS;
                break;
            case 20126: tmp = EFFECT_TYPE.FIGHT_TYFS;
                break;
            case 20127: tmp = EFFECT_TYPE.moncky_swk;
                break;
            case 20128: tmp = EFFECT_TYPE.FIGHT_FS2;
                break;
            case 20129: tmp = EFFECT_TYPE.tb_SF;
                break;
            case 20130: tmp = EFFECT_TYPE.moon_SF;
                break;
        }
        PlayEffect.Play(tmp);
    }
    /// <summary>
    /// Takes no id, so every miss plays FIGHT_TYDK whatever the type.
    /// </summary>
    public static void PlayMiss()
    {
        EFFECT_TYPE tmp = EFFECT_TYPE.FIGHT_TYDK;
        PlayEffect.Play(tmp);
    }
    /// <summary>
    /// Ids 20101 and 20102 fall through to one shared case. Because that case and the default both
    /// set sea_hurt, any id outside 20101 to 20130 also plays sea_hurt.
    /// </summary>
    public static void PlayHurt(uint typeId)
    {
        EFFECT_TYPE tmp = EFFECT_TYPE.sea_hurt;
        switch (typeId)
        {
            case 20101:
            case 20102:
                tmp = EFFECT_TYPE.sea_hurt;
                break;
            case 20103: tmp = EFFECT_TYPE.flower_hurt;
                break;
            case 20104: tmp = EFFECT_TYPE.turtle_hurt;
                break;
            case 20105: tmp = EFFECT_TYPE.bat_hurt;
                break;
            case 20106: tmp = EFFECT_TYPE.mouse_hurt;
                break;
            // 20107 and 20123 share hag_hurt, and 20106 and 20125 share mouse_hurt.
            case 20107: tmp = EFFECT_TYPE.hag_hurt;
                break;
            case 20108: tmp = EFFECT_TYPE.liandao_hurt;
                break;
            case 20109: tmp = EFFECT_TYPE.pig_hurt;
                break;
            case 20110: tmp = EFFECT_TYPE.fish_hurt;
                break;
            case 20111: tmp = EFFECT_TYPE.bamboo_hurt;
                break;
            case 20112: tmp = EFFECT_TYPE.longnv_hurt;
                break;
            case 20113: tmp = EFFECT_TYPE.mulberry_hurt;
                break;
            case 20114: tmp = EFFECT_TYPE.tiger_hurt;
                break;
            case 20115: tmp = EFFECT_TYPE.kirin_hurt;
                break;
            case 20116: tmp = EFFECT_TYPE.pirate_hurt;
                break;
            case 20117: tmp = EFFECT_TYPE.robber_hurt;
                break;
            case 20118: tmp = EFFECT_TYPE.spider_die;
                break;
            case 20119: tmp = EFFECT_TYPE.bone_hurt;
                break;
            case 20120: tmp = EFFECT_TYPE.deer_hurt;
                break;
            case 20121: tmp = EFFECT_TYPE.bird_hurt;
                break;
            case 20122: tmp = EFFECT_TYPE.bat_hurt;
                break;
            case 20123: tmp = EFFECT_TYPE.hag_hurt;
                break;
            case 20124: tmp = EFFECT_TYPE.sox_hurt;
                break;
            case 20125: tmp = EFFECT_TYPE.mouse_hurt;
                break;
            case 20126: tmp = EFFECT_TYPE.child_hurt;
                break;
            case 20127: tmp = EFFECT_TYPE.moncky_hurt;
                break;
            case 20128: tmp = EFFECT_TYPE.gui_hurt;
                break;
            case 20129: tmp = EFFECT_TYPE.tb_hurt;
                break;
            case 20130: tmp = EFFECT_TYPE.moon_hurt;
                break;
        }
        PlayEffect.Play(tmp);
    }

    /// <summary>
    /// Like PlayMiss, this takes no id and always plays FIGHT_CHANGE.
    /// </summary>
    public static void PlayChangePos()
    {
        EFFECT_TYPE tmp = EFFECT_TYPE.FIGHT_CHANGE;
        PlayEffect.Play(tmp);
    }
}
