/*
 * Runs the team window in three modes. A player without a team browses paged lists of online and
 * offline teams. A team member sees the member panel. A leader also gets the applicant and hire
 * panels. Every user action goes out through the public Action fields the owner assigns, and
 * server data comes back in through InitData, ShowTeam, ApplyJoin, DeleteApplyItem and
 * CreateEmployItem. Team paging is held in onLineIndex and offLineIndex: each non-empty ShowTeam
 * page increments one, and when that list's SpringPanel settles, the next page is requested.
 * InitData must run before anything that reads playerDic or calls GetTeamIteminfoListFunc, because
 * both start as null.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using structDefine;
using dataDefine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class TeamListPanel : MonoBehaviour
{
    //加载资源后，设置背景图片
    public UITexture bg;
    public UITexture shareBg;

    //左侧标题按钮
    public GameObject leaderOnlineBtn;          //队长在线标题按钮
    public GameObject leaderOnlinePanel;        //队长在线的Panel
    public Transform leaderOnLineContent;       //队长在线Item的parent
    public GameObject offLineBtn;               //队长离线标题按钮
    public GameObject offLinePanel;             //队长离线的Panel
    public Transform offLineContent;            //队长离线Item的parent
    public GameObject memberBtn;                //成员标题按钮
    public GameObject memberPanel;              //成员界面
    public GameObject applyBtn;                 //队长可用，申请标题按钮
    public GameObject applyPanel;               //应征界面
    public GameObject applyItemParent;          //应征itemparent
    public GameObject employBtn;                //队长可用，雇佣
    public GameObject employPanel;              //雇佣界面

    //Prefabs
    public TeamItem teamItem;                   //队伍itemprefab
    public MemberItem memberItem;               //队员itemprefab
    public ApplyItem applyItem;                 //应征itemprefab
    public EmployItem employItem;               //雇佣itemprefab

    //右侧按钮
    public GameObject CreateLeaveBtn;           //有队伍显示离队按钮，没队伍显示创建按钮
    public GameObject ClearAllApplyBtn;         //队长可用，清空应征列表
    public GameObject BuzhenBtn;                //跳转到布阵界面的按钮

    //玩家输入调整
    public GameObject jjBoxCollider;
    public GameObject yhBoxCollider;
    public GameObject fyBoxCollider;
    public GameObject srBoxCollider;

    /// <summary>
    /// Selection markers for the four hire jobs. Only the one at the clicked index is shown, and
    /// the other three are hidden.
    /// </summary>
    public UISprite jjPic;
    public UISprite yhPic;
    public UISprite fyPic;
    public UISprite srPic;

    //小红点
    public UISprite redPoint;

    //左侧队伍列表
    private List<TeamItem> onlineList = new List<TeamItem>();        //目前的在线队伍列表
    private List<TeamItem> offLineList = new List<TeamItem>();       //目前的离线队伍列表

    //有队伍了的时候显示
    private Dictionary<byte, MemberItem> memberItemDic = new Dictionary<byte, MemberItem>();

    //有队伍了，并且是队长的时候
    private List<ApplyItem> applyList = new List<ApplyItem>();                       //应征列表

    /// <summary>
    /// Pool of exactly four hire entries. The first CreateEmployItem call creates them, and later
    /// calls reuse them.
    /// </summary>
    private List<EmployItem> eItemList = new List<EmployItem>();

    private List<GameObject> employBoxColliderList = new List<GameObject>();
    private List<UISprite> picList = new List<UISprite>();
    /// <summary>
    /// Index i here belongs to the collider and picture at index i in the two lists above.
    /// EmployBtnClick depends on this to turn a click into a job.
    /// </summary>
    private List<JOB> jobList = new List<JOB>() { JOB.JOB_JJ, JOB.JOB_YH, JOB.JOB_FY, JOB.JOB_SR };
    //创建/离开队伍
    public Action CreateTeamFunc;
    public Action LeaveTeamFunc;

    //申请加入
    public Action<uint> ApplyJionFunc;

    //接受加入
    public Action<uint> AgreeJionFunc;

    //清空所有的应征请求
    public Action<List<uint>> ClearAllApplyFunc;

    //跳转到布阵界面
    public Action BuzhenFunc;

    //发送雇佣请求
    public Action<JOB> RequestEmploy;
    /// <summary>
    /// Each EmployItem copies this delegate once, when the pool is created. Assigning this field
    /// later does not reach items that already exist.
    /// </summary>
    public Action<uint> EmployTheOne;

    void Awake(){
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/team/zd_0000_dwd", null, (Texture t, object p) =>
        {
            // The three loads finish asynchronously, so the background and the red dot atlas stay
            // empty until their callbacks run.
            bg.mainTexture = t;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/team/zd_37_dk", null, (Texture t, object p) =>
        {
            shareBg.mainTexture = t;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas atlas, object p) =>
        {
            redPoint.atlas = atlas;
        });

        //滑动结束回调
        leaderOnlinePanel.AddComponent<SpringPanel>().onFinished = RequriedOnLineTeamInfo;
        // The SpringPanel is disabled at once so it does not animate by itself. When a spring on
        // this panel finishes, onFinished requests the next page of this list.
        leaderOnlinePanel.GetComponent<SpringPanel>().enabled = false;
        offLinePanel.AddComponent<SpringPanel>().onFinished = RequriedOffLineTeamInfo;
        offLinePanel.GetComponent<SpringPanel>().enabled = false;

        // The order here must match picList and jobList, because EmployBtnClick uses one index for
        // all three lists.
        employBoxColliderList.Add(jjBoxCollider);
        employBoxColliderList.Add(yhBoxCollider);
        employBoxColliderList.Add(fyBoxCollider);
        employBoxColliderList.Add(srBoxCollider);

        picList.Add(jjPic);
        picList.Add(yhPic);
        picList.Add(fyPic);
        picList.Add(srPic);

        //左侧标题按钮
        UIEventListener.Get(leaderOnlineBtn).SetHande(OnlineBtnClick);
        UIEventListener.Get(offLineBtn).SetHande(offLineBtnClick);
        UIEventListener.Get(memberBtn).SetHande(MemberBtnClick);
        UIEventListener.Get(applyBtn).SetHande(ApplyBtnClick);

        //右侧按钮
        UIEventListener.Get(CreateLeaveBtn).SetHande(CreateLeaveBtnClick);
        UIEventListener.Get(ClearAllApplyBtn).SetHande(ClearAllApplyBtnClick);

        UIEventListener.Get(employBtn).SetHande(HelpBtnClick);

        UIEventListener.Get(BuzhenBtn).SetHande(BuzhenBtnClick);


        UIEventListener.Get(jjBoxCollider).SetHande(EmployBtnClick);
        UIEventListener.Get(yhBoxCollider).SetHande(EmployBtnClick);
        UIEventListener.Get(fyBoxCollider).SetHande(EmployBtnClick);
        UIEventListener.Get(srBoxCollider).SetHande(EmployBtnClick);


        // Runs once, so only labels under this panel at Awake get the font. Items created later
        // keep the font from their prefab.
        setLabelFont(transform, Common.Singleton<GameData>.Instance._font2);
    }

    void EmployBtnClick(GameObject go, object[] _params)
    {
        // Finds the index of the clicked collider, shows the picture at that index, raises
        // RequestEmploy with the job at that index, and hides every other picture. For example, a
        // click on fyBoxCollider matches i = 2, so fyPic is shown and RequestEmploy(JOB_FY) is
        // raised.
        for(int i = 0; i < employBoxColliderList.Count; i++)
        {
            if(go == employBoxColliderList[i])
            {
                picList[i].gameObject.SetActive(true);

                if(RequestEmploy != null)
                {
                    RequestEmploy(jobList[i]);
                }
                // Skips the hide step below so the matched picture stays visible.
                continue;
            }
            picList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    ///  返回职业后，设置默认显示刺客
    /// </summary>
    public void JJEmploy()
    {
        // Shows only the first picture (jjPic) and hides the rest. Unlike a click, it does not
        // raise RequestEmploy.
        for(int i = 0; i < picList.Count; i++)
        {
            if(0 == i)
            {
                picList[i].gameObject.SetActive(true);
                continue;
            }
            picList[i].gameObject.SetActive(false);
        }
    }

    public void InitData(Dictionary<byte, teamInfo.pInfo> _playerDic, Dictionary<uint, petInfo> petDic,
        byte leaderPos,
        Action<byte, byte> _GetTeamIteminfoListFunc = null, Action<uint, Action<petInfo>> _GetPetInfoFunc = null)
    {
        //有队伍 初始化点位
        ClearMemberDic();

        // A callback is replaced only when one is passed. Omitting it keeps the one stored by an
        // earlier call.
        if(_GetTeamIteminfoListFunc != null)
        {
            GetTeamIteminfoListFunc = _GetTeamIteminfoListFunc;
        }

        if(_GetPetInfoFunc != null)
        {
            GetPetInfoFunc = _GetPetInfoFunc;
        }

        // Stores the caller's dictionary itself, not a copy. ClearMemberIdList and any changes by
        // the owner therefore act on the same object.
        playerDic = _playerDic;


        // With no players, this requests page 0 of the online list (second argument 1). It needs
        // GetTeamIteminfoListFunc to have been supplied in this call or an earlier one.
        if(_playerDic.Count <= 0)
        {
            //没有自己 
            GetTeamIteminfoListFunc(0, 1);
        }

        // The first sprite is used when the dictionary has players, the second when it is empty,
        // matching the leave/create role of CreateLeaveBtn.
        CreateLeaveBtn.GetComponent<UISprite>().spriteName = _playerDic.Count > 0 ?
            "zd_30_lkdw" : "zd_29_cjdw";

        // Always creates three empty slots, keyed 1 to 3, before real members are filled in.
        for (byte i = 0; i < 3; i++)
        {
            MemberItem item = Instantiate(memberItem).GetComponent<MemberItem>();
            item.transform.parent = memberPanel.transform;
            item.transform.localScale = Vector3.one;
            // Slots are 163 units apart: y = 8.42, -154.58 and -317.58 for i = 0, 1 and 2.
            item.transform.localPosition = new Vector3(408, 8.42f - 163 * i, 0);
            item.InitData(new teamInfo.pInfo(0, 1), new petInfo(),
                leaderPos, 1);
            item.gameObject.SetActive(true);
            memberItemDic.Add((byte)(i + 1), item);
        }

        // Each player overwrites the slot keyed by its pos. A pos outside 1 to 3 throws
        // KeyNotFoundException at the indexer below.
        foreach (var kv in _playerDic)
        {
            byte item_pos = kv.Value.pos;
            teamInfo.pInfo p_info = kv.Value;

            petInfo p = new petInfo();
            // A player with no entry in petDic gets a default petInfo.
            if (petDic.ContainsKey(p_info.objId))
            {
                p = petDic[p_info.objId];
            }

            memberItemDic[item_pos].InitData(p_info, p,
            leaderPos, item_pos);
        }

    }
 
    private void RequriedOnLineTeamInfo()
    {
        // First argument is the page index to fetch. The second selects the list: 1 means online,
        // 0 means offline.
        GetTeamIteminfoListFunc(onLineIndex, 1);
    }

    private void RequriedOffLineTeamInfo()
    {
        GetTeamIteminfoListFunc(offLineIndex, 0);
    }

    void setLabelFont(Transform t, Font font)
    {
        // Walks the hierarchy depth first. GetChild also returns inactive children, so hidden
        // labels get the font too.
        for (int i = 0; i < t.childCount; i++)
        {
            UILabel label = t.GetChild(i).GetComponent<UILabel>();
            if (label != null)
            {
                label.trueTypeFont = font;
            }
            setLabelFont(t.GetChild(i), font);
        }
    }


    void BuzhenBtnClick(GameObject go, object[] _params)
    {
        // No action is taken if the owner has not assigned BuzhenFunc.
        if (BuzhenFunc != null)
        {
            BuzhenFunc();
        }
    }

    #region 按钮回调

    /// <summary>
    /// 点击在线队伍信息按钮
    /// </summary>
    void OnlineBtnClick(GameObject go, object[] _params)
    {
        //在线，离线按钮是放在一个button组里面的
        //在线状态
        if (!leaderOnLineContent.gameObject.activeSelf)
        {
            // Runs only when online content is hidden, so clicking the tab that is already active
            // does not reload it. Clearing also resets onLineIndex, so the request below starts
            // again at page 0.
            ClearOnlineList();
            // Both scroll views are reset, so the list shown next starts from the top.
            ResetScrollView();

            leaderOnLineContent.gameObject.SetActive(true);
            offLineContent.gameObject.SetActive(false);
            GetTeamIteminfoListFunc(0, 1);
        }
    }

    /// <summary>
    /// 点击离线队伍信息按钮
    /// </summary>
    void offLineBtnClick(GameObject go, object[] _params)
    {
        //在线，离线按钮是放在一个button组里面的
        //离线状态
        if (!offLineContent.gameObject.activeSelf)
        {
            // Same as the online tab. Items in the online list stay alive but hidden until that
            // tab clears them.
            ClearOffLineList();
            ResetScrollView();

            leaderOnLineContent.gameObject.SetActive(false);
            offLineContent.gameObject.SetActive(true);
            GetTeamIteminfoListFunc(0, 0);
        }
    }

    /// <summary>
    /// 点击队员标题
    /// </summary>
    void MemberBtnClick(GameObject go, object[] _params)
    {
        memberPanel.SetActive(true);
        applyPanel.SetActive(false);
    }

    /// <summary>
    /// 点击应征标题
    /// </summary>
    void ApplyBtnClick(GameObject go, object[] _params)
    {
        memberPanel.SetActive(false);
        applyPanel.SetActive(true);
        // Opening the applicant tab hides the red dot and sends CMD_CLTOSV_RED_DOT with a one-item
        // list holding ReqTeam.
        redPoint.gameObject.SetActive(false);

        Common.Singleton<cmdAssign>.Instance.sendCmd(cmdAssign.CMD.CMD_CLTOSV_RED_DOT, new System.Object[] { new List<E_RedPointType>() { E_RedPointType.ReqTeam } });
    }
    /// <summary>
    /// 清空应征
    /// </summary>
    void ClearAllApplyBtnClick(GameObject go, object[] _params)
    {
        List<uint> list = new List<uint>();
        // Collects applicant ids from last to first. For applicants A, B, C the list sent is [C,
        // B, A].
        for (int i = applyList.Count - 1; i >= 0; i--)
        {
            list.Add(applyList[i].ApplyId);
            Destroy(applyList[i].gameObject);
        }
        applyList.Clear();
        // No null check here, so ClearAllApplyFunc must be assigned before this button can be
        // clicked.
        ClearAllApplyFunc(list);
    }
    /// <summary>
    ///  请求雇佣界面
    /// </summary>
    void HelpBtnClick(GameObject go, object[] _params)
    {
        memberPanel.SetActive(false);
        applyPanel.SetActive(false);
        employPanel.SetActive(true);
    }


    /// <summary>
    /// 有无队伍 创建或者离开队伍
    /// </summary>
    void CreateLeaveBtnClick(GameObject go, object[] _params)
    {
        // Picks leave or create from playerDic, which InitData must have set, and not from the
        // sprite currently shown.
        if (playerDic.Count > 0)
        {
            if (LeaveTeamFunc != null)
            {
                LeaveTeamFunc();
            }
            ClearIndex();
            ClearApplyList();

            // Disables the button's collider until the coroutine turns it back on 0.3 seconds
            // later, so a second tap cannot call LeaveTeamFunc again in that time.
            CreateLeaveBtn.GetComponent<BoxCollider>().enabled = false;
            StartCoroutine(CreateLeaveBtnEnabel());
        }
        else
        {
            if (CreateTeamFunc != null)
            {
                CreateTeamFunc();
            }
        }


    }
    IEnumerator CreateLeaveBtnEnabel()
    {
        // WaitForSeconds counts scaled game time.
        yield return new WaitForSeconds(0.3f);
        CreateLeaveBtn.GetComponent<BoxCollider>().enabled = true;
    }

    #endregion

    //队长点击应征，创建队伍
    //通知更新UI界面
    public void isLeader()
    {
        // Leader layout. isNormal below is the same except that it hides the applicant and hire
        // tabs.
        leaderOnlineBtn.SetActive(false);
        offLineBtn.SetActive(false);
        memberBtn.SetActive(true);
        applyBtn.SetActive(true);
        employBtn.SetActive(true);
        
        leaderOnLineContent.gameObject.SetActive(false);
        offLineContent.gameObject.SetActive(false);

        memberPanel.SetActive(true);
        applyPanel.SetActive(false);
        employPanel.SetActive(false);

        BuzhenBtn.SetActive(true);

        // Selecting the member toggle keeps the tab group in step with the member panel shown
        // above.
        memberBtn.GetComponent<UIToggle>().Set(true);

        CreateLeaveBtn.GetComponent<UISprite>().spriteName = "zd_30_lkdw";
        // The leave button sits at x = 137 when in a team. noTeam moves it to x = 45.
        CreateLeaveBtn.transform.localPosition = new Vector3(137, -297.8f, 0);
    }

    //队长离开队伍
    //通知更新UI界面
    public void isNormal()
    {
        leaderOnlineBtn.SetActive(false);
        offLineBtn.SetActive(false);
        memberBtn.SetActive(true);
        applyBtn.SetActive(false);
        employBtn.SetActive(false);

        leaderOnLineContent.gameObject.SetActive(false);
        offLineContent.gameObject.SetActive(false);

        memberPanel.SetActive(true);
        applyPanel.SetActive(false);
        employPanel.SetActive(false);

        BuzhenBtn.SetActive(true);

        memberBtn.GetComponent<UIToggle>().Set(true);

        CreateLeaveBtn.GetComponent<UISprite>().spriteName = "zd_30_lkdw";
        CreateLeaveBtn.transform.localPosition = new Vector3(137, -297.8f, 0);
    }

    //队长没有队伍
    public void noTeam()
    {
        //正常队员离开队伍
        //通知队长离开队伍
        leaderOnlineBtn.SetActive(true);
        // This only switches the layout. The team list is not requested here.
        offLineBtn.SetActive(true);
        memberBtn.SetActive(false);
        applyBtn.SetActive(false);
        employBtn.SetActive(false);

        leaderOnLineContent.gameObject.SetActive(true);
        offLineContent.gameObject.SetActive(false);

        memberPanel.SetActive(false);
        applyPanel.SetActive(false);
        employPanel.SetActive(false);

        BuzhenBtn.SetActive(false);

        leaderOnlineBtn.GetComponent<UIToggle>().Set(true);

        CreateLeaveBtn.GetComponent<UISprite>().spriteName = "zd_29_cjdw";
        CreateLeaveBtn.transform.localPosition = new Vector3(45, -297.8f, 0);
    }

    //队长有应征展现出来
    //通知队长收到应征
    public void ApplyJoin(object[] obj)
    {
        // obj[4] must hold a boxed uint. The cast unboxes it, and any other type throws
        // InvalidCastException. An applicant already in the list is ignored, and the red dot is
        // not shown again.
        for(int i = 0; i < applyList.Count; i++)
        {
            if(applyList[i].ApplyId == (uint)obj[4])
            {
                return;
            }
        }

        redPoint.gameObject.SetActive(true);

        ApplyItem item = Instantiate(applyItem).GetComponent<ApplyItem>();
        item.transform.parent = applyItemParent.transform;
        item.transform.localScale = Vector3.one;
        // Rows are 90 units apart and go downward by arrival order: y = -31 for the first, -121
        // for the second, -211 for the third.
        item.transform.localPosition = new Vector3(-6, -31 - 90 * applyList.Count, 0);
        item.InitData(obj);
        item.gameObject.SetActive(true);
        // Copies the current AgreeJionFunc into the item. A later change to the field does not
        // reach this item.
        item.AgreeJionFunc = AgreeJionFunc;
        applyList.Add(item);
    }

    //队长删除应征
    //通知受理应征成功
    public void DeleteApplyItem(uint playerId)
    {
        // Removes only the first applicant whose id matches. An unknown id removes nothing, but
        // the rows are still laid out again.
        for (int i = 0; i < applyList.Count; i++)
        {
            if (applyList[i].ApplyId == playerId)
            {
                Destroy(applyList[i].gameObject);
                applyList.RemoveAt(i);
                break;
            }
        }

        // Closes the gap left by the removal. With three rows, removing the middle one moves the
        // last from y = -211 up to -121.
        for (int i = 0; i < applyList.Count; i++)
        {
            applyList[i].transform.localPosition = new Vector3(-6, -31 - 90 * i, 0);
        }

        // applyItemParent must carry a UIScrollView, or GetComponent returns null here.
        applyItemParent.GetComponent<UIScrollView>().ResetPosition();

    }

    /// <summary>
    /// Every teamInfo received by ShowTeam, keyed by teamId. A later page with the same id replaces
    /// the earlier entry.
    /// </summary>
    private Dictionary<uint, teamInfo> teamInfoDic = new Dictionary<uint, teamInfo>();

    private void SaveTeamInfo(teamInfo teamInfo)
    {
        if (teamInfoDic.ContainsKey(teamInfo.teamId))
            teamInfoDic[teamInfo.teamId] = teamInfo;
        else
            teamInfoDic.Add(teamInfo.teamId, teamInfo);
    }

    /// <summary>
    ///  将队伍信息展示出来
    /// </summary>
    public void ShowTeam(List<teamInfo> teamInfoList, bool bOnline)
    {
        // An empty page returns before the index is incremented, so the next scroll settle asks
        // for the same page again.
        if (teamInfoList.Count == 0)
        {
            return;
        }

        for (int i = 0; i < teamInfoList.Count; i++)
        {
            SaveTeamInfo(teamInfoList[i]);
        }

        // Counts the pages received for each list. Because the counters are bytes, they wrap from
        // 255 back to 0.
        if (bOnline)
            onLineIndex++;
        else
            offLineIndex++;

        int index = 0;
        while (index < teamInfoList.Count)
        {
            var id = teamInfoList[index].teamId;
            if (bOnline)
            {
                TeamItem item = Instantiate(teamItem).GetComponent<TeamItem>();
                item.transform.parent = leaderOnLineContent;
                item.transform.localScale = Vector3.one;
                // New items are added below the ones already in the list, including items from
                // earlier pages: y = 197, 104, 11, -82 and so on, 93 units apart.
                item.transform.localPosition = new Vector3(0, (197 - 93 * onlineList.Count), 0);
                item.ApplyJion = ApplyJionFunc;
                item._BtnClickFunc = ApplyBtnClick;
                item.gameObject.SetActive(true);
                item.InitData(id, teamInfoList[index].teamName, teamInfoList[index].job, teamInfoList[index].lv, teamInfoList[index].des, teamInfoList[index].teamNum);
                onlineList.Add(item);
            }
            else
            {
                TeamItem item = Instantiate(teamItem).GetComponent<TeamItem>();
                item.transform.parent = offLineContent;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(0, (197 - 93 * offLineList.Count), 0);
                item.ApplyJion = ApplyJionFunc;
                item._BtnClickFunc = ApplyBtnClick;
                item.gameObject.SetActive(true);
                item.InitData(id, teamInfoList[index].teamName, teamInfoList[index].job, teamInfoList[index].lv, teamInfoList[index].des, teamInfoList[index].teamNum);
                offLineList.Add(item);
            }
            index++;
        }


    }

    /// <summary>
    /// 申请后，标记对应的队伍已申请
    /// </summary>
    private void ApplyBtnClick(uint teamId)
    {
        // Searches both lists with no early exit, so every item with this TeamID is marked as
        // applied.
        for (int i = 0; i < offLineList.Count; i++)
        {
            if (offLineList[i].TeamID == teamId)
            {
                offLineList[i].HasApply();
            }
        }

        for (int i = 0; i < onlineList.Count; i++)
        {
            if (onlineList[i].TeamID == teamId)
            {
                onlineList[i].HasApply();
            }
        }
    }


    public void PetChang(uint playerId, petInfo pInfo)
    {
        // Uses the dictionary key as the slot number. The owner's playerDic keys must therefore
        // equal the 1 to 3 positions that InitData used as slot keys.
        foreach (KeyValuePair<byte, teamInfo.pInfo> item in playerDic)
        {
            if (item.Value.objId == playerId)
            {
                memberItemDic[item.Key].MemberData(item.Value, pInfo);
            }
        }
    }

    public void CreateEmployItem(List<playerInfo> list)
    {
        // Fills at most four entries and ignores any extra players in the list. For a list of two,
        // entries 0 and 1 are filled and shown, and entries 2 and 3 are hidden.
        if (eItemList.Count > 0)
        {
            int i = 0;
            for ( ; i < list.Count; i++)
            {
                if(i > eItemList.Count - 1)
                {
                    break;
                }
                eItemList[i].InitData(list[i]);
                eItemList[i].gameObject.SetActive(true);
            }

            // Hides every pooled entry not filled above. This assumes the pool holds exactly four.
            for (; i < 4; i++)
            {
                eItemList[i].gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                EmployItem instance = Instantiate(employItem);
                // The pool is parented to the child named EmployItemParent. Rows are 104 units
                // apart: y = -33, -137, -241, -345.
                instance.transform.parent = employPanel.transform.Find("EmployItemParent");
                instance.transform.localPosition = new Vector3(-8, -33 - 104 * i, 1);
                instance.transform.localScale = Vector3.one;
                instance.EmployTheOne = EmployTheOne;
                eItemList.Add(instance);
            }

            int j = 0;
            for (; j < list.Count; j++)
            {
                if (j > eItemList.Count - 1)
                {
                    break;
                }
                eItemList[j].gameObject.SetActive(true);
                eItemList[j].InitData(list[j]);
            }

            for (; j < 4; j++)
            {
                eItemList[j].gameObject.SetActive(false);
            }
        }        
    }

    public void ShowEmployFlag()
    {
        // Calls SetFlag on every pooled entry, including the hidden ones.
        for(int i = 0; i < eItemList.Count; i++)
        {
            eItemList[i].SetFlag();
        }
    }

    /// <summary>
    /// 更新雇佣体力
    /// </summary>
    public void RefreshEmployVit(uint employId, ushort vit)
    {
        // Looks up the member slot by dictionary key, the same way PetChang does.
        foreach (KeyValuePair<byte, teamInfo.pInfo> item in playerDic)
        {
            if (item.Value.objId == employId)
            {
                memberItemDic[item.Key].RefreshVit(vit);
            }

        }
    }
    public void ClearMemberIdList()
    {
        // Clears the dictionary InitData stored, which the owner also holds. After this,
        // CreateLeaveBtnClick takes the create branch.
        playerDic.Clear();
    }
    void OnDisable()
    {
        // Destroys team items, member slots and applicants, and resets paging. The hire pool,
        // playerDic and the red dot are kept.
        ClearIndex();

        Clear();
        ClearMemberDic();
        ClearApplyList();


    }
    
    /// <summary>
    /// 在scrollview显示后，列表其他排序没有重置，会导致排序没有clamp到正常位置
    /// </summary>
    public void ResetScrollView()
    {
        // Both panels are reset, whichever list is shown.
        leaderOnlinePanel.GetComponent<UIScrollView>().ResetPosition();
        offLinePanel.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Resets both page counters. This runs on leaving a team, and the two list-clear methods below
    /// also reset their own counter.
    /// </summary>
    private void ClearIndex()
    {
        onLineIndex = 0;
        offLineIndex = 0;
    }

    public void ClearMemberDic()
    {
        // Destroy is deferred to the end of the frame, but the dictionary is emptied right away,
        // so InitData can add keys 1 to 3 again in the same frame.
        foreach (KeyValuePair<byte, MemberItem> item in memberItemDic)
        {
            Destroy(item.Value.gameObject);
        }
        memberItemDic.Clear();
    }

    public void ClearApplyList()
    {
        for (int i = 0; i < applyList.Count; i++)
        {
            Destroy(applyList[i].gameObject);
        }

        applyList.Clear();
    }

    public void Clear()
    {
        ClearOnlineList();
        ClearOffLineList();
    }

    private void ClearOnlineList()
    {
        // Resetting the counter makes the next request for this list start at page 0.
        onLineIndex = 0;
        for (int i = 0; i < onlineList.Count; i++)
        {
            Destroy(onlineList[i].gameObject);
        }

        onlineList.Clear();
    }

    private void ClearOffLineList()
    {
        offLineIndex = 0;
        for (int i = 0; i < offLineList.Count; i++)
        {
            Destroy(offLineList[i].gameObject);
        }

        offLineList.Clear();
    }

    /// <summary>
    /// Page counters for the two team lists. ShowTeam increments them, the clear methods reset
    /// them, and the SpringPanel callbacks send them as the page to fetch.
    /// </summary>
    byte onLineIndex;
    byte offLineIndex;

    /// <summary>
    /// Null until InitData runs. Anything that reads it before then throws.
    /// </summary>
    private Dictionary<byte, teamInfo.pInfo> playerDic = null;

    /// <summary>
    /// Set only through InitData's optional parameter. Its arguments are the page index and then 1
    /// for online or 0 for offline.
    /// </summary>
    private Action<byte, byte> GetTeamIteminfoListFunc = null;
    private Action<uint, Action<petInfo>> GetPetInfoFunc = null;
}
