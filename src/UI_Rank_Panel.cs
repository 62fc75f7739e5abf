/*
 * Shows a ranking panel with three tabs whose rows are drawn through a LoopListEx. Awake caches
 * child transforms and wires the buttons, and Start applies textures and fonts. initData stores
 * the caller's data and selects the fighting-value tab, which restyles the tabs and passes the
 * chosen RANK_TYPE to the caller's callback. While the panel is shown it is registered for the
 * gd_rankInfo command. That handler feeds the received dictionary into the loop list and writes
 * the player's own place. cb_loopList_UpdateLine fills each visible row from entries sorted by
 * rank value and highlights the player's row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dataDefine;
using structDefine;

public class UI_Rank_Panel : _baseUi
{
    /// <summary>
    /// Input for initData: the player's own info, used for the footer and the row highlight, and a
    /// callback that receives the selected ranking type.
    /// </summary>
    public class Rank_DATA
    {
        public structDefine.playerInfo selfInfo;
        public Action<RANK_TYPE> cb_rankType;
    }

    private Rank_DATA data = new Rank_DATA();

    private UIPanel mainPanel;
    private UIPanel childPanel;
    //Transform
    private Transform bg;
    private Transform btn_FightVal;
    private Transform btn_Level;
    private Transform btn_Sports;
    private Transform rankTitle;
    private Transform rankList;
    private Transform selfRank;
    private Transform selfRankLab;
    private Transform selfVal;
    private Transform selfValLab;
    private Transform btn_Close;
    private Transform shadow;
    /// <summary>
    /// Holds the Item0 to Item9 rows under the list; LoopListEx pools the list's children as its
    /// rows.
    /// </summary>
    private Transform[] arr_RankItems = new Transform[10];

    private LoopListEx loopListex;
    /// <summary>
    /// Holds the latest dictionary from the command, which the row callback reads; its keys are the
    /// ids checked against selfInfo.id.
    /// </summary>
    private Dictionary<uint, structDefine.rankInfo.pvInfo> _rankinfo;
    /// <summary>
    /// Holds the entries sorted by descending rank value; a row index is a position in this list.
    /// </summary>
    private List<KeyValuePair<uint, rankInfo.pvInfo>> lstRank;
    private Action<RANK_TYPE> func_rankType;

    void Awake()
    {
        mainPanel = transform.GetComponent<UIPanel>();
        // Content's UIPanel is the clip panel LoopListEx binds to, since List is its child.
        childPanel = transform.Find("Right/Content").GetComponent<UIPanel>();
        bg = transform.Find("Bg");
        btn_FightVal = transform.Find("Left/Btn_FightVal");
        btn_Level = transform.Find("Left/Btn_Level");
        btn_Sports = transform.Find("Left/Btn_Sports");
        rankTitle = transform.Find("Right/Title");
        rankList = transform.Find("Right/Content/List");
        selfRank = transform.Find("Right/SelfRank");
        selfRankLab = transform.Find("Right/SelfRank/Lab");
        btn_Close = transform.Find("Btn_Close");
        selfVal = transform.Find("Right/SelfVal");
        selfValLab = selfVal.Find("Lab");
        shadow = transform.Find("Shadow");

        // Looks up the ten rows by their names Item0 through Item9.
        for (int i = 0; i < 10; i++)
        {
            arr_RankItems[i] = rankList.Find("Item" + i);
        }

        // SetHande binds each button to a handler taking (GameObject, object[]).
        UIEventListener.Get(btn_FightVal).SetHande(fightVal_Click);
        UIEventListener.Get(btn_Level).SetHande(level_Click);
        UIEventListener.Get(btn_Sports).SetHande(sports_Click);
        UIEventListener.Get(btn_Close).SetHande(close_Click);
    }

    // Use this for initialization
    void Start()
    {
        initUI();
    }

    void initUI()
    {
        // Textures load asynchronously and are applied only when their callbacks fire.
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/ranks/phb_01_phbd", null, delegate(Texture x, object n)
        {
            bg.GetComponent<UITexture>().mainTexture = x;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/ranks/phb_04_xxt", null, delegate(Texture x, object n)
        {
            // The normal row texture goes on all ten rows; the row callback later swaps in the
            // highlight texture for the player's own row.
            for (int i = 0; i < 10; i++)
            {
                arr_RankItems[i].GetComponent<UITexture>().mainTexture = x;
            }
        });

        Common.Singleton<resLoad>.Instance.loadResAsync< UIAtlas>("Share/Atlas/ui_shared", null, delegate(UIAtlas t, object n)
        {
            btn_Close.GetComponent<UISprite>().atlas = t;
        });

        selfRank.GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        selfVal.GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        selfRankLab.GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        selfValLab.GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        selfVal.GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        // These are title labels Lab0 to Lab3, where Lab3 is the value column header that each tab
        // rewrites.
        for (int i = 0; i < 4; i++)
        {
            rankTitle.Find("Lab" + i).GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        }
    }

    public override void initData(object _data)
    {
        // The cast throws if _data is not a Rank_DATA. This needs Awake to have run, and it
        // selects the fighting-value tab by default, which also sends FightVal to the callback.
        data = (Rank_DATA)_data;
        func_rankType = data.cb_rankType;
        fightVal_Click(btn_FightVal.gameObject, null);
    }

    void getRankData(Dictionary<UInt32, rankInfo.pvInfo> dicRankInfo, RANK_TYPE type)
    {
        _rankinfo = dicRankInfo;

        // _rankinfo is stored even when it is null; in that case the list is left as it is.
        if (dicRankInfo == null) return;
        loopListex = rankList.GetComponent<LoopListEx>();
        loopListex.OnItemToEnd = delegate()
        {
            return;
        };
        // Sizes the list for this layout before Reset, which moves the panel to DefaultPanelX/Y.
        loopListex.RowMax = 7;
        loopListex.RowHigh = 42;
        loopListex.DefaultPanelX = 102;
        loopListex.DefaultPanelY = -67;
        // The count is read from the captured dictionary on every Refresh.
        loopListex.OnItemCount = delegate()
        {
            return dicRankInfo.Count;
        };
        loopListex.OnItemUpdate = cb_loopList_UpdateLine;
        // The order matters: Reset builds the pool and binds the panel, Refresh assigns rows, and
        // RefreshData rewrites every bound row.
        loopListex.Reset();
        loopListex.Refresh();
        loopListex.RefreshData();
    }  

    private void cb_loopList_UpdateLine(GameObject goItem, int index)
    {
        string rankName = null;
        ushort rankJob = 0;
        int rankVal = 0;
        // Rebuilds and sorts a copy on every row update. Comparing s2 against s1 puts the highest
        // rank value first, and an empty dictionary leaves the previous lstRank in place.
        if (_rankinfo.Count > 0)
        {
            lstRank = new List<KeyValuePair<uint, rankInfo.pvInfo>>(_rankinfo);
            lstRank.Sort(delegate(KeyValuePair<uint, rankInfo.pvInfo> s1, KeyValuePair<uint, rankInfo.pvInfo> s2)
            {
                rankInfo.pvInfo pvInfo = s2.Value;
                return pvInfo.rank.CompareTo(s1.Value.rank);
            });
        }
        rankName = lstRank[index].Value.name;
        rankJob = lstRank[index].Value.job;
        rankVal = lstRank[index].Value.val;
        // The medal and the number are both cleared first because a row is reused for different
        // entries.
        goItem.transform.Find("RankSp").gameObject.SetActive(false);
        goItem.transform.Find("Rank").GetComponent<UILabel>().text = string.Empty;
        // Indices 0 to 2 show a medal sprite, and any other index shows index + 1 as text, so
        // index 4 shows 5.
        if (index == 0)
        {
            goItem.transform.Find("RankSp").gameObject.SetActive(true);
            goItem.transform.Find("RankSp").GetComponent<UISprite>().spriteName = "phb_09_1";
            goItem.transform.Find("RankSp").GetComponent<UIWidget>().MakePixelPerfect();
        }
        else if (index == 1)
        {
            goItem.transform.Find("RankSp").gameObject.SetActive(true);
            goItem.transform.Find("RankSp").GetComponent<UISprite>().spriteName = "phb_09_2";
            goItem.transform.Find("RankSp").GetComponent<UIWidget>().MakePixelPerfect();
        }
        else if (index == 2)
        {
            goItem.transform.Find("RankSp").gameObject.SetActive(true);
            goItem.transform.Find("RankSp").GetComponent<UISprite>().spriteName = "phb_09_3";
            goItem.transform.Find("RankSp").GetComponent<UIWidget>().MakePixelPerfect();
        }
        else
        {
            goItem.transform.Find("Rank").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
            goItem.transform.Find("Rank").GetComponent<UILabel>().text = (index + 1).ToString();
        }

        // The player's row, matched by name, gets the highlight texture and white outlined labels.
        // The else branch restores the normal look, since a recycled row may still carry the
        // highlight from another index.
        if (rankName == data.selfInfo.name)
        {
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/ranks/phb_04_xxt2", null, delegate(Texture x, object n)
            {
                goItem.GetComponent<UITexture>().mainTexture = x;
            });
            goItem.transform.Find("Rank").GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline8;
            goItem.transform.Find("Rank").GetComponent<UILabel>().effectColor = new Color32(178, 116, 106, 255);
            goItem.transform.Find("Rank").GetComponent<UILabel>().effectDistance = new Vector2(2, 2);
            goItem.transform.Find("Rank").GetComponent<UILabel>().color = Color.white;

            goItem.transform.Find("Name").GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline8;
            goItem.transform.Find("Name").GetComponent<UILabel>().effectColor = new Color32(178, 116, 106, 255);
            goItem.transform.Find("Name").GetComponent<UILabel>().effectDistance = new Vector2(2, 2);
            goItem.transform.Find("Name").GetComponent<UILabel>().color = Color.white;

            goItem.transform.Find("Job").GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline8;
            goItem.transform.Find("Job").GetComponent<UILabel>().effectColor = new Color32(178, 116, 106, 255);
            goItem.transform.Find("Job").GetComponent<UILabel>().effectDistance = new Vector2(2, 2);
            goItem.transform.Find("Job").GetComponent<UILabel>().color = Color.white;

            goItem.transform.Find("Val").GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline8;
            goItem.transform.Find("Val").GetComponent<UILabel>().effectColor = new Color32(178, 116, 106, 255);
            goItem.transform.Find("Val").GetComponent<UILabel>().effectDistance = new Vector2(2, 2);
            goItem.transform.Find("Val").GetComponent<UILabel>().color = Color.white;
        }
        else
        {
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/ranks/phb_04_xxt", null, delegate(Texture x, object n)
            {
                goItem.GetComponent<UITexture>().mainTexture = x;
            });
            goItem.transform.Find("Rank").GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
            goItem.transform.Find("Rank").GetComponent<UILabel>().color = new Color32(113, 63, 52, 255);

            goItem.transform.Find("Name").GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
            goItem.transform.Find("Name").GetComponent<UILabel>().color = new Color32(113, 63, 52, 255);

            goItem.transform.Find("Job").GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
            goItem.transform.Find("Job").GetComponent<UILabel>().color = new Color32(113, 63, 52, 255);

            goItem.transform.Find("Val").GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
            goItem.transform.Find("Val").GetComponent<UILabel>().color = new Color32(113, 63, 52, 255);
        }

        goItem.transform.Find("Job").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        goItem.transform.Find("Val").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;

        // The job id is turned into a display name through the game's data table.
        goItem.transform.Find("Job").GetComponent<UILabel>().text = Common.Singleton<GameData>.Instance._ldb.getJobName(rankJob);
        goItem.transform.Find("Val").GetComponent<UILabel>().text = rankVal.ToString();
        goItem.transform.Find("Name").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        goItem.transform.Find("Name").GetComponent<UILabel>().text = rankName;
    }       

    private void cbRankInfo(object[] cmd)
    {
        structDefine.rankInfo rankInfo = (structDefine.rankInfo)cmd[0];
        getRankData(rankInfo.dicPlayerVal, rankInfo.rType);
        // Place is count + 1 - rank value, so the highest value is place 1; with 50 entries, rank
        // 48 gives place 3. An id that is absent gets the not-ranked text.
        selfRankLab.GetComponent<UILabel>().text = rankInfo.dicPlayerVal.ContainsKey(data.selfInfo.id) ?
        (rankInfo.dicPlayerVal.Count + 1 - rankInfo.dicPlayerVal[data.selfInfo.id].rank).ToString() : "未上榜";
     }

    private void fightVal_Click(GameObject go, object[] _params)
    {
        // resetAll first puts every tab in its unselected look, and then this tab sets its own
        // sprites.
        resetAll();
        go.GetComponent<UISprite>().spriteName = "phb_02_lb";
        go.transform.Find("Lab").GetComponent<UISprite>().spriteName = "zlb1";
        rankTitle.Find("Lab3").GetComponent<UILabel>().text = "战力";
        selfVal.GetComponent<UILabel>().text = "战力 :";
        // The footer shows the player's own value for the selected type.
        selfValLab.GetComponent<UILabel>().text = data.selfInfo.fightVal.ToString();

        if (func_rankType != null)
        {
            func_rankType(RANK_TYPE.FightVal);
        }
    }

    private void level_Click(GameObject go, object[] _params)
    {
        resetAll();
        go.GetComponent<UISprite>().spriteName = "phb_02_lb";
        go.transform.Find("Lab").GetComponent<UISprite>().spriteName = "djb1";
        rankTitle.Find("Lab3").GetComponent<UILabel>().text = "等级";
        selfVal.GetComponent<UILabel>().text = "等级 :";
        selfValLab.GetComponent<UILabel>().text = data.selfInfo.lv.ToString();

        if (func_rankType != null)
        {
            func_rankType(RANK_TYPE.Level);
        }
    }

    private void sports_Click(GameObject go, object[] _params)
    {
        resetAll();
        go.GetComponent<UISprite>().spriteName = "phb_02_lb";
        go.transform.Find("Lab").GetComponent<UISprite>().spriteName = "jjb1";
        rankTitle.Find("Lab3").GetComponent<UILabel>().text = "积分";
        selfVal.GetComponent<UILabel>().text = "积分 :";
        selfValLab.GetComponent<UILabel>().text = data.selfInfo.curScore.ToString();

        if (func_rankType != null)
        {
            func_rankType(RANK_TYPE.Sorts);
        }
    }

    private void close_Click(GameObject go, object[] _params)
    {
        // Asks the UI manager to close the UI_RANK panel.
        Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_RANK);
    }

    private void resetAll()
    {
        btn_FightVal.GetComponent<UISprite>().spriteName = "phb_03_lb";
        btn_FightVal.Find("Lab").GetComponent<UISprite>().spriteName = "zlb2";

        btn_Level.GetComponent<UISprite>().spriteName = "phb_03_lb";
        btn_Level.Find("Lab").GetComponent<UISprite>().spriteName = "djb2";

        btn_Sports.GetComponent<UISprite>().spriteName = "phb_03_lb";
        btn_Sports.Find("Lab").GetComponent<UISprite>().spriteName = "jjb2";
        rankTitle.Find("Lab3").GetComponent<UILabel>().text = string.Empty;
    }

    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        // The panel reports ready only after the shadow texture has loaded and been applied.
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, delegate(Texture x, object n)
        {
            shadow.GetComponent<UITexture>().mainTexture = x;
            cb_finished(this);
        });
    }

    public override void onHide()
    {
        // Removes the handler that onShow registered.
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.gd_rankInfo, new Action<object[]>(this.cbRankInfo));
    }

    public override void onShow()
    {
        // Rank data reaches the panel only between onShow and onHide.
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.gd_rankInfo, new Action<object[]>(this.cbRankInfo));
    }

    public override void setSortOrder(int sortOrder)
    {
        // The content panel sits one depth above the main panel with the same sortingOrder;
        // sortOrder 5 gives main depth 6, content depth 7, and sortingOrder 5 for both.
        mainPanel.depth = sortOrder + 1;
        mainPanel.sortingOrder = sortOrder;
        childPanel.depth = mainPanel.depth + 1;
        childPanel.sortingOrder = mainPanel.sortingOrder;
    }
}
