/*
 * Bag popup that lists the role's bag items in a fixed grid of 40 cells. initRes clones the "Item"
 * template into cells named Item0 to Item39, and getItem finds those cells by name, so initRes
 * must have built them before initData fills them. initData takes a PopBpStruct that sets the
 * panel position and decides how a tapped cell behaves. In mail mode the tap goes to touchBox;
 * otherwise an item info popup opens, Select is called and the cell is highlighted. The close
 * button only runs cbClose, and hiding the panel also closes the info popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Common;
using structDefine;

/// <summary>
/// 背包弹窗
/// </summary>

public class UI_PopBP_Panel : _baseUi
{
    /// <summary>
    /// Caller settings, passed to initData as a boxed struct.
    /// </summary>
    public struct PopBpStruct
    {
        public dataDefine.PUBLIC_BAG_TYPE bgType;//背包显示状态
        /// <summary>
        /// Invoked without a null check on taps in mail mode, so mail callers must supply it.
        /// </summary>
        public Func<GameObject, itemInfo, bool> touchBox;//非BAG调用,单击事件回调
        /// <summary>
        /// Invoked without a null check on taps in every other mode, so those callers must supply
        /// it.
        /// </summary>
        public Action<itemInfo> Select;//非BAG调用,选择事件回调
        public Action cbClose;//关闭回调
        public UnityEngine.Vector3 pos;//位置
    }
    private PopBpStruct pbs;
    /// <summary>
    /// Layouts used by ShowType.
    /// </summary>
    enum type
    {
        item,
        equip
    }
    /// <summary>
    /// Number of cells created in initRes and the most items getItem shows.
    /// </summary>
    private const int CellMax = 40;
    private GameObject Item;
    private UIGrid Grid;
    private UIScrollView DragScroll;
    /// <summary>
    /// Places the panel at pbs.pos and fills the grid. data must be a boxed PopBpStruct or the
    /// unboxing cast throws.
    /// </summary>
    public override void initData(object data)
    {
        pbs = (PopBpStruct)data;
        this.transform.localPosition = pbs.pos;
        if (pbs.bgType == dataDefine.PUBLIC_BAG_TYPE.BAG_TYPE_MAIL)
        {
            getItem();
        }
        else
        {
            getItem();
        }
    }

    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        setFont(transform);
        Item = transform.Find("Item").gameObject;
        Grid = transform.Find("Scroll/Grid/Page0").GetComponent<UIGrid>();
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("BigBg/ui/shared/wdwp", null, (t, go) =>
        {
            transform.Find("BG").GetComponent<UITexture>().mainTexture = t;
        });
        
        UIEventListener.Get(transform.Find("Btn_Close")).SetHande(CloseBp);
        DragScroll = transform.Find("Scroll").GetComponent<UIScrollView>();
        // Creates the cells once; the names "Item0" to "Item39" are what getItem and SetNull look
        // up.
        for (int i = 0; i < CellMax; i++)
        {
            GameObject obj = NGUITools.AddChild(Grid.gameObject, Item);
            obj.SetActive(true);
            obj.name = "Item" + i;
        }
        // Setting repositionNow also asks the grid to lay out again on its next update.
        Grid.Reposition();
        Grid.repositionNow = true;
        cb_finished(this);
        // Resets the scroll view after the cells are laid out so the list starts at its first row.
        DragScroll.ResetPosition();
    }
    public override void onHide()
    {
        uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_POPITEMINFO);
    }

    public override void onShow()
    {
    }

    /// <summary>
    /// The scroll panel gets depth one above the main panel so the clipped cells draw over the
    /// background.
    /// </summary>
    public override void setSortOrder(int sortOrder)
    {
        gameObject.GetComponent<UIPanel>().sortingOrder = sortOrder;
        gameObject.GetComponent<UIPanel>().depth = sortOrder;
        transform.Find("Scroll").GetComponent<UIPanel>().sortingOrder = sortOrder;
        transform.Find("Scroll").GetComponent<UIPanel>().depth = sortOrder + 1;
    }

    /// <summary>
    /// 得到背包物品,并且显示在bg上
    /// </summary>
    private void getItem()
    {
        // Cell index, advanced only for bag items. Example: three bag items fill Item0 to Item2,
        // and the loop below blanks Item3 to Item39. With 40 or more bag items the method returns
        // once the grid is full, and no cell is blanked. Items appear in the dictionary's
        // enumeration order.
        int i = 0;
        foreach (structDefine.itemInfo ii in GameData.Instance._roleInfo.dItem.Values)
        {
            // Items that checkInBag rejects are skipped without using a cell.
            if (GameData.Instance.checkInBag(ii.slot))
            {
                Transform tran = transform.Find("Scroll/Grid/Page0/Item" + i);
                if (ii.isEquip)
                {
                    // The cast relies on entries flagged isEquip being equipInfo instances.
                    structDefine.equipInfo ei = (structDefine.equipInfo)ii;
                    SetEquip(tran, ei);
                }
                else
                {
                    SetItem(tran, ii);
                }
                i++;
                if (i >= CellMax)
                {
                    return;
                }
            }
        }
        for (; i < CellMax; i++)
        {
            SetNull(transform.Find("Scroll/Grid/Page0/Item" + i));
        }
    }

    /// <summary>
    /// Only notifies the caller; closing the panel itself is left to cbClose.
    /// </summary>
    private void CloseBp(GameObject go, params object[] _param)
    {
        if (pbs.cbClose != null)
            pbs.cbClose();
    }

    #region 显示物品部分
    /// <summary>
    /// 显示装备
    /// </summary>
    private void SetEquip(Transform _tran, structDefine.equipInfo _eq)
    {
        // A null item returns early and leaves the cell's previous contents.
        if (_eq == null) return;
        //加入交互
        dragItem item = _tran.GetComponent<dragItem>();
        // Cells are reused when getItem runs again, so an existing dragItem is kept instead of
        // adding a second one.
        if (item == null)
        {
            item = _tran.gameObject.AddComponent<dragItem>();
        }
        item.initTouch(_tran.GetComponent<BoxCollider>(), _eq, (g, i) =>
        {
            if (pbs.bgType == dataDefine.PUBLIC_BAG_TYPE.BAG_TYPE_MAIL)
            {
                if (pbs.touchBox(g, i)) UnityEngine.Debug.Log("你点了");
            }
            else
            {
                uiMgr.Instance.showUi<UI_PopupInfo_Panel>(uiDefine.UI_TYPE.UI_POPITEMINFO, (ui) =>
                {
                    UI_PopupInfo_Panel.PoPupStruct pps = new UI_PopupInfo_Panel.PoPupStruct();
                    pps.canUse = UI_PopupInfo_Panel.ItemCanUse.None;
                    pps.eqInfo = _eq;
                    pps.Use = null;
                    ui.initData(pps);
                    // The popup's position depends on the bag mode; see getPos.
                    ui.transform.localPosition = getPos(pbs.bgType);
                });
                pbs.Select(i);
                DDOLSingleton<UI_SelectItem>.Instance.Select(_tran, Vector3.zero, Vector3.one);
            }
        });
        //显示图片
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/" + _eq.itemCount.typeId, null, (t, go) =>
            {
                _tran.GetComponent<UITexture>().mainTexture = t;
            });
        // The frame texture depends on the equipment's colour, while plain items always get
        // "itemkuang2".
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/" + GameData.Instance.getFrameName(_eq.getItemColor()), null, (t, go) =>
        {
            _tran.Find("Frame").GetComponent<UITexture>().mainTexture = t;
        });
        //显示个数
        if (_eq.itemCount.count > 1) _tran.Find("Num").GetComponent<UILabel>().text = _eq.itemCount.count.ToString();
        else _tran.Find("Num").GetComponent<UILabel>().text = string.Empty;
        // Stars are cleared before drawing so a reused cell does not keep stars from a higher
        // level.
        ClearUI_Level(_tran.Find("Level"));
        SetUI_Level(_tran.Find("Level"), _eq.getIntensify());
    }

    /// <summary>
    /// 显示道具
    /// </summary>
    private void SetItem(Transform _tran, structDefine.itemInfo _it)
    {
        // Same flow as SetEquip, but without colour-based frames or level stars.
        if (_it == null) return;
        //加入交互
        dragItem item = _tran.GetComponent<dragItem>();
        if (item == null)
        {
            item = _tran.gameObject.AddComponent<dragItem>();
        }
        item.initTouch(_tran.GetComponent<BoxCollider>(), _it, (g, i) =>
        {
            if (pbs.bgType == dataDefine.PUBLIC_BAG_TYPE.BAG_TYPE_MAIL)
            {
                if (pbs.touchBox(g, i)) UnityEngine.Debug.Log("你点了");
            }
            else
            {
                uiMgr.Instance.showUi<UI_PopupInfo_Panel>(uiDefine.UI_TYPE.UI_POPITEMINFO, (ui) =>
                {
                    UI_PopupInfo_Panel.PoPupStruct pps = new UI_PopupInfo_Panel.PoPupStruct();
                    pps.canUse = UI_PopupInfo_Panel.ItemCanUse.None;
                    pps.eqInfo = _it;
                    pps.Use = null;
                    ui.initData(pps);
                    ui.transform.localPosition = getPos(pbs.bgType);
                });
                pbs.Select(i);
                DDOLSingleton<UI_SelectItem>.Instance.Select(_tran, Vector3.zero, Vector3.one);
            }
        });
        //显示图片
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/" + _it.itemCount.typeId, null, (t, go) =>
        {
            _tran.GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/itemkuang2", null, (t, go) =>
        {
            _tran.Find("Frame").GetComponent<UITexture>().mainTexture = t;
        });
        //显示个数
        if (_it.itemCount.count > 1) _tran.Find("Num").GetComponent<UILabel>().text = _it.itemCount.count.ToString();
        else _tran.Find("Num").GetComponent<UILabel>().text = string.Empty;
    }

    /// <summary>
    /// 显示空格子
    /// </summary>
    private void SetNull(Transform _tran)
    {
        // Blank cells get the "itemkuang1" frame and lose icon, count and star sprites.
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/itemkuang1", null, (t, go) =>
        {
            _tran.Find("Frame").GetComponent<UITexture>().mainTexture = t;
        });
        _tran.GetComponent<UITexture>().mainTexture = null;
        _tran.Find("Num").GetComponent<UILabel>().text = string.Empty;
        for (int i = 0; i < _tran.Find("Level").childCount; i++)
        {
            _tran.Find("Level").GetChild(i).gameObject.SetActive(false);
        }
    }
    #endregion

    #region 事件
    /// <summary>
    /// 出售物品的回调
    /// </summary>
    /// <param name="objs"></param>
    private void cbTradeSellItem(params object[] objs)
    {
        //重新加载背包内容
        getItem();
    }
    #endregion

    #region 强化图片等级
    /// <summary>
    /// Hides every star and the Level container; SetUI_Level shows the container again only for a
    /// level above zero.
    /// </summary>
    private void ClearUI_Level(Transform Level)
    {
        for (int i = 0; i < Level.childCount; i++)
        {
            Level.GetChild(i).gameObject.SetActive(false);
        }
        Level.gameObject.SetActive(false);
    }

    /// <summary>
    /// Draws level/5 full stars ("tck_1") followed by level%5 partial stars ("tck_2") in the Level
    /// children, skipping any index of 5 or more. Level 7 gives a full star at child 0 and partial
    /// stars at children 1 and 2. Level 12 gives full stars at 0 and 1 and partial stars at 2 and
    /// 3.
    /// </summary>
    private void SetUI_Level(Transform Level, short _level)
    {
        if (_level == 0) return;
        int k = _level / 5;//星星满颗数
        for (int i = 0; i < k; i++)
        {
            // The child index is passed as the load's parameter instead of being captured. A
            // lambda capturing the for variable would see its final value when the asynchronous
            // load completes.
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
        // key1 starts right after the last full star, so the partial stars follow on directly.
        int key1 = k;
        int key2 = _level - k * 5;
        for (int i = 0; i < key2; i++)
        {
            Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", key1, (a, p) =>
            {
                if ((int)p < 5)
                {
                    Level.GetChild((int)p).GetComponent<UISprite>().atlas = a;
                    Level.GetChild((int)p).GetComponent<UISprite>().spriteName = "tck_2";
                    Level.GetChild((int)p).gameObject.SetActive(true);
                }
            });
            // Each load already received key1's value when it was called, so incrementing key1
            // here does not change earlier callbacks.
            key1++;
        }
        Level.gameObject.SetActive(true);
    }
    #endregion

    /// <summary>
    /// 延迟移动射线碰撞体位置,避免出现NGUI吞事件问题
    /// </summary>
    /// <param name="_t"></param>
    /// <returns></returns>
    IEnumerator ShowType(type _t)
    {
        yield return null;
        if (_t == type.item)
        {
            // Moving the scroll view by -x and its clip offset by +x keeps the clip window fixed
            // on screen while the content under it shifts: x = -404 for items, -4 for equipment.
            DragScroll.transform.localPosition = new Vector3(-404, 0, 0);
            DragScroll.GetComponent<UIPanel>().clipOffset = new Vector2(404, 0);
        }
        else if (_t == type.equip)
        {
            DragScroll.transform.localPosition = new Vector3(-4, 0, 0);
            DragScroll.GetComponent<UIPanel>().clipOffset = new Vector2(4, 0);
        }
    }

    /// <summary>
    /// Trade shop mode puts the info popup at x = -328; every other mode places it at the origin.
    /// </summary>
    private Vector3 getPos(dataDefine.PUBLIC_BAG_TYPE bt)
    {
        Vector3 v3;
        switch (bt)
        {
            case dataDefine.PUBLIC_BAG_TYPE.BAG_TYPE_TRASHOP:
                v3 = new Vector3(-328f, 0f, 0f);
                break;
            default:
                v3 = new Vector3(0, 0, 0);
                break;
        }
        return v3;
    }
}
