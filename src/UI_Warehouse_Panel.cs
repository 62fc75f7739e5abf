/*
 * A warehouse panel that shows one 20-cell bank page on the left and up to 40 bag items on the
 * right. Awake caches child objects and binds every bank button to the locked-bank message. Start
 * builds the cells. initData counts the banks the VIP level opens, unlocks those buttons, selects
 * bank 1 and fills both grids from the role's slot-keyed item dictionary. While the panel is
 * shown, item notifications repaint the affected cells; onHide unsubscribes and clears the counts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Common;

public class UI_Warehouse_Panel : _baseUi
{
    #region 变量
    private UIPanel mainPanel;
    private UIPanel wareHousePanel;
    private UIPanel backPackPanel;
    private UnityEngine.Transform mask;
    private UnityEngine.Transform mainUnderBg, topBg, title, bottomBg, leftUnderBg, rightUnderBg;

    private UnityEngine.Transform leftGrid, rightGrid, itemPrefab;
    private UnityEngine.Transform btn_Close;

    private UnityEngine.Transform  Btn_Bank1, Btn_Bank2,  Btn_Bank3, Btn_Bank4;

    /// <summary>
    /// Number of banks opened by the VIP level. initData adds to it, onHide resets it to 0, and
    /// SetToggle uses it as the count of buttons to unlock.
    /// </summary>
    private ushort cangkuNum = 0;
    //仓库一共有多少格，包括初始开的
    private int cellCount = 0;
    //一个仓库20个格子
    private const int MAXITEMS = 20;
    /// <summary>
    /// Number of bag cells built on the right; bag items beyond this count are not shown.
    /// </summary>
    private const int BPMAXITEMS = 40;
    //左侧仓库，20个格子
    private UnityEngine.Transform[] arr_LeftItems = new Transform[MAXITEMS];
    /// <summary>
    /// Right-side cells in display order, filled by initUI.
    /// </summary>
    private UnityEngine.Transform[] arr_RightItems = new Transform[BPMAXITEMS];

    /// <summary>
    /// Holds the sort callback passed in through initData.
    /// </summary>
    private WareHouseStruct whs = new WareHouseStruct();
    /// <summary>
    /// 1-based index of the bank page shown on the left, set by ToggleCLick.
    /// </summary>
    private byte curWHIndex = 1;

	/// <summary>
	/// Throttle for the sort button; it stays false for five seconds after each accepted sort.
	/// </summary>
	private bool flag = true;
    #endregion
	/// <summary>
	/// Data handed to initData; it only carries the action run by the sort button.
	/// </summary>
	public struct WareHouseStruct{
		public System.Action SortOrder;
	}
    #region Unity内置方法
    /// <summary>
    /// Children are found by fixed hierarchy paths, so each path must exist in the panel's
    /// hierarchy.
    /// </summary>
    void Awake()
    {
        mainPanel = transform.GetComponent<UIPanel>();
        wareHousePanel = transform.Find("Left/LeftScroll").GetComponent<UIPanel>();
        backPackPanel = transform.Find("Right/RightScroll").GetComponent<UIPanel>();
        mask = transform.Find("WareMask");

        mainUnderBg = transform.Find("Bg/underBg");
        topBg = transform.Find("Bg/Top");
        title = transform.Find("Bg/Top/Title");
        bottomBg = transform.Find("Bg/Bottom");
        leftUnderBg = transform.Find("Left/underBg");
        rightUnderBg = transform.Find("Right/underBg");

        leftGrid = wareHousePanel.transform.Find("LeftGrid");
        rightGrid = backPackPanel.transform.Find("RightGrid");

        itemPrefab = transform.Find("ItemPrefab");
        btn_Close = transform.Find("Btn_Close");

        Btn_Bank1 = transform.Find("Left/Btn_Bank1");
        Btn_Bank2 = transform.Find("Left/Btn_Bank2");
        Btn_Bank3 = transform.Find("Left/Btn_Bank3");
        Btn_Bank4 = transform.Find("Left/Btn_Bank4");

        UIEventListener.Get(btn_Close).SetHande(closeClick);
        // Every bank button starts bound to LockToggleClick, which only shows the VIP requirement;
        // SetToggle later binds ToggleCLick to the buttons the VIP level opens.
        UIEventListener.Get(Btn_Bank1).SetHande(LockToggleClick);
        UIEventListener.Get(Btn_Bank2).SetHande(LockToggleClick);
        UIEventListener.Get(Btn_Bank3).SetHande(LockToggleClick);
        UIEventListener.Get(Btn_Bank4).SetHande(LockToggleClick);
    }

    void Start()
    {
        initUI();
    }
    #endregion
    /// <summary>
    /// Each texture load finishes asynchronously and sets its texture when it arrives. The cells
    /// are cloned from ItemPrefab synchronously, so both cell arrays are filled before this method
    /// returns.
    /// </summary>
    void initUI()
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangs1", null, delegate(Texture x, System.Object i)
        {
            topBg.GetComponent<UITexture>().mainTexture = x;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangx1", null, delegate(Texture x, System.Object i)
        {
            bottomBg.GetComponent<UITexture>().mainTexture = x;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/titleb", null, delegate(Texture x, System.Object i)
        {
            title.GetComponent<UITexture>().mainTexture = x;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/warehouse/ck_di", null, delegate(Texture x, System.Object i)
        {
            mainUnderBg.GetComponent<UITexture>().mainTexture = x;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/warehouse/ck_ckk", null, delegate(Texture x, System.Object i)
        {
            leftUnderBg.GetComponent<UITexture>().mainTexture = x;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/roleInfo/js_beibao", null, delegate(Texture x, System.Object i)
        {
            rightUnderBg.GetComponent<UITexture>().mainTexture = x;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, delegate(UIAtlas t, object p)
        {
            btn_Close.GetComponent<UISprite>().atlas = t;
        });

        // Twenty warehouse cells, reused for every bank page.
        for (int i = 0; i < MAXITEMS; i++)
        {
            GameObject item = NGUITools.AddChild(leftGrid.gameObject, itemPrefab.gameObject);
            item.name = "item" + i;
            item.transform.localScale = Vector3.one;
            item.SetActive(true);
            arr_LeftItems[i] = item.transform;
        }

        for (int i = 0; i < BPMAXITEMS; i++)
        {
            GameObject item = NGUITools.AddChild(rightGrid.gameObject, itemPrefab.gameObject);
            item.name = "item" + i;
            item.transform.localScale = Vector3.one;
            item.SetActive(true);
            arr_RightItems[i] = item.transform;
        }
        backPackPanel.transform.GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
        // The grids are repositioned after all cells exist, so each grid lays out its full set of
        // children.
        leftGrid.GetComponent<UIGrid>().Reposition();
        rightGrid.GetComponent<UIGrid>().Reposition();
    }

    public void resetPostion()
    {
        StartCoroutine(_resetPostion());
    }
    /// <summary>
    /// yield return null resumes on the next frame, so the scroll view is reset after this frame's
    /// cell and grid changes.
    /// </summary>
    private IEnumerator _resetPostion()
    {
        yield return null;
        backPackPanel.transform.GetComponent<UIScrollView>().ResetPosition();
    }
    #region 基类实现
    /// <summary>
    /// The two scroll panels get a depth one above the main panel so they draw over it; all three
    /// share the same sortingOrder.
    /// </summary>
    public override void setSortOrder(int sortOrder)
    {
        mainPanel.depth = sortOrder;
        mainPanel.sortingOrder = sortOrder;

        wareHousePanel.depth = mainPanel.depth + 1;
        wareHousePanel.sortingOrder = sortOrder;
        backPackPanel.depth = mainPanel.depth + 1;
        backPackPanel.sortingOrder = sortOrder;
    }
    /// <summary>
    /// cb_finished is called only from the load callback, after the mask texture is set, and it
    /// receives this panel.
    /// </summary>
    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, delegate(Texture x, System.Object i)
        {
            mask.GetComponent<UITexture>().mainTexture = x;
            if (cb_finished != null) cb_finished(this);
        });    
    }
    public override void initData(object _data)
    {
        // _data must be a boxed WareHouseStruct; null or any other type makes this cast throw.
        whs = (WareHouseStruct)_data;
        UIEventListener.Get(transform.Find("Right/Btn_ZL")).SetHande(sortorder);

        short vipLv = Common.Singleton<GameData>.Instance.getVipLv();
        // Counts the thresholds the VIP level meets. For example, with lsVipLvOpenWareHouse [0, 3,
        // 6, 9] and VIP 4, cangkuNum becomes 2. cangkuNum is added to and not reset here, so
        // onHide must run before initData is called again.
        for (int i = 0; i < Common.Singleton<GameData>.Instance._ldb.getConfigInfo().lsVipLvOpenWareHouse.Count; i++)
        {
            if (vipLv >= Common.Singleton<GameData>.Instance._ldb.getConfigInfo().lsVipLvOpenWareHouse[i])
                cangkuNum++;
        }
        SetToggle(cangkuNum);
        if (cangkuNum > 0)
        {
            // The GetWHItem run inside ToggleCLick still sees the old cellCount; the GetWHItem
            // call below repaints with the new value.
            ToggleCLick(Btn_Bank1.gameObject);
        }
        // For example, wareHouseIndexBegin 100 and two banks give 140, so slots 100 to 139 are
        // warehouse slots; the literal 20 equals MAXITEMS.
        cellCount = Common.Singleton<GameData>.Instance._ldb.getConfigInfo().wareHouseIndexBegin + cangkuNum * 20;
        Debug.Log("您开启了" + cangkuNum + "个仓库,共有" + cellCount + "个格子");

        GetWHItem();
        GetBPItem();

        setFont(transform);
		resetPostion();
    }
	/// <summary>
	/// Runs the sort callback at most once per five seconds; a press in between only shows a "too
	/// frequent" message.
	/// </summary>
	private void sortorder(GameObject go, params object[] _params){
		if(flag)
		{
			whs.SortOrder();
			flag = false;
			StartCoroutine(OpenButton());	
		}
		else
		{
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("操作频繁");
		}
	}

	IEnumerator OpenButton()
	{
		// Re-enables sorting five seconds after the last accepted press.
		yield return new WaitForSeconds(5);
		flag = true;
	}

    void closeClick(GameObject go, params object[] _params)
    {
		Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_WAREHOUSE);
    }
    #endregion
    #region 物品显示
    /// <summary>
    /// Fills the 20 left cells from the current bank's first slot upward, stopping below cellCount.
    /// Slots of later banks get a j of 20 or more and fail the length check, and an empty slot
    /// clears its cell.
    /// </summary>
    void GetWHItem()
    {
        int j = 0;
        // First slot of the page. For example, a begin of 100 and bank 2 give 100 + 1 * 20 = 120,
        // so slots 120 to 139 map to cells 0 to 19.
        int begin = Common.Singleton<GameData>.Instance._ldb.getConfigInfo().wareHouseIndexBegin + (curWHIndex - 1) * MAXITEMS;
        for (ushort i = 1; i < cellCount; i++)
        {
            if (i < begin)
                    continue;
            if (j < arr_LeftItems.Length)
            {
                UI_CellInfo cell = arr_LeftItems[j].GetComponent<UI_CellInfo>() ;
                if (Common.Singleton<GameData>.Instance._roleInfo.dItem.ContainsKey(i))
                {
                    cell.SetActorItemInfo(Common.Singleton<GameData>.Instance._roleInfo.dItem[i]) ;
                    cell.SetCellType(UI_CellInfo.CellInfoPanelType.Warehouse);              
                }
                else
                {
                    cell.SetActorItemInfo(null);
                }
            }
           j++ ;
        }
    }
    /// <summary>
    /// Packs every bag slot below cellCount into the right cells from cell 0, stopping after 40; a
    /// slot without an item clears its cell.
    /// </summary>
    void GetBPItem()
    {
        int j = 0;
        for (ushort i = 1; i < cellCount; i++)
        {
            if (!Common.Singleton<GameData>.Instance.checkInBag(i))
                continue;
            if (j >= arr_RightItems.Length)
                break;
            UI_CellInfo cell = arr_RightItems[j].GetComponent<UI_CellInfo>() ;
            if (Common.Singleton<GameData>.Instance._roleInfo.dItem.ContainsKey(i))
            {
                cell.SetActorItemInfo(Common.Singleton<GameData>.Instance._roleInfo.dItem[i]) ;
                cell.SetCellType(UI_CellInfo.CellInfoPanelType.Warehouse);              
            }
            else
            {
                cell.SetActorItemInfo(null);
            }
           j++;
        }
    }
    #endregion

    #region 控制按钮
    void SetToggle(ushort num)
    {
        // Button names run from Btn_Bank1 to Btn_Bank4; for num above 4, Find returns null and the
        // extra indices are skipped.
        for (ushort i = 1; i <= num; i++)
        {
            Transform btn = this.transform.Find("Left/Btn_Bank" + i);
            if (btn!=null)
            {
                btn.GetComponent<UISprite>().spriteName = "ck_yq2";
                UIEventListener.Get(btn).SetHande(ToggleCLick);
            }
        }
    }
    /// <summary>
    /// Lights only the clicked button, maps its name to a 1-based bank index and repaints the left
    /// page; an unknown name keeps the current index.
    /// </summary>
    void ToggleCLick(GameObject go, params object[] objs)
    {
        Btn_Bank1.transform.Find("Light").gameObject.SetActive(false);
        Btn_Bank2.transform.Find("Light").gameObject.SetActive(false);
        Btn_Bank3.transform.Find("Light").gameObject.SetActive(false);
        Btn_Bank4.transform.Find("Light").gameObject.SetActive(false);

        go.transform.Find("Light").gameObject.SetActive(true);
        switch (go.name)
        {
            case "Btn_Bank1":
                curWHIndex = 1;
                break;
            case "Btn_Bank2":
                curWHIndex = 2;
                break;
            case "Btn_Bank3":
                curWHIndex = 3;
                break;
            case "Btn_Bank4":
                curWHIndex = 4;
                break;
            default:
                break;
        }
        GetWHItem();
    }
    /// <summary>
    /// Maps a locked button to its 0-based position in lsVipLvOpenWareHouse and shows the VIP level
    /// that opens it; the list needs an entry at that index.
    /// </summary>
    void LockToggleClick(GameObject go, params object[] objs)
    {
        short index = 0;
        switch (go.name)
        {
            case "Btn_Bank1":
                index = 0;
                break;
            case "Btn_Bank2":
                index = 1;
                break;
            case "Btn_Bank3":
                index = 2;
                break;
            case "Btn_Bank4":
                index = 3;
                break;
            default:
                break;
        }
        Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("VIP" + Common.Singleton<GameData>.Instance._ldb.getConfigInfo().lsVipLvOpenWareHouse[index] +"开放");
    }
    #endregion

    #region 监听
    /// <summary>
    /// New or deleted items can change any slot, so both sides are rebuilt.
    /// </summary>
    void cb_ItemChange(object[] cmd)
    {
        GetWHItem();
        GetBPItem();
    }
    //改变数量
    void cb_ItemCount(object[] cmd)
    {
        // cmd[0] must be a structDefine.itemInfo, and its slot must be a key of dItem because the
        // dictionary indexer is used.
        structDefine.itemInfo item = (structDefine.itemInfo)(cmd[0]);
        if (Common.Singleton<GameData>.Instance.checkInBag(item.slot))
        {
            // The bag cell index is the slot's offset from bagIndexBegin; for example,
            // bagIndexBegin + 5 maps to cell 5.
            int index = item.slot - Common.Singleton<GameData>.Instance._ldb.getConfigInfo().bagIndexBegin;
            arr_RightItems[index].GetComponent<UI_CellInfo>().
                SetActorItemInfo(Common.Singleton<GameData>.Instance._roleInfo.dItem[item.slot], () =>
                {
                });
        }
        if (Common.Singleton<GameData>.Instance.checkInWareHouse(item.slot))
        {
            int index = item.slot - Common.Singleton<GameData>.Instance._ldb.getConfigInfo().wareHouseIndexBegin;
            // index / 20 gives the slot's bank page. For example, index 27 is on page 1 (bank 2)
            // and maps to left cell 7; it is repainted only while bank 2 is shown.
            if (index/MAXITEMS == curWHIndex - 1)
                arr_LeftItems[index - (curWHIndex - 1) * MAXITEMS].GetComponent<UI_CellInfo>().
                    SetActorItemInfo(Common.Singleton<GameData>.Instance._roleInfo.dItem[item.slot], () =>
                    {
                    });
        }
    }
    //包包和仓库互拖
    void cb_ItemState(object[] cmd)
    {
        // Both entries must be boxed ushort values; any other type makes the unboxing cast throw.
        ushort srcIndex = (ushort)cmd[0];
        ushort targetIndex = (ushort)cmd[1];
        // The whole current warehouse page is rebuilt, so only the bag side needs per-slot
        // updates.
        GetWHItem();
        if (Common.Singleton<GameData>.Instance.checkInBag(srcIndex))
        {
            // A source slot left empty by the move is cleared; otherwise it shows the item that is
            // now there.
            if (!Common.Singleton<GameData>.Instance._roleInfo.dItem.ContainsKey(srcIndex))
                arr_RightItems[srcIndex - Common.Singleton<GameData>.Instance._ldb.getConfigInfo().bagIndexBegin]
                    .GetComponent<UI_CellInfo>().SetActorItemInfo(null  );
            else
                arr_RightItems[srcIndex - Common.Singleton<GameData>.Instance._ldb.getConfigInfo().bagIndexBegin].
                    GetComponent<UI_CellInfo>().SetActorItemInfo(Common.Singleton<GameData>.Instance._roleInfo.dItem[srcIndex], () =>
                    {
                    });
        }
        if (Common.Singleton<GameData>.Instance.checkInBag(targetIndex))
        {
            // The target slot is read with the dictionary indexer, so it must hold an item after
            // the move.
            arr_RightItems[targetIndex - Common.Singleton<GameData>.Instance._ldb.getConfigInfo().bagIndexBegin].
                GetComponent<UI_CellInfo>().SetActorItemInfo(Common.Singleton<GameData>.Instance._roleInfo.dItem[targetIndex], () =>
                {
                });
        }
    }

    #endregion
    #region 只在自己窗口打开关闭，
    /// <summary>
    /// Item notifications are handled only while the panel is shown; onHide removes the same four
    /// handlers.
    /// </summary>
    public override void onShow()
    {
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_itemCount, cb_ItemCount);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_itemSlotChange, cb_ItemState);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_itemDel, this.cb_ItemChange);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_newItem, this.cb_ItemChange);
    }
    public override void onHide()
    {
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_itemCount, cb_ItemCount);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_itemSlotChange, cb_ItemState);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_itemDel, this.cb_ItemChange);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_newItem, this.cb_ItemChange);
        // Cleared so the next initData counts banks and cells from zero.
        cangkuNum = 0;
        cellCount = 0;
    }
    #endregion
}
