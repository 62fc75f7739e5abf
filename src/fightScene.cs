/*
 * Runs the client side of a turn-based battle: it loads the backdrop and round widgets, places the
 * fighters, collects the player's skill or slot-swap choice each round, plays back the round the
 * server returns and then routes to a result screen. Awake hooks three server commands and plugs
 * this class's ChangeHp, ChangeSp, Transpos and Dead into a ControlCentre, which calls them during
 * PlayRound so that dObjects and the HUD follow the animation. initScene loads the assets and
 * initFightObjects places the fighters, and each reports back through its callback. readyFight
 * then asks the server to begin a round, acceptRound opens it, the player's choice is sent, and
 * animPlay plays the result. When playback ends, animPlay either requests the next round or, if
 * fightOver has set _fightIsOver, shows the results.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using FightModule;
using System;
using dataDefine;
using FIGHT;
using structDefine;
using System.Linq.Expressions;

public class fightScene : MonoBehaviour
{

    /// <summary>
    /// The local player's skills, split by the slot they can be used from. A skill goes to
    /// dSkill3pos when the decimal text of its usePos contains a 3, and to dSkill12pos otherwise.
    /// setSkillPanel lists one of the two sets depending on the player's current slot, and when the
    /// round timer runs out acceptRound takes the first key of the matching set.
    /// </summary>
    Dictionary<ushort, FIGHT_SKILL> dSkill3pos = new Dictionary<ushort, FIGHT_SKILL>();
    Dictionary<ushort, FIGHT_SKILL> dSkill12pos = new Dictionary<ushort, FIGHT_SKILL>();
    /// <summary>
    /// Every fighter on the field, keyed by getSvrPos. The HUD refresh in Transpos reads keys 1 to
    /// 3 as the red side and 4 to 6 as the blue side. A pet hangs off its owner's pet field at slot
    /// plus 10, so callbacks that address a slot above 10 are mapped back to the key slot minus 10.
    /// ChangeHp, ChangeSp, Dead and Transpos keep these entries in step with the animation.
    /// </summary>
    Dictionary<byte, FIGHT_OBJECT_INFO> dObjects = new Dictionary<byte, FIGHT_OBJECT_INFO>();

    /// <summary>
    /// Result data that fightOver fills from the server message. showFightOver reads it later, once
    /// the final round's animation has finished.
    /// </summary>
    public struct FIGHT_OVER_INFO
    {
        public CAMP selfTeam;
        public FIGHT_ROOM_TYPE gm;
        public bool winer;
        public int coins;
        public int diamond;
        public int exp;
        public List<itemCount> lsItem;
        /// <summary>
        /// Damage entries for each fighter. fightOver copies their display fields from dObjects and
        /// removes any entry whose id is not on the field.
        /// </summary>
        public Dictionary<uint, FIGHT_SHURT> dFshurt;
    }
    FIGHT_OVER_INFO _foi = new FIGHT_OVER_INFO();

    /// <summary>
    /// A usable skill: its level from the role's skill table and its description row. setSkillPanel
    /// orders the list by the row's needPower and id.
    /// </summary>
    public struct FIGHT_SKILL
    {
        public short lv;
        public ldbDefine.SKILL_DES sd;
    }

    ControlCentre fight_cc;
    Fight_UI_Control fight_uic;
    Fight_OBJ_Control fight_objc;
    SpriteRenderer fight_bg;
    SpriteRenderer round_d;
    SpinePlugin spine_Round;
    showRound show_Round;
    GameObject t_Light;
    Transform t_kwShadow;
    SpinePlugin meCircle;

    /// <summary>
    /// Round number sent by the server in acceptRound. Every skill, swap and round-begin request
    /// sends it back.
    /// </summary>
    byte _curRound;
    /// <summary>
    /// Set by fightOver. When playback ends, animPlay checks it to choose between the result screen
    /// and a request for the next round.
    /// </summary>
    bool _fightIsOver;
    /// <summary>
    /// The local player's own fighter entry, found by matching playerid in initFightObjects. It
    /// stays null when the player is not among the fighters, and the self-specific HUD paths check
    /// it before use.
    /// </summary>
    FIGHT_OBJECT_INFO _selfFoi;
    bool _isTeamCaptain;
    FIGHT_ROOM_TYPE _frt;

    TACTICAL t1, t2;

    /// <summary>
    /// True while animPlay's round is playing. Transpos reads it so that a swap during playback
    /// does not reopen the control panel.
    /// </summary>
    bool playAnimIng = false;

    new CAMP _selfCamp;

    /// <summary>
    /// Fighters that cancelHighLightObject returns to their side parent, layer, scale, position and
    /// sort order before the list is cleared.
    /// </summary>
    List<FightModule.FIGHT_OBJECT> _lsHightObj = new List<FightModule.FIGHT_OBJECT>();

    /// <summary>
    /// These lists hold the light-marker and empty-slot copies made by highLightObject, so that
    /// cancelHighLightObject can destroy them all.
    /// </summary>
    List<GameObject> _lsSight = new List<GameObject>();
    List<GameObject> _lsKwShadow = new List<GameObject>();

    /// <summary>
    /// Transform of the boss waiting panel once it is shown. acceptRound closes the panel if it is
    /// still active when a round begins.
    /// </summary>
    Transform bossWaitUI;

    /// <summary>
    /// Registers the three server command handlers and builds the ControlCentre. The FI slots must
    /// be filled before any round plays, because ControlCentre calls them inside PlayRound. They
    /// cover damage calculation, the animation-array builders, lookup of a fighter's scene object
    /// by slot, and the four state callbacks of this class that mirror each change into dObjects
    /// and the HUD. OnDestroy removes the same three handlers.
    /// </summary>
    void Awake()
    {
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_acceptRound, acceptRound);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_animData, animPlay);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_fightOver, fightOver);

        fight_bg = transform.Find("fight_bg").GetComponent<SpriteRenderer>();
        round_d = transform.Find("round_d").GetComponent<SpriteRenderer>();
        // The UI controller is added to the Fight_Panel under the first UIRoot rather than to this
        // object, so it lives in the UI hierarchy.
        fight_uic = UIRoot.list[0].transform.Find("Fight_Panel").gameObject.AddComponent<Fight_UI_Control>();
        fight_objc = transform.Find("Fight_Objs").gameObject.AddComponent<Fight_OBJ_Control>();

        fight_cc = new ControlCentre();
        fm_createAnimArray a = new fm_createAnimArray();

        fight_cc.FI.CalcHurt = new ICalcHurt(new fm_calc().CalcHurt);

        fight_cc.FI.MakeAA_Hurt         = new IMakeAnimArray_Hurt(a.MakeAnimArray_Hurt);
        fight_cc.FI.MakeAA_CritHit      = new IMakeAnimArray_CritHit(a.MakeAnimArray_CritHit);
        fight_cc.FI.MakeAA_Hp           = new IMakeAnimArray_Hp(a.MakeAnimArray_Hp);
        fight_cc.FI.MakeAA_Sp           = new IMakeAnimArray_Sp(a.MakeAnimArray_Sp);
        fight_cc.FI.MakeAA_Dead         = new IMakeAnimArray_Dead(a.MakeAnimArray_Dead);
        fight_cc.FI.MakeAA_CritDead     = new IMakeAnimArray_CritDead(a.MakeAnimArray_CritDead);
        fight_cc.FI.MakeAA_Skill        = new IMakeAnimArray_SKill(a.MakeAnimArray_SKill);
        fight_cc.FI.MakeAA_Buff_Add     = new IMakeAnimArray_Buff(a.MakeAnimArray_Buff_Add);
        fight_cc.FI.MakeAA_Buff_Del     = new IMakeAnimArray_Buff(a.MakeAnimArray_Buff_Sub);
        fight_cc.FI.MakeAA_Miss         = new IMakeAnimArray_Miss(a.MakeAnimArray_Miss);
        fight_cc.FI.MakeAA_Transpos     = new IMakeAnimArray_Transpos(a.MakeAnimArray_Pos);

        fight_cc.FI.api.GetGoFightObj   = new IGetGoFightObj(fight_objc.getObjectByPos);

        fight_cc.FI.ChangeHp            = new IChangeHp(ChangeHp);
        fight_cc.FI.ChangeSp            = new IChangeSp(ChangeSp);
        fight_cc.FI.Transpos            = new ITranspos(Transpos);
        fight_cc.FI.Dead                = new IDead(Dead);
    }

    /// <summary>
    /// Opens the in-battle chat only outside PVE, and only when the player's team has a nonzero id
    /// and at least two members. _frt is read here, so it matches the room only if initScene ran
    /// before Start; otherwise it still holds the enum's default value.
    /// </summary>
    void Start()
    {
        if (_frt != FIGHT_ROOM_TYPE.FIGHT_TYPE_PVE && Common.Singleton<GameData>.Instance._roleInfo.teamInfo.teamId != 0
                && Common.Singleton<GameData>.Instance._roleInfo.teamInfo.lsPlayerInfo.Count >= 2)
        {
            Common.Singleton<uiMgr>.Instance.showUi<FightChat>(
                uiDefine.UI_TYPE.UI_FIGHTCHAT, _ui => {
                    FightChat _fc = (FightChat)_ui;
                    _fc.SendChatFunc = (b, s, u) => {
                        sendPack.SendChat((CHAT_TYPE)b, s, u, true, null);
                    };
                    // An incoming chat line appears as a bubble over the fighter whose id matches
                    // the sender. The search stops at the first match and reuses the chatBubble
                    // already on that fighter's tf_p, or adds one. Nothing is shown when the
                    // sender is not among the fighters.
                    _fc.cb_ReceiveChatFunc = (s, id) => {
                        foreach (var item in dObjects)
                        {
                            if (item.Value.id == id)
                            {
                                var obj = fight_objc.getObjectByPos(item.Value.pos);
                                chatBubble bubble = obj.tf_p.GetComponent<chatBubble>();
                                if (bubble == null)
                                {
                                    bubble = obj.tf_p.gameObject.AddComponent<chatBubble>();
                                }
                                bubble.createChat(obj.tf_p.gameObject, s, null);
                                break;
                            }
                        }
                    };
            });
        }
    }

    /// <summary>
    /// Drives the ControlCentre every frame. Playback started by PlayRound advances only through
    /// this call.
    /// </summary>
    void Update()
    {
        fight_cc.Update();
    }

    /// <summary>
    /// Unhooks the handlers registered in Awake so that later server commands no longer reach this
    /// destroyed component. show_Round is parented under UIRoot rather than under this object, so
    /// it has to be destroyed explicitly or it would outlive the scene. The remaining references
    /// and lists are cleared afterwards.
    /// </summary>
    void OnDestroy()
    {
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_acceptRound, acceptRound);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_animData, animPlay);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_fightOver, fightOver);

        Destroy(show_Round.gameObject);
        Destroy(spine_Round.gameObject);

        fight_cc = null;
        fight_uic = null;
        fight_objc = null;
        fight_bg = null;
        round_d = null;

        dObjects.Clear();
        _selfFoi = null;
        bossWaitUI = null;

        _lsHightObj.Clear();
        _lsSight.Clear();
        _lsKwShadow.Clear();

        spine_Round = null;
        show_Round = null;
        t_Light = null;
        t_kwShadow = null;
        meCircle = null;
    }

    /// <summary>
    /// Asks the server to begin the round held in _curRound; the reply arrives as nf_acceptRound.
    /// animPlay calls this after each round that does not end the fight.
    /// </summary>
    public void readyFight()
    {
        sendPack.queryRoundBegin(_curRound);
    }

    /// <summary>
    /// Replays a recorded fight one round at a time without any server round-trips. Each call plays
    /// fr.lsCmd[index] through the same ControlCentre used in live play, and its completion
    /// callback calls this method again with index + 1. The chain ends when index reaches
    /// lsCmd.Count. For a record of 3 rounds, calls run with index 0, 1 and 2, and the call with
    /// index 3 only hides the round widgets and returns.
    /// </summary>
    public void playVedio(FIGHT.fightRecord fr, int selfRank, int tarRank, byte index = 0)
    {
        show_Round.gameObject.SetActive(false);
        spine_Round.gameObject.SetActive(false);
        fight_uic.showOrCloseSkillEffectAndChangePosEffect(false, true);
        fight_uic.hideSkillTouchEffect();

        if (index >= fr.lsCmd.Count)
        {
            return;
        }

        // Rounds are labelled from 1, so index 0 is shown as round 1.
        byte curRound = (byte)(index + 1);
        fight_uic.setCurRound(curRound);
        show_Round.show(curRound, () => {
            fight_cc.PlayRound(fr.lsCmd[index], () => {
                ++index;
                playVedio(fr, selfRank, tarRank, index);
            });
        });
    }

    /// <summary>
    /// Stores the side, room type and captain flag, picks a backdrop, and then loads the scene's
    /// assets one after another through nested callbacks. cb runs only when the chain reaches the
    /// meCircle load. Anything that uses spine_Round, show_Round, t_kwShadow or meCircle, including
    /// initFightObjects, should wait for cb.
    /// </summary>
    public void initScene(CAMP selfCamp, FIGHT_ROOM_TYPE frt, byte chapter,byte gate,bool isTeamCaptain,bool isPetFight, Action cb)
    {
        _selfCamp = selfCamp;
        _frt = frt;
        _isTeamCaptain = isTeamCaptain;

        // The backdrop variant comes from the gate: 1 to 3 gives 1, 4 to 6 gives 2, and anything
        // higher gives 3. For chapter 7, gate 5, the path becomes BigBg/fight_bg/fight_bg_7_2.
        byte bgCode = 1;
        if (gate <= 3)
        {
            bgCode = 1;
        }
        else if (gate <= 6)
        {
            bgCode = 2;
        }
        else
        {
            bgCode = 3;
        }

        // 以下是特殊情况的战斗场景
        if (chapter == 101)
        {
            // In chapter 101 the gate is ignored and the room type decides the variant. Chapter
            // 102 always uses variant 1.
            switch (frt)
            {
            case FIGHT_ROOM_TYPE.FIGHT_TYPE_ZHENYAOTA:
                bgCode = 2;
                break;
            case FIGHT_ROOM_TYPE.FIGHT_TYPE_SHILIAN:
                bgCode = 3;
                break;
            default:
                bgCode = 1;
                break;
            }
        }
        else if (chapter == 102)
        {
            bgCode = 1;
        }

        // A pet fight uses one fixed backdrop whatever the chapter and gate. A world boss room
        // overrides even that path, because its check comes after the path is built.
        var bgPath = isPetFight ? "BigBg/fight_bg/fight_bg_pet" : "BigBg/fight_bg/fight_bg_" + chapter + "_" + bgCode;
        // world boss 战斗特殊处理
        if (frt == FIGHT_ROOM_TYPE.FIGHT_TYPE_WORLD_BOSS)
        {
            bgPath = "BigBg/fight_bg/fight_bg_boss";
        }

        Common.Singleton<resLoad>.Instance.loadResAsync<Sprite>(
            bgPath,
            null, 
            (s, p) => {
            fight_bg.sprite = s;
            fight_bg.transform.localPosition = new Vector3(0, 0, 89f);
            fight_bg.transform.localScale = Vector3.one;

            Common.Singleton<resLoad>.Instance.loadResAsync<Sprite>(
                "BigBg/fight/ditu",
                null, 
                (s1, p1) => {
                round_d.sprite = s1;

                Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>(
                    "Prefab/spine/ui/fight/round_time",
                    null,
                    (s2, p2) => {
                        // Instantiate replaces s2 with the scene copy, so spine_Round and
                        // SetSortOrder act on the instance rather than on the loaded asset.
                        s2 = Instantiate(s2);
                        spine_Round = s2;
                        spine_Round.transform.parent = this.transform;
                        spine_Round.transform.localPosition = Vector3.zero;
                        s2.SetSortOrder(5);
                        s2.gameObject.SetActive(false);

                        Common.Singleton<resLoad>.Instance.loadRes(
                            "Prefab/ui/fight/showRound",
                            s3 => {
                            GameObject go = Instantiate(s3) as GameObject;
                            show_Round = go.GetComponent<showRound>();
                            go.transform.parent = UIRoot.list[0].transform;
                            go.transform.localScale = Vector3.one;
                            go.transform.localPosition = new Vector3(0, 50, 0);
                            go.gameObject.SetActive(false);

                            // Two loads branch from here: the light marker and the empty-slot
                            // shadow. cb at the end of the meCircle load is reached only through
                            // the kongwei branch, so the zd_xz sprite load is not part of the
                            // chain that reaches cb.
                            Common.Singleton<resLoad>.Instance.loadRes(
                                "Prefab/fight/zd_xz", 
                                l => {

                                Common.Singleton<resLoad>.Instance.loadResAsync<Sprite>(
                                    "BigBg/fight/zd_xz",
                                    null, 
                                    (z, _z) => {
                                    // t_Light is a hidden template that highLightObject copies. It
                                    // is created only once its sprite has arrived.
                                    t_Light = Instantiate(l) as GameObject;
                                    t_Light.GetComponent<SpriteRenderer>().sprite = z;
                                    t_Light.transform.SetParent(this.transform);
                                    t_Light.SetActive(false);
                                });

                                Common.Singleton<resLoad>.Instance.loadRes(
                                    "Prefab/fight/kongwei",
                                    k => {
                                    // t_kwShadow is a hidden template kept under the UI
                                    // controller. highLightObject instantiates copies of it for
                                    // empty slots.
                                    GameObject go1 = Instantiate(k) as GameObject;
                                    t_kwShadow = go1.transform;
                                    t_kwShadow.SetParent(fight_uic.transform);
                                    t_kwShadow.gameObject.SetActive(false);

                                    Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>(
                                        "Prefab/fight/meCircle",
                                        null, 
                                        (m, _m) => {
                                        meCircle = Instantiate(m);
                                        meCircle.gameObject.SetActive(false);

                                        cb();
                                    });
                                });

                            });

                        });

                });

            });

        });
    }

    /// <summary>
    /// Registers the UI callbacks, records both sides' tactics for acceptRound, fills dObjects and
    /// the HUD rows, builds the local player's skill sets, and asks Fight_OBJ_Control to create
    /// each fighter. cb fires once every addObject has reported back. If the local player is
    /// present, the self ring is attached and the swap and skill panels are shown before cb runs.
    /// Two entries with the same server slot make Dictionary.Add throw. With an empty list no
    /// addObject runs, so cb is never called.
    /// </summary>
    public void initFightObjects(TACTICAL _t1, TACTICAL _t2, List<FIGHT_OBJECT_INFO> lsObjects, Action cb)
    {
        fight_uic.setUseSkillAndChangeNotifyAndHighLightAndGetSelfPos(useSkill, change, highLightObject, cancelHighLightObject, getSelfPos, changeSkill);
        t1 = _t1;
        t2 = _t2;

        bool isHaveSelf = false;

        // This relies on _frt having been set by initScene, because showBossRoomWait checks the
        // room type.
        showBossRoomWait(lsObjects);

        fight_uic.showOrHideChangePanel(false);
        fight_uic.showOrHideSkillPanel(false);
        fight_uic.setEnemyHeadShowHide();

        int loadCt = 0;
        for (int i = 0; i < lsObjects.Count; i++)
        {
            FIGHT_OBJECT_INFO info = lsObjects[i];
            dObjects.Add(info.pos.getSvrPos(), info);

            // Red slots 1 to 3 fill the player-side HUD rows. A master shows its own name, marked
            // as self when it is the local player; any other fighter shows the job name for its
            // typeId.
            if(info.pos.camp == FightObjCamp.Red&&info.pos.pos<=3)
            {
                string head_path = "Icon/head/fight_" + info.typeId;
                fight_uic.setPlayerHead((byte)info.pos.pos, head_path);
                fight_uic.setPlayerPower((byte)info.pos.pos, (byte)info.power, info.name);
                fight_uic.setPlayerHp((byte)info.pos.pos, info.hpMax, info.hp, info.name);

                if (info.objType == FIGHT_OBJECT_INFO.TYPE.MASTER)
                {
                    bool isSelf = false;
                    if (info.id == Common.Singleton<GameData>.Instance._roleInfo.playerid)
                    {
                        isSelf = true;
                    }
                    fight_uic.setPlayerName((byte)info.pos.pos, info.name, isSelf);
                }
                else
                {
                    string name = Common.Singleton<GameData>.Instance._ldb.getJobName(info.typeId);
                    fight_uic.setPlayerName((byte)info.pos.pos, name, false);
                }
            }

            // Blue fighters fill the enemy rows with head, level and name under the same naming
            // rule. Their hp and energy are not shown.
            if (info.pos.camp == FightObjCamp.Blue && info.pos.pos <= 3)
            {
                string head_path = "Icon/head/fight_" + info.typeId;
                fight_uic.setEnemyHead((byte)info.pos.pos, head_path);
                fight_uic.setEnemyLv((byte)info.pos.pos, info.lv);
                string name =
                    info.objType == FIGHT_OBJECT_INFO.TYPE.MASTER ? info.name : Common.Singleton<GameData>.Instance._ldb.getJobName(info.typeId);
                fight_uic.setEnemyName((byte)info.pos.pos, name, false);
            }

            // The local player's entry, matched by playerid, becomes _selfFoi. Its energy is shown
            // both in the main power display and in its own row.
            if (info.id == Common.Singleton<GameData>.Instance._roleInfo.playerid)
            {
                isHaveSelf = true;
                _selfFoi = info;
                fight_uic.setPower((byte)info.power);
                fight_uic.setPlayerPower((byte)info.pos.pos, (byte)info.power, info.name);

                // Only skills with a nonzero level are used. The split reads the decimal text of
                // usePos: usePos 123 contains a 3 and goes only to dSkill3pos, while usePos 12
                // goes to dSkill12pos. Add throws if a skill id is already present, so this block
                // relies on a single self entry per fight.
                foreach (var item in Common.Singleton<GameData>.Instance._roleInfo.dSkillInfo)
                {
                    if (item.Value != 0)
                    {
                        FIGHT_SKILL fs = new FIGHT_SKILL();
                        fs.lv = item.Value;
                        fs.sd = Common.Singleton<GameData>.Instance._ldb.getSkillDesInfo(item.Key);

                        if (fs.sd.usePos.ToString().IndexOf("3") != -1)
                        {
                            dSkill3pos.Add(item.Key, fs);
                        }
                        else
                        {
                            dSkill12pos.Add(item.Key, fs);
                        }
                    }
                }

                // Shows the skill set for the starting slot: slot 3 gets dSkill3pos, and slots 1
                // and 2 get dSkill12pos.
                setSkillPanel((byte)info.pos.pos, false);
                fight_uic.showOrHideChangeSkill((byte)info.pos.pos);
            }

            fight_objc.addObject(
                info,
                () => {
                    // Every callback shares the captured loadCt. Whichever completion arrives
                    // last, in any order, is the one that reaches lsObjects.Count and runs the
                    // tail.
                    loadCt++;
                    if (loadCt >= lsObjects.Count)
                    {
                        if (isHaveSelf)
                        {
                            FightModule.FIGHT_OBJECT fo = fight_objc.getObjectByPos(_selfFoi.pos);
                            // The ring is skipped if meCircle has not been loaded yet, so calling
                            // this before initScene's callback leaves the player without it.
                            if (fo != null && meCircle != null)
                            {
                                meCircle.transform.SetParent(fo.tf_p);
                                meCircle.transform.localPosition = new Vector3(0, 0, fo.sp.transform.localPosition.z + 1);
                                meCircle.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string name) => {}, "anim_1"));
                                meCircle.gameObject.SetActive(true);
                            }

                            // The swap panel's show animation completes before the skill panel
                            // opens, and cb runs only after both.
                            fight_uic.showOrHideChangePanel(true, () => {
                                fight_uic.showOrHideSkillPanel(true, () => {
                                    cb();
                                });
                            });
                        } else
                        {
                            cb();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Called by ControlCentre with a signed change, negative for damage. A slot above 10 addresses
    /// a pet: the change goes to the owner at slot minus 10, and a negative value is raised to 0,
    /// so pet damage never lowers the owner's hp while healing still adds. The result is clamped to
    /// 0..hpMax: hp 80 of 100 plus 50 gives 100, and hp 30 minus 45 gives 0. Only red fighters
    /// update a HUD row.
    /// </summary>
    public void ChangeHp(AnimPartInterface api, StagePos pos, int hp)
    {
        FIGHT_OBJECT_INFO foi = null;
        byte svrPos = pos.getSvrPos();
        if (svrPos > 10)
        {
            byte fixedPos = (byte)(svrPos - 10);
            if (dObjects.ContainsKey(fixedPos))
            {
                foi = dObjects[fixedPos];
                if (hp < 0)
                {
                    hp = 0;
                }
            }
        }
        else
        {
            if (dObjects.ContainsKey(svrPos))
            {
                foi = dObjects[svrPos];
            }
        }
        foi.hp += hp;
        if (foi.hp > foi.hpMax)
        {
            foi.hp = foi.hpMax;
        }
        if (foi.hp < 0)
        {
            foi.hp = 0;
        }
        if (foi.pos.camp == FightObjCamp.Red)
        {
            fight_uic.setPlayerHp((byte)foi.pos.pos, foi.hpMax, foi.hp, foi.name);
        }
    }

    /// <summary>
    /// Applies a signed energy change and clamps power to 0..5, so power 4 plus 3 gives 5. A change
    /// for the local player updates both the main power display and its row. Other red fighters on
    /// slots below 10 update only their row, so pet energy is stored but not displayed.
    /// </summary>
    public void ChangeSp(AnimPartInterface api, StagePos pos, int sp)
    {
        FIGHT_OBJECT_INFO foi = null;
        byte svrPos = pos.getSvrPos();
        if (svrPos > 10)
        {
            byte fixedPos = (byte)(svrPos - 10);
            if (dObjects.ContainsKey(fixedPos))
            {
                // Like Dead and unlike ChangeHp, energy for a slot above 10 goes to the pet
                // object itself, not to its owner.
                foi = dObjects[fixedPos].pet;
            }
        }
        else
        {
            if (dObjects.ContainsKey(svrPos))
            {
                foi = dObjects[svrPos];
            }
        }
        foi.power += sp;
        if (foi.power < 0)
        {
            foi.power = 0;
        }
        if (foi.power > 5)
        {
            foi.power = 5;
        }

        if (_selfFoi != null && foi.id == _selfFoi.id)
        {
            fight_uic.setPower((byte)foi.power);
            fight_uic.setPlayerPower((byte)foi.pos.pos, (byte)foi.power, foi.name);

        }
        else if (foi.pos.camp == FightObjCamp.Red && svrPos < 10)
        {
            fight_uic.setPlayerPower((byte)foi.pos.pos, (byte)foi.power, foi.name);
        }
    }

    /// <summary>
    /// Swaps two slots. The scene objects move first, and then dObjects is rekeyed. Both entries
    /// are removed before either is added back, which keeps Add from meeting a key that is still
    /// present. A move into an empty slot works because only the occupied side is found and
    /// re-added. Pets follow their owner to the new slot plus 10, so an owner moving from slot 1 to
    /// slot 2 gets its pet at 12.
    /// </summary>
    public void Transpos(AnimPartInterface api, StagePos pos1, StagePos pos2)
    {
        fight_objc.changeObjectPos(pos1, pos2);

        byte svrPos1 = pos1.getSvrPos();
        byte svrPos2 = pos2.getSvrPos();
        FIGHT_OBJECT_INFO foi1 = null;
        FIGHT_OBJECT_INFO foi2 = null;

        if (dObjects.ContainsKey(svrPos1))
        {
            foi1 = dObjects[svrPos1];
            foi1.pos.setPos(svrPos2);
            dObjects.Remove(svrPos1);
        }

        if (dObjects.ContainsKey(svrPos2))
        {
            foi2 = dObjects[svrPos2];
            foi2.pos.setPos(svrPos1);
            dObjects.Remove(svrPos2);
        }

        if (foi1 != null)
        {
            if (foi1.pet != null)
            {
                foi1.pet.pos = new StagePos((byte)(svrPos2 + 10));
            }
            dObjects.Add(svrPos2, foi1);
        }
        if (foi2 != null)
        {
            if (foi2.pet != null)
            {
                foi2.pet.pos = new StagePos((byte)(svrPos1 + 10));
            }
            dObjects.Add(svrPos1, foi2);
        }

        // A swap that touches slots 1 to 3 redraws all three red rows and blanks any empty slot.
        // Otherwise the swap is on the blue side, and the enemy rows are redrawn instead.
        if (svrPos1 <= 3 || svrPos2 <= 3)
        {
            fight_uic.showOrHideChangePanel(true);
            // 更新UI
            for (byte i=1;i<=3;i++)
            {
                if (dObjects.ContainsKey(i))
                {
                    FIGHT_OBJECT_INFO item = dObjects[i];
                    if (item.pos.camp == FightObjCamp.Red)
                    {
                        string head_path = "Icon/head/fight_" + item.typeId;
                        fight_uic.setPlayerHead((byte)item.pos.pos, head_path);
                        fight_uic.setPlayerPower((byte)item.pos.pos, (byte)item.power, item.name);
                        fight_uic.setPlayerHp((byte)item.pos.pos, item.hpMax, item.hp, item.name);
                        if (item.objType == FIGHT_OBJECT_INFO.TYPE.MASTER)
                        {
                            bool isSelf = false;
                            if (item.id == Common.Singleton<GameData>.Instance._roleInfo.playerid)
                            {
                                isSelf = true;
                            }
                            fight_uic.setPlayerName((byte)item.pos.pos, item.name, isSelf);
                        }
                        else
                        {
                            string name = Common.Singleton<GameData>.Instance._ldb.getJobName(item.typeId);
                            fight_uic.setPlayerName((byte)item.pos.pos, name, false);
                        }
                    }
                }
                else
                {
                    fight_uic.setPlayerHead(i, null);
                    fight_uic.setPlayerName(i, null, false);
                    fight_uic.setPlayerPower(i, 0, null);
                    fight_uic.setPlayerHp(i, 0, 0, null);
                }
            }

            // If the local player moved, the skill panel is rebuilt for the new slot once its hide
            // animation ends, because slot 3 uses a different skill set from slots 1 and 2. The
            // control panel reopens only when no round animation is playing.
            if (_selfFoi != null && (_selfFoi == foi1 || _selfFoi == foi2))
            {
                fight_uic.showOrHideSkillPanel(false, () => {
                    setSkillPanel((byte)_selfFoi.pos.pos, false);
                    fight_uic.showOrHideSkillPanel(true);
                    if (!playAnimIng)
                    {
                        openControlPanel();
                    }
                });
                fight_uic.showOrHideChangeSkill((byte)_selfFoi.pos.pos);
            }
        }
        else
        {
            Debug.Log("敌方换位拉!!!!!!!");
            // The enemy rows are hidden, refilled for slots 4 to 6, and shown again. Names here
            // come from getJobName for every fighter, masters included.
            fight_uic.showHideEnemyUI(false, () => {
                for(byte i = 4;i<=6;i++)
                {
                    if (dObjects.ContainsKey(i))
                    {
                        FIGHT_OBJECT_INFO item = dObjects[i];
                        if (item.pos.camp == FightObjCamp.Blue)
                        {
                            string head_path = "Icon/head/fight_" + item.typeId;
                            fight_uic.setEnemyHead((byte)item.pos.pos, head_path);
                            fight_uic.setEnemyLv((byte)item.pos.pos, item.lv);
                            string name = Common.Singleton<GameData>.Instance._ldb.getJobName(item.typeId);
                            fight_uic.setEnemyName((byte)item.pos.pos, name, false);
                        }
                    }
                    else
                    {
                        fight_uic.setEnemyHead(i, null);
                        fight_uic.setEnemyLv(i, 0);
                        fight_uic.setEnemyName(i, null, false);
                    }
                }

                fight_uic.showHideEnemyUI(true, () => {
                    
                });
            });


        }
    }

    /// <summary>
    /// Sets the stored hp to 0 at a slot. As in ChangeSp, a slot above 10 addresses the pet of the
    /// owner at slot minus 10. Only red fighters on slots 10 or below refresh their HUD hp.
    /// </summary>
    public void Dead(AnimPartInterface api, StagePos pos)
    {
        FIGHT_OBJECT_INFO foi = null;
        byte svrPos = pos.getSvrPos();
        if (svrPos > 10)
        {
            byte fixedPos = (byte)(svrPos - 10);
            if (dObjects.ContainsKey(fixedPos))
            {
                // Death at a pet slot zeroes the pet's stored hp, not its owner's.
                foi = dObjects[fixedPos].pet;
            }
        }
        else
        {
            if (dObjects.ContainsKey(svrPos))
            {
                foi = dObjects[svrPos];
            }
        }

        foi.hp = 0;
        if (foi.pos.camp == FightObjCamp.Red && svrPos <= 10)
        {
            fight_uic.setPlayerHp((byte)foi.pos.pos, foi.hpMax, foi.hp, foi.name);
        }
    }

    /// <summary>
    /// Opens the control panel, labels the round, and plays the round banner and then the round
    /// timer once. When the timer's anim_1 ends, the timer is hidden, the skill and swap effects
    /// close, and cb runs. useSkill and change hide the timer themselves when the player acts
    /// before it ends.
    /// </summary>
    void roundStart(byte round, Action cb)
    {
        openControlPanel();
        fight_uic.setCurRound(round);
        show_Round.show(round, () => {
            spine_Round.gameObject.SetActive(true);
            spine_Round.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, n => {
                if (n == "anim_1")
                {
                    spine_Round.gameObject.SetActive(false);
                    fight_uic.showOrCloseSkillEffectAndChangePosEffect(false, true);
                    cb();
                }
            }, "anim_1"));
        });
    }

    /// <summary>
    /// Sends the chosen skill and target slot for _curRound. The server's answer comes back through
    /// nf_animData to animPlay.
    /// </summary>
    void useSkill(ushort skillId, byte pos)
    {
        spine_Round.gameObject.SetActive(false);
        sendPack.queryUseSkill(_curRound, skillId, pos);
        fight_uic.showOrCloseSkillEffectAndChangePosEffect(false, true);
    }

    /// <summary>
    /// Sends the chosen swap direction for _curRound, in the same way as useSkill.
    /// </summary>
    void change(Fight_UI_Control.eCHANGE_POS cp)
    {
        spine_Round.gameObject.SetActive(false);
        sendPack.queryChange(_curRound, cp);
        fight_uic.showOrCloseSkillEffectAndChangePosEffect(false, true);
    }

    /// <summary>
    /// Marks a target slot, where 1 to 3 are red and 4 to 6 are blue. _spos places the empty-slot
    /// shadow in the target UI, and _mpos places the light marker above the slot's stage position,
    /// each slot with its own height offset and 0.01 closer on z. An empty slot also gets a shadow
    /// copy, turned 180 degrees about Y on the red side. Every call adds copies to the tracking
    /// lists, which cancelHighLightObject clears. Any other pos leaves both vectors at zero.
    /// </summary>
    void highLightObject(byte pos)
    {
        Vector3 _mpos = new Vector3();
        Vector3 _spos = new Vector3();

        switch (pos)
        {
            case 1:
                _spos = RED_SIGHT_POS.v3_pos1_red;
                _mpos = new Vector3(FightModule.StagePos.v3_pos1_red.x, FightModule.StagePos.v3_pos1_red.y + 1.35f - 0.25f, FightModule.StagePos.v3_pos1_red.z - 0.01f);
                break;
            case 2:
                _spos = RED_SIGHT_POS.v3_pos2_red;
                _mpos = new Vector3(FightModule.StagePos.v3_pos2_red.x, FightModule.StagePos.v3_pos2_red.y + 1.8f, FightModule.StagePos.v3_pos2_red.z - 0.01f);
                break;
            case 3:
                _spos = RED_SIGHT_POS.v3_pos3_red;
                _mpos = new Vector3(FightModule.StagePos.v3_pos3_red.x, FightModule.StagePos.v3_pos3_red.y + 2.19f, FightModule.StagePos.v3_pos3_red.z - 0.01f);
                break;
            case 4:
                _spos = BLUE_SIGHT_POS.v3_pos1_blue;
                _mpos = new Vector3(FightModule.StagePos.v3_pos1_blue.x, FightModule.StagePos.v3_pos1_blue.y + 1.75f, FightModule.StagePos.v3_pos1_blue.z - 0.01f);
                break;
            case 5:
                _spos = BLUE_SIGHT_POS.v3_pos2_blue;
                _mpos = new Vector3(FightModule.StagePos.v3_pos2_blue.x, FightModule.StagePos.v3_pos2_blue.y + 2.0f, FightModule.StagePos.v3_pos2_blue.z - 0.01f);
                break;
            case 6:
                _spos = BLUE_SIGHT_POS.v3_pos3_blue;
                _mpos = new Vector3(FightModule.StagePos.v3_pos3_blue.x, FightModule.StagePos.v3_pos3_blue.y + 2.73f, FightModule.StagePos.v3_pos3_blue.z - 0.01f);
                break;
        }
        FightModule.FIGHT_OBJECT _go = fight_objc.getObjectByPos(new FightModule.StagePos(pos));
        if (_go == null)
        {
            StagePos _pos = new StagePos(pos);
            GameObject _target = Instantiate(t_kwShadow.gameObject) as GameObject;
            _lsKwShadow.Add(_target);
            _target.transform.SetParent(fight_uic.showTargetUI);
            _target.transform.localPosition = _spos;
            _target.transform.localScale = Vector3.one;
            if (_pos.camp == FightObjCamp.Red)
            {
                _target.transform.localRotation = Quaternion.Euler(0, 180, 0);
            }
            _target.GetComponent<UITexture>().depth = 4;
            _target.SetActive(true);
        }
        
        GameObject _light = Instantiate(t_Light) as GameObject;
        _lsSight.Add(_light);
        _light.transform.localPosition = _mpos;
        _light.SetActive(true);  
    }

    /// <summary>
    /// Undoes highLightObject and any entries in _lsHightObj. Each listed fighter goes back under
    /// its side's container with layer 0, unit scale, the position its StagePos gives and sort
    /// order 0. Every marker and shadow copy is then destroyed, and all three lists are emptied.
    /// </summary>
    void cancelHighLightObject()
    {
        for (int i = 0; i < _lsHightObj.Count; i++)
        {
            FightModule.FIGHT_OBJECT go = _lsHightObj[i];
            if (go.pos.camp == FightObjCamp.Red)
            {
                go.tf_p.SetParent(fight_objc.left_Objs);
            }
            else
            {
                go.tf_p.SetParent(fight_objc.right_Objs);
            }

            go.tf_p.gameObject.layer = 0;
            go.tf_p.localScale = Vector3.one;
            go.tf_p.localPosition = go.pos.getVector();
            go.sp.SetSortOrder(0);
        }
        for (int i = 0; i < _lsSight.Count; i++)
        {
            Destroy(_lsSight[i].gameObject);
        }
        for (int a = 0; a < _lsKwShadow.Count; a++)
        {
            Destroy(_lsKwShadow[a].gameObject);
        }
        _lsHightObj.Clear();
        _lsSight.Clear();
        _lsKwShadow.Clear();
    }
    
    /// <summary>
    /// Handles nf_acceptRound, where parem[0] is the round number as a byte. Round 1 first shows
    /// both tactics: t1 on the local side and t2 on the other side. No t2 is shown when _selfCamp
    /// is neither CMD_BLUE nor CMD_RED.
    /// </summary>
    void acceptRound(object[] parem)
    {
        _curRound = (byte)parem[0];

        if (_curRound == 1)
        {
            showTac(t1, _selfCamp);
            if (_selfCamp == CAMP.CMD_BLUE)
            {
                showTac(t2, CAMP.CMD_RED);
            }
            else if (_selfCamp == CAMP.CMD_RED)
            {
                showTac(t2, CAMP.CMD_BLUE);
            }
        }

        // For every fighter whose typeId is 20026, buff effect 13014 is loaded and played on that
        // fighter's scene object at the start of each round. A load that returns null is ignored.
        foreach (var item in dObjects.Keys)
        {
            if (dObjects[item].typeId == 20026)
            {
                FightModule.BuffPlayer.Load(13014, (eff) => {
                    if (eff == null)
                    {
                        return;
                    }
                    eff.Play(fight_cc.FI.api.GetGoFightObj(dObjects[item].pos), null);
                });
            }
        }

        // The start of a round closes the boss waiting panel if it is still active.
        if (bossWaitUI != null && bossWaitUI.gameObject.activeInHierarchy)
        {
            Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_BOSSROOMWAIT);
        }

        // When the round timer runs out, the first skill in the set for the player's current slot
        // is sent with target 0xFF. Any open target-picking UI is then closed and the main UI
        // shown again. Nothing is sent when the local player is not among the fighters.
        roundStart(_curRound, () => {
            if (_selfFoi != null)
            {
                if (_selfFoi.pos.pos == 3)
                {
                    ushort skillId = dSkill3pos.Keys.First();
                    useSkill(skillId, (byte)0xFF);
                }
                else
                {
                    ushort skillId = dSkill12pos.Keys.First();
                    useSkill(skillId, (byte)0xFF);
                }

                if (fight_uic.showTargetUI != null && fight_uic.showTargetUI.gameObject.activeInHierarchy)
                {
                    cancelHighLightObject();
                    fight_uic.hideSkillTouchEffect();
                    Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SHOWTARGET);
                    fight_uic.showHideUI(true);
                }
            }
            
        });
    }

    /// <summary>
    /// Handles nf_animData, where parem[0] is the viewpoint side and parem[1] the round's command
    /// list. The round widgets and effects are hidden and playAnimIng is set for the length of
    /// playback. When ControlCentre finishes, this either requests the next round or, if fightOver
    /// has arrived, shows a waiting indicator and then the result screen.
    /// </summary>
    void animPlay(object[] parem)
    {
        CAMP c = (CAMP)parem[0];
        Round r = (Round)parem[1];

        // 蓝方视角时交换双方阵营
        if (c == CAMP.CMD_BLUE)
        {
            // After the swap the local side always plays as red, which is the side the red-only
            // HUD updates in ChangeHp, ChangeSp and Dead refresh.
            r = swapCampCmd(r);
        }
   
        show_Round.gameObject.SetActive(false);
        spine_Round.gameObject.SetActive(false);
        fight_uic.showOrCloseSkillEffectAndChangePosEffect(false, true);
        fight_uic.hideSkillTouchEffect();

        playAnimIng = true;

        fight_cc.PlayRound(r, () => {

            playAnimIng = false;

            if (_fightIsOver)
            {
                Debug.Log("fightIsOver");
                Common.Singleton<showWaiting>.Instance.show(1, 2147483651, key => {
                    Debug.Log("show");
                    Common.Singleton<showWaiting>.Instance.close(key);
                    showFightOver();
                });
            }
            else
            {
                readyFight();
            }
        });
    }

    /// <summary>
    /// Handles nf_fightOver. parem holds, in order: the room type, the win flag, coins, diamonds,
    /// experience, the item list and the damage dictionary. The item list is read only on a win, so
    /// after a loss lsItem keeps whatever it held before. This method only records the result;
    /// showFightOver runs later from animPlay.
    /// </summary>
    void fightOver(object[] parem)
    {
        _fightIsOver = true;
        _foi.selfTeam = _selfCamp;
        _foi.gm = (FIGHT_ROOM_TYPE)parem[0];
        _foi.winer = (bool)parem[1];
        _foi.coins = (int)parem[2];
        _foi.diamond =(int)parem[3];
        _foi.exp = (int)parem[4];
        if (_foi.winer)
        {
            _foi.lsItem = (List<itemCount>)parem[5];
        }
        _foi.dFshurt = (Dictionary<uint, FIGHT_SHURT>)parem[6];

        // Each damage entry takes its display data from the fighter with the same id. An id that
        // is not on the field leaves fo null, and that entry is dropped, since the result
        // screens read every entry's pos.
        foreach (var item in new List<uint>(_foi.dFshurt.Keys))
        {
            // The keys are copied into a new list first, because removing from the dictionary
            // while enumerating its own Keys would throw.
            FIGHT_OBJECT_INFO fo = getObjectById(_foi.dFshurt[item].id);
            if (fo == null)
            {
                _foi.dFshurt.Remove(item);
                continue;
            }
            _foi.dFshurt[item].head = fo.typeId;
            _foi.dFshurt[item].lv = fo.lv;
            _foi.dFshurt[item].pos = fo.pos;
            _foi.dFshurt[item].objType = fo.objType;

            if (fo.objType == FIGHT_OBJECT_INFO.TYPE.MASTER)
            {
                _foi.dFshurt[item].name = fo.name;
            }
            else
            {
                _foi.dFshurt[item].name = Common.Singleton<GameData>.Instance._ldb.getJobName(fo.typeId);
            }
        }
    }

    /// <summary>
    /// Builds the skill list for a slot: slot 3 uses dSkill3pos and any other value uses
    /// dSkill12pos. Both lists are sorted by needPower ascending and then by skill id ascending.
    /// Powers 2, 1, 1 with ids 9, 7, 4 come out as id 4, id 7, id 9. isChangeSkill is passed
    /// through to the UI unchanged.
    /// </summary>
    void setSkillPanel(byte pos, bool isChangeSkill = false)
    {
        if (pos == 3)
        {
            List<FIGHT_SKILL> dS3 = new List<FIGHT_SKILL>();

            foreach (var item in dSkill3pos)
            {
                dS3.Add(item.Value);
            }

            dS3.Sort((FIGHT_SKILL x, FIGHT_SKILL y) => {
                if (x.sd.needPower > y.sd.needPower)
                {
                    return 1;
                }
                else if (x.sd.needPower < y.sd.needPower)
                {
                    return -1;
                }
                else
                {
                    if (x.sd.id < y.sd.id)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
            });

            fight_uic.setSkill(dS3, () => { }, isChangeSkill);
        }
        else
        {
            List<FIGHT_SKILL> dS1 = new List<FIGHT_SKILL>();

            foreach (var item in dSkill12pos)
            {
                dS1.Add(item.Value);
            }

            dS1.Sort((FIGHT_SKILL x, FIGHT_SKILL y) => {
                if (x.sd.needPower > y.sd.needPower)
                {
                    return 1;
                }
                else if (x.sd.needPower < y.sd.needPower)
                {
                    return -1;
                }
                else
                {
                    if (x.sd.id < y.sd.id)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
            });

            fight_uic.setSkill(dS1, () => { }, isChangeSkill);
        }
    }

    /// <summary>
    /// The room type that the server reported in fightOver chooses the result flow, while the
    /// return path after a normal win or loss comes from _frt, set in initScene. PVP shows the
    /// sports result, LEAVE reopens the boss waiting panel, and CHARGEDART goes back to lwcScene.
    /// Every other type shows the win or fail panel.
    /// </summary>
    void showFightOver()
    {
        Debug.Log(_foi.gm);
        if (_foi.gm == FIGHT_ROOM_TYPE.FIGHT_TYPE_PVP)
        {
            Common.Singleton<cmdAssign>.Instance.sendCmd(cmdAssign.CMD.fc_sportsFightOver);
            Common.Singleton<uiMgr>.Instance.showUi<UI_SportsResult_Panel>(
                uiDefine.UI_TYPE.UI_SPORTRESULT,
                ui => {
                    UI_SportsResult_Panel.Result_DATA rd = new UI_SportsResult_Panel.Result_DATA();
                    // The sports panel takes the diamond amount as its score.
                    rd.score = _foi.diamond;
                    rd.coin = _foi.coins;
                    rd.selfId = Common.Singleton<GameData>.Instance._roleInfo.playerid;
                    rd.fr = _foi.dFshurt;
                    rd.isWin = _foi.winer;
                    rd.selfCamp = _foi.selfTeam;
                    rd.cbClose = () => {
                        Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
                            Common.DDOLSingleton<changeScreen>.Instance.change<cg_mainScene>("mainScene", () => {
                                Common.Singleton<uiMainControl>.Instance.showFightSport();
                            });
                        });
                    };
                    ui.initData(rd);
                });
        }
        else if (_foi.gm == FIGHT_ROOM_TYPE.FIGHT_TYPE_LEAVE)
        {
            showBossRoomWait(null);
        }
        else if (_foi.gm == FIGHT_ROOM_TYPE.FIGHT_TYPE_CHARGEDART)
        {
            // cb reloads lwcScene. A winner on the blue side then gets a gain popup for the earned
            // coins, cast to short.
            Action cb = () => {
                Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
                    Common.DDOLSingleton<changeScreen>.Instance.change<cg_lwcScene>("lwcScene", () => {
                        if (_foi.selfTeam == CAMP.CMD_BLUE && _foi.winer)
                        {
                            itemCount coin = new itemCount(11097, (short)_foi.coins);
                            Common.Singleton<UI_ItemPlusMgr>.Instance.NewPlus(coin);
                        }
                        Common.Singleton<uiMainControl>.Instance.initChargeDart();
                    });
                });
            };

            string animName = string.Empty;
            if (_foi.winer)
            {
                animName = "anim_2";
            }
            else
            {
                animName = "anim_4";
            }

            Debug.Log("我的阵营是" + _foi.selfTeam + "是否赢了" + _foi.winer);
            // The red side goes straight back. The blue side first sees a result animation, anim_2
            // on a win and anim_4 on a loss. Its attack event triggers the scene change, and its
            // end destroys the animation object.
            if (_foi.selfTeam == CAMP.CMD_RED)
            {
                cb();
            }
            else
            {
                Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>(
                    "Prefab/spine/ui/bc_jg",
                    null,
                    (sp, go) => {
                        SpinePlugin _sp = Instantiate(sp);
                        _sp.transform.SetParent(this.transform, false);
                        _sp.transform.localScale = Vector3.one;
                        _sp.gameObject.SetActive(true);
                        _sp.SetSortOrder(100);

                        _sp.onAttackEvent = cb;

                        _sp.play(new SPINE_PLUGIN_ANIM_INFO(
                            SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                            (s) => {
                                Destroy(_sp.gameObject);
                            }, new string[] { animName }));
                });
            }
        }
        else if (_foi.winer)
        {
            // updateExp lists every fighter on the local side, except in BOSS and GROUP rooms,
            // where only the local player and its pet are listed.
            List<UI_FightResultWin_Panel.LineUp> lsUp = updateExp(_foi.gm != FIGHT_ROOM_TYPE.FIGHT_TYPE_BOSS && _foi.gm != FIGHT_ROOM_TYPE.FIGHT_TYPE_GROUP);

            Common.Singleton<uiMgr>.Instance.showUi<UI_FightResultWin_Panel>(
                uiDefine.UI_TYPE.UI_FIGHTRESULTWIN,
                ui => {
                    UI_FightResultWin_Panel.ResultWin_DATA rwd = new UI_FightResultWin_Panel.ResultWin_DATA();
                    rwd.mapID = Common.Singleton<GameData>.Instance._roleInfo.mapId;
                    rwd.gateMode = _foi.gm;
                    rwd.coin = _foi.coins;
                    rwd.diamond = _foi.diamond;
                    rwd.rewards = _foi.lsItem;
                    rwd.lineUp = lsUp;
                    rwd.damageInfo = _foi.dFshurt;
                    // Back returns according to _frt. PVE refreshes chapter info and the current
                    // map before loading the chapter scene. Trial, tower and world boss go back to
                    // the main scene and open their own screen. Any other type refreshes gate pass
                    // data and then opens the chapter scene.
                    rwd.cb_Back = () => {

                        if (_frt == FIGHT_ROOM_TYPE.FIGHT_TYPE_PVE)
                        {
                            sendPack.GetChapterInfo(true, (s, p, d) => {
                                d.fn_0x31_0x12(p, s);
                                sendPack.GetCurMap(true, (s1, p1, d1) => {
                                    d1.fn_0x31_0x0D(p1, s1);
                                    Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
                                        Common.DDOLSingleton<changeScreen>.Instance.change<cg_chapterScene>("chapterScene", null);
                                    });
                                });
                            });
                        }
                        else if (_frt == FIGHT_ROOM_TYPE.FIGHT_TYPE_SHILIAN)
                        {
                            Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
                                Common.DDOLSingleton<changeScreen>.Instance.change<cg_mainScene>("mainScene", () => {
                                    Common.Singleton<uiMainControl>.Instance.initTrial();
                                });
                            });

                        }
                        else if (_frt == FIGHT_ROOM_TYPE.FIGHT_TYPE_ZHENYAOTA)
                        {
                            Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
                                Common.DDOLSingleton<changeScreen>.Instance.change<cg_mainScene>("mainScene", () => {
                                    Common.Singleton<uiMainControl>.Instance.InitMonsterTower();
                                });
                            });
                        }
                        else if (_frt == FIGHT_ROOM_TYPE.FIGHT_TYPE_WORLD_BOSS)
                        {
                            Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
                                Common.DDOLSingleton<changeScreen>.Instance.change<cg_mainScene>("mainScene", () => {
                                    Common.Singleton<uiMainControl>.Instance.initFightBoss();
                                });
                            });
                        }
                        else
                        {
                            sendPack.GetGatePass(true, (s, p, d) => {
                                d.fn_0x31_0x1C(p, s);
                                Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
                                    Common.DDOLSingleton<changeScreen>.Instance.change<cg_chapterScene>("chapterScene", null);
                                });
                            });
                        }
                    };
                    // Again re-enters the current map's gate with the stored single-team lineup.
                    rwd.cb_Again = () => {
                        sendPack.IntoGateFight(
                            Common.Singleton<GameData>.Instance._roleInfo.mapId.mapId,
                            Common.Singleton<GameData>.Instance._roleInfo.singleTeamInfo, true, null);
                    };
                    ui.initData(rwd);
                });
        }
        else
        {
            Common.Singleton<uiMgr>.Instance.showUi<UI_FightResultFail_Panel>(
                uiDefine.UI_TYPE.UI_FIGHTRESULTFAIL,
                ui => {
                    UI_FightResultFail_Panel.ResultFail_DATA rfd = new UI_FightResultFail_Panel.ResultFail_DATA();
                    rfd.mapID = Common.Singleton<GameData>.Instance._roleInfo.mapId;
                    rfd.gateMode = _foi.gm;
                    rfd.damageInfo = _foi.dFshurt;
                    rfd.cb_Back = () => {

                        if (_frt == FIGHT_ROOM_TYPE.FIGHT_TYPE_SHILIAN)
                        {
                            Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
                                Common.DDOLSingleton<changeScreen>.Instance.change<cg_mainScene>("mainScene", () => {
                                    Common.Singleton<uiMainControl>.Instance.initTrial();
                                });
                            });

                        }
                        else if (_frt == FIGHT_ROOM_TYPE.FIGHT_TYPE_ZHENYAOTA)
                        {
                            Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
                                Common.DDOLSingleton<changeScreen>.Instance.change<cg_mainScene>("mainScene", () => {
                                    Common.Singleton<uiMainControl>.Instance.InitMonsterTower();
                                });
                            });
                        }
                        else if (_frt == FIGHT_ROOM_TYPE.FIGHT_TYPE_WORLD_BOSS)
                        {
                            // A world boss loss returns to the scene that matches the current
                            // map's chapter: 102 goes to lwcScene, 101 to mainScene and 103 to
                            // homeScene. For any other chapter the loading screen is shown but no
                            // scene change is requested.
                            Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
                                Debug.Log(Common.Singleton<GameData>.Instance._roleInfo.mapId.mapId);
                                if (Common.Singleton<GameData>.Instance._roleInfo.mapId.chapter == 102)
                                {
                                    Common.DDOLSingleton<changeScreen>.Instance.change<cg_lwcScene>("lwcScene", () => {
                                        Common.Singleton<uiMainControl>.Instance.initFightBoss();
                                    });
                                }
                                else if(Common.Singleton<GameData>.Instance._roleInfo.mapId.chapter == 101)
                                {
                                    Common.DDOLSingleton<changeScreen>.Instance.change<cg_mainScene>("mainScene", () => {
                                        Common.Singleton<uiMainControl>.Instance.initFightBoss();
                                    });
                                }else if(Common.Singleton<GameData>.Instance._roleInfo.mapId.chapter == 103)
                                {
                                    Common.DDOLSingleton<changeScreen>.Instance.change<cg_homeScene>("homeScene", () => {
                                        Common.Singleton<uiMainControl>.Instance.initFightBoss();
                                    });
                                }
                            });
                        }
                        else
                        {
                            Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
                                Common.DDOLSingleton<changeScreen>.Instance.change<cg_chapterScene>("chapterScene", null);
                            });
                        }
                    };
                    rfd.cb_Again = () => {
                        sendPack.IntoGateFight(
                            Common.Singleton<GameData>.Instance._roleInfo.mapId.mapId,
                            Common.Singleton<GameData>.Instance._roleInfo.singleTeamInfo, true, null);
                    };
                    ui.initData(rfd);
                });
        }
    }

    /// <summary>
    /// Builds the experience rows for the win panel. Every row uses the same gain, _foi.exp, and
    /// takes its starting value as the current stored experience minus that gain. Role exp 500 with
    /// a gain of 120 shows 380 rising by 120. With single set, every fighter on the local side is
    /// listed: a master row always shows the local player's head and level, and a pet row reads its
    /// experience from dPet by id. Otherwise only the local player and its pet are listed. Both
    /// paths need _selfFoi.
    /// </summary>
    List<UI_FightResultWin_Panel.LineUp> updateExp(bool single)
    {
        List<UI_FightResultWin_Panel.LineUp> lsUp = new List<UI_FightResultWin_Panel.LineUp>();
        if (single)
        {
            foreach (var item in dObjects)
            {
                if (item.Value.pos.camp == _selfFoi.pos.camp)
                {
                    UI_FightResultWin_Panel.LineUp lu = new UI_FightResultWin_Panel.LineUp();
                    if (item.Value.objType == FIGHT_OBJECT_INFO.TYPE.MASTER)
                    {
                        lu.isPlayer = true;
                        lu.headId = _selfFoi.typeId;
                        lu.level = _selfFoi.lv;
                        lu.curExp = Common.Singleton<GameData>.Instance._roleInfo.exp - _foi.exp;
                        lu.addExp = _foi.exp;
                        lsUp.Add(lu);
                    }
                    else
                    {
                        lu.isPlayer = false;
                        lu.headId = item.Value.typeId;
                        lu.level = item.Value.lv;
                        lu.curExp = Common.Singleton<GameData>.Instance._roleInfo.dPet[item.Value.id].exp - _foi.exp;
                        lu.addExp = _foi.exp;
                        lsUp.Add(lu);
                    }
                }
            }
        }
        else
        {
            UI_FightResultWin_Panel.LineUp lu1 = new UI_FightResultWin_Panel.LineUp();
            lu1.isPlayer = true;
            lu1.headId = _selfFoi.typeId;
            lu1.level = _selfFoi.lv;
            lu1.curExp = Common.Singleton<GameData>.Instance._roleInfo.exp - _foi.exp;
            lu1.addExp = _foi.exp;
            lsUp.Add(lu1);

            if (_selfFoi.pet != null)
            {
                UI_FightResultWin_Panel.LineUp lu2 = new UI_FightResultWin_Panel.LineUp();
                lu2.isPlayer = false;
                lu2.headId = _selfFoi.pet.typeId;
                lu2.level = _selfFoi.pet.lv;
                lu2.curExp = Common.Singleton<GameData>.Instance._roleInfo.dPet[_selfFoi.pet.id].exp - _foi.exp;
                lu2.addExp = _foi.exp;
                lsUp.Add(lu2);
            }
        }

        return lsUp;
    }

    /// <summary>
    /// Searches dObjects in order and returns the first fighter with the given id, or null when
    /// none matches. Objects reached only through an owner's pet field are not examined.
    /// </summary>
    FIGHT_OBJECT_INFO getObjectById(uint id)
    {
        FIGHT_OBJECT_INFO foi = null;
        foreach (var item in dObjects)
        {
            if (item.Value.id == id)
            {
                foi = item.Value;
                break;
            }
        }

        return foi;
    }

    /// <summary>
    /// Callback handed to the UI. It needs _selfFoi, so it only works when the local player is
    /// among the fighters.
    /// </summary>
    StagePos getSelfPos()
    {
        return _selfFoi.pos;
    }

    /// <summary>
    /// The first argument is always true. The second is true in the room types listed here, and in
    /// any other room only for the team captain.
    /// </summary>
    void openControlPanel()
    {
        if (_frt == FIGHT_ROOM_TYPE.FIGHT_TYPE_PVE || _frt == FIGHT_ROOM_TYPE.FIGHT_TYPE_ZHENYAOTA ||
            _frt == FIGHT_ROOM_TYPE.FIGHT_TYPE_SHILIAN || _frt == FIGHT_ROOM_TYPE.FIGHT_TYPE_PVP ||
            _frt == FIGHT_ROOM_TYPE.FIGHT_TYPE_NO_AGAIN || _frt == FIGHT_ROOM_TYPE.FIGHT_TYPE_CHARGEDART)
        {
            fight_uic.showOrCloseSkillEffectAndChangePosEffect(true, true);
        }
        else
        {
            if (_isTeamCaptain)
            {
                fight_uic.showOrCloseSkillEffectAndChangePosEffect(true, true);
            }
            else
            {
                fight_uic.showOrCloseSkillEffectAndChangePosEffect(true, false);
            }
        }
    }

    /// <summary>
    /// Loads the texture for a tactic and plays it in a FightTacAni copy on the given side. The
    /// camp is passed as the user parameter through both loads, so the nested callbacks get the
    /// side back from it. TACTICAL_NONE shows nothing. The copy is placed at that side's AOE
    /// position at z 1 only when the Pic child has a TweenColor. The tween then plays forward,
    /// plays in reverse, and the copy is destroyed.
    /// </summary>
    void showTac(TACTICAL t, CAMP c)
    {
        string path = string.Empty;
        switch(t)
        {
            case TACTICAL.TACTICAL_1:
                path = "fg";
            break;
            case TACTICAL.TACTICAL_2:
                path = "fy";
                break;
            case TACTICAL.TACTICAL_3:
                path = "hn";
                break;
            case TACTICAL.TACTICAL_4:
                path = "hx";
                break;
            case TACTICAL.TACTICAL_5:
                path = "wg";
                break;
            case TACTICAL.TACTICAL_NONE:
                return;
        }

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>(
            "BigBg/fight/" + path,
            c,
            (_t, go) => {
            CAMP _c = (CAMP)go;
            if (_t != null)
            {
                Common.Singleton<resLoad>.Instance.loadResAsync<GameObject>(
                    "Prefab/fight/FightTacAni",
                    _c, 
                    (go2, _c2) => {
                    GameObject _go = Instantiate(go2) as GameObject;
                    CAMP _c22 = (CAMP)_c2;
                    if (_go != null)
                    {
                        _go.transform.Find("Pic").GetComponent<UITexture>().mainTexture = _t;
                        TweenColor _tc = _go.transform.Find("Pic").GetComponent<TweenColor>();

                        if (_tc != null)
                        {
                            if (_c22 == CAMP.CMD_BLUE)
                            {
                                _go.transform.position = new Vector3(FightModule.StagePos.v3_posAOE_blue.x, FightModule.StagePos.v3_posAOE_blue.y, 1f);
                            }
                            else if (_c22 == CAMP.CMD_RED)
                            {
                                _go.transform.position = new Vector3(FightModule.StagePos.v3_posAOE_red.x, FightModule.StagePos.v3_posAOE_red.y, 1f);
                            }
                            

                            _tc.onFinished.Add(new EventDelegate(() => {
                                _tc.PlayReverse();
                                _tc.onFinished.Add(new EventDelegate(() => {
                                    Destroy(_go);
                                }));
                            }));
                        }
                    }
                });
            }
        });
    }

    /// <summary>
    /// Mirrors a whole round for the blue viewpoint. Each command is passed through swapCmd and the
    /// result is stored back in place, so the caller gets the same Round object with its contents
    /// changed.
    /// </summary>
    Round swapCampCmd(Round rd)
    {
        for (int i = 0; i < rd.Count; i++)
        {
            rd[i] = swapCmd(rd[i]);
        }

        return rd;
    }

    /// <summary>
    /// Flips the side of both the actor and the target, and recurses into every sub-command so that
    /// nested effects are mirrored too.
    /// </summary>
    CMD swapCmd(CMD cmd)
    {
        cmd.obj.camp = cmd.obj.camp == FightObjCamp.Red ? FightObjCamp.Blue : FightObjCamp.Red;
        cmd.target.camp = cmd.target.camp == FightObjCamp.Red ? FightObjCamp.Blue : FightObjCamp.Red;

        // A swap command packs its two slots into value, the first in bits 0 to 7 and the second
        // in bits 16 to 23. Each slot moves to the matching number on the other side: 1 to 3
        // become 4 to 6, and 4 and above drop by 3. So value 2 + (5 << 16) becomes 5 + (2 << 16).
        // The other bits of value are not kept.
        if (cmd.type == CmdType.Transpos)
        {
            int _p1 = (int)cmd.value & 0xFF;
            int _p2 = (int)(cmd.value >> 16) & 0xFF;

            _p1 = _p1 >= 4 ? _p1 - 3 : _p1 + 3;
            _p2 = _p2 >= 4 ? _p2 - 3 : _p2 + 3;

            cmd.value = (uint)(_p1 + (_p2 << 16));
        }

        for (int i = 0; i < cmd.subCmd.Count; i++)
        {
            cmd.subCmd[i] = swapCmd(cmd.subCmd[i]);
        }

        return cmd;
    }

    /// <summary>
    /// With a fighter list, the waiting panel appears only in a BOSS room that has no blue fighter
    /// yet. With null it always appears, which is how showFightOver uses it for LEAVE. Cancel asks
    /// to leave the fight room. Moving to a map loads the chapter scene only when the reply handler
    /// accepts the answer. The panel's transform is kept in bossWaitUI for acceptRound.
    /// </summary>
    void showBossRoomWait(List<FIGHT_OBJECT_INFO> lsObjects = null)
    {
        if (lsObjects != null)
        {
            int blueCount = 0;
            for (int i = 0; i < lsObjects.Count; i++)
            {
                if (lsObjects[i].pos.camp == FightModule.FightObjCamp.Blue)
                {
                    blueCount++;
                }
            }
            if (_frt == FIGHT_ROOM_TYPE.FIGHT_TYPE_BOSS && blueCount == 0)
            {
                Common.Singleton<uiMgr>.Instance.showUi<UI_BossRoomWait_Panel>(
                    uiDefine.UI_TYPE.UI_BOSSROOMWAIT,
                    ui => {
                        UI_BossRoomWait_Panel.BRWStruct brw = new UI_BossRoomWait_Panel.BRWStruct();
                        brw.CancelWait = () => {
                            sendPack.LeaveFightRoom();
                        };
                        brw.moveTo = (mapId) => {
                            sendPack.moveTo(mapId, true, true, (s, p, d) => {
                                if (!d.fn_0x35_0x01(p, s))
                                {
                                    return;
                                }

                                Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
                                    Common.DDOLSingleton<changeScreen>.Instance.change<cg_chapterScene>("chapterScene", null);
                                });
                            });
                        };
                        bossWaitUI = ui.transform;
                        ui.initData(brw);
                    });
            }
        }
        else
        {
            Common.Singleton<uiMgr>.Instance.showUi<UI_BossRoomWait_Panel>(
                    uiDefine.UI_TYPE.UI_BOSSROOMWAIT,
                    ui => {
                        UI_BossRoomWait_Panel.BRWStruct brw = new UI_BossRoomWait_Panel.BRWStruct();
                        brw.CancelWait = () => {
                            sendPack.LeaveFightRoom();
                        };
                        brw.moveTo = (mapId) => {
                            sendPack.moveTo(mapId, true, true, (s, p, d) => {
                                if (!d.fn_0x35_0x01(p, s))
                                {
                                    return;
                                }

                                Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
                                    Common.DDOLSingleton<changeScreen>.Instance.change<cg_chapterScene>("chapterScene", null);
                                });
                            });
                        };
                        bossWaitUI = ui.transform;
                        ui.initData(brw);
                    });
        }
    }

    /// <summary>
    /// Switches the skill panel to the other set. true shows the list for slots 1 and 2 through
    /// setSkillPanel(1), and false shows the slot-3 list.
    /// </summary>
    void changeSkill(bool isShowPos3Skill)
    {
        if (isShowPos3Skill)
        {
            setSkillPanel(1, true);
        }
        else
        {
            setSkillPanel(3, true);
        }
        fight_uic.showOrHideSkillPanel(true, () => { });
    }
}
