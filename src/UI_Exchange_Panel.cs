/*
 * Runs the trading exchange window: a buy tab lists other players' listings for a chosen item
 * category, and a sale tab shows backpack items next to the player's own listing slots. The caller
 * passes an EXCHANGE_DATA with role info and callbacks to initData; the panel sends requests
 * through those callbacks and receives server replies through cmdAssign handlers that onShow
 * registers and onHide removes. Buy rows arrive one item per reply and are paged by two counters,
 * while sale slots are redrawn from selfItems after each listing change. Several shared maps tie
 * row GameObjects to their records and track one countdown coroutine per waiting listing. initRes
 * loads the frame textures and reports completion only after all are assigned, so initData can use
 * them when it builds the rows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public class UI_Exchange_Panel : _baseUi {

    private UIPanel mainPanel;
    private UIPanel typePanel;
    private UIPanel buyItemsPanel;
    private UIPanel saleItemsPanel;
    private UIPanel bpItemsPanel;
    private UIPanel noticePanel;

    private UITable table;
    private Transform highLight;
    private Transform mask;
    private Transform underBg;
    private Transform topBg;
    private Transform bottomBg;
    private Transform titleBg;

    private Transform buyPanel;
    private Transform buyUnderBg;

    private Transform salePanel;
    private Transform saleUnderBg;

    private Transform btn_Buy;
    private Transform btn_Sale;

    public Transform btn_equip;
    public Transform btn_pet;
    public Transform btn_other;

    public Transform btn_weapon;
    public Transform btn_egg;
    public Transform btn_Sother;

    private Transform btn_close;

    private Transform buyItemPrefab;
    private Transform saleItemPrefab;
    private Transform bpItemPrefab;
    private Transform buyGrid;
    private Transform saleGrid;
    private Transform bpGrid;

    private Transform btn_salething;
    private Transform btn_getCoins;
    private Transform btn_buything;

    private Transform btn_getBack;
    private Transform btn_reSale;


    private Texture noneFrame;
    private Texture whiteFrame;
    private Texture greenFrame;
    private Texture blueFrame;
    private Texture purpleFrame;

    private Texture buyItemBg;
    private Texture buyItemChooseBg;
    private Texture saleItemBg;
    private Texture saleItemChooseBg;
    private Texture lockItemBg;
    private Texture canSaleItemBg;

    /// <summary>
    /// Passed into initData as a boxed object. The panel only reads selfInfo and calls these
    /// callbacks. The ones it calls directly are null-checked first, and cb_exchangeBuy and
    /// cb_putOn are passed on to the item-choose panel.
    /// </summary>
    public struct EXCHANGE_DATA
    {
        public getRoleInfo selfInfo;
        public Action<dataDefine.ITEMTYPE, uint> cb_itemType;
        public Action<uint> cb_putOff;
        public Action cb_getCoins;
        public Action<uint, ushort, short, int> cb_exchangeBuy;
        public Action<ushort, short, int> cb_putOn;
        public Action<uint> cb_getBack;
        public Action<uint> cb_continueOnSale;
    }

    private UIAtlas sharedAtlas;

    /// <summary>
    /// Until initData runs, every callback here is null, so the null checks in the click handlers
    /// make them do nothing.
    /// </summary>
    private EXCHANGE_DATA data = new EXCHANGE_DATA();

    /// <summary>
    /// Holds all category sub-buttons in one flat array: indices 0-5 are the equip children, 6-9
    /// the pet children and 10-17 the other children. Each button's index is also its click
    /// parameter and the key that ItemsClick and refreshBuyItems map to an item type.
    /// </summary>
    private Transform[] arr_AllItems = new Transform[18];

    /// <summary>
    /// Holds the sale-tab listing slots built in initUI, one per entry of the VIP sale-count
    /// config. A slot's position matches the position of its record in selfItems.
    /// </summary>
    private Transform[] arr_SaleItems = new Transform[5];

    /// <summary>
    /// Index (0 equip, 1 pet, 2 other) of the most recently clicked group button, so typeClick can
    /// collapse that group's sprite state when a different group is opened.
    /// </summary>
    private int lastidx = -1;
    /// <summary>
    /// Number of equip sub-buttons, which is also the flat index of the first pet sub-button.
    /// equipidx + petidx = 10 is the first "other" sub-button.
    /// </summary>
    private const int equipidx = 6;
    private const int petidx = 4;
    private const int otheridx = 8;

    public UIScrollBar scrollBar;

    public float barVal;

    /// <summary>
    /// Flat index of the selected sub-category. refreshBuyItems reuses it to request the next page
    /// of the same type.
    /// </summary>
    private int lastItemIdx = -1;
    /// <summary>
    /// Tracks which tab is showing. chooseClick flips it instead of reading which button was
    /// pressed.
    /// </summary>
    private bool isBuyPanel = false;
    private GameObject lastChoose = null;
    private bool isEquipShow = false;
    private bool isPetShow = false;
    private bool isOtherShow = false;
    private GameObject lastClickType = null;
    private GameObject lastClickItem = null;

    /// <summary>
    /// The player's own listings. Slot i of arr_SaleItems displays selfItems[i].
    /// </summary>
    List<structDefine.tradeSelfItem> selfItems = new List<structDefine.tradeSelfItem>();

    /// <summary>
    /// Running count of buy rows received for the current category since ItemsClick reset it. Each
    /// page request sends this count.
    /// </summary>
    private uint sendIdx = 0;

    private GameObject lastClickBuyItem = null;
    /// <summary>
    /// The buy-row frame currently held down. The async item-info reply compares against it and
    /// opens its popup only while the same frame is still pressed.
    /// </summary>
    private GameObject pressedBuyItem = null;
    private structDefine.tradeItemInfo curBuyItemInfo = null;
    private structDefine.itemInfo curItemInfo = null;
    private GameObject lastSaleItem = null;

    /// <summary>
    /// Buy replies counted since the last page request. refreshBuyItems asks for more only once
    /// this reaches 21, and resets it when it sends a request.
    /// </summary>
    private int curBuyItemsidx = 0;

    /// <summary>
    /// Maps each filled sale slot to its listing. Click, get-back, re-sale and press handlers use
    /// it to find the record behind a slot.
    /// </summary>
    Dictionary<GameObject, structDefine.tradeSelfItem> dic_AllSaleItems = new Dictionary<GameObject, structDefine.tradeSelfItem>();
    /// <summary>
    /// Maps each buy row to its listing. cb_buyItems and buyItemPress look rows up here, and
    /// ItemsClick clears it whenever the category changes.
    /// </summary>
    Dictionary<GameObject, structDefine.tradeItemInfo> dic_AllBuyItems = new Dictionary<GameObject, structDefine.tradeItemInfo>();
    /// <summary>
    /// The same listings in arrival order. setBuyItem checks it to drop a listing that arrives
    /// twice.
    /// </summary>
    List<structDefine.tradeItemInfo> lsAllBuyItems = new List<structDefine.tradeItemInfo>();

    /// <summary>
    /// One countdown coroutine per waiting listing. Every full redraw stops and clears all of them
    /// before setSaleItem starts new ones, so a slot never runs two countdowns.
    /// </summary>
    Dictionary<structDefine.tradeSelfItem, Coroutine> dic_CoroutineforItems = new Dictionary<structDefine.tradeSelfItem, Coroutine>();

    /// <summary>
    /// Caches child references by fixed hierarchy paths and wires every button. Any Find path that
    /// does not match the prefab returns null, and the calls chained on it then throw.
    /// </summary>
    private void Awake()
    {
        mainPanel = transform.GetComponent<UIPanel>();
        typePanel = transform.Find("buyPanel/typePanel").GetComponent<UIPanel>();
        buyItemsPanel = transform.Find("buyPanel/itemsPanel").GetComponent<UIPanel>();
        saleItemsPanel = transform.Find("salePanel/itemsPanel").GetComponent<UIPanel>();
        bpItemsPanel = transform.Find("salePanel/backpackPanel").GetComponent<UIPanel>();
        noticePanel = transform.Find("getBackOrReSale").GetComponent<UIPanel>();

        table = transform.Find("buyPanel/typePanel/table").GetComponent<UITable>();
        highLight = transform.Find("salePanel/backpackPanel/highLight");
        mask = transform.Find("Mask");
        underBg = transform.Find("Bg/underBg");
        topBg = transform.Find("Bg/topBg");
        bottomBg = transform.Find("Bg/bottomBg");
        titleBg = transform.Find("Bg/titleBg");
   
        buyPanel = transform.Find("buyPanel");
        buyUnderBg = buyPanel.Find("underBg");

        salePanel = transform.Find("salePanel");
        saleUnderBg = salePanel.Find("underBg");

        btn_Buy = transform.Find("btn_buy");
        btn_Sale = transform.Find("btn_sale");
        
        btn_close = transform.Find("btn_close");

        btn_salething = salePanel.Find("btn_salething");
        btn_buything = buyPanel.Find("btn_buything");
        btn_getCoins = salePanel.Find("btn_getCoins");

        btn_getBack = noticePanel.transform.Find("btn_getBack");
        btn_reSale = noticePanel.transform.Find("btn_reSale");

        buyItemPrefab = buyPanel.Find("itemsPanel/itemPrefab");
        saleItemPrefab = salePanel.Find("itemsPanel/itemPrefab");
        bpItemPrefab = salePanel.Find("backpackPanel/frame");

        buyGrid = buyPanel.Find("itemsPanel/Grid");
        saleGrid = salePanel.Find("itemsPanel/Grid");
        bpGrid = salePanel.Find("backpackPanel/Grid");

        // The number after each handler is delivered as _params[0]: 0, 1 and 2 select the equip,
        // pet and other groups in typeClick.
        UIEventListener.Get(btn_equip).SetHande(typeClick, 0);
        UIEventListener.Get(btn_pet).SetHande(typeClick, 1);
        UIEventListener.Get(btn_other).SetHande(typeClick, 2);

        UIEventListener.Get(btn_Buy).SetHande(chooseClick);
        UIEventListener.Get(btn_Sale).SetHande(chooseClick);


        UIEventListener.Get(btn_close).SetHande(closeClick);

        UIEventListener.Get(btn_salething).SetHande(saleClick);
        UIEventListener.Get(btn_getCoins).SetHande(getCoinsClick);
        UIEventListener.Get(btn_buything).SetHande(buyClick);

        UIEventListener.Get(btn_getBack).SetHande(getClick);
        UIEventListener.Get(btn_reSale).SetHande(reSaleClick);

        // Fills arr_AllItems from the three child lists in order (6, 4, then 8 children). Each
        // button is registered with its flat index, so ItemsClick can switch on one number.
        for (int i = 0; i < 6; i++)
        {
            arr_AllItems[i] = typePanel.transform.Find("table/equip/equipItems").GetChild(i);
            UIEventListener.Get(arr_AllItems[i]).SetHande(ItemsClick, i);
        }

        for (int i = 0; i < 4; i++)
        {
            arr_AllItems[6 + i] = typePanel.transform.Find("table/pet/petItems").GetChild(i);
            UIEventListener.Get(arr_AllItems[6 + i]).SetHande(ItemsClick, 6 + i);
        }

        for (int i = 0; i < 8; i++)
        {
            arr_AllItems[6 + 4 + i] = typePanel.transform.Find("table/other/otherItems").GetChild(i);
            UIEventListener.Get(arr_AllItems[6 + 4 + i]).SetHande(ItemsClick, 6 + 4 + i);
        }
    }


    // Use this for initialization
    void Start()
    {
        initUI();
    }

    

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Starts asynchronous texture and atlas loads whose callbacks assign textures when they
    /// arrive, then builds the locked sale slots and hooks up scrolling. Textures assigned in
    /// callbacks stay null until their load finishes.
    /// </summary>
    private void initUI()
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/exchange/pmh_24_di", null, (x, i) =>
        {
            underBg.GetComponent<UITexture>().mainTexture = x;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangs1", null, (x, i) =>
        {
            topBg.GetComponent<UITexture>().mainTexture = x;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangx1", null, (x, i) =>
        {
            bottomBg.GetComponent<UITexture>().mainTexture = x;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/titleb", null, (x, i) =>
        {
            titleBg.GetComponent<UITexture>().mainTexture = x;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/exchange/pmh_22_di1", null, (x, i) =>
        {
            buyUnderBg.GetComponent<UITexture>().mainTexture = x;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/exchange/pmh_23_di2", null, (x, i) =>
        {
            saleUnderBg.GetComponent<UITexture>().mainTexture = x;
        });

        // Assigning the loaded texture to the prefab means buy rows cloned after this load inherit
        // it. buyItemBg is kept so a row can be switched back from the chosen state.
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/exchange/pmh_07_xk", null, (buy, _buy) =>
        {
            buyItemBg = buy;
            buyItemPrefab.GetComponent<UITexture>().mainTexture = buy;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/exchange/pmh_08_xk", null, (bc, _bc) =>
        {
            buyItemChooseBg = bc;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/exchange/pmh_01_jmk", null, (cansale, _cansale) =>
        {
            canSaleItemBg = cansale;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/exchange/pmh_04_jmk", null, (sale, _sale) =>
        {
            saleItemBg = sale;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/exchange/pmh_05_jmk", null, (salec, _salec) =>
        {
            saleItemChooseBg = salec;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/exchange/pmh_tck", null, (x, i) =>
        {
            noticePanel.transform.Find("bg").GetComponent<UITexture>().mainTexture = x;
        });

        // Setting the atlas on the prefabs' star sprites lets clones inherit it. sharedAtlas is
        // also kept for the stars that setItemLevel clones.
        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (t, p) =>
        {
            sharedAtlas = t;
            btn_close.GetComponent<UISprite>().atlas = t;
            buyPanel.Find("coins/icon").GetComponent<UISprite>().atlas = t;
            salePanel.Find("getCoins/coins/icon").GetComponent<UISprite>().atlas = t;
            buyItemPrefab.Find("frame/star").GetComponent<UISprite>().atlas = t;
            saleItemPrefab.Find("frame/star").GetComponent<UISprite>().atlas = t;
            bpItemPrefab.Find("star").GetComponent<UISprite>().atlas = t;
        });

        setFont(transform);

        //初始化售卖栏
        for(int i = 0; i < Common.Singleton<GameData>.Instance._ldb.getConfigInfo().lsVipLvOpenSaleCount.Count; i++)
        {
            // Each clone is named by its index, and setOpenItems uses those names again.
            GameObject go = GameObject.Instantiate(saleItemPrefab.gameObject);
            go.name = i.ToString();
            arr_SaleItems[i] = go.transform;
            // The load is asynchronous, so lockItemBg is usually still null on later iterations as
            // well. Each such iteration starts its own load and passes its slot as the callback
            // state, so that slot gets the texture directly.
            if(lockItemBg == null)
            {
                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/exchange/pmh_00_jmk", go, (lockbg, _lockbg) =>
                {
                    lockItemBg = lockbg;
                    ((GameObject)_lockbg).GetComponent<UITexture>().mainTexture = lockbg;
                });
            }
            else
            {
                go.GetComponent<UITexture>().mainTexture = lockItemBg;
            }
            // The lock label shows the VIP level taken from the config entry at this slot's index.
            go.transform.Find("lockVal").GetComponent<UILabel>().text = "VIP等级" + Common.Singleton<GameData>.Instance._ldb.getConfigInfo().lsVipLvOpenSaleCount[i] + "解锁";
            go.transform.Find("lockVal").gameObject.SetActive(true);
            go.transform.parent = saleGrid;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
        }
        // The grid lays the new slots out only after all of them are parented under it.
        saleGrid.GetComponent<UIGrid>().Reposition();

        // When a drag of the buy list ends, refreshBuyItems decides whether to request another
        // page.
        buyItemsPanel.GetComponent<UIScrollView>().onDragFinished = refreshBuyItems;

        // Keeps barVal in step with the scroll bar. refreshBuyItems treats a value of 1 or more as
        // scrolled to the bottom.
        scrollBar.onChange.Add(new EventDelegate(() =>
        {
            barVal = scrollBar.value;
        }));

    }

    /// <summary>
    /// The sub-panels sit one level above the main panel and the notice panel two levels above, so
    /// the get-back/re-sale dialog draws over the lists. For example, sortOrder 10 gives 11 for the
    /// scroll panels and 12 for the notice.
    /// </summary>
    public override void setSortOrder(int sortOrder)
    {
        this.mainPanel.sortingOrder = sortOrder;
        this.mainPanel.depth = sortOrder;

        this.typePanel.sortingOrder = this.mainPanel.sortingOrder + 1;
        this.typePanel.depth = this.mainPanel.depth + 1;
        this.buyItemsPanel.sortingOrder = this.mainPanel.sortingOrder + 1;
        this.buyItemsPanel.depth = this.mainPanel.depth + 1;
        this.saleItemsPanel.sortingOrder = this.mainPanel.sortingOrder + 1;
        this.saleItemsPanel.depth = this.mainPanel.depth + 1;
        this.bpItemsPanel.sortingOrder = this.mainPanel.sortingOrder + 1;
        this.bpItemsPanel.depth = this.mainPanel.depth + 1;

        this.noticePanel.sortingOrder = this.mainPanel.sortingOrder + 2;
        this.noticePanel.depth = this.mainPanel.depth + 2;
    }

    /// <summary>
    /// Fills the panel from the caller's data each time it is shown: coin labels, backpack grid and
    /// sale slots, and then it forces the buy tab. It uses the frame textures that initRes loads.
    /// </summary>
    public override void initData(System.Object _data)
    {
        this.data = (EXCHANGE_DATA)_data;

        buyPanel.Find("coins/val").GetComponent<UILabel>().text = data.selfInfo.coins.ToString();
        salePanel.Find("getCoins/coins/val").GetComponent<UILabel>().text = data.selfInfo.tradeCoins.ToString();

        setBackPackItems();

        // From here the panel's listings list is the same list object that the role info holds.
        selfItems = data.selfInfo.lsTsItem;

        // With no listings, this only unlocks the slots the VIP level allows. Filled slots are
        // drawn later, when the listings handlers run setSaleItem.
        if (selfItems.Count <= 0)
        {
            setOpenItems();
        }


        // onHide leaves isBuyPanel false and lastChoose null, so this call always takes the branch
        // that shows the buy panel.
        chooseClick(btn_Buy.gameObject);


        table.Reposition();
    }

    /// <summary>
    /// Chains the loads so each starts only after the previous one has finished. cb_finished
    /// therefore runs once every frame texture and the highlight texture is assigned.
    /// </summary>
    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, (m, _m) =>
        {
            mask.GetComponent<UITexture>().mainTexture = m;
            noticePanel.transform.Find("mask").GetComponent<UITexture>().mainTexture = m;

            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang2", null, (y, j) =>
            {
                noneFrame = y;

                noticePanel.transform.Find("icon/bg").GetComponent<UITexture>().mainTexture = y;

                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang7", null, (w, _w) =>
                {
                    whiteFrame = w;

                    Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang3", null, (g, _g) =>
                    {
                        greenFrame = g;

                        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang4", null, (b, _b) =>
                        {
                            blueFrame = b;

                            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang5", null, (p, _p) =>
                            {
                                purpleFrame = p;

                                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/sgzf_04_gx", null, (h, _h) =>
                                {
                                    highLight.GetComponent<UITexture>().mainTexture = h;

                                    cb_finished(this);
                                });
                            });
                        });
                    });

                });
            });


        });
    }

    /// <summary>
    /// Resets selection and highlight state, so the next initData starts from the buy tab with
    /// nothing chosen. It also removes every handler that onShow registered.
    /// </summary>
    public override void onHide()
    {
        // The highlight may be parented to a backpack item. It is moved back to the panel first,
        // so destroying the grid's children below does not destroy it too.
        highLight.parent = bpItemsPanel.transform;
        highLight.gameObject.SetActive(false);
        NGUITools.DestroyChildren(bpGrid);
        isBuyPanel = false;
        lastChoose = null;
        if (lastClickBuyItem != null)
        {
            lastClickBuyItem.GetComponent<UITexture>().mainTexture = buyItemBg;
        }
        lastClickBuyItem = null;
        curItemInfo = null;
        curBuyItemInfo = null;
        lastSaleItem = null;
        // Returns every sale slot to the locked look.
        resetSaleItems();

        // Each Unregister matches a Register in onShow with the same command and handler.
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.gd_tsItem, cb_selfSaleItems);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_tradePutOff, cb_itemPutOff);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_tradeSellItem, cb_itemPutOn);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_tradeGetBack, cb_itemGetBack);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.gd_tradeItemInfo, cb_allBuyItemInfo);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_tradeBuy, cb_buyItems);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_tradeTakeCoins, cb_getCoins);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_coins, cb_CoinChange);
    }

    /// <summary>
    /// Server replies reach the panel only while it is shown. Each command is routed to one cb_
    /// handler below.
    /// </summary>
    public override void onShow()
    {
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.gd_tsItem, cb_selfSaleItems);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_tradePutOff, cb_itemPutOff);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_tradeSellItem, cb_itemPutOn);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_tradeGetBack, cb_itemGetBack);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.gd_tradeItemInfo, cb_allBuyItemInfo);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_tradeBuy, cb_buyItems);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_tradeTakeCoins, cb_getCoins);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_coins, cb_CoinChange);
    }

    #region 按钮点击回调

    /// <summary>
    /// Switches between the buy and sale tabs. Clicking the tab that is already chosen does
    /// nothing, and any other click flips isBuyPanel.
    /// </summary>
    private void chooseClick(GameObject go,params object[] _params)
    {

        if (lastChoose != null)
        {
            if(lastChoose == go)
            {
                return;
            }
        }

        lastChoose = go;
        // The flag describes the current tab, so when it is true the click moves to the sale tab.
        if (isBuyPanel)
        {
            isBuyPanel = false;
            
            btn_Buy.GetComponent<UISprite>().spriteName = "pmh_21_yqa";
            btn_Sale.GetComponent<UISprite>().spriteName = "pmh_18_yql";
            buyPanel.gameObject.SetActive(false);
            salePanel.gameObject.SetActive(true);
            // Rebuilds the backpack grid on every switch to the sale tab, so it reflects the
            // current backpack contents.
            setBackPackItems();
        }
        else
        {
            isBuyPanel = true;
            btn_Buy.GetComponent<UISprite>().spriteName = "pmh_19_yql";
            btn_Sale.GetComponent<UISprite>().spriteName = "pmh_20_yqa";
            buyPanel.gameObject.SetActive(true);
            salePanel.gameObject.SetActive(false);
        }
    }



    /// <summary>
    /// Expands or collapses one of the three category groups (_params[0]: 0 equip, 1 pet, 2 other).
    /// Opening a group selects its first sub-category, which starts a buy-list request.
    /// </summary>
    private void typeClick(GameObject go,params object[] _params)
    {

        int _idx = (int)_params[0];
        if (lastClickType != null)
        {
            if (lastClickType != go)
            {
                // Only a previously clicked group that is still expanded (its tween target active)
                // is collapsed, by resetting its flag and sprites and playing its tween.
                if (lastClickType.GetComponent<UIPlayTween>().tweenTarget.gameObject.activeInHierarchy)
                {
                    if (lastidx != -1)
                    {
                        switch (lastidx)
                        {
                            case 0:
                                isEquipShow = false;
                                btn_equip.FindChild("btnBg").GetComponent<UISprite>().spriteName = "a" + (lastidx + 1);
                                break;
                            case 1:
                                isPetShow = false;
                                btn_pet.FindChild("btnBg").GetComponent<UISprite>().spriteName = "a" + (lastidx + 1);
                                break;
                            case 2:
                                isOtherShow = false;
                                btn_other.FindChild("btnBg").GetComponent<UISprite>().spriteName = "a" + (lastidx + 1);
                                break;
                        }
                        lastClickType.GetComponent<UISprite>().spriteName = "pmh_15_byq";
                    }
                    // Plays the previous group's tween, which collapses it in the table layout.
                    lastClickType.GetComponent<UIPlayTween>().Play(true);
                }
            }
        }


        // The group's unselected background sprite name is the selected one with an "a" prefix, as
        // the two branches below show.
        lastClickType = go;
        lastidx = _idx;
        switch (_idx)
        {
            case 0:
                if (isEquipShow)
                {
                    isEquipShow = false;
                    btn_equip.GetComponent<UISprite>().spriteName = "pmh_15_byq";
                    btn_equip.FindChild("btnBg").GetComponent<UISprite>().spriteName = "a"+(_idx + 1);
                   

                }
                else
                {
                    isEquipShow = true;
                    btn_equip.GetComponent<UISprite>().spriteName = "pmh_17_byq";
                    btn_equip.FindChild("btnBg").GetComponent<UISprite>().spriteName = (_idx + 1).ToString();
                    // Opening equip selects its first sub-button, flat index 0, which ItemsClick
                    // maps to weapons.
                    ItemsClick(btn_weapon.gameObject,0);
                }
                break;
            case 1:
                if (isPetShow)
                {
                    isPetShow = false;
                    btn_pet.GetComponent<UISprite>().spriteName = "pmh_15_byq";
                    btn_pet.FindChild("btnBg").GetComponent<UISprite>().spriteName = "a" + (_idx + 1);
                }
                else
                {
                    isPetShow = true;
                    btn_pet.GetComponent<UISprite>().spriteName = "pmh_17_byq";
                    btn_pet.FindChild("btnBg").GetComponent<UISprite>().spriteName = (_idx + 1).ToString();

                    // equipidx (6) is the flat index of the first pet sub-button.
                    ItemsClick(btn_egg.gameObject,equipidx);
                }
                break;
            case 2:
                if (isOtherShow)
                {
                    isOtherShow = false;
                    btn_other.GetComponent<UISprite>().spriteName = "pmh_15_byq";
                    btn_other.FindChild("btnBg").GetComponent<UISprite>().spriteName = "a" + (_idx + 1);
                }
                else
                {
                    isOtherShow = true;
                    btn_other.GetComponent<UISprite>().spriteName = "pmh_17_byq";
                    btn_other.FindChild("btnBg").GetComponent<UISprite>().spriteName = (_idx + 1).ToString();

                    // equipidx + petidx = 10 is the flat index of the first "other" sub-button.
                    ItemsClick(btn_Sother.gameObject, equipidx + petidx);
                }
                break;
        }

        table.Reposition();
        typePanel.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Selects one sub-category by flat index. It clears the buy list and paging counters, then
    /// asks for the first page of that item type with sendIdx 0. Clicking the selected item again
    /// returns before anything is reset.
    /// </summary>
    private void ItemsClick(GameObject go, params object[] _params)
    {
        int _idx = (int)_params[0];


        if (lastClickItem != null)
        {
            if (lastClickItem == go)
                return;

            if (lastItemIdx != -1)
            {
                // Deselects the previous item by adding the "a" prefix back to its background
                // sprite name. Selecting strips that first character below, so the two steps must
                // stay paired.
                lastClickItem.transform.Find("btnBg").GetComponent<UISprite>().spriteName = "a" + lastClickItem.transform.Find("btnBg").GetComponent<UISprite>().spriteName;
                lastClickItem.GetComponent<UISprite>().spriteName = "pmh_16_syq";
            }
        }

        lastClickItem = go;
        lastItemIdx = _idx;
        // Scrolls back to the top and clears all rows before the new category's replies arrive.
        // The paging counters are reset at the same time.
        buyItemsPanel.GetComponent<UIScrollView>().ResetPosition();
        buyItemsPanel.transform.localPosition = new Vector3(buyItemsPanel.transform.localPosition.x, 0);
        buyItemsPanel.clipOffset = Vector2.zero;
        NGUITools.DestroyChildren(buyGrid);
        buyGrid.GetComponent<UIGrid>().Reposition();
        buyGrid.GetComponent<UIGrid>().repositionNow = true;
        curBuyItemInfo = null;

        curBuyItemsidx = 0;
        sendIdx = 0;

        lsAllBuyItems.Clear();
        dic_AllBuyItems.Clear();

        // Substring(1) assumes the current name starts with the one-character prefix. On a name of
        // length 0 it returns an empty string.
        go.transform.Find("btnBg").GetComponent<UISprite>().spriteName = go.transform.Find("btnBg").GetComponent<UISprite>().spriteName.Substring(1);
        go.GetComponent<UISprite>().spriteName = "pmh_18_syq";

        // Maps each flat index to the item type for that sub-category. refreshBuyItems repeats the
        // same mapping for later pages.
        switch (_idx)
        {
            case 0:
                if (data.cb_itemType != null)
                {
                    data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_WEAPON, sendIdx);
                }
                break;
            case 1:
                if(data.cb_itemType != null)
                {
                    data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_HELMET, sendIdx);
                }
                break;
            case 2:
                if(data.cb_itemType != null)
                {
                    data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_ARMOR, sendIdx);
                }
                break;
            case 3:
                if (data.cb_itemType != null)
                {
                    data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_CAPE, sendIdx);
                }
                break;
            case 4:
                if (data.cb_itemType != null)
                {
                    data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_BOOTS, sendIdx);
                }
                break;
            case 5:
                if (data.cb_itemType != null)
                {
                    data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_SHOULDER, sendIdx);
                }
                break;
            case 6:
                if (data.cb_itemType != null)
                {

                    data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_EGG, sendIdx);
                }
                break;
            case 7:
                if (data.cb_itemType != null)
                {
                    data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_FAINTED, sendIdx);
                }
                break;
            case 8:
                if (data.cb_itemType != null)
                {
                    data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_RETURNEGG, sendIdx);
                }
                break;
            case 9:
                if (data.cb_itemType != null)
                {
                    data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_RESETPOINT, sendIdx);
                }
                break;
            case 10:
                if (data.cb_itemType != null)
                {
                    data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_REVIVEHEALTH, sendIdx);
                }
                break;
            case 11:
                if (data.cb_itemType != null)
                {
                    data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_MATERIAL, sendIdx);
                }
                break;
            case 12:
                break;
            case 13:
                if (data.cb_itemType != null)
                {
                    data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_TOKEN, sendIdx);
                }
                break;
            case 14:
                if (data.cb_itemType != null)
                {
                    data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_STOREITEM, sendIdx);
                }
                break;
            case 15:
                if (data.cb_itemType != null)
                {
                    data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_LATENTCYITEM, sendIdx);
                }
                break;
            case 16:
                if(data.cb_itemType != null)
                {
                    data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_RUNEFRAGMENT, sendIdx);
                }
                break;
            case 17:
                if(data.cb_itemType != null)
                {
                    data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_SKIN, sendIdx);
                }
                break;
        }
        table.Reposition();
    }

    /// <summary>
    /// Marks a buy row as the chosen listing. It swaps the previous row back to the plain
    /// background and stores the listing for buyClick.
    /// </summary>
    private void buyItemsClick(GameObject go, params object[] _params)
    {
        structDefine.tradeItemInfo _idx = (structDefine.tradeItemInfo)_params[0];

        if (lastClickBuyItem == go)
        {
            return;
        }

        if (lastClickBuyItem != null)
        {
            lastClickBuyItem.GetComponent<UITexture>().mainTexture = buyItemBg;
        }
        lastClickBuyItem = go;
        curBuyItemInfo = _idx;
        go.GetComponent<UITexture>().mainTexture = buyItemChooseBg;
    }



    /// <summary>
    /// Records the clicked backpack item as the one saleClick will list.
    /// </summary>
    private void bpClick(GameObject go, params object[] _params)
    {
        structDefine.itemInfo _info = (structDefine.itemInfo)_params[0];
        curItemInfo = _info;
    }

    /// <summary>
    /// Opens the item-choose panel in buy mode for the chosen listing. That panel receives
    /// cb_exchangeBuy and performs the purchase request.
    /// </summary>
    private void buyClick(GameObject go, params object[] _params)
    {
        if (curBuyItemInfo == null)
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("请先选择要购买的物品!");
            return;
        }


        Common.Singleton<uiMgr>.Instance.showUi<UI_ItemChoose_Panel>(uiDefine.UI_TYPE.UI_ITEMCHOOSE, (ui) =>
        {
            UI_ItemChoose_Panel.ITEMCHOOSE_DATA _d = new UI_ItemChoose_Panel.ITEMCHOOSE_DATA();
            _d.selfInfo = data.selfInfo;
            _d.type = UI_ItemChoose_Panel.showType.buy;
            _d.buyItemInfo = curBuyItemInfo;
            _d.cb_exchangeBuy = data.cb_exchangeBuy;
            ui.initData(_d);
        });
    }

    /// <summary>
    /// Opens the item-choose panel in backpack mode to list the chosen item. It passes how many
    /// listings exist and how many slots the VIP level opens.
    /// </summary>
    private void saleClick(GameObject go, params object[] _params)
    {
        if (curItemInfo == null)
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("请先选择要寄售的物品!");
            return;
        }
        // The highlight is hidden and parented back to the panel before the popup opens.
        highLight.parent = bpItemsPanel.transform;
        highLight.gameObject.SetActive(false);
        Common.Singleton<uiMgr>.Instance.showUi<UI_ItemChoose_Panel>(uiDefine.UI_TYPE.UI_ITEMCHOOSE, (ui) =>
        {
            UI_ItemChoose_Panel.ITEMCHOOSE_DATA _d = new UI_ItemChoose_Panel.ITEMCHOOSE_DATA();
            _d.selfInfo = data.selfInfo;
            _d.type = UI_ItemChoose_Panel.showType.backpack;
            _d.backpackItemInfo = curItemInfo;
            _d.havePutOnItems = selfItems.Count;
            // Same formula as setOpenItems: VIP 7 gives 7 / 3 + 1 = 3 open slots.
            _d.openItems = (Common.Singleton<GameData>.Instance.getVipLv() / 3) + 1;
            _d.cb_putOn = data.cb_putOn;
            // Clears the selection inside the callback, after the item has been copied into _d, so
            // another sale needs a new selection.
            curItemInfo = null;
            ui.initData(_d);
        });
    }

    /// <summary>
    /// Sends a get-back request for the highlighted timed-out listing, then clears the highlight
    /// and closes the notice. Without a highlighted listing that is mapped, the notice stays open.
    /// </summary>
    private void getClick(GameObject go, params object[] _params)
    {

        if(lastSaleItem != null)
        {
            if (dic_AllSaleItems.ContainsKey(lastSaleItem))
            {
                if (data.cb_getBack != null)
                {
                    data.cb_getBack(dic_AllSaleItems[lastSaleItem].id);
                }
                lastSaleItem.GetComponent<UITexture>().mainTexture = saleItemBg;
                lastSaleItem = null;
                noticePanel.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Works like getClick, but sends cb_continueOnSale for the listing's id.
    /// </summary>
    private void reSaleClick(GameObject go, params object[] _params)
    {
        if (lastSaleItem != null)
        {
            if (dic_AllSaleItems.ContainsKey(lastSaleItem))
            {
                if (data.cb_continueOnSale != null)
                {
                    data.cb_continueOnSale(dic_AllSaleItems[lastSaleItem].id);
                }
                lastSaleItem.GetComponent<UITexture>().mainTexture = saleItemBg;
                lastSaleItem = null;
                noticePanel.gameObject.SetActive(false);
                
            }
        }
    }

    //寄售上架的物品点击
    private void saleItemClick(GameObject go, params object[] _params)
    {
        // Highlights a filled sale slot and acts on the listing's state. A timed-out listing fills
        // the notice panel and shows it once the icon loads. A waiting listing asks for
        // confirmation to withdraw it. A finished listing is only highlighted.
        structDefine.tradeSelfItem saleItemInfo = (structDefine.tradeSelfItem)_params[0];
        if (lastSaleItem != null)
        {
            lastSaleItem.GetComponent<UITexture>().mainTexture = saleItemBg;

        }

        go.GetComponent<UITexture>().mainTexture = saleItemChooseBg;
        lastSaleItem = go;

        // The notice's get-back and re-sale buttons act on lastSaleItem, which is set just above,
        // so that assignment must happen before the notice appears.
        switch (saleItemInfo.tState)
        {
            case dataDefine.TRADESTATE.TRADESTATE_TIMEOUT:
                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + saleItemInfo.info.itemCount.typeId, null, (t, _t) =>
                {
                    noticePanel.transform.Find("icon").GetComponent<UITexture>().mainTexture = t;
                    noticePanel.transform.Find("name").GetComponent<UILabel>().text = Common.Singleton<GameData>.Instance._ldb.getItemDes(saleItemInfo.info.itemCount.typeId).itemName;
                    noticePanel.transform.Find("count/val").GetComponent<UILabel>().text = saleItemInfo.ic.count.ToString();
                    noticePanel.transform.Find("price/val").GetComponent<UILabel>().text = saleItemInfo.price.ToString();
                    noticePanel.gameObject.SetActive(true);
                });
                
                break;
            case dataDefine.TRADESTATE.TRADESTATE_WAITING:
                // Confirming sends cb_putOff and leaves the slot highlighted until cb_itemPutOff
                // updates it.
                Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("是否下架该物品?", (x) =>
                {
                    if(data.cb_putOff != null)
                    {
                        data.cb_putOff(saleItemInfo.id);
                    }
                    x.Close();
                }, (y) =>
                {
                    // Cancelling removes the highlight and clears the selection, so the get-back
                    // and re-sale handlers ignore the slot.
                    lastSaleItem.GetComponent<UITexture>().mainTexture = saleItemBg;
                    lastSaleItem = null;
                    y.Close();
                });
                break;
        }

    }

    /// <summary>
    /// Requests collection of trade earnings only when the cached tradeCoins is above zero.
    /// </summary>
    private void getCoinsClick(GameObject go, params object[] _params)
    {
        if(data.selfInfo.tradeCoins <= 0)
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("无金币可领取");
            return;
        }
        if(data.cb_getCoins != null)
        {
            data.cb_getCoins();
        }
    }

    private void closeClick(GameObject go, params object[] _params)
    {
        Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_EXCHANGE);
    }

#endregion

    //滑动到底部时加载更多可购买物品
    private void refreshBuyItems()
    {
        // Requests the next page of the current category only when at least 21 replies have come
        // since the last request and the scroll bar is at the bottom. Otherwise it only logs.
        if (curBuyItemsidx >= 21)
        {
            Debug.Log("还有东西");
            if (barVal >= 1f)
            {
                Debug.Log("执行刷新");
                // The reply counter is reset before the request, so another page can be requested
                // only after 21 more rows arrive. sendIdx keeps its running total: after 21 rows
                // the request passes 21.
                curBuyItemsidx = 0;
                if (data.cb_itemType == null)
                {
                    return;
                }
                switch (lastItemIdx)
                {
                    case 0: data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_WEAPON, sendIdx); break;
                    case 1: data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_HELMET, sendIdx); break;
                    case 2: data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_ARMOR, sendIdx); break;
                    case 3: data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_CAPE, sendIdx); break;
                    case 4: data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_BOOTS, sendIdx); break;
                    case 5: data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_SHOULDER, sendIdx); break;
                    case 6: data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_EGG, sendIdx); break;
                    case 7: data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_FAINTED, sendIdx); break;
                    case 8: data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_RETURNEGG, sendIdx); break;
                    case 9: data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_RESETPOINT, sendIdx); break;
                    case 10: data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_REVIVEHEALTH, sendIdx); break;
                    case 11: data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_MATERIAL, sendIdx); break;
                    case 13: data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_TOKEN, sendIdx); break;
                    case 14: data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_STOREITEM, sendIdx); break;
                    case 15: data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_LATENTCYITEM, sendIdx); break;
                    case 16: data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_RUNEFRAGMENT, sendIdx); break;
                    case 17: data.cb_itemType(dataDefine.ITEMTYPE.ITEMTYPE_SKIN, sendIdx); break;
                }
            }
            else
            {
                Debug.Log("不执行刷新");
            }
        }
        else
        {
            Debug.Log("没有东西 加载完毕");
        }
    }

    #region 消息回调

    /// <summary>
    /// One reply carries one listing. Both counters advance before the row is built, so
    /// refreshBuyItems and the next request see the new totals.
    /// </summary>
    private void cb_allBuyItemInfo(object[] cmd)
    {
        structDefine.tradeItemInfo itemInfo = (structDefine.tradeItemInfo)cmd[0];
        curBuyItemsidx++;
        sendIdx++;
        Debug.Log(curBuyItemsidx + "--" + sendIdx);
        setBuyItem(itemInfo);
        buyGrid.GetComponent<UIGrid>().Reposition();
        buyGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Replaces the listings with the server's list and redraws from scratch: all countdowns stop,
    /// the slot map is cleared, the slots open again by VIP level, and then they are filled.
    /// </summary>
    private void cb_selfSaleItems(object[] cmd)
    {
        selfItems = (List<structDefine.tradeSelfItem>)cmd[0];
        foreach (Coroutine co in dic_CoroutineforItems.Values)
        {
            StopCoroutine(co);
        }
        dic_CoroutineforItems.Clear();
        dic_AllSaleItems.Clear();
        setOpenItems();
        setSaleItem(selfItems);
    }

    /// <summary>
    /// Stops the withdrawn listing's countdown and sets its slot's state label to the not-sold
    /// text. Both the dictionary lookup and the loop depend on the received record matching the
    /// stored one, by key equality and by id.
    /// </summary>
    private void cb_itemPutOff(object[] cmd)
    {
        structDefine.tradeSelfItem item = (structDefine.tradeSelfItem)cmd[0];
        if (dic_CoroutineforItems.ContainsKey(item))
        {
            StopCoroutine(dic_CoroutineforItems[item]);
            dic_CoroutineforItems.Remove(item);
        }
        // Slot i shows selfItems[i], so the matching index is also the slot to update.
        for (int i = 0; i < selfItems.Count; i++)
        {
            if (item.id == selfItems[i].id)
            {
                arr_SaleItems[i].Find("state").GetComponent<UILabel>().text = "未出售";
            }
        }
    }

    /// <summary>
    /// Redraws the slots from the current selfItems rather than from cmd, and rebuilds the
    /// backpack, since the listed item has left it.
    /// </summary>
    private void cb_itemPutOn(object[] cmd)
    {
        foreach (Coroutine co in dic_CoroutineforItems.Values)
        {
            StopCoroutine(co);
        }
        dic_CoroutineforItems.Clear();
        dic_AllSaleItems.Clear();
        setSaleItem(selfItems);
        setBackPackItems();
    }

    /// <summary>
    /// Clears the selection, stops all countdowns, and redraws slots and backpack. The returned
    /// item reappears in the backpack grid.
    /// </summary>
    private void cb_itemGetBack(object[] cmd)
    {
        structDefine.tradeSelfItem item = (structDefine.tradeSelfItem)cmd[0];
        lastSaleItem = null;
        if (dic_CoroutineforItems.ContainsKey(item))
        {
            StopCoroutine(dic_CoroutineforItems[item]);
            dic_CoroutineforItems.Remove(item);
        }
        foreach (Coroutine co in dic_CoroutineforItems.Values)
        {
            StopCoroutine(co);
        }
        dic_CoroutineforItems.Clear();
        dic_AllSaleItems.Clear();
        setOpenItems();
        setSaleItem(selfItems);
        setBackPackItems();
    }

    /// <summary>
    /// cmd[0] is the trade id and cmd[2] the remaining count. The handler treats lastClickBuyItem
    /// as the purchased row, so it depends on that row still being selected when the reply arrives.
    /// </summary>
    private void cb_buyItems(object[] cmd)
    {
        uint tradeId = (uint)cmd[0];
        short leftCount = (short)cmd[2];
        // At zero, the row is dropped from both collections and its GameObject is found by name,
        // since setBuyItem names each row after its trade id.
        if (leftCount == 0)
        {
            lsAllBuyItems.Remove(dic_AllBuyItems[lastClickBuyItem]);
            dic_AllBuyItems.Remove(lastClickBuyItem);
            Destroy(buyGrid.Find(tradeId.ToString()).gameObject);
            buyGrid.GetComponent<UIGrid>().Reposition();
            buyGrid.GetComponent<UIGrid>().repositionNow = true;
        }
        else
        {
            // resetBuyItems updates the count label only for rows that are still in
            // dic_AllBuyItems.
            resetBuyItems(lastClickBuyItem, leftCount);
        }
    }

    /// <summary>
    /// Shows the value currently held in data.selfInfo.tradeCoins. Nothing is read from cmd.
    /// </summary>
    private void cb_getCoins(object[] cmd)
    {
        salePanel.Find("getCoins/coins/val").GetComponent<UILabel>().text = data.selfInfo.tradeCoins.ToString();
    }

    /// <summary>
    /// cmd[0] is the new coin total for the buy tab's label.
    /// </summary>
    private void cb_CoinChange(object[] cmd)
    {
        int coins = (int)cmd[0];
        buyPanel.Find("coins/val").GetComponent<UILabel>().text = coins.ToString();
    }

    #endregion

    //背包物品显示
    private void setBackPackItems()
    {
        // The highlight may sit under a backpack item, so it is moved out first to survive
        // DestroyChildren.
        highLight.parent = bpItemsPanel.transform;
        NGUITools.DestroyChildren(bpGrid);
        foreach (ushort key in data.selfInfo.dItem.Keys)
        {
            structDefine.itemInfo item = data.selfInfo.dItem[key];
            // Only items whose slot is from 20 up to 99 are shown.
            if (item.slot >= 20 && item.slot < 100)
            {
                GameObject go = GameObject.Instantiate(bpItemPrefab.gameObject);
                UIEventListener.Get(go).onPress = bpPress;
                // The name holds the item's dictionary key, which bpPress parses back with
                // ushort.Parse.
                go.name = key.ToString();
                // The clone is passed as the callback state, so the icon goes to the right item
                // even though the loop variable has moved on.
                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + item.itemCount.typeId, go, (t, _t) =>
                {
                    ((GameObject)_t).transform.Find("icon").GetComponent<UITexture>().mainTexture = t;
                });
                // Equipment gets a frame chosen by color and stars from its intensify level. Other
                // items get the plain frame and a count label.
                if (item.isEquip)
                {
                    structDefine.equipInfo equip = (structDefine.equipInfo)item;
                    setItemLevel(go.transform, equip.getIntensify());
                    switch (equip.getItemColor())
                    {
                        case dataDefine.ITEM_COLOR.COLOR_GREEN:
                            go.GetComponent<UITexture>().mainTexture = greenFrame;
                            break;
                        case dataDefine.ITEM_COLOR.COLOR_BLUE:
                            go.GetComponent<UITexture>().mainTexture = blueFrame;
                            break;
                        case dataDefine.ITEM_COLOR.COLOR_PURPLE:
                            go.GetComponent<UITexture>().mainTexture = purpleFrame;
                            break;
                        default:
                            go.GetComponent<UITexture>().mainTexture = whiteFrame;
                            break;
                    }
                }
                else
                {
                    go.GetComponent<UITexture>().mainTexture = noneFrame;
                    setItemCount(go.transform, item.itemCount.count);
                }
                go.transform.parent = bpGrid;
                go.transform.localScale = Vector3.one;
                go.SetActive(true);
                // A click stores the item for saleClick, and the press handler above shows the
                // info popup.
                UIEventListener.Get(go).SetHande(bpClick, item);
            }
        }
        bpGrid.GetComponent<UIGrid>().Reposition();
        bpGrid.GetComponent<UIGrid>().repositionNow = true;
        bpItemsPanel.GetComponent<UIScrollView>().ResetPosition();
    }

    //按VIP等级开放售卖栏
    private void setOpenItems()
    {
        // At VIP level 0 nothing is unlocked and every slot keeps its locked look.
        if (Common.Singleton<GameData>.Instance.getVipLv() != 0)
        {
            // Opens VIP / 3 + 1 slots, starting from slot 0. For example, VIP 1 or 2 opens 1 slot
            // and VIP 6 opens 3.
            int openCount = Common.Singleton<GameData>.Instance.getVipLv() / 3 + 1;
            for (int i = 0; i < openCount; i++)
            {
                arr_SaleItems[i].name = i.ToString();
                // Removes handlers and details left from a previous fill, so an open slot without
                // a listing shows only the empty background.
                UIEventListener.Get(arr_SaleItems[i]).SetHande(null);
                UIEventListener.Get(arr_SaleItems[i].Find("frame")).onPress = null;
                arr_SaleItems[i].GetComponent<UITexture>().mainTexture = canSaleItemBg;
                arr_SaleItems[i].Find("lockVal").gameObject.SetActive(false);
                arr_SaleItems[i].Find("frame").gameObject.SetActive(false);
                arr_SaleItems[i].Find("name").gameObject.SetActive(false);
                arr_SaleItems[i].Find("count").gameObject.SetActive(false);
                arr_SaleItems[i].Find("price").gameObject.SetActive(false);
                arr_SaleItems[i].Find("sold").gameObject.SetActive(false);
                arr_SaleItems[i].Find("state").gameObject.SetActive(false);
                NGUITools.DestroyChildren(arr_SaleItems[i].Find("frame/starPos"));
            }
        }
    }

    //自身寄售物品设置
    private void setSaleItem(List<structDefine.tradeSelfItem> selfItems)
    {
        // Fills slot i with selfItems[i]. Slots beyond the list's count are left as they were.
        for (int i = 0; i < selfItems.Count; i++)
        {
            Transform slot = arr_SaleItems[i];
            structDefine.tradeSelfItem saleItem = selfItems[i];

            UIEventListener.Get(slot).SetHande(saleItemClick, saleItem);
            // Renaming the slot to the listing id overwrites the index name given in initUI.
            // setOpenItems sets that index name back.
            slot.name = saleItem.id.ToString();
            // The slot map is cleared before each full redraw. The check keeps a second pass over
            // the same slot from adding a duplicate key.
            if (!dic_AllSaleItems.ContainsKey(slot.gameObject))
            {
                dic_AllSaleItems.Add(slot.gameObject, saleItem);
            }
            slot.GetComponent<UITexture>().mainTexture = saleItemBg;
            slot.Find("lockVal").gameObject.SetActive(false);
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + saleItem.info.itemCount.typeId, slot, (t, _t) =>
            {
                ((Transform)_t).Find("frame/icon").GetComponent<UITexture>().mainTexture = t;
            });

            UITexture frameTex = slot.Find("frame").GetComponent<UITexture>();
            if (saleItem.info.isEquip)
            {
                structDefine.equipInfo equip = (structDefine.equipInfo)saleItem.info;
                setItemLevel(slot.Find("frame"), equip.getIntensify());
                switch (equip.getItemColor())
                {
                    case dataDefine.ITEM_COLOR.COLOR_GREEN:
                        frameTex.mainTexture = greenFrame;
                        break;
                    case dataDefine.ITEM_COLOR.COLOR_BLUE:
                        frameTex.mainTexture = blueFrame;
                        break;
                    case dataDefine.ITEM_COLOR.COLOR_PURPLE:
                        frameTex.mainTexture = purpleFrame;
                        break;
                    default:
                        frameTex.mainTexture = whiteFrame;
                        break;
                }
            }
            else
            {
                frameTex.mainTexture = noneFrame;
            }
            slot.Find("frame").gameObject.SetActive(true);
            slot.Find("name").GetComponent<UILabel>().text = Common.Singleton<GameData>.Instance._ldb.getItemDes(saleItem.info.itemCount.typeId).itemName;
            slot.Find("name").gameObject.SetActive(true);
            slot.Find("count/val").GetComponent<UILabel>().text = saleItem.ic.count.ToString();
            slot.Find("count").gameObject.SetActive(true);
            slot.Find("price/val").GetComponent<UILabel>().text = saleItem.price.ToString();
            slot.Find("price").gameObject.SetActive(true);

            // Finished listings show the sold badge. Timed-out ones show the not-sold label.
            // Waiting ones start a countdown that writes the remaining time into the same label.
            // Only timed-out and waiting listings get the press popup on their frame.
            switch (saleItem.tState)
            {
                case dataDefine.TRADESTATE.TRADESTATE_FINISH:
                    slot.Find("sold").gameObject.SetActive(true);
                    break;
                case dataDefine.TRADESTATE.TRADESTATE_TIMEOUT:
                    slot.Find("state").GetComponent<UILabel>().text = "未出售";
                    slot.Find("state").gameObject.SetActive(true);
                    UIEventListener.Get(slot.Find("frame")).onPress = saleItemPress;
                    break;
                case dataDefine.TRADESTATE.TRADESTATE_WAITING:
                    // Starts only one countdown per listing. The redraw handlers clear the map
                    // first, so every redraw gives each waiting listing a new countdown.
                    if (!dic_CoroutineforItems.ContainsKey(saleItem))
                    {
                        Coroutine co = StartCoroutine(showTime(saleItem.endTime, slot));
                        dic_CoroutineforItems.Add(saleItem, co);
                    }
                    slot.Find("state").gameObject.SetActive(true);
                    UIEventListener.Get(slot.Find("frame")).onPress = saleItemPress;
                    break;
            }
        }
    }

    //可购买物品设置
    private void setBuyItem(structDefine.tradeItemInfo itemInfo)
    {
        // Ignores a listing that is already in the list, so the same listing arriving twice does
        // not create a second row.
        if (lsAllBuyItems.Contains(itemInfo))
        {
            return;
        }

        lsAllBuyItems.Add(itemInfo);
        GameObject go = GameObject.Instantiate(buyItemPrefab.gameObject);
        dic_AllBuyItems.Add(go, itemInfo);
        UIEventListener.Get(go).SetHande(buyItemsClick, itemInfo);
        // The press handler is on the frame child, so buyItemPress looks up its parent in
        // dic_AllBuyItems.
        UIEventListener.Get(go.transform.Find("frame")).onPress = buyItemPress;
        go.transform.parent = buyGrid.transform;
        go.transform.localScale = Vector3.one;
        // cb_buyItems finds the row by this trade-id name.
        go.name = itemInfo.tradeId.ToString();
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + itemInfo.ic.typeId, go, (t, _t) =>
        {
            ((GameObject)_t).transform.Find("frame/icon").GetComponent<UITexture>().mainTexture = t;
        });
        setItemLevel(go.transform.Find("frame"), itemInfo.strengthenLv);

        UITexture frameTex = go.transform.Find("frame").GetComponent<UITexture>();
        // Equipment frames follow the listing's color, and unknown colors fall back to the plain
        // frame, as do all other items.
        if (Common.Singleton<GameData>.Instance.IsEquip(itemInfo.ic.typeId))
        {
            switch (itemInfo.iColor)
            {
                case dataDefine.ITEM_COLOR.COLOR_WHITE:
                    frameTex.mainTexture = whiteFrame;
                    break;
                case dataDefine.ITEM_COLOR.COLOR_GREEN:
                    frameTex.mainTexture = greenFrame;
                    break;
                case dataDefine.ITEM_COLOR.COLOR_BLUE:
                    frameTex.mainTexture = blueFrame;
                    break;
                case dataDefine.ITEM_COLOR.COLOR_PURPLE:
                    frameTex.mainTexture = purpleFrame;
                    break;
                default:
                    frameTex.mainTexture = noneFrame;
                    break;
            }
        }
        else
        {
            frameTex.mainTexture = noneFrame;
        }
        go.transform.Find("frame").gameObject.SetActive(true);
        go.transform.Find("name").GetComponent<UILabel>().text = Common.Singleton<GameData>.Instance._ldb.getItemDes(itemInfo.ic.typeId).itemName;
        go.transform.Find("name/type").GetComponent<UILabel>().text = Common.Singleton<GameData>.Instance._ldb.getItemDes(itemInfo.ic.typeId).typeName;
        go.transform.Find("name").gameObject.SetActive(true);
        go.transform.Find("count").GetComponent<UILabel>().text = itemInfo.ic.count.ToString();
        go.transform.Find("count").gameObject.SetActive(true);
        go.transform.Find("price").GetComponent<UILabel>().text = itemInfo.price.ToString();
        go.transform.Find("price").gameObject.SetActive(true);
        // The countdown is not stored anywhere. When the row is destroyed, the null check skips
        // the label while the loop keeps running.
        StartCoroutine(showBuyItemTiem(itemInfo.endTime, go));
        go.SetActive(true);
    }

    //更新可购买物品剩余数量
    private void resetBuyItems(GameObject go, short count)
    {
        if (dic_AllBuyItems.ContainsKey(go))
        {
            go.transform.Find("count").GetComponent<UILabel>().text = count.ToString();
        }
    }

    //寄售物品倒计时
    private IEnumerator showTime(ulong endTime, Transform tr)
    {
        // Updates the slot's state label once per frame with the remaining time. Once the end time
        // is reached it writes the not-sold text and stops.
        while (true)
        {
            ulong nowTime = Common.COM.getTimeStamp();
            // The unsigned difference is cast to int so that a past end time gives a value of zero
            // or below, which ends the loop.
            int delta = (int)(endTime - nowTime);
            string str = SecondsToStr(endTime - nowTime);
            if (tr != null)
            {
                if (delta <= 0)
                {
                    tr.Find("state").GetComponent<UILabel>().text = "未出售";
                    break;
                }
                tr.Find("state").GetComponent<UILabel>().text = str;
            }
            yield return null;
        }
    }

    //可购买物品倒计时
    private IEnumerator showBuyItemTiem(ulong endTime, GameObject go)
    {
        // Refreshes the row's time label every frame and never exits on its own.
        while (true)
        {
            ulong nowTime = Common.COM.getTimeStamp();
            string str = SecondsToStr(endTime - nowTime);
            if (go != null)
            {
                go.transform.Find("time").GetComponent<UILabel>().text = str;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Formats a duration as hours:minutes:seconds, with each part padded to two digits. 3725 gives
    /// "01:02:05". Hours are not capped at 24, so 90000 gives "25:00:00".
    /// </summary>
    public static string SecondsToStr(ulong seconds)
    {
        return (seconds / 3600).ToString("00") + ":" + (seconds % 3600 / 60).ToString("00") + ":" + (seconds % 3600 % 60).ToString("00");
    }

    //子物品显示
    private void bpPress(GameObject go,bool state)
    {
        // A press moves the highlight onto the item, selects the item for sale and opens its info
        // popup. The release closes the popup but leaves the highlight to mark the selection.
        if(state)
        {
            highLight.parent = go.transform;
            highLight.localPosition = Vector3.zero;
            highLight.gameObject.SetActive(true);

            // The name was set from the dictionary key in setBackPackItems, so parsing it gives
            // back that key.
            structDefine.itemInfo _itemInfo = data.selfInfo.dItem[ushort.Parse(go.name)];
            curItemInfo = _itemInfo;

            if (data.selfInfo.dItem.ContainsKey(ushort.Parse(go.name)))
            {
                Common.Singleton<uiMgr>.Instance.showUi<UI_PopupInfo_Panel>(uiDefine.UI_TYPE.UI_POPITEMINFO, (ui) =>
                {
                    UI_PopupInfo_Panel.PoPupStruct eqInfo = new UI_PopupInfo_Panel.PoPupStruct();
                    eqInfo.eqInfo = data.selfInfo.dItem[ushort.Parse(go.name)];
                    eqInfo.canUse = UI_PopupInfo_Panel.ItemCanUse.None;
                    ui.initData(eqInfo);
                    ui.transform.localPosition = new Vector3(-200, -40, 0);
                });
            }
        }
        else
        {
            Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_POPITEMINFO);
        }
    }
    //可购买物品显示
    private void buyItemPress(GameObject go, bool state)
    {
        

        if (state)
        {
            pressedBuyItem = go;
            // go is the frame child, and the row that serves as the dictionary key is its parent.
            if (dic_AllBuyItems.ContainsKey(go.transform.parent.gameObject))
            {
                // Fetches full item details asynchronously. The reply may arrive after the press
                // has ended.
                sendPack.GetItemInfo(dic_AllBuyItems[go.transform.parent.gameObject].itemId, (info) =>
                {
                    // The popup opens only if this frame is still held when the reply arrives.
                    if (pressedBuyItem == go)
                    {
                        Common.Singleton<uiMgr>.Instance.showUi<UI_PopupInfo_Panel>(uiDefine.UI_TYPE.UI_POPITEMINFO, (ui) =>
                        {
                            UI_PopupInfo_Panel.PoPupStruct eqInfo = new UI_PopupInfo_Panel.PoPupStruct();
                            eqInfo.eqInfo = info;
                            eqInfo.canUse = UI_PopupInfo_Panel.ItemCanUse.None;
                            ui.initData(eqInfo);
                            ui.transform.localPosition = new Vector3(40, 0, 0);
                        });
                    }
                }, false);
                
            }
        }
        else
        {
            // Clearing the token stops a reply that arrives later from opening a popup after
            // release.
            pressedBuyItem = null;
            Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_POPITEMINFO);
        }
    }

    //自身寄售物品显示
    private void saleItemPress(GameObject go, bool state)
    {
        if(state)
        {
            // As with buy rows, the pressed object is the slot's frame child and the map is keyed
            // by the slot itself.
            if (dic_AllSaleItems.ContainsKey(go.transform.parent.gameObject))
            {
                Common.Singleton<uiMgr>.Instance.showUi<UI_PopupInfo_Panel>(uiDefine.UI_TYPE.UI_POPITEMINFO, (ui) =>
                {
                    UI_PopupInfo_Panel.PoPupStruct eqInfo = new UI_PopupInfo_Panel.PoPupStruct();
                    eqInfo.eqInfo = dic_AllSaleItems[go.transform.parent.gameObject].info;
                    eqInfo.canUse = UI_PopupInfo_Panel.ItemCanUse.None;
                    ui.initData(eqInfo);
                    ui.transform.localPosition = new Vector3(190, 0, 0);
                });
            }
        }
        else
        {
            Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_POPITEMINFO);
        }
    }
    //设置品阶
    private void setItemLevel(Transform go, short _level)
    {
        // Draws stars under the node's starPos child: one "tck_1" star for every five levels, then
        // one "tck_2" star per leftover level, placed left to right 10 units apart from x = -26.
        // Level 0 draws nothing.
        if(_level == 0)
        {
            return;
        }

        int star5Count = _level / 5;
        for (int i = 0; i < star5Count; i++)
        {
            GameObject star = GameObject.Instantiate(go.Find("star").gameObject);
            star.GetComponent<UISprite>().atlas = sharedAtlas;
            star.transform.parent = go.Find("starPos").transform;
            star.transform.localPosition = new Vector3(-26 + i * 10, 27.7f, 0);
            star.transform.localScale = Vector3.one;
            star.GetComponent<UISprite>().spriteName = "tck_1";
            star.gameObject.SetActive(true);
        }

        // Leftover level after the five-level stars. For level 7: 7 / 5 = 1 "tck_1" star at x =
        // -26 and 7 - 5 = 2 "tck_2" stars at -16 and -6.
        int curStar = _level - star5Count * 5;
        for (int i = 0; i < curStar; i++)
        {
            GameObject star = GameObject.Instantiate(go.Find("star").gameObject);
            star.GetComponent<UISprite>().atlas = sharedAtlas;
            star.transform.parent = go.Find("starPos").transform;
            // Leftover stars continue after the five-level stars. With star5Count 0 both branches
            // give the same position.
            if (star5Count > 0)
            {
                star.transform.localPosition = new Vector3(-26 + star5Count * 10 + i * 10, 27.7f, 0);
            }
            else
            {
                star.transform.localPosition = new Vector3(-26 + i * 10, 27.7f, 0);
            }
            star.transform.localScale = Vector3.one;
            star.GetComponent<UISprite>().spriteName = "tck_2";
            star.gameObject.SetActive(true);
        }
    }
    //设置数量
    private void setItemCount(Transform go, short _count)
    {
        // Writes the stack size on a backpack item. Only items that are not equipment get this
        // label.
        go.Find("count").GetComponent<UILabel>().text = _count.ToString();
        go.Find("count").gameObject.SetActive(true);
    }

    //资源重置
    private void resetSaleItems()
    {
        // Returns every slot, open or not, to the locked state with no handlers or details. onHide
        // calls it so the next showing starts from locked slots.
        for (int i = 0; i < arr_SaleItems.Length; i++)
        {
            UIEventListener.Get(arr_SaleItems[i]).SetHande(null);
            arr_SaleItems[i].GetComponent<UITexture>().mainTexture = lockItemBg;
            arr_SaleItems[i].Find("lockVal").gameObject.SetActive(true);
            arr_SaleItems[i].Find("frame").gameObject.SetActive(false);
            arr_SaleItems[i].Find("name").gameObject.SetActive(false);
            arr_SaleItems[i].Find("count").gameObject.SetActive(false);
            arr_SaleItems[i].Find("price").gameObject.SetActive(false);
            arr_SaleItems[i].Find("sold").gameObject.SetActive(false);
            arr_SaleItems[i].Find("state").gameObject.SetActive(false);
            NGUITools.DestroyChildren(arr_SaleItems[i].Find("frame/starPos"));
        }
    }
}
