/*
 * Fills one inventory cell (an NGUI texture with Frame, Num, quality and Level children) from an
 * item record and opens an item popup when the cell is clicked. SetActorItemInfo caches the child
 * references, resets the level stars, starts async loads for the icon and frame, and fills either
 * the equipment labels or the stack count. The item and the cell type are kept in fields that
 * cellOnClick reads later, together with GameData's slot checks, to pick the popup's actions and
 * where it sits on screen.
 */
using UnityEngine;
using System;

public class UI_CellInfo : MonoBehaviour
{
    public enum CellInfoPanelType
    {
        None = 0,
        BackPack,
        Warehouse,
    }
    /// <summary>
    /// Stays None (value 0) until SetCellType is called; None follows the same branches as BackPack
    /// because the click logic only tests for Warehouse.
    /// </summary>
    CellInfoPanelType type;
    /// <summary>
    /// Set on every SetActorItemInfo call, including to null; the icon load callback and
    /// cellOnClick read it later rather than the argument.
    /// </summary>
    structDefine.itemInfo item;
    UITexture sprite;
    Transform Level;
    /// <summary>
    /// Caches the cell's own UITexture and its Level child; it must run before ClearUI_Level or
    /// SetUI_Level, which read Level without any null check.
    /// </summary>
    void getTran()
    {
		sprite = transform.GetComponent<UITexture>();
        Level = transform.Find("Level");
    }

    /// <summary>
    /// 传入的物品格子结构为null时，默认显示空格子
    /// </summary>
    public void SetActorItemInfo(structDefine.itemInfo _iteminfo,Action a = null)
    {
        getTran();
        item = _iteminfo;
        if (item != null)
        {
            ClearUI_Level();



            // The item field is rechecked when the icon arrives, so if the cell was emptied before
            // the load finished, the texture cleared by SetUI_NullFram stays cleared. The optional
            // callback runs only here, after the icon load, and never for a null item.
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + _iteminfo.itemCount.typeId, sprite, (t, p) =>
            {
                if (item != null)
                {
                    ((UITexture)p).mainTexture = t;
                }
                if (a != null)
                {
                    a();
                }
            });
            if (_iteminfo.isEquip == true)
            {
                // Items flagged isEquip are treated as equipInfo; the cast throws if the record is
                // not actually one.
                structDefine.equipInfo temp = (structDefine.equipInfo)_iteminfo;

                string name = Common.Singleton<GameData>.Instance.getFrameName(temp.getItemColor());
                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + name, transform.Find("Frame").GetComponent<UITexture>(), (t, p) =>
                {
                    ((UITexture)p).mainTexture = t;
                });

                transform.Find("Num").gameObject.SetActive(false);
                // ClearUI_Level already ran above, so stars from a previously shown item are
                // hidden before the new intensify level is drawn.
                SetUI_Level(temp.getIntensify());
                // A quality level of 0 or less leaves the label empty; 3 shows "+3".
                if (temp.qualityLv > 0)
                {
                    transform.Find("quality").GetComponent<UILabel>().text = "+" + temp.qualityLv;
                }
                else
                {
                    transform.Find("quality").GetComponent<UILabel>().text = string.Empty;
                }
            }
            else
            {
                SetUI_WhiteFram();
                transform.Find("quality").GetComponent<UILabel>().text = string.Empty;
                transform.Find("Num").GetComponent<UILabel>().text = item.itemCount.count.ToString();
                transform.Find("Num").gameObject.SetActive(true);
            }
            // The click handler is registered only for a non-null item; an empty cell removes it
            // in SetUI_NullFram.
            UIEventListener.Get(gameObject).SetHande(cellOnClick);
        }
        else
        {
            SetUI_NullFram();
        }
    }

    public void SetCellType(CellInfoPanelType _t)
    {
        type = _t;
    }

    /// <summary>
    /// Resets the cell to an empty slot: no click handler, default frame, no icon, no stars and
    /// empty labels.
    /// </summary>
    void SetUI_NullFram()
    {
        UIEventListener.Get(transform).SetHande(null);
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang1", null, (t, p) =>
        {
            transform.Find("Frame").GetComponent<UITexture>().mainTexture = t;
        });
        transform.GetComponent<UITexture>().mainTexture = null;
        ClearUI_Level();
        transform.Find("Num").GetComponent<UILabel>().text = string.Empty;
        transform.Find("quality").GetComponent<UILabel>().text = string.Empty;
    }

    void SetUI_WhiteFram()
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang2", null, (t, p) =>
        {
            transform.Find("Frame").GetComponent<UITexture>().mainTexture = t;
        
        });
    }

    /// <summary>
    /// Opens the item popup and, when a GameObject is given, moves the shared selection marker onto
    /// it even if the cell is empty.
    /// </summary>
    public void cellOnClick(GameObject go, params object[] _params)
    {
        if (item != null)
        {
            if (item.isEquip)
            {
                structDefine.equipInfo _equip = (structDefine.equipInfo)item;
                // For equipment, the GameData slot checks run in order (bag, on-put, warehouse,
                // fashion) and the first match decides canUse and the popup position. If none
                // matches, canUse keeps PoPupStruct's initial value and the popup keeps its
                // current position.
                Common.Singleton<uiMgr>.Instance.showUi<UI_PopupInfo_Panel>(uiDefine.UI_TYPE.UI_POPITEMINFO, (t) =>
                {
                    UI_PopupInfo_Panel.PoPupStruct _temp = new UI_PopupInfo_Panel.PoPupStruct();
                    _temp.eqInfo = _equip;
                    if (Common.Singleton<GameData>.Instance.checkInBag(_equip.slot))
                    {
                        if (type == CellInfoPanelType.Warehouse)
                        {
                            _temp.canUse = UI_PopupInfo_Panel.ItemCanUse.FRQC;
                        }
                        else
                        {
                            _temp.canUse = UI_PopupInfo_Panel.ItemCanUse.ZBFJ;
                        }
                        t.transform.localPosition = new Vector3(-128, -15, 0);
                    }
                    else if (Common.Singleton<GameData>.Instance.checkOnPut(_equip.slot))
                    {
                        _temp.canUse = UI_PopupInfo_Panel.ItemCanUse.XX;
                        t.transform.localPosition = new Vector3(246, -10, 0);
                    }
                    else if (Common.Singleton<GameData>.Instance.checkInWareHouse(_equip.slot))
                    {
                        _temp.canUse = UI_PopupInfo_Panel.ItemCanUse.FRQC;
                        t.transform.localPosition = new Vector3(226, -10, 0);
                    }
                    else if (Common.Singleton<GameData>.Instance.checkInFashion(_equip.slot))
                    {
                        _temp.canUse = UI_PopupInfo_Panel.ItemCanUse.ZBFJ;
                        t.transform.localPosition = new Vector3(-128, -15, 0);
                    }
                    // The Onput and Split callbacks are attached to every equipment popup,
                    // whichever slot branch was taken.
                    _temp.Onput = (oldSolt, newSolt) =>
                    {
                        sendPack.ItemChangeSlot(oldSolt, newSolt, true, (seq, p, dr) =>
                        {
                            dr.fn_0x35_0x19(p, seq);

                        });
                    };
                    _temp.Split = (solt) =>
                    {
                        sendPack.EquipSplit(solt, true, null);
                    };
                    t.initData(_temp);
                });
            }
            else
            {
                Common.Singleton<uiMgr>.Instance.showUi<UI_PopupInfo_Panel>(uiDefine.UI_TYPE.UI_POPITEMINFO, (t) =>
                {
                    UI_PopupInfo_Panel.PoPupStruct _temp = new UI_PopupInfo_Panel.PoPupStruct();
                    _temp.eqInfo = item;
                    // For other items, only the bag branch and the warehouse branch in a Warehouse
                    // cell set actions. In a bag cell that is not a Warehouse cell, only itITEM6
                    // items get NSY; all others get None, but the Use callback is still attached.
                    if (Common.Singleton<GameData>.Instance.checkInBag(item.slot))
                    {
                        if (type == CellInfoPanelType.Warehouse)
                        {
                            _temp.canUse = UI_PopupInfo_Panel.ItemCanUse.FRQC;
                            _temp.Onput = (oldSolt, newSolt) =>
                            {
                                sendPack.ItemChangeSlot(oldSolt, newSolt, true, (seq, p, dr) =>
                                {
                                    dr.fn_0x35_0x19(p, seq);
                                });
                            };
                        }
                        else
                        {
                            if (_temp.eqInfo.iType != dataDefine.ITEMTYPE.itITEM6)
                            {
                                _temp.canUse = UI_PopupInfo_Panel.ItemCanUse.None;
                            }
                            else
                            {
                                _temp.canUse = UI_PopupInfo_Panel.ItemCanUse.NSY;
                            }
                            _temp.Use = (id) =>
                            {
                                sendPack.UseItem(id, true, null);
                            };
                        }
                        t.transform.localPosition = new Vector3(-128, -15, 0);
                    }
                    else if (Common.Singleton<GameData>.Instance.checkInWareHouse(item.slot) && type == CellInfoPanelType.Warehouse)
                    {
                        _temp.canUse = UI_PopupInfo_Panel.ItemCanUse.FRQC;
                        t.transform.localPosition = new Vector3(260, -15, 0);
                        _temp.Onput = (oldSolt, newSolt) =>
                        {
                            sendPack.ItemChangeSlot(oldSolt, newSolt, true, (seq, p, dr) =>
                            {
                                dr.fn_0x35_0x19(p, seq);
                            });
                        };
                    }
                    t.initData(_temp);
                });
            }
        }
        if (go != null)
        {
            Common.DDOLSingleton<UI_SelectItem>.Instance.Select(go.transform, Vector3.zero, Vector3.one);
        }
    }

    /// <summary>
    /// Draws up to five stars: one "tck_1" for each full 5 levels, then one "tck_2" for each
    /// remaining level. For level 7, child 0 gets tck_1 and children 1 and 2 get tck_2. For level
    /// 12, children 0 and 1 get tck_1 and children 2 and 3 get tck_2.
    /// </summary>
    void SetUI_Level(Int16 _level)
    {
        // Level 0 returns before Level is activated, so the container stays hidden after
        // ClearUI_Level.
        if (_level == 0) return;     
        int aname = ((int)_level) / 5;
        for (int i = 0; i < aname; i++)
        {
            // The child index is passed as the load's extra argument and read back as p, so each
            // callback targets its own child. Indices of 5 or more are ignored; level 30 still
            // lights only children 0 to 4.
            Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", i, (a, p) =>
            {
                if ((int)p < 5)
                {
                    Level.GetChild((int)p).GetComponent<UISprite>().atlas = a;
                    Level.GetChild((int)p).GetComponent<UISprite>().spriteName = "tck_1";
                    Level.GetChild((int)p).gameObject.SetActive(true);
                }
               
            });
        }
        // The tck_2 stars start at the first child after the tck_1 stars.
        int bname = aname;
        int len = _level - aname * 5;
        for (int j = 0; j < len; j++)
        {
            Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", bname, (a, p) =>
            {
                if ((int)p < 5)
                {
                    Level.GetChild((int)p).GetComponent<UISprite>().atlas = a;
                    Level.GetChild((int)p).GetComponent<UISprite>().spriteName = "tck_2";
                    Level.GetChild((int)p).gameObject.SetActive(true);
                }
            });
            bname++;
        }
        Level.gameObject.SetActive(true);

    }

    /// <summary>
    /// Hides every child star and then the container itself, so a later SetUI_Level only has to
    /// switch on the stars it needs.
    /// </summary>
    void ClearUI_Level()
    {
        for (int i = 0; i < Level.childCount; i++)
        {
            Level.GetChild(i).gameObject.SetActive(false);
        }
        Level.gameObject.SetActive(false);
    }
}
