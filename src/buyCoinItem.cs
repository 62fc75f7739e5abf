/*
 * Renders one coin order row. It shows the count and ratio, highlights on selection, and offers
 * either a buy button or a withdraw button. initItem stores the order and the buy and withdraw
 * delegates and starts its texture loads. Buying opens the shared buyPanel with this order, and
 * withdrawing asks for confirmation first.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;
public class buyCoinItem : MonoBehaviour
{
    public UITexture bg;
    public UITexture iconBg;
    public UISprite coinIcon;
    public UILabel count;
    public UILabel val;
    public Transform btn_buy;
    public Transform btn_getBack;

    public UIPanel buyPanel;


    structDefine.coinOrderInfo.coinOrderStruct info;

    Texture t_selected;
    Texture t_unSelected;

    System.Action<int> getBack;
    System.Action<int, ushort> buy;


    static UI_MsgBox.MsgBoxAction ctw;


    /// <summary>
    /// _isBuy picks which of the two buttons is visible. The delegates are kept for the click
    /// handlers below.
    /// </summary>
    public void initItem(bool _isBuy, structDefine.coinOrderInfo.coinOrderStruct _info, System.Action<int, ushort> _buy, System.Action<int> _getBack)
    {
        info = _info;
        buy = _buy;
        getBack = _getBack;

        // Textures load asynchronously, so t_selected and t_unSelected stay null until their loads
        // finish; selected and UnSelected skip the swap until then.
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/buyCoin/jbjs_tiao1", null, (us, _us) =>
        {
            t_unSelected = us;
            bg.mainTexture = us;
        });
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/buyCoin/jbjs_tiao2", null, (s, _s) =>
        {
            t_selected = s;
        });

        resLoad.Instance.loadResAsync<Texture>("Icon/item/itemkuang2", null, (i, _i) =>
        {
            iconBg.mainTexture = i;
        });
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (atlas, _a) =>
        {
            coinIcon.atlas = atlas;
        });
        count.text = info.count.ToString();
        val.text = info.ratio.ToString();
        btn_buy.gameObject.SetActive(_isBuy);
        btn_getBack.gameObject.SetActive(!_isBuy);
        UIEventListener.Get(btn_getBack).SetHande(getBackClick);
        UIEventListener.Get(btn_buy).SetHande(buyCoins);
    }
    public void selected()
    {
        if (t_selected != null)
            bg.mainTexture = t_selected;
    }
    public void UnSelected()
    {
        if (t_unSelected != null)
            bg.mainTexture = t_unSelected;
    }
    void getBackClick(GameObject go, params object[] obj)
    {
        Debug.Log(info.ratio + "----------" + info.count);
        // Confirming calls getBack and closes the box; cancelling only closes it.
        DDOLSingleton<UI_MsgBox>.Instance.NewBox("确定下架吗?", (x) =>
        {
            if (getBack != null)
                getBack(info.ratio);
            x.Close();
        }, (y) =>
        {
            y.Close();
        });
    }
    void buyCoins(GameObject go, params object[] obj)
    {
        buyPanel.gameObject.SetActive(true);
        // initData sets the order before buyCoins is assigned; okClick later sends the purchase
        // through that delegate.
        buyPanel.GetComponent<buyPanel>().initData(info);
        buyPanel.GetComponent<buyPanel>().buyCoins = buy;
    }
}
