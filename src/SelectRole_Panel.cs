/*
 * Runs a character-select screen. initData takes a SelRole holding the account's roles and
 * callbacks. For each role it clones a toggle from the RoleT template under Left and fills the
 * matching slot under Right/Roles with a job icon, labels and a spine model, all created
 * asynchronously. When every slot's atlas callback has run, DefaultClick selects the role matching
 * historyPlayerId. RoleOnClick is shared by toggles and slots: it plays the toggle tweens, rotates
 * the chosen slot to the front through RotateRole and swaps the highlight texture through
 * SetSelectLight. onHide destroys the spawned objects, restores the three slots' order and
 * transforms, and zeroes the async counters so the next initData starts from the prefab layout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Common;

public class SelectRole_Panel : _baseUi {
    
    /// <summary>
    /// Data for one character: job picks the toggle sprite, job icon and spine id, while skinId,
    /// weaponId and weaponEff are passed on to the model.
    /// </summary>
    public struct Role
    {
        public uint id;
        public string name;
        public dataDefine.JOB job;
        public int lv;
        public int weaponId;
        public ushort skinId;
        public int partId;
        public byte weaponEff;
    }
    /// <summary>
    /// Cast from the object passed to initData; the button handlers and async loads call its
    /// callbacks.
    /// </summary>
    public struct SelRole
    {
        public uint historyPlayerId;  //账户保存的历史角色id
        public List<Role> lr;
        public Action CreateRole;
        public Action Back;
        public Action<byte> EnterGame;//进入游戏选择的角色序号(下标+1)
        public Action InitFinished;//资源加载完成
    }


    private Transform left;
    private List<Transform> Roles;
    private Transform RoleList;
    private Transform RoleT;
    /// <summary>
    /// Left-toggle positions. Toggle i is placed at ListTogglePos[i], and each step is 104 units
    /// lower (520, 416, 312).
    /// </summary>
    private Vector3 Role1 = new Vector3(-2, 520, 0);
    private Vector3 Role2 = new Vector3(-2, 416, 0);
    private Vector3 Role3 = new Vector3(-2, 312, 0);

    /// <summary>
    /// Compared with the clicked slot's starting position in RotateRole to choose which way the
    /// other slots move. It equals the position onHide gives Role2.
    /// </summary>
    private Vector3 RoleLeft = new Vector3(-308f, -66f, -5f);
    private List<Vector3> ListTogglePos;
    private List<Vector3> RolePoslist;
    /// <summary>
    /// Each stays null until a role of that job is first highlighted. SetSelectLight then loads it
    /// and reuses it afterwards.
    /// </summary>
    private Texture gxjj;   //高亮1
    private Texture gxfy;   //高亮2
    private Texture gxsr;   //高亮3
    private Texture gxyh;   //高亮4
    /// <summary>
    /// 0 means nothing is selected. RoleOnClick ignores a click whose index+1 equals this, and
    /// EnterGameOnClick refuses to proceed on 0.
    /// </summary>
    private int SelectedRole;  //当前选择的下标值+1
    SelectRole_Panel.SelRole sr;
    private UIAtlas a;

    /// <summary>
    /// Counts spine models finished in SetRole. InitFinished fires once it reaches the role count.
    /// </summary>
    private int LoadRoleNum;
    /// <summary>
    /// Counts atlas callbacks finished in SetRole. DefaultClick starts when it equals the role
    /// count.
    /// </summary>
    private int num;
    public override void initData(System.Object data)
    {
        // Unboxing throws InvalidCastException if data is not a SelRole.
        sr = (SelectRole_Panel.SelRole)data;
        ListTogglePos = new List<Vector3>();
        ListTogglePos.Add(Role1);
        ListTogglePos.Add(Role2);
        ListTogglePos.Add(Role3);       
        RoleT = transform.Find("RoleT");
        left = transform.Find("Left");
        RoleList = transform.Find("Right/Roles");
        // With no roles, SetRole never runs and would never call InitFinished, so it is called
        // here. A guide finger is placed 50 units below CreateRole, and EnterGame is hidden.
        if (sr.lr.Count == 0)
        {
            sr.InitFinished();
            // The finger is parented to the panel root, which onHide does not clear. This check
            // keeps reopening the screen from adding a second one.
            if (transform.Find("Finger") == null) {
                resLoad.Instance.loadResAsync<SpinePlugin>( @"Prefab/spine/ui/guideFinger",null, delegate(SpinePlugin sp, System.Object go) {
                    if (sp != null) {
                        sp = GameObject.Instantiate(sp) as SpinePlugin;
                        sp.gameObject.name = "Finger";
                        sp.transform.SetParent(transform);
                        Vector3 v = transform.Find("CreateRole").localPosition;
                        sp.transform.localPosition = new Vector3(v.x, v.y - 50f, v.z);
                        sp.SetSortOrder(transform.GetComponent<UIPanel>().sortingOrder + 1);
                        sp.transform.localScale = new Vector3(100f, 100f, 100f);
                    }
                });
            }
            transform.Find("Right/EnterGame").gameObject.SetActive(false);
           
        }
        else
        {
            // With roles, a finger left from an earlier empty visit is only hidden.
            if (transform.Find("Finger") != null) {
                transform.Find("Finger").gameObject.SetActive(false);
            }
            transform.Find("Right/EnterGame").gameObject.SetActive(true);
        }
        for (int i = 0; i < sr.lr.Count; i++)
        {
            GameObject go = NGUITools.AddChild(left.gameObject, RoleT.gameObject);
            // The name "RoleN" matters: RotateRole uses the clicked object's name to find the
            // right-side slot of the same name, so toggle and slot clicks lead to the same slot.
            go.gameObject.name = "Role" + (i + 1);
            SetRoleToggle(go.transform, sr.lr[i]);//设置工具条角色头像和姓名等级  
            go.transform.localPosition = ListTogglePos[i];
            TweenPosition twp = go.transform.GetComponent<TweenPosition>();
            twp.from = go.transform.localPosition;
            // The hover tween rises 20 units from the placed position, e.g. (-2,520,0) to
            // (-2,540,0). The two-argument constructor sets z to 0.
            twp.to = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y + 20);
            go.gameObject.SetActive(true);
            // Slots are addressed by sibling index. onHide restores Role1..Role3 to sibling order
            // 0..2 so index i matches Role(i+1).
            SetRole(RoleList.GetChild(i), sr.lr[i]);
            UIEventListener.Get(transform.Find("Right/Roles/Role" + (i + 1))).SetHande(RoleOnClick, i);
        }
        Transform t = transform.Find("CreateRole");
        // CreateRole moves down 94 units per existing role (36, -58, -152) and is hidden at three
        // roles. Any other count leaves it as it is.
        switch (sr.lr.Count)
        {
            case 0:
                t.localPosition = new Vector3(-471, 36, 0);
                t.gameObject.SetActive(true);
                break;
            case 1:
                t.localPosition = new Vector3(-471, -58, 0);
                t.gameObject.SetActive(true);
                break;
            case 2:
                t.localPosition = new Vector3(-471, -152, 0);
                t.gameObject.SetActive(true);
                break;
            case 3:
                t.gameObject.SetActive(false);
                break;
        }
        // Roles holds the Left children, and RolePoslist records each slot's current position by
        // index. RotateRole uses index 0 as the front spot and the rest as the back spots.
        Roles = new List<Transform>();
        RolePoslist = new List<Vector3>();
        for (int j = 0; j < left.childCount; j++)
        {
            Roles.Add(left.GetChild(j));
            RolePoslist.Add(RoleList.GetChild(j).localPosition);
            // Registers the same index as the loop above, so a toggle and its slot report the same
            // role.
            UIEventListener.Get(left.GetChild(j)).SetHande(RoleOnClick, j);
        }
        for (int j = 0; j < Roles.Count; j++)
        {
            // Re-enables the colliders that CreateRoleOnClick turns off.
            Roles[j].GetComponent<BoxCollider>().enabled = true;
        }
        setFont(transform);
    }

    /// <summary>
    /// Waits one frame, then picks the role whose id matches historyPlayerId. The loop does not
    /// break, so with duplicate ids the last match wins. With no match it falls back to index 0.
    /// </summary>
    IEnumerator DefaultClick()
    {
        yield return null;
        int _select = 0;
        for (int i = 0; i < sr.lr.Count; i++)
        {
            if (sr.lr[i].id == sr.historyPlayerId)
            {
                _select = i;
            }        
        }
        if (Roles.Count > 0) {
            RoleOnClick(Roles[_select].gameObject, _select);
        }
        
    }
    #region 界面相关方法
    //界面关闭
    public override void onHide()
    {
        // Zeroing the counters and replacing sr keeps the next initData's async counts and
        // callbacks from mixing with this visit's.
        LoadRoleNum = 0;
        SelectedRole = 0;
        num = 0;
        sr = new SelRole();
        for (int i = 0; i < left.childCount; i++)
            GameObject.Destroy(left.GetChild(i).gameObject);
        for (int i = 0; i < RoleList.childCount; i++)
        {
            Transform t = RoleList.GetChild(i).Find("pos");
            for (int j = 0; j < t.childCount; j++)
                GameObject.Destroy(t.GetChild(j).gameObject);
        }
        // RotateRole reorders siblings and tweens slot positions, so the original order and
        // positions are put back here. The reset positions and 0.8 scale are the layout the next
        // RolePoslist capture reads.
        RoleList.Find("Role1").SetAsFirstSibling();
        RoleList.Find("Role3").SetAsLastSibling();
        RoleList.Find("Role1").localPosition = new Vector3(0, -99, -5);
        RoleList.Find("Role2").localPosition = new Vector3(-308f, -66f, -5f);
        RoleList.Find("Role3").localPosition = new Vector3(299, -66f, -5f);
        RoleList.Find("Role1").localScale = RoleList.Find("Role2").localScale = RoleList.Find("Role3").localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }

    //界面打开
    public override void onShow()
    {
        // Handlers are registered on every show. EnterGame's collider is re-enabled because
        // EnterGameOnClick disables it.
        UIEventListener.Get(transform.Find("Back/sprite")).SetHande(BackOnClick);
        UIEventListener.Get(transform.Find("Right/EnterGame")).SetHande(EnterGameOnClick);
        transform.Find("Right/EnterGame").GetComponent<BoxCollider>().enabled = true;
        UIEventListener.Get(transform.Find("CreateRole")).SetHande(CreateRoleOnClick);
    }

    //界面层级设置
    public override void setSortOrder(int sortOrder)
    {
        transform.GetComponent<UIPanel>().sortingOrder = sortOrder;
        transform.GetComponent<UIPanel>().depth = sortOrder;
        // Keeps the selection highlight one order above the main panel. RotateRole raises it to +3
        // once a model is shown.
        transform.Find("Right/Selected").GetComponent<UIPanel>().sortingOrder = sortOrder + 1;
    }
    #endregion

    //选择角色职业
    private void RoleOnClick(GameObject go, params object[] _param)
    {
        // _param[0] is the boxed int index registered with SetHande.
        int _index = (int)_param[0];
      
        // A repeat click on the selected role returns early, so tweens and coroutines do not
        // restart.
        if (SelectedRole == _index + 1)
        {
            return;
        }
       
        SelectedRole = _index + 1;

        StartCoroutine(RotateRole(go.name));

        // Toggles before the clicked one play position forward and end 20 units up. Toggles after
        // it, and the clicked one, play position in reverse back to their placed spot. Every other
        // toggle plays scale in reverse, while the clicked one plays it forward.
        for (int i = 0; i < Roles.Count; i++)
        {
            if (i < _index)
            {
                Roles[i].GetComponent<TweenPosition>().enabled = true;
                Roles[i].GetComponent<TweenScale>().enabled = true;
                Roles[i].GetComponent<TweenPosition>().PlayForward();
                Roles[i].GetComponent<TweenScale>().PlayReverse();
            }
            else if (i > _index)
            {
                Roles[i].GetComponent<TweenPosition>().enabled = true;
                Roles[i].GetComponent<TweenScale>().enabled = true;
                Roles[i].GetComponent<TweenPosition>().PlayReverse();
                Roles[i].GetComponent<TweenScale>().PlayReverse();
            }
        }
        Roles[_index].GetComponent<TweenScale>().enabled = true;
        Roles[_index].GetComponent<TweenScale>().PlayForward();
        Roles[_index].GetComponent<TweenPosition>().enabled = true;
        Roles[_index].GetComponent<TweenPosition>().PlayReverse();

        // The highlight texture follows the selected role's job.
        StartCoroutine(SetSelectLight(sr.lr[_index].job));
    }
    private void BackOnClick(GameObject go, params object[] _param)
    {
        sr.Back();
    }
    //进入游戏
    private void EnterGameOnClick(GameObject go, params object[] _param)
    {
        // With nothing selected, a message box is shown and no enter request is sent.
        if (SelectedRole == 0)
        {
            UI_MsgBox.Instance.NewBox("您还没有选择角色");
        }
        else
        {
            go.GetComponent<BoxCollider>().enabled = false;
            // The collider is turned off before the callback so a second tap cannot send another
            // enter request; onShow turns it back on.
            sr.EnterGame((byte)SelectedRole);
        }

    }
    //创建角色
    private void CreateRoleOnClick(GameObject go, params object[] _param)
    {
        // Toggle colliders stay off while role creation runs. initData re-enables them.
        for (int i = 0; i < Roles.Count; i++)
        {
            Roles[i].GetComponent<BoxCollider>().enabled = false;
        }
        sr.CreateRole();
    }

    //选择角色旋转
    IEnumerator RotateRole(string name)
    {
        RoleList.Find(name).SetSiblingIndex(0);
        yield return null;
        RoleList.Find(name).GetComponent<TweenScale>().enabled = true;
        RoleList.Find(name).GetComponent<TweenScale>().PlayForward();
        // Raises widget depth during the 0.5 s move so the slot draws on top. The matching false
        // call at the end undoes it.
        SetDepth(RoleList.Find(name), true);
        // A slot only has a child under pos after its model is created, so this skips slots whose
        // model has not loaded. With a panel order of 10, the front spine gets 13, its description
        // panel 15 and the highlight 13.
        if (RoleList.Find(name + "/pos").childCount > 0)
        {
            // GetChild(0).GetChild(0) must reach the SpinePlugin under the object createRole
            // parented to pos. SetRoleOrder reads that component.
            SetRoleOrder(RoleList.Find(name + "/pos").GetChild(0).GetChild(0), 3);
            SetRoleDesPanel(RoleList.Find(name + "/panel"), transform.GetComponent<UIPanel>().sortingOrder + 5);
            transform.Find("Right/Selected").GetComponent<UIPanel>().sortingOrder = transform.GetComponent<UIPanel>().sortingOrder + 3;
        }
        Vector3 _fist = RoleList.Find(name).localPosition;
        TweenPosition.Begin(RoleList.Find(name).gameObject, 0.5f, RolePoslist[0]);
        if (Roles.Count > 1)
        {
            for (int i = 1; i < Roles.Count; i++)
            {
                // If the clicked slot did not start at RoleLeft, slot i goes to RolePoslist[i].
                // Otherwise the targets reverse: with three roles, slot 1 goes to RolePoslist[2]
                // and slot 2 to RolePoslist[1]. Spine order Count-i (+2, +1) keeps them behind the
                // front's +3.
                if (_fist != RoleLeft)
                {
                    RoleList.GetChild(i).GetComponent<TweenScale>().enabled = true;
                    RoleList.GetChild(i).GetComponent<TweenScale>().PlayReverse();
                    TweenPosition.Begin(RoleList.GetChild(i).gameObject, 0.5f, RolePoslist[i]);
                    if (RoleList.GetChild(i).Find("pos").childCount > 0)
                    {
                        SetRoleOrder(RoleList.GetChild(i).Find("pos").GetChild(0).GetChild(0), (Roles.Count - i));
                        SetRoleDesPanel(RoleList.GetChild(i).Find("panel"), transform.GetComponent<UIPanel>().sortingOrder + 2);
                    }
                }
                else
                {
                    RoleList.GetChild(i).GetComponent<TweenScale>().enabled = true;
                    RoleList.GetChild(i).GetComponent<TweenScale>().PlayReverse();
                    TweenPosition.Begin(RoleList.GetChild(i).gameObject, 0.5f, RolePoslist[(Roles.Count - i)]);
                    if (RoleList.GetChild(i).Find("pos").childCount > 0)
                    {
                        SetRoleOrder(RoleList.GetChild(i).Find("pos").GetChild(0).GetChild(0), (Roles.Count - i));
                        SetRoleDesPanel(RoleList.GetChild(i).Find("panel"), transform.GetComponent<UIPanel>().sortingOrder + 2);
                    }
                }

            }
        }
 
        // Matches the 0.5 s tween duration, so depth is restored only after the move ends.
        yield return new WaitForSeconds(0.5f);
        SetDepth(RoleList.Find(name), false);
    }

    //设置左侧选择工具条角色头像 等级 名称
    private void SetRoleToggle(Transform tran, Role r)
    {
        // A job outside these four cases leaves the template's sprite in place.
        switch (r.job)
        {
            case dataDefine.JOB.JOB_JJ:
                tran.GetComponent<UISprite>().spriteName = "xr_jj";
                break;
            case dataDefine.JOB.JOB_FY:
                tran.GetComponent<UISprite>().spriteName = "xr_fy";
                break;
            case dataDefine.JOB.JOB_SR:
                tran.GetComponent<UISprite>().spriteName = "xr_sr";
                break;
            case dataDefine.JOB.JOB_YH:
                tran.GetComponent<UISprite>().spriteName = "xr_yh";
                break;
        }
        tran.Find("Name").GetComponent<UILabel>().text = r.name;
        // Shows the level with a prefix, e.g. lv 35 becomes "Lv.35".
        tran.Find("Lv").GetComponent<UILabel>().text = "Lv." + r.lv;
    }

    //设置角色模型 等级 名称
    private void SetRole(Transform tran, Role r)
    {
      
        // Everything below runs inside the atlas callback, so slots fill in load-completion order
        // rather than list order.
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared",null, delegate(UIAtlas t, System.Object p)
        {
            //初始化职业图标
            UInt16 Spid = 0;
            UIAtlas uia = t;
            tran.Find("panel/Job").GetComponent<UISprite>().atlas = uia;
            switch (r.job)
            {
                case dataDefine.JOB.JOB_JJ:
                    {
                        tran.Find("panel/Job").GetComponent<UISprite>().spriteName = "job11";
                        Spid = 20001;
                        break;
                    }
                case dataDefine.JOB.JOB_FY:
                    {
                        tran.Find("panel/Job").GetComponent<UISprite>().spriteName = "job22";
                        Spid = 20002;
                        break;
                    }
                case dataDefine.JOB.JOB_SR:
                    {
                        tran.Find("panel/Job").GetComponent<UISprite>().spriteName = "job33";
                        Spid = 20003;
                        break;
                    }
                case dataDefine.JOB.JOB_YH:
                    {
                        tran.Find("panel/Job").GetComponent<UISprite>().spriteName = "job44";
                        Spid = 20004;
                        break;
                    }
            }
            tran.Find("panel/Job").gameObject.SetActive(true);
            //初始化人物模型
            new createObject().createRole(Spid, r.skinId, r.id, delegate(createObject.OBJECT_INFO x)
            {
                Transform _pos = tran.Find("pos");
                _pos.gameObject.SetActive(true);
                x.parent.transform.SetParent(_pos);
                x.parent.transform.localScale = new Vector3(160f, 160f, 160f);
                x.parent.transform.localPosition = Vector3.zero;

                // Gives the model and its spine the same layer as the slot.
                x.parent.gameObject.layer = _pos.gameObject.layer;
                x.sp.gameObject.layer = _pos.gameObject.layer;
                x.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string s) { }, new string[] { "idle" }));
                x.sp.SetSortOrder(transform.GetComponent<UIPanel>().sortingOrder + 1);
                //武器皮肤
                x.sp.SetSkin(r.weaponId.ToString());
                x.sp.setWeaponEffect(r.weaponEff);
                LoadRoleNum += 1;
                // Uses >= rather than ==, so extra callbacks still only follow an already-reached
                // count. InitFinished can fire once per extra callback.
                if (LoadRoleNum >= sr.lr.Count) {
                    sr.InitFinished();
                }
            });
            //设置角色姓名
            tran.Find("panel/Name/NameLab").GetComponent<UILabel>().text = r.name;
            tran.Find("panel/Name").gameObject.SetActive(true);

            //设置角色等级
            tran.Find("panel/Lv/Lv_lab").GetComponent<UILabel>().text = r.lv.ToString();
            UISprite us = tran.Find("panel/Lv").GetComponent<UISprite>();
            us.atlas = uia;
            us.spriteName = "js__0006_sxLv.";
            tran.Find("panel/Lv").gameObject.SetActive(true);
            
            // Counted separately from LoadRoleNum, so DefaultClick can run before any model
            // exists. RotateRole's pos check covers that case.
            num += 1;
            if (num == sr.lr.Count)
            {
                StartCoroutine(DefaultClick());
            }
        }
        );
    }

    //设置选择框
    IEnumerator SetSelectLight(dataDefine.JOB job)
    {
        // Fades the highlight out over 0.25 s, swaps its texture, then fades it back in. On a
        // first use the texture loads asynchronously and can arrive after the fade-in starts.
        Transform _s = transform.Find("Right/Selected");
        TweenAlpha.Begin(_s.gameObject, 0.25f, 0f);
        yield return new WaitForSeconds(0.25f);
        switch (job)
        {
            case dataDefine.JOB.JOB_JJ:
                if (gxjj != null)
                {
                    _s.Find("Selected").GetComponent<UITexture>().mainTexture = gxjj;
                }
                else
                {
                    resLoad.Instance.loadResAsync<Texture>("BigBg/ui/selectRole/xr_bgjj",null, delegate(Texture t, System.Object p)
                    {
                        gxjj = t;
                        _s.Find("Selected").GetComponent<UITexture>().mainTexture = gxjj;
                    }
                    );
                }
                     
                break;
            case dataDefine.JOB.JOB_FY:
                if (gxfy != null)
                {
                    _s.Find("Selected").GetComponent<UITexture>().mainTexture = gxfy;
                }
                else
                {
                    resLoad.Instance.loadResAsync<Texture>("BigBg/ui/selectRole/xr_bgfy",null, delegate(Texture t, System.Object p)
                    {
                        gxfy = t;
                        _s.Find("Selected").GetComponent<UITexture>().mainTexture = gxfy;
                    }
                    );
                }
                break;
            case dataDefine.JOB.JOB_SR:
                if (gxsr != null)
                {
                    _s.Find("Selected").GetComponent<UITexture>().mainTexture = gxsr;
                }
                else
                {
                    resLoad.Instance.loadResAsync<Texture>("BigBg/ui/selectRole/xr_bgsr",null, delegate(Texture t, System.Object p)
                    {
                        gxsr = t;
                        _s.Find("Selected").GetComponent<UITexture>().mainTexture =gxsr;
                    }
                    );
                }
                break;
            case dataDefine.JOB.JOB_YH:
                if (gxyh != null)
                {
                    _s.Find("Selected").GetComponent<UITexture>().mainTexture = gxyh;
                }
                else
                {
                    resLoad.Instance.loadResAsync<Texture>("BigBg/ui/selectRole/xr_bgyh",null, delegate(Texture t, System.Object p)
                    {
                        gxyh = t;
                        _s.Find("Selected").GetComponent<UITexture>().mainTexture = gxyh;
                    }
                    );
                }
                break;
        }
        TweenAlpha.Begin(_s.gameObject, 0.25f, 1f);
        yield return new WaitForSeconds(0.25f);
    }

    //旋转时处于最上端需设置depth 旋转结束回复原状
    private void SetDepth(Transform tran, bool flag)
    {
        UIWidget _wi = tran.GetComponent<UIWidget>();
        if (_wi != null)
        {
            if (flag)
            {
                _wi.depth = _wi.depth + 2;
            }
            else
            {
                _wi.depth = _wi.depth - 2;
            }
        }
        for (int i = 0; i < tran.childCount; i++)
        {
            UIWidget _ch = tran.GetChild(i).GetComponent<UIWidget>();
            if (_ch != null)
            {
                if (flag)
                {
                    _ch.depth = _ch.depth + 2;
                }
                else
                {
                    _ch.depth = _ch.depth - 2;
                }
            }
            SetDepth(tran.GetChild(i), flag);
        }
    }

    private void SetRoleOrder(Transform tran, int value)
    {
        // Spine order is offset from the main panel's sorting order, e.g. panel 10 with value 3
        // gives 13.
        int index = transform.GetComponent<UIPanel>().sortingOrder;
        tran.GetComponent<SpinePlugin>().SetSortOrder(index + value);
    }
    private void SetRoleDesPanel(Transform tran, int value)
    {
        // Sets the description panel's order directly, for a value already offset from the main
        // panel by the caller.
        tran.GetComponent<UIPanel>().sortingOrder = value;
    }



    //加载界面资源
    public override void initRes(System.Action<UnityEngine.Object> cb_finished) {
        //选择人物底框
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/ditu_x", null, delegate(Texture t, System.Object p)
        {
            base.transform.Find("Right/buttom").GetComponent<UITexture>().mainTexture = t;
        }
        );
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/ditu_s", null, delegate (Texture t, System.Object p)
        {
            base.transform.Find("Right/Head").GetComponent<UITexture>().mainTexture = t;
        }
        );
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, delegate(UIAtlas t, System.Object p)       
        {
            a = t;
            UISprite u1 = transform.Find("Back").GetComponent<UISprite>();
            u1.atlas = a;
            u1.spriteName = "jjc_bx";
            UISprite u2 = transform.Find("Back/sprite").GetComponent<UISprite>();
            u2.atlas = a;
            u2.spriteName = "ditu_fhjt";   
       }
       );
        // Looks up RoleList here if initData has not set it yet.
        if (RoleList == null)
        {
            RoleList = base.transform.Find("Right/Roles");
        }
        for (int i = 0; i < RoleList.childCount; i++)
        {
            // i is passed as the callback's parameter and unboxed with (int)p, so each callback
            // writes to its own slot by sibling index.
            resLoad.Instance.loadResAsync<Texture>("BigBg/ui/selectRole/xr_zt",i, delegate(Texture t, System.Object p)
            {
                RoleList.GetChild((int)p).GetComponent<UITexture>().mainTexture = t;
            }
            );
        }
        // Called right after the loads are started, so the textures and atlas may arrive after the
        // finished callback.
        cb_finished(this);
    }
      
}
