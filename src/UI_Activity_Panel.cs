/*
 * Builds a daily activity schedule. For each configured activity it clones a time marker onto a
 * slider and an activity card into a content row. It then sizes a progress line so that it ends
 * where the current server time of day falls between the markers' start times. Clicking a card
 * runs gotoActivity, which checks the activity's time window and then travels, requests world boss
 * data, or shows a message. The boss reply arrives through the gd_worldBossInfo command, which is
 * registered in onShow and unregistered in onHide, and it opens the boss panel.
 */
using System;
using System.Collections.Generic;
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Vector3 = UnityEngine.Vector3;
public class UI_Activity_Panel : _baseUi
{
    /// <summary>
    /// Activity definitions from game data. Each entry yields one marker and one card in list
    /// order, and the progress line logic relies on that order rising by start time.
    /// </summary>
    List<ldbDefine.ActivityInfo> lai;
    Transform Content;

    /// <summary>
    /// Templates that initData clones once per activity; line is the progress sprite whose width
    /// marks the current time.
    /// </summary>
    ActivityPointTime pTime;
    ActivityItem activityItem;
    UISprite line;

    /// <summary>
    /// Clones created by initData, kept index-aligned with lai; pointTimeList also supplies the
    /// marker positions for the progress line.
    /// </summary>
    List<ActivityPointTime> pointTimeList = new List<ActivityPointTime>();
    List<ActivityItem> activeItemList = new List<ActivityItem>();

    /// <summary>
    /// Caches the content parent, both templates and the progress line; Awake runs before initData,
    /// so these lookups are ready when cloning starts.
    /// </summary>
    private void Awake()
    {
        Content = transform.Find("Content/Panel/Content");
        pTime = transform.Find("Content/Panel/Slider/Point").GetComponent<ActivityPointTime>();
        activityItem = transform.Find("Content/Panel/Activity").GetComponent<ActivityItem>();
        line = transform.Find("Content/Panel/Slider/line").GetComponent<UISprite>();
    }
    public override void initData(object data)
    {
        // Clearing both lists keeps them index-aligned with lai when the panel is initialised
        // again after onHide.
        pointTimeList.Clear();
        activeItemList.Clear();
        lai = Common.Singleton<GameData>.Instance._ldb.getActivitys;

        Transform tSlider = transform.Find("Content/Panel/Slider");
        // Each activity takes a 290-unit column, so with 4 activities the slider is 290*4-25 =
        // 1135 wide and the widget is 1160.
        tSlider.GetComponent<UIWidget>().width = 290 * lai.Count - 25;
        Transform tWidget = transform.Find("Content/Panel/Widget");
        tWidget.GetComponent<UIWidget>().width = 290 * lai.Count;

        for (int i = 0; i < lai.Count; i++)
        {
            ActivityPointTime apT = GameObject.Instantiate(pTime);
            apT.transform.parent = tSlider;
            // Markers sit at x = 115, 405, 695, ..., so a marker's x position also serves directly
            // as a progress line width.
            apT.transform.localPosition = new Vector3((float)115 + 290 * i, 0, 0);
            apT.transform.localScale = Vector3.one;
            apT.gameObject.SetActive(true);
            apT.InitData(lai[i]);
            pointTimeList.Add(apT);

            ActivityItem ai = GameObject.Instantiate(activityItem);
            ai.transform.parent = Content;
            // Cards step 295 units from -295, slightly wider than the 290 marker spacing, and are
            // stretched 1.1 times horizontally.
            ai.transform.localPosition = new Vector3((float)-295 + i * 295, -27, 0);
            ai.transform.localScale = new Vector3(1.1f, 1, 1);
            ai.gameObject.SetActive(true);
            ai.InitData(lai[i]);
            ai.goBtnClick = gotoActivity;
            activeItemList.Add(ai);
        }

        // The current time comes from the game timestamp, not the device clock; only its time of
        // day is compared below, so the schedule repeats every day.
        DateTime now = Convert.ToDateTime(Common.COM.ConvertTimeToDateTime(Common.COM.getTimeStamp()));
        TimeSpan nowTimeSpan = new TimeSpan(now.Hour, now.Minute, now.Second);
        // Scanning from the last marker backwards means the first hit is the latest activity whose
        // start time of day is not after now.
        for (int i = pointTimeList.Count - 1; i >= 0; i--)
        {
            // info.time is split on '-' as start-end; only the start part is used to position the
            // line.
            string[] timeStr = pointTimeList[i].info.time.Split('-');

            DateTime curPointStrTime = Convert.ToDateTime(timeStr[0]);
            TimeSpan curPointTimeSpan = new TimeSpan(curPointStrTime.Hour, curPointStrTime.Minute, curPointStrTime.Second);

            int isNowLarge = TimeSpan.Compare(nowTimeSpan, curPointTimeSpan);
            if (isNowLarge >= 0)//直线当前开始
            {
                if (i == pointTimeList.Count - 1)
                {
                    // Once the last activity has started, the line stops exactly at the last
                    // marker.
                    line.width = (int)pointTimeList[i].transform.localPosition.x;
                    return;
                }
                string[] timeStr2 = pointTimeList[i + 1].info.time.Split('-');
                DateTime nextPointStrTime = Convert.ToDateTime(timeStr2[0]);

                // Interpolates between this marker and the next: at 12:30, between starts at 12:00
                // (x=405) and 13:00 (x=695), 1800/3600*290 = 145, so the width becomes 550.
                double lerpTime = (nextPointStrTime - curPointStrTime).TotalSeconds;
                double curLerpTime = (now - curPointStrTime).TotalSeconds;
                float pixDis = (int)(pointTimeList[i + 1].transform.localPosition.x - pointTimeList[i].transform.localPosition.x);
                line.width = (int)pointTimeList[i].transform.localPosition.x + (int)(curLerpTime / lerpTime * pixDis);

                return;
            }
        }

        // Before the day's first start, the line grows from midnight: at 06:00, with the first
        // start at 12:00 and its marker at x=115, the width is 21600/43200*115 = 57 after
        // truncation. This step needs at least one activity, because pointTimeList[0] is indexed
        // directly.
        string[] strTime = pointTimeList[0].info.time.Split('-');
        DateTime nextStrTime = Convert.ToDateTime(strTime[0]);
        TimeSpan nextTimeSpan = new TimeSpan(nextStrTime.Hour, nextStrTime.Minute, nextStrTime.Second);
        double lerpT = nextTimeSpan.TotalSeconds;
        float disX = pointTimeList[0].transform.localPosition.x;
        line.width = (int)(nowTimeSpan.TotalSeconds / lerpT * disX);
    }

    public override void initRes(Action<Object> cb_finished)
    {
        // The method starts every frame texture and atlas load and then calls cb_finished at once,
        // so each texture appears whenever its own load completes.
        Transform _Fram = transform.Find("Fram");

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/activity/hd_dadi", null, (t, go) =>
        {
            _Fram.Find("BG").GetComponent<UITexture>().mainTexture = t;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangs1", null, (t, go) =>
        {
            _Fram.Find("Head").GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangx1", null, (t, go) =>
        {
            _Fram.Find("Foot").GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/titleb", null, (t, go) =>
        {
            _Fram.Find("Title").GetComponent<UITexture>().mainTexture = t;
        });

        // The close sprite gets its click handler only after the shared atlas has loaded.
        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (_a, go) =>
        {
            UISprite close = _Fram.Find("Close").GetComponent<UISprite>();
            close.atlas = _a;
            close.spriteName = "close1";
            UIEventListener.Get(close.transform).SetHande(Close);
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, (t, p) =>
        {
            _Fram.Find("Mask").GetComponent<UITexture>().mainTexture = t;
        });

        cb_finished(this);
    }

    public override void onHide()
    {
        // Destroys every card under Content and every marker. Unity defers Destroy to the end of
        // the frame, so childCount stays stable while this loop runs.
        for (int i = 0; i < Content.childCount; i++)
        {
            GameObject.Destroy(Content.GetChild(i).gameObject);
        }
        for (int i = 0; i < pointTimeList.Count; i++)
        {
            GameObject.Destroy(pointTimeList[i].gameObject);
        }
        pointTimeList.Clear();

        // Unregistering here pairs with the Register call in onShow, so boss info replies no
        // longer reach this panel while it is hidden.
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.gd_worldBossInfo, cbWorldBossInfo);
    }

    public override void onShow()
    {
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.gd_worldBossInfo, cbWorldBossInfo);
    }

    public override void setSortOrder(int sortOrder)
    {
        UIPanel pne = transform.GetComponent<UIPanel>();
        pne.sortingOrder = sortOrder;
        pne.depth = sortOrder;
        // The inner panel shares the sorting order but draws one depth above the outer panel.
        UIPanel pne2 = transform.Find("Content/Panel").GetComponent<UIPanel>();
        pne2.sortingOrder = sortOrder;
        pne2.depth = sortOrder + 1;
    }

    void Close(GameObject go, params object[] param)
    {
        // The signature matches the SetHande handler; the arguments are unused, so gotoActivity
        // passes null.
        Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_ACTIVITY);
    }

    void gotoActivity(ldbDefine.ActivityInfo info)
    {
        // As with the progress line, only time of day is compared, so the window from start
        // (inclusive) to end (exclusive) recurs daily. At exactly the end time, none of the
        // branches below runs, so no message is shown.
        string[] timeStr = info.time.Split('-');
        DateTime startTime = Convert.ToDateTime(timeStr[0]);
        DateTime endTime = Convert.ToDateTime(timeStr[1]);

        DateTime now = Convert.ToDateTime(Common.COM.ConvertTimeToDateTime(Common.COM.getTimeStamp()));
        TimeSpan nowTimeSpan = new TimeSpan(now.Hour, now.Minute, now.Second);
        int isNowLarge = TimeSpan.Compare(nowTimeSpan, new TimeSpan(startTime.Hour, startTime.Minute, startTime.Second));
        int isNowLarge2 = TimeSpan.Compare(nowTimeSpan, new TimeSpan(endTime.Hour, endTime.Minute, endTime.Second));
        string name = info.name;
        if (isNowLarge >= 0 &&
            isNowLarge2 < 0)
        {
            // Dispatch uses the activity's display name, so a name in the activity data must match
            // one of these labels exactly; an unmatched name does nothing.
            switch (name)
            {
                case "Boss战":
                    {
                        gotoBoss();
                        break;
                    }
                case "答题":
                    {
                        //答题
                        Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("自己去答题");
                        break;
                    }
                case "押镖":
                case "劫镖":
                    {
                        // Travel requires a current main task id of at least 10101; otherwise a
                        // message is shown and the panel stays open.
                        if (Common.Singleton<GameData>.Instance._roleInfo.taskMgr.GetCurMainTaskId() < 10101)
                        {
                            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("您现在还不能去黎武城");
                            return;
                        }
                        ObjPosInfo posInfo = new ObjPosInfo();
                        structDefine.MAPID mapID = new structDefine.MAPID();
                        mapID.chapter = 102;
                        posInfo.mapId = mapID;
                        posInfo.id = 20515;
                        // Auto-moves to a fixed map chapter and object id, then closes the panel.
                        MoveMgr.AutoMove(posInfo);
                        Close(null);
                        break;
                    }
                case "PK":
                    {
                        //切磋
                        if (Common.Singleton<GameData>.Instance._roleInfo.taskMgr.GetCurMainTaskId() < 10101)
                        {
                            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("您现在还不能去黎武城");
                            return;
                        }
                        ObjPosInfo posInfo = new ObjPosInfo();
                        structDefine.MAPID mapID = new structDefine.MAPID();
                        mapID.chapter = 101;
                        posInfo.mapId = mapID;
                        posInfo.id = 20604;
                        MoveMgr.AutoMove(posInfo);
                        Close(null);
                        break;
                    }
                default:
                    break;
            }
        }
        else if (isNowLarge2 > 0)
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("活动结束了");
        }
        else if (isNowLarge < 0) 
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("活动还没开始");
        }
    }
    void gotoBoss()
    {
        // The weekday check uses the device's local clock, unlike the game timestamp used for
        // activity windows; on weekdays the request's reply is handled by cbWorldBossInfo.
        string nowDay = System.DateTime.Now.DayOfWeek.ToString();
        switch (nowDay)
        {
            case "Sunday":
                {
                    Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("活动只在工作日开放");
                    break;
                }
            case "Saturday":
                {
                    Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("活动只在工作日开放");
                    break;
                }
            default:
                {
                    sendPack.GetWorldBossInfo(true);
                    break;
                }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
           gotoBoss();
        }
    }

    void cbWorldBossInfo(object[] objs)
    {//ui_boss
        structDefine.worldBossInfo r = Common.Singleton<GameData>.Instance._roleInfo.worldBossInfo;
        // Handles the reply to GetWorldBossInfo by opening the boss panel and initialising it with
        // null data.
        Common.Singleton<uiMgr>.Instance.showUi<UI_Boss_Panel>(uiDefine.UI_TYPE.UI_BOSS, (_baseUi ui) =>
        {
            ui.initData(null);
        });
    }
}
