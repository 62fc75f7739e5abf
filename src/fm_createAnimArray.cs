/*
 * Builds the animation sequences (FightModule.AnimArray) that fight playback uses for hits, crits,
 * HP and energy changes, position swaps, deaths, skills, misses, and buff add and remove events,
 * and changes the scene directly while doing so. Each public MakeAnimArray_* method uses the
 * AnimPartInterface to find the fight object at a stage position, then either wraps one anim step
 * in a new array or hands off to a skill or buff class's static MakeAnimArray. One
 * Fight_Buff_Control instance records which buff ids each fight object id holds: buff add
 * registers an id before choosing visuals, and buff removal and death clear ids again. Icons,
 * floating labels, skill-name banners and effect prefabs load asynchronously through resLoad.
 * Floating labels are queued per stage position and shown one at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;

public class fm_createAnimArray
{
    /// <summary>
    /// Shared buff registry keyed by fight object id. The hurt, crit-hurt and miss steps receive
    /// this same instance, so they share state with the add, remove and death paths below.
    /// </summary>
    private Fight_Buff_Control _fbc = new Fight_Buff_Control();
    /// <summary>
    /// Holds, for each stage position, the floating buff labels waiting to be shown; the label at
    /// index 0 is the one on screen. A key exists only while its list is non-empty, and ShowBuffLab
    /// relies on that to decide whether to show a new label at once or let it wait.
    /// </summary>
    private Dictionary<FightModule.StagePos, List<GameObject>> stagePosToBuffDic = new Dictionary<FightModule.StagePos, List<GameObject>>();

    private const uint ShowSpace = 800;     // 显示区域长度
    private static System.Action<string> ActCB998;
    private static System.Action<string> ActCB999;
    private static System.Action<string> ActCB1000;
    private static System.Action<string> ActCB1001;
    private static System.Action<string> ActCB1002;
    private static System.Action<string> ActCB1003;

    public fm_createAnimArray()
    { }

    /// <summary>
    /// Returns a one-step array. Neither api nor pos is read here; the step gets only the buff
    /// registry.
    /// </summary>
    public FightModule.AnimArray MakeAnimArray_Hurt(FightModule.AnimPartInterface api, FightModule.StagePos pos)
    {
        FightModule.AnimArray arr = new FightModule.AnimArray();
        arr.Add(new hurt_anim(_fbc));

        return arr;
    }

    public FightModule.AnimArray MakeAnimArray_CritHit(FightModule.AnimPartInterface api, FightModule.StagePos pos)
    {
        FightModule.AnimArray arr = new FightModule.AnimArray();
        arr.Add(new Crithurt_anim(_fbc));
        return arr;
    }

    /// <summary>
    /// Like the hurt builders, the HP and energy builders wrap a single step, but these steps take
    /// no constructor arguments.
    /// </summary>
    public FightModule.AnimArray MakeAnimArray_Hp(FightModule.AnimPartInterface api, FightModule.StagePos pos)
    {
        FightModule.AnimArray arr = new FightModule.AnimArray();
        arr.Add(new hp_anim());
        return arr;
    }

    public FightModule.AnimArray MakeAnimArray_Sp(FightModule.AnimPartInterface api, FightModule.StagePos pos)
    {
        FightModule.AnimArray arr = new FightModule.AnimArray();
        arr.Add(new energy_anim());
        return arr;
    }

    /// <summary>
    /// Both positions are accepted, but the returned step is built without them.
    /// </summary>
    public FightModule.AnimArray MakeAnimArray_Pos(FightModule.AnimPartInterface api, FightModule.StagePos pos1, FightModule.StagePos pos2)
    {
		FightModule.AnimArray arr = new FightModule.AnimArray();
        arr.Add(new tranPos_anim());
        return arr;
    }

    /// <summary>
    /// Buff cleanup runs right away, when the array is built, not when the queued death step later
    /// plays.
    /// </summary>
    public FightModule.AnimArray MakeAnimArray_Dead(FightModule.AnimPartInterface api, FightModule.StagePos pos)
    {
        FightModule.AnimArray arr = new FightModule.AnimArray();
        arr.Add(new dead_anim());
        DeathClearBuff(api, pos);                                    //角色死亡清除所有buff
        return arr;
    }

    /// <summary>
    /// Same as MakeAnimArray_Dead, but queues the crit-death step.
    /// </summary>
    public FightModule.AnimArray MakeAnimArray_CritDead(FightModule.AnimPartInterface api, FightModule.StagePos pos)
    {
        FightModule.AnimArray arr = new FightModule.AnimArray();
        arr.Add(new CritDead_anim());
        DeathClearBuff(api, pos);                                    //角色死亡清除所有buff
        return arr;
    }

    /// <summary>
    /// Maps each skill id to its animation class. Some ids share a sequence, and any unlisted id
    /// returns an empty, non-null array.
    /// </summary>
    public FightModule.AnimArray MakeAnimArray_SKill(FightModule.AnimPartInterface api, uint sklId, FightModule.StagePos pos)
    {
        // The banner is started before the id is matched, so even an unmapped id gets a banner
        // unless ShowSkillName's skip list contains it.
        ShowSkillName(api, sklId, pos);

        switch (sklId)
        {
            case 1101: return FightModule.SKLAA_JJ_1.MakeAnimArray();
            case 1102: return FightModule.SKLAA_JJ_2.MakeAnimArray();
            case 1103: return FightModule.SKLAA_JJ_3.MakeAnimArray();
            case 1104: return FightModule.SKLAA_JJ_4.MakeAnimArray();
            case 1105: return FightModule.SKLAA_JJ_5.MakeAnimArray();
            case 1106: return FightModule.SKLAA_JJ_6.MakeAnimArray();
            case 1107: return FightModule.SKLAA_JJ_7.MakeAnimArray();
            case 1108: return FightModule.SKLAA_JJ_8.MakeAnimArray();
            case 1201: return FightModule.SKLAA_FY_1.MakeAnimArray();
            case 1202: return FightModule.SKLAA_FY_2.MakeAnimArray();
            case 1203: return FightModule.SKLAA_FY_3.MakeAnimArray();
            case 1204: return FightModule.SKLAA_FY_4.MakeAnimArray();
            case 1205: return FightModule.SKLAA_FY_5.MakeAnimArray();
            case 1206: return FightModule.SKLAA_FY_6.MakeAnimArray();
            case 1207: return FightModule.SKLAA_FY_7.MakeAnimArray();
            case 1208: return FightModule.SKLAA_FY_8.MakeAnimArray();
            case 1301: return FightModule.SKLAA_SR_1.MakeAnimArray();
            case 1302: return FightModule.SKLAA_SR_2.MakeAnimArray();
            case 1303: return FightModule.SKLAA_SR_3.MakeAnimArray();
            case 1304: return FightModule.SKLAA_SR_4.MakeAnimArray();
            case 1305: return FightModule.SKLAA_SR_5.MakeAnimArray();
            case 1306: return FightModule.SKLAA_SR_6.MakeAnimArray();
            case 1307: return FightModule.SKLAA_SR_7.MakeAnimArray();
            case 1308: return FightModule.SKLAA_SR_8.MakeAnimArray();
            case 1401: return FightModule.SKLAA_YH_1.MakeAnimArray();
            case 1402: return FightModule.SKLAA_YH_2.MakeAnimArray();
            case 1403: return FightModule.SKLAA_YH_3.MakeAnimArray();
            case 1404: return FightModule.SKLAA_YH_4.MakeAnimArray();
            case 1405: return FightModule.SKLAA_YH_5.MakeAnimArray();
            case 1406: return FightModule.SKLAA_YH_6.MakeAnimArray();
            case 1407: return FightModule.SKLAA_YH_7.MakeAnimArray();
            case 1408: return FightModule.SKLAA_YH_8.MakeAnimArray();
            case 11501: return FightModule.SkillAA_PET_XMPFSkill.MakeAnimArray();
            case 11502: return FightModule.SkillAA_PET_XMZJSkill.MakeAnimArray();
            case 11503: return FightModule.SkillAA_PET_XMCRSkill.MakeAnimArray();
            case 11504: return FightModule.SkillAA_PET_XMJZSkill.MakeAnimArray();
            case 11505: return FightModule.SkillAA_PET_XMCSSkill.MakeAnimArray();
            case 11511: return FightModule.SkillAA_PET_ZHLHSkill.MakeAnimArray();
            case 11512: return FightModule.SkillAA_PET_ZHSQSkill.MakeAnimArray();
            case 11513: return FightModule.SkillAA_PET_ZHBQSkill.MakeAnimArray();
            case 11514: return FightModule.SkillAA_PET_ZHHDSkill.MakeAnimArray();
            case 11515: return FightModule.SkillAA_PET_ZHFLSkill.MakeAnimArray();
            case 11516: return FightModule.SkillAA_PET_ZHBFSkill.MakeAnimArray();
            case 11517: return FightModule.SkillAA_PET_ZHYCSkill.MakeAnimArray();
            case 11518: return FightModule.SkillAA_PET_ZHYLSkill.MakeAnimArray();
            case 11521: return FightModule.SkillAA_PET_WZQYSkill.MakeAnimArray();
            case 11522: return FightModule.SkillAA_PET_WZZRSkill.MakeAnimArray();
            case 11523: return FightModule.SkillAA_PET_WZFYSkill.MakeAnimArray();
            case 11524: return FightModule.SkillAA_PET_WZSHSkill.MakeAnimArray();
            case 11525: return FightModule.SkillAA_PET_WZHRSkill.MakeAnimArray();
            case 11526: return FightModule.SkillAA_PET_WZTLSkill.MakeAnimArray();
            case 11527: return FightModule.SkillAA_PET_WZMJSkill.MakeAnimArray();
            case 20161: return FightModule.SkillAA_BOSS_YLSKILL1.MakeAnimArray();
            case 20162: return FightModule.SkillAA_BOSS_YLSKILL2.MakeAnimArray();
            case 20171: return FightModule.SkillAA_BOSS_GMSKILL1.MakeAnimArray();
            case 20172: return FightModule.SkillAA_BOSS_GMSKILL2.MakeAnimArray();
            case 20173: return FightModule.SkillAA_BOSS_GMSKILL3.MakeAnimArray();
            case 20174: return FightModule.SkillAA_BOSS_GMSKILL4.MakeAnimArray();
            case 20261: return FightModule.SkillAA_BOSS_PHLSKILL1.MakeAnimArray();
            case 20262: return FightModule.SkillAA_BOSS_PHLSKILL2.MakeAnimArray();
            case 20271: return FightModule.SkillAA_BOSS_DJSKILL1.MakeAnimArray();
            case 20272: return FightModule.SkillAA_BOSS_DJSKILL2.MakeAnimArray();
            case 20273: return FightModule.SkillAA_BOSS_DJSKILL3.MakeAnimArray();
            case 20362: return FightModule.SkillAA_BOSS_RBSKILL2.MakeAnimArray();
            case 20363: return FightModule.SkillAA_BOSS_RBSKILL3.MakeAnimArray();
            case 20371: return FightModule.SkillAA_BOSS_BJSKILL1.MakeAnimArray();
            case 20372: return FightModule.SkillAA_BOSS_BJSKILL2.MakeAnimArray();
            case 20373: return FightModule.SkillAA_BOSS_BJSKILL3.MakeAnimArray();
            case 20374: return FightModule.SkillAA_BOSS_BJSKILL4.MakeAnimArray();
            case 20462: return FightModule.SkillAA_BOSS_WXLSKILL2.MakeAnimArray();
            case 20463: return FightModule.SkillAA_BOSS_WXLSKILL3.MakeAnimArray();
            case 20472: return FightModule.SkillAA_BOSS_TWSKILL2.MakeAnimArray();
            case 20473: return FightModule.SkillAA_BOSS_TWSKILL3.MakeAnimArray();
            case 20474: return FightModule.SkillAA_BOSS_TWSKILL3.MakeAnimArray();
            case 20562: return FightModule.SkillAA_BOSS_YJSKILL2.MakeAnimArray();
            case 20563: return FightModule.SkillAA_BOSS_YJSKILL3.MakeAnimArray();
            case 20564: return FightModule.SkillAA_BOSS_YJSKILL4.MakeAnimArray();
            case 20572: return FightModule.SkillAA_BOSS_WWSKILL2.MakeAnimArray();
            case 20573: return FightModule.SkillAA_BOSS_WWSKILL3.MakeAnimArray();

            case 30011: return FightModule.SkillAA_BOSS_LSMSKILL1.MakeAnimArray();
            case 30012: return FightModule.SkillAA_BOSS_LSMSKILL2.MakeAnimArray();
            case 30013: return FightModule.SkillAA_BOSS_LSMSKILL3.MakeAnimArray();
            case 30022: return FightModule.SkillAA_BOSS_SNSKILL2.MakeAnimArray();
            case 30023: return FightModule.SkillAA_BOSS_SNSKILL3.MakeAnimArray();
            case 30031: return FightModule.SkillAA_BOSS_HHESKILL1.MakeAnimArray();
            case 30032: return FightModule.SkillAA_BOSS_HHESKILL2.MakeAnimArray();
            case 30042: return FightModule.SkillAA_BOSS_DZSFSKILL2.MakeAnimArray();
            case 30051: return FightModule.SkillAA_BOSS_SDSKILL1.MakeAnimArray();
            case 30052: return FightModule.SkillAA_BOSS_SDSKILL2.MakeAnimArray();

            case 20375: return FightModule.SkillAA_BOSS_BJSKILL5.MakeAnimArray();
            case 20661: return FightModule.SkillAA_BOSS_MMWCSKILL1.MakeAnimArray();
            case 20662: return FightModule.SkillAA_BOSS_MMWCSKILL2.MakeAnimArray();
            case 20663: return FightModule.SkillAA_BOSS_MMWCSKILL3.MakeAnimArray();
            case 20671: return FightModule.SkillAA_BOSS_SHSKILL1.MakeAnimArray();
            case 20672: return FightModule.SkillAA_BOSS_SHSKILL2.MakeAnimArray();

            case 1002: return FightModule.SKLAA_PET_ATTACK_1.MakeAnimArray();
            // All ids in this case share the move-attack sequence. DoubleResult on the typeId of
            // the object at pos chooses variant 2 over variant 1, so pos must hold a fight object
            // here.
            case 20361: case 20461: case 20571: case 30021: case 1001: case 30041:
            case 20471: case 20561:
                return FightModule.FIGHT_MODEL.DoubleResult(api.GetGoFightObj(pos).typeId) ? FightModule.SKLAA_PET_MOVE_ATTACK_2.MakeAnimArray() : FightModule.SKLAA_PET_MOVE_ATTACK_1.MakeAnimArray();

            default:
                // Ids not listed above play nothing; the log records the id so the gap can be
                // traced.
                Debug.Log("你来的技能ID是" + sklId);
                return new FightModule.AnimArray();
        }
    }

    /// <summary>
    /// The order matters. 13501 is handled before the dead and duplicate checks and is never
    /// registered. After that, a dead target or an id that is already registered returns an empty
    /// array, and only then is the id registered. Every later branch therefore runs with the buff
    /// already recorded, including ids that show no visuals.
    /// </summary>
    public FightModule.AnimArray MakeAnimArray_Buff_Add(FightModule.AnimPartInterface api, uint buffId, FightModule.StagePos target)
    {
        if (buffId == 13501)
        {
            ShowSkillName(api, buffId, target);
            return FightModule.Common_KH.MakeAnimArray();
        }
        // A character counts as dead when the last animation its Spine plugin played was named
        // "dead". GetGoFightObj must return an object for target here.
        if (api.GetGoFightObj(target).sp.getLastAnimName() == "dead")
        {
            Debug.Log("你要加" + buffId + "的" + target + "这个对象已经死了");
            return new FightModule.AnimArray();
        }
        // Ids are narrowed to ushort for the registry, so only values up to 65535 keep their exact
        // value. Every id in this file is below that.
        if (_fbc.isHaveBuf((ushort)buffId, api.GetGoFightObj(target).id))  //自身是否有了这个buff
        {
            Debug.Log(target + "该角色已经有了这个BUFF" + buffId);
            return new FightModule.AnimArray();
        }
        _fbc.addBuf((ushort)buffId, api.GetGoFightObj(target).id);

        // Each branch in this chain returns its own effect class. 13015 also shows the banner, and
        // ids that match none of them fall through to the next group.
        if (buffId == 13002)
            return FightModule.Common_LJ.MakeAnimArray();
        else if (buffId == 13003)
            return FightModule.Common_LJ2.MakeAnimArray();
        else if (buffId == 13004)
            return FightModule.Common_DHD.MakeAnimArray();
        else if (buffId == 13009)
            return FightModule.Common_TWD.MakeAnimArray();
        else if (buffId == 13010)
            return FightModule.CS_BuffAdd.MakeAnimArray();
        else if (buffId == 13011)
            return FightModule.MH_BuffAdd.MakeAnimArray();
        else if (buffId == 13015)
        {
            ShowSkillName(api, buffId, target);
            return FightModule.Common_CR.MakeAnimArray();
        }

        // 10001 to 10006 are the buffs whose attached effects BuffOnStrike replays when 15002 to
        // 15007 are removed.
        if (buffId == 10001)
            return FightModule.Absorb_Phy.MakeAnimArray();
        else if (buffId == 10002)
            return FightModule.Absorb_Mag.MakeAnimArray();
        else if (buffId == 10003)
            return FightModule.Absorb_Hurt.MakeAnimArray();
        else if (buffId == 10004)
            return FightModule.Resist_Phy.MakeAnimArray();
        else if (buffId == 10005)
            return FightModule.Resist_Mag.MakeAnimArray();
        else if (buffId == 10006)
            return FightModule.Resist_Hurt.MakeAnimArray();

        // 12028, further down this chain, is the buff that BuffOnStrike pairs with 15001.
        if (buffId == 12002)
        {
            return FightModule.XMJJ_BuffAdd.MakeAnimArray();
        }
        else if (buffId == 11002)
            return FightModule.SRFJ_BuffAdd.MakeAnimArray();
        else if (buffId == 13019)
            return FightModule.CS2_BuffAdd.MakeAnimArray();
        else if (buffId == 10202)
        {
            // When the buff lands on the local player's own object, it sets Enflag on the fight
            // panel, and MakeAnimArray_Buff_Sub sets it back to false for the same id and player.
            // UIRoot.list[0] must have a Fight_Panel child that carries Fight_UI_Control.
            if (api.GetGoFightObj(target).id == Singleton<GameData>.Instance._roleInfo.playerid)
                UIRoot.list[0].transform.Find("Fight_Panel").GetComponent<Fight_UI_Control>().Enflag = true;
            return FightModule.NLJB_BuffAdd.MakeAnimArray();
        }
        else if (buffId == 12028)
        {
            ShowSkillName(api, buffId, target);
            return FightModule.Common_JG.MakeAnimArray();
        }
        else if (buffId == 12036)
            return FightModule.Common_GZ.MakeAnimArray();
        else if (buffId == 10151)
            return FightModule.Common_XY.MakeAnimArray();
        else if (buffId == 10152)
            return FightModule.SkillAA_PET_XMSLSkill.MakeAnimArray();
        else if (buffId == 11003)
            return new FightModule.AnimArray();
        else if (buffId == 10159)
            return FightModule.Common_RS.MakeAnimArray();
        else if (buffId == 10160)
            return FightModule.Common_ZD.MakeAnimArray();

        // These three ids return their own effect before AddBuffIcon, so they get no icon and no
        // floating label.
        if (buffId == 10112)                                                                            
            return FightModule.SPEED_SUB.MakeAnimArray();
        else if (buffId == 10102 || buffId == 10117)                                                                            
            return FightModule.SPEED_ADD.MakeAnimArray();
        else if (buffId == 10157)                                                                            
            return FightModule.HP_ADD.MakeAnimArray();

        // Only ids that reach this point get an icon in the Buffs grid and a floating label. An id
        // with no sprite case still gets an icon object that keeps the prefab's sprite.
        AddBuffIcon(api, buffId, target);

        // Ids in this list also play the buff_up prefab at the target's stage position. The buff
        // id is used as the Spine animation name, so the prefab needs an animation named after
        // each listed id. The effect destroys itself when its non-looping animation ends.
        if (buffId == 10013 || buffId == 10014 || buffId == 10016 || buffId == 10017 || buffId == 10018 || buffId == 10019 || buffId == 10020 || buffId == 10053 || buffId == 10054 ||
            buffId == 10101 || buffId == 10103 || buffId == 10104 || buffId == 10105 || buffId == 10116 || buffId == 10118 || buffId == 10121 || buffId == 10122)
        {
            Singleton<resLoad>.Instance.loadRes("Prefab/fight/buff/buff_up", go =>
            {
                if (go == null)
                    return;

                GameObject _eff = MonoBehaviour.Instantiate(go) as GameObject;
                SpinePlugin _sp = _eff.GetComponent<SpinePlugin>();
                _eff.transform.position = target.ToVector3();
                _sp.SetSortOrder(11);
                _sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, s => { GameObject.Destroy(_eff); },
                            buffId.ToString()
                            ));
            });
        }
        else if (buffId == 10011 || buffId == 10012 || buffId == 10015 || buffId == 10051 || buffId == 10052 || buffId == 10055 || buffId == 10056 || buffId == 10111)
        {
            Singleton<resLoad>.Instance.loadRes("Prefab/fight/buff/buff_lower", go =>
            {
                if (go == null)
                    return;

                GameObject _eff = MonoBehaviour.Instantiate(go) as GameObject;
                SpinePlugin _sp = _eff.GetComponent<SpinePlugin>();
                _eff.transform.position = target.ToVector3();
                _sp.SetSortOrder(11);
                _sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, s => { GameObject.Destroy(_eff); },
                            buffId.ToString()
                            ));
            });
        }

        // The tail's visuals are side effects, so the array returned here holds no step.
        return new FightModule.AnimArray();
    }


    /// <summary>
    /// The single-id blocks at the top, plus 10158, 10153, 11003 and 15001 to 15007, return without
    /// touching the registry, the icon grid or attached buff objects. Only ids that reach the end
    /// are unregistered, and only those have their icon and attached object removed.
    /// </summary>
    public FightModule.AnimArray MakeAnimArray_Buff_Sub(FightModule.AnimPartInterface api, uint buffId, FightModule.StagePos target)
    {
        if (buffId == 12016)
        {
            ShowSkillName(api, buffId, target);
            return FightModule.SkillAA_PET_WZZBSkill.MakeAnimArray();
        }
        if (buffId == 12019)
        {
            ShowSkillName(api, buffId, target);
            return FightModule.SkillAA_PET_WZJWSkill.MakeAnimArray();
        }
        if (buffId == 12025)
        {
            return FightModule.SkillAA_PET_WZJFSkill.MakeAnimArray();
        }
        if (buffId == 12026)
        {
            ShowSkillName(api, buffId, target);
            return FightModule.SkillAA_PET_TYYZSkill.MakeAnimArray();
        }
        if (buffId == 12030)
        {
            return FightModule.SkillAA_PET_TYFYSkill.MakeAnimArray();
        }
        if (buffId == 12031)
        {
            return FightModule.SkillAA_PET_TYCBSkill.MakeAnimArray();
        }
        if (buffId == 12034)
        {
            ShowSkillName(api, buffId, target);
            return FightModule.SkillAA_PET_TYRZSkill.MakeAnimArray();
        }
        if (buffId == 12008)
        {
            return FightModule.SkillAA_PET_XMHHSkill.MakeAnimArray();
        }
        if (buffId == 12011)
        {
            return FightModule.SkillAA_PET_ZHEMSkill.MakeAnimArray();
        }
        if (buffId == 12013)
        {
            return FightModule.SkillAA_PET_ZHXSSkill.MakeAnimArray();
        }
        if (buffId == 12015)
        {
            ShowSkillName(api, buffId, target);
            return FightModule.SkillAA_PET_ZHJLSkill.MakeAnimArray();
        }
        if (buffId == 13005)
        {
            return FightModule.SkillAA_BOSS_DJFUHUO.MakeAnimArray();
        }
        if (buffId == 13006)
        {
            return FightModule.SkillAA_BOSS_PHLSKILL3.MakeAnimArray();
        }
        if (buffId == 10201)
        {
            return FightModule.SkillAA_PET_TYHBSkill.MakeAnimArray();
        }

        if (buffId == 10158)
        {
            // 10158 restores idle. TypeIds 20033 and 20034 play anim_1 once and then loop idle,
            // every other type loops idle directly, and an attached pet also goes back to looping
            // idle.
            FightModule.FIGHT_OBJECT fo = api.GetGoFightObj(target);
            if (fo != null)
            {
                if ((fo.typeId == 20033 || fo.typeId == 20034))
                {
                    fo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, s => { }, "anim_1", "idle"));
                }
                else
                {
                    fo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, s => { }, "idle"));
                }
            }

            if (fo != null && fo.pet != null)
                fo.pet.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, s => { }, "idle"));
            return new FightModule.AnimArray();
        }

        if (buffId == 10153)
        {
            // Plays anim_1 of the common_10153 effect once at the stage position, then destroys
            // it.
            Singleton<resLoad>.Instance.loadRes("Prefab/fight/common_10153", go =>
            {
                if (go == null)
                    return;

                GameObject _eff = MonoBehaviour.Instantiate(go) as GameObject;
                SpinePlugin _sp = _eff.GetComponent<SpinePlugin>();
                _eff.transform.position = target.ToVector3();
                _sp.SetSortOrder(11);
                _sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, s => { GameObject.Destroy(_eff); },
                            "anim_1"
                            ));
            });

            return new FightModule.AnimArray();
        }
        if (buffId == 11003)
        {
            // GameObject.Find searches the whole scene by name and returns only one active match,
            // so only one Buff_QSY is removed per call.
            GameObject Buff_QSY = GameObject.Find("Buff_QSY");
            if (Buff_QSY != null)
                GameObject.Destroy(Buff_QSY);
            return new FightModule.AnimArray();
        }
        if (buffId >= 15001 && buffId <= 15007)
        {
            // Each id from 15001 to 15007 replays the attached effect of a paired buff;
            // BuffOnStrike holds the pairs.
            BuffOnStrike(api, buffId, target);
            return new FightModule.AnimArray();
        }
        if (buffId == 13015)
        {

            // For typeId 20033 the idle loop is restored. This branch does not return, so 13015
            // also goes through the common removal below.
            FightModule.FIGHT_OBJECT fo = api.GetGoFightObj(target);
            if (fo.typeId == 20033)
            {
                fo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, s => { }, "idle"));
            }
        }
        if (buffId == 10202 && api.GetGoFightObj(target).id == Singleton<GameData>.Instance._roleInfo.playerid)
        {
            UIRoot.list[0].transform.Find("Fight_Panel").GetComponent<Fight_UI_Control>().Enflag = false;
        }

        // SubBuffIcon only logs when no icon exists, and its true or false result is not used
        // here.
        _fbc.subBuf((ushort)buffId, api.GetGoFightObj(target).id);			//删除buff
        SubBuffIcon(api, buffId, target);																	//删除BUFFIcon

        // Attached buff objects are found by the prefab name plus the "(Clone)" suffix Unity adds
        // on Instantiate. For example, id 13004 is looked up as buff_13004(Clone) under tf_p.
        if (api.GetGoFightObj(target).tf_p.Find("buff_" + buffId + "(Clone)") != null)
        {
            // 13004 and 13009 play anim_3 once, and the object is destroyed when that animation
            // ends. The object is looked up again inside the callback, at the moment the animation
            // finishes.
            if (buffId == 13004 || buffId == 13009)
            {
                api.GetGoFightObj(target).tf_p.Find("buff_" + buffId + "(Clone)").GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, s =>
                {
                    GameObject.Destroy(api.GetGoFightObj(target).tf_p.Find("buff_" + buffId + "(Clone)").gameObject);
                }, "anim_3"));
            }
            else
            {
                GameObject.Destroy(api.GetGoFightObj(target).tf_p.Find("buff_" + buffId + "(Clone)").gameObject);
            }
        }
        return new FightModule.AnimArray();
    }

    /// <summary>
    /// Same one-step pattern as hurt, sharing the buff registry; neither position is read.
    /// </summary>
    public FightModule.AnimArray MakeAnimArray_Miss(FightModule.AnimPartInterface api, FightModule.StagePos pos, FightModule.StagePos target)
    {
        FightModule.AnimArray arr = new FightModule.AnimArray();
        arr.Add(new Miss_anim(_fbc));
        return arr;
    }

    //----------------------- Private Func ------------------------------|
    private void AddBuffIcon(FightModule.AnimPartInterface api, uint buffId, FightModule.StagePos target)
    {
        // Finds the character's Buffs grid or creates it. The grid is made synchronously so that
        // it already exists when the async icon callback parents to it, and later adds reuse it.
        UIGrid _ug = null;
        if (api.GetGoFightObj(target).tf_p.Find("Buffs") != null)
            _ug = api.GetGoFightObj(target).tf_p.Find("Buffs").GetComponent<UIGrid>();
        else
        {
            GameObject go = new GameObject();
            go.name = "Buffs";
            _ug = go.AddComponent<UIGrid>();
            _ug.transform.SetParent(api.GetGoFightObj(target).tf_p);
            // A new grid sits GetHight() / 100 local units above tf_p; for example, a height of
            // 300 puts it at y 3. Its cells are 0.4 by 0.4, centered on the pivot.
            _ug.transform.localPosition = new Vector3(0, api.GetGoFightObj(target).sp.GetHight() / 100, 0);
            _ug.cellWidth = 0.4f;
            _ug.cellHeight = 0.4f;
            _ug.pivot = UIWidget.Pivot.Center;
        }


        // The icon is created in the load callback. The dead check stops an icon from being
        // attached to a character that died while the prefab was loading.
        Singleton<resLoad>.Instance.loadRes("Prefab/fight/buff/buff", _go =>
        {
            if (_go == null)
                return;
            if (api.GetGoFightObj(target).sp.getLastAnimName() == "dead")
            {
                Debug.Log("当你异步加载完这个buffICon,黄花菜都凉了");
                return;
            }

            GameObject go = MonoBehaviour.Instantiate(_go) as GameObject;
            // The icon is named after the buff id, and SubBuffIcon uses that name to find and
            // destroy it.
            go.name = buffId.ToString();
            go.transform.SetParent(_ug.transform);
            go.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

            UISprite _icon = go.transform.GetComponent<UISprite>();

            // Several ids share a sprite; an id with no case keeps the prefab's sprite.
            switch (buffId)
            {
                case 10011: _icon.spriteName = "fang2"; break;
                case 10012: _icon.spriteName = "kang2"; break;
                case 10015: _icon.spriteName = "shang2"; break;

                case 10016: case 10018: _icon.spriteName = "fang"; break;
                case 10017: case 10019: _icon.spriteName = "kang"; break;
                case 10020: _icon.spriteName = "shang"; break;

                case 10051: case 10055: _icon.spriteName = "gong2"; break;
                case 10052: case 10056: _icon.spriteName = "fa2"; break;

                case 10013: case 10053: case 13012: _icon.spriteName = "gong"; break;
                case 10014: case 10054: _icon.spriteName = "fa"; break;

                case 10101: _icon.spriteName = "ming"; break;
                case 10103: case 10118: _icon.spriteName = "shan"; break;
                case 10104: _icon.spriteName = "bao"; break;
                case 10105: _icon.spriteName = "ji"; break;
                case 10106: _icon.spriteName = "bao2"; break;
                case 13008: _icon.spriteName = "shan"; break;
                case 13007: _icon.spriteName = "shang2"; break;
                case 10111: _icon.spriteName = "ming2"; break;
                case 10116: _icon.spriteName = "ming"; break;
                case 10121: case 10122: _icon.spriteName = "shang"; break;

                default: break;
            }
            // Lays the grid out again so the new icon takes its cell.
            _ug.Reposition();
        });

        // The label load starts straight away, separate from the icon load, so the two can finish
        // in either order.
        ShowBuffLab(api, buffId, target);
    }

    /// <summary>
    /// Loads one floating label for the id, sets its text sprite, width and buffState sprite by
    /// buff id, and adds it to the queue for its stage position.
    /// </summary>
    private void ShowBuffLab(FightModule.AnimPartInterface api, uint buffId, FightModule.StagePos pos)
    {
        Singleton<resLoad>.Instance.loadRes("Prefab/fight/buff/buffLab", _go =>
        {
            if (_go == null)
                return;
            if (api.GetGoFightObj(pos).sp.getLastAnimName() == "dead")
            {
                Debug.Log("当你异步加载完这个buffICon,黄花菜都凉了");
                return;
            }

            GameObject go = GameObject.Instantiate(_go) as GameObject;
            go.name = buffId.ToString();
            go.transform.SetParent(api.GetGoFightObj(pos).tf_p);
            // The label sits GetHight() / 200 above tf_p, half the grid's offset; for example, a
            // height of 400 gives y 2.
            go.transform.localPosition = new Vector3(0, api.GetGoFightObj(pos).sp.GetHight() / 200, 0);
            go.transform.localScale = new Vector3(0.015f, 0.015f, 0.015f);
            UISprite us = go.transform.GetComponent<UISprite>();
            UISprite us1 = go.transform.Find("buffState").GetComponent<UISprite>();
            // Both sprites start blank, so an id without a case gives an empty label that still
            // takes its turn in the queue.
            us.spriteName = string.Empty;
            us1.spriteName = string.Empty;

            switch (buffId)
            {
                case 10101: us.spriteName = "mzl"; us.GetComponent<UIWidget>().width = 84; us1.spriteName = "shang"; break;
                case 10102: us.spriteName = "sd"; us.GetComponent<UIWidget>().width = 56; us1.spriteName = "shang"; break;
                case 10103: case 10118: us.spriteName = "sbl"; us.GetComponent<UIWidget>().width = 84; us1.spriteName = "shang"; break;
                case 10104: us.spriteName = "bjl"; us.GetComponent<UIWidget>().width = 84; us1.spriteName = "shang"; break;
                case 10105: us.spriteName = "bjsh"; us.GetComponent<UIWidget>().width = 110; us1.spriteName = "shang"; break;
                case 10106: us.spriteName = "bjl2"; us.GetComponent<UIWidget>().width = 84; us1.spriteName = "xia"; break;
                case 10111: us.spriteName = "mzl2"; us.GetComponent<UIWidget>().width = 84; us1.spriteName = "xia"; break;
                case 10116: us.spriteName = "mzl"; us.GetComponent<UIWidget>().width = 84; us1.spriteName = "shang"; break;
                case 10117: us.spriteName = "sd"; us.GetComponent<UIWidget>().width = 56; us1.spriteName = "shang"; break;
                case 10121: us.spriteName = "shjs"; us.GetComponent<UIWidget>().width = 110; us1.spriteName = "shang"; break;
                case 10122: us.spriteName = "shjs"; us.GetComponent<UIWidget>().width = 110; us1.spriteName = "shang"; break;


                // Cases that set no width keep the prefab's width.
                case 10011: us.spriteName = "wlfy2"; us1.spriteName = "xia"; break;
                case 10012: us.spriteName = "fsfy2"; us.GetComponent<UIWidget>().width = 110; us1.spriteName = "xia"; break;
                // 10015 and 10020 each start a second label load, for 10012 and 10014. That label
                // joins the same position's queue whenever its load finishes, so the order of the
                // pair is not fixed.
                case 10015:
                    us.spriteName = "wlfy2"; us1.spriteName = "xia";
                    ShowBuffLab(api, (uint)10012, pos);
                    break;

                case 10016: us.spriteName = "wlfy"; us.GetComponent<UIWidget>().width = 110; us1.spriteName = "shang"; break;
                case 10017: case 10019: us.spriteName = "fsfy"; us.GetComponent<UIWidget>().width = 110; us1.spriteName = "shang"; break;
                case 10020:
                    us.spriteName = "wlgj"; us.GetComponent<UIWidget>().width = 110; us1.spriteName = "shang";
                    ShowBuffLab(api, (uint)10014, pos);
                    break;
                case 10018: us.spriteName = "wlfy"; us.GetComponent<UIWidget>().width = 110; us1.spriteName = "shang"; break;

                case 10051: us.spriteName = "wlgj2"; us.GetComponent<UIWidget>().width = 110; us1.spriteName = "xia"; break;
                case 10052: us.spriteName = "fsgj2"; us.GetComponent<UIWidget>().width = 110; us1.spriteName = "xia"; break;
                case 10055:
                    us.spriteName = "wlgj2"; us.GetComponent<UIWidget>().width = 110; us1.spriteName = "xia";
                    break;
                case 10056:
                    us.spriteName = "fsgj2"; us.GetComponent<UIWidget>().width = 110; us1.spriteName = "xia";
                    break;

                case 10013: case 10053: case 13012: us.spriteName = "wlgj"; us.GetComponent<UIWidget>().width = 110; us1.spriteName = "shang"; break;
                case 10014: case 10054: us.spriteName = "fsgj"; us.GetComponent<UIWidget>().width = 110; us1.spriteName = "shang"; break;

                case 13008: us.spriteName = "sd"; us.GetComponent<UIWidget>().width = 56; us1.spriteName = "shang"; break;
                case 13007: us.spriteName = "shjs2"; us.GetComponent<UIWidget>().width = 110; us1.spriteName = "xia"; break;

                default: break;
            }


            // The label stays hidden until its turn. If the position already has a queue, the
            // label waits at the end of it; otherwise it starts a new queue and is shown at once.
            go.SetActive(false);
            if (stagePosToBuffDic.ContainsKey(pos))
            {
                stagePosToBuffDic[pos].Add(go);
            }
            else
            {
                stagePosToBuffDic.Add(pos, new List<GameObject> { go });
                Show(pos, go);
            }
        });
    }

    /// <summary>
    /// Shows one label, waits 0.5 s, fades it from alpha 1 to 0 over 0.5 s, then destroys it and
    /// shows the next label queued at that position. Labels for one position therefore appear one
    /// after another, about one second each. The key is removed once the queue is empty, so the
    /// next ShowBuffLab starts a fresh queue.
    /// </summary>
    void Show(FightModule.StagePos pos, GameObject buff)
    {
        buff.SetActive(true);

        TweenAlpha ta = buff.AddComponent<TweenAlpha>();
        ta.delay = 0.5f;
        ta.duration = 0.5f;
        ta.from = 1;
        ta.to = 0;

        ta.AddOnFinished(delegate ()
        {
            stagePosToBuffDic[pos].Remove(buff);
            GameObject.Destroy(buff);
            if (stagePosToBuffDic[pos].Count > 0)
            {
                Show(pos, stagePosToBuffDic[pos][0]);
            }
            else
            {
                stagePosToBuffDic.Remove(pos);
            }
        });
        ta.PlayForward();
    }

    /// <summary>
    /// Coroutine that shows the label after time seconds. It moves the label 0.6 units down over 1
    /// s when its buffState sprite is "xia" and up otherwise, starts a 0.5 s fade to 0 after 0.5 s,
    /// and destroys it after another 0.5 s.
    /// </summary>
    IEnumerator show(float time, GameObject go, FightModule.StagePos pos)
    {
        yield return new WaitForSeconds(time);
        go.SetActive(true);
        Vector3 v3 = new Vector3();
        UISprite us = go.transform.Find("buffState").GetComponent<UISprite>();
        if (us.spriteName == "xia")
        {
            v3 = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y - 0.6f, go.transform.localPosition.z);
        }
        else
        {
            v3 = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y + 0.6f, go.transform.localPosition.z);
        }

        TweenPosition.Begin(go, 1f, v3);

        yield return new WaitForSeconds(0.5f);
        TweenAlpha.Begin(go, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);
        GameObject.Destroy(go);
    }

    /// <summary>
    /// Destroys the icon named after the buff id in the Buffs grid and returns true only if that
    /// icon existed. When the character has no Buffs grid, nothing happens and false is returned.
    /// </summary>
    private bool SubBuffIcon(FightModule.AnimPartInterface api, uint buffId, FightModule.StagePos target)
    {
        UIGrid _ug = null;
        bool _succeed = false;
        if (api.GetGoFightObj(target).tf_p.Find("Buffs") != null)
        {
            _ug = api.GetGoFightObj(target).tf_p.Find("Buffs").GetComponent<UIGrid>();
            Transform _tf = _ug.transform.Find(buffId.ToString());
            if (_tf != null)
            {
                GameObject.Destroy(_tf.gameObject);
                // Removing the 11002 icon also sets the character back to looping idle.
                if (buffId == 11002)
                {
                    api.GetGoFightObj(target).sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, s => { }, "idle"));
                }
                // Destroy only takes effect at the end of the frame, so this immediate Reposition
                // may still count the old child. Setting repositionNow asks the grid to lay out
                // again on its next update.
                _ug.Reposition();
                _ug.repositionNow = true;
                _succeed = true;
            }
            else
                Debug.Log("你要删除的" + buffId + "没增加过");
        }
        return _succeed;
    }

    /// <summary>
    /// The listed ids get no banner. Every other id, including buff ids passed in by the buff
    /// handlers, loads word_jn and sets its sprite name to the id's digits.
    /// </summary>
    private void ShowSkillName(FightModule.AnimPartInterface api, uint sklId, FightModule.StagePos pos)
    {
        if (sklId == 1002 || sklId == 1001 || sklId == 20161 || sklId == 20171 || sklId == 20261 || sklId == 20271 || sklId == 20361 ||
            sklId == 20371 || sklId == 20461 || sklId == 20471 || sklId == 20561 || sklId == 20571 || sklId == 20661 || sklId == 20671 ||
            sklId == 30021 || sklId == 30031 || sklId == 30041 || sklId == 30051)
        {

        }
        else
        {
            Singleton<resLoad>.Instance.loadRes("Prefab/fight/word_jn", go =>
            {
                GameObject go2 = MonoBehaviour.Instantiate(go) as GameObject;
                go2.name = "word_jn";
                SpinePlugin sp = go2.GetComponent<SpinePlugin>();
                UISprite us = sp.transform.Find("SkeletonUtility-Root/root/size/Z/Sprite").GetComponent<UISprite>();
                us.alpha = 0;
                us.spriteName = sklId.ToString();
                FightModule.FIGHT_OBJECT fo = api.GetGoFightObj(pos);
                // The banner is placed 3 world units above the stage position, not above the fight
                // object.
                Vector3 pv3 = pos.ToVector3();
                pv3.y += 3;
                go2.transform.position = pv3;
                go2.SetActive(true);
                // The sprite fades in over 0.25 s, the Spine attack event fades it out over 0.33
                // s, and the whole banner is destroyed when anim_1 ends.
                TweenAlpha.Begin(us.gameObject, 0.25f, 1);
                sp.onAttackEvent = () =>
                {
                    TweenAlpha.Begin(us.gameObject, 0.33f, 0);
                };

                sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, s => { MonoBehaviour.Destroy(sp.gameObject); }, "anim_1"));
            });
        }

    }

    //角色死亡清楚所有buff
    private void DeathClearBuff(FightModule.AnimPartInterface api, FightModule.StagePos target)
    {
        UIGrid _ug = null;
        FightModule.FIGHT_OBJECT fobj = api.GetGoFightObj(target);
        List<ushort> buffs = _fbc.getBuffsById(fobj.id);
        if (buffs != null)
        {
            for (int i = 0; i < buffs.Count; i++)
            {
                Transform _buff = fobj.tf_p.Find("buff_" + buffs[i] + "(Clone)");
                if (_buff != null)
                    GameObject.Destroy(_buff.gameObject);
            }
        }

        if (fobj.tf_p.Find("Buffs") != null)
        {
            _ug = api.GetGoFightObj(target).tf_p.Find("Buffs").GetComponent<UIGrid>();
            // Destroy is deferred to the end of the frame, so childCount stays the same during
            // this loop and every index up to it is visited.
            for (int i = 0; i < _ug.transform.childCount; i++)
            {
                GameObject.Destroy(_ug.GetChild(i).gameObject);
            }
        }
        _fbc.clearBuffById(fobj.id);
    }

    /// <summary>
    /// Maps 15001 to 12028 and 15002 to 15007 to 10001 to 10006 in order; for example, 15004 gives
    /// 10003. If the character has that buff registered and its buff_&lt;id&gt;(Clone) object
    /// exists, the object plays anim_2 once and then loops anim_1. A missing registry entry or
    /// object only produces a log.
    /// </summary>
    private void BuffOnStrike(FightModule.AnimPartInterface api, uint _buffId, FightModule.StagePos target)
    {
        FightModule.FIGHT_OBJECT fo = api.GetGoFightObj(target);
        // The range check in MakeAnimArray_Buff_Sub passes only 15001 to 15007, so one of the
        // seven assignments below always sets tmpId.
        uint tmpId = 0;
        if (_buffId == 15001) tmpId = 12028;
        if (_buffId == 15002) tmpId = 10001;
        if (_buffId == 15003) tmpId = 10002;
        if (_buffId == 15004) tmpId = 10003;
        if (_buffId == 15005) tmpId = 10004;
        if (_buffId == 15006) tmpId = 10005;
        if (_buffId == 15007) tmpId = 10006;

        if (_fbc.getBuffsById(fo.id) != null)
        {
            List<ushort> buffs = _fbc.getBuffsById(fo.id);
            if (buffs.Contains((ushort)tmpId))
            {
                if (fo.tf_p.Find("buff_" + tmpId + "(Clone)") != null)
                {
                    fo.tf_p.Find("buff_" + tmpId + "(Clone)").GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, s => { }, "anim_2", "anim_1"));
                }
                else
                {
                    Debug.Log("这个buff" + tmpId + "在人上面找不到");
                }
            }
            else
            {
                Debug.Log("这个buff" + tmpId + "不存在的");
            }
        }
    }

}
