/*
 * Runs a modal dialog for picking how many of an item to buy from a trade list, or how many to
 * list for sale from the backpack and at what price. The host calls initRes first, which loads the
 * rarity frame textures that initData later uses through setColor. Then initData chooses the
 * layout from data.type, fills in labels, and attaches slider and input handlers. The slider is
 * the only source of curCount; the plus and minus buttons just move it. The buy, put and get-back
 * buttons pass the chosen values to the callbacks in the data, then close the panel through uiMgr.
 * onHide undoes everything initData enabled or attached, so the panel can be shown again.
 */
using System;
using UnityEngine;
using Common;

public class UI_ItemChoose_Panel : _baseUi {
    public UILabel chooseCount;
    public UISlider slider;
    public UIInput input;
    public Transform countSubtract;
    public Transform countPlus;
    public Transform countSliderBg;
    public Transform countSliderFBg;
    public Transform countSliderThumb;
    public Transform priceSubtract;
    public Transform pricePlus;
    public UIPanel mainPanel;

    /// <summary>
    /// Arguments for initData. Only the item info that matches type is read. buyItemInfo is used
    /// for buy, backpackItemInfo for put, and saleItemInfo for get-back. A callback left null is
    /// skipped, but the panel still closes.
    /// </summary>
    public struct ITEMCHOOSE_DATA {
        public getRoleInfo selfInfo;
        public showType type;
        public structDefine.tradeSelfItem saleItemInfo;
        public structDefine.tradeItemInfo buyItemInfo;
        public structDefine.itemInfo backpackItemInfo;
        public int havePutOnItems;
        public int openItems;
        public Action<uint, UInt16, short, int> cb_exchangeBuy;
        public Action<UInt16, short, int> cb_putOn;
        public Action<uint> cb_getBack;
    }

    private ITEMCHOOSE_DATA data = new ITEMCHOOSE_DATA();
    /// <summary>
    /// initData sets up a layout only for buy and backpack. sale goes to the default branch, which
    /// shows no item widgets.
    /// </summary>
    public enum showType {
        buy,
        sale,
        backpack,
    }
    private Transform underBg;
    private Transform frameBg;
    private Transform itemPrefab;
    private Transform count;
    private Transform buyprice;
    private Transform saleprice;
    private Transform buyLabel;
    private Transform saleLabel;
    private Texture noneFrame;
    private Texture whiteFrame;
    private Texture greenFrame;
    private Texture blueFrame;
    private Texture purpleFrame;
    private Transform btn_Cancel;
    private Transform btn_Right;
    private Transform btn_GetBack;
    private Transform btn_Put;
    /// <summary>
    /// Number of units available; the slider's 0..1 range is scaled to this.
    /// </summary>
    private int totalCount;
    /// <summary>
    /// Units currently chosen, from 0 to totalCount. It is always derived from slider.value in the
    /// slider's onChange handler.
    /// </summary>
    private int curCount;

    /// <summary>
    /// Looks up child widgets by fixed paths, so renaming a child in the prefab leaves its field
    /// null.
    /// </summary>
    void Awake()
    {
        underBg = transform.Find("Bg/underBg");
        frameBg = transform.Find("Bg/frameBg");
        itemPrefab = transform.Find("item");
        count = transform.Find("count");
        buyprice = transform.Find("buyprice");
        saleprice = transform.Find("saleprice");
        buyLabel = transform.Find("item/buy");
        saleLabel = transform.Find("item/sale");
        btn_Cancel = transform.Find("btn_Cancel");
        btn_Right = transform.Find("btn_Right");
        btn_GetBack = transform.Find("btn_GetBack");
        btn_Put = transform.Find("btn_Put");
    }

	/// <summary>
	/// Buttons are wired once per instance here. btn_Right and btn_Put are wired in initData
	/// instead, because their handlers depend on the mode.
	/// </summary>
	void Start ()
    {
        initUI();

        UIEventListener.Get(countSubtract).SetHande(new UIEventListener.VoidDelegate(countSubtractClick));
        UIEventListener.Get(countPlus).SetHande(new UIEventListener.VoidDelegate(countPlusClick));
        UIEventListener.Get(priceSubtract).SetHande(new UIEventListener.VoidDelegate(priceSubtractClick));
        UIEventListener.Get(pricePlus).SetHande(new UIEventListener.VoidDelegate(pricePlusClick));

        UIEventListener.Get(btn_Cancel).SetHande(new UIEventListener.VoidDelegate(closeClick));
        UIEventListener.Get(btn_GetBack).SetHande(new UIEventListener.VoidDelegate(takeonClick));
    }

    /// <summary>
    /// The textures and atlases arrive asynchronously, so these widgets may draw without art until
    /// the loads finish.
    /// </summary>
    private void initUI() {
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/wpyyd", null, (Texture s, object _s) => {
            frameBg.GetComponent<UITexture>().mainTexture = s;
        });
        Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas t, object p) => {
            count.Find("subtract").GetComponent<UISprite>().atlas = t;
            count.Find("slider/sliderbg").GetComponent<UISprite>().atlas = t;
            count.Find("slider/sliderfbg").GetComponent<UISprite>().atlas = t;
            count.Find("slider/thumb").GetComponent<UISprite>().atlas = t;
            count.Find("plus").GetComponent<UISprite>().atlas = t;
            saleprice.Find("subtract").GetComponent<UISprite>().atlas = t;
            saleprice.Find("plus").GetComponent<UISprite>().atlas = t;
            buyprice.Find("icon").GetComponent<UISprite>().atlas = t;
            btn_Cancel.GetComponent<UISprite>().atlas = t;
            btn_Right.GetComponent<UISprite>().atlas = t;
        });
        setFont(base.transform);
    }

    /// <summary>
    /// The panel's sorting order and depth follow the order uiMgr assigns, so it draws above panels
    /// opened earlier.
    /// </summary>
    public override void setSortOrder(int sortOrder) {
        mainPanel.sortingOrder = sortOrder;
        mainPanel.depth = sortOrder + 1;
    }

    /// <summary>
    /// Runs on every show. It adds onChange handlers that onHide must clear, or they would pile up
    /// across shows.
    /// </summary>
    public override void initData(object _data) {
        data = (ITEMCHOOSE_DATA)_data;
        switch(data.type) {
            case showType.buy:
                setColor(data.buyItemInfo.iColor, itemPrefab);
                // The icon path is built from the item type id, and the icon is set when the load
                // completes.
                Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + data.buyItemInfo.ic.typeId, null, (Texture i, object _i) => {
                    itemPrefab.Find("icon").GetComponent<UITexture>().mainTexture = i;
                });
                itemPrefab.Find("name").GetComponent<UILabel>().text = Singleton<GameData>.Instance._ldb.getItemDes(data.buyItemInfo.ic.typeId).itemName;
                buyLabel.Find("surplus/val").GetComponent<UILabel>().text = data.buyItemInfo.ic.count.ToString();
                buyLabel.Find("price/val").GetComponent<UILabel>().text = data.buyItemInfo.price.ToString();
                // The dialog starts with the whole stack chosen, for example 5/5.
                totalCount = data.buyItemInfo.ic.count;
                curCount = data.buyItemInfo.ic.count;
                chooseCount.text = curCount + "/" + totalCount;
                // Total cost is unit price times count. For example, a price of 20 with 5 units
                // shows 100.
                buyprice.Find("val").GetComponent<UILabel>().text = (data.buyItemInfo.price * curCount).ToString();
                // Giving the slider count + 1 steps makes each step exactly one unit. With a count
                // of 5 there are 6 steps: 0, 0.2, 0.4, 0.6, 0.8 and 1.
                slider.numberOfSteps = data.buyItemInfo.ic.count + 1;

                // The unit price is stored with the handler and comes back as _params[0] in
                // buyClick.
                UIEventListener.Get(btn_Right).SetHande(new UIEventListener.VoidDelegate(buyClick), data.buyItemInfo.price);
                buyLabel.gameObject.SetActive(true);
                btn_Cancel.gameObject.SetActive(true);
                btn_Right.gameObject.SetActive(true);
                buyprice.gameObject.SetActive(true);
                break;
            case showType.backpack:
                // Only equipment carries a rarity colour, read after casting to equipInfo. Other
                // items get the plain frame.
                if (data.backpackItemInfo.isEquip) {
                    structDefine.equipInfo temp = (structDefine.equipInfo)data.backpackItemInfo;
                    setColor(temp.getItemColor(), itemPrefab);
                } else {
                    itemPrefab.GetComponent<UITexture>().mainTexture = noneFrame;
                }
                Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + data.backpackItemInfo.itemCount.typeId, null, (Texture i, object _i) => {
                    itemPrefab.Find("icon").GetComponent<UITexture>().mainTexture = i;
                });
                itemPrefab.Find("name").GetComponent<UILabel>().text = Singleton<GameData>.Instance._ldb.getItemDes(data.backpackItemInfo.itemCount.typeId).itemName;
                saleLabel.Find("surplus/val").GetComponent<UILabel>().text = data.backpackItemInfo.itemCount.count.ToString();
                totalCount = data.backpackItemInfo.itemCount.count;
                curCount = data.backpackItemInfo.itemCount.count;
                chooseCount.text = curCount + "/" + totalCount;
                // The sale price label is price per unit times count. It reads the input text,
                // which onHide resets to "0" between shows.
                saleLabel.Find("price/val").GetComponent<UILabel>().text = (int.Parse(input.value) * curCount).ToString();
                // Empty text is skipped so that clearing the field does not parse an empty string.
                input.onChange.Add(new EventDelegate(() => {
                    if(input.value != string.Empty) {
                        saleLabel.Find("price/val").GetComponent<UILabel>().text = (int.Parse(input.value) * curCount).ToString();
                    }
                }));
                slider.numberOfSteps = data.backpackItemInfo.itemCount.count + 1;
                UIEventListener.Get(btn_Put).SetHande(new UIEventListener.VoidDelegate(putonClick));

                saleLabel.gameObject.SetActive(true);
                btn_Cancel.gameObject.SetActive(true);
                btn_Put.gameObject.SetActive(true);
                saleprice.gameObject.SetActive(true);
                break;
            default:
                break;
        }
        // This handler is shared by both modes. It turns the slider position into a whole unit
        // count and refreshes whichever price label applies.
        slider.onChange.Add(new EventDelegate(delegate () {
            // Worked example: with totalCount 5 and slider.value 0.6, temp is 3.0. Rounding away
            // from zero absorbs float error such as 2.9999 and makes curCount 3.
            float temp = slider.value * totalCount;
            curCount = (int)Math.Round(temp,0,MidpointRounding.AwayFromZero);
            chooseCount.text = curCount + "/" + totalCount;
            if(input.value != string.Empty) {
                saleLabel.Find("price/val").GetComponent<UILabel>().text = (int.Parse(input.value) * curCount).ToString();
            }
            // The buy total is only refreshed when buy data was supplied.
            if(data.buyItemInfo != null) {
                buyprice.Find("val").GetComponent<UILabel>().text = (data.buyItemInfo.price * curCount).ToString();
            }

        }));
        // Setting the slider to 1 matches curCount, which is already set to totalCount.
        slider.value = 1;
    }

    /// <summary>
    /// The loads are nested so that cb_finished fires only after the background and all five frame
    /// textures are assigned. It hands back this panel.
    /// </summary>
    public override void initRes(Action<UnityEngine.Object> cb_finished) {
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/exchange/pmh_14_tck", null, (Texture u, object _u) => {
            underBg.GetComponent<UITexture>().mainTexture = u;
            Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang2", null, (Texture y, object j) => {
                noneFrame = y;
                Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang7", null, (Texture w, object _w) => {
                    whiteFrame = w;
                    Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang3", null, (Texture g, object _g) => {
                        greenFrame = g;
                        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang4", null, (Texture b, object _b) => {
                            blueFrame = b;
                            Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang5", null, (Texture p, object _p) => {
                                purpleFrame = p;
                                cb_finished.Invoke(this);
                            });
                        });
                    });
                });
            });
        });
    }

    /// <summary>
    /// Maps item rarity to a frame texture. White and any colour not listed both use whiteFrame.
    /// </summary>
    private void setColor(dataDefine.ITEM_COLOR color, Transform tr) {
        switch(color) {
            case dataDefine.ITEM_COLOR.COLOR_GREEN:
                tr.GetComponent<UITexture>().mainTexture = greenFrame;
                break;
            case dataDefine.ITEM_COLOR.COLOR_BLUE:
                tr.GetComponent<UITexture>().mainTexture = blueFrame;
                break;
            case dataDefine.ITEM_COLOR.COLOR_PURPLE:
                tr.GetComponent<UITexture>().mainTexture = purpleFrame;
                break;
            case dataDefine.ITEM_COLOR.COLOR_WHITE:
            default:
                tr.GetComponent<UITexture>().mainTexture = whiteFrame;
                break;
        }
    }

    /// <summary>
    /// Moves the slider one unit down, and the slider handler then recomputes curCount. For
    /// example, curCount 3 of 5 sets the value to 0.4. From 0 the value is -1/5.
    /// </summary>
    private void countSubtractClick(GameObject go, params object[] _params) {
        slider.value = (float)(curCount - 1) / totalCount;
    }

    /// <summary>
    /// Moves the slider one unit up. For example, 3 of 5 sets 0.8. From the full stack the value is
    /// above 1.
    /// </summary>
    private void countPlusClick(GameObject go, params object[] _params) {
        slider.value = (float)(curCount + 1) / totalCount;
    }

    /// <summary>
    /// Lowers the price by 100 with a floor of 0. For example, "150" becomes "50", and "50" becomes
    /// "0".
    /// </summary>
    private void priceSubtractClick(GameObject go, params object[] _params) {
        int inputValue;
        // If the text does not parse, inputValue is 0. One click then leaves the price at 0.
        int.TryParse(input.value, out inputValue);
        inputValue -= 100;
        if(inputValue <= 0) {
            inputValue = 0;
        }
        input.value = inputValue.ToString();
    }

    /// <summary>
    /// Raises the price by 100 with no upper bound. Text that does not parse starts from 0, so the
    /// result is "100".
    /// </summary>
    private void pricePlusClick(GameObject go, params object[] _params) {
        int inputValue;
        int.TryParse(input.value, out inputValue);
        inputValue += 100;
        input.value = inputValue.ToString();
    }

    /// <summary>
    /// Checks that at least one unit is chosen and that the coins cover the total. Then it reports
    /// the purchase and closes.
    /// </summary>
    private void buyClick(GameObject go, params object[] _params) {
        int price = (int)_params[0];
        if(curCount <= 0) {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("数量不可为0");
            return;
        }
        // Affordability is checked against the total shown in the label, which the slider handler
        // keeps equal to price × curCount.
        if(data.selfInfo.coins < int.Parse(buyprice.Find("val").GetComponent<UILabel>().text)) {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("金币不足");
            return;
        }
        if(data.cb_exchangeBuy != null) {
            // Passes the trade id, the item type, the chosen count narrowed to short, and the unit
            // price (not the total).
            data.cb_exchangeBuy(data.buyItemInfo.tradeId,data.buyItemInfo.ic.typeId, (short)curCount, price);
        }
        closeClick(null,null);
    }

    /// <summary>
    /// A listing needs three things: an active membership (vipEndTime later than now), a free
    /// listing slot, and a non-zero price and count. It then reports the backpack slot, count and
    /// unit price.
    /// </summary>
    private void putonClick(GameObject go, params object[] _params) {
        if(Singleton<GameData>.Instance._account.vipEndTime <= COM.getTimeStamp()) {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("会员才可寄售商品");
            return;
        }
        // Example: with 3 items listed and 3 slots open, the check fails and nothing is listed.
        if(data.havePutOnItems >= data.openItems) {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("上架物品数上限");
            return;
        }
        // The empty check runs first, so int.Parse is only reached with text present.
        if(input.value == string.Empty || int.Parse(input.value) == 0 || curCount <= 0) {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("价格/数量不可为0");
            return;
        }
        if(data.cb_putOn != null) {
            data.cb_putOn(data.backpackItemInfo.slot, (short)curCount, int.Parse(input.value));
        }
        closeClick(null, null);
    }

    /// <summary>
    /// Hands back the listed sale item's id and closes, without checking anything first.
    /// </summary>
    private void takeonClick(GameObject go, params object[] _params) {
        if(data.cb_getBack != null) {
            data.cb_getBack(data.saleItemInfo.id);
        }
        closeClick(null, null);
    }

    /// <summary>
    /// Closing goes through uiMgr by panel type, which hides the panel and leads to onHide.
    /// </summary>
    private void closeClick(GameObject go, params object[] _params) {
        Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_ITEMCHOOSE);
    }

    /// <summary>
    /// Returns the panel to its neutral state. It hides every mode-specific widget, restores the
    /// default sprites, turns input back on, and drops the handlers initData attached.
    /// </summary>
    public override void onHide() {
        btn_Cancel.gameObject.SetActive(false);
        btn_Right.gameObject.SetActive(false);
        btn_GetBack.gameObject.SetActive(false);
        btn_Put.gameObject.SetActive(false);
        buyLabel.gameObject.SetActive(false);
        saleLabel.gameObject.SetActive(false);
        buyprice.gameObject.SetActive(false);
        saleprice.gameObject.SetActive(false);

        countSubtract.GetComponent<UISprite>().spriteName = "pmh_24_-";
        countPlus.GetComponent<UISprite>().spriteName = "pmh_24_+";
        countSliderBg.GetComponent<UISprite>().spriteName = "sltd";
        countSliderFBg.GetComponent<UISprite>().spriteName = "sd_18_slt";
        countSliderThumb.GetComponent<UISprite>().spriteName = "sd_19_sld";
        // The colliders on the count controls are turned back on here.
        countSubtract.GetComponent<BoxCollider>().enabled = true;
        countPlus.GetComponent<BoxCollider>().enabled = true;
        countSliderBg.parent.GetComponent<BoxCollider>().enabled = true;

        // Handlers are cleared before the values are reset.
        slider.onChange.Clear();
        slider.value = 1;
        input.onChange.Clear();
        input.value = "0";
    }

    public override void onShow() {

    }
}
