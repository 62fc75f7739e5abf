/*
 * Shows a boss queue screen with the player's head, level and name, the queue count against the
 * configured room maximum, and a looping effect. The caller passes a BossWaitStruct through
 * initData, whose callbacks handle cancelling, periodic count requests and switching to the team
 * view. Commands registered in onShow update the count. When another player is matched, a swap
 * animation replaces the shown player and starts a 30-second countdown. initRes preloads four job
 * head textures before signalling ready, and setSortOrder creates the effect that the swap
 * animation clones.
 */
using UnityEngine;
using System;

public class UI_BossWait_Panel : _baseUi
{
    public struct BossWaitStruct
    {
        public ulong roleID;
        public string roleName;
        public ushort roleLv;
        public ushort roleTypeID;//模型代表的什么职业
        public ushort curWaitPeople;
        public Action cancelWait;
        public Action showChapter;
        public Action requestNum;//开始每15秒请求一次排队人数
        public Action showTeamWait;
    }

    BossWaitStruct bws;
    UILabel WaitNum;
    UILabel Name;
    UILabel LV;
    UILabel TimeLab;
    Transform Eff;
    /// <summary>
    /// Job head textures preloaded by initRes; cbBossRoomSelect picks one of them by job.
    /// </summary>
    Texture jj;
    Texture fy;
    Texture sr;
    Texture yh;

    UITexture head;
    /// <summary>
    /// Set when a swap animation finishes; Update then counts countTime down from 30 once per
    /// second.
    /// </summary>
    bool countDown;
    float totalTime;
    int countTime = 30;

    void Awake()
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/bossWait/ggpd_21_di", null, (t, go) =>
        {
            transform.Find("BG").GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, (t, p) =>
        {
            transform.Find("Mask").GetComponent<UITexture>().mainTexture = t;
            // The cancel button is wired only after the mask texture has loaded.
            UIEventListener.Get(transform.Find("Content/Sample/Btn_CancelWait")).SetHande(CloseUI);
        });

        head = transform.Find("Content/Sample/Head").GetComponent<UITexture>();
        WaitNum = transform.Find("WaitNum").GetComponent<UILabel>();
        Name = transform.Find("Content/Sample/Name").GetComponent<UILabel>();
        LV = transform.Find("Content/Sample/LV").GetComponent<UILabel>();
        TimeLab = transform.Find("Content/Sample/Time").GetComponent<UILabel>();

        setFont(transform);
    }

    public override void initData(object data)
    {
        bws = (BossWaitStruct)data;
        // The head path is the role type id appended to the prefix, for example fight_20001 for
        // type 20001.
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/head/fight_" + bws.roleTypeID, null, (t, go) =>
        {
            head.mainTexture = t;
        });
        if (bws.requestNum != null)
        {
            // The first request runs after 15 seconds and then repeats every 15, but only when a
            // count request callback was supplied.
            InvokeRepeating("IRequest", 15, 15);
        }

        LV.text = bws.roleLv.ToString();
        Name.text = bws.roleName;
        // Shown as current/max, for example 3/10 when three players wait and the configured
        // maximum is 10.
        WaitNum.text = bws.curWaitPeople + "/" + Common.Singleton<GameData>.Instance._ldb.getConfigInfo().BossRoomMaxWait;
    }

    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        // The four loads are nested so that each starts after the previous one finishes, and
        // cb_finished runs only once all four textures are cached.
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/head/fight_20001", null, (t, go) =>
        {
            jj = t;
            Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/head/fight_20002", null, (t1, go1) =>
            {
                fy = t1;
                Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/head/fight_20003", null, (t2, go2) =>
                {
                    sr = t2;
                    Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/head/fight_20004", null, (t3, go3) =>
                    {
                        yh = t3;
                        cb_finished(this);
                    });
                });
            });
        });
    }

    void IRequest()
    {
        bws.requestNum();
        Debug.Log("请求服务器排队人数");
    }

    public override void onHide()
    {
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_bossRoomSelect, cbBossRoomSelect);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.gd_bossRoomNum, cbBossRoomNum);
    }

    public override void onShow()
    {
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_bossRoomSelect, cbBossRoomSelect);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.gd_bossRoomNum, cbBossRoomNum);
    }

    public override void setSortOrder(int sortOrder)
    {
        UIPanel pl = transform.GetComponent<UIPanel>();
        pl.sortingOrder = sortOrder;
        pl.depth = sortOrder;

        // The first call loads and instantiates the effect and stores it in Eff; later calls find
        // it by name and only reapply the sort order and the idle loop. Eff stays null until that
        // load returns, and cbBossRoomSelect clones it.
        if (transform.Find("custom_boss") == null)
        {
            Common.Singleton<resLoad>.Instance.loadRes("Prefab/spine/ui/custom_boss", (obj) =>
            {
                GameObject o = GameObject.Instantiate(obj) as GameObject;
                o.name = "custom_boss";
                Eff = o.transform;
                o.transform.SetParent(this.transform);
                o.transform.localPosition = new Vector3(0, -73, 0);
                o.transform.localScale = new Vector3(100, 100, 100);
                SpinePlugin sp = o.GetComponent<SpinePlugin>();
                // The effect draws two sorting orders above the panel.
                sp.SetSortOrder(sortOrder + 2);
                sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
                (name) => { }, new string[] { "anim_1" }));
            });
        }
        else
        {
            var sp = Eff.GetComponent<SpinePlugin>();
            sp.SetSortOrder(sortOrder + 2);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
                (name) => { }, new string[] { "anim_1" }));
        }
    }

    void CloseUI(GameObject go, params object[] obj)
    {
        // The caller's cancel callback runs before the panel closes.
        bws.cancelWait();
        Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_BOSSWAIT);
    }

    void cbBossRoomSelect(object[] objs)
    {
        structDefine.playerInfo p = (structDefine.playerInfo)objs[0];
        // A matching own id hands off to the team view; any other player triggers the swap
        // animation below.
        if (p.id == this.bws.roleID)//是自己也
        {
            bws.showTeamWait();//显示队伍面板
        }
        else//组队继续排队
        {
            TweenAlpha.Begin(LV.gameObject, 0.2f, 0);
            TweenAlpha.Begin(Name.gameObject, 0.2f, 0);
            // A clone of the idle effect plays anim_2 once, larger and higher on screen, while the
            // original Eff stays in place.
            GameObject Eff2 = NGUITools.AddChild(this.gameObject, Eff.gameObject);
            Eff2.transform.localPosition = new Vector3(0, 49, 0);
            Eff2.transform.localScale = new Vector3(150, 150, 150);
            SpinePlugin s = Eff2.GetComponent<SpinePlugin>();
            // The attack event marks the point in anim_2 where the shown level, name and head
            // switch to the matched player; a job outside the four cases keeps the previous head.
            s.onAttackEvent = () =>
            {
                LV.text = p.lv.ToString();
                Name.text = p.name;
                switch (p.job)
                {
                    case dataDefine.JOB.JOB_JJ:
                        head.mainTexture = jj;
                        break;
                    case dataDefine.JOB.JOB_FY:
                        head.mainTexture = fy;
                        break;
                    case dataDefine.JOB.JOB_SR:
                        head.mainTexture = sr;
                        break;
                    case dataDefine.JOB.JOB_YH:
                        head.mainTexture = yh;
                        break;
                    default:
                        break;
                }
            };
            // When anim_2 ends, the labels fade back in, the countdown starts, the original effect
            // switches to anim_3 and the clone is destroyed.
            s.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                    (state) =>
                    {
                        TweenAlpha.Begin(LV.gameObject, 0.2f, 1);
                        TweenAlpha.Begin(Name.gameObject, 0.2f, 1);
                        countDown = true;
                        TimeLab.gameObject.SetActive(true);
                        Eff.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
                         (ss) =>
                         {

                         }, new string[] { "anim_3" }));
                        GameObject.Destroy(Eff2);
                    }, new string[] { "anim_2" }));

        }
    }

    void cbBossRoomNum(object[] objs)
    {
        ushort num = (ushort)objs[0];
        Debug.Log("排队人数发生变化了" + num);
        // Updates the same label held in WaitNum, found again by path, using the same current/max
        // format.
        transform.Find("WaitNum").GetComponent<UILabel>().text = num + "/" + Common.Singleton<GameData>.Instance._ldb.getConfigInfo().BossRoomMaxWait;
    }

    void Update()
    {
        if (countDown)
        {
            // countTime drops once per elapsed second. Starting from 30 it reaches 0 after 30
            // ticks, which resets the effect to anim_1, hides the timer and rearms the countdown
            // for the next match.
            totalTime += Time.deltaTime;
            if (totalTime >= 1)
            {
                countTime--;
                TimeLab.text = countTime.ToString();
                totalTime = 0;
            }
            if (countTime == 0)
            {
                Eff.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
                        (ss) =>
                        {
                        }, new string[] { "anim_1" }));

                TimeLab.gameObject.SetActive(false);
                countTime = 30;
                countDown = false;
            }
        }
    }

}
