/*
 * Shows one bag cell: an item's background, frame, icon, stack count and, for equipment, intensify
 * stars. It also tracks a working count that the two click handlers move. Clicking the cell lowers
 * the count toward 0, and clicking the minus button raises it back toward the stack size; each
 * handler calls the owner's callback first. InitData must run before clicks do anything, since the
 * counts and the item-click guard rest on info. Stars made by ShowWeapSTLv stay until OnDisable
 * destroys them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using dataDefine;

public class BackbagItem : MonoBehaviour
{
    public UITexture Di;
    public UITexture framePic;
    public UITexture icon;
    public UILabel numLabel;
    public GameObject minusBtn;
    public UISprite starPic;

    /// <summary>
    /// Owner callbacks. While a callback is null, its handler leaves the count alone.
    /// </summary>
    public System.Action<BackbagItem> ItemClickFunc;
    public System.Action<BackbagItem> MinusBtnClickFunc;
    public structDefine.itemInfo info;
    /// <summary>
    /// Working count shown in numLabel. It starts at the stack size, and the handlers keep it
    /// between 0 and that size.
    /// </summary>
    private short count;
    private List<UISprite> starList = new List<UISprite>();

    void Awake()
    {
        UIEventListener.Get(gameObject).SetHande(ItemClick);
        UIEventListener.Get(minusBtn).SetHande(MinusBtnClick);
    }
    private void MinusBtnClick(GameObject go, object[] _params)
    {
        if (MinusBtnClickFunc != null)
        {
            MinusBtnClickFunc(this);
            // The callback runs before the count changes, so it sees the old value. When the count
            // reaches the stack size it is clamped and the button is hidden. For example, a stack
            // of 3 at count 2 goes to 3 and the button disappears.
            count++;
            if (count >= info.itemCount.count)
            {
                count = info.itemCount.count;
                ShowMinusBtn(false);
            }
            numLabel.text = count.ToString();
        }
    }
    void ItemClick(GameObject go, object[] _params)
    {
        // Empty cells built with InitData(null) ignore clicks because their info stays null.
        if (ItemClickFunc != null && info != null)
        {
            ItemClickFunc(this);
            count--;
            if (count < 1)
            {
                count = 0;
            }
            numLabel.text = count.ToString();
        }
    }
    public void InitData(structDefine.itemInfo _info)
    {
        info = _info;

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang1", null, (t, go) =>
        {
            Di.mainTexture = t;
        });

        if (info != null)
        {
            count = info.itemCount.count;

            if (info.isEquip)
            {
                // Equipment is cast to equipInfo to get its color frame and star level. Other
                // items get a plain frame.
                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + Common.Singleton<GameData>.Instance.getFrameName(((structDefine.equipInfo)info).getItemColor()), null, (t, go) =>
                {
                    framePic.mainTexture = t;
                });
                
                ShowWeapSTLv(((structDefine.equipInfo)info).getIntensify());
            }
            else
            {
                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang2", null, (t, go) =>
                {
                    framePic.mainTexture = t;
                });
            }

            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + info.itemCount.typeId, null, (t, go) =>
            {
                icon.mainTexture = t;
            });
            numLabel.text = info.itemCount.count.ToString();
        }
    }
    public void ShowMinusBtn(bool show)
    {
        minusBtn.SetActive(show);
    }

    public void ResetNum()
    {
        if (info != null)
        {
            numLabel.text = info.itemCount.count.ToString();
            count = info.itemCount.count;
        }
    }
    void ShowWeapSTLv(short lv)
    {
        if (lv <= 0)
        {
            return;
        }
        // Each full 5 levels gives one star with sprite tck_1, and each leftover level gives a
        // star that keeps starPic's sprite, placed 13 units apart. Level 7 gives a tck_1 star at x
        // 0, then two more at 13 and 26.
        int num = lv / 5;
        int yu = lv % 5;

        for (int i = 0; i < num; i++)
        {
            UISprite star = GameObject.Instantiate(starPic) as UISprite;
            star.spriteName = "tck_1";
            star.transform.parent = starPic.transform.parent;
            star.gameObject.SetActive(true);
            star.transform.localScale = Vector3.one;
            star.transform.localPosition = new Vector3(i * 13, 0, 0);
            starList.Add(star);
            Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (atlas, p) =>
            {
                star.atlas = atlas;
            });
        }


        for (int i = 0; i < yu; i++)
        {
            UISprite star = GameObject.Instantiate(starPic) as UISprite;
            star.transform.parent = starPic.transform.parent;
            star.gameObject.SetActive(true);
            star.transform.localScale = Vector3.one;
            star.transform.localPosition = new Vector3(starList.Count * 13, 0, 0);
            starList.Add(star);
            Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (atlas, p) =>
            {
                star.atlas = atlas;
            });
        }
    }

    void OnDisable()
    {
        for (short i = 0; i < starList.Count; i++)
        {
            Destroy(starList[i].gameObject);
        }
        starList.Clear();
    }
}
