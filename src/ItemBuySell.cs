/*
 * Runs a quantity panel that either sells an owned item or buys a shop entry. SellInitData or
 * BuyInitData fills the icons and labels and resets the shared NumNow, MaxNum and price state. The
 * minus/add buttons and the slider then change NumNow, and SliderChange keeps the quantity and
 * total-price labels in step with it. BtnClick checks the chosen quantity. In sell mode it passes
 * the slot and count to SellFunc; in buy mode it checks bag space and the balance for the price
 * type before handing a devStruct to BuyFunc. Pressing the icon opens an item popup only while a
 * sold item is set.
 */
using System;
using dataDefine;
using Common;
using UnityEngine;
using structDefine;

public class ItemBuySell : MonoBehaviour
{
    public UITexture itembg;
    public UITexture itemIcon;
    public UILabel itemNameLabel;

    public UILabel priceLabel;
    public UILabel desLabel;

    public GameObject lv;
    public UILabel lvlabel;

    public GameObject job;
    public UILabel jobLabel;


    public UILabel progressLabel;

    public GameObject minusBtn;
    public GameObject addBtn;
    public UISlider slider;
    public UISprite forePic;
    public UISprite backPic;
    public UISprite tumpPic;

    public UISprite xCoinPic;
    public UILabel totlePriceLable;
    public GameObject btn;
    public UISprite upCoinPic;
    public UISprite downCoinPic;

    /// <summary>
    /// Takes the inventory slot and the quantity. BtnClick checks this first, so while it is
    /// non-null the panel acts as a sell panel and BuyFunc is never called.
    /// </summary>
    public Action<UInt16, UInt16> SellFunc;
    public Action<UI_Shop_Panel.devStruct> BuyFunc;

    /// <summary>
    /// NGUI colour codes that go inside "[rrggbb]...[-]" around the job and level labels. yesColor
    /// marks a requirement the role meets; noColor marks one it does not.
    /// </summary>
    string yesColor= "8A6C56";
    string noColor = "b5614d";

    /// <summary>
    /// The chosen quantity, kept as a float because it is derived from the slider's 0–1 value. The
    /// invariant is slider.value == NumNow / MaxNum, and both init methods set NumNow back to 1.
    /// </summary>
    float NumNow = 1;
    float MaxNum;

    int price;
    /// <summary>
    /// The plain frame used for non-equipment items. It is loaded once and reused on later
    /// SellInitData calls.
    /// </summary>
    UnityEngine.Texture frameTex;
    itemInfo _iteminfo;
    ldbDefine.shopItemConfig shopiteminfo;
    /// <summary>
    /// The shared atlas is assigned to the sprites only when the asynchronous load calls back. The
    /// slider, the step buttons, the icon press and the action button are wired up straight away.
    /// </summary>
    void Awake()
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, delegate(UIAtlas atlas, object p)
        {
            minusBtn.GetComponent<UISprite>().atlas = atlas;
            addBtn.GetComponent<UISprite>().atlas = atlas;

            forePic.atlas = atlas;
            backPic.atlas = atlas;
            tumpPic.atlas = atlas;
            xCoinPic.atlas = atlas;
            upCoinPic.atlas = atlas;
            downCoinPic.atlas = atlas;
        });
       
        slider.onChange.Add(new EventDelegate(SliderChange));
        UIEventListener.Get(minusBtn).SetHande(SliderBtnClick);
        UIEventListener.Get(addBtn).SetHande(SliderBtnClick);

        UIEventListener.Get(itemIcon.gameObject).onPress = Press;
        UIEventListener.Get(btn).SetHande(BtnClick);
    }
    /// <summary>
    /// Shows the item popup while the icon is held and closes it on release. It does nothing when
    /// _iteminfo is null, which is always the case after BuyInitData.
    /// </summary>
    void Press(GameObject go, bool state)
    {
        if (_iteminfo == null)
            return;
        if (state)
        {
            Common.Singleton<uiMgr>.Instance.showUi<UI_PopupInfo_Panel>(uiDefine.UI_TYPE.UI_POPITEMINFO,delegate (_baseUi ui)
            {
                UI_PopupInfo_Panel.PoPupStruct p = new UI_PopupInfo_Panel.PoPupStruct();
                p.eqInfo = _iteminfo;
                p.canUse = UI_PopupInfo_Panel.ItemCanUse.None;
                ui.transform.localPosition = new Vector3(-168.26f, 0, 0);
                ui.initData(p);
            });
        }
        else
        {
            Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_POPITEMINFO);
        }
    }
    /// <summary>
    /// Tells the step buttons apart by GameObject name, so renaming either object stops it from
    /// working. Minus may take NumNow down to 0, which BtnClick then rejects. Add stops once NumNow
    /// is within 0.05 of MaxNum, which absorbs float error.
    /// </summary>
    void SliderBtnClick(GameObject go, params object[] param)
    {
        if (go.name == "MinusBtn")
        {
            if (NumNow <= 0)
                return;
            NumNow--;
        }
        else if (go.name == "AddBtn")
        {
            if ((MaxNum - NumNow) < 0.05)
                return;
            NumNow++;
        }
        // Only the slider is moved here; the labels are left to SliderChange, which is registered
        // on slider.onChange.
        slider.value = NumNow / MaxNum;
    }

    void SliderChange()
    {
        // Snaps the slider back to a whole count. For example, with MaxNum 10 and slider.value
        // 0.25 the product is 2.5, which rounds away from zero to 3, and the total shows 3 *
        // price.
        NumNow = (float)Math.Round(slider.value * MaxNum, 0, MidpointRounding.AwayFromZero);

        progressLabel.text = NumNow + "/" + MaxNum;
        totlePriceLable.text = (NumNow * price).ToString();
    }

    /// <summary>
    /// Sell mode: the maximum is the owned stack count, and price_type only chooses the currency
    /// sprites.
    /// </summary>
    public void SellInitData(itemInfo info, PRICE_TYPE price_type = PRICE_TYPE.PRICE_COINS)
    {

        _iteminfo = info;
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/" + info.itemCount.typeId, null, delegate(UnityEngine.Texture t, object go)
        {
            itemIcon.mainTexture = t;
        });

        if (info.isEquip)
        {
            Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/" + Common.Singleton<GameData>.Instance.getFrameName((((structDefine.equipInfo)info).getItemColor())), null, delegate (UnityEngine.Texture t, object p)
            {
                itembg.mainTexture = t;
            });
        }
        else
        {
            // The first call loads the frame and caches it in the callback. Later calls reuse it
            // without loading again.
            if (frameTex == null)
            {
                Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/itemkuang1", null, delegate (UnityEngine.Texture t, object go)
                {
                    frameTex = t;
                    itembg.mainTexture = t;
                });
            }
            else
                itembg.mainTexture = frameTex;
        }
            
        btn.GetComponent<UISprite>().spriteName = "sd_20_cs";
        minusBtn.GetComponent<UISprite>().spriteName = "pmh_24_-";
        addBtn.GetComponent<UISprite>().spriteName = "pmh_24_+";


        NumNow = 1;
        MaxNum = info.itemCount.count;
        // Re-enables the step buttons and the slider thumb, because BuyInitData turns them off for
        // equipment and the same panel may be reused.
        minusBtn.GetComponent<BoxCollider>().enabled = true;
        addBtn.GetComponent<BoxCollider>().enabled = true;
        tumpPic.GetComponent<BoxCollider>().enabled = true;
        slider.value = NumNow / MaxNum;

        price = info.price;

        ldbDefine.ITEM_DES _des = Common.Singleton<GameData>.Instance._ldb.getItemDes(info.itemCount.typeId);

        itemNameLabel.text = _des.itemName;
        
        itemNameLabel.transform.localPosition = info.isEquip?new Vector3(-39.4f, 50f, 0):new Vector3(-39.4f, 35.3f, 0);
        // Green-style colour only on an exact job match; unlike BuyInitData, there is no exception
        // for ROLE_TYPE.ttNULL.
        string c = (_des.job == Common.Singleton<GameData>.Instance._roleInfo.job)?yesColor:noColor;
        jobLabel.text = "[" + c + "]" + Common.Singleton<GameData>.Instance.GetJobName(_des.job) + "[-]";
        job.SetActive(info.isEquip);

        c = Common.Singleton<GameData>.Instance._roleInfo.lv >= _des.useLv? yesColor : noColor;
        lvlabel.text = "[" + c + "]"+_des.useLv.ToString()+"[-]";
        // The level row is shown only for weapons here, while the job row is shown for all
        // equipment.
        lv.gameObject.SetActive(info.iType == ITEMTYPE.itWEAPON);
        // Any price type other than coins or diamond falls back to one shared sprite.
        if(price_type== PRICE_TYPE.PRICE_COINS)
        {
            upCoinPic.spriteName = "coins_x";
            xCoinPic.spriteName = "coins_m";
        }
        else if( price_type == PRICE_TYPE.PRICE_DIAMOND)
        {
            upCoinPic.spriteName = "diamond_x";
            xCoinPic.spriteName = "diamond_m";
        }
        else
        {
            upCoinPic.spriteName = "ltb";
            xCoinPic.spriteName = "ltb";
        }
        upCoinPic.MakePixelPerfect();
        priceLabel.text = info.price.ToString();
        desLabel.text = "[784c3f]" + Common.Singleton<GameData>.Instance._ldb.getItemDes(info.itemCount.typeId).des + "[-]";
        progressLabel.text = NumNow + "/" + MaxNum;
        totlePriceLable.text = (NumNow * info.price).ToString();
    }
    /// <summary>
    /// Buy mode: clearing _iteminfo turns off the icon popup. SellFunc must be null for BtnClick to
    /// reach BuyFunc.
    /// </summary>
    public void BuyInitData(ldbDefine.shopItemConfig info)
    {
        shopiteminfo = info;
        _iteminfo = null;
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/" + info.typeId, null, delegate (UnityEngine.Texture t, object go)
        {
            itemIcon.mainTexture = t;
        });
        NumNow = 1;
        // Equipment is bought one at a time, and its buttons and thumb colliders are disabled so
        // the count stays at 1. Other items allow up to 10, so slider.value 0.3 gives 3 units.
        MaxNum = info.isEquip?1: 10;

        btn.GetComponent<UISprite>().spriteName = "sd_05_gm";
        minusBtn.GetComponent<UISprite>().spriteName = info.isEquip ? "pmh_-": "pmh_24_-";
        addBtn.GetComponent<UISprite>().spriteName = info.isEquip ? "pmh_+" : "pmh_24_+";
        minusBtn.GetComponent<BoxCollider>().enabled = !info.isEquip;
        addBtn.GetComponent<BoxCollider>().enabled = !info.isEquip;
        tumpPic.GetComponent<BoxCollider>().enabled = !info.isEquip;
        slider.value = NumNow / MaxNum;

        price = info.price;

        ldbDefine.ITEM_DES _des = Common.Singleton<GameData>.Instance._ldb.getItemDes(info.typeId);

        itemNameLabel.text = _des.itemName;

        itemNameLabel.transform.localPosition = info.isEquip ? new Vector3(-41.6f, 50f, 0) : new Vector3(-41.6f, 35.41f, 0);

        // The job colour counts as met when the item's job is the role's job or ROLE_TYPE.ttNULL.
        string c = null;
        if(_des.job == Common.Singleton<GameData>.Instance._roleInfo.job)
        {
            c = yesColor;
        }
        else if(_des.job== (ROLE_TYPE.ttNULL))
        {
            c = yesColor;
        }
        else
        {
            c = noColor;
        }
        
        jobLabel.text = "[" + c + "]" + Common.Singleton<GameData>.Instance.GetJobName(_des.job) + "[-]";
        job.SetActive(info.isEquip);

        c = Common.Singleton<GameData>.Instance._roleInfo.lv >= _des.useLv ? yesColor : noColor;
        lvlabel.text = "[" + c + "]" + _des.useLv.ToString() + "[-]";
        lv.gameObject.SetActive(info.isEquip);

        priceLabel.text = info.price.ToString();
        desLabel.text = "[784c3f]" + Common.Singleton<GameData>.Instance._ldb.getItemDes(info.typeId).des + "[-]";
        progressLabel.text = NumNow + "/" + MaxNum;
        totlePriceLable.text = (NumNow * info.price).ToString();
        if (info.pType == PRICE_TYPE.PRICE_COINS)
        {
            upCoinPic.spriteName = "coins_x";
            xCoinPic.spriteName = "coins_m";
        }
        else if (info.pType == PRICE_TYPE.PRICE_DIAMOND)
        {
            upCoinPic.spriteName = "diamond_x";
            xCoinPic.spriteName = "diamond_m";
        }
        else if (info.pType == PRICE_TYPE.PRICE_CHECKERBPARD)
        {
            upCoinPic.spriteName = "ygf_jf";
            xCoinPic.spriteName = "ygf_jf";
        }
        else
        {
            upCoinPic.spriteName = "ltb";
            xCoinPic.spriteName = "ltb";
        }
        upCoinPic.MakePixelPerfect();
        xCoinPic.MakePixelPerfect();
    }
    /// <summary>
    /// Each failed check shows a message box and returns before the callback runs.
    /// </summary>
    void BtnClick(GameObject go, object[] _params)
    {
        if (SellFunc != null)
        {
            if (_iteminfo != null)
            {
                if(_iteminfo.price<=0)
                {
                    Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("该物品不能出售");
                    return;
                }
                // The cast truncates the float quantity, so a count of 0 is rejected here.
                if ((UInt16)NumNow <= 0)
                {
                    Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("数量不能为0!");
                    return;
                }
                SellFunc((UInt16)_iteminfo.slot, (UInt16)NumNow);
            } 
        }
        else if (BuyFunc != null)
        {
            if (shopiteminfo != null)
            {
                // Fashion items need a free fashion slot. All other items are checked against the
                // normal bag.
                if (Common.Singleton<GameData>.Instance._ldb.getItemDes(shopiteminfo.typeId).eType == ITEMTYPE.itFASHION)
                {
                    UInt16 slot = Common.Singleton<GameData>.Instance._roleInfo.getFashionEmptySlot();
                    if (slot <= 0)
                    {
                        Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("时装背包满了,无法购买");
                        return;
                    }
                }
                else
                {
                    UInt16 slot = Common.Singleton<GameData>.Instance._roleInfo.getBagEmptySlot();
                    if (slot <= 0)
                    {
                        // With the bag full, equipment is refused. Other items are allowed only
                        // when the role already holds that typeId at a non-zero slot.
                        if (shopiteminfo.isEquip)
                        {
                            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("背包满了,无法购买");
                            return;
                        }
                        else
                        {
                            UInt16 _slot = Common.Singleton<GameData>.Instance._roleInfo.getItemByTypeId(shopiteminfo.typeId).slot;
                            if (_slot == 0)
                            {
                                Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("背包满了,无法购买");
                                return;
                            }
                        }
                    }
                }

                if ((UInt16)NumNow <= 0)
                {
                    Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("数量不能为0!");
                    return;
                }
                // The cost is NumNow * price, checked against the balance that matches pType. For
                // example, price 50 with 3 units needs 150 coins. Any other price type is not
                // checked here.
                if (shopiteminfo.pType == PRICE_TYPE.PRICE_COINS)
                {
                    if (Common.Singleton<GameData>.Instance._roleInfo.coins < NumNow * shopiteminfo.price)
                    {
                        Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("铜钱不足!");
                        return;
                    }
                }
                else if (shopiteminfo.pType == PRICE_TYPE.PRICE_DIAMOND)
                {
                    if (Common.Singleton<GameData>.Instance._roleInfo.diamond < NumNow * shopiteminfo.price)
                    {
                        Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("元宝不足!");
                        return;
                    }
                }else if (shopiteminfo.pType == PRICE_TYPE.PRICE_PK)
                {
                    if (Common.Singleton<GameData>.Instance._roleInfo.sports.num < NumNow * shopiteminfo.price)
                    {
                        Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("擂台币不足!");
                        return;
                    }
                }
                else if (shopiteminfo.pType == PRICE_TYPE.PRICE_CHECKERBPARD)
                {
                    if (Common.Singleton<GameData>.Instance._roleInfo.checkerboardInfo.score < NumNow * shopiteminfo.price)
                    {
                        Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("银钩坊币不足!");
                        return;
                    }
                }

                UI_Shop_Panel.devStruct st = new UI_Shop_Panel.devStruct();
                st.typeId = shopiteminfo.typeId;
                st.price = shopiteminfo.price;
                st.pType = shopiteminfo.pType;
                // The quantity is sent as the truncated whole count, the same value the zero check
                // tested.
                st.itemCount = (UInt16)NumNow;
                BuyFunc(st);
            }

        }
    }
}
