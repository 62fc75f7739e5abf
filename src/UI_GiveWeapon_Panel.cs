/*
 * Lets the player pick one equipment item from the bag to hand in for a task's collect condition.
 * initRes loads the mask, quality frame and marker textures in sequence before reporting ready.
 * initData builds one clickable tile per matching equipment item in a horizontal row, and the
 * arrow buttons shift that row 100 units per step. Clicking a tile marks it and opens the item
 * info popup. OK sends the task type and chosen slot to the caller's ok callback, and onHide
 * resets every field and destroys the tiles so the panel can be shown again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dataDefine;
using structDefine;
using Common;
using Task;
using static uiDefine;

public class UI_GiveWeapon_Panel : _baseUi
{
    /// <summary>
    /// Caller input: taskId selects the task, close runs on the close button and after OK, and ok
    /// receives the task type, the number of chosen slots and the slot list.
    /// </summary>
    public struct GIVEWEAPON_DATA
    {
        public ushort taskId;

        public System.Action close;

        public Action<TaskType, byte, List<ushort>> ok;
    }

    private GIVEWEAPON_DATA data = new GIVEWEAPON_DATA();
    public UIPanel mainPanel;

    public UIPanel listPanel;

    public Transform choose;

    public Transform item;

    public UISprite btn_close;

    public UISprite btn_ok;

    public UISprite btn_left;

    public UISprite btn_right;

    public UITexture mask;

    public UITexture bg;

    public Transform content;

    /// <summary>
    /// Row scroll position in tiles: each left click adds 1, each right click subtracts 1, and the
    /// row is tweened to x = moveIndex * 100.
    /// </summary>
    int moveIndex = 0;

    /// <summary>
    /// Sprite names for an enabled and a disabled arrow button.
    /// </summary>
    string canclick = "zyaj";
    string cantclick = "zyaj2";

    /// <summary>
    /// Item type the task's collect condition asks for; if there are several collect conditions,
    /// the last one enumerated wins.
    /// </summary>
    ushort needTypeId;

    /// <summary>
    /// Number of tiles beyond the first three, which is how far the row can scroll; 0 means no
    /// scrolling, and Update then leaves the arrows alone.
    /// </summary>
    int limit;

    TaskType tyep = TaskType.Main;

    /// <summary>
    /// Tiles keyed by bag slot; its count also gives the x position of the next tile.
    /// </summary>
    Dictionary<uint, itemInfo> dicLocalInfo = new Dictionary<uint, itemInfo>();

    Texture white;
    Texture green;
    Texture blue;
    Texture purple;

    /// <summary>
    /// Chosen slots; itemClick clears it before adding, so it holds at most one.
    /// </summary>
    List<ushort> lsSlot = new List<ushort>();

    void Start()
    {
        resLoad res = Common.Singleton<resLoad>.Instance;

        res.loadResAsync<Texture>("BigBg/ui/giveWeapon/tjzbdi", null, delegate(Texture x, object i)
        {
            this.bg.mainTexture = x;
        }
        );

        res.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, delegate(UIAtlas t, object p)
        {
            btn_close.atlas = t;
            btn_ok.atlas = t;
        }
        );

        moveIndex = 0;
        UIEventListener.Get(btn_left.transform).SetHande(leftClick);
        UIEventListener.Get(btn_right.transform).SetHande(rightClick);
        UIEventListener.Get(btn_close.transform).SetHande(closeClick);
        UIEventListener.Get(btn_ok.transform).SetHande(okClick);
    }

    /// <summary>
    /// At the far end (|moveIndex| &gt;= limit) only left is enabled, and at moveIndex &gt;= 0 only
    /// right is enabled. Strictly between those, neither branch runs and the arrows keep their last
    /// state. For example, with limit 2: at 0 only right is enabled, -1 changes nothing, and at -2
    /// only left is enabled.
    /// </summary>
    void Update()
    {
        if (limit != 0)
        {
            if (Mathf.Abs(moveIndex) >= limit)
            {
                btn_left.spriteName = canclick;
                btn_left.transform.GetComponent<BoxCollider>().enabled = true;

                btn_right.spriteName = cantclick;
                btn_right.transform.GetComponent<BoxCollider>().enabled = false;
            }
            else if (moveIndex >= 0)
            {
                btn_left.spriteName = cantclick;
                btn_left.transform.GetComponent<BoxCollider>().enabled = false;

                btn_right.spriteName = canclick;
                btn_right.transform.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    public override void initData(object _data)
    {
        // The unboxing cast throws if _data is not a GIVEWEAPON_DATA.
        data = (GIVEWEAPON_DATA)_data;		

        Dictionary<ushort, Task.Task> dic = new Dictionary<ushort, Task.Task>();
        List<itemInfo> itemList = new List<itemInfo>();

        dic = Common.Singleton<GameData>.Instance._roleInfo.taskMgr.dicIdTask;
        // An unknown taskId leaves the row empty and the arrows unchanged.
        if (dic.ContainsKey(data.taskId))
        {
            tyep = dic[data.taskId].type;
            foreach (TaskCondition tc in dic[data.taskId].dicTypeTaskCondition.Values)
            {
                if (tc.tarCondition.type == E_ConditionType.Collect)
                    needTypeId = tc.tarCondition.typeId;
            }
            itemList = Common.Singleton<GameData>.Instance._roleInfo.getBagItems();


            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i].itemCount.typeId == needTypeId)
                {
                    // Items of the right type that are not equipment get no tile.
                    if (!itemList[i].isEquip) continue;
                    equipInfo eq = (equipInfo)itemList[i];
                    GameObject go = UnityEngine.Object.Instantiate(item.gameObject) as GameObject;
                    go.name = eq.slot.ToString();
                    go.transform.SetParent(content);
                    go.transform.localScale = Vector3.one;
                    // Tiles sit 100 units apart from x = -100, so the first three land at -100, 0
                    // and 100; this relies on onHide clearing dicLocalInfo.
                    go.transform.localPosition = new Vector3(-100 + dicLocalInfo.Count * 100, 0);

                    // Colors other than these four keep the prefab's own frame texture.
                    switch (eq.getItemColor())
                    {
                        case ITEM_COLOR.COLOR_WHITE:
                            go.GetComponent<UITexture>().mainTexture = this.white;
                            break;
                        case ITEM_COLOR.COLOR_GREEN:
                            go.GetComponent<UITexture>().mainTexture = this.green;
                            break;
                        case ITEM_COLOR.COLOR_BLUE:
                            go.GetComponent<UITexture>().mainTexture = this.blue;
                            break;
                        case ITEM_COLOR.COLOR_PURPLE:
                            go.GetComponent<UITexture>().mainTexture = this.purple;
                            break;
                        default:
                            break;
                    }


                    // go is passed as the user object, so each icon callback fills its own tile
                    // even when loads finish out of order.
                    Common.Singleton<resLoad>.Instance.loadResAsync<Texture>
                    ("Icon/item/" + itemList[i].itemCount.typeId, go, delegate(Texture w, object _w)
                    {
                        GameObject itGo = (GameObject)_w;
                        itGo.transform.Find("icon").GetComponent<UITexture>().mainTexture = w;
                    }
                    );
                    UIEventListener.Get(go).SetHande(itemClick, itemList[i]);
                    go.SetActive(true);

                    // Dictionary.Add throws if two items report the same slot.
                    dicLocalInfo.Add((uint)itemList[i].slot, itemList[i]);
                }
            }

            // Three tiles fit in view, so with three or fewer both arrows are disabled and limit
            // stays 0; with five tiles, limit is 2 and only right starts enabled.
            if (dicLocalInfo.Count <= 3)
            {
                btn_left.spriteName = cantclick;
                btn_left.transform.GetComponent<BoxCollider>().enabled = false;

                btn_right.spriteName = cantclick;
                btn_right.transform.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                limit = dicLocalInfo.Count - 3;
                btn_left.spriteName = cantclick;
                btn_left.transform.GetComponent<BoxCollider>().enabled = false;

                btn_right.spriteName = canclick;
                btn_right.transform.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    void leftClick(GameObject go, params object[] objs)
    {
        ++moveIndex;
        // The 0.1 second tween moves the whole row one tile width.
        TweenPosition.Begin(content.gameObject, 0.1f, new Vector3(moveIndex * 100, 0));
    }

    void rightClick(GameObject go, params object[] objs)
    {
        --moveIndex;
        TweenPosition.Begin(content.gameObject, 0.1f, new Vector3(moveIndex * 100, 0));
    }

    void itemClick(GameObject go, params object[] objs)
    {
        itemInfo item = (itemInfo)objs[0];

        // The single choose marker is moved onto the clicked tile, so picking another tile moves
        // the mark, and lsSlot keeps only the last clicked slot.
        choose.SetParent(go.transform);
        choose.localPosition = Vector3.zero;
        choose.gameObject.SetActive(true);
        lsSlot.Clear();
        lsSlot.Add(item.slot);

        Singleton<uiMgr>.Instance.showUi<UI_PopupInfo_Panel>(UI_TYPE.UI_POPITEMINFO, delegate(_baseUi ui)
        {
            UI_PopupInfo_Panel.PoPupStruct ps = new UI_PopupInfo_Panel.PoPupStruct();
            ps.eqInfo = item;
            ps.canUse = UI_PopupInfo_Panel.ItemCanUse.None;
            // The popup is placed at x = -280 so it sits to the left.
            ui.transform.localPosition = new Vector3(-280, 0, 0);
            ui.initData(ps);
        });        
    }

    void closeClick(GameObject go, params object[] objs)
    {
        if (data.close != null) { data.close(); }
    }

    void okClick(GameObject go, params object[] objs)
    {
        // Pressing OK with nothing chosen shows a message box and leaves the panel open.
        if (lsSlot.Count == 0)
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("未选择");
            return;
        }

        if (data.ok != null) 
        { 
            // The count is cast to byte; with the single selection above it is 1.
            data.ok(tyep, (byte)lsSlot.Count, lsSlot); 
        }

        if (data.close != null)
        {
            data.close();
        }
    }

    /// <summary>
    /// Each texture loads inside the previous one's callback, so cb_finished runs only after all
    /// frame and marker textures are set; if any load never calls back, cb_finished never runs.
    /// </summary>
    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, delegate(Texture x, object p)
        {
            this.mask.mainTexture = x;
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang7", null, delegate(Texture w, object _w)
            {
                this.white = w;
                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang3", null, delegate(Texture g, object _g)
                {
                    this.green = g;
                    Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang4", null, delegate(Texture b, object _b)
                    {
                        this.blue = b;
                        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang5", null, delegate(Texture pu, object _pu)
                        {
                            this.purple = pu;
                            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/sgzf_04_gx", null, delegate(Texture l, object _l)
                            {
                                this.choose.GetComponent<UITexture>().mainTexture = l;
                                cb_finished(this);
                            });
                        });
                    });
                });
            });
        });
    }
	
    public override void onHide()
    {
        // choose goes back under the panel before DestroyChildren, so the marker is not destroyed
        // along with the tile it sits on.
        choose.SetParent(this.transform);
        choose.gameObject.SetActive(false);

        moveIndex = 0;
        // A zero-length tween snaps the row back to the start.
        TweenPosition.Begin(content.gameObject, 0f, new Vector3(moveIndex * 100, 0));
        needTypeId = 0;
        limit = 0;

        NGUITools.DestroyChildren(content);
        dicLocalInfo.Clear();

        lsSlot.Clear();
    }

    public override void onShow()
    {
    }

    /// <summary>
    /// listPanel sits one order and depth above mainPanel so the scrolling list draws on top of the
    /// main panel.
    /// </summary>
    public override void setSortOrder(int sortOrder)
    {
        this.mainPanel.sortingOrder = sortOrder;
        this.mainPanel.depth = sortOrder + 1;

        this.listPanel.sortingOrder = sortOrder + 1;
        this.listPanel.depth = sortOrder + 2;
    }
}
