/*
 * Shows an activity's time text and activates the child named ing when the current time of day
 * lies in the start-end range parsed from that text. The start is inclusive and the end exclusive,
 * and outside the range nothing is switched.
 */
using UnityEngine;
using System;

public class ActivityPointTime : MonoBehaviour
{
    public UILabel timeLabel;

    public GameObject ingPic;
    public ldbDefine.ActivityInfo info;

    public void InitData(ldbDefine.ActivityInfo _info)
    {
        info = _info;

        timeLabel.text = info.time;

        DateTime now = Common.COM.ConvertTimeToDateTime(Common.COM.getTimeStamp());

        TimeSpan ts2 = new TimeSpan(now.Hour, now.Minute, now.Second);



        //开始结束时间
        string[] times = info.time.Split('-');

        DateTime start = Convert.ToDateTime(times[0]);
        DateTime End = Convert.ToDateTime(times[1]);

        TimeSpan s1 = new TimeSpan(start.Hour, start.Minute, start.Second);
        TimeSpan s2 = new TimeSpan(End.Hour, End.Minute, End.Second);


        //开始时间
        int falgstart = TimeSpan.Compare(ts2, s1);
        int falgend = TimeSpan.Compare(ts2, s2);

        if (falgstart >= 0 && falgend < 0)
        {
            transform.Find("ing").gameObject.SetActive(true);
        }
    }
}
