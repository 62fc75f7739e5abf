/*
 * Displays one shop entry. Awake loads the shared atlas and the icon frame, and InitData fills the
 * icon, name, price and currency sprite from a shopItemConfig. The caller supplies normal and
 * selected background textures, and bSelect swaps between them. Clicks are passed to cb_click with
 * the whole entry.
 */
using System;
using dataDefine;
using Common;
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    public UITexture bg;
    public UILabel namelabel;
    public UITexture iconBg;
    public UITexture iconPic;
    public UISprite coinPic;
    public UILabel numLabel;
    public UILabel priceLabel;
    public ldbDefine.shopItemConfig info;
    public Action<ShopItem> cb_click;
    UnityEngine.Texture normalPic;
    UnityEngine.Texture selectPic;
    void Awake()
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, delegate(UIAtlas atlas, object p)
        {
            coinPic.atlas = atlas;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/itemkuang1", null, delegate (UnityEngine.Texture t,object go)
         {
             iconBg.mainTexture = t; 
         });
      
        UIEventListener.Get(gameObject).SetHande(Click);
    }

    /// <summary>
    /// Unlike PackageItem, this fires even if InitData has not set info yet.
    /// </summary>
    void Click(GameObject go, object[] _params)
    {
        if (cb_click != null)
        {
            cb_click(this);
        }
    }

    public void InitData(ldbDefine.shopItemConfig _info, UnityEngine.Texture normalT, UnityEngine.Texture selectT)
    {
        info = _info;
        normalPic = normalT;
        selectPic = selectT;
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/" + _info.typeId, null, delegate (UnityEngine.Texture texture, object p)
        {
            iconPic.mainTexture = texture;
        });
        // Coins, diamond and PRICE_PK each have their own sprite. Every other price type uses the
        // last sprite.
        if (_info.pType == PRICE_TYPE.PRICE_COINS)
        {
            coinPic.spriteName = "coins_m";
        }
        else if (_info.pType == PRICE_TYPE.PRICE_DIAMOND)
        {
            coinPic.spriteName = "diamond_m";
        }
        else if (_info.pType == PRICE_TYPE.PRICE_PK)
        {
            coinPic.spriteName = "ltb";
        }
        else
        {
            coinPic.spriteName = "ygf_jf";
        }
        coinPic.MakePixelPerfect();
        numLabel.trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        priceLabel.trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        namelabel.trueTypeFont = Common.Singleton<GameData>.Instance._font2;

        priceLabel.text = _info.price.ToString();
        namelabel.text = Common.Singleton<GameData>.Instance._ldb.getItemDes(_info.typeId).itemName;
    }

    /// <summary>
    /// Swaps between the two background textures that InitData stored, so calling it before
    /// InitData assigns null.
    /// </summary>
    public void bSelect(bool select)
    {
        bg.mainTexture = select? selectPic : normalPic;
    }
}
