/*
 * Shows an offer to trade diamonds for stamina, along with a live countdown to the next stamina
 * regain. Awake caches the three labels and starts the art loads, and initData stores the purchase
 * callback and calls SetData, which copies config values and GameData role info into the labels.
 * onShow subscribes cbGetFatigue to two server commands and onHide removes them, and each such
 * message reruns SetData. While stamina is below the cap and a regain time is known,
 * StrengthRecover rewrites the countdown every frame, and setType shifts the labels to fit it.
 */
using System;
using UnityEngine;
using System.Collections;
using Common;

/// <summary>
/// vip购买体力
/// </summary>
public class UI_BuyVit_Panel : _baseUi
{
    public struct BuyVitStruct
    {
        public Action Buy;
    }
    /// <summary>
    /// Holds only the Buy callback supplied through initData.
    /// </summary>
    private BuyVitStruct bvs;
    private short vit;//体力
    private int maxVit;//体力上限
    private ulong StrengthReTime;//下次回复体力时间
    private UILabel vitValue;//体力计数
    private UILabel time;//倒计时
    private UILabel canBuyValue;//剩余次数

	void Awake()
    {
        // SetData uses these cached labels, so they must be looked up here before initData runs.
        vitValue = transform.Find("VitValue").GetComponent<UILabel>();
        time = transform.Find("Time").GetComponent<UILabel>();
        canBuyValue = transform.Find("CanBuyValue").GetComponent<UILabel>();
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/team/zd_14_zbd", null, (Texture t, object go) =>
        {
            transform.Find("BG").GetComponent<UITexture>().mainTexture = t;
        });
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangs2", null, (Texture t, object go) =>
        {
            transform.Find("Frame/Head").GetComponent<UITexture>().mainTexture = t;
        });
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangx2", null, (Texture t, object go) =>
        {
            transform.Find("Frame/Foot").GetComponent<UITexture>().mainTexture = t;
        });
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas a, object go) =>
        {
            var btn = transform.Find("Btn_QR").GetComponent<UISprite>();
            btn.atlas = a;
            btn.spriteName = "button1";
            var DIcon = transform.Find("DIcon").GetComponent<UISprite>();
            DIcon.atlas = a;
            DIcon.spriteName = "diamond";
            var VIcon = transform.Find("VIcon").GetComponent<UISprite>();
            VIcon.atlas = a;
            VIcon.spriteName = "fatigue";
        });
        resLoad.Instance.loadResAsync<Texture>( "BigBg/shared/zhezhao", null, ( Texture t, object p ) => {
            this.transform.Find( "Mask" ).GetComponent< UITexture >().mainTexture = t;
        } );
    }

    public override void initData(object data)
    {
        bvs = (BuyVitStruct)data;
        SetData();
        setFont(transform);
    }

    void SetData()
    {
        transform.Find("VLab").GetComponent<UILabel>().text = GameData.Instance._ldb.getConfigInfo().buyFatigue.ToString();
        transform.Find("DLab").GetComponent<UILabel>().text = GameData.Instance._ldb.getConfigInfo().buyFatigueNeedDiamond.ToString();
        transform.Find("Lab").GetComponent<UILabel>().text = "是否花费" + GameData.Instance._ldb.getConfigInfo().buyFatigueNeedDiamond + "元宝兑换" + GameData.Instance._ldb.getConfigInfo().buyFatigue + "体力？";

        UIEventListener.Get(transform.Find("Btn_QR")).SetHande(Buy);
        UIEventListener.Get(transform.Find("Mask")).SetHande(Close);

        //vit
        this.maxVit = GameData.Instance.getSelfMaxFatigue();
        vit = GameData.Instance._roleInfo.strength;

        // A positive count shows as plain text. Zero or less drops the label effect and is
        // prefixed with a color markup string.
        if (GameData.Instance._roleInfo.strengthCanBuyCnt>0)
        {
            this.canBuyValue.text = GameData.Instance._roleInfo.strengthCanBuyCnt.ToString();
        }
        else
        {
            this.canBuyValue.effectStyle = UILabel.Effect.None;
            this.canBuyValue.text = "[C00000FF]" + GameData.Instance._roleInfo.strengthCanBuyCnt;
        }

        StrengthReTime = GameData.Instance._roleInfo.fatigueUpdateTime;
        vitValue.text = vit + "/" + maxVit;

        // At or above the cap, the countdown is stopped and cleared. Below the cap with a regain
        // time of 0, neither branch runs and the layout from the previous call stays.
        if (vit >= maxVit)
        {
            StopAllCoroutines();
            time.text = string.Empty;
            setType(false);
        }
        else if (StrengthReTime != 0)
        {
            setType(true);
            // The coroutine receives the current stamina as a snapshot. Later pushes call SetData
            // again rather than updating that value.
            StartCoroutine(StrengthRecover(StrengthReTime, vit));
        }
    }

    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        // Reports completion at once, since all art for this panel is requested in Awake.
        cb_finished(this);
    }

    public override void onHide()
    {
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_fatigue, cbGetFatigue);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_strengthAdd, cbGetFatigue);
      
    }

    public override void onShow()
    {
        // Both commands rebuild the whole panel through SetData, and they are registered only
        // while the panel is shown.
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_fatigue, cbGetFatigue);//推送体力变化
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_strengthAdd, cbGetFatigue);
    }

    public override void setSortOrder(int sortOrder)
    {
        this.transform.GetComponent<UIPanel>().sortingOrder = sortOrder;
        this.transform.GetComponent<UIPanel>().depth = sortOrder;
    }


    void Buy(GameObject go, params object[] _param)
    {
        // The remaining buy count is checked before diamonds, so a player with no buys left sees
        // that message even when diamonds are also short.
        if (GameData.Instance._roleInfo.strengthCanBuyCnt <= 0)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("兑换次数已达上限");
            return;
        }
        bool enough = GameData.Instance._roleInfo.diamond >= GameData.Instance._ldb.getConfigInfo().buyFatigueNeedDiamond ? true : false;
        if (enough)
        {
            // The panel stays open after the callback, and this method does not refresh the labels
            // itself.
            bvs.Buy();
        }
        else
        {
            // The first callback handles the confirm choice: it closes the box and opens the
            // diamond purchase panel with the account's VIP data, a hook to the VIP info panel and
            // an empty buy action. The second callback only closes the box.
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("元宝不足，是否前往充值", y =>
            {
                y.Close();
                Common.Singleton<uiMgr>.Instance.showUi<UI_BuyDiamond_panel>(uiDefine.UI_TYPE.UI_BUYDIAMOND, ui =>
                {
                    UI_BuyDiamond_panel.BuyDiamond curBd = new UI_BuyDiamond_panel.BuyDiamond()
                    {
                        curVipExp = GameData.Instance._account.vipExp,
                        curTime = GameData.Instance._account.vipEndTime,
                        showVIPInfo = () =>
                        {
                            showVipInfo();
                        },
                        buy = () =>
                        {
                        }
                    };
                    ui.initData(curBd);
                });
            }, n =>
            {
                n.Close();
            });
        }
        
    }

    void showVipInfo()
    {
        Common.Singleton<uiMgr>.Instance.showUi<UI_VipInfo_Panel>(uiDefine.UI_TYPE.UI_VIPINFO, ui =>
        {
            ui.initData(null);
        });
    }

    void Close(GameObject go, params object[] _param)
    {
        uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_BUYVIT);
    }

    /// <summary>
    /// strengths never changes inside the loop, so the loop ends only if maxVit falls to it through
    /// SetData or the coroutine is stopped. The remaining time is the config interval minus the
    /// time elapsed since retime. Example: interval 300, retime 1000 and now 1120 give 300 − 120 =
    /// 180, shown as 03:00.
    /// </summary>
    IEnumerator StrengthRecover(ulong retime, int strengths)
    {
        while(true)
        {
            if(strengths>=maxVit)
            {
                time.text = string.Empty;
                setType(false);
                break;
            }
            time.text = covTime((ulong)GameData.Instance._ldb.getConfigInfo().fatigueUpdataTime - (COM.getTimeStamp() - retime));
            yield return null;
        }
    }
    /// <summary>
    /// Keeps only the minutes and seconds within the hour. For example, 3725 seconds becomes 125
    /// after the modulo and is shown as 02:05 inside full-width brackets.
    /// </summary>
    string covTime(ulong seconds)
    {
        return "（" + (seconds % 3600ul / 60ul).ToString("00") + ":" + (seconds % 3600ul % 60ul).ToString("00") + "）";
    }
    /// <summary>
    /// The payload is ignored, because SetData rereads everything from GameData.
    /// </summary>
    void cbGetFatigue(object[] objs)
    {
        SetData();
    }
    /// <summary>
    /// true selects the layout used while the countdown is shown, and false selects the layout used
    /// once it is cleared, which moves the stamina labels over.
    /// </summary>
    void setType(bool flag)
    {
        Transform noNet = transform.Find("Vit");
        if (flag)
        {
            time.transform.localPosition = new Vector3(174, 96, 0);
            vitValue.transform.localPosition = new Vector3(76.6f, 94, 0);
            noNet.localPosition = new Vector3(-1.4f, 94, 0);
        }
        else
        {
            time.transform.localPosition = new Vector3(0, 96, 0);
            vitValue.transform.localPosition = new Vector3(176, 94, 0);
            noNet.localPosition = new Vector3(104, 94, 0);
        }
    }
}
