/*
 * Shows the weapon-making books in the player's bag, shows what the selected book makes and what
 * it costs, and passes a make request to a delegate. OnEnable checks the role's item dictionary
 * and either builds the book grid or shows the tips panel instead. Selecting a book runs
 * ShowWeapon, which looks up the recipe and caches needCoin, needFatigue and haveEnoughItem for
 * MakeBtnClick to check. The make reply registered in Awake plays a success animation and calls
 * ResetBookNum to refresh the used book or remove it.
 */
using UnityEngine;
using ldbDefine;
using structDefine;
using Common;
using System.Collections.Generic;
using dataDefine;

public class WeaponMake : MonoBehaviour
{
    public UITexture bg;
    public UITexture weaponPic;
    public UILabel weaponName;
    public UILabel attr1Name;
    public UILabel attr1Value;
    public UILabel attr2Name;
    public UILabel attr2Value;
    public UILabel job;
    public UILabel useLv;
    public EquipMakeBook equipMakeBook;

    public UILabel coinLabel;
    public UILabel tiliLabel;
    public MakeNeedItem needItem;
    public GameObject makeBtn;
    public UITexture selectPic;
    public UISprite coinPic;
    public UISprite tiliPic;

    public UIPanel makeOkParent;
    public SpinePlugin makeOkSP;
    public SpinePlugin huo;
    public UIPanel tipsPanel;

    /// <summary>
    /// Called by MakeBtnClick with the selected book's slot once coins, strength and items pass;
    /// while null, the make button does nothing.
    /// </summary>
    public System.Action<ushort> WeaponMakeFunc;

    /// <summary>
    /// Book clones in grid order; index i is placed at (-132 + 85*(i%4), 45.8 - 85*(i/4)), so the
    /// grid has four columns.
    /// </summary>
    List<EquipMakeBook> bookList = new List<EquipMakeBook>();
    /// <summary>
    /// The three need-item slots, cloned once in CreateNeedItem and reused for every recipe
    /// ShowWeapon displays.
    /// </summary>
    List<MakeNeedItem> makeNeedItemlist = new List<MakeNeedItem>();
    EquipMakeBook book;
    /// <summary>
    /// Values cached by ShowWeapon for the current book; Clear resets them to true and zero.
    /// </summary>
    bool haveEnoughItem = true;
    /// <summary>
    /// The last clicked book object; BookClick ignores a second click on it.
    /// </summary>
    GameObject _go;
    int needCoin;
    int needFatigue;

    void Awake()
    {
        UIEventListener.Get(makeBtn).SetHande(MakeBtnClick);
        // Textures load asynchronously, so each one is assigned only when its callback runs.
        resLoad.Instance.loadResAsync<Texture>("Icon/item/sgzf_04_gx", (Texture t, object go) =>
            {
                selectPic.mainTexture = t;
            });
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/weaponST/dz_dazao", (Texture t, object go) =>
            {
                bg.mainTexture = t;
            });

        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/weaponST/kuang", (Texture t, object p) =>
            {
                tipsPanel.transform.Find("Di").GetComponent<UITexture>().mainTexture = t;
            });
        resLoad.Instance.loadResAsync<Texture>("BigBg/npc_lh/20511", (Texture t, object p) =>
            {
                tipsPanel.transform.Find("smithPic").GetComponent<UITexture>().mainTexture = t;;
            });

        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", (UIAtlas atlas, object p) =>
            {
                coinPic.atlas = atlas;
                tiliPic.atlas = atlas;
            });
  
        // The slots are created once here, so each later OnEnable reuses them.
        CreateNeedItem();
        // Paired with the UnRegister in OnDestroy so the callback is removed with this object.
        cmdAssign.Instance.Register(cmdAssign.CMD.fc_equipMake, cb_WeaponMakeOk);
    } 

    /// <summary>
    /// True shows Bg, Left and Right and hides tipsPanel; false does the reverse, for when no book
    /// is held.
    /// </summary>
    void HaseMakeBook(bool bShow)
    {
        tipsPanel.gameObject.SetActive(!bShow);
        transform.Find("Bg").gameObject.SetActive(bShow);
        transform.Find("Left").gameObject.SetActive(bShow);
        transform.Find("Right").gameObject.SetActive(bShow);
    }

    void CreateNeedItem()
    {
        // Clones sit at x = 169.4, 254.4 and 339.4, y = -130, hidden until ShowWeapon uses them.
        for (int i = 0; i < 3; i++)
        {
            MakeNeedItem item = Instantiate(needItem) as MakeNeedItem;
            UIEventListener.Get(item.gameObject).onPress = itemInfOnPress;
            item.transform.parent = needItem.transform.parent;
            item.transform.localPosition = new Vector3(169.4f + i * 85, -130, 0);
            item.transform.localScale = Vector3.one;
            item.gameObject.SetActive(false);
            makeNeedItemlist.Add(item);
        }
    }

    void OnEnable()
    {
        // Uses the same filter as InitData (itITEM1, in the bag, not equipped); the first match is
        // enough to switch to the book view and build the grid.
        Dictionary<ushort, itemInfo> _itemDic = GameData.Instance._roleInfo.dItem;
        foreach (KeyValuePair<ushort, itemInfo> kp in _itemDic)
        { 
            if (kp.Value.iType == ITEMTYPE.itITEM1 && GameData.Instance.checkInBag(kp.Value.slot) && !kp.Value.isEquip)
            {
                HaseMakeBook(true);
                InitData(GameData.Instance._roleInfo.dItem);
                return;
            }
        }
        HaseMakeBook(false);
    }

    void OnDestroy()
    {
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_equipMake, cb_WeaponMakeOk);
    }
    
    /// <summary>
    /// 制作回调
    /// </summary>
    /// <param name="obj"></param>
    void cb_WeaponMakeOk(object[] obj)
    {
        // obj holds the success flag at [0], the book type id at [1], the made weapon's type id at
        // [2] and its ITEM_COLOR at [3]; a false flag does nothing.
        if ((bool)obj[0])
        {
            makeOkParent.gameObject.SetActive(true);
            ushort weaponId = (ushort)obj[2];
            resLoad.Instance.loadResAsync<Texture>("BigBg/ui/weaponST/" + weaponId, (Texture t, object p) =>
            {
                // Both bone panels get sortingOrder and depth 20 above makeOkParent, placing the
                // weapon picture and name label above the overlay panel.
                makeOkSP.getBone("WQ").transform.Find("uiPanel").GetComponent<UIPanel>().sortingOrder = makeOkParent.depth + 20;
                makeOkSP.getBone("name").transform.Find("uiPanel").GetComponent<UIPanel>().sortingOrder = makeOkParent.depth + 20;
                makeOkSP.getBone("WQ").transform.Find("uiPanel").GetComponent<UIPanel>().depth = makeOkParent.depth + 20;
                makeOkSP.getBone("name").transform.Find("uiPanel").GetComponent<UIPanel>().depth = makeOkParent.depth + 20;
                makeOkSP.getBone("WQ").transform.Find("uiPanel/makeOkWeaponPic").GetComponent<UITexture>().mainTexture = t;
                makeOkSP.getBone("name").transform.Find("uiPanel/makeOkWeaponLabel").GetComponent<UILabel>().text = GameData.Instance.getItemColor((ITEM_COLOR)obj[3]) + GameData.Instance._ldb.getItemDes(weaponId).itemName;
            });
            resLoad.Instance.loadResAsync<Texture>("BigBg/ui/weaponST/wqqh_qhhd", (Texture t, object p) =>
            {
                makeOkSP.getBone("name").transform.Find("uiPanel/diPic").GetComponent<UITexture>().mainTexture = t;
            });
            // The attack event shakes the UI camera and the sound event plays the weapon-making
            // effect.
            makeOkSP.onAttackEvent = () =>
            {
                DDOLSingleton<Shake>.Instance.InitByCount(UICamera.mainCamera.gameObject, 2, false, 15);
            };

            makeOkSP.onSoundEvent = () =>
             {
                PlayEffect.Play(EFFECT_TYPE.MAKE_WEAPON);
            };

            // Plays anim_1 then anim_2; the handler gets an animation name, and only for anim_1
            // does it attach the dismiss handler and guide, so the overlay cannot be clicked away
            // earlier.
            makeOkSP.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string ani) =>
            {
                    if (ani == "anim_1")
                    {
                        UIEventListener.Get(makeOkParent.gameObject).SetHande(MaskClick);
                        BtnGuideRegisterMgr.Instance.Register(makeOkParent.gameObject, "10105,0");
                    }
            }, new string[]        
            { "anim_1", "anim_2" }
));
            // The book count has changed after making, so the grid and right panel are refreshed
            // while the animation plays.
            ushort bookId = (ushort)obj[1];
            ResetBookNum(bookId);

            // Sends the made weapon's type id on as fc_taskEquipMake.
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_taskEquipMake, new object[] { (ushort)obj[2] });
        }
    }

    /// <summary>
    /// Destroying the UIEventListener drops the MaskClick handler; the next success adds a fresh
    /// one after anim_1.
    /// </summary>
    void MaskClick(GameObject go, object[] _params)
    {
        makeOkParent.gameObject.SetActive(false);
        Destroy(UIEventListener.Get(makeOkParent.gameObject));
    }

    /// <summary>
    /// Removes every book clone, moves selectPic to (300, 0, 0) and resets the cached costs; _go is
    /// left as it is.
    /// </summary>
    public void Clear()
    {
        book = null;
        for (int i = 0; i < bookList.Count; i++)
        {
            Destroy(bookList[i].gameObject);
        }
        selectPic.transform.localPosition = new Vector3(300, 0, 0);
        bookList.Clear();
        haveEnoughItem = true;
        needCoin = 0;
        needFatigue = 0;
    }

    /// <summary>
    /// Checks run in order coins, strength, items, and the first failure shows its message and
    /// stops; with 500 coins and needCoin 800, ATTR_COINS shows even if items are also lacking.
    /// </summary>
    void MakeBtnClick(GameObject go, object[] _params)
    {
        if (GameData.Instance._roleInfo.coins < needCoin)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox(ERROR.ATTR_COINS);
            return;
        }
        if (GameData.Instance._roleInfo.strength < needFatigue)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox(ERROR.ATTR_HUNGRY);
            return;
        }
        if (!haveEnoughItem)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox(ERROR.ITEM_LACK_NEED);
            return;
        }
        if (WeaponMakeFunc != null)
        {
            if (book != null)
            {
                WeaponMakeFunc(book.info.slot);
            }
        }
    }

    /// <summary>
    /// Rebuilds the grid from the filtered items; the sixth book (num 5) lands at column 1, row 1,
    /// i.e. (-47, -39.2).
    /// </summary>
    void InitData(Dictionary<ushort, itemInfo> _itemDic)
    {
        ClearBookItemList();
        int num = 0;
        foreach (KeyValuePair<ushort, itemInfo> kp in _itemDic)
        {
            if (kp.Value.iType == ITEMTYPE.itITEM1 && GameData.Instance.checkInBag(kp.Value.slot) && !kp.Value.isEquip)
            {
                EquipMakeBook item = Instantiate(equipMakeBook) as EquipMakeBook;
                item.transform.parent = equipMakeBook.transform.parent;
                item.transform.localPosition = new Vector3(-132 + 85 * (num % 4),45.8f - 85 * (num / 4), 0);
                item.transform.localScale = Vector3.one;
                item.InitData(kp.Value);
                item.gameObject.SetActive(true);

                bookList.Add(item);
                UIEventListener.Get(item.gameObject).SetHande(BookClick);
                if (num == 0)
                {
                    // The first qualifying book is selected automatically, which fills the right
                    // panel and the cached costs.
                    BookClick(item.gameObject);
                }
                num++;
            }
        }
    }

    /// <summary>
    /// If books of this type remain, refreshes that grid entry and the right panel; otherwise
    /// removes the entry, lays out the rest again and selects a neighbour.
    /// </summary>
    void ResetBookNum(ushort bookId)
    {
        if (GameData.Instance._roleInfo.getItemByTypeId(bookId).itemCount.count > 0)
        {
            for (int i = 0; i < bookList.Count; i++)
            {
                if (bookList[i].info.itemCount.typeId == bookId)
                {
                    bookList[i].InitData(GameData.Instance._roleInfo.getItemByTypeId(bookId));
                    // ShowWeapon is called directly because BookClick would return early for the
                    // already selected book, and the recipe lookup depends on the count.
                    ShowWeapon(GameData.Instance._roleInfo.getItemByTypeId(bookId));
                    return;
                }
            }
        }
        else
        {
            for (int i = 0; i < bookList.Count; i++)
            {
                if (bookList[i].info.itemCount.typeId == bookId)
                {
                    Destroy(bookList[i].gameObject);
                    bookList.RemoveAt(i);
                    if (bookList.Count > 0)
                    {
                        for (int j = 0; j < bookList.Count; j++)
                        {
                            // Remaining books are repositioned so the grid has no gap.
                            bookList[j].transform.localPosition = new Vector3(-132 + 85 * (j % 4), 45.8f - 85 * (j / 4), 0);
                        }
                        // After RemoveAt, index i holds the next book, or is clamped to the new
                        // last; with 5 books, removing index 4 selects 3, while removing index 1
                        // selects the new index 1.
                        int tempIndex = i >= bookList.Count - 1 ? bookList.Count - 1 : i;
                        BookClick(bookList[tempIndex].gameObject);
                    }
                    else
                    {
                        // The last book is gone, so the tips panel is shown and all book state is
                        // reset.
                        HaseMakeBook(false);
                        Clear();
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Moves the selection frame onto the clicked book, shows its recipe and remembers it in _go.
    /// </summary>
    void BookClick(GameObject go, params object[] _params)
    {
        if (_go == go)
        {
            return;
        }
        book = go.GetComponent<EquipMakeBook>();
        selectPic.transform.localPosition = book.transform.localPosition;
        ShowWeapon(book.info);
        _go = go;
    }

    void ShowWeapon(itemInfo _info)
    {
        // The recipe is chosen from the book's type id, special value and count.
        equipMakeConfig equipMake = GameData.Instance._ldb.getEquipTypeId(_info.itemCount.typeId, _info.special, _info.itemCount.count);
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/weaponST/" + equipMake.toItemTypeId, (Texture t, object go) =>
     {
         weaponPic.mainTexture = t;
     });
        weaponName.text = GameData.Instance._ldb.getItemDes(equipMake.toItemTypeId).itemName;
        EQUIP_ATTR_RANGE attrRange = GameData.Instance._ldb.getEquipAttrRange(equipMake.toItemTypeId);
        attr1Name.text = GameData.Instance._ldb.getAttrName(attrRange.attr1.attrType) + ":";
        attr1Value.text = attrRange.attr1.minVal + " - " + attrRange.attr1.maxVal;
        attr2Name.text = GameData.Instance._ldb.getAttrName(attrRange.attr2.attrType) + ":";
        attr2Value.text = attrRange.attr2.minVal + " - " + attrRange.attr2.maxVal;
        job.text = GameData.Instance.GetJobName(GameData.Instance._ldb.getItemDes(equipMake.toItemTypeId).job);
        // NGUI colour tags: the use level shows in the normal colour when the role level reaches
        // it, else in red, closed by [-].
        string col = GameData.Instance._roleInfo.lv >= GameData.Instance._ldb.getItemDes(equipMake.toItemTypeId).useLv ? "[97655B]" : "[f60000]";
        useLv.text = col + GameData.Instance._ldb.getItemDes(equipMake.toItemTypeId).useLv.ToString() + "[-]";

        // Coin and fatigue labels are white when the role has enough, red otherwise.
        coinLabel.text = enoughCoin(equipMake.needCoins) + equipMake.needCoins + "[-]";
        tiliLabel.text = enoughStrength(equipMake.needFatigue) + equipMake.needFatigue + "[-]";

        needCoin = equipMake.needCoins;
        needFatigue = equipMake.needFatigue;
        // Starts true and becomes false if any needed item falls short.
        haveEnoughItem = true;
        // Hides slots past the recipe's need count; a recipe with two needs hides slot 2.
        for (int i = equipMake.lsNeedItem.Count; i < makeNeedItemlist.Count; i++)
        {
            makeNeedItemlist[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < equipMake.lsNeedItem.Count; i++)
        {
            makeNeedItemlist[i].InitData(equipMake.lsNeedItem[i].typeId, equipMake.lsNeedItem[i].count);
            makeNeedItemlist[i].gameObject.SetActive(true);
            if (!enoughItem(equipMake.lsNeedItem[i].typeId, equipMake.lsNeedItem[i].count))
            {
                haveEnoughItem = false;
            }
        }
    }

    /// <summary>
    /// 判断该物品是否足够合成
    /// </summary>
    /// <param name="typeId"></param>
    /// <param name="needNum"></param>
    /// <returns></returns>
    bool enoughItem(ushort typeId, short needNum)
    {
        // Compares the owned count of the type with the required number.
        itemInfo info = GameData.Instance._roleInfo.getItemByTypeId(typeId);
        if (info.itemCount.count < needNum)
        {
            return false;
        }
        return true;
    }

    string enoughCoin(int needNum)
    {
        return GameData.Instance._roleInfo.coins >= needNum ? "[ffffff]" : "[f60000]";
    }

    string enoughStrength(int needNum)
    {
        return GameData.Instance._roleInfo.strength >= needNum ? "[ffffff]" : "[f60000]";
    }

    void ClearNeedItemList()
    {
        for (int i = 0; i < makeNeedItemlist.Count; i++)
        {
            Destroy(makeNeedItemlist[i]);
        }
        makeNeedItemlist.Clear();
    }

    /// <summary>
    /// Destroys only the book clones; selection and cached costs stay as they were.
    /// </summary>
    void ClearBookItemList()
    {
        for (int i = 0; i < bookList.Count; i++)
        {
            Destroy(bookList[i].gameObject);
        }
        bookList.Clear();
    }

    void itemInfOnPress(GameObject go, bool flag)
    {
        // The type id is parsed from the icon texture's name, so that name must be a number or
        // ushort.Parse throws.
        ushort typeid = ushort.Parse(go.transform.Find("Icon").GetComponent<UITexture>().mainTexture.name);
        if (flag)
        {
            uiMgr.Instance.showUi<UI_SmallPopInfo_Panel>(uiDefine.UI_TYPE.UI_SMALLPOPINFO, (_baseUi ui) =>
            {
                UI_SmallPopInfo_Panel.SmallPopInfoStruct smallPopInfo;
                smallPopInfo = new UI_SmallPopInfo_Panel.SmallPopInfoStruct();
                smallPopInfo.typeId = typeid;
                ui.initData(smallPopInfo);
                Vector3 pos = go.transform.position;
                // Places the popup 0.5 units left of and 0.27 units above the pressed item in
                // world space.
                ui.transform.position = new Vector3(pos.x - 0.5f, pos.y + 0.27f, pos.z);
            });
        }
        else
        {
            // Releasing the press closes the popup.
            uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_SMALLPOPINFO);
        }
    }
}
