/*
 * Shows floating "gain" notices. UI_ItemPlusMgr queues received items, loads one shared popup
 * panel on first use, and clones an "Item" or "AttrItem" template for each entry under
 * "ItemParent". It then drifts all entries upward and destroys them. ItemPlus fills an item entry
 * with background, frame, icon and count. AttrItemPlus shows an attribute icon plus a number drawn
 * digit by digit from sprites. New entries appear at the origin while earlier ones are tweened up
 * in steps of 50 units. CoinPlus works on its own: each call loads its own panel and removes it
 * after a one-second rise.
 */
using Common;
using structDefine;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Entry for an attribute, EXP or other numeric gain; the manager clones it from the panel's
/// "AttrItem" template and calls one Init method on it.
/// </summary>
public class AttrItemPlus : MonoBehaviour
{
    public UITexture bgPic;
    public UISprite attrPic;
    public UISprite numPic;

    /// <summary>
    /// Maps each attribute type to its sprite name. Awake fills it, so InitAttr works only after
    /// Awake has run, and a type missing from the map makes the dictionary lookup throw.
    /// </summary>
    Dictionary<dataDefine.ATTR_TYPE, string> picDic = new Dictionary<dataDefine.ATTR_TYPE, string>();

    /// <summary>
    /// The manager instantiates and activates the clone before calling an Init method, so this
    /// setup has already run by then.
    /// </summary>
    private void Awake()
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("BigBg/ui/popTick/tck_k8", null, (t, a) =>
        {
            bgPic.mainTexture = t;
        });
        picDic.Add(dataDefine.ATTR_TYPE.ATTR_FIT, "sxs5");
        picDic.Add(dataDefine.ATTR_TYPE.ATTR_INTEL, "sxs1");
        picDic.Add(dataDefine.ATTR_TYPE.ATTR_CLEVER, "sxs6");
        picDic.Add(dataDefine.ATTR_TYPE.ATTR_STRENGTH, "sxs4");
        picDic.Add(dataDefine.ATTR_TYPE.ATTR_GAS, "sxs3");
        picDic.Add(dataDefine.ATTR_TYPE.ATTR_SEXY, "sxs2");
    }

    /// <summary>
    /// Example: ATTR_INTEL with value 12 shows sprite "sxs1" followed by the digit sprites "EXP_1"
    /// and "EXP_2".
    /// </summary>
    public void InitAttr(dataDefine.ATTR_TYPE attrType, int value)
    {
        attrPic.spriteName = picDic[attrType];
        // Resizes the sprite to its source size, since each attribute sprite can differ in size.
        attrPic.MakePixelPerfect();
        SetNum(value);
    }
    public void InitExp(int value)
    {
        attrPic.spriteName = "EXP";
        attrPic.MakePixelPerfect();
        SetNum(value);
    }

    public void InitTili(int value)
    {
        attrPic.spriteName = "sxs7";
        attrPic.MakePixelPerfect();
        SetNum(value);
    }

    /// <summary>
    /// Draws the number as one cloned sprite per decimal digit, named "EXP_" plus that digit,
    /// placed 20 units apart from left to right; the numPic template itself is only copied. For 305
    /// this makes "EXP_3", "EXP_0" and "EXP_5" at x = 0, 20 and 40. Each call adds new clones and
    /// removes none.
    /// </summary>
    void SetNum(int value)
    {
        string num = value.ToString();
        int n = num.Length;
        for (int i = 0; i < n; i++)
        {
            string s = num.Substring(i, 1);
            UISprite sprite = Instantiate(numPic);
            // Clones share the template's parent, so their x offsets are measured from the same
            // origin.
            sprite.transform.parent = numPic.transform.parent;
            sprite.spriteName = "EXP_" + s;
            sprite.MakePixelPerfect();
            // Scale is reset after reparenting so the clone keeps unit scale under its new parent.
            sprite.transform.localScale = Vector3.one;
            sprite.transform.localPosition = new Vector3(20 * i, 0, 0);
            sprite.gameObject.SetActive(true);
        }
    }
}

/// <summary>
/// Entry for an ordinary item; the manager clones it from the panel's "Item" template and calls
/// InitData once.
/// </summary>
public class ItemPlus : MonoBehaviour
{
    public UITexture bgPic;
    public UITexture framePic;
    public UITexture iconPic;
    public UILabel getLabel;
    public UILabel numLabel;

    /// <summary>
    /// Textures load asynchronously, so background, frame and icon can appear a moment after the
    /// count label. The icon path is "Icon/item/" plus the item's typeId.
    /// </summary>
    public void InitData(itemCount info)
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("BigBg/ui/popTick/tck_k8", null, (t, a) =>
        {
            bgPic.mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/itemkuang2", null, (t, _a) =>
        {
            framePic.mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/" + info.typeId, null, (t, _a) =>
        {
            iconPic.mainTexture = t;
        });
        numLabel.trueTypeFont = GameData.Instance._font2;
        getLabel.trueTypeFont = GameData.Instance._font2;
        string name = GameData.Instance._ldb.getItemDes(info.typeId).itemName;
        // A count of 3 shows as "x3".
        numLabel.text = "x" + info.count.ToString();
    }
}

/// <summary>
/// Singleton that owns the shared popup panel and the list of entries currently on screen.
/// </summary>
public class UI_ItemPlusMgr : Common.Singleton<UI_ItemPlusMgr>
{
    /// <summary>
    /// Loaded panel instance, null until the first LoadItemPlus completes. Show and ShowAttr use
    /// this null check to decide whether to load the panel first.
    /// </summary>
    private GameObject itemPlus;
    /// <summary>
    /// Pending items not yet turned into entries; CreateItem drains it from the front.
    /// </summary>
    List<itemCount> itemCountList = new List<itemCount>();
    /// <summary>
    /// Entries now on screen, in creation order. The Move methods shift them, and they are
    /// destroyed when MoveParent's tween finishes.
    /// </summary>
    List<GameObject> itemList = new List<GameObject>();

    /// <summary>
    /// A single item is shown with the one-by-one shift; a list uses the layout that restacks every
    /// entry.
    /// </summary>
    public void NewPlus(itemCount ic)
    {
        itemCountList.Add(ic);
        Show(true);
    }
    public void NewPlus(List<itemCount> items)
    {
        itemCountList.AddRange(items);
        Show(false);
    }
    /// <summary>
    /// Attribute gains skip the queue and create their entry straight away, loading the panel first
    /// if it does not exist yet.
    /// </summary>
    public void ShowAttr(dataDefine.ATTR_TYPE attrType, int value)
    {
        if (itemPlus == null)
        {
            LoadItemPlus(() =>
            {
                CreateAttrItem(attrType, value);
                MoveParent();
            });
        }
        else
        {
            CreateAttrItem(attrType, value);
            MoveParent();
        }
    }
    /// <summary>
    /// Builds an "AttrItem" clone for the EXP display. The caller moves existing entries first, and
    /// the clone is added to itemList afterwards, so the clone itself is not moved.
    /// </summary>
    void CreateExpItem(int value)
    {
        GameObject go = GameObject.Instantiate(itemPlus.transform.Find("AttrItem").gameObject);
        go.transform.parent = itemPlus.transform.Find("ItemParent");
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        itemList.Add(go);
        go.GetComponent<AttrItemPlus>().InitExp(value);
    }

    void CreateTiliItem(int value)
    {
        GameObject go = GameObject.Instantiate(itemPlus.transform.Find("AttrItem").gameObject);
        go.transform.parent = itemPlus.transform.Find("ItemParent");
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        itemList.Add(go);
        go.GetComponent<AttrItemPlus>().InitTili(value);
    }

    /// <summary>
    /// Calls MoveOthers before adding the new entry to itemList, so only older entries are
    /// restacked and the new one stays at the origin.
    /// </summary>
    void CreateAttrItem(dataDefine.ATTR_TYPE attrType, int value)
    {
        GameObject go = GameObject.Instantiate(itemPlus.transform.Find("AttrItem").gameObject);
        go.transform.parent = itemPlus.transform.Find("ItemParent");
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        MoveOthers();
        itemList.Add(go);
        go.GetComponent<AttrItemPlus>().InitAttr(attrType, value);
    }

    /// <summary>
    /// Creates entries for everything queued, then starts the shared upward drift of ItemParent.
    /// </summary>
    void Show(bool isOneByOne)
    {
        if (itemPlus == null)
        {
            LoadItemPlus(() =>
            {
                CreateItem(isOneByOne);
                MoveParent();
            });
        }
        else
        {
            CreateItem(isOneByOne);
            MoveParent();
        }
    }

    /// <summary>
    /// Takes the head of the queue, builds its entry, removes it and recurses until the queue is
    /// empty, so one call creates every queued item. typeId 22222 goes to CreateExpItem and 33333
    /// to CreateTiliItem, each with the count as the value; any other id gets a full ItemPlus
    /// entry.
    /// </summary>
    void CreateItem(bool isOneByOne)
    {
        if (itemCountList.Count > 0)
        {
            itemCount info = itemCountList[0];
            if (info.typeId == 22222)
            {
                if (isOneByOne)
                {
                    MoveOtherOneByOne();
                }
                else
                {
                    MoveOthers();
                }
                CreateExpItem(info.count);
            }
            else if (info.typeId == 33333)
            {
                if (isOneByOne)
                {
                    MoveOtherOneByOne();
                }
                else
                {
                    MoveOthers();
                }
                CreateTiliItem(info.count);
            }
            else
            {
                // The new entry is instantiated before the move but added to itemList after it, so
                // only older entries shift.
                GameObject go = GameObject.Instantiate(itemPlus.transform.Find("Item").gameObject);
                go.transform.parent = itemPlus.transform.Find("ItemParent");
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.SetActive(true);
                if (isOneByOne)
                {
                    MoveOtherOneByOne();
                }
                else
                {
                    MoveOthers();
                }
                itemList.Add(go);
                go.GetComponent<ItemPlus>().InitData(itemCountList[0]);
            }

            // Removal comes after the entry is built because InitData reads itemCountList[0].
            itemCountList.RemoveAt(0);
            CreateItem(isOneByOne);
        }
    }

    /// <summary>
    /// Loads the popup prefab, parents it to the first UIRoot at the origin, and runs loadFinish
    /// once the instance exists.
    /// </summary>
    void LoadItemPlus(Action loadFinish)
    {
        Common.Singleton<resLoad>.Instance.loadRes("Prefab/ui/PopupInfo/UI_ItemPlus_Panel", (_go) =>
        {
            itemPlus = GameObject.Instantiate(_go) as GameObject;
            itemPlus.transform.parent = UIRoot.list[0].transform;
            itemPlus.transform.localPosition = Vector3.zero;
            itemPlus.transform.localScale = Vector3.one;
            // Order and depth 1000 keep the popup drawn above panels with lower values.
            itemPlus.GetComponent<UIPanel>().sortingOrder = 1000;
            itemPlus.GetComponent<UIPanel>().depth = 1000;
            loadFinish();
        });
    }

    /// <summary>
    /// Tweens ItemParent, with every entry inside it, to y = 40 over 2.5 seconds. When the tween
    /// finishes, all listed entries are destroyed, the list is emptied, and ItemParent snaps back
    /// to the origin for the next batch.
    /// </summary>
    void MoveParent()
    {
        TweenPosition tp = TweenPosition.Begin(itemPlus.transform.Find("ItemParent").gameObject, 2.5f, new Vector3(0, 40, 0));
        tp.AddOnFinished(() =>
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                GameObject.Destroy(itemList[i]);
            }
            itemList.Clear();
            itemPlus.transform.Find("ItemParent").localPosition =  Vector3.zero;
        });
    }

    void MoveOtherOneByOne()
    {
        // Iterating backwards keeps the remaining indices valid while entries are removed.
        for (int i = itemList.Count - 1; i >= 0; i--)
        {
            // Destroyed GameObjects compare equal to null in Unity, so this drops entries
            // destroyed elsewhere.
            if (itemList[i] == null)
            {
                itemList.RemoveAt(i);
            }
        }
        // Raises each remaining entry 50 units above its current position, so repeated single
        // gains keep stacking upward.
        for (int i = 0; i < itemList.Count; i++)
        {
            Vector3 v = itemList[i].transform.localPosition + new Vector3(0, 50, 0);
            TweenPosition.Begin(itemList[i], 0.2f, v);
        }
    }

    /// <summary>
    /// Prunes destroyed entries the same way, then places entry i at y = 50·(i+1) regardless of
    /// where it is now. With two older entries they go to 50 and 100 while the new one stays at 0.
    /// </summary>
    void MoveOthers()
    {
        for (int i = itemList.Count - 1; i >= 0; i--)
        {
            if (itemList[i] == null)
            {
                itemList.RemoveAt(i);
            }
        }
        for (int i = 0; i < itemList.Count; i++)
        {
            TweenPosition.Begin(itemList[i], 0.2f, new Vector3(0, 50 * (i + 1), 0));
        }
    }


    /// <summary>
    /// Shows a "+num" coin or diamond notice in a freshly loaded panel on every call, independent
    /// of the item queue and itemList.
    /// </summary>
    public void CoinPlus(dataDefine.PRICE_TYPE type, int num)
    {
        GameObject target = UIRoot.list[0].gameObject;
        Common.Singleton<resLoad>.Instance.loadRes("Prefab/ui/PopupInfo/UI_CoinPlus_Panel", (_go) =>
        {
            // AddChild already parents the clone under the UI root; the next lines set parent,
            // scale and position explicitly anyway.
            GameObject go = NGUITools.AddChild(target, _go as GameObject);
            go.transform.parent = UIRoot.list[0].transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.SetActive(true);
            go.transform.Find("Lab").GetComponent<UILabel>().trueTypeFont = GameData.Instance._font2;
            Common.Singleton < resLoad >.Instance.loadResAsync<UnityEngine.Texture>("BigBg/ui/popTick/tck_k3", null, (_t, a) =>
            {
                go.transform.Find("BG").GetComponent<UITexture>().mainTexture = _t;
            });

            Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (_t, a) =>
            {
                UISprite coin = go.transform.Find("Coin").GetComponent<UISprite>();
                coin.atlas = _t;
                // Only diamond and coin types set a sprite name; any other price type keeps the
                // prefab's sprite.
                if (type == dataDefine.PRICE_TYPE.PRICE_DIAMOND)
                {
                    coin.spriteName = "diamond_m";
                }
                else if (type == dataDefine.PRICE_TYPE.PRICE_COINS)
                {
                    coin.spriteName = "coins_m";
                }
            });

            // A num of 50 shows as "+50".
            go.transform.Find("Lab").GetComponent<UILabel>().text = "+" + num;
            
            // The panel rises to y = 20 over one second and is destroyed when the tween finishes.
            TweenPosition tp = TweenPosition.Begin(go, 1, new Vector3(0, 20, 0));
            tp.AddOnFinished(() =>
            {
                GameObject.Destroy(go);
            });
        });
    }
}
