/*
 * Drives a world boss panel that shows the player's rank, damage, remaining attempts and the boss
 * health bar, along with three damage-threshold reward boxes, a ranking list, and buttons to
 * challenge or claim the rank reward. Awake caches child objects and wires click and press
 * handlers. initRes loads textures and Spine prefabs asynchronously and reports completion only
 * once the boxes and the boss animation exist. initData reads the activity time window and the
 * reward table, then SetData fills the view from GameData's worldBossInfo. onShow registers three
 * network callbacks and requests the attack ranking, whose reply builds rows through SetRank;
 * onHide unregisters them and clears those rows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using structDefine;

public class UI_Boss_Panel : _baseUi
{
    /// <summary>
    /// Reward box roots. initRes gives each one a Spine child named "box", which SetData and
    /// cbGetWorldBossBox look up by that name and setSortOrder reaches as child 0.
    /// </summary>
    Transform box1;
    Transform box2;
    Transform box3;
    Transform challenge;
    Transform rankAward;
    Transform bossAni;
    UITexture bossBlood;
    /// <summary>
    /// Template row that SetRank clones once per ranking entry into rankGrid.
    /// </summary>
    GameObject cloneObj;
    GameObject rankGrid;
    UILabel countValue;
    UILabel mineRank;
    UILabel mineHram;
    /// <summary>
    /// Start and end of the activity, set in initData; only their hours, minutes and seconds are
    /// ever compared. If no activity entry matched, both stay at default(DateTime), whose time of
    /// day is 00:00:00.
    /// </summary>
    System.DateTime _Begintime;
    System.DateTime _Endtime;
    GameObject Popup;
    /// <summary>
    /// Reward items per box, keyed by the strings "1", "2" and "3" that AwardOnPress derives from
    /// the box object's name.
    /// </summary>
    Dictionary<string, List<structDefine.itemCount>> dic;
    /// <summary>
    /// Ranking from the last cbWorldBossAttackRank reply; null until the first reply arrives.
    /// </summary>
    List<rankStruct> lrs;
    void Awake()
    {
        box1 = this.transform.Find("Boss/Box1");
        box2 = this.transform.Find("Boss/Box2");
        box3 = this.transform.Find("Boss/Box3");
        bossAni = transform.Find("Boss/BossAnim");
        challenge = this.transform.Find("Btn_Challenge");
        rankAward = this.transform.Find("MineRank/Btn");
        countValue = this.transform.Find("Head/CountValue").GetComponent<UILabel>();
        mineRank = this.transform.Find("MineRank/Rank").GetComponent<UILabel>();
        mineHram = this.transform.Find("MineRank/Harm").GetComponent<UILabel>();
        cloneObj = this.transform.Find("Rank/obj").gameObject;
        rankGrid = this.transform.Find("Rank/Grid").gameObject;
        Popup = this.transform.Find("Popup").gameObject;
        bossBlood = this.transform.Find("Boss/BossBlood/Fore").GetComponent<UITexture>();

        UIEventListener.Get(this.transform.Find("Close/BG")).SetHande(Close);

        // The byte passed with each click handler arrives in GetAward as obj[0] and selects which
        // box is checked and claimed. The same three boxes also get onPress, so holding one shows
        // its reward popup.
        UIEventListener.Get(box1).SetHande(GetAward, (byte)1);
        UIEventListener.Get(box2).SetHande(GetAward, (byte)2);
        UIEventListener.Get(box3).SetHande(GetAward, (byte)3);
        UIEventListener.Get(box1).onPress = AwardOnPress;
        UIEventListener.Get(box2).onPress = AwardOnPress;
        UIEventListener.Get(box3).onPress = AwardOnPress;
        UIEventListener.Get(rankAward).SetHande(GetMinAward);
        UIEventListener.Get(challenge).SetHande(Challenge);
        UIEventListener.Get(this.transform.Find("Head/Rule")).SetHande(RuleClick);
    }

    public override void initData(object data)
    {
        // Reward table for the box popups, read before SetData so AwardOnPress can look it up.
        dic = Common.Singleton<GameData>.Instance._ldb.getFightBossRewards();
        List<ldbDefine.ActivityInfo> lai = Common.Singleton<GameData>.Instance._ldb.getActivitys;
        for (int i = 0; i < lai.Count; i++)
        {
            // Only the entry with this exact name is used. If several entries match, the last
            // one's time wins; if none match, the label keeps its previous text and the window
            // stays at midnight.
            if (lai[i].name == "Boss战")
            {
                transform.Find("Head/TimeLab").GetComponent<UILabel>().text = lai[i].time;
                // The time text is split on '-', and each half is parsed with Convert.ToDateTime.
                // A text without '-' yields a one-element array, so reading s[1] throws
                // IndexOutOfRangeException before SetData runs.
                string[] s = lai[i].time.Split('-');
                _Begintime = Convert.ToDateTime(s[0]);
                _Endtime = Convert.ToDateTime(s[1]);
            }
        }
        // SetData compares the clock against _Endtime, so it must run after the window is parsed.
        SetData();
    }
    void SetData()
    {
        // Ranks of 101 and above share one "outside top 100" label. For example, rank 101 shows
        // that label, while rank 5 shows "第5名".
        if (Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.rank >= 101)
        {
            mineRank.text = "100名以外";
        }
        else
        {
            mineRank.text = "第" + Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.rank + "名";
        }
        mineHram.text = Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.attackVal.ToString();
        // Remaining attempts are the configured total minus fights used. For example, with
        // bossCount 5 and fightCount 2 the label shows 3.
        countValue.text = (Common.Singleton<GameData>.Instance._ldb.getConfigInfo().bossCount - Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.fightCount).ToString();

        // The Obj overlay on the rank reward button is shown only when the rank reward is already
        // received.
        if (Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.isReceived)
        {
            rankAward.Find("Obj").gameObject.SetActive(true);
        }
        else
        {
            rankAward.Find("Obj").gameObject.SetActive(false);
        }


        // Each box follows the same rule: anim_5 when its claimed flag is set, anim_2 when
        // bossLoseHp has reached that box's threshold, and anim_1 otherwise. GetAward applies the
        // same two tests before sending a claim.
        if (Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.isBox1)
        {
            box1.Find("box").GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(
                SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string s) => { }, "anim_5"));
        }
        else
        {
            if (Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.bossLoseHp >= Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.level1NeedHp)
            {
                box1.Find("box").GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(
                SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string s) => { }, "anim_2"));
            }
            else
            {
                box1.Find("box").GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(
                SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string s) => { }, "anim_1"));
            }

        }
        if (Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.isBox2)
        {
            box2.Find("box").GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(
                SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string s) => { }, "anim_5"));
        }
        else
        {
            if (Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.bossLoseHp >= Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.level2NeedHp)
            {
                box2.Find("box").GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(
                SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string s) => { }, "anim_2"));
            }
            else
            {
                box2.Find("box").GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(
                SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string s) => { }, "anim_1"));
            }
            
        }
        if (Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.isBox3)
        {
            box3.Find("box").GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(
                SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string s) => { }, "anim_5"));
        }
        else
        {
            if (Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.bossLoseHp >= Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.level3NeedHp)
            {
                box3.Find("box").GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(
                SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string s) => { }, "anim_2"));
            }
            else
            {
                box3.Find("box").GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(
                SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string s) => { }, "anim_1"));
            }
            
        }
        // The fill is the share of health left. For example, bossLoseHp 250 of bossHp 1000 gives 1
        // - 0.25 = 0.75. At zero loss the bar is set to full without dividing.
        if (Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.bossLoseHp != 0)
        {
            bossBlood.fillAmount = 1 - ((float)Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.bossLoseHp / (float)Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.bossHp);
        }
        else
        {
            bossBlood.fillAmount = 1;
        }
        // The current time comes from Common.COM's timestamp, and the date is dropped. With an end
        // of 13:00:00, a time of 13:00:01 compares as 1 and shows the Obj overlay on the challenge
        // button, while exactly 13:00:00 compares as 0 and hides it.
        System.DateTime d1 = Common.COM.ConvertTimeToDateTime(Common.COM.getTimeStamp());
        System.TimeSpan t1 = new TimeSpan(d1.Hour, d1.Minute, d1.Second);
        System.TimeSpan t2 = new TimeSpan(_Endtime.Hour, _Endtime.Minute, _Endtime.Second);

        int result = TimeSpan.Compare(t1, t2);
        if (result > 0)
        {
            challenge.Find("Obj").gameObject.SetActive(true);
        }
        else
        {
            challenge.Find("Obj").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 排行
    /// </summary>
    void SetRank()
    {
        // With no ranking, or an empty one, the grid is left as it is.
        if (lrs == null)
            return;
        if (lrs.Count == 0)
            return;
        for (short i = 0; i < lrs.Count; i++)
        {
            // Each entry adds a new row; rows from earlier calls are removed only in onHide.
            GameObject go = NGUITools.AddChild(rankGrid, cloneObj);
            go.name = i.ToString();
            string s1 = lrs[i].rank + "." + lrs[i].playName;
            string s2 = "伤害 " + lrs[i].hram;
            // The current player's row is found by name match. It is coloured differently and also
            // overwrites the rank and damage labels that SetData filled from worldBossInfo.
            if (lrs[i].playName == Common.Singleton<GameData>.Instance._roleInfo.name)
            {
                // NGUI reads a leading [rrggbb] as the label's text colour.
                s1 = "[1bd624]" + s1;
                s2 = "[16b9c2]" + s2;
                mineRank.text = "第" + lrs[i].rank + "名";
                mineHram.text = lrs[i].hram.ToString();
            }else
            {

                s1 = "[e9d5ca]" + s1;
                s2 = "[f04d0c]" + s2;
            }
            go.transform.Find("Name").GetComponent<UILabel>().text = s1;
            go.transform.Find("Harm").GetComponent<UILabel>().text = s2;
            go.gameObject.SetActive(true);
        }
        // Lays the new rows out in the grid's arrangement.
        rankGrid.GetComponent<UIGrid>().Reposition();
    }
    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        // The texture loads below only assign images when they arrive, and cb_finished does not
        // wait for them.
        setFont(this.transform);
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/boss/di", null, (Texture t, object go) =>
        {
            transform.Find("BG").GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas a, object go) =>
        {
            UISprite sp = transform.Find("Close").GetComponent<UISprite>();
            sp.atlas = a;
            sp.spriteName = "jjc_bx";

            UISprite sp1 = transform.Find("Close/BG").GetComponent<UISprite>();
            sp1.atlas = a;
            sp1.spriteName = "ditu_fhjt";
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/boss/sjbs_gz", null, (Texture t, object go) =>
        {
            transform.Find("Head/Rule").GetComponent<UITexture>().mainTexture = t;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/boss/sjbs_aj2", null, (Texture t, object go) =>
        {
            transform.Find("MineRank/Btn").GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/boss/sjbs_ylq", null, (Texture t, object go) =>
        {
            transform.Find("MineRank/Btn/Obj").GetComponent<UITexture>().mainTexture = t;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/boss/sjbs_aj", null, (Texture t, object go) =>
        {
            transform.Find("Btn_Challenge").GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/boss/sjbs_yjs", null, (Texture t, object go) =>
        {
            transform.Find("Btn_Challenge/Obj").GetComponent<UITexture>().mainTexture = t;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/boss/sjbs_xt1", null, (Texture t, object go) =>
        {
            transform.Find("Boss/BossBlood").GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/boss/sjbs_xt2", null, (Texture t, object go) =>
        {
            transform.Find("Boss/BossBlood/Fore").GetComponent<UITexture>().mainTexture = t;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, (Texture t, object go) =>
        {
            Popup.transform.Find("Mask").GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang2", null, (Texture t, object _go2) =>
        {
            Popup.transform.Find("Item/Fram").GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/chapterDes/jl_jlk", null, (Texture t, object go) =>
        {
            transform.Find("Popup/BG").GetComponent<UITexture>().mainTexture = t;
        });

        // cb_finished is called only inside the nested boss load, so the panel counts as ready
        // only after all three box animations and the boss exist. setSortOrder depends on those
        // children.
        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/Level_rewards", null, (SpinePlugin prefab, object go) =>
        {
            // The first instance goes under box1 and is named "box", which is the name SetData and
            // cbGetWorldBossBox search for.
            SpinePlugin item = GameObject.Instantiate(prefab);
            item.gameObject.name = "box";
            item.transform.SetParent(box1);
            item.transform.localPosition = new Vector3(-79f, 0f);
            item.transform.localScale = Vector3.one * 30f;
            item.SetSkin("x_1");
            item.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string anim) => { }, "anim_1"));

            // Box2 and box3 get copies of box1's instance through NGUITools.AddChild. They are
            // then re-skinned and have their position and scale set again, so each box ends up
            // with its own skin.
            GameObject _item = NGUITools.AddChild(box2.gameObject, item.gameObject);
            SpinePlugin _s = _item.GetComponent<SpinePlugin>();
            _s.gameObject.name = "box";
            _s.SetSkin("x_2");
            _s.transform.localPosition = new Vector3(-79f, 0f);
            _s.transform.localScale = Vector3.one * 30f;
            _s.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string anim) => { }, "anim_1"));

            GameObject _item1 = NGUITools.AddChild(box3.gameObject, item.gameObject);
            SpinePlugin _s1 = _item1.GetComponent<SpinePlugin>();
            _s1.gameObject.name = "box";
            _s1.SetSkin("x_3");
            _s1.transform.localPosition = new Vector3(-79f, 0f);
            _s1.transform.localScale = Vector3.one * 30f;
            _s1.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string anim) => { }, "anim_1"));

            // The boss prefab path is built from the bossId in worldBossInfo.
            Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/object/" + Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.bossId, null, (SpinePlugin rs, object rgo) =>
            {
                SpinePlugin bossItem = GameObject.Instantiate(rs);
                bossItem.gameObject.name = "Boss";
                bossItem.transform.SetParent(bossAni);
                // Layer 5 is Unity's built-in UI layer.
                bossItem.gameObject.layer = 5;
                bossItem.transform.localPosition = Vector3.zero;
                bossItem.transform.localScale = Vector3.one * 100;
                bossItem.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string anim) => { }, "idle"));
                cb_finished(this);
            });
        });
    }
    public override void onHide()
    {
        // These three unregistrations mirror the registrations in onShow.
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_getWorldBossBox, cbGetWorldBossBox);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_getWorldBossRank, cbGetWorldBossRank);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.gd_WorldBossattackRank, cbWorldBossAttackRank);
        // Unity's Destroy takes effect at the end of the frame, so childCount does not shrink
        // during this loop and every row is reached. Without this cleanup, the next onShow's
        // ranking reply would add a second set of rows.
        for (int i = 0; i < rankGrid.transform.childCount; i++)
        {
            Destroy(rankGrid.transform.GetChild(i).gameObject);
        }
    }
    public override void onShow()
    {
        // The handlers are registered before the request is sent, so they are in place to handle
        // the ranking reply.
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_getWorldBossBox, cbGetWorldBossBox);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_getWorldBossRank, cbGetWorldBossRank);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.gd_WorldBossattackRank, cbWorldBossAttackRank);

        sendPack.GetWorldBossAttackRank();
    }
    public override void setSortOrder(int sortOrder)
    {
        // The ranking list draws one step above the panel, and the popup draws five steps above it
        // so it sits on top.
        UIPanel p = transform.GetComponent<UIPanel>();
        p.sortingOrder = sortOrder;
        p.depth = sortOrder;
        UIPanel p1 = transform.Find("Rank").GetComponent<UIPanel>();
        p1.sortingOrder = sortOrder + 1;
        p1.depth = sortOrder + 1;
        UIPanel p2 = Popup.GetComponent<UIPanel>();
        p2.sortingOrder = sortOrder + 5;
        p2.depth = sortOrder + 5;

        // Child 0 of each box and of bossAni must be the Spine object added in initRes. The boxes
        // get offsets 1 to 3, and the boss shares offset 3 with box3.
        box1.GetChild(0).GetComponent<SpinePlugin>().SetSortOrder(sortOrder + 1);
        box2.GetChild(0).GetComponent<SpinePlugin>().SetSortOrder(sortOrder + 2);
        box3.GetChild(0).GetComponent<SpinePlugin>().SetSortOrder(sortOrder + 3);
    
        bossAni.GetChild(0).GetComponent<SpinePlugin>().SetSortOrder(sortOrder+3);
    }

    void Close(GameObject go, params object[] obj)
    {
        // Closing goes through uiMgr, which presumably triggers onHide.
        Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_BOSS);
    }
    void Challenge(GameObject go, params object[] obj)
    {
        // The weekday comes from DateTime.Now on the device, and DayOfWeek.ToString gives English
        // day names. The time window below uses the Common.COM timestamp instead.
        string cur = DateTime.Now.DayOfWeek.ToString();

        switch (cur)
        {
            case "Saturday":
            case "Sunday":
                {
                    //星期天和星期六打烊
                    Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("活动只在工作日开放");
                    return;
                }
        }
        System.DateTime d1 = Common.COM.ConvertTimeToDateTime(Common.COM.getTimeStamp());
        System.TimeSpan t0 = new TimeSpan(d1.Hour, d1.Minute, d1.Second);
        System.TimeSpan t1 = new TimeSpan(_Begintime.Hour, _Begintime.Minute, _Begintime.Second);
        System.TimeSpan t2 = new TimeSpan(_Endtime.Hour, _Endtime.Minute, _Endtime.Second);

        // The start is inclusive and the end exclusive. With 12:00:00 to 13:00:00, both 12:00:00
        // and 12:59:59 pass, while 13:00:00 fails.
        int result1 = TimeSpan.Compare(t0, t1);
        int result2 = TimeSpan.Compare(t0, t2);
        if (result1 >= 0 && result2 < 0)
        {
            // A teamId of 0 is treated as having no team, and the fight request is not sent.
            if (Common.Singleton<GameData>.Instance._roleInfo.teamInfo.teamId == 0)
            {
                Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("一个人前往还是太危险了");
                return;
            }
            else
            {
                // Every team member must have a bossCount above zero. The first member found at
                // zero or below stops the request.
                for (int i = 0; i < Common.Singleton<GameData>.Instance._roleInfo.teamInfo.lsPlayerInfo.Count; i++)
                {
                    if (Common.Singleton<GameData>.Instance._roleInfo.teamInfo.lsPlayerInfo[i].bossCount <= 0)
                    {
                        Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("队伍中有人次数已尽");
                        return;
                    }
                }
            }
            sendPack.worldBossFight();
        }
        else
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("活动时间已过");
            sendPack.worldBossFight();
        }
    }
    void GetAward(GameObject go, params object[] obj)
    {
        // The byte set for this box in Awake is passed along unchanged.
        byte i = (byte)obj[0];
        switch (i)
        {
            case 1:
                // These checks repeat the rules SetData uses for the box animations, so a box
                // showing anim_2 is the one that passes them.
                if (Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.isBox1)
                {
                    Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("您已领取这个宝箱");
                    return;
                }
                if (Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.bossLoseHp < Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.level1NeedHp)
                {
                    Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("还没有达到条件");
                    return;
                }
                break;
            case 2:
                if (Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.isBox2)
                {
                    Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("您已领取这个宝箱");
                    return;
                }
                if (Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.bossLoseHp < Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.level2NeedHp)
                {
                    Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("还没有达到条件");
                    return;
                }
                break;
            case 3:
                if (Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.isBox3)
                {
                    Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("您已领取这个宝箱");
                    return;
                }
                if (Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.bossLoseHp < Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.level3NeedHp)
                {
                    Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("还没有达到条件");
                    return;
                }
                break;
        }
        // The box's animation changes only when cbGetWorldBossBox reports success.
        sendPack.getWorldBossBox(i);
    }
    void GetMinAward(GameObject go, params object[] obj)
    {
        // This uses the same end-time comparison as SetData, so the overlay on the challenge
        // button and this gate agree. Claiming opens one second after the end time of day.
        System.DateTime d1 = Common.COM.ConvertTimeToDateTime(Common.COM.getTimeStamp());
        System.TimeSpan t1 = new TimeSpan(d1.Hour, d1.Minute, d1.Second);
        System.TimeSpan t2 = new TimeSpan(_Endtime.Hour, _Endtime.Minute, _Endtime.Second);
        int result = TimeSpan.Compare(t1, t2);
        if (result > 0)
        {
            // A claim is sent only when the player has dealt damage and has not yet received the
            // reward.
            if (Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.attackVal > 0)
            {
                if (!Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo.isReceived)
                    sendPack.getWorldBossRank();
                else
                    Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("您已经领取过该奖品喽！");
            }
            else
            {
                Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("您当前无伤害！");
            }
        }
        else
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("活动还没结束呢！");
        }
    }

    void AwardOnPress(GameObject go, bool flag)
    {
        // The box object's name is mapped to the dic key; any other name keeps "0".
        string s = "0";
        switch (go.name)
        {
            case "Box1":
                s = "1";
                break;
            case "Box2":
                s = "2";
                break;
            case "Box3":
                s = "3";
                break;
        }
        // NGUI calls onPress with true when the press starts and with false when it is released.
        if (flag)
        {
            // A box with no reward entry shows no popup.
            if (!dic.ContainsKey(s))
                return;
            List<structDefine.itemCount> lic = dic[s];

            GameObject gridItem = Popup.transform.Find("Item").gameObject;
            GameObject grid = Popup.transform.Find("Grid").gameObject;
            for (int j = 0; j < lic.Count; j++)
            {
                GameObject _item = NGUITools.AddChild(grid, gridItem);
                _item.name = j.ToString();
                _item.SetActive(true);
                // _item is passed as the state object, so each callback sets the texture on its
                // own row even though the loop has moved on.
                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + lic[j].typeId, _item,
                    (Texture t, object _go2) =>
                    {
                        GameObject item = (GameObject)_go2;
                        item.GetComponent<UITexture>().mainTexture = t;
                    });
                UILabel itemNum = _item.transform.Find("Num").GetComponent<UILabel>();
                itemNum.text = lic[j].count.ToString();
                UILabel itemName = _item.transform.Find("Name").GetComponent<UILabel>();
                itemName.text = Common.Singleton<GameData>.Instance._ldb.getItemDes(lic[j].typeId).itemName;
            }
            UIGrid g = grid.GetComponent<UIGrid>();
            g.Reposition();
            // Besides the immediate Reposition, repositionNow makes the grid lay out again on its
            // next update.
            g.repositionNow = true;
            Popup.gameObject.SetActive(true);
        }
        else
        {
            // Releasing destroys the popup's item rows, so the next press does not stack a second
            // set.
            Transform grid = Popup.transform.Find("Grid");
            for (int i = 0; i < grid.childCount; i++)
            {
                Destroy(grid.GetChild(i).gameObject);
            }
            Popup.gameObject.SetActive(false);
        }
    }
    void RuleClick(GameObject go, params object[] obj)
    {
        // The rules panel is told which rule set to show through initData once it opens.
        Common.Singleton<uiMgr>.Instance.showUi<UI_FightRules_Panel>(uiDefine.UI_TYPE.UI_RULES_FIGHTING, (_baseUi ui) => {
            UI_FightRules_Panel.RuleType rul = UI_FightRules_Panel.RuleType.Boss;
            ui.initData(rul);
        });
    }

    #region 网络事件
    void cbGetWorldBossBox(object[] objs)
    {
        // objs[0] carries success and objs[1] the box index. On success that box switches to
        // anim_5, the same animation SetData uses for a claimed box.
        bool flag = (bool)objs[0];
        if (flag)
        {
            switch((byte)objs[1])
            {
                case 1:
                    box1.Find("box").GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(
                        SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string s) => { }, "anim_5"));
                    break;
                case 2:
                    box2.Find("box").GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(
                        SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string s) => { }, "anim_5"));
                    break;
                case 3:
                    box3.Find("box").GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(
                        SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string s) => { }, "anim_5"));
                    break;
            }
        }
        else
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("领取失败");
        }
    }
    void cbGetWorldBossRank(object[] objs)
    {
        // The received reward items are handed to UI_ItemPlusMgr for display.
        List<structDefine.itemCount> lic = (List<structDefine.itemCount>)objs[0];
        Common.Singleton<UI_ItemPlusMgr>.Instance.NewPlus(lic);
    }
    void cbWorldBossAttackRank(object[] objs)
    {
        // The ranking is stored in lrs and its rows are built right away.
        lrs = (List<structDefine.rankStruct>)objs[0];
        SetRank();
    }
    #endregion
}
