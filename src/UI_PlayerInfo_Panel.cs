/*
 * Popup describing another player: initData shows the name, VIP level, online state, job, level,
 * fight value as digit sprites and a role model, and picks the buttons by whether the player is a
 * friend. Each button passes the player's id to a callback from the playerData given by the
 * caller. onHide hides the buttons and destroys the digits and model, so the next initData starts
 * from a clean layout.
 */
using UnityEngine;
using System;
using Common;
using dataDefine;
using structDefine;

public class UI_PlayerInfo_Panel : _baseUi
{
    /// <summary>
    /// Input for initData: the player shown, friend status, and callbacks that receive the player's
    /// id.
    /// </summary>
    public struct playerData
    {
        public playerInfo p;
        public bool isFriend;
        public Action<UInt32> AddFriend;
        public Action<UInt32> DelFriend;
        public Action<UInt32> sl;
        public Action<UInt32> yj;

    }
    private playerData pd;
    public override void initData(object data)
    {
        pd = (playerData)data;
        // Friends get Btn_SHY, which asks before calling DelFriend, and an active Btn_yj; others
        // get Btn_JHY for AddFriend and a Btn_yj that is shown but cannot be clicked because its
        // collider is off.
        if (pd.isFriend)
        {
            transform.Find("Left/Btn_SHY").gameObject.SetActive(true);
            UIEventListener.Get(transform.Find("Left/Btn_SHY")).SetHande(DelFriend);
            transform.Find("Right/Btn_yj").GetComponent<UISprite>().spriteName = "wjxx_0008_yj";
            transform.Find("Right/Btn_yj").GetComponent<BoxCollider>().enabled = true;
            UIEventListener.Get(transform.Find("Right/Btn_yj")).SetHande(YJOnClick);
        }
        else {
            transform.Find("Left/Btn_JHY").gameObject.SetActive(true);
            UIEventListener.Get(transform.Find("Left/Btn_JHY")).SetHande(AddFriend);
            transform.Find("Right/Btn_yj").GetComponent<UISprite>().spriteName = "wjxx_0007_yj";
            transform.Find("Right/Btn_yj").GetComponent<BoxCollider>().enabled = false;
        }
        transform.Find("Right/Btn_yj").gameObject.SetActive(true);
        transform.Find("Left/Name").GetComponent<UILabel>().text = pd.p.name;
        transform.Find("Left/Vip/Lab").GetComponent<UISprite>().spriteName = "zjm_sz_" + pd.p.vipLv;
        // The offline time text appears only for offline players; onHide hides it again.
        if (pd.p.isOnLine)
        {
            transform.Find("Left/State").GetComponent<UISprite>().spriteName = "wjxx_0000_zx";
        }
        else
        {
            transform.Find("Left/State").GetComponent<UISprite>().spriteName = "wjxx_0001_lx";
            string strTime = COM.offLineTime(pd.p.offLineTime);
            transform.Find("Left/OffLineDes").GetComponent<UILabel>().text = strTime;
            transform.Find("Left/OffLineDes").gameObject.SetActive(true);
        }
        string str = string.Empty;
        // A job outside these four leaves the job sprite name empty.
        switch (pd.p.job)
        {
            case JOB.JOB_JJ:
                str = "job11";
                break;
            case JOB.JOB_FY:
                str = "job22";
                break;
            case JOB.JOB_SR:
                str = "job33";
                break;
            case JOB.JOB_YH:
                str = "job44";
                break;
        }
        transform.Find("Left/Job").GetComponent<UISprite>().spriteName = str;
        transform.Find("Left/Lv/Lab").GetComponent<UILabel>().text = pd.p.lv.ToString();
        var Power = transform.Find("Left/Power");
        var PowerLab = transform.Find("Left/PowerLab");
        // One digit sprite per decimal digit of the fight value, cloned from PowerLab under Power
        // and spaced 25 apart; 4096 gives jjc_4, jjc_0, jjc_9, jjc_6 at x 0, 25, 50, 75.
        for (int i = 0; i < pd.p.fightVal.ToString().Length; i++)
        {
            GameObject item = NGUITools.AddChild(Power.gameObject, PowerLab.gameObject);
            item.transform.GetComponent<UISprite>().spriteName = "jjc_" + pd.p.fightVal.ToString()[i];
            item.SetActive(true);
            item.transform.localPosition = new Vector3(i * 25, 0);
        }
        // The model is built asynchronously; when ready it goes under Left/Pos at scale 100, one
        // sorting order above this panel so it draws over the panel's widgets, on layer 5, Unity's
        // UI layer.
        new createObject().createRole(GameData.Instance.JobToTypeId(pd.p.job), pd.p.fashion, pd.p.id, (x) =>
        {
            x.parent.transform.SetParent( this.transform.Find("Left/Pos"));
            x.parent.transform.localPosition = Vector3.zero;
            x.parent.transform.localScale = new Vector3(100, 100, 100);
            x.sp.SetSkin(pd.p.weapon.ToString());
            x.sp.SetSortOrder (this.transform.GetComponent<UIPanel>().sortingOrder + 1);
            x.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string name) => { }, "idle"));
            x.sp.gameObject.layer = 5;
            x.sp.SetSkin(pd.p.weapon.ToString());
            x.sp.setWeaponEffect((byte)pd.p.wLight);
        });
        transform.Find("Right/ID/Lab").GetComponent<UILabel>().text = pd.p.id.ToString();
        transform.Find("Right/Rank/Lab").GetComponent<UILabel>().text = pd.p.curScore.ToString();
        transform.Find("Right/TopRank/Lab").GetComponent<UILabel>().text = pd.p.maxScore.ToString();
        // Guild and the three craft levels always show fixed text, not data from the player.
        transform.Find("Right/Guild/Lab").GetComponent<UILabel>().text = "未加入";
        transform.Find("Right/Makes/zbzz/Lab").GetComponent<UILabel>().text = "0级";
        transform.Find("Right/Makes/wqdz/Lab").GetComponent<UILabel>().text = "0级";
        transform.Find("Right/Makes/ly/Lab").GetComponent<UILabel>().text = "0级";
        transform.Find("Right/Btn_sl").gameObject.SetActive(true);
        UIEventListener.Get(transform.Find("Right/Btn_sl")).SetHande(SLOnClick);
    }
    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        setFont(transform);
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/playerInfo/wjxx_0009_wjxd",
        null, (t, go) =>
        {
            transform.Find("BG").GetComponent<UITexture>().mainTexture = t;
        });
        // cb_finished runs once the shared atlas is applied; the background texture may still be
        // loading.
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (a, go) =>
        {
            var b = transform.Find("Btn_Close").GetComponent<UISprite>();
            b.atlas = a;
            b.spriteName = "close1";
            transform.Find("Left/Job").GetComponent<UISprite>().atlas = a;
            transform.Find("Left/PowerLab").GetComponent<UISprite>().atlas = a;
            transform.Find("Left/Lv").GetComponent<UISprite>().atlas = a;
            transform.Find("Left/Lv").GetComponent<UISprite>().spriteName = "js__0006_sxLv.";
            //loading finished
            cb_finished(this);
        });
    }
    /// <summary>
    /// Resets the panel for the next initData: both friend buttons are hidden so only the right one
    /// reappears, and the generated children are destroyed.
    /// </summary>
    public override void onHide()
    {
        transform.Find("Left/Btn_JHY").gameObject.SetActive(false);
        transform.Find("Left/Btn_SHY").gameObject.SetActive(false);
        transform.Find("Right/Btn_sl").gameObject.SetActive(false);
        transform.Find("Right/Btn_yj").gameObject.SetActive(false);
        transform.Find("Left/OffLineDes").gameObject.SetActive(false);
        // Destroy takes effect at frame end, so childCount stays the same during the loop and
        // every child is visited.
        for (int i = 0; i < transform.Find("Left/Power").childCount; i++)
            Destroy(transform.Find("Left/Power").GetChild(i).gameObject);
        for (int i = 0; i < transform.Find("Left/Pos").childCount; i++)
            Destroy(transform.Find("Left/Pos").GetChild(i).gameObject);
    }
    public override void onShow()
    {
        UIEventListener.Get(transform.Find("Btn_Close")).SetHande(CloseUI);
    }
    public override void setSortOrder(int sortOrder)
    {
        transform.GetComponent<UIPanel>().sortingOrder = sortOrder;
        transform.GetComponent<UIPanel>().depth = sortOrder;
    }
    private void CloseUI(GameObject go, params object[] _param)
    {
        // Closes this panel through the UI manager by its type.
        uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_PLAYERINFO);
    }

    private void AddFriend(GameObject go, params object[] _param)
    {
        if (pd.AddFriend != null)
        {
            pd.AddFriend(pd.p.id);
        }
    }

    private void DelFriend(GameObject go, params object[] _param)
    {
        // The delete callback runs only after confirmation; the box closes either way.
        DDOLSingleton<UI_MsgBox>.Instance.NewBox("确认删除好友吗？", (UI_MsgBox x) =>
        {
            if (pd.DelFriend != null)
            {
                pd.DelFriend(pd.p.id);
            }
            x.Close();
        }, (UI_MsgBox x) =>
        {
            x.Close();
        });
    }

    /// <summary>
    /// These forward the player's id to the matching callback and do nothing when it is null.
    /// </summary>
    private void SLOnClick(GameObject go, params object[] _param)
    {
        if (pd.sl != null) pd.sl(pd.p.id);
    }

    private void YJOnClick(GameObject go, params object[] _param)
    {
        if (pd.yj != null) pd.yj(pd.p.id);
    }
}
