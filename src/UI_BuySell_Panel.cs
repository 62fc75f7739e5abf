/*
 * Shows a quantity picker for buying or selling one item. initData unboxes a BuySellStruct, shows
 * only the matching action button, fills in the icon, name, price and star row, and wires up the
 * slider. curNum is shared by the Minus/Plus buttons, the slider and the action buttons, and each
 * change goes through Count, which redraws the slider, the counter and the total price. Buy or
 * Sell hands the chosen count to the caller's callback and then closes the panel. onHide resets
 * curNum and hides both buttons for the next show.
 */
using System;
using UnityEngine;
using Common;

public class UI_BuySell_Panel : _baseUi
{
    public struct BuySellStruct
    {
        /// <summary>
        /// 物品ID
        /// </summary>
        public uint Id;
        public ushort slot;
        public BuySellType type;
        public ushort typeId;
        public dataDefine.ITEM_COLOR color;
        public short star;
        public dataDefine.PRICE_TYPE pType;
        public int price;
        public short itemCount;
        public Action<UI_Shop_Panel.devStruct> BuyFunc;
        public Action<ushort, ushort> SellFunc;
    }

    public enum BuySellType
    {
        BUY,
        SELL
    }
    /// <summary>
    /// Starts at 1 and is reset to 1 in onHide. When changed by the buttons it stays between 0 and
    /// bss.itemCount.
    /// </summary>
    private int curNum = 1;
    private BuySellStruct bss;

    public override void initData( object data )
    {
        // data must be a boxed BuySellStruct, because the unboxing cast throws for anything else.
        this.bss = (BuySellStruct)data;


        // Only one of the two buttons is turned on here. onHide turns both off, so a panel reused
        // for the other type does not keep showing the old button.
        switch( bss.type ) {
            case BuySellType.BUY:
                transform.Find( "Btn_Buy" ).gameObject.SetActive( true );

                UIEventListener.Get( this.transform.Find( "Btn_Buy" ) ).SetHande( this.Buy, bss );
                break;
            case BuySellType.SELL:
                transform.Find( "Btn_Sell" ).gameObject.SetActive( true );
                UIEventListener.Get( this.transform.Find( "Btn_Sell" ) ).SetHande( this.Sell, bss );
                break;
            default:
                break;
        }

        // Price types other than coins and diamond leave both sprites with whatever name they
        // already had.
        if( this.bss.pType == dataDefine.PRICE_TYPE.PRICE_COINS )
        {
            this.transform.Find( "Item/Coin" ).GetComponent< UISprite >().spriteName = "coins";
            this.transform.Find( "Coin" ).GetComponent<UISprite>().spriteName = "coins";
        }
        else if( this.bss.pType == dataDefine.PRICE_TYPE.PRICE_DIAMOND )
        {
            this.transform.Find( "Item/Coin" ).GetComponent< UISprite >().spriteName = "diamond";
            this.transform.Find( "Coin" ).GetComponent<UISprite>().spriteName = "diamond";
        }

        string frameName = GameData.Instance.getFrameName( bss.color );

        // Both textures are set from async callbacks, so the frame and icon may appear after the
        // rest of the panel is filled in.
        resLoad.Instance.loadResAsync<Texture>( "Icon/item/" + frameName, null, ( Texture t, object go ) => {
            this.transform.Find( "Item/Frame" ).GetComponent< UITexture >().mainTexture = t;
        } );

        resLoad.Instance.loadResAsync<Texture>( "Icon/item/" + bss.typeId, null, ( Texture t, object go ) => {
            this.transform.Find( "Item" ).GetComponent< UITexture >().mainTexture = t;
        } );

        //item name
        this.transform.Find("Item/Name").GetComponent<UILabel>().text = GameData.Instance._ldb.getItemDes((int)bss.typeId).itemName;
        // This label holds the unit price, while the Coin/Lab label written in Count holds the
        // total for curNum items.
        this.transform.Find("Item/Coin/Lab").GetComponent<UILabel>().text = bss.price.ToString();
        this.transform.Find("Item/Des").GetComponent<UILabel>().text = GameData.Instance._ldb.getItemDes((int)bss.typeId).des;


        // SetUI_Level only turns stars on; turning them off again is left to onHide.
        this.SetUI_Level(bss.star);

        //set slider thumb
        this.transform.Find("Slider").GetComponent<UISlider>().thumb = this.transform.Find("Slider/thumb");
        var thumbListener = UIEventListener.Get(this.transform.Find("Slider/thumb").gameObject);
        thumbListener.onPress +=  this.transform.Find("Slider").GetComponent<UISlider>().OnPressForeground;
        thumbListener.onDrag +=  this.transform.Find("Slider").GetComponent<UISlider>().OnDragForeground;

        //count label
        Count();
        // The change handler is added after the first Count, so that first slider write happens
        // before SliderValueChange is attached.
        this.transform.Find("Slider").GetComponent<UISlider>().onChange.Add(new EventDelegate(this.SliderValueChange));

    }

    /// <summary>
    /// cb_finished is called only from inside the atlas callback, so completion is reported once
    /// the shared atlas is applied, whether or not the background and mask textures have arrived
    /// yet.
    /// </summary>
    public override void initRes( Action<UnityEngine.Object> cb_finished )
    {
        setFont(transform);
        resLoad.Instance.loadResAsync<UnityEngine.Texture>( "BigBg/ui/buySell/sd_17_mk", null, ( UnityEngine.Texture t, object go ) => {
            this.transform.Find( "BG" ).GetComponent< UITexture >().mainTexture = t;
        } );

        resLoad.Instance.loadResAsync<UIAtlas>( "Share/Atlas/ui_shared", null, ( UIAtlas a, object go ) => {
            this.transform.Find( "Btn_Close" ).GetComponent< UISprite >().atlas = a;
            this.transform.Find( "Btn_Close" ).GetComponent< UISprite >().spriteName = "close1";
            UIEventListener.Get( this.transform.Find( "Btn_Close" ) ).SetHande( this.CloseUI);

            this.transform.Find("Item/Coin").GetComponent<UISprite>().atlas = a;
            this.transform.Find("Coin").GetComponent<UISprite>().atlas = a;

            for(int i = 0; i < this.transform.Find("Item/Stars").childCount;i++)
            {
                this.transform.Find("Item/Stars").GetChild(i).GetComponent<UISprite>().atlas = a;
            }


            cb_finished( this );
        } );

        resLoad.Instance.loadResAsync<UnityEngine.Texture>( "BigBg/shared/zhezhao", null, ( Texture t, object p ) => {
            this.transform.Find( "Mask" ).GetComponent< UITexture >().mainTexture = t;
        } );

        // Both buttons share NumOnClick, which tells them apart by GameObject name, so these
        // objects must keep the names Minus and Plus.
        UIEventListener.Get(this.transform.Find("Minus")).SetHande(this.NumOnClick);
        UIEventListener.Get(this.transform.Find("Plus")).SetHande(this.NumOnClick);
    }

    public override void onHide()
    {
        for( int i = 0 ; i < this.transform.Find( "Item/Stars" ).childCount ; i ++ )
        {
            this.transform.Find( "Item/Stars" ).GetChild( i ).gameObject.SetActive( false );

        }
        this.curNum = 1;

        this.transform.Find("Btn_Buy").gameObject.SetActive(false);
        this.transform.Find("Btn_Sell").gameObject.SetActive(false);
    }

    public override void onShow()
    {
    }

    public override void setSortOrder( int sortOrder )
    {
        this.transform.GetComponent< UIPanel >().sortingOrder = sortOrder;
        this.transform.GetComponent<UIPanel>().depth = sortOrder;
    }

    //数量变化
    private void NumOnClick(GameObject go, params object[] _param)
    {
        // Minus stops at 0 and Plus stops at itemCount. Count then writes the slider, and the
        // slider's change handler rounds the value back to the same count. Example: itemCount 3
        // and curNum 2 give a value of 0.6667, and 3 × 0.6667 = 2.0 rounds back to 2.
        if (go.name == "Minus")
        {
            if(curNum>0)
            {
                curNum--;
            }
        }
        else if(go.name == "Plus")
        {
            if(curNum<bss.itemCount)
            {
                curNum++;
            }
        }
        Count();
    }
    //计算
    private void Count()
    {
        // An itemCount of 0 divides by 1 instead of 0. With the initial curNum of 1 this gives a
        // slider value of 1 and the text 1/0.
        this.transform.Find("Slider").GetComponent<UISlider>().value = (float)curNum / (float)(bss.itemCount==0?1:bss.itemCount);
        this.transform.Find("Count").GetComponent<UILabel>().text = curNum + "/" + bss.itemCount;
        // The total is an int product; for example, 4 items at price 25 shows 100.
        this.transform.Find("Coin/Lab").GetComponent<UILabel>().text = (curNum * bss.price).ToString();
    }

    private void SliderValueChange()
    {
        float pos = this.transform.Find("Slider").GetComponent<UISlider>().value;
        // Maps the 0..1 slider position back to a whole count, rounding half up by adding 0.5
        // before truncating. With itemCount 10, a position of 0.34 gives 3.4 + 0.5 = 3.9, so 3; a
        // position of 0.36 gives 4.1, so 4.
        float tmp = bss.itemCount * pos;
        if(tmp<0)
        {
            curNum = 0;
        }
        else
        {
            curNum = (int)(tmp + 0.5f);

        }
        Count();
    }

    private void SetUI_Level(short _level)
    {

        UnityEngine.Transform t = this.transform.Find("Item/Stars");

        // A level of 0 leaves the star row untouched, including the parent's active state.
        if(_level == 0)
        {
            return;
        }

        // Every 5 levels make one full star, and the remainder becomes half stars. Level 12 gives
        // full stars on children 0 and 1 and half stars on children 2 and 3.
        int _fullStarNum = _level / 5;


        for(int i=0; i<_fullStarNum; ++i)
        {
            // At most five children are written, so Stars needs at least five. Level 27 fills all
            // five with full stars, and its two extra half stars are skipped because _halfStarNum
            // starts at 5.
            if(i < 5)
            {
                t.GetChild(i).GetComponent<UISprite>().spriteName = "tck_1";
                t.GetChild(i).gameObject.SetActive(true);
            }
           
        }

        int _halfStarNum = _fullStarNum;

        int _lessStarNum = _level - (_fullStarNum * 5);

        // The half stars are written after the full stars, starting at the child index
        // just past the last full star.
        for(int i=0; i<_lessStarNum; ++i)
        {
            if(_halfStarNum<5)
            {
                t.GetChild(_halfStarNum).GetComponent<UISprite>().spriteName = "tck_2";
                t.GetChild(_halfStarNum).gameObject.SetActive(true);

            }
            _halfStarNum++;
        }
        t.gameObject.SetActive(true);
    }

    private void CloseUI( GameObject go, params object[] _param )
    {
        uiMgr.Instance.closeUi( uiDefine.UI_TYPE.UI_BUYSELL );
    }

    private void Buy(GameObject go, params object[] _param)
    {
        // curNum can reach 0 through Minus or the slider; this check rejects that with a message
        // box instead of calling back.
        if (curNum > 0)
        {
            // The count is narrowed to ushort for the callback struct.
            UI_Shop_Panel.devStruct curDevStruct = new UI_Shop_Panel.devStruct()
            {
                itemCount = (ushort)curNum,
                price = bss.price,
                pType = bss.pType,
                typeId = bss.typeId
            };
            // The callback runs while the panel is still open, and the panel closes right after it
            // returns.
            bss.BuyFunc(curDevStruct);
            uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_BUYSELL);
        }
        else
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("不合法的物品个数");
        }
    }

    private void Sell(GameObject go, params object[] _param)
    {
        if(curNum>0)
        {
            // The callback receives the inventory slot from bss and the chosen count.
            bss.SellFunc( bss.slot, (ushort)curNum );
            uiMgr.Instance.closeUi( uiDefine.UI_TYPE.UI_BUYSELL );
        }
        else
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("不合法的物品个数");
        }
    }

}
