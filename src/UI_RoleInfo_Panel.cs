/*
 * Runs the role panel, with its attribute, equipment/backpack, skill and XFS tabs and a spine
 * model of the role. Awake caches child transforms, loads textures and an atlas, and wires click
 * handlers and guide bindings. initRes prepares a hidden spine effect, and initData takes a
 * D_RoleInfo, opens the attribute tab, builds the model and sets up the XFS toggle. onShow
 * registers server command handlers that refresh the sub-panels (Equipment_Panel, Backpack_Panel,
 * Skill_Panel, PlayerInfo_Panel, xfs_Panel), and onHide unregisters them. onHide also destroys the
 * model and resets the per-tab flags, so each tab's first open after a show passes true to its
 * sub-panel.
 */
using structDefine;
using System.Collections.Generic;
using UnityEngine;
using static uiDefine;

public class UI_RoleInfo_Panel : _baseUi
{

    Transform Btn_Close;
    Transform Equipment;
    public Transform Backpack;
    public Transform PlayerInfo;
    Transform Skill;
    Transform Xfs;
    Transform SkillRedPoint;
    Transform button_UpLv;
    public Transform Adjust;
    Transform btn_xfs;
    UITexture BG;
    /// <summary>
    /// di, jn and xfs hold the tab backgrounds that CheckToggle swaps into BG. Each stays null
    /// until its load callback in Awake runs, so switching tabs before then sets BG.mainTexture to
    /// null.
    /// </summary>
    Texture di;
    Texture jn;
    Texture xfs;

    Transform SkillSelected;

    /// <summary>
    /// Passed boxed to initData. roleInfo supplies job, name, level, exp, stats and skill levels.
    /// The delegates are the actions this panel and its sub-panels trigger; this class itself
    /// invokes RoleLVUp, SortOrder and CloseUI.
    /// </summary>
    public struct D_RoleInfo
    {
        /// <summary>
        /// Compared with roleInfo.exp in upLvOnClick, and overwritten by cbActorLvUp with the first
        /// argument of fc_roleLvup.
        /// </summary>
        public int nextLevelExp;
        public getRoleInfo roleInfo;
        public System.Action<ushort, ushort> PutOn;
        public System.Action RoleLVUp;
        public System.Action<ushort> SkillUp;
        public System.Action SortOrder;
        public System.Action CloseUI;
        public System.Action qiHun;
        public System.Action<ushort> useQihunStone;
    }
    /// <summary>
    /// A struct stored in a field, so writes such as dr.nextLevelExp change this panel's copy only.
    /// </summary>
    public D_RoleInfo dr;
    /// <summary>
    /// Filled by the createRole callback. CheckToggle tests Actor.parent for null before touching
    /// the model, because the model may not exist yet or may have been destroyed by onHide.
    /// </summary>
    public createObject.OBJECT_INFO Actor;
    Transform jobInfo;
    Transform RoleName;
    UIAtlas sharedAtlas;

    /// <summary>
    /// Created hidden by initRes. setXfsToggle plays it only while the current main task id is
    /// exactly 10024.
    /// </summary>
    SpinePlugin spef;
    #region 生命周期

    /// <summary>
    /// Every lookup uses a fixed hierarchy path. If a node is renamed or moved, Find returns null
    /// and the following GetComponent, SetHande or Register call throws.
    /// </summary>
    private void Awake()
    {
        Equipment = transform.Find("Content/AttributeAndEquip/Equipment_Panel");
        Backpack = transform.Find("Content/AttributeAndEquip/Backpack_Panel");
        PlayerInfo = transform.Find("Content/AttributeAndEquip/PlayerInfo_Panel");
        Skill = transform.Find("Content/Skill_Panel");
        Adjust = transform.Find("Content/AttributeAndEquip/Adjust_Panel");
        Xfs = transform.Find("Content/XFS_Panel");
        SkillRedPoint = transform.Find("Skill_Toggle/point");
        jobInfo = transform.Find("Content/Professional_Sprite");
        RoleName = transform.Find("Content/PlayerName_Label");
        btn_xfs = transform.Find("XFS_Toggle");
        BG = transform.Find("bg").GetComponent<UITexture>();
        Btn_Close = transform.Find("Btn_Close");
        // The shared atlas skins the close button, the skill exp bar and the skill red point here.
        // initData loads the same atlas again for the job sprite.
        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, delegate (UIAtlas _a, object go)
        {
            sharedAtlas = _a;
            Btn_Close.GetComponent<UISprite>().atlas = sharedAtlas;
            Btn_Close.GetComponent<UISprite>().spriteName = "close1";
            UISprite _slide_exp = transform.Find("Content/Skill_Panel/Gold/Exp").GetComponent<UISprite>();
            _slide_exp.atlas = sharedAtlas;
            _slide_exp.spriteName = "EXP_m";
            UISprite _redPoint = transform.Find("Skill_Toggle/point").GetComponent<UISprite>();
            _redPoint.atlas = sharedAtlas;
            _redPoint.spriteName = "rad_1";
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/Shared/kuangs1", null, delegate (Texture t, object p) { transform.Find("Frame/Head").GetComponent<UITexture>().mainTexture = t; });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/Shared/kuangx1", null, delegate (Texture t, object p) { transform.Find("Frame/Down").GetComponent<UITexture>().mainTexture = t; });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/Shared/titleb", null, delegate (Texture t, object p) { transform.Find("Frame/Title").GetComponent<UITexture>().mainTexture = t; });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/roleInfo/js_shuxdi", null, delegate (Texture t, object p) { PlayerInfo.Find("BG").GetComponent<UITexture>().mainTexture = t; });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/roleInfo/js_beibao", null, delegate (Texture t, object p) { Backpack.GetComponent<UITexture>().mainTexture = t; });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, delegate (Texture t, object p) { transform.Find("Mask").GetComponent<UITexture>().mainTexture = t; });
        // di is stored and also applied right away, which makes the attribute background the
        // default.
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/roleInfo/js_di", null, delegate (Texture t, object p) {
            di = t;
            BG.mainTexture = di;
        });
        // jn and xfs are only stored here. They reach BG when Skill_Toggle or XFS_Toggle is
        // selected.
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/roleInfo/js__jn", null, delegate (Texture t, object p) {
            jn = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/roleInfo/js_xfsdi", null, delegate (Texture t, object p) {
            xfs = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/roleInfo/js_jn1", null, delegate (Texture t, object p) { Skill.Find("Upneed").GetComponent<UITexture>().mainTexture = t; });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/roleInfo/js_jn2", null, delegate (Texture t, object p) { Skill.Find("SkillDes_Sprite").GetComponent<UITexture>().mainTexture = t; });
        button_UpLv = transform.Find("Content/AttributeAndEquip/Equipment_Panel/Exp/Upgrade_Button");


        setFont(transform);
        // All four tab toggles share ToggleOnClick, which passes the clicked object's name to
        // CheckToggle. The GameObject names must therefore match CheckToggle's case labels
        // exactly.
        UIEventListener.Get(transform.Find("Btn_Close")).SetHande(closeRoleInfo);
        UIEventListener.Get(button_UpLv).SetHande(upLvOnClick);
        UIEventListener.Get(transform.Find("Attribute_Toggle")).SetHande(ToggleOnClick);
        UIEventListener.Get(transform.Find("Equip_Toggle")).SetHande(ToggleOnClick);
        UIEventListener.Get(transform.Find("Skill_Toggle")).SetHande(ToggleOnClick);

        UIEventListener.Get(transform.Find("XFS_Toggle")).SetHande(ToggleOnClick);
        UIEventListener.Get(Backpack.Find("Btn_ZL")).SetHande(SortClick);

        //图形化引导
        GuideTask_10024();
        // Each guide string is a list of comma pairs separated by '|'. Entries containing 10024
        // tie in with GuideTask_10024 and setXfsToggle.
        BtnGuideRegisterMgr.Instance.Register(transform.Find("Equip_Toggle").gameObject, "10004,1|10024,1");
        BtnGuideRegisterMgr.Instance.Register(button_UpLv.gameObject, "10006,1");
        BtnGuideRegisterMgr.Instance.Register(Btn_Close.gameObject, "10004,4|10006,3|10015,4|10017,4|10024,8|10113,5");
        BtnGuideRegisterMgr.Instance.Register(transform.Find("Skill_Toggle").gameObject, "10015,1|10017,1");

        // The red point is computed from GameData._roleInfo, not from dr, because Awake runs
        // before initData provides dr.
        ShowHideRedPoint();
    }
    /// <summary>
    /// Shows the skill red point as soon as one skill in dSkillInfo has value 0 while the role
    /// level is at least that skill's learnLv. For example, lv 20 with a skill whose learnLv is 15
    /// and value 0 shows the point and returns at once. Only when no skill qualifies does it send
    /// fc_getRedPoint for the Skill type and hide the point. cbActorLvUp and cbSkillLvUp call it
    /// again after changes.
    /// </summary>
    void ShowHideRedPoint()
    {
        foreach (var c in Common.Singleton<GameData>.Instance._roleInfo.dSkillInfo)
        {
            if (Common.Singleton<GameData>.Instance._roleInfo.lv >= Common.Singleton<GameData>.Instance._ldb.getSkillDesInfo(c.Key).learnLv && c.Value == 0)
            {
                SkillRedPoint.gameObject.SetActive(true);
                return;
            }
        }
        Common.Singleton<cmdAssign>.Instance.sendCmd(cmdAssign.CMD.fc_getRedPoint, new object[] { new List<E_RedPointType>() { E_RedPointType.Skill } });
       SkillRedPoint.gameObject.SetActive(false);
    }


    /// <summary>
    /// cb_finished is called only inside the load callback, so the panel reports itself ready only
    /// once spef exists. spef is parented under this panel on layer 5 (Unity's UI layer), scaled by
    /// 100 and left inactive until setXfsToggle needs it.
    /// </summary>
    public override void initRes(System.Action<UnityEngine.Object> cb_finished)
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/qhEf", null, (_q, _) =>
        {
            spef = Instantiate(_q);
            spef.gameObject.layer = 5;
            spef.transform.SetParent(transform);
            spef.transform.localPosition = new Vector3(-510, -76, 0);
            spef.transform.localScale = Vector3.one * 100;
            spef.gameObject.SetActive(false);
            cb_finished(this);
        });
    }
    /// <summary>
    /// cbNewItem serves both fc_analyWeapon and nf_newItem. Every Register here has a matching
    /// UnRegister in onHide, so a handler added to this list needs its counterpart there.
    /// </summary>
    public override void onShow()
    {
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_roleLvup, cbActorLvUp);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_itemSlotChange, cbEquipState);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_skillLvup, cbSkillLvUp);

        // 炼化武器网络协议
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_analyWeapon, cbNewItem);
        // 使用物品的协议
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_useItem, cbUseItem);

        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_itemCount, cbItemChange);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_itemDel, cbItemDel);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_newItem, cbNewItem);

        //音律升级
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_roleAttrPoints,cbRoleAttrPoints);
        //吸附
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_xifuQihun, cbQiHunInfo);
        // 使用器魂石
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_useQiHunStone, cbUseQiHunStone);
    }
    /// <summary>
    /// Acts only while guide 10024 is running. It scans bag slots from bagIndexBegin up to
    /// bagIndexBegin + maxBagCount (for example 20 and 40 give slots 20 to 59) for a level-10
    /// weapon matching the role's job. If none is found, the guide is moved to step 4.
    /// </summary>
    void GuideTask_10024()
    {
        if(GuideMgr.Instance.DoingTaskId == 10024)
        {
            bool equip = false;
            for (ushort i = Common.Singleton<GameData>.Instance._ldb.getConfigInfo().bagIndexBegin; i < Common.Singleton<GameData>.Instance._ldb.getConfigInfo().bagIndexBegin+ Common.Singleton<GameData>.Instance._ldb.getConfigInfo().maxBagCount; ++i)
            {
                if (Common.Singleton<GameData>.Instance._roleInfo.dItem.ContainsKey(i) && Common.Singleton<GameData>.Instance._roleInfo.dItem[i].isEquip)
                {
                    // The cast relies on every item with isEquip set being an equipInfo. Any other
                    // type would throw InvalidCastException.
                    equipInfo v_e = (equipInfo)Common.Singleton<GameData>.Instance._roleInfo.dItem[i];
                    if (v_e.iType == dataDefine.ITEMTYPE.itWEAPON&&v_e.job==Common.Singleton<GameData>.Instance._roleInfo.job&&v_e.lv==10)
                    {
                        equip = true;
                        break;
                    }
                }
            }
            if(!equip)
            GuideMgr.Instance.SetCurStep = (byte)4;
        }
            
    }

    /// <summary>
    /// data must be a boxed D_RoleInfo, otherwise the cast throws. Equipment_Panel is given this
    /// panel before the tab and model setup. A job outside the four cases leaves the job sprite
    /// name unchanged.
    /// </summary>
    public override void initData(object data)
    {
        dr = (D_RoleInfo)data;
        Equipment.GetComponent<Equipment_Panel>().Init(this);
        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, delegate (UIAtlas a, object go)
        {
            UISprite _w = jobInfo.GetComponent<UISprite>();
            _w.atlas = a;
            switch (dr.roleInfo.job)
            {
                case dataDefine.JOB.JOB_JJ: _w.spriteName = "job11"; break;
                case dataDefine.JOB.JOB_FY: _w.spriteName = "job22"; break;
                case dataDefine.JOB.JOB_SR: _w.spriteName = "job33"; break;
                case dataDefine.JOB.JOB_YH: _w.spriteName = "job44"; break;
                default: break;
            }
        });
        RoleName.GetComponent<UILabel>().text = dr.roleInfo.name;
        // At this point Actor.parent is still null, or destroyed by the last onHide, so SetActor
        // is skipped. createRole then builds a fresh model.
        CheckToggle("Attribute_Toggle");
        createRole();
        setXfsToggle();
    }




    /// <summary>
    /// Clears RolePos, then asks createObject for the job's model with the item type at slot 8 of
    /// GameData._roleInfo.dItem (0 if that slot is empty). In the callback the model is parented,
    /// scaled by 100, looped on idle, and sorted one above the panel on layer 5. Its skin comes
    /// from an equipped weapon.
    /// </summary>
    void createRole()
    {
        Transform _rolePos = transform.Find("RolePos");
        for (int i = 0; i < _rolePos.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount does not shrink while
            // this loop runs.
            Destroy(_rolePos.GetChild(i).gameObject);
        }
        ushort fashionTypeId = 0;
        // Slot 8 is also the slot whose change makes cbEquipState rebuild the model.
        if (Common.Singleton<GameData>.Instance._roleInfo.dItem.ContainsKey(8) && Common.Singleton<GameData>.Instance._roleInfo.dItem[8] != null)
        {
            fashionTypeId = Common.Singleton<GameData>.Instance._roleInfo.dItem[8].itemCount.typeId;
        }

        new createObject().createRole(Common.Singleton<GameData>.Instance.JobToTypeId(dr.roleInfo.job), fashionTypeId, 0,
        x =>
        {
            Actor = x;
            Actor.parent.transform.SetParent(transform.Find("RolePos"));
            Actor.parent.transform.localPosition = Vector3.zero;
            Actor.parent.transform.localScale = new Vector3(100, 100, 100);
            Actor.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, s => { }, "idle"));
            Actor.sp.SetSortOrder(GetComponent<UIPanel>().sortingOrder + 1);
            Actor.parent.gameObject.layer = 5;
            Actor.sp.gameObject.layer = 5;

            // The skin stays "0" when no weapon is equipped. With several itWEAPON entries, the
            // last one in the list decides the skin and weapon effect.
            var _fashionId = "0";

            List<equipInfo> _lequip = dr.roleInfo.getEquipedEquip();
            if (_lequip != null)
            {
                for (int i = 0; i < _lequip.Count; i++)
                {
                    if (_lequip[i].iType == dataDefine.ITEMTYPE.itWEAPON)
                    {
                        _fashionId = _lequip[i].itemCount.typeId.ToString();

                        byte _partId = (byte)_lequip[i].getWeaponLight();
                        Actor.sp.setWeaponEffect(_partId);
                    }
                }
            }
            Actor.sp.SetSkin(_fashionId);
        });
    }

    /// <summary>
    /// Stacks the sub-panels relative to sortOrder. For example, sortOrder 10 gives the root 10/10,
    /// Equipment and the backpack grid 10/12, Adjust 12/14, PlayerInfo 12/15 and TipsPanel 12/16
    /// (sortingOrder/depth). The rotate spine goes two orders above the root so it draws over the
    /// skill panel.
    /// </summary>
    public override void setSortOrder(int sortOrder)
    {
        UIPanel _panel = GetComponent<UIPanel>();
        _panel.sortingOrder = sortOrder;
        _panel.depth = sortOrder;
        UIPanel _p = transform.Find("Content/AttributeAndEquip/Equipment_Panel").GetComponent<UIPanel>();
        _p.sortingOrder = sortOrder;
        _p.depth = _panel.depth + 2;
        _p = Adjust.GetComponent<UIPanel>();
        _p.sortingOrder = sortOrder + 2;
        _p.depth = sortOrder + 4;
        _p = PlayerInfo.GetComponent<UIPanel>();
        _p.sortingOrder = sortOrder + 2;
        _p.depth = sortOrder + 5;
        _p = transform.Find("Content/AttributeAndEquip/PlayerInfo_Panel/TipsPanel").GetComponent<UIPanel>();
        _p.sortingOrder = sortOrder + 2;
        _p.depth = _panel.depth + 6;
        _p = transform.Find("Content/AttributeAndEquip/Backpack_Panel/Backpack").GetComponent<UIPanel>();
        _p.sortingOrder = sortOrder;
        _p.depth = _panel.depth + 2;
        // The instance is named "rotate" below, so later calls find it and only re-sort and replay
        // it instead of creating another.
        if (transform.Find("Content/Skill_Panel/rotate/rotate") == null)
        {
            Common.Singleton<resLoad>.Instance.loadRes("Prefab/spine/ui/rotate", obj =>
            {
                GameObject go = Instantiate(obj as GameObject);
                go.name = "rotate";
                go.transform.SetParent(transform.Find("Content/Skill_Panel/rotate"));
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = new Vector3(83.3f, 83.3f, 100);
                SpinePlugin _goSp = go.GetComponent<SpinePlugin>();
                _goSp.SetSortOrder(sortOrder + 2);
                _goSp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name => { }, "anim_5"));
            });
        }
        else
        {
            SpinePlugin _rSp = transform.Find("Content/Skill_Panel/rotate/rotate").GetComponent<SpinePlugin>();
            _rSp.SetSortOrder(sortOrder + 2);
            _rSp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name => { }, "anim_5"));
        }
    }
    /// <summary>
    /// Reverses onShow and initData. It destroys the model, lets xfs_Panel delete its objects,
    /// removes every handler registered in onShow, resets the tab flags and the sort cooldown, and
    /// closes the PlayerInfo popup.
    /// </summary>
    public override void onHide()
    {
        //Destroy Actor
        for (int i = 0; i < transform.Find("RolePos").childCount; i++)
        {
            Destroy(transform.Find("RolePos").GetChild(i).gameObject);
        }
        Xfs.GetComponent<xfs_Panel>().deleteGo();
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_roleLvup, cbActorLvUp);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_itemSlotChange, cbEquipState);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_skillLvup, cbSkillLvUp);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_useItem, cbUseItem);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_itemCount, cbItemChange);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_itemDel, cbItemDel);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_newItem, cbNewItem);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_roleAttrPoints, cbRoleAttrPoints);
        //炼化武器网络协议
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_analyWeapon, cbNewItem);
        //吸附
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_xifuQihun, cbQiHunInfo);
        // 使用器魂石
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_useQiHunStone, cbUseQiHunStone);
        // With these set back to true, the next opening of each tab passes true to its sub-panel's
        // init.
        attributeFlag = true;
        equipFlag = true;
        SkillFlag = true;
        XfsFlag = true;
        Sortflag = true;
        PlayerInfo.GetComponent<PlayerInfo_Panel>().Close();
    }
    #endregion

    #region 公开函数
    public void OpenAdjustPanel(bool flag)
    {
        Adjust.gameObject.SetActive(flag);
    }
    #endregion

    #region 事件响应
    /// <summary>
    /// Moves Skill_Panel's selected-skill transform back under Skill_Panel before dr.CloseUI runs.
    /// </summary>
    private void closeRoleInfo(GameObject go, params object[] _params)
    {
        SkillSelected = Skill.GetComponent<Skill_Panel>().SkillSelect;
        if (SkillSelected != null)
        {
            SkillSelected.SetParent(transform.Find("Content/Skill_Panel"));
        }
        dr.CloseUI();
    }
    private void ToggleOnClick(GameObject go, params object[] _params)
    {
        CheckToggle(go.name);
    }

    bool Sortflag = true;
    /// <summary>
    /// Sorting only runs while the backpack's ItemToggle is on. After one sort, OpenButton blocks
    /// further sorts for 5 seconds, and clicks during that time only show a message.
    /// </summary>
    private void SortClick(GameObject go, params object[] _params)
    {
        if(Backpack.Find("ItemToggle").GetComponent<UIToggle>().value)
        {
            if (Sortflag)
            {
                dr.SortOrder();
                Sortflag = false;
                StartCoroutine(OpenButton());
            }
            else
            {
                Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("操作频繁");
            }
        }
    }
    /// <summary>
    /// WaitForSeconds counts scaled time, so the 5-second cooldown follows Time.timeScale. onHide
    /// also clears the cooldown directly.
    /// </summary>
    System.Collections.IEnumerator OpenButton()
    {
        yield return new WaitForSeconds(5f);
        Sortflag = true;
    }
    #endregion

    #region 描述
    /// <summary>
    /// Each flag is true until its tab is first opened after a show. It is passed to that
    /// sub-panel's init and then cleared.
    /// </summary>
    bool attributeFlag = true;
    bool equipFlag = true;
    bool SkillFlag = true;
    bool XfsFlag = true;
    /// <summary>
    /// Each case initialises its sub-panel with the tab's flag, swaps the background and clears the
    /// flag. The attribute, equipment and skill tabs show the model, name and job icon, while XFS
    /// hides them. After the switch, every call (including unknown names) closes the PlayerInfo
    /// popup and sets the named UIToggle on, so calls from initData also update the toggle state.
    /// </summary>
    public void CheckToggle(string name)
    {
        switch (name)
        {
            case "Attribute_Toggle":
                {
                    PlayerInfo.GetComponent<PlayerInfo_Panel>().getRoleInfo(this, attributeFlag);
                    BG.mainTexture = di;
                    attributeFlag = false;
                    if (Actor.parent != null)
                    {
                        SetActor(true);
                    }
                    RoleName.gameObject.SetActive(true);
                    jobInfo.gameObject.SetActive(true);
                }
                break;
            case "Equip_Toggle":
                {

                    Backpack.GetComponent<Backpack_Panel>().Init(this, equipFlag);
                    BG.mainTexture = di;
                    equipFlag = false;
                    if (Actor.parent != null)
                    {
                        SetActor(true);
                    }
                    RoleName.gameObject.SetActive(true);
                    jobInfo.gameObject.SetActive(true);
                }
                break;
            case "Skill_Toggle":
                {
                    Skill.GetComponent<Skill_Panel>().Init(this, SkillFlag);
                    BG.mainTexture = jn;
                    SkillFlag = false;
                    if (Actor.parent != null)
                    {
                        SetActor(true);
                    }
                    RoleName.gameObject.SetActive(true);
                    jobInfo.gameObject.SetActive(true);
                }
                break;
            case "XFS_Toggle":
                {
                    Xfs.GetComponent<xfs_Panel>().initUI(this, XfsFlag);
                    BG.mainTexture = xfs;
                    XfsFlag = false;
                    if (Actor.parent != null)
                    {
                        SetActor(false);
                    }
                    RoleName.gameObject.SetActive(false);
                    jobInfo.gameObject.SetActive(false);
                }
                break;
            default:
                break;
        }
        PlayerInfo.GetComponent<PlayerInfo_Panel>().Close();
        Transform tgl = transform.Find(name);
        if (tgl != null)
        {
            tgl.GetComponent<UIToggle>().Set(true);
        }
    }
    /// <summary>
    /// 激活/取消制作角色的模型逻辑
    /// </summary>
    private void SetActor(bool flag)
    {
        // When shown, the model is re-skinned from slot 1 of GameData._roleInfo. An empty slot or
        // a non-equip item gives skin "0" with weapon effect 0. Otherwise the item's typeId and
        // weapon light are applied.
        Actor.parent.SetActive(flag);
        if (flag)
        {
            itemInfo _item = Common.Singleton<GameData>.Instance._roleInfo.getItemBySlot(1);
            equipInfo _equip = null;
            if (_item != null)
            {
                if (_item.isEquip)
                {
                    _equip = (equipInfo)_item;
                }
            }

            if (_equip == null)
            {
                Actor.sp.SetSkin("0");
                Actor.sp.setWeaponEffect(0);
            }
            else
            {
                Actor.sp.SetSkin(_equip.itemCount.typeId.ToString());
                byte _partId = (byte)_equip.getWeaponLight();
                Actor.sp.setWeaponEffect(_partId);
            }
        }
    }

    /// <summary>
    /// Two checks run in order. First exp must reach nextLevelExp, then level must be below
    /// roleMaxLv. For example, exp 500, nextLevelExp 400, lv 30 and roleMaxLv 30 give the max-level
    /// message. Only the confirmed box calls dr.RoleLVUp; nothing here changes the level.
    /// </summary>
    private void upLvOnClick(GameObject go, params object[] _params)
    {
        if (dr.roleInfo.exp >= dr.nextLevelExp)
        {
            if (dr.roleInfo.lv >= Common.Singleton<GameData>.Instance._ldb.getConfigInfo().roleMaxLv)
            {
                Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("您已达最高等级!!!");
                return;
            }
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("确认升级吗？", y => { dr.RoleLVUp(); y.Close(); }, n => { n.Close(); });

        }
        else
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("升级经验不够!!!");
        }
    }
    #endregion



    #region 协议
    //等级提升
    private void cbActorLvUp(object[] ojb)
    {
        // The unboxing cast needs the boxed value to be exactly an int.
        dr.nextLevelExp = (int)ojb[0];
        // Plays a one-shot level-up spine over the panel. It destroys itself when the completion
        // callback reports anim_1.
        Common.Singleton<resLoad>.Instance.loadRes("Prefab/spine/ui/roleLvup",
        obj =>
        {
            GameObject go = Instantiate(obj as GameObject);
            go.layer = 5;
            go.transform.SetParent(transform);
            go.transform.localPosition = new Vector3(-182f, -93f, 0);
            go.transform.localScale = new Vector3(150f, 150f, 150f);
            SpinePlugin _go = go.GetComponent<SpinePlugin>();
            _go.SetSortOrder(GetComponent<UIPanel>().sortingOrder + 2);
            _go.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name =>
            {
                if (name == "anim_1") { Destroy(_go.gameObject); }
            }, "anim_1"));
        });
        PlayEffect.Play(EFFECT_TYPE.LEVELUP);
        PlayerInfo.GetComponent<PlayerInfo_Panel>().Refresh(this);
        Equipment.GetComponent<Equipment_Panel>().cbActorLvUp();
        // Only sub-panels that have already been built are refreshed. Others build from current
        // data when first opened.
        if (Skill.GetComponent<Skill_Panel>().initState)
            Skill.GetComponent<Skill_Panel>().Refresh();

        if (Backpack.GetComponent<Backpack_Panel>().InitState)
            Backpack.GetComponent<Backpack_Panel>().Refresh();
        ShowHideRedPoint();
        // Forces the skill panel to re-initialise with true the next time its tab is chosen.
        SkillFlag = true;
    }
    //装备状态改变（穿脱）
    private void cbEquipState(object[] ojb)
    {
        // The slots arrive as boxed ushorts. If either slot is an on-body slot, Equipment and
        // PlayerInfo refresh and the built backpack updates. A slot 8 change rebuilds the model,
        // and a weapon change re-skins it. For example, moving a weapon from bag slot 30 to slot 1
        // refreshes Equipment, plays WEAR and sets the skin to its typeId. Moves between non-body
        // slots only update the backpack.
        ushort oldSlot = (ushort)ojb[0];
        ushort newSlot = (ushort)ojb[1];
        if (Common.Singleton<GameData>.Instance.checkOnPut(oldSlot) || Common.Singleton<GameData>.Instance.checkOnPut(newSlot))
        {
            Equipment.GetComponent<Equipment_Panel>().cbEquipState();
            PlayerInfo.GetComponent<PlayerInfo_Panel>().Refresh(this);
            Backpack_Panel _b = Backpack.GetComponent<Backpack_Panel>();
            if (_b.InitState)
            {
                _b.cbItemState(oldSlot, newSlot);
            }
            if (newSlot == 8)
            {
                createRole();
                // When slot 8 is involved, the fashion count is refreshed for the other slot of
                // the move.
                _b.cbFashionCount(oldSlot);
            }
            if (oldSlot == 8)
            {
                createRole();
                _b.cbFashionCount(newSlot);
            }

            //刷新模型
            if (newSlot >= 1 && newSlot <= 8)
            {
                PlayEffect.Play(EFFECT_TYPE.WEAR);
            }
            if (newSlot == 1)
            {
                itemInfo _item = Common.Singleton<GameData>.Instance._roleInfo.getItemBySlot(1);
                equipInfo _equip = null;
                if (_item != null)
                {
                    if (_item.isEquip)
                    {
                        _equip = (equipInfo)_item;
                    }
                }
                if (_equip == null)
                {
                    Actor.sp.SetSkin("0");
                }
                else
                {
                    Actor.sp.SetSkin(_equip.itemCount.typeId.ToString());
                    byte _partId = (byte)_equip.getWeaponLight();
                    Actor.sp.setWeaponEffect(_partId);
                }
            }
            // Taking the item out of slot 1 resets the model to the bare skin.
            if (oldSlot == 1)
            {
                Actor.sp.SetSkin("0");
                Actor.sp.setWeaponEffect(0);//0 关闭武器光效
            }
        }
        else
        {
            Backpack.GetComponent<Backpack_Panel>().cbItemState(oldSlot, newSlot);
        }
    }

    //技能升级
    private void cbSkillLvUp(object[] ojb)
    {
        // Arguments are a boxed ushort skill id and a boxed short level. getSkillId(job, n) is
        // used as a per-job index. Skill 6 copies skill 1's new level, skill 7 is set to the lower
        // of skills 2 and 3, and skill 8 to the lower of skills 4 and 5. For example, levels 4 and
        // 3 give skill 7 the value 3. If skill 7 was 2, the skill panel is refreshed for skill 7
        // as well.
        Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("技能提升成功");
        ushort _skillId = (ushort)ojb[0];
        short _lv = (short)ojb[1];
        if (_skillId == Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 1))
        {
            dr.roleInfo.dSkillInfo[Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 6)] = _lv;
            Skill.GetComponent<Skill_Panel>().cbSkillLvUp(Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 6));
        }
        if (_skillId == Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 2) || _skillId == Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 3))
        {
            // The dictionary indexer throws KeyNotFoundException if the job's skill 7 id is
            // missing from dSkillInfo.
            short curDrugIncrease = dr.roleInfo.dSkillInfo[Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 7)];
            if (dr.roleInfo.dSkillInfo[Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 2)] >= dr.roleInfo.dSkillInfo[Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 3)])
            {
                dr.roleInfo.dSkillInfo[Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 7)] = dr.roleInfo.dSkillInfo[Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 3)];
            }
            else
            {
                dr.roleInfo.dSkillInfo[Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 7)] = dr.roleInfo.dSkillInfo[Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 2)];
            }
            if (dr.roleInfo.dSkillInfo[Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 7)] > curDrugIncrease)
            {
                Skill.GetComponent<Skill_Panel>().cbSkillLvUp(Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 7));
            }
        }
        if (_skillId == Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 5) || _skillId == Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 4))
        {
            short curDefIncrease = dr.roleInfo.dSkillInfo[Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 8)];
            if (dr.roleInfo.dSkillInfo[Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 4)] >= dr.roleInfo.dSkillInfo[Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 5)])
            {
                dr.roleInfo.dSkillInfo[Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 8)] = dr.roleInfo.dSkillInfo[Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 5)];
            }
            else
            {
                dr.roleInfo.dSkillInfo[Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 8)] = dr.roleInfo.dSkillInfo[Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 4)];
            }
            if (dr.roleInfo.dSkillInfo[Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 8)] > curDefIncrease)
            {
                Skill.GetComponent<Skill_Panel>().cbSkillLvUp(Common.Singleton<GameData>.Instance.getSkillId(dr.roleInfo.job, 8));
            }
        }
        Skill.GetComponent<Skill_Panel>().cbSkillLvUp(_skillId);
        PlayerInfo.GetComponent<PlayerInfo_Panel>().Refresh(this);
        Equipment.GetComponent<Equipment_Panel>().cbSkillLvUp();
        ShowHideRedPoint();
    }
    //使用物品的回复
    private void cbUseItem(object[] ojb)
    {


        // An empty list of gained items shows nothing.
        List<structDefine.itemCount> lcount = (List<structDefine.itemCount>)ojb[0];
        if (lcount.Count == 0) return;
        Common.Singleton<UI_ItemPlusMgr>.Instance.NewPlus(lcount);
    }
    //道具数量改变
    private void cbItemChange(object[] ojb)
    {
        // Slots from bagIndexBegin up to, but not including, wareHouseIndexBegin are bag slots and
        // update the backpack count. Fashion slots update the fashion count. Any other slot is
        // ignored.
        structDefine.itemInfo _item = (structDefine.itemInfo)ojb[0];
        if (_item.slot >= Common.Singleton<GameData>.Instance._ldb.getConfigInfo().bagIndexBegin && _item.slot < Common.Singleton<GameData>.Instance._ldb.getConfigInfo().wareHouseIndexBegin)
        {
            Backpack.GetComponent<Backpack_Panel>().cbItemCount(_item.slot);
        }
        else if (Common.Singleton<GameData>.Instance.checkInFashion(_item.slot))
        {
            Backpack.GetComponent<Backpack_Panel>().cbFashionCount(_item.slot);
        }


    }
    //删除物品
    private void cbItemDel(object[] ojb)
    {
        // The checks run in order (on-body, bag, fashion) and only the first match updates a
        // panel.
        ushort _slot = (ushort)ojb[0];
        if (Common.Singleton<GameData>.Instance.checkOnPut(_slot))
        {
            Equipment.GetComponent<Equipment_Panel>().cbEquipState();
        }
        else if (Common.Singleton<GameData>.Instance.checkInBag(_slot))
        {
            Backpack.GetComponent<Backpack_Panel>().cbItemCount(_slot);
        }
        else if (Common.Singleton<GameData>.Instance.checkInFashion(_slot))
        {
            Backpack.GetComponent<Backpack_Panel>().cbFashionCount(_slot);
        }
    }
    /// <summary>
    /// 协议新增道具
    /// </summary>
    /// <param name="ojb"></param>
    private void cbNewItem(object[] ojb)
    {
        // The list is read from index 1, unlike cbUseItem's index 0. Both fc_analyWeapon and
        // nf_newItem route here, so both payloads must carry the list at that index.
        List<structDefine.itemCount> lcount = (List<structDefine.itemCount>)ojb[1];
        Common.Singleton<UI_ItemPlusMgr>.Instance.NewPlus(lcount);
    }



    //吸附器魂
    private void cbQiHunInfo(object[] obj)
    {
        // Index 0 is a boxed success flag. On success the XFS effect is refreshed with xfs_Panel's
        // own refreshInfos, PlayerInfo reloads with true, and the ADSORPTION effect plays.
        bool flag = (bool)obj[0];
        if (flag)
        {
            Xfs.GetComponent<xfs_Panel>().cbRefreshEff(Xfs.GetComponent<xfs_Panel>().refreshInfos);
            PlayerInfo.GetComponent<PlayerInfo_Panel>().getRoleInfo(this, true);
            PlayEffect.Play(EFFECT_TYPE.ADSORPTION);
        }
        else
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("吸附失败");
    }

    //使用器魂石
    private void cbUseQiHunStone(object[] obj)
    {
        Xfs.GetComponent<xfs_Panel>().refreshcoefficientVal();
    }

    //器魂升级
    private void cbRoleAttrPoints(object[] obj)
    {
        var flag= (bool)obj[0];            

        // Free points are the level minus the six allocated stats. For example, lv 40 with agi 5,
        // feat 5, lucky 0, mag 10, str 10 and vit 5 gives 40 - 35 = 5.
        dr.roleInfo.attrPoint = (short)(dr.roleInfo.lv - (dr.roleInfo.agi + dr.roleInfo.feat + dr.roleInfo.lucky + dr.roleInfo.mag + dr.roleInfo.str + dr.roleInfo.vit));
        dr.roleInfo.pAttr.resetAttr();
        PlayerInfo.GetComponent<PlayerInfo_Panel>().Refresh(this);

    }
    /// <summary>
    /// Chooses by main task id. Below 10024 the XFS toggle is hidden and Line is 520 high. Exactly
    /// 10024 plays spef and reveals the toggle when the animation ends; if spef is still null, only
    /// Line's height changes. Above 10024 the toggle is shown with Line at 620.
    /// </summary>
    void setXfsToggle()
    {
        if (Common.Singleton<GameData>.Instance._roleInfo.taskMgr.GetCurMainTaskId() < 10024)
        {
            transform.Find("XFS_Toggle").gameObject.SetActive(false);
            transform.Find("Line").GetComponent<UISprite>().height = 520;
        }
        else if(Common.Singleton<GameData>.Instance._roleInfo.taskMgr.GetCurMainTaskId() == 10024)
        {
            transform.Find("Line").GetComponent<UISprite>().height = 320;
            if (spef!=null)
            {
                // Sorted five above the panel so it draws over the rotate spine and the popups.
                spef.SetSortOrder(GetComponent<UIPanel>().sortingOrder + 2+3);
                spef.gameObject.SetActive(true);
                // The guide binding for the XFS toggle is made from the spine's attack event,
                // during the animation.
                spef.onAttackEvent = () => {
                    BtnGuideRegisterMgr.Instance.Register(transform.Find("XFS_Toggle").gameObject, "10024,4|10136,1");
                };
                spef.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, a =>
                {
                    spef.gameObject.SetActive(false);
                    btn_xfs.gameObject.SetActive(true);
                    transform.Find("Line").GetComponent<UISprite>().height = 620;
                }, "anim_1"));
            }
        }
        else
        {
            transform.Find("XFS_Toggle").gameObject.SetActive(true);
            transform.Find("Line").GetComponent<UISprite>().height = 620;
        }
    }
    #endregion

    private void OnDestroy()
    {
        ClearStaticQuote();
    }

    /// <summary>
    /// Drops this component's references to child transforms, textures and spef when the object is
    /// destroyed.
    /// </summary>
    void ClearStaticQuote()
    {
        Btn_Close = Equipment = Backpack = PlayerInfo = Skill = SkillSelected = button_UpLv = null;
        BG = null;
        di = jn = null;

        spef = null;
    }

    private void Update()
    {
        // Each Space key press while this component updates opens UI_OpenBox_Panel with a
        // one-entry list of itemCount(10001, 1), boxId 1 and an empty Close action.
        if(Input.GetKeyDown(KeyCode.Space))
        {
            Common.Singleton<uiMgr>.Instance.showUi<UI_OpenBox_Panel>(UI_TYPE.UI_OpenBox_Panel, ui=> {
                UI_OpenBox_Panel.OpenBoxStruct _p = new UI_OpenBox_Panel.OpenBoxStruct();

                structDefine.itemCount item = new structDefine.itemCount(10001, 1);
                List<structDefine.itemCount> _l = new List<structDefine.itemCount>();
                _l.Add(item);

                _p.lis = _l;
                _p.boxId = 1;
                _p.Close = () => { };
                ui.initData(_p);
            });
        }
    }
}
