/*
 * Drives a battle screen's touch controls: five skill buttons, three swappable ally heads, a power
 * bar, a round counter and an enemy head strip, all located by child path in Awake. The owner must
 * supply its callbacks through setUseSkillAndChangeNotifyAndHighLightAndGetSelfPos before any
 * press arrives, then push state in through the set* methods. Power, the skill list, the skill
 * count and isPlaying are shared: openSkill and skillOnClick read them to tint buttons and gate
 * casting. A released skill press opens a target-picking UI whose callbacks report the chosen
 * skill and target back to the owner.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Fight_UI_Control : MonoBehaviour
{
    /// <summary>
    /// Returned on every skill press so the tooltip text can be chosen for the caller's current
    /// stage position.
    /// </summary>
    public delegate FightModule.StagePos _FN_GETSELFPOS_();

    private const byte MAX_POWER = 5;
    private const byte MAX_SKILL = 5;

    /// <summary>
    /// Each name other than CP_NONE is also the animation clip that change() plays on the change
    /// arrow, because it passes cp.ToString() as the clip name.
    /// </summary>
    public enum eCHANGE_POS : byte
    {
        CP_NONE = 0,
        change_1_2 = 1,
        change_1_3 = 2,
        change_2_3 = 3
    }

    /// <summary>
    /// When set, every power check halves the skill cost with integer division, so a cost of 5
    /// needs only 2 power.
    /// </summary>
    public bool Enflag = false;

    /// <summary>
    /// Last value given to setPower; openSkill and skillOnClick compare skill costs against it.
    /// </summary>
    byte _currentPowerCount = 0;
    /// <summary>
    /// Number of active skill slots, taken from the latest skill list; it bounds the open/close
    /// loops and picks the "show_N" and "hide_N" clips.
    /// </summary>
    byte _currentSkillCount = 1;
    SpinePlugin ui_skill = null;
    Transform ui_power = null;
    Transform ui_round = null;
    Transform ui_change = null;
    Transform ui_enemy = null;
    Transform ui_yaogan = null;
    Transform ui_skillTips = null;
    Transform ui_btnEnemy = null;
    Transform ui_btnChangeSkill = null;


    /// <summary>
    /// Slot N of the skill panel maps to element N - 1 of this list.
    /// </summary>
    List<fightScene.FIGHT_SKILL> _lsSkill = new List<fightScene.FIGHT_SKILL>();

    Fight_Pos_Control _fpControl = null;
    public Transform showTargetUI;
    private System.Action<ushort, byte> _notify_useSkill;
    private System.Action<eCHANGE_POS> _notify_Change;
    private System.Action<byte> _notify_highLight;
    private System.Action _notify_cancelHighLight;
    private System.Action<bool> _notify_changeskill;
    private _FN_GETSELFPOS_ _callBack_getSelfPos;


    bool isEnemyHide = false;
    /// <summary>
    /// True once showOrCloseSkillEffectAndChangePosEffect(false) has run; while true, skill presses
    /// only show the tooltip and never cast.
    /// </summary>
    bool isPlaying = false;
    /// <summary>
    /// Follows the change-skill button: showOrHideChangeSkill sets it, and each changeSkillClick
    /// flips it after reporting the old value.
    /// </summary>
    bool isShowPos3Skill = false;

    /// <summary>
    /// Copy of the skill tooltip, created on first use and re-parented into each target UI that
    /// opens.
    /// </summary>
    GameObject tip = null;


    /// <summary>
    /// Looks up every widget by a fixed hierarchy path, so renaming a child in the prefab breaks
    /// these lookups.
    /// </summary>
    void Awake()
    {
        ui_skill = transform.Find("ui_skill").GetComponent<SpinePlugin>();
        ui_power = transform.Find("ui_power/Panel");
        ui_round = transform.Find("ui_round");
        ui_change = transform.Find("ui_change/changePos");
        ui_yaogan = transform.Find("yaogan");
        ui_enemy = transform.Find("ui_enemy");
        ui_skillTips = transform.Find("skillTips");
        ui_btnEnemy = transform.Find("btn_enemy/btn");
        ui_btnChangeSkill = transform.Find("btn_changeSkill");

        _fpControl = ui_yaogan.Find("quan").GetComponent<Fight_Pos_Control>();

        // Buttons skill_1 to skill_5 all share skillOnClick, which recovers the slot from the
        // number after the last underscore.
        for (byte i = 1; i <= MAX_SKILL; i++)
        {
            Transform tr = ui_skill.transform.Find("SkeletonUtility-Root/root/bone/skill_" + i);
            UIEventListener.Get(tr.gameObject).onPress = skillOnClick;
        }

        // The three heads sit under bones named "1", "2" and "3"; change_OnPress parses that
        // parent name to learn which head was pressed.
        GameObject h1 = ui_change.Find("SkeletonUtility-Root/root/bone/1/head").gameObject;
        UIEventListener.Get(h1).onPress = change_OnPress;
        GameObject h2 = ui_change.Find("SkeletonUtility-Root/root/bone/2/head").gameObject;
        UIEventListener.Get(h2).onPress = change_OnPress;
        GameObject h3 = ui_change.Find("SkeletonUtility-Root/root/bone/3/head").gameObject;
        UIEventListener.Get(h3).onPress = change_OnPress;
        ui_skillTips.Find("des").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;

        for (byte i = 1; i <= 3; i++)
        {
            Transform pos = ui_change.Find("SkeletonUtility-Root/root/bone/" + i + "/head/name/name");
            Transform lv = ui_change.Find("SkeletonUtility-Root/root/bone/" + i + "/head/power/power");
            pos.GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
            lv.GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;

            ui_enemy.Find(i + "/head/lv/lv").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
            ui_enemy.Find(i + "/head/name/name").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        }
        ui_skillTips.Find("name").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;

        // Default cost badges: slot i uses badge jiaobiao(i-1), so skill_2 and skill_3 show 2 and
        // skill_4 and skill_5 show 4 until setSKillIcon writes real costs.
        for (byte i = 2; i <= 5; i++)
        {
            Transform num = ui_skill.transform.Find("SkeletonUtility-Root/root/bone/skill_" + i + "/jiaobiao" + (i - 1) + "/Label");

            UILabel numLabel = num.GetComponent<UILabel>();
            numLabel.trueTypeFont = Common.Singleton<GameData>.Instance._font2;

            if (i <= 3)
            {
                numLabel.text = "2";
            }
            else
            {
                numLabel.text = "4";
            }

        }

        UIEventListener.Get(ui_btnEnemy).SetHande(enemyClick);

        if(ui_btnChangeSkill != null)
        {
            UIEventListener.Get(ui_btnChangeSkill).SetHande(changeSkillClick);
        }


        // Creates the target-selection UI now with an empty callback, so skillOnClick can later
        // show it by type.
        Common.Singleton<uiMgr>.Instance.createUi(uiDefine.UI_TYPE.UI_SHOWTARGET, (b, t) => { return; });
    }

    /// <summary>
    /// Stores all owner callbacks; none are null-checked when fired, so this must run before any
    /// skill, change or change-skill press.
    /// </summary>
    public void setUseSkillAndChangeNotifyAndHighLightAndGetSelfPos(
        System.Action<ushort, byte> notifyUseSkill,
        System.Action<eCHANGE_POS> notifyChange,
        System.Action<byte> notify_highLight,
        System.Action notify_cancelHighLight,
        _FN_GETSELFPOS_ callBack_getSelfPos,
        System.Action<bool> notify_changeskill)
    {
        _notify_useSkill = notifyUseSkill;
        _notify_Change = notifyChange;
        _notify_highLight = notify_highLight;
        _notify_cancelHighLight = notify_cancelHighLight;
        _callBack_getSelfPos = callBack_getSelfPos;
        _notify_changeskill = notify_changeskill;
    }

    /// <summary>
    /// Lights power slots 1 to count with the looping anim_2 and resets the rest to anim_1; a count
    /// of 3 lights slots 1–3 and any count above 5 lights all five.
    /// </summary>
    public void setPower(byte count)
    {
        _currentPowerCount = count;

        for (byte i = 1; i <= MAX_POWER; i++)
        {
            SpinePlugin power = ui_power.transform.Find(i.ToString()).GetComponent<SpinePlugin>();
            if (i <= count)
            {
                power.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_2"));
            }
            else
            {
                power.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, "anim_1"));
            }
        }
    }
    /// <summary>
    /// Replaces the skill list and count. On a change-skill refresh, each slot is re-tinted against
    /// current power unless the controls are locked (isPlaying); otherwise the whole panel drops to
    /// the locked state.
    /// </summary>
    public void setSkill(List<fightScene.FIGHT_SKILL> lsSkill, Action cb, bool isChangeSkill)
    {
        setSKillIcon(lsSkill);
        _currentSkillCount = (byte)lsSkill.Count;
        if (isChangeSkill)
        {
            if (isPlaying)
            {
                Debug.Log(_currentSkillCount);

                // While locked, every slot is greyed out and its effect hidden.
                for (byte i = 1; i <= _currentSkillCount; i++)
                {
                    closeSkill(i);
                }
            }
            else
            {
                Debug.Log(_currentSkillCount);

                for (byte i = 1; i <= _currentSkillCount; i++)
                {
                    // Closing first clears a glow left from the old skill in this slot, since
                    // openSkill only turns the effect on.
                    closeSkill(i);
                    openSkill(i);
                }
            }
        }
        else
        {
            // Also sets isPlaying to true and closes the change heads.
            showOrCloseSkillEffectAndChangePosEffect(false);
        }
    }
    /// <summary>
    /// A null name clears the texture; openChange checks that texture to decide whether a slot gets
    /// its idle glow.
    /// </summary>
    public void setPlayerHead(byte pos, string name)
    {
        if (name == null)
        {
            ui_change.Find("SkeletonUtility-Root/root/bone/" + pos + "/head/Texture").GetComponent<UITexture>().mainTexture = null;
        }
        else
        {
            // pos is passed as the load's user object and unboxed in the callback, so the texture
            // reaches the slot that requested it even after an await.
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>(name, pos, (Texture t, object p) =>
            {
                byte p1 = (byte)p;
                ui_change.Find("SkeletonUtility-Root/root/bone/" + p1 + "/head/Texture").GetComponent<UITexture>().mainTexture = t;
            });
        }
    }
    public void setPlayerHp(byte pos, int hp, int curhp, string name)
    {
        if (name == null)
        {
            ui_change.Find("SkeletonUtility-Root/root/bone/" + pos + "/head/hp").gameObject.SetActive(false);
        }
        else
        {
            Transform tr = ui_change.Find("SkeletonUtility-Root/root/bone/" + pos + "/head/hp");
            tr.gameObject.SetActive(true);
            // Fill fraction of the hp bar: 300 of 1200 gives 0.25.
            float amount = (float)curhp / (float)hp;
            tr.GetComponent<UISprite>().fillAmount = amount;
        }
    }
    public void setPlayerPower(byte pos, byte powerCount, string name)
    {
        if (name == null)
        {
            ui_change.Find("SkeletonUtility-Root/root/bone/" + pos + "/head/power").gameObject.SetActive(false);
        }
        else
        {
            Transform tr = ui_change.Find("SkeletonUtility-Root/root/bone/" + pos + "/head/power");
            tr.gameObject.SetActive(true);

            // Labels above 5 are capped, so 7 is shown as "5".
            if (powerCount < 0)
                powerCount = 0;
            if (powerCount > 5)
                powerCount = 5;
            tr.Find("power").GetComponent<UILabel>().text = powerCount.ToString();
        }
    }
    public void setPlayerName(byte pos, string name, bool isSelf = false)
    {
        if (name == null)
        {
            Transform tr = ui_change.Find("SkeletonUtility-Root/root/bone/" + pos + "/head/name");
            tr.gameObject.SetActive(false);
            tr.Find("name").GetComponent<UILabel>().text = null;
        }
        else
        {
            Transform tr = ui_change.Find("SkeletonUtility-Root/root/bone/" + pos + "/head/name");
            tr.gameObject.SetActive(true);
            // Self names get one fixed text and outline color pair; all others get grey, 176 per
            // channel for text and 36 for the outline.
            tr.Find("name").GetComponent<UILabel>().color = isSelf ? new Color(248f / 255f, 242f / 255f, 91f / 255f) : new Color(176f / 255f, 176f / 255f, 176f / 255f);
            tr.Find("name").GetComponent<UILabel>().effectColor = isSelf ? new Color(68f / 255f, 10f / 255f, 10f / 255f) : new Color((36f / 255f), (36f / 255f), (36f / 255f));
            tr.Find("name").GetComponent<UILabel>().text = name;
        }

    }
    public void setEnemyHead(byte pos, string name)
    {
        // Enemy positions 4–6 fold onto slots 1–3, so 5 becomes 2; values 1–3 pass through
        // unchanged.
        if (pos > 3)
        {
            pos -= 3;
        }

        if (name == null)
        {
            ui_enemy.Find(pos + "/head/Texture").GetComponent<UITexture>().mainTexture = null;
        }
        else
        {
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>(name, pos, (Texture t, object p) =>
            {
                byte p1 = (byte)p;
                ui_enemy.Find(p1 + "/head/Texture").GetComponent<UITexture>().mainTexture = t;
            });
        }
    }
    public void setEnemyLv(byte pos, short lv)
    {
        if (pos > 3)
        {
            pos -= 3;
        }

        // Zero means unknown: the label is set to "?" but its parent is hidden, so nothing is
        // shown.
        if (lv == 0)
        {
            ui_enemy.Find(pos + "/head/lv/lv").GetComponent<UILabel>().text = "?";
            ui_enemy.Find(pos + "/head/lv").gameObject.SetActive(false);
        }
        else
        {
            ui_enemy.Find(pos + "/head/lv/lv").GetComponent<UILabel>().text = lv.ToString();
            ui_enemy.Find(pos + "/head/lv").gameObject.SetActive(true);
        }
    }
    public void setEnemyName(byte pos, string name, bool isSelf = false)
    {
        // Same 4–6 to 1–3 folding as setEnemyHead.
        if (pos > 3)
        {
            pos -= 3;
        }


        if (name == null)
        {
            Transform tr = ui_enemy.Find(pos + "/head/name");
            tr.gameObject.SetActive(false);
            tr.Find("name").GetComponent<UILabel>().text = null;
        }
        else
        {
            Transform tr = ui_enemy.Find(pos + "/head/name");
            tr.gameObject.SetActive(true);
            tr.Find("name").GetComponent<UILabel>().text = name;
        }
    }
    
    /// <summary>
    /// Splits the round into tens and units sprites: 17 gives "001" and "007". At 100 or more the
    /// tens sprite name grows, so 123 asks for "0012".
    /// </summary>
    public void setCurRound(byte round)
    {
        byte high = (byte)(round / 10);
        byte low = (byte)(round % 10);
        ui_round.Find("round2").GetComponent<UISprite>().spriteName = "00" + high;
        ui_round.Find("round1").GetComponent<UISprite>().spriteName = "00" + low;
    }

    /// <summary>
    /// isShow true unlocks the controls (isPlaying false); false locks them, hiding the joystick
    /// and change heads and greying all skills. isOpenChange false unlocks only the skills, leaving
    /// the heads and arrow untouched.
    /// </summary>
    public void showOrCloseSkillEffectAndChangePosEffect(bool isShow, bool isOpenChange = true)
    {

        

        if (isShow)
        {
            if (isOpenChange)
            {
                SpinePlugin changeArrow = transform.Find("ui_change/changeArrow").GetComponent<SpinePlugin>();
                changeArrow.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_2"));
                SpinePlugin changeBg = ui_change.transform.GetComponent<SpinePlugin>();
                changeBg.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_4"));
                for (byte i = 1; i <= 3; i++)
                {
                    openChange(i);
                }
            }

            // Each opened slot is tinted by its own cost against current power, so only affordable
            // skills glow.
            for (byte i = 1; i <= _currentSkillCount; i++)
            {
                openSkill(i);
            }

            isPlaying = false;
        }
        else
        {
            ui_yaogan.gameObject.SetActive(false);

            SpinePlugin changeArrow = transform.Find("ui_change/changeArrow").GetComponent<SpinePlugin>();
            changeArrow.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_1"));

            SpinePlugin changeBg = ui_change.transform.GetComponent<SpinePlugin>();
            changeBg.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_1"));

            for (byte i = 1; i <= 3; i++)
            {
                closeChange(i);
            }

            for (byte i = 1; i <= _currentSkillCount; i++)
            {
                closeSkill(i);
            }

            isPlaying = true;
        }
    }

    /// <summary>
    /// Plays "show_N" or "hide_N" for the current skill count, such as "show_3" for three skills;
    /// cb runs from the animation callback.
    /// </summary>
    public void showOrHideSkillPanel(bool isShow, System.Action cb = null)
    {
        if (isShow)
        {
            ui_skill.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (string n) =>
            {
                if (cb != null)
                {
                    cb();
                }
            }, "show_" + _currentSkillCount));
        }
        else
        {
            ui_skill.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (string n) =>
            {
                if (cb != null)
                {
                    cb();
                }
            }, "hide_" + _currentSkillCount));
        }
    }

    /// <summary>
    /// cb fires only when the callback reports the clip just started, anim_2 when showing and
    /// anim_3 when hiding.
    /// </summary>
    public void showOrHideChangePanel(bool isShow, System.Action cb = null)
    {
        SpinePlugin changeBg = ui_change.transform.GetComponent<SpinePlugin>();
        if (isShow)
        {
            SpinePlugin changeArrow = transform.Find("ui_change/changeArrow").GetComponent<SpinePlugin>();
            changeArrow.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, "anim_1"));
            transform.Find("ui_change/changeArrow").gameObject.SetActive(true);
            changeBg.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (string x) =>
            {
                if (x == "anim_2" && cb != null)
                {
                    cb();
                }
            }, "anim_2"));
        }
        else
        {
            // Hiding also hides every head's name, hp and power nodes, so they must be set again
            // before the panel is shown.
            for (byte i = 1; i <= 3; i++)
            {
                cleanChange(i);
            }
            transform.Find("ui_change/changeArrow").gameObject.SetActive(false);
            changeBg.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (string x) =>
            {
                if (x == "anim_3" && cb != null)
                {
                    cb();
                }
            }, "anim_3"));
        }
    }

    /// <summary>
    /// Slides the skill, change and power panels on or off screen over 0.1 s; only y differs, for
    /// example the skill panel moves between -171 and -524.
    /// </summary>
    public void showHideUI(bool isShow)
    {
        if (isShow)
        {
            TweenPosition.Begin(ui_skill.gameObject, 0.1f, new Vector3(473f, -171f, 0));
            TweenPosition.Begin(transform.Find("ui_change").gameObject, 0.1f, new Vector3(-485f, -206, 0));
            TweenPosition.Begin(transform.Find("ui_power").gameObject, 0.1f, new Vector3(445f, -338, 0));
            transform.Find("ui_enemy").gameObject.SetActive(true);
            transform.Find("btn_enemy").gameObject.SetActive(true);
        }
        else
        {
            TweenPosition.Begin(ui_skill.gameObject, 0.1f, new Vector3(473f, -524, 0));
            TweenPosition.Begin(transform.Find("ui_change").gameObject, 0.1f, new Vector3(-485f, -500, 0));
            TweenPosition.Begin(transform.Find("ui_power").gameObject, 0.1f, new Vector3(445f, -691, 0));
            transform.Find("ui_enemy").gameObject.SetActive(false);
            transform.Find("btn_enemy").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fades the enemy strip in a coroutine, but hides level and name nodes at once when hiding,
    /// before the fade ends. cb must be non-null because enemyEff calls it unchecked.
    /// </summary>
    public void showHideEnemyUI(bool isShow, System.Action cb)
    {
        StartCoroutine(enemyEff(ui_enemy, isShow, cb));

        if (!isShow)
        {
            for (byte i = 1; i <= 3; i++)
            {
                cleanEnemy(i);
            }
        }
    }

    /// <summary>
    /// Applies the stored fight option to the enemy strip the same way enemyClick does, then writes
    /// it back. With the option set, the strip sits at y 305 and the button is turned 180 degrees;
    /// otherwise the strip moves up to y 720.
    /// </summary>
    public void setEnemyHeadShowHide()
    {
        bool isShowEffect = true;

        Common.COM.getFightOptions(ref isShowEffect);

        if (isShowEffect)
        {
            isEnemyHide = false;

            ui_btnEnemy.localRotation = Quaternion.Euler(0, 0, 180);
            TweenPosition.Begin(ui_enemy.gameObject, 0.1f, new Vector3(560f, 305, 0));

            Common.COM.setFightOptions(true);
        }
        else
        {
            isEnemyHide = true;

            ui_btnEnemy.localRotation = Quaternion.Euler(0, 0, 0);
            TweenPosition.Begin(ui_enemy.gameObject, 0.1f, new Vector3(560, 720, 0));

            Common.COM.setFightOptions(false);
        }
    }

    public void hideSkillTouchEffect()
    {
        ui_skillTips.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only position 3 gets the change-skill button; any other position hides it and clears the
    /// flag.
    /// </summary>
    public void showOrHideChangeSkill(byte pos)
    {
        if(pos == 3)
        {
            ui_btnChangeSkill.gameObject.SetActive(true);
            isShowPos3Skill = true;
        }
        else
        {
            ui_btnChangeSkill.gameObject.SetActive(false);
            isShowPos3Skill = false;
        }
    }

    /// <summary>
    /// Re-enables presses and tints by affordability: cost 4 with Enflag becomes 2, so power 2 is
    /// enough. Affordable slots turn white and start the sklEffect clip; others go dark grey.
    /// </summary>
    void openSkill(byte skillIndex)
    {
        ui_skill.transform.Find("SkeletonUtility-Root/root/bone/skill_" + skillIndex).GetComponent<BoxCollider>().enabled = true;
        Transform skl = ui_skill.transform.Find("SkeletonUtility-Root/root/bone/skill_" + skillIndex + "/Panel/skill");
        // Reads _lsSkill by skillIndex - 1, so the list must hold at least skillIndex entries.
        ldbDefine.SKILL_DES sd = _lsSkill[skillIndex-1].sd;
        int needPower = sd.needPower;
        if(Enflag)
        {
            needPower /= 2;
        }

        if (_currentPowerCount < needPower)
        {
            skl.GetComponent<UITexture>().color = new Color32(50, 50, 50, 255);
        }
        else
        {
            skl.GetComponent<UITexture>().color = new Color32(255, 255, 255, 255);
            Transform sklEffect = ui_skill.transform.Find("SkeletonUtility-Root/root/bone/skill_" + skillIndex + "/sklEffect");
            sklEffect.gameObject.SetActive(true);
            SpinePlugin pg = sklEffect.GetComponent<SpinePlugin>();
            pg.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null, "anim_1", "anim_2"));
        }
    }

    /// <summary>
    /// Only greys the icon and hides its effect; the collider stays enabled, so presses still reach
    /// skillOnClick, which checks isPlaying.
    /// </summary>
    void closeSkill(byte skillIndex)
    {
        Transform skl = ui_skill.transform.Find("SkeletonUtility-Root/root/bone/skill_" + skillIndex + "/Panel/skill");
        skl.GetComponent<UITexture>().color = new Color32(50, 50, 50, 255);
        Transform sklEffect = ui_skill.transform.Find("SkeletonUtility-Root/root/bone/skill_" + skillIndex + "/sklEffect");
        sklEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// _lsSkill then refers to the caller's list itself. Clear runs on the previous list first, so
    /// a list handed in earlier is emptied as well.
    /// </summary>
    void setSKillIcon(List<fightScene.FIGHT_SKILL> lsSkill)
    {
        _lsSkill.Clear();
        _lsSkill = lsSkill;

        for (byte i = 0; i < 5; i++)
        {
            // Slot 1 has no cost badge; slots 2–5 show the real cost on badge jiaobiao(i), and
            // slots beyond the list keep their old badge text.
            if (i != 0)
            {
                if (i < lsSkill.Count)
                {
                    UILabel txtCostPower = ui_skill.transform.Find("SkeletonUtility-Root/root/bone/skill_" + (i + 1) + "/jiaobiao" + i + "/Label").GetComponent<UILabel>();

                    byte cp = lsSkill[i].sd.needPower;
                    txtCostPower.text = cp.ToString();
                }
            }
            UITexture tt = ui_skill.transform.Find("SkeletonUtility-Root/root/bone/skill_" + (i + 1) + "/Panel/skill").GetComponent<UITexture>();

            if (i < lsSkill.Count)
            {
                ushort skillId = lsSkill[i].sd.id;
                // The icon path is "Icon/skill/" plus the skill id; tt is declared inside the
                // loop, so each callback fills its own slot's texture.
                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/skill/" + skillId, tt, (Texture s, object p) =>
                {
                    tt.mainTexture = s;
                });
            }
            else
            {
                tt.mainTexture = null;
            }
        }
    }

    /// <summary>
    /// Enables the head's press collider and plays the idle glow anim_5 only when a portrait is
    /// loaded, so empty slots stay dark.
    /// </summary>
    void openChange(byte index)
    {
        
        ui_change.Find("SkeletonUtility-Root/root/bone/" + index + "/head").GetComponent<BoxCollider>().enabled = true;
        Transform effect = ui_change.Find("SkeletonUtility-Root/root/bone/" + index + "/effect");
        if (ui_change.Find("SkeletonUtility-Root/root/bone/" + index + "/head/Texture").GetComponent<UITexture>().mainTexture != null)
        {
            effect.gameObject.SetActive(true);
            SpinePlugin pg = effect.GetComponent<SpinePlugin>();
            pg.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_5"));
        }
    }
    /// <summary>
    /// Turns off presses on the head and hides its glow; it does not touch the portrait or labels.
    /// </summary>
    void closeChange(byte index)
    {
        
        ui_change.Find("SkeletonUtility-Root/root/bone/" + index + "/head").GetComponent<BoxCollider>().enabled = false;
        Transform effect = ui_change.Find("SkeletonUtility-Root/root/bone/" + index + "/effect");
        effect.gameObject.SetActive(false);
    }
    /// <summary>
    /// Hides the overlay nodes only; the portrait texture stays, so a later openChange may still
    /// glow for this slot.
    /// </summary>
    void cleanChange(byte index)
    {
        ui_change.Find("SkeletonUtility-Root/root/bone/" + index + "/head/name").gameObject.SetActive(false);
        ui_change.Find("SkeletonUtility-Root/root/bone/" + index + "/head/hp").gameObject.SetActive(false);
        ui_change.Find("SkeletonUtility-Root/root/bone/" + index + "/head/power").gameObject.SetActive(false);
    }

    void cleanEnemy(byte index)
    {
        ui_enemy.Find(index + "/head/lv").gameObject.SetActive(false);
        ui_enemy.Find(index + "/head/name").gameObject.SetActive(false);
    }


    /// <summary>
    /// Press shows the joystick, highlights this head and passes control to the joystick with
    /// change, touchWho and leaveWho as callbacks; release only restores the glows.
    /// </summary>
    void change_OnPress(GameObject go, bool state)
    {
        byte index = byte.Parse(go.transform.parent.name);
        if (state)
        {
            ui_yaogan.gameObject.SetActive(true);

            showChangeTouchEffect(index);

            _fpControl.GoTouch(index, change, touchWho, leaveWho);
        }
        else
        {
            hideChangeTouchEffect(index);
        }
    }


    /// <summary>
    /// The pressed head plays anim_3 and the other two anim_4, with all three effects made visible
    /// first.
    /// </summary>
    void showChangeTouchEffect(byte pos)
    {
        for (byte i = 1; i <= 3; i++)
        {
            Transform effect = ui_change.Find("SkeletonUtility-Root/root/bone/" + i + "/effect");
            effect.gameObject.SetActive(true);
            if (pos == i)
            {
                effect.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_3"));
            }
            else
            {
                effect.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_4"));
            }
        }
    }
    /// <summary>
    /// The pressed head goes back to the idle anim_5; the other heads' effects are hidden.
    /// </summary>
    void hideChangeTouchEffect(byte pos)
    {
        for (byte i = 1; i <= 3; i++)
        {
            Transform effect = ui_change.Find("SkeletonUtility-Root/root/bone/" + i + "/effect");
            if (pos == i)
            {
                effect.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_5"));
            }
            else
            {
                effect.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The slot comes from the button name: "skill_3" gives the text after the last underscore,
    /// "3", and so _lsSkill[2]. The self position is fetched up front for the tooltip text.
    /// </summary>
    void skillOnClick(GameObject go, bool state)
    {
        int last = go.name.LastIndexOf("_");

        last++;

        byte index = byte.Parse(go.name.Substring(last));
        fightScene.FIGHT_SKILL fSkill = _lsSkill[index - 1];
        FightModule.StagePos selfPos = _callBack_getSelfPos();
        // While locked, holding a skill only shows its name, level and description, and releasing
        // hides them.
        if (isPlaying)
        {
            if (state)
            {
                ui_skillTips.Find("name").GetComponent<UILabel>().text = fSkill.sd.name;
                ui_skillTips.Find("lv").GetComponent<UILabel>().text = "Lv." + fSkill.lv;
                // With more than one description, the entry keyed by the self position as a string
                // is used; otherwise key "1".
                string des = fSkill.sd.fightDes.Count > 1 ? fSkill.sd.fightDes[selfPos.pos.ToString()] : fSkill.sd.fightDes["1"];
                ui_skillTips.Find("des").GetComponent<UILabel>().text = ChatString.ParseMathStr(des, fSkill.lv, true);
                ui_skillTips.gameObject.SetActive(true);
            }
            else
            {
                ui_skillTips.gameObject.SetActive(false);
            }
        }
        else
        {
            // Press only warns when the skill is unaffordable; casting happens on release.
            if (state)
            {
                int needPower = fSkill.sd.needPower;
                if(Enflag)
                {
                    needPower /= 2;
                }
                if (_currentPowerCount < needPower)
                {
                    // Shows a notice that there is not enough power, and the tooltip below
                    // explains the skill.
                    Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("无法使用,能量不足");

                    ui_skillTips.Find("name").GetComponent<UILabel>().text = fSkill.sd.name;
                    ui_skillTips.Find("lv").GetComponent<UILabel>().text = "Lv." + fSkill.lv;
                    string des = fSkill.sd.fightDes.Count > 1 ? fSkill.sd.fightDes[selfPos.pos.ToString()] : fSkill.sd.fightDes["1"];
                    ui_skillTips.Find("des").GetComponent<UILabel>().text = ChatString.ParseMathStr(des, fSkill.lv, true);
                    ui_skillTips.gameObject.SetActive(true);
                }
            }
            else
            {
                // On release, a raycast from the pointer must hit this same button, so dragging
                // off before letting go cancels the cast.
                hideSkillTouchEffect();
                RaycastHit hitInfo;
                Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
                bool isHit = Physics.Raycast(ray, out hitInfo);
                if (isHit && hitInfo.collider.gameObject == go)
                {
                    int needPower = fSkill.sd.needPower;
                    if (Enflag)
                    {
                        needPower /= 2;
                    }
                    // Power is checked again because it may have changed between press and
                    // release.
                    if (_currentPowerCount < needPower)
                    {
                        ui_skillTips.gameObject.SetActive(false);
                        return;
                    }

                    // The main panels slide away while the target picker is open; each close path
                    // below slides them back.
                    showHideUI(false);
                    Common.Singleton<uiMgr>.Instance.showUi<showTarget>(uiDefine.UI_TYPE.UI_SHOWTARGET, (_baseUi ui) =>
                    {
                        showTarget.SHOWTARGET_DATA sData = new showTarget.SHOWTARGET_DATA();
                        sData.selfPos = selfPos;
                        sData.curSkill = fSkill;
                        // A target of 0 only clears highlights and leaves the picker open; any
                        // other target reports the skill id and target, closes the picker and
                        // restores the panels.
                        sData.clickTarget = (targetPos) =>
                        {
                            if (targetPos != 0)
                            {
                                _notify_useSkill(fSkill.sd.id, (byte)targetPos);
                                Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SHOWTARGET);
                                showHideUI(true);
                            }
                            _notify_cancelHighLight();
                        };
                        // Redraws highlights from scratch: clears them all, then lights each
                        // listed position.
                        sData.curTarget = (List<uint> lsNeedLightPos) =>
                        {
                            _notify_cancelHighLight();
                            for(int i = 0; i < lsNeedLightPos.Count; i ++)
                            {
                                _notify_highLight((byte)lsNeedLightPos[i]);
                            }
                        };
                        sData.cb_close = () =>
                        {
                            Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SHOWTARGET);
                            showHideUI(true);
                        };

                        ui.initData(sData);

                        showTargetUI = ui.transform;
                        // The tooltip copy is made once and moved under the picker's "desPos" node
                        // each time, reset to local zero position and unit scale.
                        if (tip == null)
                        {
                            tip = Instantiate(ui_skillTips.gameObject);
                        }
                        tip.transform.SetParent(ui.transform.Find("desPos"));
                        tip.transform.localPosition = Vector3.zero;
                        tip.transform.localScale = Vector3.one;
                        tip.transform.gameObject.SetActive(true);

                        tip.transform.Find("name").GetComponent<UILabel>().text = fSkill.sd.name;
                        tip.transform.Find("lv").GetComponent<UILabel>().text = "Lv." + fSkill.lv;
                        string des = fSkill.sd.fightDes.Count > 1 ? fSkill.sd.fightDes[selfPos.pos.ToString()] : fSkill.sd.fightDes["1"]; ;
                        tip.transform.Find("des").GetComponent<UILabel>().text = ChatString.ParseMathStr(des, fSkill.lv, true);

                    });
                }
            }
        }
    }

    /// <summary>
    /// Joystick callback when the drag enters head index; it plays anim_2 there. leaveWho restores
    /// anim_4.
    /// </summary>
    void touchWho(int index)
    {
        byte sel = (byte)index;
        Transform effect = ui_change.Find("SkeletonUtility-Root/root/bone/" + sel + "/effect");
        SpinePlugin pg = effect.GetComponent<SpinePlugin>();
        pg.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_2"));
    }
    void leaveWho(int index)
    {
        byte sel = (byte)index;
        Transform effect = ui_change.Find("SkeletonUtility-Root/root/bone/" + sel + "/effect");
        SpinePlugin pg = effect.GetComponent<SpinePlugin>();
        pg.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_4"));
    }

    /// <summary>
    /// Joystick release callback. The joystick is always hidden; CP_NONE or index 0 ends there,
    /// otherwise the owner gets the swap and the arrow plays the clip named after the swap, such as
    /// "change_1_3".
    /// </summary>
    void change(int index, eCHANGE_POS cp)
    {
        ui_yaogan.gameObject.SetActive(false);

        if (cp == eCHANGE_POS.CP_NONE || index == 0)
        {
            return;
        }

        _notify_Change(cp);

        byte sel = (byte)index;

        SpinePlugin changeArrow = transform.Find("ui_change/changeArrow").GetComponent<SpinePlugin>();
        changeArrow.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, cp.ToString()));

        Transform effect = ui_change.Find("SkeletonUtility-Root/root/bone/" + sel + "/effect");
        SpinePlugin pg = effect.GetComponent<SpinePlugin>();
        pg.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_1"));
    }

    /// <summary>
    /// Toggles the enemy strip between y 305 (button turned 180 degrees) and y 720, and saves the
    /// choice as a fight option.
    /// </summary>
    void enemyClick(GameObject go, params object[] _params)
    {
        if (isEnemyHide)
        {
            isEnemyHide = false;

            go.transform.localRotation = Quaternion.Euler(0, 0, 180);
            TweenPosition.Begin(ui_enemy.gameObject, 0.1f, new Vector3(560f, 305, 0));

            Common.COM.setFightOptions(true);
        }
        else
        {
            isEnemyHide = true;

            go.transform.localRotation = Quaternion.Euler(0, 0, 0);
            TweenPosition.Begin(ui_enemy.gameObject, 0.1f, new Vector3(560, 720, 0));

            Common.COM.setFightOptions(false);
        }
    }

    /// <summary>
    /// Changes alpha by 5 per second, so a full fade takes about 0.2 s, around 12 frames at 60 fps.
    /// The bound is checked before each step, so cb runs once, on the frame after alpha reaches 1
    /// or 0.
    /// </summary>
    IEnumerator enemyEff(Transform tr, bool isShow, System.Action cb)
    {
        while (true)
        {
            if (isShow)
            {
                if (tr.GetComponent<UIWidget>().alpha >= 1)
                {
                    cb();
                    break;
                }
                else
                {
                    tr.GetComponent<UIWidget>().alpha += Time.deltaTime * 5;
                }
            }
            else
            {
                if (tr.GetComponent<UIWidget>().alpha <= 0)
                {
                    cb();
                    break;
                }
                else
                {
                    tr.GetComponent<UIWidget>().alpha -= Time.deltaTime * 5;
                }
            }

            yield return null;
        }
    }
    private static Action<bool, uiDefine.UI_TYPE> aos;
    /// <summary>
    /// Both branches report the current flag and then flip it; after showOrHideChangeSkill(3), the
    /// first click reports true and the next reports false.
    /// </summary>
    void changeSkillClick(GameObject go, params object[] _params)
    {
        if(isShowPos3Skill)
        {
            _notify_changeskill(isShowPos3Skill);
            isShowPos3Skill = false;
        }
        else
        {
            _notify_changeskill(isShowPos3Skill);
            isShowPos3Skill = true;
        }
    }
}
