/*
 * Shows the battle-victory settlement screen: the player's and pets' experience gain, item, coin
 * and diamond rewards, and per-camp damage statistics. Awake caches child transforms by hierarchy
 * path and wires the buttons, and Start calls initUI to load shared textures and fonts. initData
 * then takes a ResultWin_DATA and fills every section, starting coroutines that animate the bars.
 * initData relies on the transforms cached in Awake, so it needs Awake to have run. Back and Again
 * both send fc_fightWin with the stored gate mode and map id before calling the caller's callback,
 * and the damage button cross-fades between the reward and damage views.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗胜利结算界面
/// </summary>
public class UI_FightResultWin_Panel : _baseUi
{
    // 战斗LineUp( 玩家与精灵的经验信息 )
    public class LineUp
    {
        /// <summary>
        /// Decides the slot: sorting in initData puts the player entry at slot 0 and pets at slots
        /// 1 and 2.
        /// </summary>
        public bool isPlayer;
        /// <summary>
        /// Appended to "Icon/head/fight_" to load the head icon.
        /// </summary>
        public uint headId;
        public int level;
        /// <summary>
        /// For the player this is compared with the single-level requirement from getLvUpNeedExp;
        /// for a pet it is read as a total on the cumulative lvExp table.
        /// </summary>
        public int curExp;
        public int addExp;

    }

    // 当前胜利界面的 관련 资源数据
    public struct ResultWin_DATA
    {
        /// <summary>
        /// chapter picks the title text, and gate picks the fatigue cost in AgainOnClick; gate 7
        /// also hides the Again button.
        /// </summary>
        public structDefine.MAPID mapID;
        public dataDefine.FIGHT_ROOM_TYPE gateMode;             // 当前打的哪类关口
        /// <summary>
        /// Must hold at most one player and two pets, since there are only MAX_LINE fixed slots.
        /// </summary>
        public List<LineUp> lineUp;
        /// <summary>
        /// Each entry clones one item prefab; the clone's name and icon path come from typeId.
        /// </summary>
        public List<structDefine.itemCount> rewards;            // Item奖励( 英雄/精灵/道具 )
        public int coin;                                        // 金币
        public int diamond;                                     // 钻石
        /// <summary>
        /// Every value supplies camp, hurt, shurt, head, lv, name and id; each camp may have at
        /// most MAX_LINE entries because rows are fixed.
        /// </summary>
        public Dictionary<uint, FIGHT_SHURT> damageInfo;            // 伤害信息
        /// <summary>
        /// Called after fc_fightWin is sent; may be null, in which case nothing is called.
        /// </summary>
        public Action cb_Back;                                  // 返回回调
        public Action cb_Again;                                 // 再來一場回調
    }

    /// <summary>
    /// Number of lineup slots and of damage rows per camp; Awake and initUI loop over exactly this
    /// many.
    /// </summary>
    const int MAX_LINE = 3;                             // 当前Line Up的最大数量
    const int MAX_REWARD = 5;                           // 当前Item奖励的最大个数

    /// <summary>
    /// setSortOrder layers these four panels relative to each other.
    /// </summary>
    private UIPanel mainPanel;
    private UIPanel childPanel;
    private UIPanel damagePanel;
    private UIPanel rewardsPanel;


    // 队伍信息
    private Transform[] arr_redDamage = new Transform[MAX_LINE];
    /// <summary>
    /// Red rows are found as R1..R3 and blue rows as B1..B3, while lineup slots are named 0..2.
    /// </summary>
    private Transform[] arr_blueDamage = new Transform[MAX_LINE];
    /// <summary>
    /// Slot 0 is the player and slots 1 and 2 are pets.
    /// </summary>
    private Transform[] arr_LineUp = new Transform[MAX_LINE];

    /// <summary>
    /// Template cloned under ItemList once per reward.
    /// </summary>
    private Transform itemPrefab;
    private Transform ChapterName;
    private Transform WinAnim;
    private Transform Btn_Back;
    private Transform Btn_Again;
    private Transform Btn_Hunt;
    private Transform RewardInfo;
    private Transform DamageUI;
    private Transform bestPic;
    /// <summary>
    /// Sprite title shown instead of the Title texture for the SHILIAN and ZHENYAOTA modes.
    /// </summary>
    private Transform title_fb;


    /// <summary>
    /// Copied from data in initData and checked for null before each call.
    /// </summary>
    private Action func_Back;
    private Action func_Again;

    /// <summary>
    /// Records which view the last click asked for; the tween-finished handlers check it so a late
    /// finish does not reveal the wrong panel.
    /// </summary>
    private bool showDamageInfo = false;

    /// <summary>
    /// Holds defaults until initData runs; the button handlers read gateMode and mapID from it.
    /// </summary>
    ResultWin_DATA data = new ResultWin_DATA();

    /// <summary>
    /// Every lookup is by fixed path: if a child is renamed, Find returns null and the following
    /// GetComponent or Find call throws.
    /// </summary>
    void Awake()
    {
        mainPanel = transform.GetComponent<UIPanel>();

        childPanel = transform.Find("RewardInfo").GetComponent<UIPanel>();
        damagePanel = transform.Find("DamageInfo").GetComponent<UIPanel>();
        rewardsPanel = transform.Find("RewardInfo/ItemAcquisition/ItemList").GetComponent<UIPanel>();

        RewardInfo = transform.Find("RewardInfo");
        DamageUI = transform.Find("DamageInfo");

        ChapterName = transform.Find("Title/ChapterName");
        WinAnim = transform.Find("Win");

        Btn_Back = transform.Find("Btn_Back");
        Btn_Again = transform.Find("Btn_Again");
        Btn_Hunt = transform.Find("Btn_Hunt");
        bestPic = transform.Find("DamageInfo/Best");

        itemPrefab = RewardInfo.Find("ItemAcquisition/Item");

        // 试炼副本 / 镇妖塔 的标题
        title_fb = transform.Find("title_fb");


        for (int i = 0; i < MAX_LINE; i++)
        {
            arr_LineUp[i] = transform.Find("RewardInfo/Line_Up/" + i);
            // Row names are 1-based, so i = 0 finds R1 and B1.
            arr_redDamage[i] = transform.Find("DamageInfo/Red/R" + (i + 1));
            arr_blueDamage[i] = transform.Find("DamageInfo/Blue/B" + (i + 1));
        }

        // SetHande binds each button; Btn_Hunt toggles between the reward and damage views.
        UIEventListener.Get(Btn_Back).SetHande(BackOnClick);
        UIEventListener.Get(Btn_Again).SetHande(AgainOnClick);
        UIEventListener.Get(Btn_Hunt).SetHande(DamageInfoClick);
        // Registers the Back button with the guide system under the given key.
        BtnGuideRegisterMgr.Instance.Register(Btn_Back.gameObject, "10002,6");
    }

    /// <summary>
    /// Calls initUI once when the object first becomes active.
    /// </summary>
    void Start()
    {
        initUI();
    }

    /// <summary>
    /// UI界面初始化布局
    /// </summary>
    public void initUI()
    {
        // Each texture is assigned when its asynchronous load calls back, so it can appear after
        // the panel is already visible.
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/fightResult/js-shenglid", null, delegate (Texture x, object p)
        {
            transform.Find("BG").GetComponent<UITexture>().mainTexture = x;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/fightResult/js-guanqia", null, delegate (Texture x, object p)
        {
            transform.Find("Title").GetComponent<UITexture>().mainTexture = x;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/fightResult/js-wupd", null, delegate (Texture x, object p)
        {
            transform.Find("RewardInfo/ItemAcquisition/Bg").GetComponent<UITexture>().mainTexture = x;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, delegate (UIAtlas t, object p)
        {
            transform.Find("RewardInfo/ItemAcquisition/Coin").GetComponent<UISprite>().atlas = t;
            transform.Find("RewardInfo/ItemAcquisition/Vcoin").GetComponent<UISprite>().atlas = t;
        });

        transform.Find("Title/ChapterName").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        transform.Find("RewardInfo/ItemAcquisition/Coin/Val").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        transform.Find("RewardInfo/ItemAcquisition/Vcoin/Val").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;

        // Applies the shared font to every label in all three lineup slots and in all six damage
        // rows.
        for (int i = 0; i < MAX_LINE; i++)
        {
            arr_LineUp[i].Find("Lv/Label").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
            arr_LineUp[i].Find("ExpVal").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;

            arr_redDamage[i].Find("Out").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
            arr_blueDamage[i].Find("Out").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
            arr_redDamage[i].Find("Get").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
            arr_blueDamage[i].Find("Get").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;

            arr_redDamage[i].Find("Out/Val").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
            arr_blueDamage[i].Find("Out/Val").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
            arr_redDamage[i].Find("Get/Val").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
            arr_blueDamage[i].Find("Get/Val").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;

            // 等级
            arr_redDamage[i].Find("Lv/Val").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
            arr_blueDamage[i].Find("Lv/Val").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;

            // 名字
            arr_redDamage[i].Find("Name").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
            arr_blueDamage[i].Find("Name").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        }

        // Plays DamageUI's alpha tween backwards, the same step DamageInfoClick uses to hide it,
        // which matches showDamageInfo starting as false.
        DamageUI.GetComponent<TweenAlpha>().enabled = true;
        DamageUI.GetComponent<TweenAlpha>().PlayReverse();
    }

    public override void initData(System.Object _data)
    {
        // Unboxing throws InvalidCastException if the object is not a ResultWin_DATA.
        data = (ResultWin_DATA)_data;
        func_Back = data.cb_Back;
        func_Again = data.cb_Again;

        // Again is hidden for these room types and for gate 7, so only the remaining modes can
        // replay from this screen.
        if (data.gateMode == dataDefine.FIGHT_ROOM_TYPE.FIGHT_TYPE_GROUP || data.mapID.gate == 7
            || data.gateMode == dataDefine.FIGHT_ROOM_TYPE.FIGHT_TYPE_SHILIAN || data.gateMode == dataDefine.FIGHT_ROOM_TYPE.FIGHT_TYPE_ZHENYAOTA
            || data.gateMode == dataDefine.FIGHT_ROOM_TYPE.FIGHT_TYPE_NO_AGAIN || data.gateMode == dataDefine.FIGHT_ROOM_TYPE.FIGHT_TYPE_CHARGEDART)
        {
            Btn_Again.gameObject.SetActive(false);
        }

        // 如果是试炼副本的胜利界面
        if (data.gateMode == dataDefine.FIGHT_ROOM_TYPE.FIGHT_TYPE_SHILIAN)
        {
            transform.Find("Title").gameObject.SetActive(false);
            title_fb.GetComponent<UISprite>().spriteName = "jssl";
            title_fb.GetComponent<UISprite>().MakePixelPerfect();
            title_fb.gameObject.SetActive(true);
        }
        else if (data.gateMode == dataDefine.FIGHT_ROOM_TYPE.FIGHT_TYPE_ZHENYAOTA)
        {
            transform.Find("Title").gameObject.SetActive(false);
            title_fb.GetComponent<UISprite>().spriteName = "jszyt";
            title_fb.GetComponent<UISprite>().MakePixelPerfect();
            title_fb.gameObject.SetActive(true);
        }
        else
        {
            transform.Find("Title").gameObject.SetActive(true);
            title_fb.gameObject.SetActive(false);
            // Shows the chapter name, a dash and the gate number, e.g. chapter name plus " - 3"
            // for gate 3.
            ChapterName.GetComponent<UILabel>().text = Common.Singleton<GameData>.Instance._ldb.getChapterDes(data.mapID.chapter).name + " - " + data.mapID.gate;
        }


        // 确保玩家占位在0, 精灵占位1-2
        data.lineUp.Sort(delegate (LineUp x, LineUp y)
        {
            // Only x's flag is read: a pet returns 1 and the player returns -1, which puts the
            // single player entry first; the comparer does not fix the order of the pets among
            // themselves.
            if (!x.isPlayer)
                return 1;
            else
                return -1;
        });

        int sliderValue;
        int playCount;
        short curlevel;
        int val;
        int addExp;
        int nextNeedExp;
        float tempSliderValue;
        // Next free pet slot; slot 0 is reserved for the player.
        int j = 1;
        // Cumulative table in which lvExp[level - 1] is the total exp at the start of a level and
        // lvExp[level] is the total at the next one.
        List<int> lvExp = Common.Singleton<GameData>.Instance._ldb.getPetExp();
        for (int i = 0; i < data.lineUp.Count; i++)
        {
            val = data.lineUp[i].curExp;
            addExp = data.lineUp[i].addExp;
            curlevel = (short)data.lineUp[i].level;
            if (data.lineUp[i].isPlayer)
            {
                // The player's icon always goes to slot 0, so the callback ignores the state it
                // receives.
                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/head/fight_" + data.lineUp[i].headId, i, delegate (Texture t, System.Object n)
                {
                    arr_LineUp[0].Find("Head/Pic").GetComponent<UITexture>().mainTexture = t;
                });

                sliderValue = Common.Singleton<GameData>.Instance.getLvUpNeedExp(System.Convert.ToInt16(data.lineUp[i].level));
                arr_LineUp[0].Find("Lv/Label").GetComponent<UILabel>().text = curlevel.ToString();
                arr_LineUp[0].Find("ExpVal").GetComponent<UILabel>().text = "经验+" + data.lineUp[i].addExp; ;
                // The player's bar runs inverted: value = 1 - progress. With val 30 and a need of
                // 100 it starts at 0.7.
                arr_LineUp[0].Find("ExpBg/Exp").GetComponent<UISlider>().value = 1 - (val * 1f / (sliderValue));
                // If the gain does not finish the level, the bar animates down to 1 - (val + gain)
                // / need, e.g. 30 + 50 of 100 gives 0.2. Otherwise no animation starts and the bar
                // stays at its start value.
                if (val + addExp < sliderValue)
                {
                    StartCoroutine(SliderAnim(arr_LineUp[0].Find("ExpBg/Exp").GetComponent<UISlider>(), 1 - ((val + addExp) * 1f / (sliderValue))));
                }
                arr_LineUp[0].gameObject.SetActive(true);
            }
            else
            {
                float _bSliderValue;

                // Progress within the current level on the cumulative table, e.g. lvExp = [0, 100,
                // 250], level 2 and val 150 give (150 - 100) / 150 ≈ 0.33.
                _bSliderValue = (val - lvExp[curlevel - 1]) * 1f / ((lvExp[curlevel] - lvExp[curlevel - 1]) * 1f);

                arr_LineUp[j].Find("ExpBg/Exp").GetComponent<UISlider>().value = _bSliderValue;

                // j is passed as the load state because the callback may run after the loop has
                // moved j on; reading the captured variable would hit the wrong slot.
                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/head/fight_" + data.lineUp[i].headId, j, delegate (Texture t, System.Object n)
                {
                    arr_LineUp[(int)n].Find("Head/Pic").GetComponent<UITexture>().mainTexture = t;
                });

                arr_LineUp[j].Find("ExpVal").GetComponent<UILabel>().text = "经验+" + data.lineUp[i].addExp;
                // Compares the pet's total after the gain with lvExp at the role's level index.
                // When that total is reached, the level label is not advanced and the bar runs
                // from full to 0.
                if (lvExp[(int)Common.Singleton<GameData>.Instance._roleInfo.lv] <= val + addExp)
                {
                    arr_LineUp[j].Find("Lv/Label").GetComponent<UILabel>().text = curlevel.ToString();
                    StartCoroutine(SliderAnim(arr_LineUp[j].Find("ExpBg/Exp").GetComponent<UISlider>(), 0f));
                }
                else
                {
                    // addLv moves val and addExp forward through whole levels and returns how many
                    // were gained, e.g. val 150 with gain 200 and a next need of 250 ends with val
                    // 250, addExp 100 and one level if the gain does not reach the following need.
                    playCount = addLv(ref val, ref addExp, curlevel);
                    curlevel += (short)playCount;
                    nextNeedExp = Common.Singleton<GameData>.Instance.getPetNextLvNeedExp(System.Convert.ToInt16(curlevel));

                    arr_LineUp[j].Find("Lv/Label").GetComponent<UILabel>().text = curlevel.ToString();

                    int curLvAllExp = lvExp[curlevel - 1];

                    // At or past the end of the table lvExp[curlevel] does not exist, so the
                    // previous level's span is used, with val alone rather than val plus the gain.
                    if (curlevel >= lvExp.Count)
                        tempSliderValue = (val - curLvAllExp) * 1f / (lvExp[curlevel - 1] - lvExp[curlevel - 2]);
                    else
                        tempSliderValue = (val + addExp - curLvAllExp) * 1f / (lvExp[curlevel] - lvExp[curlevel - 1]);

                    // 如果当前精灵升级, 则开启一个特效 
                    if (playCount > 0)
                    {
                        arr_LineUp[j].Find("LevelUp").gameObject.SetActive(true);
                        // Sort order mainPanel + 1 draws the effect just above the main panel.
                        arr_LineUp[j].Find("LevelUp").GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder + 1);
                        arr_LineUp[j].Find("LevelUp").GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
                            delegate (string s) { }, new string[] { "anim_1", "anim_2" }));
                    }

                    // Starts at the inverted old progress, wraps from 0 to 1 once per gained
                    // level, then stops at the inverted new progress.
                    StartCoroutine(SliderAnim(arr_LineUp[j].Find("ExpBg/Exp").GetComponent<UISlider>(), 1 - tempSliderValue, playCount, 1 - _bSliderValue));
                }
                arr_LineUp[j].gameObject.SetActive(true);
                j++;
            }
        }

        for (int i = 0; i < data.rewards.Count; i++)
        {
            // Clones are parented to ItemList without an explicit reposition call here.
            GameObject t = NGUITools.AddChild(RewardInfo.Find("ItemAcquisition/ItemList").gameObject, itemPrefab.gameObject);
            t.name = data.rewards[i].typeId.ToString();
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang2", t, delegate (Texture t1, System.Object g) { ((GameObject)g).GetComponent<UITexture>().mainTexture = t1; });
            // itemInfOnPress reads the type id back from this texture's name, so the asset's name
            // must be the numeric id.
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + data.rewards[i].typeId, t, delegate (Texture t2, System.Object g) { ((GameObject)g).transform.Find("Pic").GetComponent<UITexture>().mainTexture = t2; });
            t.transform.Find("Count").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
            t.transform.Find("Count").GetComponent<UILabel>().text = "x" + data.rewards[i].count;

            UIEventListener.Get(t).onPress = itemInfOnPress;
            t.gameObject.SetActive(true);
        }

        transform.Find("RewardInfo/ItemAcquisition/Coin/Val").GetComponent<UILabel>().text = data.coin.ToString();
        transform.Find("RewardInfo/ItemAcquisition/Vcoin/Val").GetComponent<UILabel>().text = data.diamond.ToString();

        // The label is filled first; a zero amount then hides the whole coin row, and the diamond
        // row below works the same way.
        if (data.coin == 0)
        {
            transform.Find("RewardInfo/ItemAcquisition/Coin").gameObject.SetActive(false);
        }

        if (data.diamond == 0)
        {
            transform.Find("RewardInfo/ItemAcquisition/Vcoin").gameObject.SetActive(false);
        }

        WinAnim.gameObject.SetActive(true);
        // Same sort offset as the level-up effect, keeping the win animation above mainPanel.
        WinAnim.GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder + 1);
        WinAnim.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
                            delegate (string s) { }, new string[] { "anim_1", "anim_3" }));


        // The first pass only sums per camp so the second pass can turn each unit into a share,
        // e.g. red hurt 300 and 100 give bars of 0.75 and 0.25. Neutral entries count toward
        // neither camp.
        int redDamageAll = 0;       // 红方角色输出总和
        int redResistDamageAll = 0; // 红方角色伤害吸收总和
        int blueDamageAll = 0;      // 蓝方角色输出总和
        int blueResistDamageAll = 0;// 蓝方角色伤害吸收总和
        foreach (FIGHT_SHURT itor in data.damageInfo.Values)
        {
            switch (itor.pos.camp)
            {
                case FightModule.FightObjCamp.Red: redDamageAll += itor.hurt; redResistDamageAll += itor.shurt; break;
                case FightModule.FightObjCamp.Blue: blueDamageAll += itor.hurt; blueResistDamageAll += itor.shurt; break;
                case FightModule.FightObjCamp.Neutral: break;
                default: break;
            }
        }

        int redIndex = 0;       // 红方
        int blueIndex = 0;      // 蓝方
        // Rows are filled in dictionary enumeration order, one index per camp, and each row is
        // renamed to its unit id so the best-unit lookup below can find it by path.
        foreach (FIGHT_SHURT itor in data.damageInfo.Values)
        {
            switch (itor.pos.camp)
            {
                case FightModule.FightObjCamp.Red:
                    {
                        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/head/fight_" + itor.head, redIndex, delegate (Texture x, System.Object n)
                        {
                            arr_redDamage[(int)n].Find("Head/Icon").GetComponent<UITexture>().mainTexture = x;
                        });

                        arr_redDamage[redIndex].Find("Lv/Val").GetComponent<UILabel>().text = itor.lv.ToString();
                        arr_redDamage[redIndex].Find("Name").GetComponent<UILabel>().text = itor.name;

                        arr_redDamage[redIndex].Find("Out/Val").GetComponent<UILabel>().text = itor.hurt.ToString();
                        // A zero total skips the bar instead of dividing 0 by 0, so the slider
                        // keeps whatever value it already had.
                        if (redDamageAll != 0)
                        {
                            StartCoroutine(damageSliderAnim(arr_redDamage[redIndex].Find("Out/Slider").GetComponent<UISlider>(), ((float)itor.hurt / (float)redDamageAll)));
                        }

                        arr_redDamage[redIndex].Find("Get/Val").GetComponent<UILabel>().text = itor.shurt.ToString();
                        if (redResistDamageAll != 0)
                        {
                            StartCoroutine(damageSliderAnim(arr_redDamage[redIndex].Find("Get/Slider").GetComponent<UISlider>(), ((float)itor.shurt / (float)redResistDamageAll)));
                        }
                        arr_redDamage[redIndex].gameObject.SetActive(true);
                        arr_redDamage[redIndex].name = itor.id.ToString();
                        redIndex++;
                        break;
                    }
                case FightModule.FightObjCamp.Blue:
                    {
                        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/head/fight_" + itor.head, blueIndex, delegate (Texture x, System.Object n)
                        {
                            arr_blueDamage[(int)n].Find("Head/Icon").GetComponent<UITexture>().mainTexture = x;
                        });

                        arr_blueDamage[blueIndex].Find("Lv/Val").GetComponent<UILabel>().text = itor.lv.ToString();
                        arr_blueDamage[blueIndex].Find("Name").GetComponent<UILabel>().text = itor.name;

                        arr_blueDamage[blueIndex].Find("Out/Val").GetComponent<UILabel>().text = itor.hurt.ToString();
                        if (blueDamageAll != 0)
                        {
                            StartCoroutine(damageSliderAnim(arr_blueDamage[blueIndex].Find("Out/Slider").GetComponent<UISlider>(), ((float)itor.hurt / (float)blueDamageAll)));
                        }

                        arr_blueDamage[blueIndex].Find("Get/Val").GetComponent<UILabel>().text = itor.shurt.ToString();
                        if (blueResistDamageAll != 0)
                        {
                            StartCoroutine(damageSliderAnim(arr_blueDamage[blueIndex].Find("Get/Slider").GetComponent<UISlider>(), ((float)itor.shurt / (float)blueResistDamageAll)));
                        }
                        arr_blueDamage[blueIndex].gameObject.SetActive(true);
                        arr_blueDamage[blueIndex].name = itor.id.ToString();
                        blueIndex++;
                        break;
                    }
                case FightModule.FightObjCamp.Neutral: break;
                default: break;
            }
        }


        //查找伤害最多的卡牌
        List<KeyValuePair<uint, FIGHT_SHURT>> sortdamageInfo = null;
        if (data.damageInfo.Count > 0)
        {
            // Copies the dictionary and sorts it by hurt + shurt, descending, because s2's total
            // is compared with s1's. For example, A with 500 + 100 and B with 300 + 400 puts B
            // first.
            sortdamageInfo = new List<KeyValuePair<uint, FIGHT_SHURT>>(data.damageInfo);// 查找伤害最多的卡牌
            sortdamageInfo.Sort(delegate (KeyValuePair<uint, FIGHT_SHURT> s1, KeyValuePair<uint, FIGHT_SHURT> s2)
            {
                int _tempvalue = s1.Value.hurt + s1.Value.shurt;

                return (s2.Value.hurt + s2.Value.shurt).CompareTo(_tempvalue);
            });

            // 最终战斗信息显示 - 伤害最多的玩家名字显示为黄色图片
            if (sortdamageInfo[0].Value.pos.camp == FightModule.FightObjCamp.Red)
            {
                Transform tt = DamageUI.Find("Red/" + sortdamageInfo[0].Value.id);
                // bestPic is moved under the winning row, and its local position depends on that
                // row: x 0 for red and x 299 for blue.
                bestPic.SetParent(tt);
                tt.Find("Name").GetComponent<UILabel>().color = new Color32(255, 255, 0, 255);
                bestPic.localPosition = new Vector3(0, 40, 0);
                bestPic.localScale = Vector3.one;
                bestPic.gameObject.SetActive(true);
            }
            else
            {
                Transform tt = DamageUI.Find("Blue/" + sortdamageInfo[0].Value.id);
                bestPic.SetParent(tt);
                tt.Find("Name").GetComponent<UILabel>().color = new Color32(255, 255, 0, 255);
                bestPic.localPosition = new Vector3(299, 40, 0);
                bestPic.localScale = Vector3.one;
                bestPic.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 点击再來一場按钮
    /// </summary>
    private void AgainOnClick(GameObject go, object[] _params)
    {
        // 在此进行判定关口所需要的体力， 如果当前体力不足则弹框， 足够则发送再次挑战的请求
        int needStrength;
        // The fatigue cost depends on the gate: 1 to 5 use the normal cost, 6 the small-boss cost,
        // 7 the boss cost and any other gate costs 0.
        if (data.mapID.gate <= 5)
            needStrength = Common.Singleton<GameData>.Instance._ldb.getConfigInfo().gateNeedFatigue;
        else if (data.mapID.gate == 6)
            needStrength = Common.Singleton<GameData>.Instance._ldb.getConfigInfo().smallBossNeedFatigue;
        else if (data.mapID.gate == 7)
            needStrength = Common.Singleton<GameData>.Instance._ldb.getConfigInfo().bossNeedFatigue;
        else needStrength = 0;

        // With too little strength only a message box appears and no command is sent.
        if (Common.Singleton<GameData>.Instance._roleInfo.strength < needStrength)
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox(dataDefine.ERROR.FATIGUE_ERROR2);
        }
        else
        {
            // Sends the same fc_fightWin command as Back before calling func_Again.
            Common.Singleton<cmdAssign>.Instance.sendCmd(
                    cmdAssign.CMD.fc_fightWin, new object[] { data.gateMode, data.mapID }
                    );
            if (func_Again != null)
                func_Again();
        }
    }

    /// <summary>
    /// 点击返回按钮
    /// </summary>
    private void BackOnClick(GameObject go, object[] _params)
    {
        // Sends the command first, then calls the optional callback.
        Common.Singleton<cmdAssign>.Instance.sendCmd(
                cmdAssign.CMD.fc_fightWin, new object[] { data.gateMode, data.mapID }
                );
        if (func_Back != null)
            func_Back();
    }

    /// <summary>
    /// 点击战斗数据按钮 - 同时进行战斗面板和数据面板的动画播放( 注意两个是独立的 )
    /// </summary>
    private void DamageInfoClick(GameObject go, object[] _params)
    {
        // Hiding fades DamageUI back first and then RewardInfo back; showing does the reverse,
        // with RewardInfo forward and then DamageUI forward.
        if (showDamageInfo)
        {
            showDamageInfo = false;
            Btn_Hunt.GetComponent<UISprite>().spriteName = "js-shtj";
            DamageUI.GetComponent<TweenAlpha>().enabled = true;
            DamageUI.GetComponent<TweenAlpha>().PlayReverse();
            // Each click appends another handler to onFinished; the flag check inside makes older
            // handlers act only when the state still matches.
            DamageUI.GetComponent<TweenAlpha>().onFinished.Add(new EventDelegate(delegate () {

                if (!showDamageInfo)
                {
                    RewardInfo.GetComponent<TweenAlpha>().enabled = true;
                    RewardInfo.GetComponent<TweenAlpha>().PlayReverse();
                }

            }));
        }
        else
        {
            showDamageInfo = true;

            Btn_Hunt.GetComponent<UISprite>().spriteName = "js-ztsy";
            RewardInfo.GetComponent<TweenAlpha>().enabled = true;
            RewardInfo.GetComponent<TweenAlpha>().PlayForward();
            RewardInfo.GetComponent<TweenAlpha>().onFinished.Add(new EventDelegate(delegate () {

                if (showDamageInfo)
                {
                    DamageUI.GetComponent<TweenAlpha>().enabled = true;
                    DamageUI.GetComponent<TweenAlpha>().PlayForward();
                }

            }));

            //Line Up升级效果关闭
            RewardInfo.Find("Line_Up/1/LevelUp").gameObject.SetActive(false);
            RewardInfo.Find("Line_Up/2/LevelUp").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 当按住或者摒弃物品icon
    /// </summary>
    private void itemInfOnPress(GameObject go, bool flag)
    {
        // ushort.Parse throws if the loaded icon's name is not a number.
        ushort typeid = ushort.Parse(go.transform.Find("Pic").GetComponent<UITexture>().mainTexture.name);
        if (flag) // 如果是按下
        {
            Common.Singleton<uiMgr>.Instance.showUi<UI_SmallPopInfo_Panel>(uiDefine.UI_TYPE.UI_SMALLPOPINFO, delegate (_baseUi ui)
            {
                UI_SmallPopInfo_Panel.SmallPopInfoStruct data = new UI_SmallPopInfo_Panel.SmallPopInfoStruct();
                data.typeId = typeid;
                ui.initData(data);
                Vector3 p = go.transform.position;
                // Positions the popup at the item's world position, offset 0.5 to the left and
                // 0.27 up.
                ui.transform.position = new Vector3(p.x - 0.5f, p.y + 0.27f, p.z);
            });
        }
        else // 如果是摒弃
        {
            // Releasing the press closes the popup.
            Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SMALLPOPINFO);
        }
    }

    /// <summary>
    /// 精灵加级 - 获取数据
    /// </summary>
    private int addLv(ref int curExp,ref int addExp, short curLv)
    {
        short playCount = 0;

        while (true)
        {
            // The next-level value is compared directly with curExp, so it is treated as a total.
            // Reaching it exactly counts the level but returns without updating curExp and addExp;
            // going past it carries the remainder into the next loop.
            int _nextNeedExp = Common.Singleton<GameData>.Instance.getPetNextLvNeedExp((short)(curLv + playCount));
            int d = _nextNeedExp - curExp;

            if (addExp < d)
            {
                return playCount;
            }
            else if (addExp == d)
            {
                playCount++;
                return playCount;
            }
            curExp += d;
            addExp -= d;

            playCount++;
        }
    }

    /// <summary>
    /// 精灵升级 - slider 动画
    /// </summary>
    private IEnumerator SliderAnim(UISlider _slider, float _targetvalue, int playCount = 0, float _beginvalue = 1f)
    {
        // The bar drops by 0.01 per frame and stops at the first value at or below the target, so
        // it can undershoot by up to 0.01; a target at or above the start ends at once.
        _slider.value = _beginvalue;

        if (playCount > 0)
        {
            while (true)
            {
                if (playCount == 0)
                {
                    if (_slider.value <= _targetvalue)
                        break;
                    _slider.value -= 0.01f;
                }
                else
                {
                    // Each wrap drains the bar to 0 and refills it to 1, e.g. a start of 0.6 with
                    // one level and a target of 0.3 takes about 60 frames down, a reset, then
                    // about 70 more.
                    _slider.value -= 0.01f;

                    if (_slider.value <= 0f)
                    {
                        playCount--;
                        _slider.value = 1;
                    }
                }
                yield return null;
            }
        }
        else
        {
            while (true)
            {
                if (_slider.value <= _targetvalue)
                    break;
                _slider.value -= 0.01f;
                yield return null;
            }
        }
    }

    /// <summary>
    /// 战斗数据 - slider动画( 只做增长效果 )
    /// </summary>
    private IEnumerator damageSliderAnim(UISlider _slider, float _targetvalue)
    {
        // Rises by 0.01 per frame from the slider's current value, which is not reset, until it
        // reaches the target; 0.75 from 0 takes about 75 frames.
        while (true)
        {
            if (_slider.value >= _targetvalue)
                break;
            _slider.value += 0.01f;
            yield return null;
        }
    }


    /// <summary>
    /// There is nothing to load, so the callback fires immediately with this panel.
    /// </summary>
    public override void initRes(Action<UnityEngine.Object> cb_finished) { cb_finished(this); }
    public override void onShow() { }
    /// <summary>
    /// Hides only the three lineup slots; reward clones and damage rows are left as they are.
    /// </summary>
    public override void onHide(){ 
            for(int i = 0; i < MAX_LINE; i++)
            {
                arr_LineUp[i].gameObject.SetActive(false);
            }
    }

    /// <summary>
    /// With sortOrder 10, mainPanel gets depth 11 and order 10, the reward-info and damage panels
    /// get depth 12 and order 12, and the item list gets depth 13 and order 12. The effects drawn
    /// at order 11 therefore sit between them.
    /// </summary>
    public override void setSortOrder(int sortOrder)
    {
        // 4个UIPanel, mainPanel - 战斗面板主体内容, childPanel - 战斗数据部分, damagePanel - 战斗单位伤害信息部分, rewardsPanel - 战斗奖励信息部分
        mainPanel.depth = sortOrder + 1;
        mainPanel.sortingOrder = sortOrder;
        childPanel.depth = mainPanel.depth + 1;
        childPanel.sortingOrder = sortOrder + 2;
        damagePanel.depth = mainPanel.depth + 1;
        damagePanel.sortingOrder = sortOrder + 2;
        rewardsPanel.depth = mainPanel.depth + 2;
        rewardsPanel.sortingOrder = sortOrder + 2;
}
}
