/*
 * Fills one activity row: it stores the activity record, loads the background and one icon per
 * reward asynchronously, and places a copy of the award template for each reward. It then switches
 * on one status child by comparing the current time of day with the start and end times parsed
 * from the record's time text. The go button hands the stored record to goBtnClick.
 */
using UnityEngine;
using System;

public class ActivityItem : MonoBehaviour
{
    public UITexture bg;

    public UILabel time_up;

    public UISprite type;

    public UILabel nameLabel;

    public UILabel time_down;

    public GameObject awardItem;

    public GameObject goBtn;


    public UISprite ingPic;

    public UISprite notOpenPic;

    public UISprite endPic;

    /// <summary>
    /// Called with the stored info when the go button is clicked; when it is left null, clicks do
    /// nothing.
    /// </summary>
    public System.Action<ldbDefine.ActivityInfo> goBtnClick;

    public ldbDefine.ActivityInfo info;

    void Awake()
    {
        UIEventListener.Get(goBtn).SetHande(GoBtnClick);
    }

    void GoBtnClick(GameObject go, object[] _params)
    {
        if (goBtnClick != null)
        {
            goBtnClick(info);
        }
    }

    public void InitData(ldbDefine.ActivityInfo _info)
    {

        info = _info;
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/activity/hd_hdk", null, (Texture t, object p) =>
        {
            bg.mainTexture = t;

        });
        time_up.text = info.time;
        time_down.text = info.time;
        nameLabel.text = info.name;
        type.spriteName = info.typePic;
        for (int i = 0; i < info.items.Count; i++)
        {
            GameObject award = (GameObject)Instantiate(awardItem);
            award.transform.parent = this.transform;
            // Rewards sit in a row 50 units apart: index 0 at x -48.1, index 1 at 1.9, index 2 at
            // 51.9.
            award.transform.localPosition = new Vector3(-48.1f + 50 * i, -18.8f, 0);
            award.transform.localScale = Vector3.one * 0.58f;
            award.SetActive(true);
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + info.items[i].typeId, null, (Texture t, object _go) =>
            {
                // award is declared inside the loop, so each callback sets the icon on its own
                // copy.
                Transform tf3 = (Transform)award.transform.Find("Icon");
                tf3.GetComponent<UITexture>().mainTexture = t;
            });

            award.transform.Find("Num").GetComponent<UILabel>().text = info.items[i].count.ToString();
        }

        // Expects text of the form start-end; only hour, minute and second are compared below, so
        // any date part is ignored.
        string[] times = info.time.Split('-');

        DateTime start = Convert.ToDateTime(times[0]);
        DateTime End = Convert.ToDateTime(times[1]);

        DateTime now = Common.COM.ConvertTimeToDateTime(Common.COM.getTimeStamp());

        TimeSpan ts2 = new TimeSpan(now.Hour, now.Minute, now.Second);
        //开始时间
        int falgstart = TimeSpan.Compare(ts2, new TimeSpan(start.Hour, start.Minute, start.Second));
        int falgend = TimeSpan.Compare(ts2, new TimeSpan(End.Hour, End.Minute, End.Second));

        // Compare yields -1, 0 or 1. With 10:00-12:00, the row is running at 11:30, ended at 12:30
        // and waiting at 9:00; exactly at the end second no branch activates anything.
        if (falgstart >= 0 && falgend < 0)
        {
            if (info.name == "答题") {
                transform.Find("Ing").gameObject.SetActive(true);
            } else {
                transform.Find("Btn").gameObject.SetActive(true);
            }
        }
        else if (falgend > 0)
        {
            transform.Find("End").gameObject.SetActive(true);
        }
        else if (falgstart < 0)
        {
            transform.Find("Wait").gameObject.SetActive(true);
        }
    }
}
