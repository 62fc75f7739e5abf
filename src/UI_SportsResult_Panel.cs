/*
 * Shows the arena result: win or loss, the score, the coins, and up to three damage rows for each
 * side. initData first finds the camp of the player's own fighter, then puts that camp's fighters
 * on the left and every other non-neutral fighter on the right. SetDamageRow fills one row and
 * marks the player's own name, and the close button only forwards to cbClose. onHide hides the
 * rows, so the next result starts from hidden rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 竞技场结算界面: win or loss, the score and coins gained, and every fighter's damage, the player's
/// own side on the left. Closing calls cbClose.
/// </summary>
public class UI_SportsResult_Panel : _baseUi
{
    public class Result_DATA
    {
        public int score;                                   // 积分
        public int coin;                                    // 金币
        public uint selfId;                                 // 自己的玩家id
        public Dictionary<uint, FIGHT_SHURT> fr;            // 伤害信息
        public bool isWin;
        public dataDefine.CAMP selfCamp;
        public Action cbClose;
    }

    const int MAX_LINE = 3;

    /// <summary>
    /// Stays an empty instance until initData, so a close click before then finds cbClose null and
    /// does nothing.
    /// </summary>
    Result_DATA data = new Result_DATA();
    Transform[] arr_self = new Transform[MAX_LINE];
    Transform[] arr_enemy = new Transform[MAX_LINE];

    void Awake()
    {
        for (int i = 0; i < MAX_LINE; i++)
        {
            // The row children are named just "1" to "3" under Self and Enemy. All six must exist
            // in the prefab, because the rows are used without a null check.
            arr_self[i] = transform.Find("DamageInfo/Self/" + (i + 1));
            arr_enemy[i] = transform.Find("DamageInfo/Enemy/" + (i + 1));
        }
        UIEventListener.Get(transform.Find("Btn_Close")).SetHande(CloseOnClick);
        setFont(transform);
    }

    public override void initData(object _data)
    {
        data = (Result_DATA)_data;
        transform.Find("Result").GetComponent<UILabel>().text = data.isWin ? "胜利" : "失败";
        transform.Find("Score/Val").GetComponent<UILabel>().text = data.score.ToString();
        transform.Find("Coin/Val").GetComponent<UILabel>().text = data.coin.ToString();

        // Positions are already turned to the viewer (deal_recv), so the own side is the camp of the player's own fighter.
        FightModule.FightObjCamp self = FightModule.FightObjCamp.Red;
        // s and e count the rows already filled on the self and enemy side, and each is also the
        // index of that side's next row.
        int s = 0, e = 0;
        if (data.fr != null)
        {
            // The first pass only finds the player's camp. Red stays as the fallback if no fighter
            // has selfId, and if several match, the last one enumerated decides.
            foreach (FIGHT_SHURT fs in data.fr.Values)
                if (fs.id == data.selfId)
                    self = fs.pos.camp;
            foreach (FIGHT_SHURT fs in data.fr.Values)
            {
                // For example, if the player's fighter is Blue, Blue fighters fill the self rows
                // and Red fighters the enemy rows, three at most on each side. Neutral fighters go
                // to neither side.
                if (fs.pos.camp == self && s < MAX_LINE)
                    SetDamageRow(arr_self[s++], fs);
                else if (fs.pos.camp != self && fs.pos.camp != FightModule.FightObjCamp.Neutral && e < MAX_LINE)
                    SetDamageRow(arr_enemy[e++], fs);
            }
        }
    }

    /// <summary>
    /// The player's own row has its name in yellow.
    /// </summary>
    void SetDamageRow(Transform row, FIGHT_SHURT fs)
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/head/fight_" + fs.head, row, delegate (Texture t, object r)
        {
            ((Transform)r).Find("Head/Icon").GetComponent<UITexture>().mainTexture = t;
        });
        UILabel name = row.Find("Name").GetComponent<UILabel>();
        name.text = fs.name;
        // The Color32 is cast to Color so both branches have one type. The color is set on every
        // call, so a reused row never keeps the yellow from an earlier result.
        name.color = fs.id == data.selfId ? (Color)new Color32(255, 255, 0, 255) : Color.white;
        row.Find("Lv/Val").GetComponent<UILabel>().text = fs.lv.ToString();
        row.Find("Out/Val").GetComponent<UILabel>().text = fs.hurt.ToString();
        row.Find("Get/Val").GetComponent<UILabel>().text = fs.shurt.ToString();
        row.gameObject.SetActive(true);
    }

    void CloseOnClick(GameObject go, params object[] _params)
    {
        if (data.cbClose != null)
            data.cbClose();
    }

    public override void initRes(Action<UnityEngine.Object> cb_finished) { cb_finished(this); }
    public override void onShow() { }

    public override void onHide()
    {
        for (int i = 0; i < MAX_LINE; i++)
        {
            arr_self[i].gameObject.SetActive(false);
            arr_enemy[i].gameObject.SetActive(false);
        }
    }

    public override void setSortOrder(int sortOrder)
    {
        transform.GetComponent<UIPanel>().depth = sortOrder;
        transform.GetComponent<UIPanel>().sortingOrder = sortOrder;
    }
}
