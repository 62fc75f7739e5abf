/*
 * Character-creation screen. Awake finds child widgets by path, loads shared art, spawns the leaf
 * effect and fills the tables keyed by job button name. initData supplies the callbacks and a
 * queue of candidate names; the dice button pops names from that queue and asks for more when it
 * is empty, and refills arrive through sr_randomName, registered in onShow. Enabling the panel
 * selects "jj" and slides the role picture in; create validates the name, then passes job and name
 * to the callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using dataDefine;
using Common;

public class UI_CreateRole_Panel : _baseUi {
    /// <summary>
    /// Passed to initData. The panel keeps this same list and removes names from it, so the
    /// caller's lsRandomName shrinks as names are used.
    /// </summary>
    public struct CreateRoleInfo {
        public List<string> lsRandomName;//随机获取
        public System.Action RandomNameFunc;
        public System.Action<JOB, string> CreateRoleFunc;
        public System.Action BackClickFunc;
    }
    UIPanel panel;
    //职业选择
    UISprite jj;
    UISprite fy;
    UISprite sr;
    UISprite yh;
    List<UISprite> jobPicList = new List<UISprite>();
    /// <summary>
    /// Keyed by job button name; index 0 is the unselected sprite and index 1 the selected one, as
    /// ChangeJob uses them.
    /// </summary>
    Dictionary<string, string[]> roleClickDic = new Dictionary<string, string[]>();
    /// <summary>
    /// CreateRoleClick looks up curObj.name here, so the button object names must match these keys.
    /// </summary>
    Dictionary<string, JOB> jobDic = new Dictionary<string, JOB>();
    //返回按钮
    GameObject backBtn;
    //名字
    GameObject saiziBtn;
    UIInput nameInput;
    GameObject createBtn;
    //人物模型
    GameObject Role;
    UITexture rolePic;
    UITexture roleBg;
    UITexture roleLightPic;
    //背景光
    UITexture bg;
    //光
    UITexture lightPic;
    //背景
    UITexture descripteBg;
    UISprite schoolPic;
    UISprite typePic;
    UITexture descriptePic;
    SpinePlugin selectLightSP;

    /// <summary>
    /// Candidate names not yet used; the front entry is shown and removed each time a name is
    /// taken.
    /// </summary>
    List<string> _lsRondomNames = new List<string>();
    string path = "BigBg/ui/createRole/";
    System.Action _RandomNameFunc;
    System.Action<JOB, string> _CreateRoleFunc;
    System.Action _BackBtnClick;
    /// <summary>
    /// Loaded textures keyed by full path, so switching back to a job reuses what SetTexture
    /// already loaded.
    /// </summary>
    Dictionary<string, Object> nameObjec = new Dictionary<string, Object>();
    Dictionary<string, Texture> luoyeDic = new Dictionary<string, Texture>();
    GameObject luoyeEffect;
    /// <summary>
    /// The selected job button, set by ChangeJob; OnEnable selects "jj".
    /// </summary>
    GameObject curObj;

    public override void initData(object data) {
        CreateRoleInfo siData = (CreateRoleInfo)data;
        _RandomNameFunc = siData.RandomNameFunc;
        _CreateRoleFunc = siData.CreateRoleFunc;
        _lsRondomNames = siData.lsRandomName;
        _BackBtnClick = siData.BackClickFunc;
        // An empty list leaves the input unchanged.
        if (_lsRondomNames.Count > 0) {
            nameInput.value = _lsRondomNames[0];
            _lsRondomNames.RemoveAt(0);
        }
    }

    public override void initRes(System.Action<Object> cb_finished) {
        cb_finished(this);
    }

    /// <summary>
    /// Pairs with the Register in onShow, so name replies aren't handled while the panel is hidden.
    /// </summary>
    public override void onHide() {
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.sr_randomName, notice_randomName);
        //推出去职业图片不显示
        Role.transform.localPosition = new Vector3(-1000, 0, 0);
    }

    public override void onShow() {
        cmdAssign.Instance.Register(cmdAssign.CMD.sr_randomName, notice_randomName);
    }

    /// <summary>
    /// Replaces the whole queue and shows its first entry; param[0] must be a non-empty
    /// List&lt;string&gt;, or the indexing throws.
    /// </summary>
    void notice_randomName(params object[] param) {
        List<string> list = (List<string>)param[0];
        _lsRondomNames.Clear();
        _lsRondomNames.AddRange(list);
        nameInput.value = _lsRondomNames[0];
        _lsRondomNames.RemoveAt(0);
    }

    public override void setSortOrder(int sortOrder) {
        // Depth is one above the requested order, while sortingOrder takes it unchanged.
        panel.depth = sortOrder + 1;
        panel.sortingOrder = sortOrder;
    }

    void Awake() {
        panel = transform.GetComponent<UIPanel>();
        jj = transform.Find("Content/Job/JJ/jj").GetComponent<UISprite>();
        fy = transform.Find("Content/Job/FY/fy").GetComponent<UISprite>();
        sr = transform.Find("Content/Job/SR/sr").GetComponent<UISprite>();
        yh = transform.Find("Content/Job/YH/yh").GetComponent<UISprite>();
        backBtn = transform.Find("Content/BackBtn").gameObject;
        UISprite backBtnSp = backBtn.GetComponent<UISprite>();
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (_atlas, p) => {
            backBtnSp.atlas = _atlas;
        });
        UISprite LeftTop = transform.Find("Content/LeftTop").GetComponent<UISprite>();
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (_atlas, p) => {
            LeftTop.atlas = _atlas;
        });
        saiziBtn = transform.Find("Content/Saizi").gameObject;
        nameInput = transform.Find("Content/Saizi/NameInput").GetComponent<UIInput>();
        createBtn = transform.Find("Content/Saizi/CreateBtn").gameObject;
        Role = transform.Find("Content/Role").gameObject;
        rolePic = transform.Find("Content/Role/RolePic").GetComponent<UITexture>();
        roleBg = transform.Find("Content/Role/RoleBg").GetComponent<UITexture>();
        roleLightPic = transform.Find("Content/Role/RoleLight").GetComponent<UITexture>();
        bg = transform.Find("Content/Bg").GetComponent<UITexture>();
        lightPic = transform.Find("Content/Light").GetComponent<UITexture>();
        descripteBg = transform.Find("Content/Description").GetComponent<UITexture>();
        schoolPic = transform.Find("Content/Description/School").GetComponent<UISprite>();
        typePic = transform.Find("Content/Description/Type").GetComponent<UISprite>();
        descriptePic = transform.Find("Content/Description/Descripe").GetComponent<UITexture>();

        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/ditu_s", null, (sp, p) => {
            transform.Find("Content/TopPic").GetComponent<UITexture>().mainTexture = sp;
        });
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/ditu_x", null, (sp, p) => {
            transform.Find("Content/BottomPic").GetComponent<UITexture>().mainTexture = sp;
        });
        resLoad.Instance.loadResAsync<Texture>(path + "cjjs_jsjs",null,(t,p)=>{
            descripteBg.mainTexture = t;
            descripteBg.MakePixelPerfect();
        });

        // Loaded synchronously from Resources and parented under the panel; both particle
        // renderers get sortingOrder 1000.
        Object luoye = Resources.Load("Default/unityEffect/luoye/effect_luoye");
        luoyeEffect = Object.Instantiate(luoye) as GameObject;
        luoyeEffect.transform.parent = transform;
        luoyeEffect.transform.localPosition = new Vector3(1977, -1560, 0);
        luoyeEffect.transform.Find("qian").GetComponent<ParticleSystemRenderer>().sortingOrder = 1000;
        luoyeEffect.transform.Find("hou").GetComponent<ParticleSystemRenderer>().sortingOrder = 1000;

        // All four job buttons share RoleClick, which reads the clicked object to tell the jobs
        // apart.
        UIEventListener.Get(jj.gameObject).SetHande(RoleClick);
        UIEventListener.Get(fy.gameObject).SetHande(RoleClick);
        UIEventListener.Get(sr.gameObject).SetHande(RoleClick);
        UIEventListener.Get(yh.gameObject).SetHande(RoleClick);
        UIEventListener.Get(saiziBtn).SetHande(ShaiziClick);
        UIEventListener.Get(createBtn).SetHande(CreateRoleClick);
        UIEventListener.Get(backBtn).SetHande(BackClick);

        //列表;
        jobPicList.Add(jj);
        jobPicList.Add(fy);
        jobPicList.Add(sr);
        jobPicList.Add(yh);

        //点击部分;
        roleClickDic.Add("jj", new string[2] { "cjjs_jja", "cjjs_jjl" });
        roleClickDic.Add("fy", new string[2] { "cjjs_fya", "cjjs_fyl" });
        roleClickDic.Add("sr", new string[2] { "cjjs_sra", "cjjs_srl" });
        roleClickDic.Add("yh", new string[2] { "cjjs_yha", "cjjs_yhl" });

        jobDic.Add("jj", JOB.JOB_JJ);
        jobDic.Add("fy", JOB.JOB_FY);
        jobDic.Add("sr", JOB.JOB_SR);
        jobDic.Add("yh", JOB.JOB_YH);

        setFont(transform);
    }
    //返回
    void BackClick(GameObject go, params object[] _params) {
        if (_BackBtnClick != null) _BackBtnClick();
    }

    void OnEnable() {
        // The selection-light Spine object is created once, on the first enable. ChangeJob needs
        // it, so on that first show the selection waits for the load; later it runs at once.
        // Either way, the role slides in half a second later.
        if (selectLightSP != null) {
            ChangeJob(jj.gameObject);
            StartCoroutine(FirstShow());
        } else {
            resLoad.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/selectRoleLight", null, (sp, p) => {
                selectLightSP = Object.Instantiate(sp);
                selectLightSP.gameObject.SetActive(false);
                ChangeJob(jj.gameObject);
                StartCoroutine(FirstShow());
            });
        }


        //lightPic重置动画;
        lightPic.gameObject.SetActive(false);
        lightPic.gameObject.SetActive(true);
    }

    IEnumerator FirstShow() {
        yield return new WaitForSeconds(.5f);
        RolePicMoveInto();
    }
    //人物选择;
    void RoleClick(GameObject obj, params object[] par) {
        // Clicking the job already selected does nothing, which avoids reloading art and replaying
        // the slide.
        if (curObj == obj) return;
        ChangeJob(obj);
        RolePicMoveInto();
        //lightPic重置动画;
        lightPic.gameObject.SetActive(false);
        lightPic.gameObject.SetActive(true);
    }
    //筛子随机名字点击;
    void ShaiziClick(GameObject obj, params object[] par) {
        // When the queue is empty this only sends the request; the name appears later, through
        // notice_randomName.
        if (_lsRondomNames.Count > 0) {
            nameInput.value = _lsRondomNames[0];
            _lsRondomNames.RemoveAt(0);
        } else {
            if (_RandomNameFunc != null) _RandomNameFunc();
        }
    }

    void CreateRoleClick(GameObject obj, params object[] par) {
        string _name = nameInput.value.Trim();
        if (string.IsNullOrEmpty(_name)) {
            UI_MsgBox.Instance.NewBox("角色名不能为空");
            return;
        }
        // Length is counted in bytes of the game encoding, not in characters; it must be 4 to 16
        // bytes, so "abcd" passes and "abc" fails.
        int count = COM.GameEncoding().GetBytes(_name).Length;
        if (count < 4 || count > 16) {
            UI_MsgBox.Instance.NewBox("名字长度不符");
            return;
        }
        List<string> lsIgnoreList = GameData.Instance._ldb.getIgnoreList;
        for (int i = 0; i < lsIgnoreList.Count; i++) {
            // Empty entries are skipped; any other entry found anywhere in the name rejects it.
            if (string.IsNullOrEmpty(lsIgnoreList[i])) continue;
            if (_name.IndexOf(lsIgnoreList[i]) != -1) {
                UI_MsgBox.Instance.NewBox("敏感字不能使用");
                return;
            }
        }
        // curObj comes from ChangeJob, and its name selects the JOB from jobDic.
        if (_CreateRoleFunc != null) _CreateRoleFunc(jobDic[curObj.name], _name);
    }

    /// <summary>
    /// A cached texture is applied at once; otherwise the texture loads asynchronously and is
    /// cached on arrival. MakePixelPerfect runs on both paths, so the widget takes the new
    /// texture's size.
    /// </summary>
    void SetTexture(UITexture textureObj, string name) {
        if (nameObjec.ContainsKey(path + name)) {
            textureObj.mainTexture = nameObjec[path + name] as Texture;
            textureObj.MakePixelPerfect();
        } else {
            resLoad.Instance.loadResAsync<Texture>(path + name, null, (t, p) => {
                textureObj.mainTexture = t;
                textureObj.MakePixelPerfect();
                nameObjec.Add(path + name, t);
            });
        }
    }
    /// <summary>
    /// Sets one texture on both the "qian" and "hou" particle materials. It loads synchronously
    /// from Resources the first time and comes from luoyeDic afterwards; reading .material gives
    /// each renderer its own material instance.
    /// </summary>
    void SetLuoye(string luoye) {
        Material qian = luoyeEffect.transform.Find("qian").GetComponent<ParticleSystemRenderer>().material;
        Material hou = luoyeEffect.transform.Find("hou").GetComponent<ParticleSystemRenderer>().material;
        if (luoyeDic.ContainsKey(luoye)) {
            qian.mainTexture = luoyeDic[luoye];
            hou.mainTexture = luoyeDic[luoye];
        } else {
            Texture t = Resources.Load<Texture>("Default/unityEffect/luoye/" + luoye);
            qian.mainTexture = t;
            hou.mainTexture = t;
            luoyeDic.Add(luoye, t);

        }
    }

    /// <summary>
    /// Records the selection, picks the asset names for the clicked button name, applies them to
    /// every job-dependent widget, then updates the button sprites.
    /// </summary>
    void ChangeJob(GameObject go) {
        curObj = go;
        string rolePicStr = string.Empty;
        string roleBgStr = string.Empty;
        string roleLightPicStr = string.Empty;
        string bgStr = string.Empty;
        string schoolPicStr = string.Empty;
        string typePicStr = string.Empty;
        string descripteStr = string.Empty;
        string lightStr = string.Empty;
        string luoyeStr = string.Empty;
        switch (go.name) {
            case "jj":
                rolePicStr = "cjjs_00_rwjj";
                roleBgStr = "cjjs_05_jjyz";
                roleLightPicStr = "cjjs_bg1";
                bgStr = "cjjs_jjbg";
                schoolPicStr = "cjjs_jj";
                typePicStr = "cjjs_jjxn";
                descripteStr = "jj_des";
                lightStr = "cjjs_hg1";
                luoyeStr = "cjjs_05_qjjj";
                break;
            case "fy":
                rolePicStr = "cjjs_02_rwfy";
                roleBgStr = "cjjs_07_fyyz";
                roleLightPicStr = "cjjs_bg2";
                bgStr = "cjjs_fybg";
                schoolPicStr = "cjjs_fy";
                typePicStr = "cjjs_fyxn";
                descripteStr = "fy_des";
                lightStr = "cjjs_hg2";
                luoyeStr = "cjjs_08_qjfy";
                break;
            case "sr":
                rolePicStr = "cjjs_01_rwsr";
                roleBgStr = "cjjs_04_sryz";
                roleLightPicStr = "cjjs_bg3";
                bgStr = "cjjs_srbg";
                schoolPicStr = "cjjs_sr";
                typePicStr = "cjjs_srxn";
                descripteStr = "sr_des";
                lightStr = "cjjs_hg3";
                luoyeStr = "cjjs_00_qjsr";
                break;
            case "yh":
                rolePicStr = "cjjs_03_rwyh";
                roleBgStr = "cjjs_06_yhyz";
                roleLightPicStr = "cjjs_bg4";
                bgStr = "cjjs_yhbg";
                schoolPicStr = "cjjs_yh";
                typePicStr = "cjjs_yhxn";
                descripteStr = "yh_des";
                lightStr = "cjjs_hg4";
                luoyeStr = "cjjs_12_qjyh";
                break;
        }

        SetTexture(rolePic, rolePicStr);
        SetTexture(roleBg, roleBgStr);
        SetTexture(roleLightPic, roleLightPicStr);
        SetTexture(bg, bgStr);
        SetTexture(descriptePic, descripteStr);
        SetTexture(lightPic, lightStr);
        SetLuoye(luoyeStr);

        schoolPic.spriteName = schoolPicStr;
        typePic.spriteName = typePicStr;


        // The selected button gets its index-1 sprite, and the selection light moves under that
        // button's parent at local origin, scale 100, then plays. The other buttons get index 0.
        // OnEnable calls this only once selectLightSP exists.
        for (int i = 0; i < jobPicList.Count; i++) {
            if (jobPicList[i].gameObject.name == go.name) {
                jobPicList[i].spriteName = roleClickDic[go.name][1];
                selectLightSP.transform.parent = go.transform.parent;
                selectLightSP.transform.localPosition = Vector3.zero;
                selectLightSP.transform.localScale = Vector3.one * 100;
                selectLightSP.gameObject.SetActive(true);
                selectLightSP.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (s) => { }, new string[] { "anim_2", "anim_1" }));
            } else {
                jobPicList[i].spriteName = roleClickDic[jobPicList[i].gameObject.name][0];
            }
            jobPicList[i].MakePixelPerfect();
        }
    }

    /// <summary>
    /// Reuses or adds a TweenPosition and replays it from x -1000 to x 181 over 0.2 seconds;
    /// ResetToBeginning snaps the role back to the start, so each call plays the full slide.
    /// </summary>
    void RolePicMoveInto() {
        TweenPosition t = Role.GetComponent<TweenPosition>();
        if (t == null) {
            t = Role.AddComponent<TweenPosition>();
        }
        t.enabled = true;
        t.from = new Vector3(-1000, 0, 0);
        t.to = new Vector3(181, 0, 0);
        t.duration = 0.2f;
        t.ResetToBeginning();
    }


}
