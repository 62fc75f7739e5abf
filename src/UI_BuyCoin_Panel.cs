/*
 * Runs the coin exchange window, which lists either every player's coin sell orders or the
 * player's own orders, and opens popups to buy or to list coins. The opener passes a BUYCOINS_DATA
 * of request delegates through initData. onShow registers five server-command callbacks and onHide
 * removes them. The list requests go out through those delegates, and the matching callbacks
 * rebuild the rows under contentPanel. Buy, sell and withdraw results come back the same way and
 * trigger a fresh fetch or a rebuild. Which tab is active is read back from btn_buyList's sprite
 * name.
 */
using Common;
using structDefine;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UI_BuyCoin_Panel : _baseUi
{
    /// <summary>
    /// Request delegates from the opener. Only the two fetch delegates are null-checked here; sell,
    /// buy and getBack are handed on to the sell popup and to the rows.
    /// </summary>
    public struct BUYCOINS_DATA
    {
        public System.Action getAllOrders;
        public System.Action getSelfOrders;
        public System.Action<int, ushort> sell;
        public System.Action<int> getBack;
        public System.Action<int, ushort> buy;
    }
    public UIPanel mainPanel;
    public UITexture mask;
    public UITexture midBg;
    public Transform btn_buyList;
    public Transform btn_soldList;
    public Transform btn_sell;
    public UIPanel contentPanel;
    public buyCoinItem baseItem;
    public UIPanel buyPanel;
    public UIPanel sellPanel;
    public GameObject notice;
    /// <summary>
    /// Last market order list from a gd_coinOrders reply; each reply replaces it whole rather than
    /// merging.
    /// </summary>
    Dictionary<int, coinOrderInfo.coinOrderStruct> dAllOrders = new Dictionary<int, coinOrderInfo.coinOrderStruct>();
    BUYCOINS_DATA data = new BUYCOINS_DATA();
    /// <summary>
    /// Rows currently shown, keyed by order key. Every reset destroys all of them before
    /// rebuilding, so the map only ever holds one tab's rows.
    /// </summary>
    Dictionary<int, buyCoinItem> dLocalItems = new Dictionary<int, buyCoinItem>();
    void Awake()
    {
        UIEventListener.Get(btn_sell).SetHande(sellClick);
        UIEventListener.Get(btn_buyList).SetHande(selectBuy);
        UIEventListener.Get(btn_soldList).SetHande(selectSold);
        // Tapping the mask texture closes the window.
        UIEventListener.Get(mask.transform).SetHande(closeClick);
        setFont(transform);
    }
    public override void initData(object _data)
    {
        data = (BUYCOINS_DATA)_data;

        // Opening always starts on the market tab. Rows appear once the gd_coinOrders reply
        // reaches cb_CoinOrders.
        selectBuy(null, null);
    }
    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        // The loads are nested, so cb_finished runs only after both the mask and midBg textures
        // are assigned.
        resLoad.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, (m, _m) =>
        {
            mask.mainTexture = m;

            resLoad.Instance.loadResAsync<Texture>("BigBg/ui/buyCoin/jbjs_di", null, (mb, _mb) =>
            {
                midBg.mainTexture = mb;
                cb_finished(this);
            });
        });
    }

    void selectBuy(GameObject go, object[] obj)
    {
        if (data.getAllOrders != null) data.getAllOrders();

        // This sprite pair is the tab state: cb_sellCoins checks for "jbjs_aj1" on btn_buyList to
        // decide which list to refresh.
        btn_buyList.GetComponent<UISprite>().spriteName = "jbjs_aj1";
        btn_soldList.GetComponent<UISprite>().spriteName = "jbjs_aj4";
    }
    void selectSold(GameObject go, object[] obj)
    {
        if (data.getSelfOrders != null) data.getSelfOrders();

        btn_buyList.GetComponent<UISprite>().spriteName = "jbjs_aj2";
        btn_soldList.GetComponent<UISprite>().spriteName = "jbjs_aj3";
    }

    void cb_CoinOrders(object[] cmd)
    {
        // cmd[0] must be this exact dictionary type, or the cast throws.
        dAllOrders = (Dictionary<int, coinOrderInfo.coinOrderStruct>)cmd[0];

        notice.SetActive(dAllOrders.Count <= 0);

        resetAllOrders();
    }
    void cb_SelfCoinOrders(object[] cmd)
    {
        // The payload is ignored. Rows come from the role's dCoinOrders, so GameData must already
        // hold the updated orders when this command arrives.
        resetSelfOrders();
    }
    void cb_getBackCoinOrder(object[] cmd)
    {
        bool _success = (bool)cmd[0];

        if (!_success)
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("您选择的金币已出售");

        resetSelfOrders();
    }
    void cb_sellCoins(object[] cmd)
    {
        bool _success = (bool)cmd[0];
        if (_success)
        {
            // On the market tab the whole market is fetched again; otherwise the own-orders list
            // is rebuilt from GameData. A failed sale refreshes nothing.
            if (btn_buyList.GetComponent<UISprite>().spriteName == "jbjs_aj1")
            {
                if (data.getAllOrders != null) data.getAllOrders();
            }
            else
            {
                resetSelfOrders();
            }
        }
    }
    void cb_buyCoins(object[] cmd)
    {
        // This reply carries its success flag at index 2, whereas the other replies use index 0.
        bool _success = (bool)cmd[2];

        if (!_success)
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("您选择的金币已出售");

        // The market is refetched whether or not the purchase went through.
        if (data.getAllOrders != null) data.getAllOrders();
    }

    void sellClick(GameObject go, object[] obj)
    {

        // Returning on VIP 0 also keeps the vipLv - 1 index below at zero or above.
        if (GameData.Instance.getVipLv() == 0)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("VIP才可寄卖");
            return;
        }

        int cur_soldCount = GameData.Instance._roleInfo.coinOrderInfo.soldCount;
        // The per-VIP limit table is indexed by level minus one. For example, at VIP 2 element 1
        // is read; if it is 3 and soldCount is already 3, listing is refused.
        if (cur_soldCount >= GameData.Instance._ldb.getConfigInfo().lsCoinsOrderCount[GameData.Instance.getVipLv() - 1])
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("当前VIP等级可寄卖" + GameData.Instance._ldb.getConfigInfo().lsCoinsOrderCount[GameData.Instance.getVipLv() - 1] + "组");
            return;
        }
        sellPanel.gameObject.SetActive(true);
        // The popup receives the sell delegate on every opening.
        sellPanel.GetComponent<sellPanel>().sellCoins = data.sell;
    }
    void closeClick(GameObject go, object[] obj)
    {
        uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_BUYCOIN);
    }

    void itemClick(GameObject go, object[] obj)
    {
        // obj[0] is the row passed as the extra argument when its click handler was set in the
        // reset methods.
        buyCoinItem _item = (buyCoinItem)obj[0];
        // Clearing every row first keeps the highlight on exactly one row.
        foreach (var f in dLocalItems.Values)
        {
            f.UnSelected();
        }
        _item.selected();
    }

    void resetSelfOrders()
    {
        notice.SetActive(GameData.Instance._roleInfo.coinOrderInfo.dCoinOrders.Count <= 0);

        foreach (var a in dLocalItems)
        {
            Destroy(a.Value.gameObject);
        }
        dLocalItems.Clear();

        foreach (var dd in GameData.Instance._roleInfo.coinOrderInfo.dCoinOrders)
        {
            buyCoinItem item = Instantiate(baseItem);
            item.transform.SetParent(contentPanel.transform);
            item.transform.localScale = Vector3.one;
            // Count is read before Add, so the nth row (from zero) sits at y = 130 - 80n. For
            // example, the third row sits at -30.
            item.transform.localPosition = new Vector3(0, 130 - dLocalItems.Count * 80);
            item.initItem(false, dd.Value, data.buy, data.getBack);
            item.gameObject.SetActive(true);
            dLocalItems.Add(dd.Key, item);

            UIEventListener.Get(item.transform).SetHande(itemClick, item);
        }
        // After a rebuild, the scroll view returns to its starting position.
        contentPanel.GetComponent<UIScrollView>().ResetPosition();
    }
    void resetAllOrders()
    {
        foreach (var a in dLocalItems)
        {
            Destroy(a.Value.gameObject);
        }
        dLocalItems.Clear();

        foreach (var dd in dAllOrders)
        {
            buyCoinItem item = Instantiate(baseItem);
            item.transform.SetParent(contentPanel.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(0, 130 - dLocalItems.Count * 80);
            // true makes the row show its buy button; the own-orders list passes false to show the
            // withdraw button.
            item.initItem(true, dd.Value, data.buy, data.getBack);
            item.gameObject.SetActive(true);
            dLocalItems.Add(dd.Key, item);

            UIEventListener.Get(item.transform).SetHande(itemClick, item);
        }
        contentPanel.GetComponent<UIScrollView>().ResetPosition();
    }

    public override void onHide()
    {
        // Each Register in onShow needs a matching UnRegister here, or a callback stays bound
        // while the window is hidden.
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.gd_coinOrders, cb_CoinOrders);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.gd_selfCoinOrders, cb_SelfCoinOrders);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_getBackCoinOrder, cb_getBackCoinOrder);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_sellCoins, cb_sellCoins);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_buyCoins, cb_buyCoins);
    }
    public override void onShow()
    {
        cmdAssign.Instance.Register(cmdAssign.CMD.gd_coinOrders, cb_CoinOrders);
        cmdAssign.Instance.Register(cmdAssign.CMD.gd_selfCoinOrders, cb_SelfCoinOrders);
        cmdAssign.Instance.Register(cmdAssign.CMD.fc_getBackCoinOrder, cb_getBackCoinOrder);
        cmdAssign.Instance.Register(cmdAssign.CMD.fc_sellCoins, cb_sellCoins);
        cmdAssign.Instance.Register(cmdAssign.CMD.fc_buyCoins, cb_buyCoins);
    }

    public override void setSortOrder(int sortOrder)
    {
        mainPanel.sortingOrder = sortOrder;
        mainPanel.depth = sortOrder;

        // The list draws above the main panel, and the buy and sell popups share the top layer
        // above the list.
        contentPanel.sortingOrder = sortOrder + 1;
        contentPanel.depth = sortOrder + 1;

        buyPanel.sortingOrder = sortOrder + 2;
        buyPanel.depth = sortOrder + 2;

        sellPanel.sortingOrder = sortOrder + 2;
        sellPanel.depth = sortOrder + 2;
    }
}
