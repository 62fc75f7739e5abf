/*
 * Runs a shop window with a buy tab and a sell tab. initData takes a ShopStruct, sets the title
 * and currency labels from shopType, and calls InitMenu, which builds one category tab and one
 * item container per entry of the matching config dictionary and fills each container through
 * SetShopUI. Clicking a shop item or a bag item loads it into buySell_script, which holds either
 * the buy or the sell callback depending on the active tab. Server replies and currency changes
 * arrive through cmdAssign handlers that onShow registers and onHide removes; onHide also destroys
 * the generated tabs and containers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using structDefine;
using ldbDefine;
using dataDefine;
using Common;
public class UI_Shop_Panel : _baseUi
{
    /// <summary>
    /// Input for initData: a null cb_buy or cb_sell hides that tab, and itemDic is looked up by
    /// slot when bag items are listed and when a sale reply arrives.
    /// </summary>
    public struct ShopStruct
    {
        public int shopType;//0------经典店------1----杂货铺
        public Action<devStruct> cb_buy;
        public Action<ushort,ushort> cb_sell;
        public Dictionary<ushort, itemInfo> itemDic;
    }
    public struct devStruct
    {
        public ushort typeId;
        public PRICE_TYPE pType;
        public int price;
        public ushort itemCount;
    }
	public UITexture BG;
	public UITexture TitleBg;
	public UITexture LabelBg;
	public UISprite CloseBtn;
	public UITexture Bottom;
	public UISprite Line;
	public UISprite titleNamePic;
	public GameObject coinTent;
	public GameObject Menu;
	public Transform parent;
	public ShopItem shopItem;
    public UIPanel ContentPanel;
    public PackageItem packageItem;
	public UIPanel EquipContent;
	public UITexture selectPic;
    public UILabel selfCoinLabel;
    public UILabel selfDiamondLabel;
    public UILabel selfJJC_BLabel;
    public UILabel selfYGF_BLabel;
    public ItemBuySell buySell_script;

    private Texture shopItemNormaltPic;
    private Texture shopItemSelectPic;
	private GameObject MenuBtn_Buy;
	private GameObject MenuBtn_Sell;
	private ShopStruct data;
    /// <summary>
    /// Maps a category name to its generated container; BuyMenuClick and MenuClick take the first
    /// child of a container as the item to select.
    /// </summary>
    private Dictionary<string, GameObject> parentDic = new Dictionary<string, GameObject>();
    /// <summary>
    /// Shop items of every category together, so ShopItemClick can clear the selection across all
    /// tabs at once.
    /// </summary>
    private List<ShopItem> shopItemList = new List<ShopItem>();
    private List<GameObject> menuList = new List<GameObject>();
    private List<PackageItem> itemList = new List<PackageItem>();
    private PackageItem pItem;
    /// <summary>
    /// Name of the selected category tab, used to reselect its first item when returning to the buy
    /// tab.
    /// </summary>
    private string curActiveMenuName;


	// Use this for initialization
	void Awake()
	{
		// Each texture and atlas load finishes independently, and its callback assigns only its
		// own widget, so completion order does not matter.
		resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shop/dazdi",null,(Texture t, object p)=>
          	{
				BG.mainTexture = t;
			});
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangs2",null,(Texture t, object p)=>
            {
				TitleBg.mainTexture = t;
			});

        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/titleb",null,(Texture t, object p)=>
            {
				LabelBg.mainTexture = t;
			});
		resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared",null,(UIAtlas t, object p)=>
			   {
				CloseBtn.atlas = t;
			});
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangx2",null,(Texture t, object p)=>
			   {
				Bottom.mainTexture = t;
			});
		resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared",null,(UIAtlas t, object p)=>
			   {
				Line.atlas = t;
				transform.Find("Content/CoinContent/Coin/Pic").GetComponent<UISprite>().atlas = t;
				transform.Find("Content/CoinContent/Diamond/Pic").GetComponent<UISprite>().atlas = t;
				transform.Find("Content/CoinContent/JJC_B/Pic").GetComponent<UISprite>().atlas = t;
				transform.Find("Content/CoinContent/YGF_B/Pic").GetComponent<UISprite>().atlas = t;
			});
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shop/sd_di1",null,(Texture t, object p)=>
			   {
				transform.Find("Content/BuyPanel/LeftDi").GetComponent<UITexture>().mainTexture = t;
				transform.Find("Content/SellPanel/LeftDi").GetComponent<UITexture>().mainTexture = t;
			});
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shop/sd_di3",null,(Texture t, object p)=>
		       {
			transform.Find("Content/RightDi").GetComponent<UITexture>().mainTexture = t;
		});
		
        MenuBtn_Buy = transform.Find("BuySel_Menu/Btn_Buy").gameObject;
		MenuBtn_Sell = transform.Find("BuySel_Menu/Btn_Sell").gameObject;
		// The buy tab is selected before any data arrives, so the panel opens on buying.
		MenuBtn_Buy.GetComponent<UIToggle>().Set(true);
		
		UIEventListener.Get(MenuBtn_Buy).SetHande(MenuClick);
		UIEventListener.Get(MenuBtn_Sell).SetHande(MenuClick);

        UIEventListener.Get(transform.Find("BG/Btn_Close")).SetHande(CloseUI);

        setFont(transform);
    }
	
	void MenuClick(GameObject go, params object[] _params)
	{
        // Switching to sell rebuilds the bag list from data.itemDic each time, so a sale made
        // earlier is reflected without extra bookkeeping.
        if(go.name == "Btn_Sell")
        {
            buySell_script.SellFunc = data.cb_sell;
            buySell_script.BuyFunc = null;
            ClearPackage();
            InitPackaget();
            if (itemList.Count <= 0)
                DDOLSingleton<UI_MsgBox>.Instance.NewBox("背包没有东西");
        }
        else
        {
            // Back on the buy tab, the first item of the current category is reselected so
            // buySell_script again shows a buy entry and not the last sold item.
            buySell_script.BuyFunc = data.cb_buy;
            buySell_script.SellFunc = null;
            GameObject firstShopItem = null;
            if (parentDic.TryGetValue(curActiveMenuName, out firstShopItem))
            {
                ShopItemClick(firstShopItem.transform.GetChild(0).GetComponent<ShopItem>());
            }
        }

	}

	public override void initRes (Action<UnityEngine.Object> cb_finished)
	{
        // The two loads are chained, so cb_finished runs only once both item background textures
        // are stored; SetShopUI hands these textures to every shop item.
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shop/sd_wxz", null, (n, p1) =>
        {
            shopItemNormaltPic = n;
            resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shop/sd_xz", null, (s, p2) =>
            {
                shopItemSelectPic = s;
                cb_finished(this);
            });
        });
	}

	
	public override void onShow ()
	{
		Common.Singleton<cmdAssign>.Instance.Register (cmdAssign.CMD.fc_sellItem,cbShopSell);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_buyItem, cbShopBuy);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_coins, cbCoinChange);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_diamond, cbDiamondChange);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_sportsNum, cbSportsChange);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_checkerBoardScore, cbCheckerBoardScoreChange);

        // Each time the panel is shown it returns to the buy tab.
        MenuBtn_Buy.GetComponent<UIToggle>().Set(true);
	}
	
	public override void onHide ()
	{
		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.fc_sellItem,cbShopSell);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_buyItem, cbShopBuy);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_coins, cbCoinChange);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_diamond, cbDiamondChange);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_sportsNum, cbSportsChange);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_checkerBoardScore, cbCheckerBoardScoreChange);
        //当没有一件物品可以出售的时候不会移除背包tab项 所以再次进入商店时会执行else代码处理出售逻辑
        MenuBtn_Sell.GetComponent<UIToggle>().Set(false);
		// The tabs and containers come from initData, so they are destroyed here so that the next
		// initData can rebuild them for a different shop type.
		Clear();
	}

    private void cbCoinChange(object[] param)
    {
        int changed_value = (int)param[0];
        selfCoinLabel.text = changed_value.ToString();
    }

    private void cbDiamondChange(object[] param)
    {
        int changed_value = (int)param[0];
        selfDiamondLabel.text = changed_value.ToString();
    }

    private void cbSportsChange(object[] param)
    {
        int changed_value = (int)param[0];
        selfJJC_BLabel.text = changed_value.ToString();
    }

    private void cbCheckerBoardScoreChange(object[] param)
    {
        // The parameter is ignored; the score is read again from the role data.
        selfYGF_BLabel.text = GameData.Instance._roleInfo.checkerboardInfo.score.ToString();
    }
    public override void setSortOrder (int sortOrder)
    {
        UIPanel curPanel = transform.GetComponent<UIPanel>();
        curPanel.sortingOrder = sortOrder;
        curPanel.depth = sortOrder;
        // Both scroll panels share the window's sorting order but sit one depth above it, so they
        // draw over the frame.
        ContentPanel.depth = sortOrder+1;
        ContentPanel.sortingOrder = sortOrder;
		EquipContent.depth = sortOrder+1;
		EquipContent.sortingOrder = sortOrder;

    }
	
	public override void initData (object _data)
	{
        data = (ShopStruct)_data;
        // A shopType outside 0 to 3 keeps the previous sprite name, but InitMenu still treats any
        // value other than 0, 1 and 2 like 3.
        if (data.shopType == 0)
        {
            titleNamePic.spriteName = "sd";
        }
        else if (data.shopType == 1)
        {
            titleNamePic.spriteName = "zahuop";
        }
        else if (data.shopType == 2)//竞技积分商店
        {
            titleNamePic.spriteName = "js_ltsd";
            transform.Find("Content/CoinContent/JJC_B").gameObject.SetActive(true);
            transform.Find("Content/CoinContent/YGF_B").gameObject.SetActive(false);
        }
        else if (data.shopType == 3)//一干符积分商店
        {
            titleNamePic.spriteName = "ygf_bt";
            transform.Find("Content/CoinContent/JJC_B").gameObject.SetActive(false);
            transform.Find("Content/CoinContent/YGF_B").gameObject.SetActive(true);
        }
        titleNamePic.MakePixelPerfect();

        MenuBtn_Buy.SetActive(data.cb_buy != null);
        MenuBtn_Sell.SetActive(data.cb_sell != null);
        InitMenu(data.shopType);
        // Coin and diamond totals are shown only for shops that also allow selling, and the
        // divider line is shorter when there is no sell tab.
        transform.Find("Content/CoinContent/Coin").gameObject.SetActive(data.cb_sell != null);
        transform.Find("Content/CoinContent/Diamond").gameObject.SetActive(data.cb_sell != null);
        transform.Find("BG/Line").GetComponent<UISprite>().height = data.cb_sell == null ? 286 : 393;
        selfCoinLabel.text = GameData.Instance._roleInfo.coins.ToString();
        selfDiamondLabel.text = GameData.Instance._roleInfo.diamond.ToString();
        selfJJC_BLabel.text = GameData.Instance._roleInfo.sports.num.ToString();
        selfYGF_BLabel.text = GameData.Instance._roleInfo.checkerboardInfo.score.ToString();
	}
	/// <summary>
	/// Lays out bag entries for the sell tab, four per row.
	/// </summary>
	private void InitPackaget()
	{
        int i = 0;
        if (data.itemDic != null)
        {
            foreach (itemInfo ii in data.itemDic.Values)
            {
                // Only entries whose slot checkInBag accepts are listed, so the index i counts
                // shown items, not dictionary entries.
                if (GameData.Instance.checkInBag(ii.slot))
                {
                    PackageItem item = Instantiate(packageItem) as PackageItem;
                    item.gameObject.SetActive(true);
                    item.transform.parent = EquipContent.transform;
                    item.transform.localScale = Vector3.one;
                    // Four columns 100 apart and rows 93 apart; for i = 5 this gives x = -155 +
                    // 1*100 = -55 and y = 125.3 - 1*93 = 32.3.
                    item.transform.localPosition = new Vector3(-155 + (i % 4) * 100, 125.3f - (i / 4) * 93, 0);
                    item.cb_click = this.PackItemClick;
                    item.InitData(ii);
                    itemList.Add(item);
                    // The first listed entry is selected at once, so the sell panel has an item
                    // loaded when the tab opens.
                    if (i == 0) PackItemClick(item);
                    i++;
                }
            }
            EquipContent.transform.GetComponent<UIScrollView>().ResetPosition();
        }
        //出售按钮刷新
        transform.Find("BuySel_Menu/Btn_Sell").GetComponent<UIToggle>().enabled = itemList.Count <= 0 ? false : true;
	}
	
	private void PackItemClick(PackageItem obj)
	{
        pItem = obj;
        // Sale prices here are always given in coins.
        buySell_script.SellInitData(obj.iInfo, PRICE_TYPE.PRICE_COINS);
		if(!selectPic.gameObject.activeSelf)
		{
			selectPic.gameObject.SetActive(true);
		}
		// The highlight follows the clicked entry by copying its local position, since both share
		// the same layout space.
		selectPic.transform.localPosition = obj.transform.localPosition;
	}
	
	private void InitMenu(int shopType)
	{
        Dictionary<string, List<shopItemConfig>> shopItemDic;
        // Picks the category dictionary; each key becomes a tab label and container name, and each
        // value becomes that tab's items.
        if (shopType == 0)
            shopItemDic = GameData.Instance._ldb.getshopItemDic;
        else if (shopType == 1)
            shopItemDic = GameData.Instance._ldb.getGroceriesItemDic;
        else if (shopType == 2)
            shopItemDic = GameData.Instance._ldb.getPKShopItemDic;
        else shopItemDic = GameData.Instance._ldb.getRMShopItemDic;
        
        int i = 0;
	    foreach(KeyValuePair<string,List<shopItemConfig>> item in shopItemDic)
		{
            GameObject menuItem = Instantiate(Menu) as GameObject;
            menuItem.name = item.Key;;
            menuItem.gameObject.SetActive(true);
            menuItem.transform.parent = Menu.transform.parent;
            menuItem.transform.localScale = Vector3.one;
            // Tabs are copies of the Menu template, placed 116.7 apart to its right.
            menuItem.transform.localPosition = Menu.transform.localPosition + new Vector3(i * 116.7f, 0, 0);
            menuList.Add(menuItem);
            UIEventListener.Get(menuItem).SetHande(BuyMenuClick);

            // Each tab gets its own copy of the parent container, and UIToggledObjects shows that
            // container only while its tab is on.
            GameObject go_shopContainer = Instantiate(parent.gameObject) as GameObject;
            go_shopContainer.transform.parent = parent.transform.parent;
            go_shopContainer.transform.localScale = Vector3.one;
            go_shopContainer.transform.localPosition = Vector3.zero;

            UIToggle uiToggle = menuItem.GetComponent<UIToggle>();
            UIToggledObjects uiToggle_parents = menuItem.GetComponent<UIToggledObjects>();
            UILabel gray = menuItem.transform.Find("LabelGray").GetComponent<UILabel>();
            UILabel light = menuItem.transform.Find("LabelLight").GetComponent<UILabel>();
            gray.text = item.Key;
            light.text = item.Key;

            // The first tab starts active, and its name is recorded as the current category.
            if (i == 0)
            {
                uiToggle.startsActive = true;
                uiToggle.Set(true);
                curActiveMenuName = uiToggle.gameObject.name;
            }

            uiToggle_parents.activate.Add(go_shopContainer.gameObject);
            // The container is registered before SetShopUI, since SetShopUI finds it by looking up
            // the same key.
            parentDic.Add(item.Key, go_shopContainer);
            SetShopUI(item.Key, item.Value);
            i++;
		}

        ContentPanel.GetComponent<UIScrollView>().ResetPosition();

        // The first item of the first category is selected, and the buy callback is installed as
        // the initial mode.
        ShopItemClick(shopItemList[0]);
        buySell_script.BuyFunc = data.cb_buy;
        buySell_script.SellFunc = null;
	}

    private void BuyMenuClick(GameObject go, params object[] _params)
    {
        GameObject firstShopItem = null;
        if (parentDic.TryGetValue(go.name, out firstShopItem))
        {
            ContentPanel.GetComponent<UIScrollView>().ResetPosition();
            // The scroll view resets on every click, but the first item is reselected only when
            // the category actually changes.
            if (go.name != curActiveMenuName)
            {
                curActiveMenuName = go.name;
                ShopItemClick(firstShopItem.transform.GetChild(0).GetComponent<ShopItem>());
             }
        }
    }
	
	
    private void SetShopUI(string menuType, List<shopItemConfig> shopItemInfoList)
	{
        GameObject shopContainer = null;
        if (parentDic.TryGetValue(menuType, out shopContainer))
        {
            //item production process
            for (int i = 0; i < shopItemInfoList.Count; i++)
            {
                ShopItem item = Instantiate(shopItem) as ShopItem;
                item.gameObject.SetActive(true);
                item.transform.parent = shopContainer.transform;
                
                // Three columns 160 apart and rows 190 apart; for i = 4 this gives x = -164 +
                // 1*160 = -4 and y = 80.3 - 1*190 = -109.7.
                item.transform.localPosition = new Vector3(-164 + i % 3 * 160, 80.3f - (i/3) * 190, 0);
                item.transform.localScale = Vector3.one;
                item.InitData(shopItemInfoList[i], shopItemNormaltPic, shopItemSelectPic);
                item.cb_click = ShopItemClick;
                shopItemList.Add(item);
            }
        }
	}

    //shopItem'click callback
    private void ShopItemClick(ShopItem item)
	{
        // Loads the clicked item into the buy panel, then marks only that item selected.
        buySell_script.BuyInitData(item.info);
        for (int i = 0; i < shopItemList.Count; i++)
        {
            if (shopItemList[i] == item)
            {
                shopItemList[i].bSelect(true);
            }
            else
            {
                shopItemList[i].bSelect(false);
            }
        }
	}

    private void cbShopBuy(object[] cmd)
    {
        itemCount iCount = (itemCount)cmd[0];
        // The buy reply's item count is passed to the item-gain popup.
        UI_ItemPlusMgr.Instance.NewPlus(iCount);
    }

    private void cbShopSell(object[] cmd)
    {
        // If the sold slot is still a key in itemDic, its entry remains and is refreshed in place;
        // if not, its bag entry is removed.
        if (data.itemDic.ContainsKey(pItem.iInfo.slot))
        {
            pItem.InitData(data.itemDic[pItem.iInfo.slot]);
            buySell_script.SellInitData(data.itemDic[pItem.iInfo.slot], PRICE_TYPE.PRICE_COINS);
        }
        else
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i].iInfo.slot == pItem.iInfo.slot)
                {
                    Destroy(itemList[i].gameObject);
                    itemList.RemoveAt(i);
                    if (itemList.Count > 0)
                    {
                        for (int q = 0; q < itemList.Count; q++)
                        {
                            // The remaining entries are laid out again on the same four-column
                            // grid to close the gap.
                            itemList[q].transform.localPosition = new Vector3(-155 + (q % 4) * 100, 125.3f - (q / 4) * 93, 0);
                        }
                        // Selects the entry that moved into the removed spot, or the new last one;
                        // with three entries, removing index 2 leaves two, so index 1 is chosen,
                        // while removing index 0 selects the new index 0.
                        int nextSlot = i >= (itemList.Count - 1) ? (itemList.Count - 1) : i;
                        PackItemClick(itemList[nextSlot]);
                    }
                    break;
                }
            }
        }
        //when sell list was null,change to show buy tab
        if(itemList.Count <= 0)
        {
            // Once nothing is left to sell, the view returns to the buy tab and the sell toggle is
            // disabled.
            transform.Find("BuySel_Menu/Btn_Buy").GetComponent<UIToggle>().Set(true);
			transform.Find("BuySel_Menu/Btn_Sell").GetComponent<UIToggle>().enabled = false;
        }
    }
    private void ClearPackage()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            Destroy(itemList[i].gameObject);
        }
        itemList.Clear();
    }

    private void CloseUI(GameObject go, params object[] _params)
    {
        uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_SHOP);
    }

	private void Clear()
	{
        // Destroys the generated containers, tabs and item objects, then empties the lookups so
        // InitMenu can add the same keys again.
        foreach(KeyValuePair<string,GameObject> item in parentDic)
        {
            Destroy(item.Value);
        }

        for (int i = 0; i < menuList.Count; i++)
        {
            Destroy(menuList[i]);
        }
        for (int i = 0; i < shopItemList.Count; i++)
        {
            Destroy(shopItemList[i]);
        }
        parentDic.Clear();
        menuList.Clear();
        shopItemList.Clear();
	}
}
