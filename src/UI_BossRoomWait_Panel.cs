/*
 * Shows a waiting animation while a boss fight room is pending, re-sends QueryBoss on a roughly
 * 30-second cycle, and closes itself when the server reports a scene change. The caller supplies
 * the cancel and move callbacks through BRWStruct in initData. The scene-change listener is active
 * only between onShow and onHide.
 */
using UnityEngine;
using System;

public class UI_BossRoomWait_Panel : _baseUi
{
    float totalTime;
    public struct BRWStruct
    {
        public Action CancelWait;
        public Action<uint> moveTo;
    }

    BRWStruct brws;
    /// <summary>
    /// Seconds until the next QueryBoss. It is checked and then decremented once per second, so the
    /// first query goes out on the 31st tick and the following ones every 30 ticks after that.
    /// </summary>
    int resend_time = 30;

    void Start()
    {
        UIEventListener.Get(transform.Find("Btn_CancelWait")).SetHande(CancelWaitClick);
    }

    void Update()
    {
        totalTime += Time.deltaTime;
        // Counts whole seconds; any time beyond 1 second is dropped when totalTime resets, so the
        // ticks run slightly slow.
        if (totalTime >= 1)
        {
            if (resend_time <= 0)
            {
                sendPack.QueryBoss(true);
                resend_time = 30;
            }
            resend_time--;
            totalTime = 0;
        }
    }

    public override void initData(object data)
    {
        brws = (BRWStruct)data;
    }

    void cbLeaveFightRoom(object[] cmd)
    {//nf_roleChangeSence 
        // The first command argument is passed to moveTo as a uint after the panel has closed.
        uint lastSenceId = (uint)cmd[0];
        Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_BOSSROOMWAIT);
        if (brws.moveTo != null)
            brws.moveTo(lastSenceId);
    }


    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        Common.Singleton<resLoad>.Instance.loadRes("Prefab/spine/ui/bossRoomWait/z_dddsz", (go) =>
        {
            if (go != null)
            {
                GameObject asset = GameObject.Instantiate(go) as GameObject;
                asset.name = "Ani";
                asset.transform.SetParent(base.transform);
                asset.transform.localScale = new Vector3(100, 100, 100);
                asset.transform.localPosition = new Vector3(-25, 3, 0);
                SpinePlugin plugin = asset.GetComponent<SpinePlugin>();
                // The animation renders one sorting order above the panel, and setSortOrder keeps
                // that offset if the order changes later.
                plugin.SetSortOrder(GetComponent<UIPanel>().sortingOrder + 1);
                plugin.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
                    (s) => { }, new string[] { "anim_1" }));
            }

        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, (t, p) =>
        {
            transform.Find("Mask").GetComponent<UITexture>().mainTexture = t;
        });
        // cb_finished fires without waiting for either load to finish.
        cb_finished(this);
    }

    public override void onHide()
    {
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_roleChangeSence, cbLeaveFightRoom);
    }

    public override void onShow()
    {
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_roleChangeSence, cbLeaveFightRoom);
    }

    public override void setSortOrder(int sortOrder)
    {
        this.transform.GetComponent<UIPanel>().sortingOrder = sortOrder;
        this.transform.GetComponent<UIPanel>().depth = sortOrder;
        if (transform.Find("Ani") != null)
        {
            var plugin = transform.Find("Ani").GetComponent<SpinePlugin>();
            if (plugin != null)
            {
                plugin.SetSortOrder(sortOrder + 1);
            }
        }
    }

    void CancelWaitClick(GameObject go, params object[] _param)
    {
        // Invokes the caller's cancel callback; this handler does not close the panel itself.
        brws.CancelWait();
    }
}
