/*
 * Builds and runs a chapter map scene: six gates shown as monsters when not yet cleared or as
 * flagged tombs when cleared, an optional boss in the seventh gate slot, a treasure chest, and a
 * pop-up menu of gate actions. Init reads the gate count, chapter and mode from game data and
 * fills the per-gate config. InitAfterConfig must come after it, because it starts the asset loads
 * and places gates from the arrays that LoadConfig fills. Two counters track outstanding asset
 * loads, and the chapter UI opens once both return to zero. Clicking a gate asks the server to
 * move, walks the role along config waypoints, then opens the menu whose buttons start fights,
 * sweeps, digs or gate info. Server replies for sweeps, boss rooms and new items arrive through
 * handlers that Init registers and Destroy removes.
 */
using System;
using System.Collections.Generic;
using Common;
using dataDefine;
using structDefine;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 关卡场景
/// </summary>
public class chapterScene : baseScene
{
    #region 数据
    /// <summary>
    /// 关卡模式
    /// </summary>
    private GATE_MODE gateMode;
    /// <summary>
    /// 章节号
    /// </summary>
    private byte chapter;
    /// <summary>
    /// 目标关卡
    /// </summary>
    private int targetIdx;
    /// <summary>
    /// 当前关卡
    /// </summary>
    private int curGate;
    /// <summary>
    /// 最大关卡
    /// </summary>
    private int MaxGateNum;
    /// <summary>
    /// 个人最大关卡进度
    /// </summary>
    private int maxPassGate;
    /// <summary>
    /// 组队关卡进度
    /// </summary>
    private int maxTeamGate;
    /// <summary>
    /// 关卡索引对ID
    /// </summary>
    private Dictionary<uint, int> dict_IdIndex = new Dictionary<uint, int>();
    /// <summary>
    /// 位置集合
    /// </summary>
    private List<Vector3> ls_GatePos = new List<Vector3>();
    /// <summary>
    /// 中间的位置
    /// </summary>
    private Dictionary<int, List<Vector3>> dict_GatePos = new Dictionary<int, List<Vector3>>();
    /// <summary>
    /// 怪物集合
    /// </summary>
    private List<GameObject> ls_Monster = new List<GameObject>();
    /// <summary>
    /// 计数器
    /// </summary>
    private int firstCounter;
    /// <summary>
    /// firstCounter counts outstanding scene asset loads (backgrounds, gate menu, buttons) and
    /// secondCounter counts outstanding gate object loads (monsters, tombs, boss). Each load
    /// increments its counter before the request and decrements it in its callback through
    /// CheckFirstCounter or CheckSecondCounter. The chapter UI opens only when both are zero.
    /// </summary>
    private int secondCounter;
    /// <summary>
    /// 遮罩层
    /// </summary>
    private Transform mask;
    /// <summary>
    /// 背景
    /// </summary>
    private Transform bg;
    /// <summary>
    /// 怪物对应等级
    /// </summary>
    private int[] arr_monsterLv;
    /// <summary>
    /// 怪物对应typeid
    /// </summary>
    private int[] arr_monsterType;
    /// <summary>
    /// 坟头型号
    /// </summary>
    private string[] tombType;
    /// <summary>
    /// 初始化点击文件
    /// </summary>
    private GameObject poke;
    /// <summary>
    /// 关卡组
    /// </summary>
    private Transform[] arr_tsGate;
    /// <summary>
    /// 功能菜单
    /// </summary>
    private GameObject gateMenu;
    /// <summary>
    /// 挑战按钮
    /// </summary>
    private GameObject menuFight;
    /// <summary>
    /// 扫荡按钮
    /// </summary>
    private GameObject menuSweep;
    /// <summary>
    /// 挖宝
    /// </summary>
    private GameObject menuDig;
    /// <summary>
    /// 交谈
    /// </summary>
    private GameObject menuTalk;
    /// <summary>
    /// 查看关卡信息
    /// </summary>
    private GameObject menuInfo;

    /// <summary>
    /// Four attachment points taken from the gate menu's bones named "1" to "4". ShowGateCircle
    /// hangs the visible action buttons on them in list order, so the first button in the list goes
    /// on bones[0].
    /// </summary>
    private GameObject[] bones = new GameObject[4];
    /// <summary>
    /// 宝箱
    /// </summary>
    private GameObject treasure;
    /// <summary>
    /// 当前点击关卡
    /// </summary>
    private GameObject curClickGate;
    /// <summary>
    /// 遮罩层
    /// </summary>
    private Transform shield;
    /// <summary>
    /// 调用cd
    /// </summary>
    private float TotalTime;
    /// <summary>
    /// ui动画表示
    /// </summary>
    private bool IsShow;
    #endregion
    #region 方法
    /// <summary>
    /// Must run before InitAfterConfig. It sizes every per-gate array from the bossRoomGate config
    /// value, reads chapter and mode from the role's mapId, and loads the gate config, so the later
    /// placement code has data to read.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        // Besides sizing the arrays, MaxGateNum is the gate number that OnClickFight treats as the
        // boss room in team mode.
        MaxGateNum = Singleton<GameData>.Instance._ldb.getConfigInfo().bossRoomGate;
        arr_monsterLv = new int[MaxGateNum];
        arr_monsterType = new int[MaxGateNum];
        tombType = new string[MaxGateNum];
        arr_tsGate = new Transform[MaxGateNum];
        chapter = Singleton<GameData>.Instance._roleInfo.mapId.chapter;
        // mapId.flag stores the mode as a byte, and it is cast straight to GATE_MODE.
        gateMode = (GATE_MODE)Singleton<GameData>.Instance._roleInfo.mapId.flag;
        LoadConfig();
        // Registers CbTeamLeave, which drops a departing player's gate record from dict_IdIndex.
        tm.regObjectLeave(CbTeamLeave);
        //读取关卡
        for (int i = 0; i < arr_tsGate.Length; i++)
        {
            // Gate transforms are found by the names "gate1", "gate2" and so on. OnClickGate reads
            // the digit back out of the clicked object's name, and CheckMenuShow compares against
            // the same names, so renaming these children breaks gate selection.
            arr_tsGate[i] = transform.Find("gate" + (i + 1));
        }
        //获取
        shield = transform.Find("ShieldBg");
        bg = transform.Find("bg");
        mask = transform.Find("mask");
        // A release on the mask closes the gate menu: the mask, which parents the menu, is hidden
        // and the HUD panels moved by ShowUIAnim are slid back.
        re.RegisterUpEvent(mask.transform, mask.gameObject, (o) => {

            mask.gameObject.SetActive(false);
            HideUIAnim();
        });
        //UI层级往上移动
        UIRoot.list[0].GetComponent<UIPanel>().sortingOrder = 1;
        //指令绑定
        Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_gateSweep, CbSweepResult);
        // All three handlers are unregistered in Destroy for the same commands, so the scene does
        // not receive replies after teardown.
        Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_reqBossRoom, CbReqBossRoom);
        Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_itemCount, cbGetNewItem);

    }
    /// <summary>
    /// 初始化Spine资源
    /// </summary>
    private void InitSpine()
    {
        // Chapters 3 and 6 get one extra Spine layer. Its load is counted in firstCounter like the
        // others, so the chapter UI also waits for it.
        if (chapter == 3 || chapter == 6)
        {
            // 章节3、6额外的背景资源
            firstCounter++;
            Singleton<resLoad>.Instance.loadRes("Prefab/spine/ui/chapter/chapter_" + chapter + "_1", (Object _a) =>
            {
                GameObject go = Instantiate((GameObject)_a);
                go.transform.SetParent(bg, false);
                // A z of -13 places this extra layer at a smaller z than the background it is
                // parented under.
                go.transform.localPosition = new Vector3(0, 0, -13f);
                CheckFirstCounter();
            });


        }
        // Every load below follows the same pattern: increment firstCounter before the request and
        // decrement in the callback, so the counter reaches zero only after every callback has
        // run.
        firstCounter++;
        Singleton<resLoad>.Instance.loadRes("Prefab/spine/ui/chapter/chapter_" + chapter, (Object _a) =>
        {
            CheckFirstCounter();
            GameObject go = Instantiate((GameObject)_a);
            go.transform.SetParent(bg, false);

        });
        //初始化背景图片
        firstCounter++;
        Singleton<resLoad>.Instance.loadResAsync<Sprite>("Bigbg/gateBg/gate_" + chapter, null, (Sprite t, object q) =>
        {
            bg.GetComponent<SpriteRenderer>().sprite = t;
            CheckFirstCounter();
        });
        //初始化遮罩图片
        firstCounter++;
        Singleton<resLoad>.Instance.loadResAsync<Sprite>("Bigbg/shared/zhezhao", null, (Sprite t, object q) =>
        {
            mask.Find("bg").GetComponent<SpriteRenderer>().sprite = t;
            CheckFirstCounter();
        });
        //初始化当前关卡背景图
        firstCounter++;
        Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/gateBg/gate_" + chapter, null, (Sprite x, object p) =>
        {
            CheckFirstCounter();
            transform.Find("bg").GetComponent<SpriteRenderer>().sprite = x;
        });

        //初始化关卡功能按钮
        firstCounter++;
        // The gate menu supplies the four bones the buttons hang from. Its callback starts five
        // more loads of its own.
        Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/fight_menu/Gate_menu", null, (SpinePlugin gx, object gp) =>
        {
            // The decrement happens after the children are queued, so the counter cannot reach
            // zero before the nested button loads are counted.
            gateMenu = Instantiate(gx).gameObject;
            gateMenu.transform.parent = mask;
            for (int i = 0; i < 4; i++)
            {
                // Bone names are 1-based strings: index 0 takes bone "1" and index 3 takes bone
                // "4".
                bones[i] = gateMenu.GetComponent<SpinePlugin>().getBone((i + 1).ToString()).gameObject;
            }
            Common.COM.InitSpine(gateMenu);
            Common.COM.SetLayer(mask, "Default");
            Common.COM.SetOrder(gateMenu.transform, 1);
            // The mask stays hidden until a gate menu is requested; ShowGateCircle activates it
            // and the mask handler in Init hides it again.
            mask.gameObject.SetActive(false);
            // These nested loads increment firstCounter inside the Gate_menu callback, before that
            // callback's own decrement at its end, so the total cannot reach zero too early.
            firstCounter++;
            // Fight button. Its handler reports guide step "10002,5", the key that ShowGateCircle
            // registers for the whole menu, before starting the fight.
            Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/fight_menu/menu_fight", null, (SpinePlugin x, object p) =>
            {
                CheckFirstCounter();
                menuFight = Instantiate(x).gameObject;
                menuFight.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_1"));
                menuFight.transform.parent = bones[0].transform;
                Common.COM.InitSpine(menuFight);
                Common.COM.SetOrder(menuFight.transform, 2);
                menuFight.SetActive(false);
                re.RegisterUpEvent(menuFight.transform, null, o =>
                {
                    GuideMgr.Instance.SpineButtonClick("10002,5");
                    OnClickFight();
                });
            });
            firstCounter++;
            // Talk button. It is built and wired here but not parented to a bone; it only reaches
            // a bone if CheckMenuShow puts it in the list.
            Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/fight_menu/Menu_talk", null, (SpinePlugin x, object p) =>
            {
                CheckFirstCounter();
                menuTalk = Instantiate(x).gameObject;
                menuTalk.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_1"));
                Common.COM.InitSpine(menuTalk);
                Common.COM.SetOrder(menuTalk.transform, 2);
                menuTalk.SetActive(false);
                re.RegisterUpEvent(menuTalk.transform, null, o =>
                {
                    OnClickTalk();
                });
            });
            firstCounter++;
            // Dig button. CheckMenuShow adds it only on the gate that holds the chest.
            Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/fight_menu/menu_treasure", null, (SpinePlugin x, object p) =>
            {
                CheckFirstCounter();
                menuDig = Instantiate(x).gameObject;
                menuDig.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_1"));
                Common.COM.InitSpine(menuDig);
                Common.COM.SetOrder(menuDig.transform, 2);
                menuDig.SetActive(false);
                re.RegisterUpEvent(menuDig.transform, null, o =>
                {
                    OnClickDig();
                });
            });

            firstCounter++;
            // Sweep button. CheckMenuShow adds it only when sweeping is allowed for the clicked
            // gate.
            Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/fight_menu/menu_wipe", null, (SpinePlugin x, object p) =>
            {
                CheckFirstCounter();
                menuSweep = Instantiate(x).gameObject;
                menuSweep.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_1"));
                Common.COM.InitSpine(menuSweep);
                Common.COM.SetOrder(menuSweep.transform, 2);
                menuSweep.SetActive(false);
                re.RegisterUpEvent(menuSweep.transform, null, o =>
                {
                    OnClickSweep();
                });
            });
            //关卡信息按钮
            firstCounter++;
            // The info button is an NGUI prefab, not a Spine one, so it has its own UIPanel
            // sortingOrder and a 0.01 scale. ShowGateCircle tells it apart from the Spine buttons
            // by that UIPanel when it sets scales.
            Singleton<resLoad>.Instance.loadRes("Prefab/ui/gateInfo/Menu_Info", (Object x) =>
            {
                CheckFirstCounter();
                menuInfo = x as GameObject;
                menuInfo = Instantiate(menuInfo) as GameObject;
                menuInfo.transform.localScale = new Vector3(0.01f, 0.01f, 0);
                menuInfo.transform.localPosition = Vector3.zero;
                menuInfo.GetComponent<UIPanel>().sortingOrder = 2;
                menuInfo.SetActive(false);
                re.RegisterUpEvent(menuInfo.transform, null, o =>
                {
                    onClickInfo();
                });
            });
            CheckFirstCounter();
        });
    }
    /// <summary>
    /// 加载关卡配置文件
    /// </summary>
    private void LoadConfig()
    {
        // Gate config is keyed by the gate number as a string, "1" up to MaxGateNum. Key "0" holds
        // the chapter entry point, which SetSelfRole and CbTeamMove read.
        Dictionary<string, ldbDefine.CHAPACTER_INFO.gateInfo> config = Singleton<GameData>.Instance._ldb.getChapterConfigInfo(chapter);
        if (config == null)
        {
            // When the config is null, only a log line with the chapter number is written.
            Debug.Log((int)chapter);
        }
        // Both collections are cleared first because dict_GatePos.Add throws on a repeated key, so
        // running LoadConfig a second time would fail without the Clear.
        dict_GatePos.Clear();
        ls_GatePos.Clear();
        for (int i = 0; i < MaxGateNum; i++)
        {
            // The Dictionary indexer throws KeyNotFoundException if any gate number from 1 to
            // MaxGateNum has no entry.
            ldbDefine.CHAPACTER_INFO.gateInfo info = config[(i + 1).ToString()];
            tombType[i] = info.tombType;
            List<Vector3> pos = new List<Vector3>();
            // lsMoveTo is the waypoint path leading into this gate. CalcAndMove walks it forward
            // when moving up and in reverse when moving down. The Vector3 constructor with two
            // arguments leaves z at 0.
            info.lsMoveTo.ForEach(a =>
            {
                pos.Add(new Vector3((float)a.x, (float)a.y));
            });
            // ls_GatePos is 0-based, so gate 1 is at index 0, while dict_GatePos is keyed by the
            // 1-based gate number. Callers subtract 1 for the list and use the gate number
            // directly for the dictionary.
            ls_GatePos.Add(new Vector3((float)info.x, (float)info.y));
            dict_GatePos.Add(i + 1, pos);
            arr_monsterType[i] = info.monType;
            arr_monsterLv[i] = info.monLv;
        }
    }
    /// <summary>
    /// 加载完配置文件回调
    /// </summary>
    public void InitAfterConfig(Action cb)
    {
        InitSpine();
        InitGate();
        //初始化关卡位置
        InitTreasure();
        for (int i = 0; i < arr_tsGate.Length; i++)
        {
            Vector3 pos = ls_GatePos[i];
            // z is set equal to y so depth follows vertical position: a gate at y = -2 gets z =
            // -2, and one at y = 1 gets z = 1.
            arr_tsGate[i].localPosition = new Vector3(pos.x, pos.y, pos.y);
            if (i == 0)
            {
                // Only the first gate is registered with the guide, under "10002,4". The monster
                // and tomb click handlers report that same key.
                BtnGuideRegisterMgr.Instance.Register(arr_tsGate[i].gameObject, "10002,4");
            }
        }
        if (cb != null)
        {
            cb();
        }
    }
    /// <summary>
    /// 设置自己
    /// </summary>
    protected override void SetSelfRole()
    {
        //移动到对应关卡
        if (Singleton<GameData>.Instance._roleInfo.mapId.gate == 0)
        {
            // Gate 0 means the role has not yet stood on a gate, so it is placed at the chapter
            // entry point "0", with z set from y as for gates.
            Dictionary<string, ldbDefine.CHAPACTER_INFO.gateInfo> gateInfo = Singleton<GameData>.Instance._ldb.getChapterConfigInfo(chapter);
            selfRoleInfo.parent.transform.localPosition = new Vector3((float)gateInfo["0"].x, (float)gateInfo["0"].y, (float)gateInfo["0"].y);
            // Facing follows the sign of x. An entry point at x = -3 rotates the model 180 degrees
            // about y; x of 0 or more leaves it unrotated.
            selfRoleInfo.self.transform.localRotation = selfRoleInfo.parent.transform.localPosition.x < 0 ? Quaternion.Euler(0, 180, 0) : Quaternion.Euler(0, 0, 0);
        }
        else
        {
            // Otherwise the role stands beside its current gate. For gate 2 at (4, 1) it lands at
            // (3, 0.8, 0), one unit left and 0.2 down with z = y - 1. curClickGate is set as well,
            // so ShowGateInfo works before any new click.
            Vector3 pos = ls_GatePos[(int)Singleton<GameData>.Instance._roleInfo.mapId.gate - 1];
            selfRoleInfo.parent.transform.localPosition = new Vector3(pos.x - 1f, pos.y - 0.2f, pos.y - 1f);
            curClickGate = arr_tsGate[(int)Singleton<GameData>.Instance._roleInfo.mapId.gate - 1].gameObject;
        }
    }
    /// <summary>
    /// 初始化关卡
    /// </summary>
    private void InitGate()
    {

        // openGate is the highest cleared single-player gate. It is compared below against gate
        // numbers 1 to 6.
        maxPassGate = Singleton<GameData>.Instance._roleInfo.openGate;
        // When the team has no record for this chapter, maxTeamGate keeps its current value, which
        // is 0 on a fresh scene.
        if (Singleton<GameData>.Instance._roleInfo.teamInfo._dOpenChapter.ContainsKey(chapter))
        {
            maxTeamGate = Singleton<GameData>.Instance._roleInfo.teamInfo._dOpenChapter[chapter];
        }
        // The boss appears once all six gates are cleared. In single mode this needs the role's
        // furthest open chapter with maxPassGate at 6; in team mode it needs the team's progress
        // at 6.
        if ((gateMode == dataDefine.GATE_MODE.GATEMODEL_SINGLE && Singleton<GameData>.Instance._roleInfo.openChapter == chapter && maxPassGate == 6) ||
            (gateMode == dataDefine.GATE_MODE.GATEMODEL_MULTIPLE && maxTeamGate == 6))
        {
            InitBoss();
        }
        //初始化关卡
        for (int i = 0; i < 6; i++)
        {
            // Six gates are built, index 0 to 5. Gate i+1 shows a monster when it is beyond the
            // relevant progress and a flagged tomb otherwise.
            if (gateMode == dataDefine.GATE_MODE.GATEMODEL_SINGLE)
            {
                // Example with maxPassGate 3 on the open chapter: gates 1 to 3 become tombs and
                // gates 4 to 6 monsters. On any other chapter the first condition fails, so every
                // gate becomes a tomb.
                if (Singleton<GameData>.Instance._roleInfo.openChapter == chapter && (i + 1) > maxPassGate)
                {
                    //初始化怪物
                    InitMonster(i);
                }
                else
                {
                    //初始化坟
                    InitTomb(arr_tsGate[i], i, (GameObject tomb, int gateIdx) =>
                    {
                        // Each tomb gets a flag prefab hung on its root bone at 0.01 scale.
                        Singleton<resLoad>.Instance.loadRes("Prefab/ui/Chapter/gateFlag", (gateFlag) =>
                        {
                            GameObject flag = Instantiate(gateFlag) as GameObject;
                            flag.transform.SetParent(tomb.GetComponent<SpinePlugin>().getBone("root").transform);
                            flag.transform.localScale = Vector3.one * 0.01f;
                            // Each chapter has its own offset to fit the flag to that chapter's
                            // tomb art. Chapter numbers outside 1 to 6 keep whatever position
                            // SetParent left.
                            switch (chapter)
                            {
                                case 1:
                                    flag.transform.localPosition = new Vector3(-0.081f, 1.084f, 0f);
                                    break;
                                case 2:
                                    flag.transform.localPosition = new Vector3(-0.026f, 0.95f, 0f);
                                    break;
                                case 3:
                                    flag.transform.localPosition = new Vector3(0.046f, 0.97f, 0);
                                    break;
                                case 4:
                                    flag.transform.localPosition = new Vector3(0.013f, 0.892f, 0);
                                    break;
                                case 5:
                                    flag.transform.localPosition = new Vector3(0.015f, 0.922f, 0);
                                    break;
                                case 6:
                                    flag.transform.localPosition = new Vector3(0.125f, 0.95f, 0);
                                    break;
                            }
                            // The sprite names are the chapter number and the 1-based gate number;
                            // chapter 2, gate 5 shows sprites "2" and "5".
                            flag.transform.Find("gateFlag/chapter").GetComponent<UISprite>().spriteName = chapter.ToString();
                            flag.transform.Find("gateFlag/gate").GetComponent<UISprite>().spriteName = (gateIdx + 1).ToString();
                        });

                    });
                }
            }
            else if (gateMode == dataDefine.GATE_MODE.GATEMODEL_MULTIPLE)
            {
                // Team mode checks only maxTeamGate and has no open-chapter test. With maxTeamGate
                // 0, all six gates show monsters.
                if ((i + 1) > maxTeamGate)
                {
                    InitMonster(i);
                }
                else
                {
                    // Same flag placement as in single mode, using the team's progress.
                    InitTomb(arr_tsGate[i], i, (GameObject tomb, int gateIdx) =>
                    {
                        Singleton<resLoad>.Instance.loadRes("Prefab/ui/Chapter/gateFlag", (gateFlag) =>
                        {
                            GameObject flag = Instantiate(gateFlag) as GameObject;
                            flag.transform.SetParent(tomb.GetComponent<SpinePlugin>().getBone("root").transform);
                            flag.transform.localScale = Vector3.one * 0.01f;
                            switch (chapter)
                            {
                                case 1:
                                    flag.transform.localPosition = new Vector3(-0.081f, 1.084f, 0f);
                                    break;
                                case 2:
                                    flag.transform.localPosition = new Vector3(-0.026f, 0.95f, 0f);
                                    break;
                                case 3:
                                    flag.transform.localPosition = new Vector3(0.046f, 0.97f, 0);
                                    break;
                                case 4:
                                    flag.transform.localPosition = new Vector3(0.013f, 0.892f, 0);
                                    break;
                                case 5:
                                    flag.transform.localPosition = new Vector3(0.015f, 0.922f, 0);
                                    break;
                                case 6:
                                    flag.transform.localPosition = new Vector3(0.125f, 0.95f, 0);
                                    break;
                            }
                            flag.transform.Find("gateFlag/chapter").GetComponent<UISprite>().spriteName = chapter.ToString();
                            flag.transform.Find("gateFlag/gate").GetComponent<UISprite>().spriteName = (gateIdx + 1).ToString();
                        });
                    });
                }
            }
        }
    }
    /// <summary>
    /// 初始化怪物
    /// </summary>
    /// <param name="index"></param>
    private void InitMonster(int index)
    {
        // Counted in secondCounter. createObj is handed index as the object id, and the callback
        // reads it back as obj.id to choose the gate transform.
        secondCounter++;
        createObject create = new createObject();
        create.createObj((ushort)arr_monsterType[index], (uint)index, (createObject.OBJECT_INFO obj) =>
        {
            CheckSecondCounter();
            //设置名称
            GameObject nameLabel = new GameObject { name = "name" };
            GameObject lvLabel = new GameObject { name = "lv" };
            UILabel name = nameLabel.AddComponent<UILabel>();
            UILabel lv = lvLabel.AddComponent<UILabel>();
            name.trueTypeFont = Singleton<GameData>.Instance._font2;
            lv.trueTypeFont = Singleton<GameData>.Instance._font2;
            name.width = 50;
            name.height = 30;
            name.fontSize = 19;
            name.depth = 1;
            nameLabel.transform.parent = obj.sp.getBone("root").transform;
            nameLabel.transform.localScale = new Vector3(0.01666667f, 0.01666667f, 1);
            nameLabel.transform.SetAsFirstSibling();
            // The name sits 0.4 units left of centre and the level 0.4 units right, both at the
            // model height from GetHight divided by 100.
            nameLabel.transform.localPosition = new Vector3(-0.4f, obj.sp.GetHight() / 100, 0);
            name.text = Singleton<GameData>.Instance._ldb.getJobName((ushort)arr_monsterType[index]);
            lv.fontSize = 18;
            lv.width = 50;
            lv.height = 30;
            lv.depth = 1;
            lvLabel.transform.parent = obj.sp.getBone("root").transform;
            lvLabel.transform.localScale = new Vector3(0.01666667f, 0.01666667f, 1);
            lvLabel.transform.localPosition = new Vector3(0.4f, (float)obj.sp.GetHight() / 100, 0);
            lv.text = "Lv." + arr_monsterLv[index];
            name.effectStyle = UILabel.Effect.Outline8;
            lv.effectStyle = UILabel.Effect.Outline8;
            name.effectColor = new Color32(31, 31, 31, 255);
            lv.effectColor = new Color32(31, 31, 31, 255);
            // Label colour compares monster level with role level using a 5-level margin. For a
            // level 20 role, level 26 is red, level 14 is green, and 15 to 25 are yellow.
            if (arr_monsterLv[index] > Singleton<GameData>.Instance._roleInfo.lv + 5)
            {
                name.color = new Color32(255, 81, 50, 255);
                lv.color = new Color32(255, 81, 50, 255);
            }
            else if (arr_monsterLv[index] < Singleton<GameData>.Instance._roleInfo.lv - 5)
            {
                name.color = new Color32(54, 226, 0, 255);
                lv.color = new Color32(54, 226, 0, 255);
            }
            else
            {
                name.color = new Color32(255, 235, 4, 255);
                lv.color = new Color32(255, 235, 4, 255);
            }
            // obj.id is the index passed to createObj, so the monster lands on arr_tsGate[index].
            // SetAsFirstSibling makes it child 0, which ShowGateInfo, InitPoke and OnClickGate
            // read.
            obj.self.transform.SetParent(arr_tsGate[obj.id]);
            obj.self.transform.SetAsFirstSibling();
            obj.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "fun_1"));
            // The parent object is kept so that Destroy can remove each monster.
            ls_Monster.Add(obj.parent);
            obj.self.transform.localPosition = Vector3.zero;
            obj.self.transform.localScale = new Vector3(0.6f, 0.6f, 1);
            Common.COM.SetLayer(obj.self.transform, "Default");
            Common.COM.SetLayer(nameLabel.transform, "UI");
            Common.COM.SetLayer(lvLabel.transform, "UI");
            //添加碰撞盒
            GameObject o = obj.sp.getBone("root").gameObject;
            // The collider sits on the root bone: 2 wide, as tall as the model height divided by
            // 100, and centred 1 unit up, so clicks land on the body.
            BoxCollider bc = o.AddComponent<BoxCollider>();
            bc.size = new Vector2(2, (float)obj.sp.GetHight() / 100);
            bc.center = new Vector2(0, 1f);
            // The handler is given the object three levels above the root bone. OnClickGate uses
            // it as the gate: it parses the gate number from its name and later reads its children
            // and position, so that depth has to reach the gate transform.
            re.RegisterUpEvent(o.transform, o.transform.parent.parent.parent.gameObject, clicked =>
            {
                // Guide step "10002,4" is reported before the click is handled.
                GuideMgr.Instance.SpineButtonClick("10002,4");
                OnClickGate(clicked as GameObject);
            });
        });
    }
    /// <summary>
    /// 初始化boss
    /// </summary>
    private void InitBoss()
    {
        // The boss goes on arr_tsGate[6], the seventh gate slot. OnClickGate reads the 7 from that
        // slot's name and opens the boss menu directly.
        secondCounter++;
        Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/chapter/chapterBoss", null, (sp, p) =>
        {
            CheckSecondCounter();
            sp = Instantiate(sp);
            sp.transform.SetParent(arr_tsGate[6], false);
            sp.transform.SetAsFirstSibling();
            GameObject o = sp.getBone("root").gameObject;
            BoxCollider bc = o.AddComponent<BoxCollider>();
            // The boss collider is narrower than a monster's (1.2 wide) and centred higher, at
            // 1.8.
            bc.size = new Vector2(1.2f, (float)sp.GetHight() / 100);
            bc.center = new Vector2(0, 1.8f);
            re.RegisterUpEvent(o.transform, o.transform.parent.parent.parent.gameObject, clicked =>
            {
                OnClickGate(clicked as GameObject);
            });
        });
    }
    /// <summary>
    /// 初始化点击引导
    /// </summary>
    private void InitPoke()
    {
        // cb puts the pointer on the first child of the gate at 0-based index _gate, which is the
        // next uncleared gate: maxPassGate 3 points at arr_tsGate[3], gate 4.
        System.Action<int> cb = (_gate) =>
        {
            Singleton<resLoad>.Instance.loadRes("Prefab/spine/ui/guide/poke", (_a) =>
            {
                poke = Instantiate((GameObject)_a);
                // If that gate has no child, no pointer is attached.
                if (arr_tsGate[_gate].childCount > 0)
                {
                    Transform tsParent = arr_tsGate[_gate].GetChild(0).GetComponent<SpinePlugin>().getBone("root").transform;
                    poke.transform.SetParent(tsParent, false);
                    poke.transform.SetAsLastSibling();
                    poke.transform.localPosition = new Vector3(0f, 2.28f, 2f);
                    Common.COM.SetOrder(poke.transform, 1);
                }
            });
        };
        // Only single mode on the open chapter and team mode get a pointer; other single-player
        // chapters get none.
        if (chapter == Singleton<GameData>.Instance._roleInfo.openChapter && gateMode == dataDefine.GATE_MODE.GATEMODEL_SINGLE)
        {
            cb((int)maxPassGate);
        }
        else if (gateMode == dataDefine.GATE_MODE.GATEMODEL_MULTIPLE)
        {
            // This local hides the field of the same name and rereads the team's progress,
            // defaulting to 0 when the team has no record for the chapter.
            byte maxTeamGate = 0;
            if (Singleton<GameData>.Instance._roleInfo.teamInfo._dOpenChapter.ContainsKey(chapter))
            {
                maxTeamGate = Singleton<GameData>.Instance._roleInfo.teamInfo._dOpenChapter[chapter];
            }
            cb((int)maxTeamGate);
        }
    }
    /// <summary>
    /// 销毁Boss
    /// </summary>
    private void DestroyBoss()
    {
        if (arr_tsGate[6].GetChild(0) != null)
        {
            Destroy(arr_tsGate[6].GetChild(0));
        }
    }
    /// <summary>
    /// 初始化坟
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="gate">关卡索引</param>
    private void InitTomb(Transform parent, int gate, Action<GameObject, int> cb)
    {
        // Counted in secondCounter. The prefab path is built from the first entry of tombType.
        secondCounter++;
        Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/fight_menu/" + tombType[0], null, (sp, p) =>
        {
            CheckSecondCounter();
            sp = Instantiate(sp);
            // Two colliders are added: one on the tomb object and one on the root bone. The click
            // handler is attached to the root bone.
            sp.gameObject.AddComponent<BoxCollider>();
            sp.transform.parent = parent;
            sp.transform.SetAsFirstSibling();
            sp.transform.localPosition = Vector3.zero;
            sp.transform.localScale = Vector3.one;
            // The tomb plays anim_1 and then anim_2 under LOOPLAST.
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null, "anim_1", "anim_2"));
            Common.COM.SetLayer(sp.transform, "Default");
            GameObject o = sp.getBone("root").gameObject;
            BoxCollider bc = o.AddComponent<BoxCollider>();
            bc.center = new Vector2(0, 0.3f);
            re.RegisterUpEvent(o.transform, o.transform.parent.parent.parent.gameObject, clicked =>
            {
                GuideMgr.Instance.SpineButtonClick("10002,4");
                OnClickGate(clicked as GameObject);
            });
            // cb receives the new tomb and the gate index; InitGate uses it to attach the flag.
            if (cb != null)
            {
                cb(sp.gameObject, gate);
            }
        });
    }
    /// <summary>
    /// 初始化宝箱
    /// </summary>
    private void InitTreasure()
    {
        // getTreasureMap returns the 1-based gate holding the chest, or 0 for none. A value of 2
        // parents the chest to arr_tsGate[1].
        int pos = Singleton<GameData>.Instance._roleInfo.getTreasureMap(chapter);
        if (pos == 0)
        {
            Destroy(treasure);
        }
        else
        {
            // An existing chest is moved rather than loaded again. This keeps repeated calls from
            // dig results and item updates from creating a second chest.
            if (treasure == null)
            {
                Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/fight_menu/treasure", null, (x, p) =>
                {
                    x = Instantiate(x);
                    treasure = x.gameObject;
                    x.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "anim_1"));
                    x.transform.SetParent(arr_tsGate[pos - 1], false);
                    // SetAsLastSibling keeps the monster or tomb at child 0, where other code
                    // looks for it.
                    x.transform.SetAsLastSibling();
                    Common.COM.SetLayer(x.transform, "Default");
                    Common.COM.SetOrder(x.transform, 1);
                });
            }
            else
            {
                treasure.transform.SetParent(arr_tsGate[pos - 1], false);
                treasure.transform.SetAsLastSibling();
            }
        }
    }
    /// <summary>
    ///  点击关卡
    /// </summary>
    private void OnClickGate(GameObject go)
    {
        // Reads the single character after the first "e" in the name: "gate3" gives 3 and "gate7"
        // gives 7. Only one digit is read.
        string num = go.name.Substring(go.name.IndexOf("e") + 1, 1);
        targetIdx = int.Parse(num);
        // In single mode on the open chapter, a gate more than one past openGate is refused. With
        // openGate 2, gate 3 is allowed and gate 4 shows the message. Team mode applies the same
        // rule with maxTeamGate + 1.
        if (gateMode == dataDefine.GATE_MODE.GATEMODEL_SINGLE && chapter == Singleton<GameData>.Instance._roleInfo.openChapter && targetIdx > Singleton<GameData>.Instance._roleInfo.openGate + 1)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("请先通关前一关卡");
            return;
        }
        if (gateMode == dataDefine.GATE_MODE.GATEMODEL_MULTIPLE && targetIdx > maxTeamGate + 1)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("请先通关前一关卡");
            return;
        }
        // curGate is reloaded from the role's mapId, and that value decides whether a move is
        // needed.
        curGate = Singleton<GameData>.Instance._roleInfo.mapId.gate;
        if (curGate == targetIdx)
        {
            // Gate 7 is the boss slot and opens the menu directly. Other gates go through
            // ShowGateInfo, and only while the mask is hidden, so a second click does not replay
            // the reaction.
            if (targetIdx == 7)
            {
                ShowGateCircle();
            }
            else
            {
                if (!mask.gameObject.activeInHierarchy)
                {
                    ShowGateInfo();
                }
            }

        }
        else
        {
            // The shield blocks input from the move request until RoleMove finishes. It is lifted
            // in the move-complete callback, or when the moveTo is rejected.
            ShieldEvent(true);
            // The callback runs only after the server accepts the move.
            QueryToGate((byte)targetIdx, () =>
            {
                // Before switching gates, the previously clicked gate's monster goes back to its
                // fun_1 loop. Tombs, recognised by "tomb" in the child name, are left as they are.
                if (curClickGate != null)
                {
                    if (curClickGate.transform.childCount > 0 && curClickGate.transform.GetChild(0).name.IndexOf("tomb") == -1)
                    {
                        curClickGate.transform.GetChild(0).GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "fun_1"));
                    }
                }
                curClickGate = go;
                // RoleMove walks from curGate to targetIdx and updates curGate. The menu opens
                // when the walk ends.
                RoleMove(targetIdx, () =>
                {
                    ShieldEvent(false);
                    if (targetIdx == 7)
                    {
                        ShowGateCircle();
                    }
                    else
                    {
                        ShowGateInfo();
                    }
                });

            });
        }
    }
    /// <summary>
    /// 遭遇怪物的剧情
    /// </summary>
    /// <returns></returns>
    private bool MonsterPlot()
    {
        // Team mode never triggers a monster dialogue.
        if (gateMode == dataDefine.GATE_MODE.GATEMODEL_MULTIPLE)
        {
            return false;
        }
        Task.TaskEventArgs tea = new Task.TaskEventArgs();
        tea.type = Task.E_ConditionType.Chapter;
        // typeId puts the chapter in the high byte and the gate in the low byte: chapter 3, gate 5
        // gives 3*256+5 = 773.
        tea.typeId = (ushort)(chapter * 256 + targetIdx);
        List<ushort> lsarg = Singleton<GameData>.Instance._roleInfo.taskMgr.CheckIsTask(tea);
        for (int i = 0; i < lsarg.Count; i++)
        {
            ldbDefine.TASKNPC_SAY eve = Singleton<GameData>.Instance._ldb.getTaskNpcSay(lsarg[i]);
            // The first task whose dialogue has unfinished lines shows the monster talk and
            // returns true, so ShowGateCircle skips the menu. Closing the talk then starts the
            // fight.
            if (eve.lsNotDoneSay.Count > 0)
            {
                new npcSay_button().showMonsterSay((ushort)tea.typeId, null, null, (x, y) =>
                {
                    Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_NPCTALK);
                    OnClickFight();
                });
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 点击挑战
    /// </summary>
    private void OnClickFight()
    {
        // TotalTime is a cooldown that the Timer started for boss-room requests writes into. While
        // it is above zero, fighting is refused.
        if (TotalTime > 0)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("操作频繁," + TotalTime + "秒之后才能点");
            return;
        }
        // Strength is checked against the current mapId before any request goes out.
        MAPID mapId = Singleton<GameData>.Instance._roleInfo.mapId;
        if (!Singleton<GameData>.Instance._roleInfo.CheckStrength(mapId))
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox(ERROR.STRENGTH_NOT_ENOUGH);
            return;
        }
        if (gateMode == dataDefine.GATE_MODE.GATEMODEL_SINGLE)
        {
            // Single mode enters the fight right away with singleTeamInfo.
            sendPack.IntoGateFight(mapId.mapId, Singleton<GameData>.Instance._roleInfo.singleTeamInfo, true);
        }
        else if (gateMode == dataDefine.GATE_MODE.GATEMODEL_MULTIPLE)
        {
            // In team mode only the leader, whose teamId equals their playerid, may start; other
            // members get a message.
            if (Singleton<GameData>.Instance._roleInfo.teamInfo.teamId == Singleton<GameData>.Instance._roleInfo.playerid)
            {
                // At the last gate, where curGate equals MaxGateNum, the leader requests a boss
                // room. The reply arrives in CbReqBossRoom.
                if (curGate == MaxGateNum)
                {
                    sendPack.reqIntoBossRoom(mapId.mapId, true);
                    //开启cd
                    new Timer(5, 0, 1, 0, time =>
                    {
                        // Each Timer tick writes the time value it passes into TotalTime.
                        TotalTime = time;
                    });
                }
                else
                {
                    //检测是不是队长

                    if (Singleton<GameData>.Instance._roleInfo.teamInfo.teamId == Singleton<GameData>.Instance._roleInfo.playerid)
                    {
                        // Below the last gate, the team wait dialog opens. Its confirm closes the
                        // gate info panel and sends the team fight request.
                        Singleton<uiMainControl>.Instance.showTeamWait(() =>
                        {
                            Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_GATEINFO);
                            sendPack.IntoGateFight(mapId.mapId, Singleton<GameData>.Instance._roleInfo.teamInfo, true);
                        });
                    }
                }
            }
            else
            {
                DDOLSingleton<UI_MsgBox>.Instance.NewBox("只有队长才能选择关卡");
            }

        }



    }
    /// <summary>
    /// 点击挖宝
    /// </summary>
    private void OnClickDig()
    {
        // Looks up the chapter's treasure-map item by type id; that item's slot is sent with the
        // use request.
        ushort typeId = Singleton<GameData>.Instance.getTreasureTypeIdByChapter(chapter);
        itemInfo it = Singleton<GameData>.Instance._roleInfo.getItemByTypeId(typeId);
        mask.gameObject.SetActive(false);
        // The mask is hidden before the request. The reply handler refreshes the chest through
        // InitTreasure and then branches on the effect returned by fn_0x35_0x39.
        sendPack.UseTreasureMap(it.slot, true, (s, p, d) =>
        {
            E_TREASURE_EFFECT type = d.fn_0x35_0x39(p, s);
            HideUIAnim();
            InitTreasure();
            switch (type)
            {
                case E_TREASURE_EFFECT.TYPE1:
                case E_TREASURE_EFFECT.TYPE2:
                case E_TREASURE_EFFECT.TYPE3:
                case E_TREASURE_EFFECT.TYPE4:
                case E_TREASURE_EFFECT.TYPE5:
                case E_TREASURE_EFFECT.TYPE6:
                    // The animation name is the effect's integer value plus one, as a string.
                    string aniName = ((int)type + 1).ToString();
                    // The dig animation plays above the role, and the wabaoduihua dialogue opens
                    // when it ends. If the prefab or its SpinePlugin is missing, the dialogue
                    // opens at once.
                    Singleton<resLoad>.Instance.loadRes("Prefab/spine/ui/wabao/z_wabao", (Object go) =>
                    {
                        if (go != null)
                        {
                            GameObject prefab = Instantiate(go) as GameObject;

                            SpinePlugin sp = prefab.GetComponent<SpinePlugin>();
                            if (sp != null)
                            {

                                sp.transform.SetParent(selfRoleInfo.parent.transform);
                                sp.transform.localScale = Vector3.one;
                               
                                // The position scales with the role height: a height of 300 puts
                                // the animation at (1.5, 2).
                                sp.transform.localPosition = new Vector3(selfRoleInfo.sp.GetHight()/200,selfRoleInfo.sp.GetHight() / 150, 0);
                                sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (_s) =>
                                {
                                    wabaoduihua(type);
                                    Destroy(sp.gameObject);
                                }, aniName));
                            }
                            else
                            {
                                wabaoduihua(type);
                            }
                        }
                        else
                        {
                            wabaoduihua(type);
                        }
                    });
                    break;
                case E_TREASURE_EFFECT.TYPE7:
                    DDOLSingleton<UI_MsgBox>.Instance.NewBox("你把当前关卡的BOSS惊醒了");
                    break;
                case E_TREASURE_EFFECT.TYPE8:
                    DDOLSingleton<UI_MsgBox>.Instance.NewBox("你在挖宝时被怪物发现了,进入战斗");
                    break;
                case E_TREASURE_EFFECT.TYPE9:
                    // TYPE9 shows a role-state popup with state zd and a 0.4 shake, plus a
                    // floating icon above the role.
                    Singleton<resLoad>.Instance.loadRes("Prefab/ui/RoleState/UI_RoleState", (Object obj) =>
                    {
                        GameObject go = Instantiate(obj) as GameObject;

                        UI_RoleState uis = go.GetComponent<UI_RoleState>();
                        if (uis != null)
                        {
                            UI_RoleState.RoleStateStruct data = new UI_RoleState.RoleStateStruct();
                            uis.transform.SetParent(UIRoot.list[0].transform);
                            uis.transform.localScale = Vector3.one;
                            uis.transform.localPosition = Vector3.zero;
                            data._state = UI_RoleState.state.zd;
                            data.ShakeTime = 0.4f;
                            uis.Init(data);
                        }
                        else
                        {
                            Destroy(go);
                        }
                    });
                    Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/fight/zdsz", null, (Texture t, object _go) =>
                    {
                        if (t != null)
                        {
                            // The second texture is requested only after the first has arrived, so
                            // both are available when the icon is built.
                            Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/fight/zd1", null, (Texture t2, object _go2) =>
                            {
                                GameObject go = new GameObject();
                                UIPanel uip = go.AddComponent<UIPanel>();
                                // The sortingOrder is one above the role's, so the icon draws over
                                // the role.
                                uip.sortingOrder = selfRoleInfo.sp.GetSortingOrder() + 1;
                                go.name = "zd";

                                GameObject zd = new GameObject();
                                GameObject tz = new GameObject();

                                UITexture thisT = tz.AddComponent<UITexture>();
                                thisT.mainTexture = t2;
                                zd.transform.SetParent(go.transform);

                                tz.transform.SetParent(go.transform);
                                tz.transform.localPosition = new Vector3(35, 0, 0);

                                tz.GetComponent<UIWidget>().width = 50;
                                tz.GetComponent<UIWidget>().height = 50;


                                UITexture thisI = zd.AddComponent<UITexture>();
                                thisI.mainTexture = t;
                                zd.GetComponent<UIWidget>().width = 87;
                                zd.GetComponent<UIWidget>().height = 60;
                                go.layer = 0;
                                go.transform.SetParent(selfRoleInfo.parent.transform);
                                Vector3 v = Vector3.zero ;
                                v.y += selfRoleInfo.sp.GetHight() / 300;
                                // The offset scales with the role height: a height of 300 gives
                                // (-1.5, 1).
                                v.x -= selfRoleInfo.sp.GetHight() / 200;
                                go.transform.localPosition = v;
                                go.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

                                Vector3 pos = go.transform.localPosition;
                                // The icon rises 2 units over 2 seconds while scaling to 0.016 in
                                // 0.5 seconds. After the scale finishes it colour-tweens for 0.5
                                // seconds and is then destroyed.
                                TweenPosition.Begin(go, 2, new Vector3(pos.x, pos.y + 2, pos.z));
                                TweenScale ts = TweenScale.Begin(go, 0.5f, new Vector3(0.016f, 0.016f, 0.016f));
                                ts.onFinished.Add(new EventDelegate(() =>
                                {
                                    TweenColor tc = TweenColor.Begin(go, 0.5f, new Color(255, 255, 255, 0));
                                    tc.onFinished.Add(new EventDelegate(() =>
                                    {
                                        Destroy(go);
                                    }));
                                }));
                            }); ;
                        }
                    });
                    break;
                case E_TREASURE_EFFECT.TYPE10:
                    // TYPE10 plays an orb animation on its own UI panel at sorting order and depth
                    // 100.
                    Singleton<resLoad>.Instance.loadRes("Prefab/spine/ui/orb", (Object go) =>
                    {
                        if (go != null)
                        {
                            GameObject prefab = Instantiate(go) as GameObject;

                            SpinePlugin sp = prefab.GetComponent<SpinePlugin>();
                            sp.SetSortOrder(100);
                            if (sp != null)
                            {
                                GameObject panel = new GameObject();
                                panel.name = "panel";
                                UIPanel uip = panel.AddComponent<UIPanel>();
                                uip.sortingOrder = 100;
                                uip.depth = 100;
                                GameObject col = new GameObject();
                                BoxCollider bc = col.AddComponent<BoxCollider>();
                                col.AddComponent<UIWidget>();
                                // A 12000 by 3000 collider under the panel takes input until the
                                // animation ends and the panel is destroyed.
                                bc.size = new Vector3(12000, 3000, 10);
                                col.transform.SetParent(panel.transform);
                                sp.transform.SetParent(panel.transform);
                                panel.transform.SetParent(UIRoot.list[0].transform);
                                panel.gameObject.layer = 5;
                                panel.transform.localPosition = Vector3.zero;
                                panel.transform.localScale = Vector3.one;
                                sp.gameObject.layer = 5;
                                sp.transform.localScale = Vector3.one*100;
                                sp.transform.localPosition = Vector3.zero;
                                sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (animName) =>
                                {
                                    Destroy(panel);
                                }, "anim_1"));
                            }
                        }
                    });
                    break;
            }
        });
    }

    void wabaoduihua(E_TREASURE_EFFECT eff)
    {
        // Fallback line for effects that have no case below.
        string say = "我屮艸芔茻，挖到什么鬼？？？？";
        switch (eff)
        {
            case E_TREASURE_EFFECT.TYPE1:
                say = "好像挖到了什么金属...";
                break;
            case E_TREASURE_EFFECT.TYPE2:
                say = "这个东西好像可以拿给张铁匠看看...";
                break;
            case E_TREASURE_EFFECT.TYPE3:
                say = "这似乎是某个怪的东西...";
                break;
            case E_TREASURE_EFFECT.TYPE4:
                say = "一本残破的书掉在了地上...";
                break;
            case E_TREASURE_EFFECT.TYPE5:
                say = "一个闪闪发光的物品从土里滚了出来...";
                break;
            case E_TREASURE_EFFECT.TYPE6:
                say = "好像是个有生命的东西...";
                break;
            case E_TREASURE_EFFECT.TYPE10:
                say = "挖到了妖怪遗留下的钱袋...";
                break;
        }
        // Opens the NPC talk panel with the player as speaker, using the job's type id as npcId
        // and the role's name. A background click closes it.
        Singleton<uiMgr>.Instance.showUi<UI_NPCTalk_Panel>(uiDefine.UI_TYPE.UI_NPCTALK, (_baseUi ui) =>
        {
            UI_NPCTalk_Panel.NpcTalkStruct nts = new UI_NPCTalk_Panel.NpcTalkStruct();
            nts.BackGroundClickFunc = () =>
            {
                Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_NPCTALK);
            };
            UI_NPCTalk_Panel.NpcIdSay nis = new UI_NPCTalk_Panel.NpcIdSay();
            nts.ButtonInfoList = new List<string>();
            nis.npcId = Singleton<GameData>.Instance.JobToTypeId(Singleton<GameData>.Instance._roleInfo.job);
            nis.npcName = Singleton<GameData>.Instance._roleInfo.name;
            nis.npcSay = say;
            nts.NpcIdSayList = new List<UI_NPCTalk_Panel.NpcIdSay>();
            nts.NpcIdSayList.Add(nis);
            ui.initData(nts);
        }
            );
    }

    /// <summary>
    /// 点击对话
    /// </summary>
    private void OnClickTalk()
    {
        // Only writes a log line.
        Debug.Log("talk");
    }
    /// <summary>
    /// 点击扫荡
    /// </summary>
    private void OnClickSweep()
    {
        // Sweeping needs the same strength check as fighting. It then hides the menu and HUD and
        // sends the request; the rewards come back through CbSweepResult.
        if (!Singleton<GameData>.Instance._roleInfo.CheckStrength(Singleton<GameData>.Instance._roleInfo.mapId))
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox(ERROR.STRENGTH_NOT_ENOUGH);
            return;
        }
        mask.gameObject.SetActive(false);
        HideUIAnim();
        sendPack.GateSweep(Singleton<GameData>.Instance._roleInfo.mapId.mapId, true);
    }
    /// <summary>
    /// 点击查看关卡信息
    /// </summary>
    private void onClickInfo()
    {
        // Opens the gate info panel for the current mapId. Its fight callback goes through
        // OnClickFight, so the same cooldown and checks apply.
        Singleton<uiMgr>.Instance.showUi<UI_gateInfo_Panel>(uiDefine.UI_TYPE.UI_GATEINFO, (_baseUi ui) =>
        {
            UI_gateInfo_Panel.GATEINFO_DATA data = new UI_gateInfo_Panel.GATEINFO_DATA();
            data.mapid = Singleton<GameData>.Instance._roleInfo.mapId;
            data.cb = () =>
            {
                OnClickFight();
            };
            data.close = () =>
            {
                Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_GATEINFO);
            };
            ui.initData(data);
        }
            );
    }
    /// <summary>
    /// 显示boss圈
    /// </summary>
    private void ShowBossCircle()
    {

    }
    /// <summary>
    /// 显示关卡信息界面
    /// </summary>
    public void ShowGateInfo()
    {
        // Works on child 0 of curClickGate, which is the monster or tomb. If that child is
        // inactive, nothing opens.
        if (curClickGate.transform.GetChild(0).gameObject.activeInHierarchy)
        {
            if (curClickGate.transform.GetChild(0).name.IndexOf("tomb") != -1)
            {
                ShowGateCircle();
            }
            else
            {
                // A monster first plays fun_2 and then idle. The callback opens the menu when
                // fun_2 finishes, so the menu appears after the reaction.
                curClickGate.transform.GetChild(0).GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (n) =>
                {
                    if (n == "fun_2")
                    {
                        ShowGateCircle();
                    }
                }, "fun_2", "idle"));
            }
        }
    }
    /// <summary>
    /// 显示关卡功能图标
    /// </summary>
    private void ShowGateCircle()
    {
        // A pending monster dialogue takes precedence over the menu.
        if (MonsterPlot())
        {
            return;
        }
        ShowUIAnim();
        mask.gameObject.SetActive(true);
        // The menu is placed 0.59 above the clicked gate, at z -1.
        gateMenu.transform.localPosition = new Vector3(curClickGate.transform.localPosition.x, curClickGate.transform.localPosition.y + 0.59f, -1);
        BtnGuideRegisterMgr.Instance.Register(gateMenu, "10002,5");
        List<GameObject> l_obj = CheckMenuShow();
        // curGate - 1 selects the gate's monster type for the portrait shown on the info button.
        setInfoIcon(arr_monsterType[curGate - 1]);
        // Old buttons are hidden and detached from every bone before the new set is attached, so a
        // button left out this time does not stay visible.
        for (int i = 0; i < bones.Length; i++)
        {
            if (bones[i].transform.childCount > 0)
            {
                bones[i].transform.GetChild(0).gameObject.SetActive(false);
                bones[i].transform.DetachChildren();
            }
        }
        l_obj.ForEach(obj =>
        {
            obj.SetActive(true);
            // Each button takes the bone at its list index; with fight, dig and info they use
            // bones 0, 1 and 2.
            obj.transform.SetParent(bones[l_obj.IndexOf(obj)].transform, false);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
            // Each used bone is scaled to 0.01. NGUI buttons, which carry a UIPanel, get another
            // 0.01 on themselves, while Spine buttons stay at 1.
            obj.transform.parent.localScale = new Vector3(0.01f, 0.01f, 0);
            if (obj.GetComponent<UIPanel>() == null)
            {
                obj.transform.localScale = new Vector3(1, 1, 0);
            }
            else
            {
                obj.transform.localScale = new Vector3(0.01f, 0.01f, 0);
            }

        });
        //播放对应动画
        switch (l_obj.Count)
        {
            // The menu animation anim_N matches the button count N, from 1 to 4.
            case 1:
                gateMenu.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, "anim_1"));
                break;
            case 2:
                gateMenu.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, "anim_2"));
                break;
            case 3:
                gateMenu.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, "anim_3"));
                break;
            case 4:
                gateMenu.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, "anim_4"));
                break;
        }
    }
    /// <summary>
    /// 判断关卡小图标显示
    /// </summary>
    private List<GameObject> CheckMenuShow()
    {
        // treasureGate is the 1-based gate with the chest, or 0 when there is none.
        int treasureGate = Singleton<GameData>.Instance._roleInfo.getTreasureMap(chapter);

        bool showTalk = false;
        // Dig shows when the clicked gate's name is "gate" plus the chest gate. With no chest,
        // "gate0" matches no gate name.
        bool showDig = curClickGate.name == "gate" + treasureGate;
        bool showSweep = Singleton<GameData>.Instance._roleInfo.checkCanSweep();
        // In single mode on the open chapter, a target beyond maxPassGate turns sweeping off; team
        // mode turns it off in every case.
        if (gateMode == dataDefine.GATE_MODE.GATEMODEL_SINGLE)
        {
            if (Singleton<GameData>.Instance._roleInfo.openChapter == chapter && targetIdx > maxPassGate)
            {
                showSweep = false;
            }
        }
        else//多人副本
        {
            showSweep = false;
        }

        // The order fight, talk, dig, info, sweep decides which bone each button gets. Fight and
        // info are added every time.
        List<GameObject> l_obj = new List<GameObject>();
        l_obj.Add(menuFight);
        if (showTalk)
        {
            l_obj.Add(menuTalk);
        }
        if (showDig)
        {
            l_obj.Add(menuDig);
        }
        l_obj.Add(menuInfo);
        if (showSweep)
        {
            l_obj.Add(menuSweep);
        }
        return l_obj;
    }
    /// <summary>
    /// 移动索引
    /// </summary>
    protected override void CbTeamMove(createObject.OBJECT_INFO info, MAPID mapId, Action cb)
    {
        //检测角色在这关是没有的
        int curGate;
        // dict_IdIndex holds the last gate seen for each other player's object id. An unknown id
        // counts as gate 0 and is placed directly instead of walked.
        if (!dict_IdIndex.ContainsKey(info.id))
        {
            curGate = 0;
            dict_IdIndex.Add(info.id, (int)mapId.gate);
        }
        else
        {
            curGate = dict_IdIndex[info.id];
            dict_IdIndex[info.id] = (int)mapId.gate;
        }
        if (curGate == 0)
        {
            // A player at gate 0 goes to the chapter entry point.
            if (mapId.gate == 0)
            {
                Dictionary<string, ldbDefine.CHAPACTER_INFO.gateInfo> gateInfo = Singleton<GameData>.Instance._ldb.getChapterConfigInfo(chapter);
                info.parent.transform.localPosition = new Vector3((float)gateInfo["0"].x, (float)gateInfo["0"].y, (float)gateInfo["0"].y);
            }
            else
            {
                //多人关卡偏移量设定
                int offset = 0;
                List<teamInfo.pInfo> lsInfo = Singleton<GameData>.Instance._roleInfo.teamInfo.lsPlayerInfo;
                // The offset is the 1-based position in the team list, which spreads players
                // vertically: the member at index 1 gets offset 2, so +0.2 in y. A player not in
                // the list gets 0.
                for (int i = 0; i < lsInfo.Count; i++)
                {
                    if (lsInfo[i].objId == info.id)
                    {
                        offset = i + 1;
                    }
                }
                info.parent.transform.localPosition = new Vector3(ls_GatePos[(int)mapId.gate - 1].x, ls_GatePos[(int)mapId.gate - 1].y + offset * 0.1f, ls_GatePos[(int)mapId.gate - 1].y);
            }

            if (cb != null)
            {
                cb();
            }
        }
        else
        {
            // A known player walks from their last gate along the same path the local role would
            // take, with the final point shifted by their offset.
            List<Vector3> l_pos = CalcAndMove(curGate, (int)mapId.gate);
            int offset = 0;
            List<teamInfo.pInfo> lsInfo = Singleton<GameData>.Instance._roleInfo.teamInfo.lsPlayerInfo;
            for (int i = 0; i < lsInfo.Count; i++)
            {
                if (lsInfo[i].objId == info.id)
                {
                    offset = i + 1;
                }
            }
            if (l_pos.Count > 0)
            {
                l_pos[l_pos.Count - 1] = new Vector3(l_pos[l_pos.Count - 1].x, l_pos[l_pos.Count - 1].y + offset * 0.1f, l_pos[l_pos.Count - 1].z);
            }
            // Team members move at 3f, while the local role moves at 5f in RoleMove.
            MoveMgr.Move(info.parent.transform, l_pos, info.sp, () =>
            {

                if (cb != null)
                {
                    cb();
                }
            }, 3f, false);
        }



    }
    /// <summary>
    /// 玩家离开
    /// </summary>
    private void CbTeamLeave(createObject.OBJECT_INFO info, Action cb)
    {
        // Removing the id means a player who comes back is placed directly on their next move.
        dict_IdIndex.Remove(info.id);
    }
    /// <summary>
    /// 扫荡关卡回调
    /// </summary>
    private void CbSweepResult(object[] param)
    {
        // Parameter layout: three uint amounts, then a list of item counts. Each non-zero amount
        // is appended as an entry with a fixed type id before display.
        uint tsxp = (uint)param[0];
        uint gold = (uint)param[1];
        uint bindg = (uint)param[2];
        List<itemCount> lsItem = param[3] as List<itemCount>;
        itemCount exp = new itemCount();
        exp.typeId = 11097;
        // Each amount is cast to Int16 to fit itemCount.count.
        exp.count = (Int16)tsxp;
        itemCount glod = new itemCount();
        glod.typeId = 11192;
        glod.count = (Int16)gold;
        itemCount bindGlod = new itemCount();
        bindGlod.typeId = 22222;
        bindGlod.count = (Int16)bindg;
        if (tsxp > 0)
        {
            lsItem.Add(exp);
        }
        if (gold > 0)
        {
            lsItem.Add(glod);
        }
        if (bindg > 0)
        {
            lsItem.Add(bindGlod);
        }
        // The sweep animation plays first and the item popup follows. If the prefab is missing,
        // the popup appears at once.
        Singleton<resLoad>.Instance.loadRes("Prefab/spine/ui/swepGate", (Object go) =>
        {
            if (go == null)
            {
                Singleton<UI_ItemPlusMgr>.Instance.NewPlus(lsItem);
                return;
            }
            GameObject anim = Instantiate(go) as GameObject;
            SpinePlugin sp = anim.GetComponent<SpinePlugin>();
            sp.transform.localPosition = new Vector3(0, -20f, 0);
            sp.SetSortOrder(100);

            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (s) =>
            {
                Singleton<UI_ItemPlusMgr>.Instance.NewPlus(lsItem);
                Destroy(anim);
            }, "anim_1"));
        }
        );


    }
    /// <summary>
    /// 挑战BOSS回调
    /// </summary>
    private void CbReqBossRoom(object[] objs)
    {
        // Layout: objs[0] says whether entry is allowed, objs[1] is the waiting count, and objs[2]
        // is a team id.
        bool canEnter = (bool)objs[0];
        if (canEnter)
        {
            uint TeamID = (uint)objs[2];
            // A team id of 0 opens the boss wait panel with the role's data and callbacks to
            // cancel (which sends cancelBossRoom), refresh the count, or switch to the team wait
            // dialog.
            if (TeamID == 0)
            {
                Singleton<uiMgr>.Instance.showUi<UI_BossWait_Panel>(uiDefine.UI_TYPE.UI_BOSSWAIT, (_baseUi ui) =>
                {
                    UI_BossWait_Panel.BossWaitStruct bws = new UI_BossWait_Panel.BossWaitStruct();
                    bws.roleLv = (ushort)Singleton<GameData>.Instance._roleInfo.lv;
                    bws.roleName = Singleton<GameData>.Instance._roleInfo.name;
                    bws.roleTypeID = Singleton<GameData>.Instance.JobToTypeId(Singleton<GameData>.Instance._roleInfo.job);
                    bws.roleID = Singleton<GameData>.Instance._roleInfo.playerid;
                    bws.curWaitPeople = (ushort)objs[1];
                    bws.cancelWait = () =>
                    {
                        sendPack.cancelBossRoom(Singleton<GameData>.Instance._roleInfo.mapId.mapId, true);
                        Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_BOSSWAIT);
                    };
                    bws.showChapter = () =>
                    {
                    };
                    bws.requestNum = () =>
                    {
                        sendPack.GetBossRoomNum(false);
                    };
                    bws.showTeamWait = () =>
                    {
                        Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_BOSSWAIT);
                        Singleton<uiMainControl>.Instance.showTeamWait(null);
                    };
                    ui.initData(bws);
                });
            }
            else
            {
                Singleton<uiMainControl>.Instance.showTeamWait(null);
            }
        }
        else
        {
            // A refused entry shows the full message.
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("人数满了");
        }
    }
    /// <summary>
    /// 获得新物品
    /// </summary>
    private void cbGetNewItem(object[] objs)
    {
        itemInfo it = (itemInfo)objs[0];
        // Items of type itITEM2 trigger InitTreasure, so the chest follows the role's treasure map
        // state.
        if (it.iType == ITEMTYPE.itITEM2)
        {
            InitTreasure();
        }
    }
    #endregion
    #region 工具
    /// <summary>
    /// 角色移动
    /// </summary>
    /// <param name="tar">目标点</param>
    /// <param name="cb"></param>
    private void RoleMove(int tar, Action cb)
    {
        // The old gate is saved before curGate is overwritten, because the path runs from the old
        // gate to the new one.
        int cur = curGate;
        curGate = tar;
        MoveMgr.Move(selfRoleInfo.parent.transform, CalcAndMove(cur, tar), selfRoleInfo.sp, () =>
        {
            selfRoleInfo.parent.transform.localPosition = new Vector3(selfRoleInfo.parent.transform.localPosition.x, selfRoleInfo.parent.transform.localPosition.y, selfRoleInfo.parent.transform.localPosition.z);
            if (cb != null)
            {
                cb();
            }
        }, 5f, false);
    }
    /// <summary>
    /// 计算移动走点序列
    /// </summary>
    private List<Vector3> CalcAndMove(int cur, int tar)
    {
        // Forward, it joins the waypoints of each gate from cur+1 to tar. Backward, it joins the
        // reversed waypoints of gates cur down to tar+1. In both cases it then adds the standing
        // point beside tar.
        List<Vector3> move = new List<Vector3>();
        // Example forward, cur 2 to tar 4: dict_GatePos[3] and then dict_GatePos[4], each in
        // stored order.
        if (cur < tar)
        {
            for (int i = cur + 1; i <= tar; i++)
            {
                if (dict_GatePos.ContainsKey(i))
                {
                    List<Vector3> pos = dict_GatePos[i];
                    move.AddRange(pos);
                }
            }
        }
        else if (cur > tar)
        {
            // Example backward, cur 4 to tar 2: gate 4 reversed, then gate 3 reversed. Gate 2 adds
            // nothing because i equals tar, and the standing point of gate 2 follows.
            for (int i = cur; i >= tar; i--)
            {
                List<Vector3> pos = new List<Vector3>();
                if (dict_GatePos.ContainsKey(i))
                {
                    List<Vector3> posList = dict_GatePos[i];


                    if (i > tar)
                    {
                        for (int j = posList.Count - 1; j >= 0; j--)
                        {
                            pos.Add(posList[j]);
                        }
                    }
                    move.AddRange(pos);
                }
            }
        }
        else
        {
            // Staying on the same gate gives an empty path with no standing point.
            return move;
        }
        // The standing point is one unit left of and 0.2 below the gate, with z from ls_GatePos,
        // which is 0.
        move.Add(new Vector3(ls_GatePos[tar - 1].x - 1f, ls_GatePos[tar - 1].y - 0.2f, ls_GatePos[tar - 1].z));
        return move;
    }
    /// <summary>
    /// 切换关卡
    /// </summary>
    /// <param name="tarGate"></param>
    public void QueryToGate(byte tarGate, Action cb)
    {
        // Sends moveTo with the target gate written into mapId. cb runs only when fn_0x35_0x01
        // accepts the reply.
        MAPID mapId = Singleton<GameData>.Instance._roleInfo.mapId;
        mapId.gate = tarGate;
        sendPack.moveTo(mapId.mapId, false, false, (s, p, d) =>
        {
            if (!d.fn_0x35_0x01(p, s))
            {
                ShieldEvent(false);
                return;
            }
            cb();
        });
    }
    /// <summary>
    /// 遮罩事件
    /// </summary>
    private void ShieldEvent(bool IsShield)
    {
        // The shield object is shown to block gate clicks during a move and hidden when the move
        // ends.
        shield.gameObject.SetActive(IsShield);
    }
    /// <summary>
    /// 检测第一次
    /// </summary>
    private void CheckFirstCounter()
    {
        // Decrements first. The UI opens only when both counters are zero, whichever of the two
        // checks runs last.
        firstCounter--;
        if (firstCounter == 0)
        {
            if (secondCounter == 0)
            {
                MoveMgr.ShowFindWayAni(false, () => { });
                ShowChapterUI();
            }
        }
    }
    /// <summary>
    /// 检测第二次
    /// </summary>
    private void CheckSecondCounter()
    {
        // Same rule as CheckFirstCounter, applied to gate object loads.
        secondCounter--;
        if (firstCounter == 0)
        {
            if (secondCounter == 0)
            {
                MoveMgr.ShowFindWayAni(false, () => { });
                ShowChapterUI();
            }
        }
    }
    /// <summary>
    /// 显示章节的界面
    /// </summary>
    private void ShowChapterUI()
    {
        InitPoke();
        // Both counters jump to 100 so that later decrements stay far from zero and do not reopen
        // the chapter UI; Destroy resets them to 0.
        firstCounter = secondCounter = 100;
        // Shows the main UI. Its callback opens the chapter intro panel with the progress it
        // receives, and closing that panel also hides the click effect.
        Singleton<uiMainControl>.Instance.showUiMain(null, null, chapter, (structDefine.chapterProgress progress, UI_Main _uiMain) =>
        {
            Singleton<uiMgr>.Instance.showUi<UI_IntoChapter_Panel>(uiDefine.UI_TYPE.UI_INTOCHAPTER, (_baseUi ui) =>
            {
                UI_IntoChapter_Panel.ChapterStruct _ui = new UI_IntoChapter_Panel.ChapterStruct();
                _ui.progress = progress;
                _ui.CloseUI = () =>
                {
                    Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_INTOCHAPTER);
                    _uiMain.hideClickEf();
                };
                ui.initData(_ui);
            }
                );
        });
        Singleton<uiMgr>.Instance.showUi<UI_Chapter>(uiDefine.UI_TYPE.UI_CHAPTER, (_baseUi ui) =>
        {
            UI_Chapter.Chapter_DATA data = new UI_Chapter.Chapter_DATA();
            data.gateMode = gateMode;
            data.chapterIdx = chapter;
            data.openChapterIdx = Singleton<GameData>.Instance._roleInfo.openChapter;
            data.curVit = Singleton<GameData>.Instance._roleInfo.strength;
            data.totalVit = Singleton<GameData>.Instance.getSelfMaxFatigue();
            data.VitRetime = Singleton<GameData>.Instance._roleInfo.fatigueUpdateTime;
            data.cb_ReturnClick = () =>
            {

                Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () =>
                {
                    // Returning goes to the world map in the same gate mode.
                    cg_worldMap cgMap = DDOLSingleton<changeScreen>.Instance.change<cg_worldMap>("worldMap", null);
                    cgMap.setMode(data.gateMode);
                }
                );
            };
            data.cb_MapClick = (index) =>
            {
                // A map click clears the current chapter's monster bundles and requests gate 0 of
                // the chosen chapter in the same mode. The scene reloads only after the server
                // accepts.
                Singleton<bundleMgr>.Instance.ClearMonsterBundler(Singleton<GameData>.Instance._roleInfo.mapId.chapter.ToString());
                MAPID newMapId = new MAPID();
                newMapId.chapter = (byte)index;
                newMapId.gate = 0;
                newMapId.isWorld = 0;
                newMapId.flag = (byte)data.gateMode;

                sendPack.moveTo(newMapId.mapId, true, true, (s, p, d) =>
                {
                    if (!d.fn_0x35_0x01(p, s))
                    {
                        return;
                    }
                    Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () =>
                    {
                        DDOLSingleton<changeScreen>.Instance.change<cg_chapterScene>("chapterScene", null);
                    }
                );
                });
            };
            data.cb_BuyVit = () =>
            {
                Singleton<uiMgr>.Instance.showUi<UI_BuyVit_Panel>(uiDefine.UI_TYPE.UI_BUYVIT, (_baseUi ui2) =>
                {
                    UI_BuyVit_Panel.BuyVitStruct BV = new UI_BuyVit_Panel.BuyVitStruct();
                    BV.Buy = () =>
                    {
                        // Sends the buy-strength request.
                        sendPack.BuyStrengh(true);
                    };
                    ui2.initData(BV);
                });
            };
            ui.initData(data);
        }
            );
        Singleton<uiMainControl>.Instance.showChat();
    }
    /// <summary>
    ///设置头像逻辑
    /// </summary>
    private void setInfoIcon(int typeId)
    {
        // A typeId of 0 leaves the current icon unchanged.
        if (typeId == 0)
        {
            return;
        }
        Singleton<resLoad>.Instance.loadResAsync<Texture>(@"Icon/head/fight_" + typeId, null, (Texture x, object i) =>
        {
            menuInfo.transform.Find("Icon").GetComponent<UITexture>().mainTexture = x;
        });
    }
    /// <summary>
    /// 显示动画
    /// </summary>
    void ShowUIAnim()
    {
        // IsShow pairs ShowUIAnim with HideUIAnim, so each slide runs once per open and close.
        if (UIRoot.list.Count > 0 && !IsShow)
        {
            IsShow = true;
            // The panels are found by their clone names under the first UIRoot.
            Transform UI_Main = UIRoot.list[0].transform.Find("UI_Main_Panel(Clone)/Down");
            Transform UI_Chapter = UIRoot.list[0].transform.Find("UI_Chapter(Clone)/Expend");
            Transform UI_Chapter2 = UIRoot.list[0].transform.Find("UI_Chapter(Clone)/Shortcut");
            Transform chat = UIRoot.list[0].transform.Find("UI_Chat_Small(Clone)");

            // Slides the HUD 200 units out of the way in 0.3 seconds: main bar from -329 to -529,
            // chapter top from 0 to 200, shortcut from -303 to -503, chat from 0 to -200.
            // HideUIAnim moves them back to the first values.
            TweenPosition.Begin(UI_Main.gameObject, 0.3f, new Vector3(UI_Main.localPosition.x, -529, 0));
            TweenPosition.Begin(UI_Chapter.gameObject, 0.3f, new Vector3(0, 200, 0));
            TweenPosition.Begin(UI_Chapter2.gameObject, 0.3f, new Vector3(585, -503, 0));
            TweenPosition.Begin(chat.gameObject, 0.3f, new Vector3(0, -200, 0));
        }
    }
    /// <summary>
    /// 隐藏动画
    /// </summary>
    void HideUIAnim()
    {
        if (UIRoot.list.Count > 0 && IsShow)
        {
            IsShow = false;
            Transform UI_Main = UIRoot.list[0].transform.Find("UI_Main_Panel(Clone)/Down");
            Transform UI_Chapter = UIRoot.list[0].transform.Find("UI_Chapter(Clone)/Expend");
            Transform UI_Chapter2 = UIRoot.list[0].transform.Find("UI_Chapter(Clone)/Shortcut");
            Transform chat = UIRoot.list[0].transform.Find("UI_Chat_Small(Clone)");
            TweenPosition.Begin(UI_Main.gameObject, 0.3f, new Vector3(UI_Main.localPosition.x, -329, 0));
            TweenPosition.Begin(UI_Chapter.gameObject, 0.3f, new Vector3(0, 0, 0));
            TweenPosition.Begin(UI_Chapter2.gameObject, 0.3f, new Vector3(585, -303, 0));
            TweenPosition.Begin(chat.gameObject, 0.3f, new Vector3(0, 0, 0));
        }
    }
    /// <summary>
    /// 析构
    /// </summary>
    protected override void Destroy()
    {
        // Teardown after the base: unregisters the three commands from Init, destroys the monsters
        // and the role, and resets counters and references.
        base.Destroy();
        //注销指令响应
        Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_gateSweep, CbSweepResult);
        Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_reqBossRoom, CbReqBossRoom);
        Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_itemCount, cbGetNewItem);

        for (int i = 0; i < ls_Monster.Count; i++)
        {
            Destroy(ls_Monster[i]);
        }
        Destroy(selfRoleInfo.self);
        firstCounter = secondCounter = 0;
        ls_Monster.Clear();
        // Menu, chest and pointer references are cleared so that nothing keeps pointing at objects
        // from this scene.
        gateMenu = null;
        menuFight = null;
        menuSweep = null;
        menuDig = null;
        menuTalk = null;
        menuInfo = null;
        treasure = null;
        poke = null;
    }
    #endregion
}
