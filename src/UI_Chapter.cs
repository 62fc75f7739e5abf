/*
 * Drives a chapter-selection screen built on NGUI widgets. Awake caches child transforms and wires
 * click handlers, Start loads background textures and fills each map entry's recommended-level
 * label, and initData, fed a boxed Chapter_DATA, sets the mode sprite and stamina bar, locks
 * entries past the open count and builds the drop-down list. While shown, server pushes for
 * stamina and level-up refresh the bar. Map and return clicks are forwarded to the callbacks
 * carried in the data, and the list, shadow and main panel's bottom bar slide in and out through
 * tweens.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Common;

public class UI_Chapter : _baseUi
{
    private UIPanel mainPanel;
    private Transform topBg;
    private Transform titleBg;
    private Transform btn_List;
    private Transform btn_World;
    private Transform mapList;
    private Transform mapName;
    private Transform mode;
    private Transform btn_Shortcut;

    private UISprite slider;
    private UILabel sliderVal;

    private Transform shadow;

    /// <summary>
    /// Awake takes the first six children of MapList/List, so that node needs at least six
    /// children; each child's name must be a chapter number, because initUI parses it as a byte and
    /// Map_Click and setMapList compare or parse it as an int.
    /// </summary>
    private const int MAX_MAPS = 6;
    private Transform[] arr_Maps = new Transform[MAX_MAPS];

    public struct Chapter_DATA
    {
        public dataDefine.GATE_MODE gateMode;
        public uint chapterIdx;
        /// <summary>
        /// Count of unlocked entries compared against the child index: with 3, entries 0 to 2
        /// become clickable and entries 3 to 5 are shown dark with their collider off.
        /// </summary>
        public uint openChapterIdx;

        public int curVit;
        public int totalVit;
        /// <summary>
        /// Any nonzero value makes initData start the role's strength-recovery coroutine.
        /// </summary>
        public ulong VitRetime;

        public Action<int> cb_MapClick;
        public Action cb_ReturnClick;

        /// <summary>
        /// Called directly by BuyVit_Click with no null check, so it must be set before the stamina
        /// area can be tapped.
        /// </summary>
        public Action cb_BuyVit;
    }

    Chapter_DATA data = new Chapter_DATA();
    Action<int> func_MapClick;
    Action func_ReturnClick;
    /// <summary>
    /// Shared by MapList_Click, Map_Click and shadow_Click; the shadow is active exactly when this
    /// is true.
    /// </summary>
    bool isListShow = false;
    /// <summary>
    /// True while the main panel's Down bar has been slid out to x 989.
    /// </summary>
    bool isShortcut = false;
    Transform uiMainDown;
    void Awake()
    {
        topBg = transform.Find("Bg/TopBg");
        titleBg = transform.Find("Title");
        btn_List = transform.Find("Title/Btn_List");
        btn_World = transform.Find("Btn_World/btn");
        mapList = transform.Find("MapList/List");
        mapName = transform.Find("Title/Name");
        mode = transform.Find("Title/Mode");

        slider = transform.Find("Expend/SliderBg/Silder").GetComponent<UISprite>();
        btn_Shortcut = transform.Find("Shortcut/Icon");

        sliderVal = transform.Find("Expend/SliderBg/Val").GetComponent<UILabel>();

        mainPanel = transform.GetComponent<UIPanel>();

        shadow = transform.Find("Bg/Shadow");

        // Child order fixes entry order, which initData's unlock comparison depends on.
        for (int i = 0; i < MAX_MAPS; i++)
        {
            arr_Maps[i] = mapList.GetChild(i);
        }

        // Map entries get no handler here; initData attaches Map_Click only to unlocked ones.
        UIEventListener.Get(btn_List).SetHande(MapList_Click);
        UIEventListener.Get(btn_World).SetHande(BackWorld_Click);
        UIEventListener.Get(btn_Shortcut).SetHande(shortcut_Click);
        UIEventListener.Get(shadow).SetHande(shadow_Click);
        UIEventListener.Get(transform.Find("Expend")).SetHande(BuyVit_Click);
        //引导注册
        BtnGuideRegisterMgr.Instance.Register(btn_World.gameObject, "10003,0");
    }
    // Use this for initialization
    void Start()
    {

        initUI();
    }
    void initUI()
    {
        // Loads complete asynchronously, so each callback assigns its texture whenever it arrives;
        // the null state argument is unused by these callbacks.
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/ditu_s", null, (x, n) =>
        {
            topBg.GetComponent<UITexture>().mainTexture = x;
        });
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/chapterUi/ditu_dk", null, (x, n) =>
        {
            titleBg.GetComponent<UITexture>().mainTexture = x;
        });
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/chapterUi/dtfb_xlk", null, (x, n) =>
        {
             transform.Find("MapList/List").GetComponent<UITexture>().mainTexture = x;
        });
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (_atlas, n) =>
        {
            btn_World.parent.GetComponent<UISprite>().atlas = _atlas;
        });
        resLoad.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, (x, n) =>
        {
            shadow.GetComponent<UITexture>().mainTexture = x;
        });

        sliderVal.trueTypeFont = GameData.Instance._font2;

        //加载地图列表图片
        for (int i = 0; i < arr_Maps.Length; i++)
        {
            arr_Maps[i].Find("Lv").GetComponent<UILabel>().trueTypeFont = GameData.Instance._font2;
            // A child name that is not a number from 0 to 255 makes byte.Parse throw.
            arr_Maps[i].Find("Lv").GetComponent<UILabel>().text = "( " + GameData.Instance._ldb.getChapterDes(byte.Parse(arr_Maps[i].name)).recomondLv + " )";
        }
    }

    public override void initData(object _data)
    {
        // The unboxing cast throws InvalidCastException if the caller passes anything other than a
        // Chapter_DATA.
        data = (Chapter_DATA)_data;
        func_MapClick = data.cb_MapClick;
        func_ReturnClick = data.cb_ReturnClick;//返回世界地图回掉

        if (data.gateMode == dataDefine.GATE_MODE.GATEMODEL_SINGLE)
        {
            mode.GetComponent<UISprite>().spriteName = "dtfb_dr";
        }
        else
        {
            mode.GetComponent<UISprite>().spriteName = "dtfb_zdd";
        }

        //体力进度条
        slider.fillAmount = (float)data.curVit / (float)GameData.Instance.getSelfMaxFatigue();
        sliderVal.text = data.curVit + "/" + GameData.Instance.getSelfMaxFatigue(); ;

        for (int i = 0; i < arr_Maps.Length; i++)
        {
            if (i < data.openChapterIdx)
            {
                // The index is passed as load state and read back as n, because the lambda may run
                // after the loop has moved on and the shared loop variable would no longer name
                // this entry.
                resLoad.Instance.loadResAsync<Texture>("BigBg/ui/chapterUi/dtfb_xll", i, (x, n) =>
                {
                    arr_Maps[(int)n].GetComponent<UITexture>().mainTexture = x;
                });
                UIEventListener.Get(arr_Maps[i]).SetHande(Map_Click);
            }
            else
            {
                resLoad.Instance.loadResAsync<Texture>("BigBg/ui/chapterUi/dtfb_xld", i, (x, n) =>
                {
                    arr_Maps[(int)n].GetComponent<UITexture>().mainTexture = x;
                });
                // Disabling the collider stops the dark entry from receiving taps at all.
                arr_Maps[i].GetComponent<BoxCollider>().enabled = false;
            }
        }

        // Chapter 105 is the only one whose title background is hidden.
        if(data.chapterIdx == 105u)
        {
            titleBg.gameObject.SetActive(false);
        }
        setMapList((int)data.chapterIdx);


        if (data.VitRetime != 0)
            StartCoroutine(GameData.Instance._roleInfo.StrengthRecover());
    }

    //服务器推送体力恢复
    void cbFatigueVal(object[] cmd)
    {
        // The push payload must hold a boxed short, or this unboxing throws.
        short curVit = (short)cmd[0];
        
        slider.fillAmount = (float)curVit / (float)GameData.Instance.getSelfMaxFatigue();
        sliderVal.text = curVit + "/" + GameData.Instance.getSelfMaxFatigue();
    }
    /// <summary>
    /// Level-up can raise the maximum, so the bar is recomputed from the role's stored strength.
    /// </summary>
    void cbRoleLvUp(object[] param)
    {
        sliderVal.text = GameData.Instance._roleInfo.strength + "/" + GameData.Instance.getSelfMaxFatigue();
        slider.fillAmount = (float)GameData.Instance._roleInfo.strength / (float)GameData.Instance.getSelfMaxFatigue();
    }
    #region baseUI方法
    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        cb_finished(this);
    }
    public override void onHide()
    {
        // Mirrors onShow, so stamina pushes only update this screen while it is visible.
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.nf_fatigue, cbFatigueVal);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_strengthAdd, cbFatigueVal);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_roleLvup, cbRoleLvUp);
    }
    public override void onShow()
    {
        cmdAssign.Instance.Register(cmdAssign.CMD.nf_fatigue, cbFatigueVal);
        cmdAssign.Instance.Register(cmdAssign.CMD.fc_strengthAdd, cbFatigueVal);
        cmdAssign.Instance.Register(cmdAssign.CMD.fc_roleLvup, cbRoleLvUp);
    }
    public override void setSortOrder(int sortOrder)
    {
        mainPanel.sortingOrder = sortOrder;
        // The panel depth is kept one above the sorting order it is given.
        mainPanel.depth = sortOrder + 1;
    }
    #endregion
    #region UI逻辑
    void MapList_Click(GameObject go, params object[] _params)
    {
        if (!isListShow)
        {
            isListShow = true;
            shadow.gameObject.SetActive(true);
            // Opening slides the list to y 0 over 0.2 seconds; closing sends it back to y 400.
            TweenPosition.Begin(mapList.gameObject, 0.2f, new Vector3(0, 0, 0));
        }
        else
        {
            isListShow = false;
            shadow.gameObject.SetActive(false);
            TweenPosition.Begin(mapList.gameObject, 0.2f, new Vector3(0, 400, 0));
        }
    }
    /// <summary>
    /// The callback receives the tapped entry's name parsed as a chapter number; the list then
    /// closes the same way shadow_Click closes it.
    /// </summary>
    void Map_Click(GameObject go, params object[] _params)
    {
        if (func_MapClick != null)
            func_MapClick(int.Parse(go.name));

        isListShow = false;
        shadow.gameObject.SetActive(false);
        TweenPosition.Begin(mapList.gameObject, 0.2f, new Vector3(0, 400, 0));
        // Rebuilds the list around the newly chosen chapter after closing the list and shadow.
        setMapList(int.Parse(go.name.ToString()));
    }
    void BackWorld_Click(GameObject go, params object[] _params)
    {
        if (func_ReturnClick != null)
            func_ReturnClick();
        Debug.Log("返回世界地图");
    }
    void shortcut_Click(GameObject go, params object[] _params)
    {
        // The sibling panel is looked up on every tap; if it is absent nothing happens and
        // isShortcut is left unchanged.
        uiMainDown = transform.parent.Find("UI_Main_Panel(Clone)/Down");
        if (uiMainDown != null)
        {
            if (isShortcut)
            {
                isShortcut = false;
                go.GetComponent<UISprite>().spriteName = "dtfb_shousuo";
                // Only x changes, 296 when collapsed and 989 when expanded, so the bar keeps its
                // current height and depth.
                TweenPosition.Begin(uiMainDown.gameObject, 0.2f, new Vector3(296, uiMainDown.transform.localPosition.y, uiMainDown.transform.localPosition.z));
            }
            else
            {
                isShortcut = true;
                go.GetComponent<UISprite>().spriteName = "dtfb_tanchu";
                TweenPosition.Begin(uiMainDown.gameObject, 0.2f, new Vector3(989, uiMainDown.transform.localPosition.y, uiMainDown.transform.localPosition.z));
            }
            // Resizes the icon to the native size of the sprite just assigned.
            go.GetComponent<UISprite>().MakePixelPerfect();
        }
    }
    void shadow_Click(GameObject go, params object[] _params)
    {
        if (isListShow)
        {
            isListShow = false;
            shadow.gameObject.SetActive(false);
            TweenPosition.Begin(mapList.gameObject, 0.2f, new Vector3(0, 400, 0));
        }
    }
    void BuyVit_Click(GameObject go, params object[] _params)
    {
        data.cb_BuyVit();
    }
    /// <summary>
    /// Every entry is first parked under the list node and hidden, then each entry except the one
    /// named after chapterIdx is moved into Grid and shown, so the current chapter never appears in
    /// its own list; with chapterIdx 3, every entry not named "3" returns to the grid.
    /// </summary>
    void setMapList(int chapterIdx)
    {
        // The title sprite follows the chapter number, e.g. 3 gives "dtfb_3".
        mapName.GetComponent<UISprite>().spriteName = "dtfb_" + chapterIdx;
        mapName.GetComponent<UISprite>().MakePixelPerfect();
        for (int i = 0; i < arr_Maps.Length; i++)
        {
            arr_Maps[i].parent = mapList;
            arr_Maps[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < arr_Maps.Length; i++)
        {
            if (arr_Maps[i].name == chapterIdx.ToString())
                continue;
            arr_Maps[i].parent = mapList.Find("Grid");
            arr_Maps[i].gameObject.SetActive(true);
        }
        // Reposition lays the grid out immediately, and repositionNow asks for another layout on
        // the grid's next update.
        mapList.Find("Grid").GetComponent<UIGrid>().Reposition();
        mapList.Find("Grid").GetComponent<UIGrid>().repositionNow = true;
    }
    #endregion

    /// <summary>
    /// Clearing the callbacks drops this screen's references to the caller's delegates.
    /// </summary>
    void OnDestroy()
    {
        func_MapClick = null;
        func_ReturnClick = null;
    }
}
