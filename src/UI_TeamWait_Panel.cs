/*
 * Shows a team waiting room with up to three member slots, a ready mark for each member, a start
 * button for the captain and a 30-second countdown. Awake caches the child transforms, Start loads
 * the background textures and fonts, and initData fills the slots from a TeamWait_DATA and starts
 * the countdown. While the panel is shown, join and room-info commands update the ready marks
 * through cb_JoinGate and cb_RoomInfo. onHide resets the slots and unregisters those handlers.
 * Start and exit actions arrive as callbacks, so the panel itself only reports these two events.
 */
using UnityEngine;
using System;
using Common;
using System.Collections;
using System.Collections.Generic;

public class UI_TeamWait_Panel : _baseUi
{
    private UIPanel mainPanel;
    private Transform TopBg;
    private Transform MidBg;
    private Transform BottomBg;
    private Transform Title;
    private Transform btn_Start;
    private Transform btn_Close;
    private Transform time;
    private Vector3 timePos;
    /// <summary>
    /// Slot transforms found by index under Members; every loop over data.members indexes into this
    /// array, so a member list longer than MAX_MEMBER would run past its end.
    /// </summary>
    private Transform[] arr_Members = new Transform[MAX_MEMBER];

    /// <summary>
    /// Countdown start value, also written back to the label by onHide so a reopened panel starts
    /// by showing 30.
    /// </summary>
    private int second = 30;
    private const int MAX_MEMBER = 3;

    private Action func_Start;
    private Action func_Exit;

    private TeamWait_DATA data = new TeamWait_DATA();

    public class MemberInfos
    {
        public uint id;
        public ushort typeId;
        public string name;
        public bool isEmployer;
    }

    public struct TeamWait_DATA
    {
        public bool isCaptain;
        public uint selfId;
        public List<MemberInfos> members;
        public Action cb_Start;
        public Action cb_Exit;
        public Action cb_getReadyMembers;
    }

    private void Awake()
    {
        mainPanel = transform.GetComponent<UIPanel>();
        TopBg = transform.Find("Bg/TopBg");
        MidBg = transform.Find("Bg/MidBg");
        BottomBg = transform.Find("Bg/BottomBg");
        Title = transform.Find("Title");
        btn_Start = transform.Find("Btn_Start");
        btn_Close = transform.Find("Btn_Close");
        time = transform.Find("Time");
        // Saved so the captain layout can restore the label after a non-captain layout has moved
        // it.
        timePos = time.localPosition;
        for (int i = 0; i < MAX_MEMBER; i++)
        {
            arr_Members[i] = transform.Find("Members/" + i);
        }
        UIEventListener.Get(btn_Close).SetHande(exit_Click);
    }

    // Use this for initialization
    void Start()
    {
        initUI();
    }

    IEnumerator countDown(float _second)
    {
        while (true)
        {
            // Checked before each wait: starting from 30, the label reads 0 after thirty
            // one-second waits, and the exit callback runs on the next pass.
            if (_second <= 0)
            {
                StopCoroutine("countDown");
                if (func_Exit != null)
                    func_Exit();
            }
            yield return new WaitForSeconds(1f);
            _second -= 1;
            time.GetComponent<UILabel>().text = _second.ToString();
        }
    }
    void initUI()
    {
          resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangs2", null, (Texture t, object i) =>
        {
            TopBg.GetComponent<UITexture>().mainTexture = t;
        });
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/team/zd_14_zbd", null, (Texture t, object i) =>
        {
            MidBg.GetComponent<UITexture>().mainTexture = t;
        });
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangx2", null, (Texture t, object i) =>
        {
            BottomBg.GetComponent<UITexture>().mainTexture = t;
        });
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/titles", null, (Texture t, object i) =>
        {
            Title.Find("Bg").GetComponent<UITexture>().mainTexture = t;
        });

        resLoad.Instance.loadResAsync<Texture>("Icon/item/itemkuang1", null, (Texture t, object i) =>
        {
            for (int j = 0; j < MAX_MEMBER; j++)
            {
                arr_Members[j].Find("Head/Bg").GetComponent<UITexture>().mainTexture = t;
            }
        });

        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas _atlas, object n) =>
        {
            btn_Close.GetComponent<UISprite>().atlas = _atlas;
        });

        for (int i = 0; i < MAX_MEMBER; i++)
        {
            arr_Members[i].Find("Name").GetComponent<UILabel>().trueTypeFont = GameData.Instance._font2;
        }
        time.GetComponent<UILabel>().trueTypeFont = GameData.Instance._font2;
    }

    public override void initData(object _data)
    {
        data = (TeamWait_DATA)_data;
        func_Start = data.cb_Start;
        func_Exit = data.cb_Exit;
        for (int i = 0; i < data.members.Count; i++)
        {
            // An id of 0 marks an empty slot, which keeps the blank icon and name left by onHide.
            if (data.members[i].id != 0)
            {
                // The slot index goes in as the load's user object and comes back as n, so the
                // callback fills the right slot even though the loop has moved on by the time the
                // texture arrives.
                resLoad.Instance.loadResAsync<Texture>("Icon/head/" + "fight_" + data.members[i].typeId, i, (Texture t, object n) =>
                {
                    arr_Members[(int)n].Find("Head").GetComponent<UITexture>().mainTexture = t;
                });
                arr_Members[i].Find("Name").GetComponent<UILabel>().text = data.members[i].name;
            }
            // Employer members are shown as ready at once, with no join message needed.
            if (data.members[i].isEmployer)
            {
                arr_Members[i].GetComponent<UISprite>().spriteName = "zd_17_rw";
                arr_Members[i].Find("IsReady").gameObject.SetActive(true);
            }
        }
        if (data.isCaptain)
        {
            UIEventListener.Get(btn_Start).SetHande(this.start_Click);
            btn_Start.gameObject.SetActive(true);
            this.time.localPosition = timePos;
        }
        else
        {
            btn_Start.gameObject.SetActive(false);
            // Without the start button, the time label moves to a fixed spot; timePos puts it back
            // for a captain.
            this.time.localPosition = new Vector3(0, -109, 0);
        }
        StartCoroutine("countDown", second);
        // Called after the slots hold member ids, which later ready updates are matched against.
        if (data.cb_getReadyMembers != null)
            data.cb_getReadyMembers.Invoke();
    }

    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        // There are no extra resources to wait for, so the panel reports itself ready at once.
        cb_finished(this);
    }

    void start_Click(GameObject go, params object[] _params)
    {
        Debug.Log("开始战斗");
        if (func_Start != null)
            func_Start();
    }

    void exit_Click(GameObject go, params object[] _params)
    {
        if (func_Exit != null)
            func_Exit();
        // The countdown path only calls func_Exit; this button also closes the panel itself.
        uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_TEAMWAIT);
    }

    void cb_JoinGate(params object[] _params)
    {
        // Expects params to hold a bool join flag and then a uint member id; other types fail the
        // casts.
        bool _isjoin = (bool)_params[0];
        uint _id = (uint)_params[1];

        Debug.Log("isjoin: " + _isjoin + "   id: " + _id);

        if (_isjoin)
        {
            for (int i = 0; i < data.members.Count; i++)
            {
                if (_id == data.members[i].id)
                {
                    arr_Members[i].GetComponent<UISprite>().spriteName = "zd_17_rw";
                    arr_Members[i].Find("IsReady").gameObject.SetActive(true);
                }
            }
        }
        else
        {
            // A leaving id that is the viewer's own, or the first slot's, closes the whole panel
            // instead of updating a slot.
            if (_id == data.selfId || _id == data.members[0].id)
            {
                //演员或者自己离开就该关闭界面
                uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_TEAMWAIT);
            }
            else
            {
                for (int i = 0; i < data.members.Count; i++)
                {
                    // Only members whose ready tick is visible are reset; activeInHierarchy needs
                    // IsReady to be active as well as Gou.
                    if (_id == data.members[i].id && arr_Members[i].Find("IsReady/Gou").gameObject.activeInHierarchy)
                    {
                        arr_Members[i].GetComponent<UISprite>().spriteName = "zd_16_rw";
                        arr_Members[i].Find("IsReady").gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    void cb_RoomInfo(params object[] _params)
    {
        List<uint> list = (List<uint>)_params[0];
        // Each listed id is a member who is already ready; ids not in data.members are ignored,
        // and a duplicate just sets the same mark again.
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < data.members.Count; j++)
            {
                if (list[i] == data.members[j].id)//这些人已准备好了，给他们标志
                {
                    arr_Members[j].GetComponent<UISprite>().spriteName = "zd_17_rw";
                    arr_Members[j].Find("IsReady").gameObject.SetActive(true);
                }
            }
        }
    }

    public override void onHide()
    {
        // Returns the label and every slot to the empty state, so the next initData starts from
        // blank, unready slots.
        time.GetComponent<UILabel>().text = second.ToString();
        for (int i = 0; i < MAX_MEMBER; i++)
        {
            arr_Members[i].GetComponent<UISprite>().spriteName = "zd_16_rw";
            arr_Members[i].Find("Head").GetComponent<UITexture>().mainTexture = null;
            arr_Members[i].Find("Name").GetComponent<UILabel>().text = string.Empty;
            arr_Members[i].Find("IsReady").gameObject.SetActive(false);
        }
        // Pairs with the registrations in onShow, so join and room messages only reach the panel
        // while it is shown.
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.nf_joinGate, cb_JoinGate);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_roomInfo, cb_RoomInfo);
    }

    public override void onShow()
    {
        cmdAssign.Instance.Register(cmdAssign.CMD.fc_roomInfo, cb_RoomInfo);
        cmdAssign.Instance.Register(cmdAssign.CMD.nf_joinGate, cb_JoinGate);
    }

    public override void setSortOrder(int sortOrder)
    {
        // The depth sits one above sortOrder; for example, 5 gives depth 6 and sorting order 5.
        this.mainPanel.depth = sortOrder + 1;
        this.mainPanel.sortingOrder = sortOrder;
    }
}
