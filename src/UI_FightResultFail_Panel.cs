/*
 * Shows the result screen after a lost fight. The caller passes a ResultFail_DATA to initData,
 * which sets the title, decides whether the retry button is visible, and fills up to three damage
 * rows per camp from damageInfo. Awake must run before initData, because initData uses the button
 * and row references that Awake looks up. Both buttons only forward to the callbacks stored in
 * data, and the retry button checks stamina against the gate number first. onHide turns the rows
 * off again, so the next initData starts from hidden rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗失败结算界面: title, each fighter's damage dealt and taken, and Back / Again buttons that
/// call the callbacks fightScene hands over.
/// </summary>
public class UI_FightResultFail_Panel : _baseUi
{
    /// <summary>
    /// Built by the caller and handed to initData. The panel keeps this reference and reads the two
    /// callbacks from it when a button is clicked.
    /// </summary>
    public class ResultFail_DATA
    {
        public structDefine.MAPID mapID;
        public dataDefine.FIGHT_ROOM_TYPE gateMode;                 // 当前打的哪类关口
        public Dictionary<uint, FIGHT_SHURT> damageInfo;            // 伤害信息
        public Action cb_Back;                                      // 返回回调
        public Action cb_Again;                                     // 再來一場回調
    }

    /// <summary>
    /// The number of row objects per side in the prefab. Any fighter beyond the third in a camp
    /// gets no row.
    /// </summary>
    const int MAX_LINE = 3;

    /// <summary>
    /// Starts as an empty instance, so a click before initData finds null callbacks and does
    /// nothing instead of throwing.
    /// </summary>
    ResultFail_DATA data = new ResultFail_DATA();
    Transform Btn_Again;
    Transform[] arr_redDamage = new Transform[MAX_LINE];
    Transform[] arr_blueDamage = new Transform[MAX_LINE];

    void Awake()
    {
        Btn_Again = transform.Find("Btn_Again");
        for (int i = 0; i < MAX_LINE; i++)
        {
            // Children are numbered from 1, so i = 0 looks up R1 and B1. All three of each must
            // exist in the prefab, because later code uses these references without a null check.
            arr_redDamage[i] = transform.Find("DamageInfo/Red/R" + (i + 1));
            arr_blueDamage[i] = transform.Find("DamageInfo/Blue/B" + (i + 1));
        }
        UIEventListener.Get(transform.Find("Btn_Back")).SetHande(BackOnClick);
        UIEventListener.Get(Btn_Again).SetHande(AgainOnClick);
        setFont(transform);
    }

    public override void initData(object _data)
    {
        data = (ResultFail_DATA)_data;

        // Retry is offered for the same room types as on the win screen.
        dataDefine.FIGHT_ROOM_TYPE gm = data.gateMode;
        // The button is hidden when gateMode is GROUP, SHILIAN, ZHENYAOTA, NO_AGAIN or CHARGEDART,
        // and also at gate 7 in any mode. For example, any other mode shows it at gate 5 and hides
        // it at gate 7.
        Btn_Again.gameObject.SetActive(!(gm == dataDefine.FIGHT_ROOM_TYPE.FIGHT_TYPE_GROUP || data.mapID.gate == 7
            || gm == dataDefine.FIGHT_ROOM_TYPE.FIGHT_TYPE_SHILIAN || gm == dataDefine.FIGHT_ROOM_TYPE.FIGHT_TYPE_ZHENYAOTA
            || gm == dataDefine.FIGHT_ROOM_TYPE.FIGHT_TYPE_NO_AGAIN || gm == dataDefine.FIGHT_ROOM_TYPE.FIGHT_TYPE_CHARGEDART));

        string title;
        // SHILIAN and ZHENYAOTA get fixed titles. Every other mode shows the chapter name from the
        // local data plus the gate, so chapter "X" at gate 4 gives "X - 4".
        if (gm == dataDefine.FIGHT_ROOM_TYPE.FIGHT_TYPE_SHILIAN) title = "试炼副本";
        else if (gm == dataDefine.FIGHT_ROOM_TYPE.FIGHT_TYPE_ZHENYAOTA) title = "镇妖塔";
        else title = Common.Singleton<GameData>.Instance._ldb.getChapterDes(data.mapID.chapter).name + " - " + data.mapID.gate;
        transform.Find("Title/ChapterName").GetComponent<UILabel>().text = title;

        // red and blue count how many rows each side has used, and each count is also the index of
        // that side's next free row.
        int red = 0, blue = 0;
        if (data.damageInfo != null)
        {
            foreach (FIGHT_SHURT fs in data.damageInfo.Values)
            {
                // Fighters are placed in the order the dictionary enumerates them. Once a side has
                // three rows, further fighters of that camp are skipped, and a fighter in any camp
                // other than Red or Blue is never shown. With four red fighters, only the first
                // three enumerated appear.
                if (fs.pos.camp == FightModule.FightObjCamp.Red && red < MAX_LINE)
                    SetDamageRow(arr_redDamage[red++], fs);
                else if (fs.pos.camp == FightModule.FightObjCamp.Blue && blue < MAX_LINE)
                    SetDamageRow(arr_blueDamage[blue++], fs);
            }
        }
    }

    void SetDamageRow(Transform row, FIGHT_SHURT fs)
    {
        // The row goes in as the load's user state and is cast back inside the callback, so each
        // icon lands on its own row even though this runs in a loop. The text fields are filled
        // right away and can appear before the icon arrives.
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/head/fight_" + fs.head, row, delegate (Texture t, object r)
        {
            ((Transform)r).Find("Head/Icon").GetComponent<UITexture>().mainTexture = t;
        });
        row.Find("Name").GetComponent<UILabel>().text = fs.name;
        row.Find("Lv/Val").GetComponent<UILabel>().text = fs.lv.ToString();
        row.Find("Out/Val").GetComponent<UILabel>().text = fs.hurt.ToString();
        row.Find("Get/Val").GetComponent<UILabel>().text = fs.shurt.ToString();
        // A row is switched on only here, so a side with fewer than three fighters leaves its
        // spare rows as they were, which is hidden after onHide.
        row.gameObject.SetActive(true);
    }

    void BackOnClick(GameObject go, params object[] _params)
    {
        if (data.cb_Back != null)
            data.cb_Back();
    }

    /// <summary>
    /// Same stamina rule as the win screen: gates up to 5 cost the normal amount, 6 the small boss
    /// amount, 7 the boss amount.
    /// </summary>
    void AgainOnClick(GameObject go, params object[] _params)
    {
        int needStrength = 0;
        // A gate above 7 matches no branch and keeps needStrength at 0, so the check below always
        // passes for it.
        if (data.mapID.gate <= 5)
            needStrength = Common.Singleton<GameData>.Instance._ldb.getConfigInfo().gateNeedFatigue;
        else if (data.mapID.gate == 6)
            needStrength = Common.Singleton<GameData>.Instance._ldb.getConfigInfo().smallBossNeedFatigue;
        else if (data.mapID.gate == 7)
            needStrength = Common.Singleton<GameData>.Instance._ldb.getConfigInfo().bossNeedFatigue;

        // With too little stamina, only the message box appears and cb_Again is not called.
        // Otherwise the retry itself is left to the caller's callback.
        if (Common.Singleton<GameData>.Instance._roleInfo.strength < needStrength)
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox(dataDefine.ERROR.FATIGUE_ERROR2);
        else if (data.cb_Again != null)
            data.cb_Again();
    }

    /// <summary>
    /// There is nothing to load, so the panel reports itself ready at once.
    /// </summary>
    public override void initRes(Action<UnityEngine.Object> cb_finished) { cb_finished(this); }
    public override void onShow() { }

    /// <summary>
    /// Rows are hidden again so the next result only shows the rows it fills.
    /// </summary>
    public override void onHide()
    {
        for (int i = 0; i < MAX_LINE; i++)
        {
            arr_redDamage[i].gameObject.SetActive(false);
            arr_blueDamage[i].gameObject.SetActive(false);
        }
    }

    public override void setSortOrder(int sortOrder)
    {
        // UIPanel depth and sortingOrder get the same number, so a higher sortOrder puts this
        // panel above lower ones by both measures.
        transform.GetComponent<UIPanel>().depth = sortOrder;
        transform.GetComponent<UIPanel>().sortingOrder = sortOrder;
    }
}
