/*
 * Lists the player's eggs in a grid, shows the pet each egg becomes, and hands the chosen egg's
 * bag slot to a hatch callback supplied by the caller. initRes loads shared textures one after
 * another before reporting ready. initData clears the old grid through onHide, builds enough
 * cells, fills one cell per egg in order and selects the first. eggClick moves the highlight and
 * fills the pet details. hatchClick reads the selected cell from curEgg, which initData's default
 * selection sets.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class UI_EggHatch_Panel : _baseUi
{
    /// <summary>
    /// Arguments for initData. selfInfo supplies the item list scanned for eggs, and cb_Hatch
    /// receives the bag slot of the selected egg.
    /// </summary>
    public struct EGGHATCH_DATA
    {
        public getRoleInfo selfInfo;
        public System.Action<ushort> cb_Hatch;
    }

    #region notMine
    private UIPanel mainPanel;
    private UIPanel childPanel;

    private Transform mask;
    private Transform underBg;
    private Transform topBg;
    private Transform bottomBg;
    private Transform titleBg;
    private Transform petInfoDes;
    private Transform itemPrefab;
    private Transform itemGrid;
    private Transform highLight;
    private Transform btn_Close;
    private Transform btn_Hatch;

    /// <summary>
    /// Cell textures, cached by initRes or by the first cell load, so later cells reuse them
    /// instead of loading again.
    /// </summary>
    private Texture itemUnderBg;
    private Texture itemShadow;


    private EGGHATCH_DATA data = new EGGHATCH_DATA();

    /// <summary>
    /// Maps each filled grid cell to its egg item. It is filled in initData and emptied in onHide.
    /// </summary>
    private Dictionary<Transform, structDefine.itemInfo> dic_eggInfo = new Dictionary<Transform, structDefine.itemInfo>();

    /// <summary>
    /// The cell whose egg is selected. eggClick sets it and hatchClick reads it.
    /// </summary>
    private Transform curEgg;

    void Awake()
    {
        mainPanel = transform.GetComponent<UIPanel>();
        childPanel = transform.Find("eggPanel").GetComponent<UIPanel>();

        mask = transform.Find("Mask");
        underBg = transform.Find("Bg/underBg");
        topBg = transform.Find("Bg/topBg");
        bottomBg = transform.Find("Bg/bottomBg");
        titleBg = topBg.Find("title");

        petInfoDes = transform.Find("Pet");

        itemPrefab = transform.Find("ItemPrefab");
        itemGrid = childPanel.transform.Find("Grid");
        highLight = transform.Find("HighLight");
        btn_Close = transform.Find("Btn_Close");
        btn_Hatch = transform.Find("Btn_Hatch");

        // Both buttons use the shared UIEventListener hookup. The hatch button is also registered
        // with BtnGuideRegisterMgr.
        UIEventListener.Get(btn_Close).SetHande(closeClick);
        UIEventListener.Get(btn_Hatch).SetHande(hatchClick);

        BtnGuideRegisterMgr.Instance.Register(btn_Hatch.gameObject, "10007,2");
    }

    // Use this for initialization
    void Start()
    {
        initUI();
    }

    void initUI()
    {

        // Loads the background pieces and the close-button atlas in parallel, assigning each one
        // when its load finishes, and sets the shared font on the pet labels.
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/eggHatch/fh_di", null, (Texture u, object _u) =>
            {
                underBg.GetComponent<UITexture>().mainTexture = u;
            });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangs2", null, (Texture x, object i) =>
            {
                topBg.GetComponent<UITexture>().mainTexture = x;
            });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangx2", null, (Texture x, object i) =>
          {
              bottomBg.GetComponent<UITexture>().mainTexture = x;
          });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/titles", null, (Texture x, object i) =>
            {
                titleBg.GetComponent<UITexture>().mainTexture = x;
            });

        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas t, object p) =>
            {
                btn_Close.GetComponent<UISprite>().atlas = t;
            });

        petInfoDes.Find("Name").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        petInfoDes.Find("Des").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        petInfoDes.Find("Des/Val").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
    }

    public override void setSortOrder(int sortOrder)
    {
        // The child panel sits one above the main panel in both depth and sorting order, so the
        // egg grid draws over the backgrounds. Sort order 10 gives the main panel depth 11 and
        // order 10, and the child panel depth 12 and order 11.
        mainPanel.depth = sortOrder + 1;
        mainPanel.sortingOrder = sortOrder;

        childPanel.depth = mainPanel.depth + 1;
        childPanel.sortingOrder = mainPanel.sortingOrder + 1;
    }

    public override void initData(object _data)
    {
        // Clears the cells, map and selection left from a previous open before rebuilding.
        onHide();

        data = (EGGHATCH_DATA)_data;

        int eggCount = Common.Singleton<GameData>.Instance.getEggCount();
        // Pads the grid to at least 8 cells, then adds 4 cells per full 8 eggs, e.g. 9 eggs gives
        // 9/8*4+8 = 12 cells and 17 eggs gives 16. Integer division matters here. The grid never
        // has fewer cells than there are eggs.
        int count = Mathf.Max(eggCount > 8 ? (eggCount / 8 * 4 + 8) : 8, eggCount);

        for (int i = 0; i < count; i++)
        {
            GameObject itemGO = (GameObject)GameObject.Instantiate(itemPrefab.gameObject);
            // Cells are named by their index so later code can find them with itemGrid.Find.
            itemGO.name = i.ToString();
            itemGO.transform.parent = itemGrid;
            itemGO.transform.localScale = Vector3.one;

            // When the cache is empty, the cell itself is passed as the load's second argument. It
            // comes back as the callback object, which then fills the cache.
            if (itemUnderBg != null)
                itemGO.transform.Find("underBg").GetComponent<UITexture>().mainTexture = itemUnderBg;
            else
                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang1", itemGO, (Texture f, object _f) =>
                {
                    (_f as GameObject).transform.Find("underBg").GetComponent<UITexture>().mainTexture = f;
                    itemUnderBg = f;
                });

            if (itemShadow != null)
                itemGO.transform.Find("shadow").GetComponent<UITexture>().mainTexture = itemShadow;
            else
                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/wpyyd", itemGO, (Texture s, object _s) =>
                    {
                        (_s as GameObject).transform.Find("shadow").GetComponent<UITexture>().mainTexture = s;
                        itemShadow = s;
                    });

            itemGO.transform.Find("Count").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;

            itemGO.SetActive(true);
        }


        // Reposition lays out the new cells, and the scrollbar returns to 0 before the eggs are
        // placed.
        itemGrid.GetComponent<UIGrid>().Reposition();

        transform.Find("scrollbars").GetComponent<UIScrollBar>().value = 0f;

        int index = 0;
        foreach (ushort key in data.selfInfo.dItem.Keys)
        {
            // Only items of type itITEM8 that checkInBag accepts get a cell. They are placed in
            // dictionary order, starting at cell 0.
            if (data.selfInfo.dItem[key].iType == dataDefine.ITEMTYPE.itITEM8)
            {
                if (Common.Singleton<GameData>.Instance.checkInBag(data.selfInfo.dItem[key].slot))
                {
                    dic_eggInfo.Add(itemGrid.Find(index.ToString()), data.selfInfo.dItem[key]);
                    // The index is copied and passed as the load argument, so the callback finds
                    // the right cell even after index has moved on.
                    int i = index;
                    Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + data.selfInfo.dItem[key].itemCount.typeId, i, (Texture t, object _t) =>
                    {
                        itemGrid.Find(_t.ToString()).GetComponent<UITexture>().mainTexture = t;
                    });
                    // The count label stays hidden for a single egg.
                    if (data.selfInfo.dItem[key].itemCount.count > 1)
                    {
                        itemGrid.Find(index + "/Count").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
                        itemGrid.Find(index + "/Count").GetComponent<UILabel>().text = data.selfInfo.dItem[key].itemCount.count.ToString();
                        itemGrid.Find(index + "/Count").gameObject.SetActive(true);
                    }
                    index++;
                }
            }
        }
        int _i = 0;
        foreach (Transform eggTrans in dic_eggInfo.Keys)
        {
            // Each cell's click passes its egg item as the first parameter, which eggClick casts
            // back.
            UIEventListener.Get(eggTrans).SetHande(eggClick, dic_eggInfo[eggTrans]);
            _i++;
        }

        // Selects the first egg by default. homeScene opens this panel only when getEggCount()
        // is above 0, so there is one.
        eggClick(dic_eggInfo.Keys.First().gameObject, dic_eggInfo[dic_eggInfo.Keys.First()]);
    }

    public override void initRes(System.Action<Object> cb_finished)
    {
        // Loads run one after another: mask, cell background, shadow, then highlight. cb_finished
        // fires only after the last one.
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, (Texture x, object _x) =>
        {
            mask.GetComponent<UITexture>().mainTexture = x;
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang1", null, (Texture f, object _f) =>
            {
                itemUnderBg = f;
                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/wpyyd", null, (Texture s, object _s) =>
                {
                    itemShadow = s;
                    Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/sgzf_04_gx", null, (Texture h, object _h) =>
                    {
                        highLight.GetComponent<UITexture>().mainTexture = h;
                        cb_finished(this);
                    });
                });
            });
        });
    }

    void eggClick(GameObject go, params object[] _params)
    {
        structDefine.itemInfo info = (structDefine.itemInfo)_params[0];

        // The highlight becomes a child of the clicked cell, centered on it.
        highLight.parent = go.transform;
        highLight.localPosition = Vector3.zero;
        highLight.gameObject.SetActive(true);

        curEgg = go.transform;

        // The egg's type id maps to a pet job id, which picks the head icon and the name. The
        // description comes from the egg item's own type id.
        ushort jobId = Common.Singleton<GameData>.Instance._ldb.getEggToPet(info.itemCount.typeId);
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/head/fight_" + jobId, null, (Texture h, object _h) =>
        {
            petInfoDes.Find("Icon").GetComponent<UITexture>().mainTexture = h;
        });
        petInfoDes.Find("Name").GetComponent<UILabel>().text = Common.Singleton<GameData>.Instance._ldb.getJobName(jobId);
        petInfoDes.Find("Des/Val").GetComponent<UILabel>().text = Common.Singleton<GameData>.Instance._ldb.getItemDes(info.itemCount.typeId).des.ToString();

    }
    void closeClick(GameObject go, params object[] _params)
    {
        Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_EGGHATCH);
    }

    void hatchClick(GameObject go, params object[] _params)
    {
        // Hands over the bag slot of the egg stored for curEgg.
        if (data.cb_Hatch != null)
            data.cb_Hatch(dic_eggInfo[curEgg].slot);
    }

    public override void onHide()
    {
        // The highlight moves back under the panel first, because DestroyChildren on the grid
        // would otherwise destroy it with the cell it sits in.
        highLight.parent = transform;
        highLight.gameObject.SetActive(false);
        dic_eggInfo.Clear();

        NGUITools.DestroyChildren(itemGrid);
        curEgg = null;

    }
    public override void onShow()
    {

    }
    #endregion
}
