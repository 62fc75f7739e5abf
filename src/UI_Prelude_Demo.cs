/*
 * Plays a scripted tutorial prelude on an NGUI screen: it loads Spine characters and effect
 * objects, then runs a chain of story events (caption fades, walk-ins, screen wipes) and three
 * guided fight rounds in which the player must press one highlighted control. load_ui_config must
 * run first, and its cb_over must fire before set_Ui is called, because set_Ui and every _eventN
 * read characters out of _lsSpineObj by fixed keys. Each _eventN takes a completion callback and
 * calls it once its animations finish, so an outside sequencer can step through them in order. The
 * fight rounds keep that callback in cb and call it only after the player's input has played out a
 * hard-coded chain of attacks. Each of those attack helpers reports back through its own cb_over.
 * HP, power and damage values are literals, not computed.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Common;
using Object = UnityEngine.Object;

/// <summary>
/// Must sit on a root whose children include roles, bg, animBlack, kid, mbPanel, Blood, ui_skill,
/// ui_power, ui_change, ui_round, yaogan, Round_Panel and the transposition and round target
/// objects. load_ui_config finds them by name, and a missing one throws NullReferenceException at
/// the first member access.
/// </summary>
public class UI_Prelude_Demo : MonoBehaviour
{
    /// <summary>
    /// Seconds each caption image takes to fade from 0 to 1 in FadeInOut. Captions fade in one
    /// after another, so N captions take about N × 1.2 s before the panel fade starts.
    /// </summary>
    private const float FadeInDuration = 1.2f;
    /// <summary>
    /// Seconds for the whole caption panel to fade from 1 to 0 once every caption is shown. With
    /// five captions the total is about 5 × 1.2 + 1.3 = 7.3 s, plus the 0.01 s tween delays.
    /// </summary>
    private const float FadeInDurationBg = 1.3f;

    #region 位置信息
    /// <summary>
    /// Slot positions in ui_rolePanel local space, set in load_ui_config. Their z always equals
    /// their y, so a slot lower on screen also gets a lower z. Effect objects keep to this by
    /// taking z = y − 1 of the slot they sit on.
    /// </summary>
    private Vector3 redPos1, redPos2, redPos3;
    private Vector3 bluePos1, bluePos2, bluePos3;

    /// <summary>
    /// Anchor points for whole-side effects. Unlike the slot positions, redAllPos does not keep z
    /// equal to y: its z is −250 while its y is −100.
    /// </summary>
    private Vector3 redAllPos;
    private Vector3 blueAllPos;

    /// <summary>
    /// Off-screen parking spots at x ±1000. Characters wait here until an event walks or snaps them
    /// onto a slot.
    /// </summary>
    private Vector3 outSideLeft;
    private Vector3 outSideRight;

    /// <summary>
    /// Loading progress from 0 to 1. It rises by 1/objSize each time a character finishes creating
    /// and is then passed to finish_val.
    /// </summary>
    private float finished_vel = 0f;
    /// <summary>
    /// Wipe panel that ChangeScene scales on x; its bg sprite's alpha is 1 during a wipe and 0
    /// after it.
    /// </summary>
    private UIPanel animBlack;
    private UISprite animBlackBg;
    /// <summary>
    /// Extra scene object shown in _event1 and hidden again in _event3.
    /// </summary>
    GameObject kid;
    #endregion
    #region 背景
    /// <summary>
    /// Characters, keyed by the byte value that prelude.fightObjId maps their id string to. set_Ui,
    /// the events and the rounds look entries up by id_DataManger.OBJECT values, so the config must
    /// map ids to exactly those values. An entry is not removed when its character is destroyed;
    /// only its parent becomes a destroyed object.
    /// </summary>
    private Dictionary<byte, createObject.OBJECT_INFO> _lsSpineObj = new Dictionary<byte, createObject.OBJECT_INFO>();
    private List<ushort> _lsObjId = new List<ushort>();
    private UITexture ui_bg;
    private Transform ui_rolePanel;
    private Transform ui_mbPanel;
    private Transform ui_mb;
    private Transform ui_mbColomn;
    private UIGrid ui_grid;
    /// <summary>
    /// Background image names copied from prelude.fightBg. Index 0 is used by set_Ui and _event4
    /// and index 1 by _event3, so the config needs at least two entries.
    /// </summary>
    private List<string> _lsBjImg = new List<string>();

    #endregion

    #region 主角
    /// <summary>
    /// _lsSpineObj key of the player's own character, chosen from the job in set_Ui. It stays 0 if
    /// the job matches none of the four cases.
    /// </summary>
    private byte roleIdx;
    #endregion

    #region UI布局

    /// <summary>
    /// Buff labels spawned by ShowSkillLab. round3RoleAttack destroys every one of them when its
    /// last buff copy finishes.
    /// </summary>
    List<GameObject> lsSkillLab = new List<GameObject>();


    private Transform ui_blood;
    private Transform ui_BloodPanel;
    private Transform ui_skill;
    private Transform ui_power;
    private Transform ui_changePos;
    private Transform ui_changeArrow;
    private Transform ui_round;
    private Transform ui_pospic;
    private Transform ui_showRound;

    /// <summary>
    /// Skill effect instances, one per field, loaded hidden and pre-placed by set_Ui. Each is null
    /// until its own async load completes. The round code activates one, plays anim_1 and destroys
    /// it when anim_1 ends, so each is used at most once per screen.
    /// </summary>
    SpinePlugin skleff20671;
    SpinePlugin skleff11591;
    SpinePlugin skleff30042;
    SpinePlugin skleff30052;
    SpinePlugin skleff30011;
    SpinePlugin skleff20663;
    SpinePlugin skleff11513;
    SpinePlugin skleff11516;
    SpinePlugin skleff1204;
    SpinePlugin skleff1204_2;
    SpinePlugin skleff1304;
    SpinePlugin skleff1401;

    /// <summary>
    /// Buff effect instances. round3RoleAttack shows them on red slot 3 and clones them onto slots
    /// 1 and 2.
    /// </summary>
    SpinePlugin buff10005;
    SpinePlugin buff10004;
    SpinePlugin buffup;

    /// <summary>
    /// Tutorial mask with the pointing finger, built by roadGuideMask. Each round moves the finger
    /// and swaps its description texture to point at the next control.
    /// </summary>
    GuideMaskClick spFinger;

    /// <summary>
    /// Fight HUD controller on this same GameObject. Heads, names, HP, power and the round counter
    /// all go through it.
    /// </summary>
    Fight_UI_Control fight_uc;

    /// <summary>
    /// Click targets found in InitFight by Spine bone path. btn_round1yh and btn_round3 both
    /// resolve to the skill_1 button, btn_round1 to skill_4, and btn_changepos to slot 3's head.
    /// </summary>
    GameObject btn_round1, btn_round3, btn_round1yh, btn_changepos;

    /// <summary>
    /// Both are destroyed in dealRound2 after their first play, so the position swap can run only
    /// once per screen.
    /// </summary>
    Transform ui_changePosEff1;		//位置切换特效1
    Transform ui_changePosEff2;		//位置切换特效2

    /// <summary>
    /// Target markers shown by SkillOnClick. TargetOnClick tells them apart by GameObject name, so
    /// the names must stay round1Tar and round3Tar.
    /// </summary>
    Transform round1Tar;
    Transform round3Tar;

    /// <summary>
    /// Skill lists for the player's job, filled in InitFight. lsPos1 has five entries and serves
    /// rounds 1 and 2; lsPos3 has three and serves round 3 after the swap.
    /// </summary>
    List<skillStruct> lsPos1 = new List<skillStruct>();
    List<skillStruct> lsPos3 = new List<skillStruct>();

    /// <summary>
    /// Looping buff objects kept alive after round 3 and destroyed in _event12.
    /// </summary>
    List<GameObject> lsBuffGo = new List<GameObject>();

    /// <summary>
    /// The ui_power root; ui_power itself is its Panel child. SkillOnClick hides this root and
    /// TargetOnClick shows it again.
    /// </summary>
    Transform power;

    #endregion


    /// <summary>
    /// Completion callback of the current fight round. runRound1/2/3 set it, and dealRound1/2/3
    /// call it when the round's chain ends; each new round overwrites it.
    /// </summary>
    System.Action cb;
    /// <summary>
    /// First setup step. It caches the child objects, fixes the slot coordinates, then starts
    /// creating one Spine character per prelude.fightObjId entry. Each creation callback parents
    /// its character under roles at scale 80 and stores it. Once the stored count reaches objSize
    /// it fires cb_over, and then it reports progress. With four entries, progress goes 0.25, 0.5,
    /// 0.75, 1.0, and cb_over runs just before the final 1.0 report. The showRound banner prefab is
    /// loaded at the end.
    /// </summary>
    public void load_ui_config(string config, Action<float> finish_val, System.Action cb_over)
    {
        ui_rolePanel = transform.Find("roles").transform;
        ui_bg = transform.Find("bg").GetComponent<UITexture>();
        animBlack = transform.Find("animBlack").GetComponent<UIPanel>();
        kid = transform.Find("kid").gameObject;
        animBlackBg = animBlack.transform.Find("bg").GetComponent<UISprite>();
        ui_mbPanel = this.transform.Find("mbPanel");
        // Sorting order 2 is set once here; ShowMb later changes only the panel's alpha.
        ui_mbPanel.GetComponent<UIPanel>().sortingOrder = 2;
        ui_mb = ui_mbPanel.Find("Grid");
        ui_mbColomn = ui_mbPanel.Find("mb");
        ui_grid = ui_mb.GetComponent<UIGrid>();

        ui_blood = transform.Find("Blood");
       
      
        ui_skill = transform.Find("ui_skill");
        ui_power = transform.Find("ui_power/Panel");
        ui_changePos = transform.Find("ui_change/changePos");
        ui_changeArrow = transform.Find("ui_change/changeArrow");
        ui_round = transform.Find("ui_round");
        ui_pospic = transform.Find("yaogan");

        ui_showRound = transform.Find("Round_Panel");
        ui_changePosEff1 = transform.Find("transposition1");
        ui_changePosEff2 = transform.Find("transposition2");

        round1Tar = transform.Find("round1Tar");
        round3Tar = transform.Find("round3Tar");

        power = transform.Find("ui_power");

        #region 全局坐标布局

        // Slots are mirrored across x = 0: each blue slot has the red slot's x negated and the
        // same y and z.
        redPos1 = new Vector3(-250, -10, -10);
        redPos2 = new Vector3(-320, -245, -245);
        redPos3 = new Vector3(-495, -100, -100);

        bluePos1 = new Vector3(250, -10, -10);
        bluePos2 = new Vector3(320, -245, -245);
        bluePos3 = new Vector3(495, -100, -100);

        // blueAllPos is not an exact mirror of redAllPos: its x is 368 rather than 375, and its z
        // is −100 rather than −250.
        redAllPos = new Vector3(-375, -100, -250);
        blueAllPos = new Vector3(368, -100, -100);

        outSideLeft = new Vector3(-1000, 0, 0);
        outSideRight = new Vector3(1000, 0, 0);
        #endregion

        // Prelude table for this config. fightObjId maps a character id string to the byte key
        // used in _lsSpineObj, and fightBg lists background image names.
        ldbDefine.preludeAnims prelude = GameData.Instance._ldb.getPrelude[config];

        // Captured before the loop so the completion check and the progress step use the same
        // count. An empty map starts no creations and so never calls cb_over.
        int objSize = prelude.fightObjId.Count;
        foreach (var item in prelude.fightObjId)
        {
            // The key is parsed as the character id. A non-numeric key throws FormatException
            // here, and a value above 65535 throws OverflowException.
            ushort fightObjId = ushort.Parse(item.Key);
            createObject co = new createObject();
            // The callback maps objInfo.id back through its string form to find this entry's byte
            // key in the same map.
            co.createPreludeObj(fightObjId, fightObjId, (objInfo) =>
            {
                var obj = objInfo.parent;
                obj.transform.SetParent(ui_rolePanel);
                obj.transform.localPosition = Vector3.zero;
                // Scale 80 on x and y is the same scale every effect object uses, so characters
                // and effects match inside ui_rolePanel.
                obj.transform.localScale = new Vector3(80, 80, 1);
                objInfo.sp.SetSortOrder(2);
                objInfo.self.layer = LayerMask.NameToLayer("UI");

                // Dictionary.Add throws ArgumentException if two ids map to the same byte. That
                // would abort this callback before cb_over could fire.
                _lsSpineObj.Add(prelude.fightObjId[objInfo.id.ToString()], objInfo);
                // Fires when the last character arrives, in whatever order the creations finish.
                if (_lsSpineObj.Count >= objSize)
                {
                    cb_over();
                }
                // The float steps may not sum to exactly 1.0; for example, three steps of 1/3 can
                // land slightly off.
                finished_vel += 1f / objSize;
                finish_val(finished_vel);
            });
        }

        // i runs from 1 to Count and reads index i − 1, so every fightBg entry is copied in order.
        for (int i = 1, imax = prelude.fightBg.Count; i <= imax; ++i)
        {
            var yjyx = prelude.fightBg[i - 1];
            _lsBjImg.Add(yjyx);
        }

        //加载show移动面板

        Common.Singleton<resLoad>.Instance.loadRes("Prefab/ui/fight/showRound", (obj) =>
        {
            // The banner becomes child 0 of ui_showRound, which runRound1/2/3 fetch with
            // GetChild(0), so this load must finish before the first round. It starts hidden, and
            // its label takes GameData's second font.
            GameObject panel = GameObject.Instantiate(obj) as GameObject;
            panel.SetActive(false);
            panel.transform.SetParent(ui_showRound);
            panel.transform.localPosition = new Vector3(0, 50, 0);
            panel.transform.localScale = Vector3.one;
            panel.transform.Find("round").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        });
    }

    /// <summary>
    /// Second setup step, to be called after load_ui_config's cb_over. It builds the guide mask and
    /// the HUD, then starts async loads of the first background and every effect. It also sets each
    /// character's sort order, layer and looping animation, parks most characters off screen, and
    /// picks roleIdx from the job. The effect loads are not awaited, so effect fields stay null
    /// until their own callbacks run.
    /// </summary>
    public void set_Ui()
    {

        // Order matters here: InitFight ends in HideFightUI, which reads spFinger, so the mask has
        // to exist first.
        roadGuideMask();
        InitFight();

        #region 加载背景和人物
        //切换场景的技能局部
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/prelude/" + _lsBjImg[0], null, (x, p) =>
        {
            ui_bg.mainTexture = x as Texture;
        });

        #region 技能资源
        // Placed 166 to the right of red slot 1, at x −84. That is where Attack_1_clip puts SHAMO
        // in dealRound1 (−250 + 166).
        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/skill/skleff_20671", null, (l, _l) =>
        {
            SpinePlugin skill = Object.Instantiate(l);
            skleff20671 = skill;
            skill.gameObject.name = "skleff_20671";
            skill.gameObject.SetActive(false);
            // Layer 5 is Unity's built-in UI layer, the same layer the characters get through
            // NameToLayer("UI").
            skill.gameObject.layer = 5;
            // Sort order 1, the value most characters are lowered to further down in set_Ui.
            skill.SetSortOrder(1);
            skill.transform.SetParent(ui_rolePanel);
            skill.transform.localPosition = new Vector3(redPos1.x + 166, redPos1.y, redPos1.y - 1);
            skill.transform.localScale = new Vector3(80, 80, 1);
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/skill/skleff_11591", null, (l, _l) =>
        {
            SpinePlugin skill = Object.Instantiate(l);
            skleff11591 = skill;
            skill.gameObject.name = "skleff_11591";
            skill.gameObject.SetActive(false);
            skill.gameObject.layer = 5;
            skill.SetSortOrder(1);
            skill.transform.SetParent(ui_rolePanel);
            skill.transform.localPosition = new Vector3(redPos1.x, redPos1.y, redPos1.y - 1);
            skill.transform.localScale = new Vector3(80, 80, 1);
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/skill/skleff_30042", null, (l, _l) =>
        {
            SpinePlugin skill = Object.Instantiate(l);
            skleff30042 = skill;
            skill.gameObject.name = "skleff_30042";
            skill.gameObject.SetActive(false);
            skill.gameObject.layer = 5;
            skill.SetSortOrder(1);
            skill.transform.SetParent(ui_rolePanel);
            // Placed on blue slot 3, where SHAMO stands from _event5 on.
            skill.transform.localPosition = new Vector3(bluePos3.x, bluePos3.y, bluePos3.y - 1);
            skill.transform.localScale = new Vector3(80, 80, 1);
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/skill/skleff_30052", null, (l, _l) =>
        {
            SpinePlugin skill = Object.Instantiate(l);
            skleff30052 = skill;
            skill.gameObject.name = "skleff_30052";
            skill.gameObject.SetActive(false);
            skill.gameObject.layer = 5;
            skill.SetSortOrder(1);
            skill.transform.SetParent(ui_rolePanel);
            // Whole-side effects sit at redAllPos and use its own z instead of y − 1.
            skill.transform.localPosition = new Vector3(redAllPos.x, redAllPos.y, redAllPos.z);
            skill.transform.localScale = new Vector3(80, 80, 1);
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/skill/skleff_30011", null, (l, _l) =>
        {
            SpinePlugin skill = Object.Instantiate(l);
            skleff30011 = skill;
            skill.gameObject.name = "skleff_30011";
            skill.gameObject.SetActive(false);
            skill.gameObject.layer = 5;
            skill.SetSortOrder(1);
            skill.transform.SetParent(ui_rolePanel);
            skill.transform.localPosition = new Vector3(bluePos3.x, bluePos3.y, bluePos3.y - 1);
            skill.transform.localScale = new Vector3(80, 80, 1);
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/skill/skleff_20663", null, (l, _l) =>
        {
            SpinePlugin skill = Object.Instantiate(l);
            skleff20663 = skill;
            skill.gameObject.name = "skleff_20663";
            skill.gameObject.SetActive(false);
            skill.gameObject.layer = 5;
            skill.SetSortOrder(1);
            skill.transform.SetParent(ui_rolePanel);
            skill.transform.localPosition = new Vector3(redAllPos.x, redAllPos.y, redAllPos.z);
            skill.transform.localScale = new Vector3(80, 80, 1);
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/skill/skleff_11513", null, (l, _l) =>
        {
            SpinePlugin skill = Object.Instantiate(l);
            skleff11513 = skill;
            skill.gameObject.name = "skleff_11513";
            skill.gameObject.SetActive(false);
            skill.gameObject.layer = 5;
            skill.SetSortOrder(1);
            skill.transform.SetParent(ui_rolePanel);
            skill.transform.localPosition = new Vector3(bluePos3.x, bluePos3.y, bluePos3.y - 1);
            skill.transform.localScale = new Vector3(80, 80, 1);
        });


        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/skill/skleff_11516", null, (l, _l) =>
        {
            SpinePlugin skill = Object.Instantiate(l);
            skleff11516 = skill;
            skill.gameObject.name = "skleff_11516";
            skill.gameObject.SetActive(false);
            skill.gameObject.layer = 5;
            skill.SetSortOrder(1);
            skill.transform.SetParent(ui_rolePanel);
            skill.transform.localPosition = new Vector3(bluePos3.x, bluePos3.y, bluePos3.y - 1);
            skill.transform.localScale = new Vector3(80, 80, 1);
            // Turned 180° around y, so it faces the other way from the unrotated effects.
            skill.transform.localRotation = Quaternion.Euler(0, 180, 0);
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/skill/skleff_1204", null, (l, _l) =>
        {
            SpinePlugin skill = Object.Instantiate(l);
            skleff1204 = skill;
            skill.gameObject.name = "skleff_1204";
            skill.gameObject.SetActive(false);
            skill.gameObject.layer = 5;
            skill.SetSortOrder(1);
            skill.transform.SetParent(ui_rolePanel);
            // One loaded prefab yields two instances, skleff1204 and skleff1204_2.
            // round1RoleAttack plays anim_1 on the first and anim_2 on the second together.
            skill.transform.localPosition = new Vector3(blueAllPos.x, blueAllPos.y, blueAllPos.y - 1);
            skill.transform.localScale = new Vector3(80, 80, 1);

            SpinePlugin skill2 = Object.Instantiate(l);
            skleff1204_2 = skill2;
            skill2.gameObject.name = "skleff_1204_2";
            skill2.gameObject.SetActive(false);
            skill2.gameObject.layer = 5;
            skill2.SetSortOrder(1);
            skill2.transform.SetParent(ui_rolePanel);
            skill2.transform.localPosition = new Vector3(blueAllPos.x, blueAllPos.y, blueAllPos.y - 1);
            skill2.transform.localScale = new Vector3(80, 80, 1);
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/skill/skleff_1304", null, (l, _l) =>
        {
            SpinePlugin skill = Object.Instantiate(l);
            skleff1304 = skill;
            skill.gameObject.name = "skleff_1304";
            skill.gameObject.SetActive(false);
            skill.gameObject.layer = 5;
            skill.SetSortOrder(1);
            skill.transform.SetParent(ui_rolePanel);
            skill.transform.localPosition = new Vector3(bluePos3.x, bluePos3.y, bluePos3.y - 1);
            skill.transform.localScale = new Vector3(80, 80, 1);
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/skill/skleff_1401", null, (l, _l) =>
        {
            SpinePlugin skill = Object.Instantiate(l);
            skleff1401 = skill;
            skill.gameObject.name = "skleff_1401";
            skill.gameObject.SetActive(false);
            skill.gameObject.layer = 5;
            skill.SetSortOrder(1);
            skill.transform.SetParent(ui_rolePanel);
            // Raised 150 above blue slot 3 while keeping the slot's z rule.
            skill.transform.localPosition = new Vector3(bluePos3.x, bluePos3.y + 150, bluePos3.y - 1);
            skill.transform.localScale = new Vector3(80, 80, 1);
        });

        // The buff effects start on red slot 3; round3RoleAttack clones them onto slots 1 and 2.
        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/buff/buff_10005", null, (l, _l) =>
        {
            SpinePlugin skill = Object.Instantiate(l);
            buff10005 = skill;
            skill.gameObject.name = "buff_10005";
            skill.gameObject.SetActive(false);
            skill.gameObject.layer = 5;
            skill.SetSortOrder(1);
            skill.transform.SetParent(ui_rolePanel);
            skill.transform.localPosition = new Vector3(redPos3.x, redPos3.y, redPos3.y - 1);
            skill.transform.localScale = new Vector3(80, 80, 1);
            skill.transform.localRotation = Quaternion.Euler(0, 180, 0);
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/buff/buff_10004", null, (l, _l) =>
        {
            SpinePlugin skill = Object.Instantiate(l);
            buff10004 = skill;
            skill.gameObject.name = "buff_10004";
            skill.gameObject.SetActive(false);
            skill.gameObject.layer = 5;
            skill.SetSortOrder(1);
            skill.transform.SetParent(ui_rolePanel);
            skill.transform.localPosition = new Vector3(redPos3.x, redPos3.y, redPos3.y - 1);
            skill.transform.localScale = new Vector3(80, 80, 1);
            skill.transform.localRotation = Quaternion.Euler(0, 180, 0);
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/buff/buff_up", null, (l, _l) =>
        {
            SpinePlugin skill = Object.Instantiate(l);
            buffup = skill;
            skill.gameObject.name = "buff_up";
            skill.gameObject.SetActive(false);
            skill.gameObject.layer = 5;
            skill.SetSortOrder(1);
            skill.transform.SetParent(ui_rolePanel);
            skill.transform.localPosition = new Vector3(redPos3.x, redPos3.y, redPos3.y - 1);
            skill.transform.localScale = new Vector3(80, 80, 1);
        });
        #endregion
        // Each of these lookups throws KeyNotFoundException if that character is missing from the
        // config or has not finished creating. This is why set_Ui must wait for cb_over.
        var spZt = _lsSpineObj[(int)id_DataManger.OBJECT.ZUOTIANCUI];
        spZt.sp.SetSortOrder(1);
        spZt.self.layer = LayerMask.NameToLayer("UI");
        spZt.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (name) =>
        {

        }, "idle"));
        // ZUOTIANCUI is the only character turned 180° here; the others are reset to no rotation.
        spZt.self.transform.localRotation = Quaternion.Euler(0, 180, 0);

        var spLjyx = _lsSpineObj[(int)id_DataManger.OBJECT.LIUJINGYUXUE];
        spLjyx.sp.SetSortOrder(1);
        spLjyx.self.layer = LayerMask.NameToLayer("UI");
        spLjyx.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (name) =>
        {

        }, "idle"));
        spLjyx.parent.transform.localPosition = outSideRight;
        spLjyx.self.transform.localRotation = Quaternion.Euler(0, 0, 0);

        var spsk = _lsSpineObj[(int)id_DataManger.OBJECT.SHOU];
        // SHOU keeps its creation sort order of 2 and loops anim_1 instead of idle.
        spsk.sp.SetSortOrder(2);
        spsk.self.layer = LayerMask.NameToLayer("UI");
        spsk.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (name) =>
        {

        }, "anim_1"));
        spsk.parent.transform.localPosition = outSideRight;
        spsk.self.transform.localRotation = Quaternion.Euler(0, 0, 0);

        var spsl = _lsSpineObj[(int)id_DataManger.OBJECT.SUILIAN];
        spsl.sp.SetSortOrder(1);
        spsl.self.layer = LayerMask.NameToLayer("UI");
        spsl.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (name) =>
        {

        }, "idle"));
        spsl.parent.transform.localPosition = outSideLeft;
        spsl.self.transform.localRotation = Quaternion.Euler(0, 0, 0);

        var spdzsz = _lsSpineObj[(int)id_DataManger.OBJECT.DUZHANSHENGZHONG];
        spdzsz.sp.SetSortOrder(1);
        spdzsz.self.layer = LayerMask.NameToLayer("UI");
        spdzsz.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (name) =>
        {

        }, "idle"));
        spdzsz.parent.transform.localPosition = outSideLeft;
        spdzsz.self.transform.localRotation = Quaternion.Euler(0, 0, 0);

        var spsh = _lsSpineObj[(int)id_DataManger.OBJECT.SHAMO];
        spsh.sp.SetSortOrder(1);
        spsh.self.layer = LayerMask.NameToLayer("UI");
        spsh.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (name) =>
        {

        }, "idle"));
        spsh.parent.transform.localPosition = outSideRight;
        spsh.self.transform.localRotation = Quaternion.Euler(0, 0, 0);

        var spyg = _lsSpineObj[(int)id_DataManger.OBJECT.XIAONVAIR0];
        spyg.sp.SetSortOrder(1);
        spyg.self.layer = LayerMask.NameToLayer("UI");
        // The four job characters get skin "0" and all start off screen left. Only the one chosen
        // by roleIdx is brought on stage later, in _event4.
        spyg.sp.SetSkin("0");
        spyg.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name =>
        {

        }, "idle"));
        spyg.parent.transform.localPosition = outSideLeft;
        spyg.self.transform.localRotation = Quaternion.Euler(0, 0, 0);

        var spgj = _lsSpineObj[(int)id_DataManger.OBJECT.XIAONVAIR1];
        spgj.sp.SetSortOrder(1);
        spgj.self.layer = LayerMask.NameToLayer("UI");
        spgj.sp.SetSkin("0");
        spgj.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name =>
        {

        }, "idle"));
        spgj.parent.transform.localPosition = outSideLeft;
        spgj.self.transform.localRotation = Quaternion.Euler(0, 0, 0);


        var spfy = _lsSpineObj[(int)id_DataManger.OBJECT.XIAONVAIR2];
        spfy.sp.SetSortOrder(1);
        spfy.self.layer = LayerMask.NameToLayer("UI");
        spfy.sp.SetSkin("0");
        spfy.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name =>
        {


        }, "idle"));
        spfy.parent.transform.localPosition = outSideLeft;
        spfy.self.transform.localRotation = Quaternion.Euler(0, 0, 0);

        var spsr = _lsSpineObj[(int)id_DataManger.OBJECT.XIAONVAIR3];
        spsr.sp.SetSortOrder(1);
        spsr.self.layer = LayerMask.NameToLayer("UI");
        spsr.sp.SetSkin("0");
        spsr.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name =>
        {


        }, "idle"));
        spsr.parent.transform.localPosition = outSideLeft;
        spsr.self.transform.localRotation = Quaternion.Euler(0, 0, 0);
        #endregion
        #region 选择主角
        // Maps the job to a character key. The events, the rounds, round1RoleAttack and
        // round3RoleAttack all read _lsSpineObj[roleIdx].
        switch (GameData.Instance._roleInfo.job)
        {
            case dataDefine.JOB.JOB_JJ:
                roleIdx = (int)id_DataManger.OBJECT.XIAONVAIR0;
                break;
            case dataDefine.JOB.JOB_FY:
                roleIdx = (int)id_DataManger.OBJECT.XIAONVAIR1;
                break;
            case dataDefine.JOB.JOB_SR:
                roleIdx = (int)id_DataManger.OBJECT.XIAONVAIR2;
                break;
            case dataDefine.JOB.JOB_YH:
                roleIdx = (int)id_DataManger.OBJECT.XIAONVAIR3;
                break;
        }

        #endregion
    }

    /// <summary>
    /// Creates the tutorial mask from Resources under the first UIRoot, with depth and sorting
    /// order 1300. The finger Spine is set to 1308, so it sorts above the mask panel's 1300. The
    /// skip button is hidden and has no handler. The mask starts inactive until a round shows it.
    /// </summary>
    private void roadGuideMask()
    {
        GameObject go = Resources.Load("Default/GuideMask") as GameObject;
        spFinger = GameObject.Instantiate(go).GetComponent<GuideMaskClick>();
        spFinger.transform.parent = UIRoot.list[0].transform;
        spFinger.transform.localScale = Vector3.one;
        spFinger.transform.localPosition = Vector3.zero;
        spFinger.GetComponent<UIPanel>().depth = 1300;
        spFinger.GetComponent<UIPanel>().sortingOrder = 1300;
        SpinePlugin finger = spFinger.transform.Find("Mask/Hand/guideFinger").GetComponent<SpinePlugin>();
        finger.SetSortOrder(1300 + 8);
        spFinger.JumpBtnClickFunc = null;
        spFinger.ShowSkipGuide(false);
        spFinger.gameObject.SetActive(false);
    }

    #region 对话动画


    /// <summary>
    /// Opening dialogue: places two characters near the centre and fades in five captions in turn.
    /// cb_over runs once the caption panel has faded out. Switching the background off and on runs
    /// its disable and enable callbacks in place.
    /// </summary>
    public void _event1(Action cb_over)
    {
        ui_bg.gameObject.SetActive(false);
        ui_bg.gameObject.SetActive(true);
        kid.gameObject.SetActive(true);

        _lsSpineObj[(int)id_DataManger.OBJECT.ZUOTIANCUI].parent.transform.localPosition = new Vector3(-100, -160, 0);

        _lsSpineObj[(int)id_DataManger.OBJECT.LIUJINGYUXUE].parent.transform.localPosition = new Vector3(80, -160, 0);

        List<string> l_bjq1 = new List<string>();
        // Captions are sprite names: each MB value is cast to its number and then turned into a
        // string.
        l_bjq1.Add(((int)id_DataManger.MB.ZTC_DHJ).ToString());
        l_bjq1.Add(((int)id_DataManger.MB.LJYX_JTC1).ToString());
        l_bjq1.Add(((int)id_DataManger.MB.ZTC_ZD2).ToString());
        l_bjq1.Add(((int)id_DataManger.MB.LJYX_JTC2).ToString());
        l_bjq1.Add(((int)id_DataManger.MB.ZTC_ZD3).ToString());

        ShowMb(l_bjq1, 3f, () =>
        {
            cb_over();
        });
    }

    /// <summary>
    /// Completes at once with no visible change.
    /// </summary>
    public void _event2(Action cb_over)
    {
        cb_over();
    }

    /// <summary>
    /// Switches to the second background, stages ZUOTIANCUI and SHOU, hides kid, and destroys
    /// LIUJINGYUXUE's root. That dictionary entry stays in place, so no later step may use that
    /// key.
    /// </summary>
    public void _event3(Action cb_over)
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/prelude/" + _lsBjImg[1], null, (x, p) =>
        {
            ui_bg.mainTexture = x as Texture;
        });

        _lsSpineObj[(int)id_DataManger.OBJECT.ZUOTIANCUI].parent.transform.localPosition = new Vector3(-230, 10, 0);
        _lsSpineObj[(int)id_DataManger.OBJECT.SHOU].parent.transform.localPosition = new Vector3(0, 55, 0);

        kid.gameObject.SetActive(false);
        // OnDestroy later skips this entry, because Unity reports a destroyed object as null.
        GameObject.Destroy(_lsSpineObj[(int)id_DataManger.OBJECT.LIUJINGYUXUE].parent);

        List<string> l_bjq1 = new List<string>();
        l_bjq1.Add(((int)id_DataManger.MB.SHOU_JD1).ToString());
        l_bjq1.Add(((int)id_DataManger.MB.SHOU_JD2).ToString());
        l_bjq1.Add(((int)id_DataManger.MB.SHOU_JD3).ToString());

        ShowMb(l_bjq1, 3f, cb_over);
    }

    /// <summary>
    /// Returns to the first background and brings the player's character in beside ZUOTIANCUI, then
    /// shows one caption. SHOU's root is destroyed, leaving a dead entry as in _event3.
    /// </summary>
    public void _event4(Action cb_over)
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/prelude/" + _lsBjImg[0], null, (x, p) =>
        {
            ui_bg.mainTexture = x as Texture;
        });

        _lsSpineObj[(int)id_DataManger.OBJECT.ZUOTIANCUI].parent.transform.localPosition = new Vector3(-70, -50, 0);
        _lsSpineObj[roleIdx].parent.transform.localPosition = new Vector3(140, -20, 0);

        GameObject.Destroy(_lsSpineObj[(int)id_DataManger.OBJECT.SHOU].parent);

        List<string> l_bjq2 = new List<string>();
        l_bjq2.Add(((int)id_DataManger.MB.ZTC_DHJ2).ToString());

        ShowMb(l_bjq2, 3f, cb_over);

    }

    /// <summary>
    /// SHAMO loops walk from off screen right to blue slot 3 and switches to idle on arrival. The
    /// player's character is then turned 180° before cb_over runs.
    /// </summary>
    public void _event5(Action cb_over)
    {
        var sp = _lsSpineObj[(int)id_DataManger.OBJECT.SHAMO].sp;
        sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name =>
        {


        }, "walk"));

        MoveMgr.Move(
            _lsSpineObj[(int)id_DataManger.OBJECT.SHAMO].parent.transform
            , new List<Vector3> { bluePos3 }
            , sp
            , () =>
            {
                sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name =>
                {


                }, "idle"));
                //左右换面朝向
                _lsSpineObj[roleIdx].self.transform.localRotation = Quaternion.Euler(0, 180, 0);

                cb_over();
            });
    }

    /// <summary>
    /// The two walk-ins run one after the other. DUZHANSHENGZHONG goes to red slot 2 first, and
    /// only its arrival callback starts SUILIAN towards red slot 3, so cb_over waits for both.
    /// </summary>
    public void _event6(Action cb_over)
    {
        var sp = _lsSpineObj[(int)id_DataManger.OBJECT.DUZHANSHENGZHONG].sp;
        sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name =>
        {


        }, "walk"));

        MoveMgr.Move(
            _lsSpineObj[(int)id_DataManger.OBJECT.DUZHANSHENGZHONG].parent.transform
            , new List<Vector3> { redPos2 }
            , sp
            , () =>
            {
                sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name =>
                {


                }, "idle"));

                var sp1 = _lsSpineObj[(int)id_DataManger.OBJECT.SUILIAN].sp;
                sp1.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name =>
                {


                }, "walk"));

                MoveMgr.Move(
                    _lsSpineObj[(int)id_DataManger.OBJECT.SUILIAN].parent.transform
                    , new List<Vector3> { redPos3 }
                    , sp1
                    , () =>
                    {
                        sp1.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name =>
                        {


                        }, "idle"));

                        cb_over();
                    });
            });
    }

    /// <summary>
    /// Wipes into the fight. While the screen is covered it starts the fight music, hides
    /// ZUOTIANCUI, snaps the three allies to red slots 1–3 and SHAMO to blue slot 3, and shows the
    /// fight HUD. cb_over runs after the wipe reopens.
    /// </summary>
    public void _event7(Action cb_over)
    {
        ChangeScene(() =>
        {
            //加载场景战斗音乐
            setFightBmg("Audio/bg/gate1_fight");

            _lsSpineObj[(int)id_DataManger.OBJECT.ZUOTIANCUI].parent.SetActive(false);
            _lsSpineObj[roleIdx].parent.transform.localPosition = redPos1;
            _lsSpineObj[(int)id_DataManger.OBJECT.SUILIAN].parent.transform.localPosition = redPos3;
            _lsSpineObj[(int)id_DataManger.OBJECT.DUZHANSHENGZHONG].parent.transform.localPosition = redPos2;
            // Given the same 180° turn the player's character received in _event5.
            _lsSpineObj[(int)id_DataManger.OBJECT.DUZHANSHENGZHONG].self.transform.localRotation = Quaternion.Euler(0, 180, 0);

            _lsSpineObj[(int)id_DataManger.OBJECT.SHAMO].parent.transform.localPosition = bluePos3;
            ShowFightUI();
        }, cb_over);
    }

    /// <summary>
    /// Each round method returns right after its setup. Its cb_over is kept in cb and called only
    /// after the player's chosen action has finished playing.
    /// </summary>
    public void _event8(Action cb_over)
    {
        runRound1(cb_over);
    }

    public void _event9(Action cb_over)
    {
        runRound2(cb_over);
    }

    public void _event10(Action cb_over)
    {
        runRound3(cb_over);
    }


    /// <summary>
    /// SHAMO walks back off screen right; as in _event5, the player's character is set to 180°
    /// afterwards.
    /// </summary>
    public void _event11(Action cb_over)
    {
        var sp = _lsSpineObj[(int)id_DataManger.OBJECT.SHAMO].sp;
        sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name =>
        {


        }, "walk"));

        MoveMgr.Move(
            _lsSpineObj[(int)id_DataManger.OBJECT.SHAMO].parent.transform
            , new List<Vector3> { outSideRight }
            , sp
            , () =>
            {
                sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name =>
                {


                }, "idle"));
                //左右换面朝向
                _lsSpineObj[roleIdx].self.transform.localRotation = Quaternion.Euler(0, 180, 0);

                cb_over();
            });
    }

    /// <summary>
    /// Closing wipe. While the screen is covered it stops the music and destroys the three fighters
    /// and every tracked buff object. It then brings ZUOTIANCUI and the player's character back to
    /// their _event4 spots.
    /// </summary>
    public void _event12(Action cb_over)
    {
        ChangeScene(() =>
        {
            stopBgm();

            GameObject.Destroy(_lsSpineObj[(int)id_DataManger.OBJECT.SUILIAN].parent);
            GameObject.Destroy(_lsSpineObj[(int)id_DataManger.OBJECT.DUZHANSHENGZHONG].parent);
            GameObject.Destroy(_lsSpineObj[(int)id_DataManger.OBJECT.SHAMO].parent);
            // lsBuffGo is filled only for the JJ and FY jobs in round3RoleAttack, so for other
            // jobs this loop does nothing.
            for (int i = 0; i < lsBuffGo.Count; i++)
            {
                GameObject.Destroy(lsBuffGo[i]);
            }

            _lsSpineObj[(int)id_DataManger.OBJECT.ZUOTIANCUI].parent.SetActive(true);
            _lsSpineObj[roleIdx].parent.SetActive(true);

            _lsSpineObj[(int)id_DataManger.OBJECT.ZUOTIANCUI].parent.transform.localPosition = new Vector3(-70, -50, 0);
            _lsSpineObj[roleIdx].parent.transform.localPosition = new Vector3(140, -20, 0);
            _lsSpineObj[roleIdx].sp.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }, delegate { cb_over(); });
    }
    #endregion

    #region 透明字窗口
    //显示透明字窗口
    private void ShowMb(List<string> l_spriteName, float speed, Action cb)
    {
        // Clears the previous captions, then adds one copy of the mb template per sprite name,
        // lays them out and hands them to FadeInOut.
        NGUITools.DestroyChildren(ui_mb);
        // FadeInOut ends by fading this panel to 0, so alpha is reset to 1 first; otherwise the
        // new captions would stay invisible.
        ui_mbPanel.GetComponent<UIPanel>().alpha = 1f;

        List<GameObject> l_image = new List<GameObject>();

        for (int i = 0; i < l_spriteName.Count; i++)
        {
            // Each caption is a copy of the mb template; a UISprite is added only if the copy has
            // none.
            GameObject image = NGUITools.AddChild(ui_mb.gameObject, ui_mbColomn.gameObject);
            UISprite sp;
            if (image.GetComponent<UISprite>())
            {
                sp = image.GetComponent<UISprite>();
            }
            else
            {
                sp = image.AddComponent<UISprite>();
            }
            sp.spriteName = l_spriteName[i];
            // Moving each new copy to the first sibling slot reverses the list's order in the
            // hierarchy: names A, B, C end up as children C, B, A.
            sp.transform.SetAsFirstSibling();
            l_image.Add(image);
        }
        // Repositioned at once, so the layout is fixed before the first fade starts.
        ui_grid.repositionNow = true;
        ui_grid.Reposition();
        // FadeInOut treats l_image as a queue and empties it.
        FadeInOut(l_image, speed, cb);
    }

    //动态渐入
    private void FadeInOut(List<GameObject> l_image, float speed, Action cb)
    {
        // Recurses over the queue. The head image fades 0→1 over FadeInDuration, and its finish
        // handler removes it and recurses, so images appear strictly one after another. Once the
        // queue is empty, the whole panel fades 1→0 over FadeInDurationBg and then cb runs. An
        // empty list goes straight to the panel fade.
        if (l_image.Count > 0)
        {
            var panel = l_image[0];
            TweenAlpha ta1 = TweenAlpha.Begin(panel, FadeInDuration, 0, 1);
            ta1.delay = 0.01f;
            ta1.SetOnFinished(() => { l_image.RemoveAt(0); FadeInOut(l_image, speed, cb); });
        }
        else
        {
            TweenAlpha ta1 = TweenAlpha.Begin(this.ui_mbPanel.gameObject, FadeInDurationBg, 1, 0);
            ta1.delay = 0.01f;
            ta1.SetOnFinished(() => { cb(); });
        }
    }

    #endregion

    #region 攻击
    /// <summary>
    /// Melee attack. It walks the attacker's root to the target, plays skillName once, then walks
    /// back and restores the facing before calling cb_over. The stop point is the target's parent
    /// position (or the target's own if it has no SpinePlugin), shifted by dealt on x. With the
    /// target on blue slot 3 and dealt −166, the attacker stops at 495 − 166 = 329. Damage lands on
    /// the attacker's attack events.
    /// </summary>
    private void Attack_1(GameObject srcObj, GameObject tarObj, uint srcId, uint tarId, bool isMiss, string skillName, int hurtNum, int atkCount, Action OnAttack, Action cb_over, int dealt = 0)
    {
        // A missing object ends the attack at once by calling cb_over, so a chain of attacks goes
        // on instead of stalling.
        if (srcObj == null || tarObj == null)
        {
            Debug.Log("近程攻击传过来的对象有个是空的");
            cb_over();
            return;
        }

        SpinePlugin srcSP = srcObj.transform.GetComponent<SpinePlugin>();
        SpinePlugin tarSp = tarObj.transform.GetComponent<SpinePlugin>();

        if (srcSP == null)
        {
            Debug.Log("近程攻击传过来的SpinePlugin有个是空的");
            cb_over();
            return;
        }

        // Home position and facing are saved before moving, so the return trip can restore them.
        Vector3 srcPos = srcObj.transform.parent.localPosition;
        Quaternion srcRot = srcObj.transform.localRotation;

        List<Vector3> l_tarPos = new List<Vector3>();
        if (tarSp != null)
        {
            l_tarPos.Add(new Vector3(tarObj.transform.parent.localPosition.x + dealt, tarObj.transform.parent.localPosition.y, tarObj.transform.parent.localPosition.z));
        }
        else
        {
            l_tarPos.Add(new Vector3(tarObj.transform.localPosition.x + dealt, tarObj.transform.localPosition.y, tarObj.transform.localPosition.z));
        }

        // Move gets speed 2000 both ways; the skill animation starts only on arrival.
        MoveMgr.Move(srcObj.transform.parent, l_tarPos, srcObj.GetComponent<SpinePlugin>(), () =>
         {
             srcSP.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name =>
                           {
                               // Completion callbacks report the animation name, and only the end
                               // of skillName starts the return.
                               if (name == skillName)
                               {
                                   srcSP.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, ani =>
                                               {
                                               }, "walk"));

                                   // The attack sound handler is cleared before the return walk.
                                   srcSP.onSoundEvent = null;
                                   List<Vector3> l_tarPos1 = new List<Vector3>();
                                   l_tarPos1.Add(srcPos);
                                   MoveMgr.Move(srcObj.transform.parent, l_tarPos1, srcObj.GetComponent<SpinePlugin>(), () =>
                                   {
                                       srcObj.transform.localRotation = srcRot;
                                       srcSP.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, ani_1 =>
                                                   {
                                                   }, "idle"));
                                       cb_over();
                                   }, 2000);
                               }
                           }, skillName));
         }, 2000);

        // Handlers are assigned with =, replacing whatever an earlier attack left on this
        // SpinePlugin. They are set after Move starts but before the skill animation that raises
        // them.
        srcSP.onSoundEvent = () =>
        {
            if (srcId != 0)
            {
                FightAudioMgr.PlayAttack(srcId);
            }
        };
        int atkNum = 0;
        srcSP.onAttackEvent =
            () =>
            {
                // Counts hits as they happen: a skill with three attack events passes atkNum 1, 2,
                // 3 to ShowBlood along with atkCount.
                atkNum++;
                if (OnAttack != null)
                {
                    OnAttack();
                }
                if (!isMiss)
                {
                    if (tarSp != null)
                    {
                        // The hurt sound handler is installed on each hit and cleared when the
                        // hurt animation ends.
                        tarSp.onSoundEvent = () =>
                        {
                            if (tarId != 0)
                            {
                                FightAudioMgr.PlayHurt(tarId);
                            }
                        };
                        tarSp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
                       name =>
                       {
                           if (name == "hurt")
                           {
                               tarSp.onSoundEvent = null;
                           }
                       }, "hurt", "idle"));
                    }

                    // Camera shake runs on every landed hit, even when the target has no
                    // SpinePlugin.
                    Common.DDOLSingleton<Shake>.Instance.InitByCount(UICamera.mainCamera.gameObject, 5, false, 15f);

                    FightModule.FIGHT_OBJECT fro = new FightModule.FIGHT_OBJECT()
                    {
                        sp = tarSp,
                        tf_p = tarObj.transform.parent
                    };
                    // ShowBlood gets the target's root as tf_p even when tarSp is null.
                    Blood.ShowBlood(fro, () => { }, Blood.BloodType.pugong, hurtNum, atkNum, atkCount);
                }
            };

        // Started last: the attacker loops walk during the approach that the Move call above has
        // begun.
        srcSP.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, name =>
        {
        }, "walk"));
    }

    /// <summary>
    /// Ranged attack. The attacker plays skillName in place, then idle, and cb_over runs when
    /// skillName ends. If srcSkillEf is given, the attacker's attack events only run OnAttack,
    /// which callers use to start the effect; the hits land on the effect's own attack events.
    /// Without an effect, the attacker's events do both. A null tarObj skips the hit reaction and
    /// the blood display.
    /// </summary>
    private void Attack_2(GameObject srcObj, GameObject tarObj, uint srcId, uint tarId, bool isMiss, string skillName, GameObject srcSkillEf, int hurtNum, int atkCount, Action OnAttack, Action cb_over)
    {
        if (srcObj == null)
        {
            Debug.Log("远程攻击传过来的对象有个是空的");
            cb_over();
            return;
        }

        // Unlike Attack_1, tarObj may be null here, so the target lookup is guarded.
        SpinePlugin tarSp = null;
        SpinePlugin srcSP = srcObj.transform.GetComponent<SpinePlugin>();
        if (tarObj != null)
        {
            tarSp = tarObj.transform.GetComponent<SpinePlugin>();
        }

        if (srcSP == null)
        {
            Debug.Log("远程攻击传过来的SpinePlugin有个是空的");
            cb_over();
            return;
        }

        srcSP.onSoundEvent = () =>
        {
            if (srcId != 0)
            {
                FightAudioMgr.PlayAttack2(srcId);
            }
        };
        // The hurt sound is installed once, up front, and cleared at the end of the first hurt
        // animation.
        if (tarSp != null)
        {
            tarSp.onSoundEvent = () =>
            {
                if (tarId != 0)
                {
                    FightAudioMgr.PlayHurt(tarId);
                }
            };
        }

        srcSP.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, name =>
        {
            if (name == skillName)
            {
                srcSP.onSoundEvent = null;
                cb_over();
            }
        }, skillName, "idle"));

        // With an effect, atkNum counts the effect's attack events rather than the attacker's.
        if (srcSkillEf != null)
        {
            srcSP.onAttackEvent =
                () =>
                {
                    if (OnAttack != null)
                    {
                        OnAttack();
                    }
                };

            int atkNum = 0;
            srcSkillEf.GetComponent<SpinePlugin>().onAttackEvent =
                () =>
                {
                    atkNum++;
                    if (tarSp != null && !isMiss)
                    {
                        // Unlike Attack_1, shake and blood here happen only when the target has a
                        // SpinePlugin and isMiss is false.
                        Common.DDOLSingleton<Shake>.Instance.InitByCount(UICamera.mainCamera.gameObject, 5, false, 15f);

                        tarSp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
                       name =>
                       {
                           if (name == "hurt")
                           {
                               tarSp.onSoundEvent = null;
                           }
                       }, "hurt", "idle"));

                        FightModule.FIGHT_OBJECT fro = new FightModule.FIGHT_OBJECT()
                        {
                            sp = tarSp,
                            tf_p = tarObj.transform.parent
                        };
                        Blood.ShowBlood(fro, () => { }, Blood.BloodType.pugong, hurtNum, atkNum, atkCount);
                    }
                };
        }
        else
        {
            int atkNum = 0;
            srcSP.onAttackEvent =
                () =>
                {
                    atkNum++;
                    if (OnAttack != null)
                    {
                        OnAttack();
                    }

                    if (tarSp != null && !isMiss)
                    {
                        Common.DDOLSingleton<Shake>.Instance.InitByCount(UICamera.mainCamera.gameObject, 5, false, 15f);

                        tarSp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
                       name =>
                       {
                           if (name == "hurt")
                           {
                               tarSp.onSoundEvent = null;
                           }
                       }, "hurt", "idle"));

                        FightModule.FIGHT_OBJECT fro = new FightModule.FIGHT_OBJECT()
                        {
                            sp = tarSp,
                            tf_p = tarObj.transform.parent
                        };
                        Blood.ShowBlood(fro, () => { }, Blood.BloodType.pugong, hurtNum, atkNum, atkCount);
                    }
                };
        }
    }

    /// <summary>
    /// Heal variant of Attack_2 with no effect object. The caster plays skillName, and each attack
    /// event runs OnAttack. Unless isMiss is set, it also puts the target back into idle and shows
    /// hurtNum through ShowBlood; dealRound1 passes +900. There is no hurt animation, shake or hurt
    /// sound.
    /// </summary>
    private void AddBlood(GameObject srcObj, GameObject tarObj, uint srcId, uint tarId, bool isMiss, string skillName, int hurtNum, int atkCount, Action OnAttack, Action cb_over)
    {
        if (srcObj == null)
        {
            Debug.Log("远程攻击传过来的对象有个是空的");
            cb_over();
            return;
        }

        SpinePlugin tarSp = null;
        SpinePlugin srcSP = srcObj.transform.GetComponent<SpinePlugin>();
        if (tarObj != null)
        {
            tarSp = tarObj.transform.GetComponent<SpinePlugin>();
        }

        if (srcSP == null)
        {
            Debug.Log("远程攻击传过来的SpinePlugin有个是空的");
            cb_over();
            return;
        }

        srcSP.onSoundEvent = () =>
        {
            if (srcId != 0)
            {
                FightAudioMgr.PlayAttack2(srcId);
            }
        };

        srcSP.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, name =>
        {
            if (name == skillName)
            {
                srcSP.onSoundEvent = null;
                cb_over();
            }
        }, skillName, "idle"));
        int atkNum = 0;
        srcSP.onAttackEvent =
            () =>
            {
                atkNum++;
                if (OnAttack != null)
                {
                    OnAttack();
                }
                if (tarSp != null && !isMiss)
                {
                    // The target restarts idle instead of playing hurt.
                    tarSp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
                    name =>
                    {
                    }, "idle"));

                    FightModule.FIGHT_OBJECT fro = new FightModule.FIGHT_OBJECT()
                    {
                        sp = tarSp,
                        tf_p = tarObj.transform.parent
                    };
                    Blood.ShowBlood(fro, () => { }, Blood.BloodType.pugong, hurtNum, atkNum, atkCount);
                }
            };
    }

    /// <summary>
    /// Area attack from one caster onto three targets, with hits coming from srcSkillEf's attack
    /// events. tarObjs, tarIds and hurtNums are matched by index, and indices 0–2 of each are read.
    /// A damage of 0 makes that target play dodge instead of hurt. cb_over runs when skillName
    /// ends, and OnEffAtk runs after each effect hit.
    /// </summary>
    private void Attack_All(GameObject srcObj, List<GameObject> tarObjs, uint srcId, List<uint> tarIds, string skillName, GameObject srcSkillEf, List<int> hurtNums, int atkCount, Action OnAttack, Action cb_over, Action OnEffAtk = null)
    {
        if (srcObj == null)
        {
            Debug.Log("远程攻击传过来的对象有个是空的");
            cb_over();
            return;
        }
        // Fixed length 3, and the hit loop walks all three slots, so callers pass exactly three
        // targets.
        SpinePlugin[] tarSp = new SpinePlugin[3];
        SpinePlugin srcSP = srcObj.transform.GetComponent<SpinePlugin>();
        if (tarObjs != null)
        {
            for (int i = 0; i < tarObjs.Count; i++)
            {
                tarSp[i] = tarObjs[i].transform.GetComponent<SpinePlugin>();
            }
        }

        if (srcSP == null)
        {
            Debug.Log("远程攻击传过来的SpinePlugin有个是空的");
            cb_over();
            return;
        }

        srcSP.onSoundEvent = () =>
        {
            if (srcId != 0)
            {
                FightAudioMgr.PlayAttack2(srcId);
            }
        };
        if (tarSp != null)
        {
            // Only targets that take damage get a hurt sound handler; a target with 0 damage
            // dodges silently.
            if (hurtNums[0] != 0)
            {
                tarSp[0].onSoundEvent = () =>
                {
                    if (tarIds != null)
                    {
                        FightAudioMgr.PlayHurt(tarIds[0]);
                    }
                };
            }
            if (hurtNums[1] != 0)
            {
                tarSp[1].onSoundEvent = () =>
                {
                    if (tarIds != null)
                    {
                        FightAudioMgr.PlayHurt(tarIds[1]);
                    }
                };
            }
            if (hurtNums[2] != 0)
            {
                tarSp[2].onSoundEvent = () =>
                {
                    if (tarIds != null)
                    {
                        FightAudioMgr.PlayHurt(tarIds[2]);
                    }
                };
            }
        }

        srcSP.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, name =>
        {
            if (name == skillName)
            {
                srcSP.onSoundEvent = null;
                cb_over();
            }
        }, skillName, "idle"));
        // The attacker's events only run OnAttack; the damage comes from the effect below.
        srcSP.onAttackEvent =
            () =>
            {
                if (OnAttack != null)
                {
                    OnAttack();
                }
            };
        int atkNum = 0;
        // srcSkillEf is used without a check, so a loaded effect object must be passed.
        srcSkillEf.GetComponent<SpinePlugin>().onAttackEvent =
            () =>
            {
                atkNum++;
                if (tarSp != null)
                {
                    // One shake per effect hit, however many targets there are.
                    Common.DDOLSingleton<Shake>.Instance.InitByCount(UICamera.mainCamera.gameObject, 5, false, 15f);
                    for (int i = 0; i < tarSp.Length; i++)
                    {
                        FightModule.FIGHT_OBJECT fro = new FightModule.FIGHT_OBJECT();
                        fro.sp = tarSp[i];
                        fro.tf_p = tarObjs[i].transform.parent;
                        int nowHurtNum = hurtNums[i];
                        if (nowHurtNum != 0)
                        {
                            tarSp[i].play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
                           name =>
                           {
                               // Whichever target finishes its hurt animation first clears the
                               // hurt sound handlers of all three.
                               if (name == "hurt")
                               {
                                   tarSp[0].onSoundEvent = null;
                                   tarSp[1].onSoundEvent = null;
                                   tarSp[2].onSoundEvent = null;
                               }
                           }, "hurt", "idle"));

                            Blood.ShowBlood(fro, () => { }, Blood.BloodType.pugong, nowHurtNum, atkNum, atkCount);
                        }
                        else
                        {
                            tarSp[i].play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
                           name =>
                           {
                           }, "dodge", "idle"));
                        }
                    }
                }
                // OnEffAtk runs after the target reactions on every effect hit; dealRound2 uses it
                // to set new HP values.
                if (OnEffAtk != null)
                {
                    OnEffAtk();
                }
            };
    }

    /// <summary>
    /// Melee variant without walking. The attacker's root is snapped next to the target and left
    /// there, and cb_over runs when skillName ends. In dealRound1, SHAMO with dealt 166 lands at
    /// −250 + 166 = −84 beside red slot 1, and the caller moves it back to blue slot 3 itself.
    /// </summary>
    private void Attack_1_clip(GameObject srcObj, GameObject tarObj, uint srcId, uint tarId, bool isMiss, string skillName, int hurtNum, int atkCount, Action OnAttack, Action cb_over, int dealt = 0)
    {
        if (srcObj == null || tarObj == null)
        {
            Debug.Log("近程攻击传过来的对象有个是空的");
            cb_over();
            return;
        }

        SpinePlugin srcSP = srcObj.transform.GetComponent<SpinePlugin>();
        SpinePlugin tarSp = tarObj.transform.GetComponent<SpinePlugin>();

        if (srcSP == null)
        {
            Debug.Log("近程攻击传过来的SpinePlugin有个是空的");
            cb_over();
            return;
        }

        // Reads tarObj's parent position, so the target must sit under a positioned root as the
        // created characters do.
        srcObj.transform.parent.localPosition = new Vector3(tarObj.transform.parent.localPosition.x + dealt, tarObj.transform.parent.localPosition.y, tarObj.transform.parent.localPosition.z);
        srcSP.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name =>
        {
            if (name == skillName)
            {
                cb_over();
            }
        }, skillName));
        srcSP.onSoundEvent = () =>
        {
            if (srcId != 0)
            {
                FightAudioMgr.PlayAttack(srcId);
            }
        };
        int atkNum = 0;
        srcSP.onAttackEvent =
            () =>
            {
                atkNum++;
                if (OnAttack != null)
                {
                    OnAttack();
                }
                if (!isMiss)
                {
                    if (tarSp != null)
                    {
                        tarSp.onSoundEvent = () =>
                        {
                            if (tarId != 0)
                            {
                                FightAudioMgr.PlayHurt(tarId);
                            }
                        };
                        tarSp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
                       name =>
                       {
                           if (name == "hurt")
                           {
                               tarSp.onSoundEvent = null;
                           }
                       }, "hurt", "idle"));
                    }
                    Common.DDOLSingleton<Shake>.Instance.InitByCount(UICamera.mainCamera.gameObject, 5, false, 15f);
                    FightModule.FIGHT_OBJECT fro = new FightModule.FIGHT_OBJECT()
                    {
                        sp = tarSp,
                        tf_p = tarObj.transform.parent
                    };
                    Blood.ShowBlood(fro, () => { }, Blood.BloodType.pugong, hurtNum, atkNum, atkCount);
                }
            };
    }

    /// <summary>
    /// Self-cast: plays skillName and then idle with the attack sound, and runs OnAttack on each
    /// attack event, where callers spawn buff effects. cb_over runs when skillName ends. No target
    /// or damage is involved.
    /// </summary>
    private void AddBuff(GameObject srcObj, uint srcId, string skillName, Action OnAttack, Action cb_over)
    {
        if (srcObj == null)
        {
            Debug.Log("远程攻击传过来的对象有个是空的");
            cb_over();
            return;
        }
        SpinePlugin srcSP = srcObj.transform.GetComponent<SpinePlugin>();

        if (srcSP == null)
        {
            Debug.Log("远程攻击传过来的SpinePlugin有个是空的");
            cb_over();
            return;
        }
        srcSP.onSoundEvent = () =>
        {
            if (srcId != 0)
            {
                FightAudioMgr.PlayAttack2(srcId);
            }
        };

        srcSP.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, name =>
        {
            if (name == skillName)
            {
                srcSP.onSoundEvent = null;
                cb_over();
            }
        }, skillName, "idle"));
        srcSP.onAttackEvent =
            () =>
            {
                if (OnAttack != null)
                {
                    OnAttack();
                }
            };
    }
    #endregion

    /// <summary>
    /// 显示当前技能名字
    /// </summary>
    /// <param name="sklId"></param>
    /// <param name="pos"></param>
    private void ShowSkillName(uint sklId, Vector3 pos)
    {
        // Ids in this list return without a banner. Any other id, such as 20672 in dealRound1,
        // loads the banner prefab and shows the sprite named after that id.
        if (sklId == 1002 || sklId == 1001 || sklId == 20161 || sklId == 20171 || sklId == 20261 || sklId == 20271 || sklId == 20361 || sklId == 20371 || sklId == 20461 || sklId == 20471 || sklId == 20561 || sklId == 20571 || sklId == 20661 || sklId == 20671 || sklId == 30021 || sklId == 30031 || sklId == 30041 || sklId == 30051) //普通攻击不需要显示名称
        {
            return;
        }
        // The banner goes under this object rather than ui_rolePanel, at scale 100 and 300 above
        // pos. For blue slot 3 that is (495, 200, −100).
        Common.Singleton<resLoad>.Instance.loadRes("Prefab/fight/word_jn", (go) =>
        {
            GameObject objSkill = GameObject.Instantiate(go) as GameObject;
            objSkill.layer = 5;
            objSkill.transform.SetParent(transform);
            objSkill.transform.localScale = Vector3.one * 100;
            Vector3 des_pos = pos;
            des_pos.y += 300;
            objSkill.transform.localPosition = des_pos;
            objSkill.name = "word_jn";

            SpinePlugin sp = objSkill.GetComponent<SpinePlugin>();
            // A UIPanel is added on the bone node so the NGUI sprite inside the Spine object gets
            // its own sorting order of 2.
            UIPanel panel = sp.transform.Find("SkeletonUtility-Root/root/size/Z").gameObject.AddComponent<UIPanel>();
            panel.gameObject.layer = 5;
            panel.sortingOrder = 2;
            UISprite skillSp = sp.transform.Find("SkeletonUtility-Root/root/size/Z/Sprite").GetComponent<UISprite>();
            skillSp.alpha = 0;
            skillSp.depth = 1;
            skillSp.spriteName = sklId.ToString();
            objSkill.SetActive(true);

            // Fades in over 0.25 s and fades out over 0.33 s when the banner's attack event fires;
            // the object is destroyed when anim_1 ends.
            TweenAlpha.Begin(skillSp.gameObject, 0.25f, 1f);

            sp.onAttackEvent = () => { TweenAlpha.Begin(skillSp.gameObject, 0.33f, 0f); };

            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, s => { GameObject.Destroy(sp.gameObject); }, "anim_1"));
        });
    }

    /// <summary>
    /// 显示当前被Buff文字
    /// </summary>
    /// <param name="sklId"></param>
    /// <param name="pos"></param>
    private void ShowSkillLab(uint sklId, Vector3 pos)
    {
        // Spawns a buff label above pos under ui_rolePanel, named after the id, and records it in
        // lsSkillLab for later removal. Id 10116 gets the mzl sprite 150 above pos, and every
        // other id gets bjl 125 above. For 10116 on red slot 3 that is (−495, 50, −99), since z is
        // pos.y + 1. A failed load returns without adding anything.
        Common.Singleton<resLoad>.Instance.loadRes("Prefab/fight/buff/buffLab", (_go) =>
        {
            if (_go == null)
            {
                return;
            }
            GameObject objDi = GameObject.Instantiate(_go) as GameObject;
            objDi.name = sklId.ToString();
            objDi.transform.SetParent(ui_rolePanel);
            objDi.transform.localScale = Vector3.one;
            UISprite skillDi = objDi.transform.GetComponent<UISprite>();
            UISprite skillName = objDi.transform.Find("buffState").GetComponent<UISprite>();
            // Both sprites are cleared first and then set by the branch below.
            skillDi.spriteName = string.Empty;
            skillName.spriteName = string.Empty;
            if (sklId == 10116)
            {
                skillDi.spriteName = "mzl";
                skillDi.GetComponent<UIWidget>().width = 84;
                skillName.spriteName = "shang";
                objDi.transform.localPosition = new Vector3(pos.x, pos.y + 150, pos.y + 1);
            }
            else
            {
                skillDi.spriteName = "bjl";
                skillDi.GetComponent<UIWidget>().width = 84;
                skillName.spriteName = "shang";
                objDi.transform.localPosition = new Vector3(pos.x, pos.y + 125, pos.y + 1);
            }
            objDi.SetActive(true);
            lsSkillLab.Add(objDi);
        });
    }

    #region 切换场景
    /// <summary>
    /// Wipe transition. animBlack is scaled on x from 0 to 1 over 1 s to cover the screen, and
    /// cb_mid runs while it is covered. It then scales back from 1 to 0 over 1 s, its bg alpha
    /// drops to 0, and cb_over runs. Changes made in cb_mid are therefore hidden from view.
    /// </summary>
    private void ChangeScene(Action cb_mid, Action cb_over)
    {
        animBlackBg.alpha = 1f;
        var ut = TweenScale.Begin(animBlack.gameObject, 1, new Vector3(0, 1, 1), new Vector3(1, 1, 1));
        var ed1 = new EventDelegate(() =>
        {
            cb_mid();
            ut = TweenScale.Begin(animBlack.gameObject, 1, new Vector3(1, 1, 1), new Vector3(0, 1, 1));
            EventDelegate ed = new EventDelegate(() =>
            {
                animBlackBg.alpha = 0f;
                cb_over();
            });
            // oneShot removes each handler after it fires, so later tweens on animBlack do not run
            // it again.
            ed.oneShot = true;
            ut.SetOnFinished(ed);
        });
        ed1.oneShot = true;
        ut.SetOnFinished(ed1);
    }
    #endregion

    #region 战斗音乐
    //加载场景战斗音乐
    private void setFightBmg(string path)
    {
        // Plays through the shared AudioMgr; stopBgm removes the clip again in _event12.
        Common.DDOLSingleton<AudioMgr>.Instance.PlayMusic(path);
    }

    //停止加载场景战斗背景音乐
    private void stopBgm()
    {
        Common.DDOLSingleton<AudioMgr>.Instance.RemoveClip();
    }
    #endregion

    #region 销毁对象
    /// <summary>
    /// 销毁客户端对象
    /// </summary>
    private void OnDestroy()
    {
        // Drops the effect, finger and HUD references before destroying the character roots.
        skleff20671 = null;
        skleff11591 = null;
        skleff30042 = null;
        skleff30052 = null;
        skleff30011 = null;
        skleff20663 = null;
        skleff11513 = null;
        skleff11516 = null;
        skleff1204 = null;
        skleff1204_2 = null;
        skleff1304 = null;
        skleff1401 = null;
        buff10005 = null;
        buff10004 = null;
        buffup = null;
        spFinger = null;
        fight_uc = null;


        // Destroys every character root still alive; roots already destroyed by events read as
        // null and are skipped.
        foreach (var item in _lsSpineObj.Values)
        {
            if (item.parent != null)
                GameObject.Destroy(item.parent);
        }
        _lsSpineObj.Clear();
    }
    #endregion


    #region 战斗引导
    /// <summary>
    /// One skill button. skillId names the icon under Icon/skill/, and needPower is what openSkill
    /// compares with the current power.
    /// </summary>
    public struct skillStruct
    {
        public ushort skillId;
        public byte needPower;
    }

    /// <summary>
    /// Builds the HUD for the tutorial fight. Slots 2 and 3 get fixed heads and names, and slot 1
    /// gets the player's head and name. It fills the job's skill lists and lights the skill bar at
    /// power 5. It then removes every press handler and hides the HUD, leaving each round to enable
    /// only the control it wants. A job outside the four cases leaves both skill lists empty.
    /// </summary>
    public void InitFight()
    {
        fight_uc = this.transform.GetComponent<Fight_UI_Control>();

        // Buttons are found through Spine bone paths. If a bone is renamed, Find returns null and
        // the .gameObject access throws.
        btn_changepos = ui_changePos.Find("SkeletonUtility-Root/root/bone/3/head").gameObject;
        btn_round1 = ui_skill.Find("SkeletonUtility-Root/root/bone/skill_4/Panel/skill").gameObject;
        btn_round3 = ui_skill.Find("SkeletonUtility-Root/root/bone/skill_1/Panel/skill").gameObject;
        btn_round1yh = ui_skill.Find("SkeletonUtility-Root/root/bone/skill_1/Panel/skill").gameObject;

        //小怪和boss的固定信息
        fight_uc.setPlayerHead(3, "Icon/head/fight_20011");
        fight_uc.setPlayerName(3, "李思邈", false);
        fight_uc.setPlayerHead(2, "Icon/head/fight_20014");
        fight_uc.setPlayerName(2, "斗战胜佛", false);

        //玩家的职业信息
        fight_uc.setPlayerHead(1, "Icon/head/fight_" + GameData.Instance.JobToTypeId(GameData.Instance._roleInfo.job));
        fight_uc.setPlayerName(1, GameData.Instance._roleInfo.name, true);

        //技能图片读取
        switch (GameData.Instance._roleInfo.job)
        {
            case dataDefine.JOB.JOB_JJ:
                lsPos1.Add(new skillStruct { skillId = 1101, needPower = 0 });
                lsPos1.Add(new skillStruct { skillId = 1102, needPower = 2 });
                lsPos1.Add(new skillStruct { skillId = 1103, needPower = 2 });
                lsPos1.Add(new skillStruct { skillId = 1104, needPower = 4 });
                lsPos1.Add(new skillStruct { skillId = 1105, needPower = 4 });
                lsPos3.Add(new skillStruct { skillId = 1106, needPower = 0 });
                lsPos3.Add(new skillStruct { skillId = 1107, needPower = 2 });
                lsPos3.Add(new skillStruct { skillId = 1108, needPower = 4 });
                break;
            case dataDefine.JOB.JOB_FY:
                lsPos1.Add(new skillStruct { skillId = 1201, needPower = 0 });
                lsPos1.Add(new skillStruct { skillId = 1202, needPower = 2 });
                lsPos1.Add(new skillStruct { skillId = 1203, needPower = 2 });
                lsPos1.Add(new skillStruct { skillId = 1204, needPower = 4 });
                lsPos1.Add(new skillStruct { skillId = 1205, needPower = 4 });
                lsPos3.Add(new skillStruct { skillId = 1206, needPower = 0 });
                lsPos3.Add(new skillStruct { skillId = 1207, needPower = 2 });
                lsPos3.Add(new skillStruct { skillId = 1208, needPower = 4 });
                break;
            case dataDefine.JOB.JOB_SR:
                lsPos1.Add(new skillStruct { skillId = 1301, needPower = 0 });
                lsPos1.Add(new skillStruct { skillId = 1302, needPower = 2 });
                lsPos1.Add(new skillStruct { skillId = 1303, needPower = 2 });
                lsPos1.Add(new skillStruct { skillId = 1304, needPower = 4 });
                lsPos1.Add(new skillStruct { skillId = 1305, needPower = 4 });
                lsPos3.Add(new skillStruct { skillId = 1306, needPower = 0 });
                lsPos3.Add(new skillStruct { skillId = 1307, needPower = 2 });
                lsPos3.Add(new skillStruct { skillId = 1308, needPower = 4 });
                break;
            case dataDefine.JOB.JOB_YH:
                lsPos1.Add(new skillStruct { skillId = 1401, needPower = 0 });
                lsPos1.Add(new skillStruct { skillId = 1402, needPower = 2 });
                lsPos1.Add(new skillStruct { skillId = 1403, needPower = 2 });
                lsPos1.Add(new skillStruct { skillId = 1404, needPower = 4 });
                lsPos1.Add(new skillStruct { skillId = 1405, needPower = 4 });
                lsPos3.Add(new skillStruct { skillId = 1406, needPower = 0 });
                lsPos3.Add(new skillStruct { skillId = 1407, needPower = 2 });
                lsPos3.Add(new skillStruct { skillId = 1408, needPower = 4 });
                break;
        }

        // Icons and lit states are set only when the show_5 animation ends. At power 5, every
        // lsPos1 entry (needs 0 to 4) is enabled.
        showOrHideSkillPanel(true, 5, () =>
        {
            setSKillIcon(lsPos1, 5);
            for (int i = 0; i < lsPos1.Count; i++)
            {
                openSkill((byte)(i + 1), 5, lsPos1[i].needPower);
            }
        });

        // Slots whose name label has text get their name frame, HP and power shown. Slot press
        // handlers are removed so nothing reacts until round 2 installs one.
        for (byte i = 1; i <= 3; i++)
        {
            if (ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/head/name/name").GetComponent<UILabel>().text != string.Empty)
            {
                ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/head/name").gameObject.SetActive(true);			//血量黑框
                ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/head/hp").gameObject.SetActive(true);			//血量
                ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/head/power").gameObject.SetActive(true);		//怒气
            }
            UIEventListener.Get(ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/head")).onPress = null;
        }
        for (int i = 1; i <= 5; i++)
        {
            UIEventListener.Get(ui_skill.Find("SkeletonUtility-Root/root/bone/skill_" + i + "/Panel/skill").transform.parent.parent).onPress = null;
        }

        fight_uc.setPower(5);

        // Everything, the finger included, stays hidden until _event7 calls ShowFightUI.
        HideFightUI();
    }

    //第一回合发招
    public void runRound1(Action _cb)
    {
        // Every round first removes all skill and slot press handlers, so only the one control
        // wired later reacts.
        for (int i = 1; i <= 5; i++)
        {
            UIEventListener.Get(ui_skill.Find("SkeletonUtility-Root/root/bone/skill_" + i + "/Panel/skill").transform.parent.parent).onPress = null;
        }
        for (int i = 1; i <= 3; i++)
        {
            UIEventListener.Get(ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/head")).onPress = null;
        }

        // cb is stored before the banner plays; dealRound1 calls it when the round's chain ends.
        cb = _cb;

        // The round starts when banner 1 finishes. RoundBegin sets the counter and closes
        // swapping, then the finger points to the one skill to press.
        ui_showRound.GetChild(0).GetComponent<showRound>().show(1, () =>
        {
            RoundBegin(1);
            ui_skill.gameObject.SetActive(true);
            // The YH job is guided to the skill_1 button and every other job to skill_4. The extra
            // SetHande argument, 1, reaches SkillOnClick as _params[0].
            if (GameData.Instance._roleInfo.job == dataDefine.JOB.JOB_YH)
            {
                spFinger.SetGuideLocalPos(new Vector3(526, -210));
                spFinger.SetDesTexture("xszy_42", new Vector3(463, -58, 0));
                UIEventListener.Get(btn_round1yh.transform.parent.parent).SetHande(SkillOnClick, 1);
            }
            else
            {
                spFinger.SetGuideLocalPos(new Vector3(460, -78));
                spFinger.SetDesTexture("xszy_42", new Vector3(463, 62, 0));
                UIEventListener.Get(btn_round1.transform.parent.parent).SetHande(SkillOnClick, 1);
            }
            //引导教程
            spFinger.gameObject.SetActive(true);
        });
    }

    //第二回合发招
    public void runRound2(Action _cb)
    {
        for (int i = 1; i <= 5; i++)
        {
            UIEventListener.Get(ui_skill.Find("SkeletonUtility-Root/root/bone/skill_" + i + "/Panel/skill").transform.parent.parent).onPress = null;
        }
        for (int i = 1; i <= 3; i++)
        {
            UIEventListener.Get(ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/head")).onPress = null;
        }

        // Power drops to 2 after round 1. With lsPos1 needs of 0, 2, 2, 4, 4, the openSkill loop
        // lights buttons 1–3 and greys 4 and 5.
        fight_uc.setPower(2);
        fight_uc.setPlayerPower(1, 2, GameData.Instance._roleInfo.name);

        cb = _cb;

        for (int i = 0; i < lsPos1.Count; i++)
        {
            openSkill((byte)(i + 1), 2, lsPos1[i].needPower);
        }

        ui_showRound.GetChild(0).GetComponent<showRound>().show(2, () =>
        {
            RoundBegin(2);

            // Round 2 asks for a position swap. The finger points at slot 3's head, the mask's
            // black backdrop is widened to 3 on x, and press handling goes to touchOnPress.
            spFinger.SetDesTexture("xszy_43", new Vector3(-478, -36, 0));
            spFinger.SetGuideLocalPos(new Vector3(-566, -186));
            spFinger.transform.Find("Mask/BlackBg").localScale = new Vector3(3, 1, 1);
            spFinger.gameObject.SetActive(true);
            spFinger.ChangeAnim("anim_2");
            UIEventListener.Get(btn_changepos).onPress = touchOnPress;
            openChange();
        });
    }

    //第三回合发招
    public void runRound3(Action _cb)
    {
        for (int i = 1; i <= 5; i++)
        {
            UIEventListener.Get(ui_skill.Find("SkeletonUtility-Root/root/bone/skill_" + i + "/Panel/skill").transform.parent.parent).onPress = null;
        }
        for (int i = 1; i <= 3; i++)
        {
            UIEventListener.Get(ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/head")).onPress = null;
        }

        // Power 3 with lsPos3 needs of 0, 2, 4 lights buttons 1 and 2 and greys button 3. The
        // player's power now shows on slot 3, where ResetChangePos moved the player's head.
        fight_uc.setPower(3);
        fight_uc.setPlayerPower(3, 3, GameData.Instance._roleInfo.name);

        cb = _cb;

        for (int i = 0; i < lsPos3.Count; i++)
        {
            openSkill((byte)(i + 1), 3, lsPos3[i].needPower);
        }
        ui_showRound.GetChild(0).GetComponent<showRound>().show(3, () =>
        {
            RoundBegin(3);
            spFinger.SetDesTexture("xszy_47", new Vector3(463, -67, 0));
            spFinger.SetGuideLocalPos(new Vector3(520, -210));
            spFinger.gameObject.SetActive(true);
            spFinger.ChangeAnim("anim_1");
            // The skill_1 button is wired with choice 3, which SkillOnClick turns into the
            // round3Tar target.
            UIEventListener.Get(btn_round3.transform.parent.parent).SetHande(SkillOnClick, 3);
        });
    }

    /// <summary>
    /// 处理第一回合的招式
    /// </summary>
    private void dealRound1()
    {
        // Round-1 chain after the player picks round1Tar: an ally melee on SHAMO, SHAMO's counter
        // on the player, the player's job skill, then SUILIAN's heal, and cb at the very end. Each
        // step starts in the previous step's completion callback.
        spFinger.gameObject.SetActive(false);

        createObject.OBJECT_INFO spZj = _lsSpineObj[roleIdx];
        createObject.OBJECT_INFO spLsm = _lsSpineObj[(int)id_DataManger.OBJECT.SUILIAN];
        createObject.OBJECT_INFO spDzsf = _lsSpineObj[(int)id_DataManger.OBJECT.DUZHANSHENGZHONG];
        createObject.OBJECT_INFO spSh = _lsSpineObj[(int)id_DataManger.OBJECT.SHAMO];

        // Both round-1 buttons are unhooked, since runRound1 wired one of the two depending on the
        // job.
        UIEventListener.Get(btn_round1.transform.parent.parent).SetHande(null);
        UIEventListener.Get(btn_round1yh.transform.parent.parent).SetHande(null);
        // Power drops from 5 to 1, matching 5 minus the 4 that the fourth lsPos1 entry needs.
        fight_uc.setPower(1);
        fight_uc.setPlayerPower(1, 1, GameData.Instance._roleInfo.name);

        // DUZHANSHENGZHONG walks to x 495 − 166 = 329 and deals −1700 in one hit; the completion
        // lambda runs after it is back home.
        Attack_1(_lsSpineObj[(int)id_DataManger.OBJECT.DUZHANSHENGZHONG].sp.gameObject, _lsSpineObj[(int)id_DataManger.OBJECT.SHAMO].sp.gameObject, spDzsf.id, spSh.id, false, "attack1", -1700, 1, () =>
        {
        },
        () =>
        {
            ShowSkillName(20672, bluePos3);
            // SHAMO's counter has three parts: skill2_1 in place, skill2_2 as a snap-in melee on
            // the player, then skill2_3 back on blue slot 3.
            spSh.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, sk =>
            {
                if (sk == "skill2_1")
                {
                    if (skleff20671 != null)
                    {
                        skleff20671.gameObject.SetActive(true);
                        skleff20671.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name =>
                        {
                            if (name == "anim_1")
                            {
                                GameObject.Destroy(skleff20671.gameObject);
                            }
                        }, "anim_1"));
                    }

                    Attack_1_clip(spSh.sp.gameObject, spZj.sp.gameObject, spSh.id, spZj.id, false, "skill2_2", -450, 1,
                    () =>
                    {
                        // Player HP goes 1000 → 550 on the hit, then to 100 when the clip ends.
                        // SUILIAN's +900 heal later brings it to 100 + 900 = 1000.
                        fight_uc.setPlayerHp(1, 1000, 550, GameData.Instance._roleInfo.name);
                    },
                    () =>
                    {
                        fight_uc.setPlayerHp(1, 1000, 100, GameData.Instance._roleInfo.name);
                        _lsSpineObj[(int)id_DataManger.OBJECT.SHAMO].parent.transform.localPosition = bluePos3;
                        _lsSpineObj[(int)id_DataManger.OBJECT.SHAMO].sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, s =>
                        {
                            if (s == "skill2_3")
                            {
                                // The player's job skill starts only after skill2_3 ends.
                                // SUILIAN's heal follows, and cb resumes the script.
                                round1RoleAttack(_lsSpineObj[roleIdx].sp.gameObject, _lsSpineObj[(int)id_DataManger.OBJECT.SHAMO].sp.gameObject, spZj.id, spSh.id, () =>
                                {
                                    ShowSkillName(30012, redPos3);
                                    AddBlood(_lsSpineObj[(int)id_DataManger.OBJECT.SUILIAN].sp.gameObject, _lsSpineObj[roleIdx].sp.gameObject, spLsm.id, spZj.id, false, "skill1", 900, 1, () =>
                                    {
                                        if (skleff11591 != null)
                                        {
                                            skleff11591.gameObject.SetActive(true);
                                            skleff11591.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name =>
                                            {
                                                if (name == "anim_1")
                                                {
                                                    GameObject.Destroy(skleff11591.gameObject);
                                                }
                                            }, "anim_1"));
                                        }
                                        fight_uc.setPlayerHp(1, 1000, 1000, GameData.Instance._roleInfo.name);
                                    },
                                    () =>
                                    {
                                        cb();
                                    });
                                });
                            }
                        }, "skill2_3", "idle"));
                    }, 166);
                }
            }, "skill2_1"));
        }, -166);
    }

    /// <summary>
    /// 处理第二回合
    /// </summary>
    private void dealRound2()
    {
        // Round-2 chain, started from touchOnPress on a slot 1–3 swap. It plays the swap effects
        // and, on the first effect's attack event, moves the player to red slot 3 and SUILIAN to
        // red slot 1. It then runs three attacks in a chain and finally calls cb.
        spFinger.gameObject.SetActive(false);
        UIEventListener.Get(btn_changepos).SetHande(null);
        // Both swap effects are placed on the two swapped slots; they are destroyed after the
        // first one finishes.
        ui_changePosEff1.gameObject.SetActive(true);
        ui_changePosEff2.gameObject.SetActive(true);
        createObject.OBJECT_INFO spZj = _lsSpineObj[roleIdx];
        createObject.OBJECT_INFO spLsm = _lsSpineObj[(int)id_DataManger.OBJECT.SUILIAN];
        createObject.OBJECT_INFO spDzsf = _lsSpineObj[(int)id_DataManger.OBJECT.DUZHANSHENGZHONG];
        createObject.OBJECT_INFO spSh = _lsSpineObj[(int)id_DataManger.OBJECT.SHAMO];

        List<GameObject> tarObjs = new List<GameObject>();
        List<uint> tarIds = new List<uint>();
        List<int> hurtNums = new List<int>();

        tarObjs.Add(spDzsf.sp.gameObject);
        tarObjs.Add(spLsm.sp.gameObject);
        tarObjs.Add(spZj.sp.gameObject);

        tarIds.Add(spDzsf.id);
        tarIds.Add(spLsm.id);
        tarIds.Add(spZj.id);

        // Damage per target in tarObjs order is −100, −180 and −200. OnEffAtk then sets slot 2 to
        // 6000 − 100 = 5900, and slot 3, the player after the swap, to 1000 − 200 = 800.
        hurtNums.Add(-100);
        hurtNums.Add(-180);
        hurtNums.Add(-200);

        SpinePlugin changePlugin1 = ui_changePosEff1.GetComponent<SpinePlugin>();
        SpinePlugin changePlugin2 = ui_changePosEff2.GetComponent<SpinePlugin>();

        ui_changePosEff1.transform.localPosition = redPos1;
        ui_changePosEff2.transform.localPosition = redPos3;

        // On the swap effect's attack event the two roots trade places, and ResetChangePos
        // rebuilds the HUD one frame later.
        changePlugin1.onAttackEvent = () =>
        {
            StartCoroutine(ResetChangePos());
            spZj.parent.transform.localPosition = redPos3;
            spLsm.parent.transform.localPosition = redPos1;
        };

        changePlugin1.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, s =>
        {
            ShowSkillName(30042, redPos2);
            // skleff30042.gameObject is read before the null check inside OnAttack, so this effect
            // must have loaded by now; its three hits share −766.
            Attack_2(spDzsf.sp.gameObject, spSh.sp.gameObject, spDzsf.id, spSh.id, false, "skill1", skleff30042.gameObject, -766, 3, () =>
            {
                if (skleff30042 != null)
                {
                    skleff30042.gameObject.SetActive(true);
                    skleff30042.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name =>
                    {
                        if (name == "anim_1")
                        {
                            GameObject.Destroy(skleff30042.gameObject);
                        }
                    }, "anim_1"));
                }
            },
            () =>
            {
                ShowSkillName(30052, bluePos3);
                // SHAMO's area attack. The end of animation "0" triggers cb_over, which activates
                // skleff30052. That effect's attack events then hit all three targets and run
                // OnEffAtk.
                Attack_All(spSh.sp.gameObject
                , tarObjs
                , spSh.id
                , tarIds
                , "0"
                , skleff30052.gameObject
                , hurtNums, 1, () =>
                {
                }
                , () =>
                {
                    if (skleff30052 != null)
                    {
                        skleff30052.gameObject.SetActive(true);
                        skleff30052.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, n =>
                        {
                            if (n == "anim_1")
                            {
                                GameObject.Destroy(skleff30052.gameObject);
                                ShowSkillName(30011, redPos1);
                                // Last step: SUILIAN's ranged attack with no effect object, so its
                                // own attack event lands the −1200 hit, and its end calls cb.
                                Attack_2(spLsm.sp.gameObject, spSh.sp.gameObject, spLsm.id, spSh.id, false, "attack1", null, -1200, 1, () =>
                                {
                                    if (skleff30011 != null)
                                    {
                                        skleff30011.gameObject.SetActive(true);
                                        skleff30011.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, skill =>
                                        {
                                            if (skill == "anim_1")
                                            {
                                                GameObject.Destroy(skleff30011.gameObject);
                                            }
                                        }, "anim_1"));
                                    }
                                },
                                () =>
                                {
                                    cb();
                                });
                            }
                        }, "anim_1"));
                    }
                }
                , () =>
                {
                    fight_uc.setPlayerHp(1, 3500, 2800, "李思邈");	//李思邈
                    fight_uc.setPlayerHp(2, 6000, 5900, "斗战胜佛"); 		//斗战胜佛
                    fight_uc.setPlayerHp(3, 1000, 800, GameData.Instance._roleInfo.name);
                });
            });

            // Runs right after the attack chain starts, not after it ends.
            GameObject.Destroy(ui_changePosEff1.gameObject);
            GameObject.Destroy(ui_changePosEff2.gameObject);
        }, "anim_1"));
        // The second swap effect just plays anim_1; the chain hangs on the first one.
        changePlugin2.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, s =>
        {
        }, "anim_1"));
    }

    /// <summary>
    /// 处理第三回合
    /// </summary>
    private void dealRound3()
    {
        // Round-3 chain after the player picks round3Tar: the player's job buff, then SHAMO's area
        // attack, then DUZHANSHENGZHONG's melee and SUILIAN's ranged attack. It ends with cb and
        // HideFightUI.
        spFinger.gameObject.SetActive(false);
        createObject.OBJECT_INFO spZj = _lsSpineObj[roleIdx];
        createObject.OBJECT_INFO spLsm = _lsSpineObj[(int)id_DataManger.OBJECT.SUILIAN];
        createObject.OBJECT_INFO spDzsf = _lsSpineObj[(int)id_DataManger.OBJECT.DUZHANSHENGZHONG];
        createObject.OBJECT_INFO spSh = _lsSpineObj[(int)id_DataManger.OBJECT.SHAMO];

        UIEventListener.Get(btn_round3.transform.parent.parent).SetHande(null);

        List<GameObject> tarObjs = new List<GameObject>();
        List<uint> tarIds = new List<uint>();
        List<int> hurtNums = new List<int>();

        tarObjs.Add(spDzsf.sp.gameObject);
        tarObjs.Add(spLsm.sp.gameObject);
        tarObjs.Add(spZj.sp.gameObject);

        tarIds.Add(spDzsf.id);
        tarIds.Add(spLsm.id);
        tarIds.Add(spZj.id);

        // Damage in tarObjs order. Starting from the round-2 values, slot 3 falls 800 − 780 = 20
        // and slot 2 falls 5900 − 600 = 5300; these are the values set below.
        hurtNums.Add(-600);
        hurtNums.Add(-700);
        hurtNums.Add(-780);

        round3RoleAttack(_lsSpineObj[roleIdx].sp.gameObject, spZj.id, () =>
        {
            ShowSkillName(20663, bluePos3);
            Attack_All(_lsSpineObj[(int)id_DataManger.OBJECT.SHAMO].sp.gameObject
                , tarObjs
                , spSh.id
                , tarIds
                , "skill1"
                , skleff20663.gameObject
                , hurtNums, 1, () =>
                  {
                      // Here OnAttack activates the effect and sets HP on the caster's attack
                      // event. The follow-up attacks start when the effect's anim_1 ends, while
                      // cb_over does nothing and OnEffAtk is null.
                      if (skleff20663 != null)
                      {
                          skleff20663.gameObject.SetActive(true);
                          fight_uc.setPlayerHp(1, 3500, 2620, "李思邈");	//李思邈
                          fight_uc.setPlayerHp(2, 6000, 5300, "斗战胜佛"); 		//斗战胜佛
                          fight_uc.setPlayerHp(3, 1000, 20, GameData.Instance._roleInfo.name);
                          skleff20663.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name =>
                          {
                              if (name == "anim_1")
                              {
                                  // The effect is destroyed and the melee starts in the same
                                  // callback; −2100 lands in one hit, with the attacker stopping
                                  // 166 left of SHAMO.
                                  GameObject.Destroy(skleff20663.gameObject);
                                  ////撞击1
                                  Attack_1(_lsSpineObj[(int)id_DataManger.OBJECT.DUZHANSHENGZHONG].sp.gameObject, _lsSpineObj[(int)id_DataManger.OBJECT.SHAMO].sp.gameObject, spDzsf.id, spSh.id, false, "attack1", -2100, 1, null,
                                  () =>
                                  {
                                      ShowSkillName(11516, redPos1);
                                      Attack_2(_lsSpineObj[(int)id_DataManger.OBJECT.SUILIAN].sp.gameObject, _lsSpineObj[(int)id_DataManger.OBJECT.SHAMO].sp.gameObject, spLsm.id, spSh.id, false, "skill1", null, -1600, 1, () =>
                                      {
                                          if (skleff11516 != null)
                                          {
                                              skleff11516.gameObject.SetActive(true);
                                              skleff11516.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, n2 =>
                                              {
                                                  if (n2 == "anim_1")
                                                  {
                                                      GameObject.Destroy(skleff11516.gameObject);
                                                  }
                                              }, "anim_1"));
                                          }
                                      },
                                      () =>
                                      {
                                          // cb resumes the script, and HideFightUI clears the HUD,
                                          // finger included.
                                          cb();
                                          HideFightUI();
                                      });
                                  }, -166);
                              }
                          }, "anim_1"));
                      }
                  }
                , () =>
                {

                }
                , null);
        });
    }

    /// <summary>
    /// 主角第一回合发送的技能
    /// </summary>
    /// <param name="role"></param>
    /// <param name="next"></param>
    private void round1RoleAttack(GameObject role, GameObject tarObj, uint roleId, uint tarId, Action next)
    {
        // Plays the player's round-1 skill by job and calls next when it ends. JJ walks in with
        // skill3 for −50 in one hit. FY casts skill3 with both 1204 effects for −17 over 3 hits.
        // SR casts skill3_1 with the 1304 effect for −25 over 2 hits, and YH casts attack1 with
        // the 1401 effect for −50. Any other job plays nothing and never calls next.
        switch (GameData.Instance._roleInfo.job)
        {
            case dataDefine.JOB.JOB_JJ:
                ShowSkillName(1104, redPos1);
                Attack_1(role, tarObj, roleId, tarId, false, "skill3", -50, 1, () =>
                {
                }, () =>
                {
                    next();
                }, -166);
                break;
            case dataDefine.JOB.JOB_FY:
                ShowSkillName(1304, redPos1);
                Attack_2(role, tarObj, roleId, tarId, false, "skill3", skleff1204.gameObject, -17, 3, () =>
                {
                    if (skleff1204 != null)
                    {
                        skleff1204.gameObject.SetActive(true);
                        skleff1204.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name =>
                        {
                            if (name == "anim_1")
                            {
                                GameObject.Destroy(skleff1204.gameObject);
                            }
                        }, "anim_1"));
                        // skleff1204_2 is used only inside skleff1204's null check; both are
                        // assigned in the same load callback.
                        skleff1204_2.gameObject.SetActive(true);
                        skleff1204_2.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name =>
                        {
                            if (name == "anim_2")
                            {
                                GameObject.Destroy(skleff1204_2.gameObject);
                            }
                        }, "anim_2"));
                    }
                }, () =>
                {
                    next();
                });
                break;
            case dataDefine.JOB.JOB_SR:
                ShowSkillName(1306, redPos1);
                Attack_2(role, tarObj, roleId, tarId, false, "skill3_1", skleff1304.gameObject, -25, 2, () =>
                {
                    if (skleff1304 != null)
                    {
                        // The SR character is hidden while the effect plays and shown again with
                        // skill3_2 when anim_1 ends.
                        role.gameObject.SetActive(false);
                        skleff1304.gameObject.SetActive(true);
                        skleff1304.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name =>
                         {
                             if (name == "anim_1")
                             {
                                 role.gameObject.SetActive(true);
                                 role.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
                                 skill =>
                                 {
                                 }, "skill3_2", "idle"));
                                GameObject.Destroy(skleff1304.gameObject);
                            }
                         }, "anim_1"));
                    }
                }, () =>
                {
                    next();
                });
                break;
            case dataDefine.JOB.JOB_YH:
                ShowSkillName(1401, redPos1);
                Attack_2(role, tarObj, roleId, tarId, false, "attack1", skleff1401.gameObject, -50, 1, () =>
                {
                    if (skleff1401 != null)
                    {
                        skleff1401.gameObject.SetActive(true);
                        skleff1401.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name =>
                        {
                            if (name == "anim_1")
                            {
                                GameObject.Destroy(skleff1401.gameObject);
                            }
                        }, "anim_1"));
                    }
                }, () =>
                {
                    next();
                });
                break;
        }
    }

    /// <summary>
    /// 主角第三回合发送的技能
    /// </summary>
    /// <param name="role"></param>
    /// <param name="next"></param>
    private void round3RoleAttack(GameObject role, uint roleId, Action next)
    {
        // Plays the player's round-3 skill5 buff by job and calls next when it ends. JJ and FY
        // loop a buff on red slots 3, 1 and 2 (the loaded object plus two clones) and keep all
        // three in lsBuffGo for _event12. SR and YH play one-shot buffup copies with ShowSkillLab
        // labels; each copy destroys itself after its animation, and one of them also clears the
        // labels.
        switch (GameData.Instance._roleInfo.job)
        {
            case dataDefine.JOB.JOB_JJ:
                ShowSkillName(1106, redPos3);
                AddBuff(role, roleId, "skill5", () =>
                {
                    if (buff10005 != null)
                    {
                        buff10005.gameObject.SetActive(true);
                        buff10005.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name =>
                        {
                        }, "anim_1"));
                        // Clones are taken from the loaded buff on red slot 3 and moved to slots 1
                        // and 2.
                        GameObject go1 = GameObject.Instantiate(buff10005.gameObject);
                        go1.gameObject.SetActive(true);
                        go1.transform.SetParent(ui_rolePanel);
                        go1.transform.localPosition = new Vector3(redPos1.x, redPos1.y, redPos1.y - 1);
                        go1.transform.localScale = new Vector3(80, 80, 1);
                        go1.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name =>
                        {
                        }, "anim_1"));
                        GameObject go2 = GameObject.Instantiate(buff10005.gameObject);
                        go2.gameObject.SetActive(true);
                        go2.transform.SetParent(ui_rolePanel);
                        go2.transform.localPosition = new Vector3(redPos2.x, redPos2.y, redPos2.y - 1);
                        go2.transform.localScale = new Vector3(80, 80, 1);
                        go2.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name =>
                        {
                        }, "anim_1"));
                        lsBuffGo.Add(buff10005.gameObject);
                        lsBuffGo.Add(go1);
                        lsBuffGo.Add(go2);
                    }
                }, () =>
                {
                    next();
                });
                break;
            case dataDefine.JOB.JOB_FY:
                ShowSkillName(1206, redPos3);
                AddBuff(role, roleId, "skill5", () =>
                {
                    if (buff10004 != null)
                    {
                        buff10004.gameObject.SetActive(true);
                        buff10004.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name =>
                        {
                        }, "anim_1"));
                        GameObject go1 = GameObject.Instantiate(buff10004.gameObject);
                        go1.gameObject.SetActive(true);
                        go1.transform.SetParent(ui_rolePanel);
                        go1.transform.localPosition = new Vector3(redPos1.x, redPos1.y, redPos1.y - 1);
                        go1.transform.localScale = new Vector3(80, 80, 1);
                        go1.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name =>
                        {
                        }, "anim_1"));
                        GameObject go2 = GameObject.Instantiate(buff10004.gameObject);
                        go2.gameObject.SetActive(true);
                        go2.transform.SetParent(ui_rolePanel);
                        go2.transform.localPosition = new Vector3(redPos2.x, redPos2.y, redPos2.y - 1);
                        go2.transform.localScale = new Vector3(80, 80, 1);
                        go2.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name =>
                        {
                        }, "anim_1"));
                        lsBuffGo.Add(buff10004.gameObject);
                        lsBuffGo.Add(go1);
                        lsBuffGo.Add(go2);
                    }
                }, () =>
                {
                    next();
                });
                break;
            case dataDefine.JOB.JOB_SR:
                ShowSkillName(1306, redPos3);
                AddBuff(role, roleId, "skill5", () =>
                {
                    if (buffup != null)
                    {
                        buffup.gameObject.SetActive(true);
                        ShowSkillLab(10104, redPos3);
                        buffup.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name =>
                        {
                            if (name == "10104")
                            {
                                GameObject.Destroy(buffup.gameObject);
                            }
                        }, "10104"));
                        // Clones are made right after buffup starts playing, before its completion
                        // callback destroys it, so Instantiate still has a live source.
                        GameObject go1 = GameObject.Instantiate(buffup.gameObject);
                        go1.gameObject.SetActive(true);
                        ShowSkillLab(10116, redPos3);
                        go1.transform.SetParent(ui_rolePanel);
                        go1.transform.localPosition = new Vector3(redPos3.x, redPos3.y, redPos3.y - 1);
                        go1.transform.localScale = new Vector3(80, 80, 1);
                        go1.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name =>
                        {
                            if (name == "10116")
                            {
                                GameObject.Destroy(go1.gameObject);
                            }
                        }, "10116"));
                        GameObject go2 = GameObject.Instantiate(buffup.gameObject);
                        go2.gameObject.SetActive(true);
                        ShowSkillLab(10104, redPos1);
                        go2.transform.SetParent(ui_rolePanel);
                        go2.transform.localPosition = new Vector3(redPos1.x, redPos1.y, redPos1.y - 1);
                        go2.transform.localScale = new Vector3(80, 80, 1);
                        go2.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name =>
                        {
                            if (name == "10104")
                            {
                                GameObject.Destroy(go2.gameObject);
                            }
                        }, "10104"));
                        GameObject go3 = GameObject.Instantiate(buffup.gameObject);
                        go3.gameObject.SetActive(true);
                        ShowSkillLab(10116, redPos1);
                        go3.transform.SetParent(ui_rolePanel);
                        go3.transform.localPosition = new Vector3(redPos1.x, redPos1.y, redPos1.y - 1);
                        go3.transform.localScale = new Vector3(80, 80, 1);
                        go3.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name =>
                        {
                            if (name == "10116")
                            {
                                GameObject.Destroy(go3.gameObject);
                            }
                        }, "10116"));
                        GameObject go4 = GameObject.Instantiate(buffup.gameObject);
                        go4.gameObject.SetActive(true);
                        ShowSkillLab(10104, redPos2);
                        go4.transform.SetParent(ui_rolePanel);
                        go4.transform.localPosition = new Vector3(redPos2.x, redPos2.y, redPos2.y - 1);
                        go4.transform.localScale = new Vector3(80, 80, 1);
                        go4.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name =>
                        {
                            if (name == "10104")
                            {
                                GameObject.Destroy(go4.gameObject);
                            }
                        }, "10104"));
                        GameObject go5 = GameObject.Instantiate(buffup.gameObject);
                        go5.gameObject.SetActive(true);
                        ShowSkillLab(10116, redPos2);
                        go5.transform.SetParent(ui_rolePanel);
                        go5.transform.localPosition = new Vector3(redPos2.x, redPos2.y, redPos2.y - 1);
                        go5.transform.localScale = new Vector3(80, 80, 1);
                        go5.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name =>
                        {
                            if (name == "10116")
                            {
                                GameObject.Destroy(go5.gameObject);
                                // Label cleanup is tied only to go5's animation ending.
                                lsSkillLab.ForEach(go => { GameObject.Destroy(go); });
                            }
                        }, "10116"));
                    }
                }, () =>
                {
                    next();
                });
                break;
            case dataDefine.JOB.JOB_YH:
                ShowSkillName(1406, redPos3);
                AddBuff(role, roleId, "skill5", () =>
                {
                    if (buffup != null)
                    {
                        buffup.gameObject.SetActive(true);
                        ShowSkillLab(10116, redPos3);
                        buffup.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name =>
                        {
                            if (name == "10116")
                            {
                                GameObject.Destroy(buffup.gameObject);
                            }
                        }, "10116"));
                        GameObject go1 = GameObject.Instantiate(buffup.gameObject);
                        go1.gameObject.SetActive(true);
                        ShowSkillLab(10116, redPos1);
                        go1.transform.SetParent(ui_rolePanel);
                        go1.transform.localPosition = new Vector3(redPos1.x, redPos1.y, redPos1.y - 1);
                        go1.transform.localScale = new Vector3(80, 80, 1);
                        go1.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name =>
                        {
                            if (name == "10116")
                            {
                                GameObject.Destroy(go1.gameObject);
                            }
                        }, "10116"));
                        GameObject go2 = GameObject.Instantiate(buffup.gameObject);
                        go2.gameObject.SetActive(true);
                        ShowSkillLab(10116, redPos2);
                        go2.transform.SetParent(ui_rolePanel);
                        go2.transform.localPosition = new Vector3(redPos2.x, redPos2.y, redPos2.y - 1);
                        go2.transform.localScale = new Vector3(80, 80, 1);
                        go2.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name =>
                        {
                            if (name == "10116")
                            {
                                // Label cleanup is tied only to go2's animation ending.
                                lsSkillLab.ForEach(go => { GameObject.Destroy(go); });
                                GameObject.Destroy(go2.gameObject);
                            }
                        }, "10116"));
                    }
                }, () =>
                {
                    next();
                });
                break;
        }
    }

    private void SkillOnClick(GameObject go, params object[] _params)
    {
        // Handler for the guided skill button. It hides the skill bar, the swap UI and power,
        // reads the choice passed to SetHande, and shows the matching target marker with the
        // finger moved to it. Choice 1 gives round1Tar and 3 gives round3Tar; any other value
        // leaves both hidden with no handler.
        ui_skill.gameObject.SetActive(false);
        ui_changePos.gameObject.SetActive(false);
        ui_changeArrow.gameObject.SetActive(false);
        power.gameObject.SetActive(false);
        // _params[0] must be a boxed int; any other type throws InvalidCastException.
        int choose = (int)_params[0];
        if (choose == 1)
        {
            spFinger.SetDesTexture("xszy_46", new Vector3(463, 197, 0));
            spFinger.SetGuideLocalPos(new Vector3(495, 35));
            round1Tar.gameObject.SetActive(true);
            UIEventListener.Get(round1Tar).SetHande(TargetOnClick);
        }
        else if (choose == 3)
        {
            spFinger.SetDesTexture("xszy_45", new Vector3(-483, 134, 0));
            spFinger.SetGuideLocalPos(new Vector3(-494, -33));
            round3Tar.gameObject.SetActive(true);
            UIEventListener.Get(round3Tar).SetHande(TargetOnClick);
        }
    }

    private void TargetOnClick(GameObject go, params object[] _params)
    {
        // Restores the HUD that SkillOnClick hid, hides both markers, and greys all five skills.
        // It then starts dealRound1 or dealRound3 according to the clicked object's name.
        fight_uc.showOrCloseSkillEffectAndChangePosEffect(false, true);
        ui_skill.gameObject.SetActive(true);
        ui_changePos.gameObject.SetActive(true);
        ui_changeArrow.gameObject.SetActive(true);
        power.gameObject.SetActive(true);
        round1Tar.gameObject.SetActive(false);
        round3Tar.gameObject.SetActive(false);
        for (int i = 0; i < 5; i++)
        {
            closeSkill((byte)(i + 1));
        }
        if (go.name == "round1Tar")
        {
            dealRound1();
        }
        else if (go.name == "round3Tar")
        {
            dealRound3();
        }
    }

    /// <summary>
    /// 处理攻击部分的功能
    /// </summary>
    public void ShowFightUI()
    {
        // Shows the five HUD parts; the finger and ui_pospic are left as they are.
        ui_skill.gameObject.SetActive(true);
        ui_power.gameObject.SetActive(true);
        ui_changePos.gameObject.SetActive(true);
        ui_changeArrow.gameObject.SetActive(true);
        ui_round.gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏所有战斗UI界面
    /// </summary>
    public void HideFightUI()
    {
        // Also hides the finger and ui_pospic, which ShowFightUI does not bring back.
        spFinger.gameObject.SetActive(false);
        ui_skill.gameObject.SetActive(false);
        ui_power.gameObject.SetActive(false);
        ui_changePos.gameObject.SetActive(false);
        ui_changeArrow.gameObject.SetActive(false);
        ui_round.gameObject.SetActive(false);
        ui_pospic.gameObject.SetActive(false);
    }

    private void touchOnPress(GameObject go, bool state)
    {
        // Press handler on the slot head. On press down, if the head is active, it highlights the
        // pressed slot, hides the mask's inner Mask and opens the drag ring through GoTouch.
        // GoTouch's first callback ends the drag. With no swap it reopens the swap UI, and a 1–2
        // or 2–3 swap only resets that slot's effect. Only a 1–3 swap runs change and dealRound2.
        // The other two callbacks set anim_2 and anim_4 on slot effects.
        Fight_Pos_Control posPic = ui_pospic.Find("quan").GetComponent<Fight_Pos_Control>();
        if (state && go.transform.parent.Find("head").gameObject.activeInHierarchy)
        {
            spFinger.transform.Find("Mask/Mask").gameObject.SetActive(false);
            // The slot number comes from the bone's name, "1" to "3"; byte.Parse throws on any
            // other name.
            showChangeTouchEffect(byte.Parse(go.transform.parent.gameObject.name));
            posPic.GoTouch(int.Parse(go.transform.parent.name), (idx, cp) =>
            {
                ui_pospic.gameObject.SetActive(false);
                switch (cp)
                {
                    case Fight_UI_Control.eCHANGE_POS.CP_NONE:
                        openChange();
                        break;
                    case Fight_UI_Control.eCHANGE_POS.change_1_2:
                        {
                            byte index1 = (byte)idx;
                            SpinePlugin posPlugin11 = ui_changePos.Find("SkeletonUtility-Root/root/bone/" + index1 + "/effect").GetComponent<SpinePlugin>();
                            posPlugin11.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_4"));
                            break;
                        }
                    case Fight_UI_Control.eCHANGE_POS.change_2_3:
                        {
                            byte index2 = (byte)idx;
                            SpinePlugin posPlugin21 = ui_changePos.Find("SkeletonUtility-Root/root/bone/" + index2 + "/effect").GetComponent<SpinePlugin>();
                            posPlugin21.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_4"));
                            break;
                        }
                    case Fight_UI_Control.eCHANGE_POS.change_1_3:
                        change((byte)idx, cp);

                        dealRound2();
                        spFinger.transform.Find("Mask/BlackBg").localScale = Vector3.one;
                        ui_changeArrow.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name => { }, "change_1_3"));
                        ui_changePos.Find("SkeletonUtility-Root/root/bone/1/effect").GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name => { }, "anim_1"));
                        break;
                }
                // The inner mask is restored after every outcome, a 1–3 swap included.
                spFinger.transform.Find("Mask/Mask").gameObject.SetActive(true);
            },
            (idx) =>
            {
                byte index1 = (byte)idx;
                SpinePlugin posPlugin11 = ui_changePos.Find("SkeletonUtility-Root/root/bone/" + index1 + "/effect").GetComponent<SpinePlugin>();
                posPlugin11.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_2"));
            },
            (idx) =>
            {
                byte index2 = (byte)idx;
                SpinePlugin posPlugin21 = ui_changePos.Find("SkeletonUtility-Root/root/bone/" + index2 + "/effect").GetComponent<SpinePlugin>();
                posPlugin21.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_4"));
            });
            ui_pospic.gameObject.SetActive(state);
        }
    }

    /// <summary>
    /// 等待一帧之后重新切换小怪和玩家的位置
    /// </summary>
    /// <returns></returns>
    IEnumerator ResetChangePos()
    {
        // Waits one frame before touching the HUD. It then hides the swap panel and, in that
        // call's callback, rewrites the slots so the player is in slot 3 and sets power to 5, 5
        // and 2. It also refreshes each slot's status and loads lsPos3 into a 3-button bar, greyed
        // until runRound3.
        yield return null;
        fight_uc.showOrHideChangePanel(false, () =>
        {
            fight_uc.setPlayerHead(1, "Icon/head/fight_20011");
            fight_uc.setPlayerName(1, "李思邈", false);
            fight_uc.setPlayerHead(2, "Icon/head/fight_20014");
            fight_uc.setPlayerName(2, "斗战胜佛", false);
            fight_uc.setPlayerHead(3, "Icon/head/fight_" + GameData.Instance.JobToTypeId(GameData.Instance._roleInfo.job));
            fight_uc.setPlayerName(3, GameData.Instance._roleInfo.name, true);

            fight_uc.setPlayerPower(1, 5, "李思邈");
            fight_uc.setPlayerPower(2, 5, "斗战胜佛");
            fight_uc.setPlayerPower(3, 2, GameData.Instance._roleInfo.name);

            // Each slot's status parts are hidden first and shown again only when its name label
            // has text.
            for (byte i = 1; i <= 3; i++)
            {
                ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/head/name").gameObject.SetActive(false);			//血量黑框
                ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/head/hp").gameObject.SetActive(false);			//血量
                ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/head/power").gameObject.SetActive(false);		//怒气

                ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/effect").gameObject.SetActive(false);
                if (ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/head/name/name").GetComponent<UILabel>().text != string.Empty)
                {
                    ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/head/name").gameObject.SetActive(true);			//血量黑框
                    ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/head/hp").gameObject.SetActive(true);			//血量
                    ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/head/power").gameObject.SetActive(true);		//怒气
                }
            }
            fight_uc.showOrCloseSkillEffectAndChangePosEffect(false, true);
            // Buttons are greyed here, and runRound3 lights them again according to power.
            setSKillIcon(lsPos3, 3);
            for (int i = 0; i < lsPos3.Count; i++)
            {
                closeSkill((byte)(i + 1));
            }
            showOrHideSkillPanel(true, 3, () =>
            {
            });
            fight_uc.showOrHideChangePanel(true, () =>
            {
            });
        });
    }

    /// <summary>
    /// Sets the round counter and closes swapping; runRound2 reopens swapping afterwards.
    /// </summary>
    public void RoundBegin(byte index)
    {
        fight_uc.setCurRound(index);
        closeChange();
    }

    /// <summary>
    /// Shows all three slot effects: anim_3 on the pressed slot and anim_4 on the others. They are
    /// reached by a path from this object, the same objects that sit under ui_changePos.
    /// </summary>
    private void showChangeTouchEffect(byte pos)
    {
        for (byte i = 1; i <= 3; i++)
        {
            Transform posTn = base.transform.Find("ui_change/changePos/SkeletonUtility-Root/root/bone/" + i + "/effect");
            posTn.gameObject.SetActive(true);
            if (pos == i)
            {
                posTn.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_3"));
            }
            else
            {
                posTn.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_4"));
            }
        }
    }

    /// <summary>
    /// Plays show_&lt;count&gt; or hide_&lt;count&gt; on the skill bar, such as show_5 or show_3,
    /// and runs cb when that animation ends; a null cb is skipped.
    /// </summary>
    private void showOrHideSkillPanel(bool isShow, int count, Action cb)
    {
        if (isShow)
        {
            ui_skill.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, n =>
            {
                if (cb != null)
                {
                    cb();
                }
            }, "show_" + count));
        }
        else
        {
            ui_skill.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, n =>
            {
                if (cb != null)
                {
                    cb();
                }
            }, "hide_" + count));
        }
    }

    /// <summary>
    /// Enables the slot's collider, then compares curPowers with needPowers. If power is too low,
    /// the icon turns grey (50, 50, 50) and its collider is off. Otherwise it is full colour with
    /// its collider on, and the glow plays anim_1 and anim_2 in LOOPLAST mode. For example, power 3
    /// with need 4 greys the button, while need 2 lights it.
    /// </summary>
    private void openSkill(byte skillIndex, int curPowers, int needPowers)
    {
        ui_skill.transform.Find("SkeletonUtility-Root/root/bone/skill_" + skillIndex).GetComponent<BoxCollider>().enabled = true;
        Transform skillTn = ui_skill.transform.Find("SkeletonUtility-Root/root/bone/skill_" + skillIndex + "/Panel/skill");
        int s_need = needPowers;
        if (curPowers < s_need)
        {
            skillTn.GetComponent<UITexture>().color = new Color32((byte)50, (byte)50, (byte)50, (byte)255);
            skillTn.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            skillTn.GetComponent<UITexture>().color = new Color32(255, 255, 255, (byte)255);
            skillTn.GetComponent<BoxCollider>().enabled = true;
            Transform skillEf = ui_skill.transform.Find("SkeletonUtility-Root/root/bone/skill_" + skillIndex + "/sklEffect");
            skillEf.gameObject.SetActive(true);
            SpinePlugin posPlugin2 = skillEf.GetComponent<SpinePlugin>();
            posPlugin2.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null, "anim_1", "anim_2"));
        }
    }

    /// <summary>
    /// Greys and disables one skill slot and hides its glow; used before the rounds relight
    /// buttons.
    /// </summary>
    private void closeSkill(byte skillIndex)
    {
        ui_skill.transform.Find("SkeletonUtility-Root/root/bone/skill_" + skillIndex).GetComponent<BoxCollider>().enabled = false;
        Transform skillTn = ui_skill.transform.Find("SkeletonUtility-Root/root/bone/skill_" + skillIndex + "/Panel/skill");
        skillTn.GetComponent<UITexture>().color = new Color32((byte)50, (byte)50, (byte)50, (byte)255);
        skillTn.GetComponent<BoxCollider>().enabled = false;
        Transform skillEf = ui_skill.transform.Find("SkeletonUtility-Root/root/bone/skill_" + skillIndex + "/sklEffect");
        skillEf.gameObject.SetActive(false);
    }

    /// <summary>
    /// Puts the arrow and the panel into their open animations and enables all three head
    /// colliders. The anim_5 effect is shown only on slots whose head texture is set.
    /// </summary>
    private void openChange()
    {
        SpinePlugin changeArrow = ui_changeArrow.GetComponent<SpinePlugin>();
        changeArrow.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_2"));
        SpinePlugin changePanel = ui_changePos.transform.GetComponent<SpinePlugin>();
        changePanel.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_4"));
        for (byte i = 1; i <= 3; i++)
        {
            ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/head").GetComponent<BoxCollider>().enabled = true;
            Transform changePos = ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/effect");
            if (ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/head/Texture").GetComponent<UITexture>().mainTexture != null)
            {
                changePos.gameObject.SetActive(true);
                SpinePlugin changePosP = changePos.GetComponent<SpinePlugin>();
                changePosP.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_5"));
            }
        }
    }

    /// <summary>
    /// Reverse of openChange: arrow and panel back to anim_1, heads not clickable, effects and drag
    /// ring hidden.
    /// </summary>
    private void closeChange()
    {
        ui_pospic.gameObject.SetActive(false);
        SpinePlugin changeArrow = this.transform.Find("ui_change/changeArrow").GetComponent<SpinePlugin>();
        changeArrow.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_1"));
        SpinePlugin changePanel = ui_changePos.transform.GetComponent<SpinePlugin>();
        changePanel.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_1"));
        for (byte i = 1; i <= 3; i++)
        {
            ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/head").GetComponent<BoxCollider>().enabled = false;
            Transform changePos = ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/effect");
            changePos.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the arrow animation named by the swap value, such as change_1_3, and anim_1 on that
    /// slot's effect. CP_NONE or slot 0 only hides the drag ring.
    /// </summary>
    private void change(int index, Fight_UI_Control.eCHANGE_POS cp)
    {
        ui_pospic.gameObject.SetActive(false);
        if (cp == Fight_UI_Control.eCHANGE_POS.CP_NONE || index == 0)
        {
            return;
        }
        byte i = (byte)index;
        SpinePlugin changeArrow = base.transform.Find("ui_change/changeArrow").GetComponent<SpinePlugin>();
        changeArrow.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, cp.ToString()));
        SpinePlugin changePlugin = ui_changePos.Find("SkeletonUtility-Root/root/bone/" + i + "/effect").GetComponent<SpinePlugin>();
        changePlugin.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_1"));
    }

    /// <summary>
    /// Fills MAX_SKILL buttons from lsSkill. Button i + 1 shows its power badge jiaobiao i, except
    /// the first button, which has no badge. Icons load asynchronously from Icon/skill/&lt;id&gt;,
    /// and buttons past the end of the list lose their texture. With lsPos3 and 3, the badges on
    /// skill_2 and skill_3 read 2 and 4.
    /// </summary>
    private void setSKillIcon(List<skillStruct> lsSkill, int MAX_SKILL)
    {
        for (byte i = 0; i < MAX_SKILL; i++)
        {
            if (i != 0 && i < lsSkill.Count)
            {
                UILabel skl = ui_skill.transform.Find("SkeletonUtility-Root/root/bone/skill_" + (i + 1) + "/jiaobiao" + (i) + "/Label").GetComponent<UILabel>();
                byte needNum = lsSkill[i].needPower;
                skl.text = needNum.ToString();
            }

            UITexture tt = ui_skill.transform.Find("SkeletonUtility-Root/root/bone/skill_" + (i + 1) + "/Panel/skill").GetComponent<UITexture>();
            if (i < lsSkill.Count)
            {
                ushort skillId = lsSkill[i].skillId;
                // tt is captured per iteration, so each callback sets its own button's texture.
                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/skill/" + skillId, tt, (s, p) =>
                {
                    tt.mainTexture = s as Texture;
                });
            }
            else
            {
                tt.mainTexture = null;
            }
        }
    }
    #endregion
}
