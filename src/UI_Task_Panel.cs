/*
 * Builds and runs a two-part task window: main-line tasks shown as horizontal cards with a reward
 * detail area, and daily tasks shown as a vertical list. initRes must finish first, because it
 * loads the card textures and coin and diamond icons that initData and MainItemClick hand out.
 * initData then turns the passed TaskStruct into instantiated item objects. While the panel is
 * shown, server notifications on nf_dayTask update one daily item's progress, play reward pop-ups
 * and refresh the red points. onHide unregisters that handler and destroys every created item, so
 * the next initData starts from empty lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using System;
using structDefine;
using dataDefine;
using ldbDefine;

/*
 * Client/client_main/Assets/Scripts/UI/WindowUI/Task/UI_Task_Panel.cs
 * 任务面板
 */
public class UI_Task_Panel : _baseUi
{
    /// <summary>
    /// Payload that initData casts from its argument; the daily list and main task dictionary are
    /// read once there, and the callbacks are kept for later clicks.
    /// </summary>
    public struct TaskStruct
    {
        public List<structDefine.dayTask.datTaskStruct> lsDayTask;//日常任务列表
        public Dictionary<ushort, Task.Task> dicTask;//主线任务列表
        public Action<ushort> cb_go;
        /// <summary>
        /// Handed to each daily TaskItem as its reward handler; it receives the task id.
        /// </summary>
        public Action<ushort> cb_getReward;
        /// <summary>
        /// Called by the close button through CloseUI; nothing happens if it is null.
        /// </summary>
        public Action cb_closeUi;
    }

    /// <summary>
    /// Flattened row for one daily task, built from the server entry plus its TASK_DES record; a
    /// nowCount of -1 is sorted into its own group at the end of the list.
    /// </summary>
    public struct TaskInfo
    {
        public ushort taskId;
        public Task.TaskType type;
        public string taskName;
        public string des;
        public PRICE_TYPE price_type;
        public int coins;
        public int exp;
        public itemCount taskReward;
        public Int16 maxCount;//任务最大次数 
        public Int16 nowCount;//任务已完成次数 
        public ushort openLv;
        public string iconPic;
    }


    public UIPanel mainPanel;//主线任务
    public UIPanel dailyPanel;//日常任务
    public TaskItem item;
    public MainItem mainItem;

    /// <summary>
    /// Cleared in Clear together with the other lists; initData adds rows to the list below but not
    /// to this one.
    /// </summary>
    private List<ldbDefine.TaskStruct> mainDataList = new List<ldbDefine.TaskStruct>();//主线任务
    private List<TaskInfo> dailyDataList = new List<TaskInfo>();//日常任务
    private List<MainItem> mainList = new List<MainItem>();//主线列表
    private List<TaskItem> dailyList = new List<TaskItem>();//日常列表
    public UITexture mainbg;
    public UITexture dailybg;
    public UITexture TitleBg;
    public UITexture LabelBg;
    public UITexture Bottom;
    public UISprite closeBtn;
    public UISprite mainRedPoint, dailyRedPoint;

    public Transform coins;
    public Transform exps;
    public Transform reward;
    public UILabel Des;

    /// <summary>
    /// Copy of the last initData payload; RefreshDailyTask reads its main task count when it
    /// updates the red points.
    /// </summary>
    TaskStruct data;

    private Texture bgNormal;
    private Texture bgSelect;
    private Texture zxFlag;//日常flag 
    private Texture fxFlag;//主线flag 
    private Texture coinPic;
    private Texture diamondPic;

    /// <summary>
    /// Card that was clicked last; MainItemClick uses it to ignore a repeat click, and Clear resets
    /// it.
    /// </summary>
    GameObject lastClick = null;

    void Awake()
    {
        // Each load fills its widget whenever its callback fires, so the background images may
        // appear after the panel is already visible.
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/task/rw_di", null, (Texture t, object p) =>
        {
            mainbg.mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/task/rw_00_rwd", null, (Texture t, object p) =>
        {
            dailybg.mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangs2", null, (Texture t, object p) =>
        {
            TitleBg.mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/titles", null, (Texture t, object p) =>
        {
            LabelBg.mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas t, object p) =>
        {
            closeBtn.atlas = t;
            dailyRedPoint.atlas = t;
            mainRedPoint.atlas = t;
            transform.Find("Menu/Line").GetComponent<UISprite>().atlas = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangx2", null, (Texture t, object p) =>
        {
            Bottom.mainTexture = t;
        });
        UIEventListener.Get(closeBtn.gameObject).SetHande(CloseUI);


        // Shared item frame for the coin, exp and reward slots; the reward slot stays hidden until
        // initData or MainItemClick finds an item to show.
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang1", null, (Texture t, object go) =>
        {
            coins.GetComponent<UITexture>().mainTexture = t;
            exps.GetComponent<UITexture>().mainTexture = t;
            reward.GetComponent<UITexture>().mainTexture = t;
            reward.gameObject.SetActive(false);
        });
        
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/task/exp", null, (Texture t, object p) =>
        {
            exps.Find("icon").GetComponent<UITexture>().mainTexture = t;
        });

        // Only the coin and reward icons get press tooltips; OnPress reads an item id from the
        // icon texture name.
        UIEventListener.Get(coins.Find("icon")).onPress = this.OnPress;
        UIEventListener.Get(reward.Find("icon")).onPress = this.OnPress;

        setLabelFont(transform, Common.Singleton<GameData>.Instance._font2);
    }

    //显示Tips
    private void OnPress(GameObject go, bool state)
    {
        // Requires the icon's current texture to be named by a numeric item id, as the
        // Icon/item/<id> loads produce; UInt16.Parse throws on any other name.
        UInt16 typeid = UInt16.Parse(go.GetComponent<UITexture>().mainTexture.name);
        if (state)
        {
            Common.Singleton<uiMgr>.Instance.showUi<UI_SmallPopInfo_Panel>(uiDefine.UI_TYPE.UI_SMALLPOPINFO, (_baseUi ui) =>
            {
                UI_SmallPopInfo_Panel.SmallPopInfoStruct ss = new UI_SmallPopInfo_Panel.SmallPopInfoStruct();
                ss.typeId = typeid;
                ui.initData(ss);
                Vector3 pos = go.transform.position;
                // Places the tooltip slightly left of and above the pressed icon, in world units.
                ui.transform.position = new Vector3(pos.x - 0.5f, pos.y + 0.27f, pos.z);
            });
        }
        else
        {
            // Releasing the press closes the tooltip again, so it is visible only while the icon
            // is held down.
            Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SMALLPOPINFO);
        }
    }

    //检查进度标记红点
    private bool CheckDailyTask()
    {
        // Reads the live role data rather than the payload. It returns true as soon as any task's
        // curVal reaches its target, and false for an empty list.
        foreach (var da in Common.Singleton<GameData>.Instance._roleInfo.dayTask.lsDayTask)
        {
            TASK_DES ld = Common.Singleton<GameData>.Instance._ldb.getDailyTaskDes(da.id);
            if (da.curVal >= ld.tarVal)
                return true;
        }
        return false;
    }

    void CloseUI(GameObject go, params object[] _params)
    {
        if (data.cb_closeUi != null)
            data.cb_closeUi();
    }

    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        // Chained loads: each load starts in the previous one's callback, so cb_finished runs only
        // after all six textures below are stored.
        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas atlas, object p) =>
        {
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/task/k_1", null, (Texture t1, object p1) =>
            {
                bgNormal = t1;
                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/task/k_2", null, (Texture t2, object p2) =>
                {
                    bgSelect = t2;
                    Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/task/z_1", null, (Texture t3, object p3) =>
                    {
                        zxFlag = t3;
                        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/task/z_2", null, (Texture t4, object p4) =>
                        {
                            fxFlag = t4;
                            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/11097", null, (Texture ct, object cp) =>
                            {
                                coinPic = ct;
                                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/11098", null, (Texture dt, object dp) =>
                                {
                                    diamondPic = dt;
                                    cb_finished(this);
                                });
                            });
                        });
                    });
                });
            });
        });
    }

    public override void onShow()
    {
        // Paired with the UnRegister in onHide so the handler receives notifications only while
        // the panel is shown.
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_dayTask, RefreshDailyTask);
    }

    public override void onHide()
    {
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_dayTask, RefreshDailyTask);
        // Destroys the instantiated items and empties the lists; without it, the next initData
        // would append duplicate rows.
        Clear();
    }

    public override void setSortOrder(int sortOrder)
    {
        GetComponent<UIPanel>().depth = sortOrder;
        GetComponent<UIPanel>().sortingOrder = sortOrder;
        // Child scroll panels get depth one higher so their items draw above the frame panel at
        // the same sorting order.
        mainPanel.depth = sortOrder + 1;
        mainPanel.sortingOrder = sortOrder;
        dailyPanel.depth = sortOrder + 1;
        dailyPanel.sortingOrder = sortOrder;
    }

    public override void initData(object _data)
    {
        data = (TaskStruct)_data;
        // Red point reflects the role's current daily progress at the moment the panel opens.
        dailyRedPoint.gameObject.SetActive(CheckDailyTask());

        for (int i = 0; i < data.lsDayTask.Count; i++)
        {
            TaskInfo info = new TaskInfo();
            info.taskId = data.lsDayTask[i].id;
            info.type = Task.TaskType.Daily;

            TASK_DES ld = Common.Singleton<GameData>.Instance._ldb.getDailyTaskDes(data.lsDayTask[i].id);
            info.taskName = ld.taskName;
            info.des = ld.taskDes;
            info.taskReward = ld.iCount;
            info.maxCount = ld.tarVal;
            info.nowCount = data.lsDayTask[i].curVal;
            info.price_type = ld.coinsType;
            info.coins = ld.coins;
            info.exp = ld.exp;
            info.openLv = ld.needLv;
            info.iconPic = ld.iconPic;

            dailyDataList.Add(info);
        }
		
		// Sort order: rows with nowCount -1 go last; then finished rows come first, because
		// false.CompareTo(true) is -1; then rows the role's level has unlocked come first.
		// Example: x at 5/5 and y at 2/5 gives -1, so x is listed above y.
		dailyDataList.Sort((TaskInfo x, TaskInfo y) =>
        {
            var result = 0;
            if (y.nowCount == -1 && x.nowCount != -1)
                result = -1;
            else if (y.nowCount != -1 && x.nowCount == -1)
                result = 1;
            else if (y.nowCount == -1 && x.nowCount == -1)
                result = 0;

            if (result == 0)
            {
                bool yIsFinish = y.nowCount >= y.maxCount;
                bool xIsFinish = x.nowCount >= x.maxCount;
                result = yIsFinish.CompareTo(xIsFinish);
            }
            if (result == 0)
            {
                bool yInLevel = Common.Singleton<GameData>.Instance._roleInfo.lv >= y.openLv;
                bool xInLevel = Common.Singleton<GameData>.Instance._roleInfo.lv >= x.openLv;
                result = yInLevel.CompareTo(xInLevel);
            }
            return result;
        });
		
        for (int i = 0; i < dailyDataList.Count; i++)
        {
            TaskItem titem = Instantiate(item);
            titem.gameObject.SetActive(true);
            UIEventListener.Get(titem.gameObject).SetHande(ItemClick);
            titem.transform.parent = dailyPanel.transform;
            // Rows stack downward 97 units apart: the first at y=206, then 109, then 12, and so
            // on.
            titem.transform.localPosition = new Vector3(0, 206 - dailyList.Count * 97);
            titem.transform.localScale = Vector3.one;
            titem.GetRewardFunc = data.cb_getReward;
            titem.InitData(dailyDataList[i]);
            // The go button is hidden on every daily row.
            titem.goBtn.gameObject.SetActive(false);
            dailyList.Add(titem);
        }

        // The main red point shows whenever any main task exists, without checking its progress.
        mainRedPoint.gameObject.SetActive(data.dicTask.Count>0);
        foreach (KeyValuePair<ushort, Task.Task> kv in data.dicTask)
        {
            MainItem mit = Instantiate(mainItem);
            mit.gameObject.SetActive(true);
            mit.transform.parent = mainPanel.transform;
            // Cards run left to right 198 units apart, at x=-166, 32, 230 and so on.
            mit.transform.localPosition = new Vector3(-166 + mainList.Count * 198, -4, 0);
            mit.transform.localScale = Vector3.one;
            mit.InitData(kv.Value, bgNormal, bgSelect, zxFlag, fxFlag);
            UIEventListener.Get(mit.gameObject).SetHande(MainItemClick);
            mainList.Add(mit);
        }
        if (mainList.Count > 0)
            MainItemClick(mainList[0].gameObject);

        if (data.dicTask.Count != 0)
        {
            // Fills the detail area from the first dictionary value, which is the same task as
            // mainList[0] because both come from the same enumeration.
            Des.text = "[90623FFF]" + data.dicTask.Values.First().info + "[-]";
            coins.Find("icon").GetComponent<UITexture>().mainTexture = data.dicTask.Values.First().taskReward.moneyType == 1 ? coinPic : diamondPic;
            coins.Find("val").GetComponent<UILabel>().text = data.dicTask.Values.First().taskReward.money.ToString();

            exps.Find("val").GetComponent<UILabel>().text = data.dicTask.Values.First().taskReward.exp.ToString();

            byte job = (byte)Common.Singleton<GameData>.Instance._roleInfo.job;//当前玩家的职业
            if (data.dicTask.Values.First().taskReward.dicItems.Count != 0)
            {
                // Item rewards are keyed by the player's job as a decimal string, e.g. job 3 looks
                // up "3".
                itemCount itemC = data.dicTask.Values.First().taskReward.dicItems[job.ToString()];
                if (itemC.typeId == 0)
                    reward.gameObject.SetActive(false);
                else
                {
                    Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + itemC.typeId, null, (Texture t, object go) =>
                    {
                        reward.Find("icon").GetComponent<UITexture>().mainTexture = t;
                        reward.Find("icon").GetComponent<UITexture>().MakePixelPerfect();
                        reward.Find("val").GetComponent<UILabel>().text = itemC.count.ToString();
                    });
                    // The slot is shown at once, while the icon and count are filled in only when
                    // the async load returns.
                    reward.gameObject.SetActive(true);
                }
            }
            else
            {
                reward.gameObject.SetActive(false);
            }
        }
    }

    void ItemClick(GameObject go, params object[] _params)
    {
        TaskItem titem = go.GetComponent<TaskItem>();
        // Ignores clicks from objects that are not in the daily list. Selection is matched by task
        // id, so exactly the rows with that id are highlighted.
        if (dailyList.Contains(titem))
        {
            for (int i = 0; i < dailyList.Count; i++)
            {
                if (titem.info.taskId == dailyList[i].info.taskId)
                {
                    dailyList[i].Selected(true);
                }
                else
                    dailyList[i].Selected(false);
            }
        }
    }

    void MainItemClick(GameObject go, params object[] _params)
    {
        // A repeat click on the selected card does nothing, which avoids reloading the same reward
        // icon.
        if (lastClick == go)
            return;

        MainItem mitem = go.GetComponent<MainItem>();
        for (int i = 0; i < mainList.Count; i++)
        {
            if (mainList[i].info.taskId == mitem.info.taskId)
                mainList[i].Selected(true);
            else
                mainList[i].Selected(false);
        }
        // The text is wrapped in NGUI color markup; the detail area then repeats the initData
        // reward layout for the clicked task: money icon by moneyType, exp value, and the
        // job-specific item.
        Des.text = "[90623FFF]" + mitem.info.info + "[-]";
        coins.Find("icon").GetComponent<UITexture>().mainTexture = mitem.info.taskReward.moneyType == 1 ? coinPic : diamondPic;
        coins.Find("val").GetComponent<UILabel>().text = mitem.info.taskReward.money.ToString();

        exps.Find("val").GetComponent<UILabel>().text = mitem.info.taskReward.exp.ToString();

        byte job = (byte)Common.Singleton<GameData>.Instance._roleInfo.job;//当前玩家的职业
        if (mitem.info.taskReward.dicItems.Count != 0)
        {
            itemCount itemC = mitem.info.taskReward.dicItems[job.ToString()];
            if (itemC.typeId == 0)
                reward.gameObject.SetActive(false);
            else
            {
                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + itemC.typeId, null, (Texture t, object _t) =>
                {
                    reward.Find("icon").GetComponent<UITexture>().mainTexture = t;
                    reward.Find("icon").GetComponent<UITexture>().MakePixelPerfect();
                    reward.Find("val").GetComponent<UILabel>().text = itemC.count.ToString();
                });
                reward.gameObject.SetActive(true);
            }
        }
        else
        {
            reward.gameObject.SetActive(false);
        }

        // Stored last, so a click that fails above leaves the previous selection as the one to
        // compare against.
        lastClick = go;
    }

    //刷新日常任务列表
    private void RefreshDailyTask(params object[] obj)
    {
        // Expects obj[0] and obj[1] to be boxed ushort values; obj[1] must unbox as ushort before
        // it is narrowed, so 65535 becomes -1.
        ushort taskId = (ushort)obj[0];
        Int16 nowVal = (Int16)(ushort)obj[1];
        TASK_DES tdes = Common.Singleton<GameData>.Instance._ldb.getDailyTaskDes(taskId);
        itemCount coinsItem = new itemCount();
        // The money entry reuses the ids of the coin and diamond icons that initRes loads; any
        // other price type leaves typeId at its default.
        if (tdes.coinsType == PRICE_TYPE.PRICE_COINS)
            coinsItem.typeId = 11097;
        else if (tdes.coinsType == PRICE_TYPE.PRICE_DIAMOND)
            coinsItem.typeId = 11098;
        coinsItem.count = (Int16)tdes.coins;
        itemCount expItem = new itemCount();
        // Exp is given the fixed type id 22222 for the pop-up list.
        expItem.typeId = 22222;
        expItem.count = (Int16)tdes.exp;
        List<itemCount> tempList = new List<itemCount>();
        tempList.Add(coinsItem);
        tempList.Add(expItem);
        if (tdes.iCount.typeId != 0)
            tempList.Add(tdes.iCount);
        if (tempList.Count > 0)
        {
            // Shows the coin, exp and optional item reward of the finished task as pop-ups.
            Common.Singleton<UI_ItemPlusMgr>.Instance.NewPlus(tempList);
        }
        for (int i = 0; i < dailyList.Count; i++)
        {
            if (taskId == dailyList[i].info.taskId)
            {
                // Only the first row with a matching id is updated, and InitData is rerun to
                // redraw it with the new count.
                dailyList[i].info.nowCount = nowVal;
                dailyList[i].InitData(dailyList[i].info);
                break;
            }
        }
        dailyRedPoint.gameObject.SetActive(CheckDailyTask());
        mainRedPoint.gameObject.SetActive(data.dicTask.Count>0);
        // Tells the global red-point system about the DailyTask marker, adding it while any main
        // task exists or any daily task reaches its target, and removing it otherwise.
        if(data.dicTask.Count > 0 || CheckDailyTask())
        {
            Common.Singleton<cmdAssign>.Instance.sendCmd(cmdAssign.CMD.redpoint_add, new object[] { new List<E_RedPointType>() { E_RedPointType.DailyTask }});
        }
        else
        {
            Common.Singleton<cmdAssign>.Instance.sendCmd(cmdAssign.CMD.redpoint_remove, new object[] { new List<E_RedPointType>() { E_RedPointType.DailyTask } });
        }
    }

    void ShowItemPlus(List<itemCount> lic)
    {

    }

    /// <summary>
    /// Walks all descendants depth-first, not t itself, and sets the font on every UILabel it
    /// finds.
    /// </summary>
    void setLabelFont(Transform t, Font font)
    {
        for (int i = 0; i < t.childCount; ++i)
        {
            UILabel tmp = t.GetChild(i).GetComponent<UILabel>();
            if (tmp != null)
            {
                tmp.trueTypeFont = font;
            }
            setLabelFont(t.GetChild(i), font);
        }
    }

    void Clear()
    {
        for (int i = 0; i < dailyList.Count; i++)
        {
            Destroy(dailyList[i].gameObject);
        }
        dailyList.Clear();

        for (int i = 0; i < mainList.Count; i++)
        {
            Destroy(mainList[i].gameObject);
        }
        mainList.Clear();
        mainDataList.Clear();
        dailyDataList.Clear();

        // Reset so that the first-card selection in the next initData is not taken for a repeat
        // click.
        lastClick = null;
    }
}
