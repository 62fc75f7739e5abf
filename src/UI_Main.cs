/*
 * Drives the main-screen HUD. Awake collects child references and wires the buttons, initRes loads
 * the shared glow effects, and initData fills the screen from a Main_DATA. A chapterId of 0
 * selects the full city layout: head, currency bar, settings panel, right buttons and bottom bar.
 * Any other chapterId gives a reduced layout with only the bottom bar and the task list. Most
 * button clicks highlight the pressed bottom button, stop the city scene from taking input and
 * call the matching Main_DATA callback. While the screen is shown, Register subscribes server
 * command handlers and task-manager events that refresh currencies, fight value, VIP data, red
 * dots, team glow and the left task list; onHide removes them again through UnRegister.
 */
using Common;
using System.Collections;
using System.Collections.Generic;
using Task;
using UnityEngine;

/// <summary>
/// Derives from _baseUi and overrides its initRes, setSortOrder, initData, onShow and onHide.
/// </summary>
public class UI_Main : _baseUi {
    /// <summary>
    /// Indexes of the red-dot markers. Awake maps only Hero, Pet, Tactical, Task, Friend and Email
    /// in dic_RedCircle, so ShowHideRed with Team, Active or Sign throws KeyNotFoundException.
    /// </summary>
    public enum E_REDCIRCLEINDEX : int {
        Hero, Pet, Tactical, Task, Friend, Email, Team, Active, Sign
    }

    /// <summary>
    /// Red-dot GameObject per bottom button, filled in Awake from each button's first child, so the
    /// dot has to stay child 0 of its button in the prefab.
    /// </summary>
    Dictionary<E_REDCIRCLEINDEX, GameObject> dic_RedCircle = new Dictionary<E_REDCIRCLEINDEX, GameObject>();

    /// <summary>
    /// The main panel is this object's UIPanel; the settings panel has its own, ordered relative to
    /// it in setSortOrder.
    /// </summary>
    private UIPanel mainPanel;
    private UIPanel childPanel;
    private Transform btn_Hero;
    private Transform btn_Pet;
    private Transform btn_Tactital;
    private Transform btn_Task;
    private Transform btn_Friend;
    private Transform btn_Email;
    private Transform btn_Sign;
    private Transform btn_Active;
    private Transform btn_Team;
    private Transform btn_Diamond;
    private Transform btn_Gold;
    private Transform btn_Strength;
    private Transform btn_BGM;
    private Transform btn_MusicEf;

    private Transform btn_Info;

    private Transform btn_sTeam;

    private Transform btn_FirstCharge;
    private Transform btn_NewYear;

    private Transform btn_map;

    private Transform Head;
    private Transform HeadBg;
    private Transform Vip;
    private Transform Name;
    private Transform Lv;
    private Transform Power;
    private Transform PowerLab;
    private Transform HeadIcon;

    private Transform DataBg;

    private Transform Down;

    private Transform Set;

    private Transform Diamond;
    private Transform Gold;
    private Transform Strength;
    private Transform VipEf;

    private Transform RightUI;

    private Transform SetPanelUI;

    private Transform Mask;

    private Transform LeftTask;
    private Transform taskItem;
    private Transform taskArrow;
    private Transform LightBg;

    /// <summary>
    /// Glow instances made in initRes for the sign, active, team and first-charge buttons; all
    /// start hidden and are attached under a button only when it needs attention.
    /// </summary>
    Transform signLight;
    Transform activeLight;
    Transform teamLight;
    Transform firstChargeLight;

    private Transform ExpPlus;

    UILabel lb_coin;
    UILabel lb_diamond;
    UILabel lb_strengh;

    /// <summary>
    /// Current music and sound-effect switch states; initTopUI reads them from AudioMgr and
    /// sound_Click flips and saves them.
    /// </summary>
    private bool isPlayBMG = true;
    private bool isPlayMusicEf = true;

    /// <summary>
    /// Left task list items keyed by task id; resetTaskWindow fills it, and the finish effect in
    /// setTaskWindow removes entries one at a time.
    /// </summary>
    private Dictionary<ushort, GameObject> dicmainTask = new Dictionary<ushort, GameObject>();

    /// <summary>
    /// Set only when the role has VIP days left; while true, Update spins the VIP effect.
    /// </summary>
    private bool isVip;

    /// <summary>
    /// Struct copy from initData; its dictionaries are references, so task events that read
    /// data.dic_mainTask see the current task contents.
    /// </summary>
    private Main_DATA data;

    /// <summary>
    /// Role experience recorded when initData runs.
    /// </summary>
    private int LastExp;

    /// <summary>
    /// Task finish effect template loaded in initRes; setTaskWindow clones it once for each
    /// finished task.
    /// </summary>
    private SpinePlugin taskLight;
    /// <summary>
    /// City scene whose input ShieldMoveCb turns off when a HUD button is pressed; it may be null.
    /// </summary>
    public cityScene scene;

    /// <summary>
    /// Everything the caller supplies to initData: VIP days, team flag, chapter id (0 selects the
    /// city layout), strength timer, pets, and one callback per button. Callbacks may be null, and
    /// each click handler checks before calling.
    /// </summary>
    public struct Main_DATA {
        public int VipDays;
        public bool haveTeam;
        public int chapterId;
        public ulong StrengthReTime;

        public Dictionary<uint, structDefine.petInfo> allPets;

        public System.Action cb_BuyStrength;
        public System.Action cb_BuyDiaDiamond;
        public System.Action cb_BuyGold;

        public System.Action cb_ClickHero;
        public System.Action cb_ClickPet;
        /// <summary>
        /// Receives the local tactical type and the tacticalLvUp flag, which tracks whether the
        /// Tactical red dot is shown.
        /// </summary>
        public System.Action<UI_Tactical.TacticalType, bool> cb_ClickTactical;
        public System.Action cb_ClickTask;
        public System.Action cb_ClickFriend;
        public System.Action cb_ClickEmail;
        public System.Action cb_ClickTeam;
        public System.Action cb_ClickActive;
        public System.Action cb_ClickSign;

        /// <summary>
        /// Called from cbchapterProgress with the progress reply that Click_Info requested, plus
        /// this UI.
        /// </summary>
        public System.Action<structDefine.chapterProgress, UI_Main> cb_ClickInfo;

        //任务
        public Dictionary<ushort, Task.Task> dic_mainTask;
    }

    /// <summary>
    /// Loads the common glow prefab and makes one scene instance for signLight. It clones that
    /// instance three times for the other glows and hides all four, then loads the task effect.
    /// cb_finished runs only after both loads, so the glows and taskLight exist before the UI is
    /// used.
    /// </summary>
    public override void initRes(System.Action<Object> cb_finished) {
        Common.Singleton<resLoad>.Instance.loadResAsync<Transform>("Prefab/spine/ui/common_light", null, (l, _l) => {
            // Instantiate gives a scene copy, so later reparenting and hiding act on the copy, not
            // on the loaded asset.
            l = Instantiate(l);

            signLight = l.transform;
            activeLight = Instantiate(l);
            teamLight = Instantiate(l);
            firstChargeLight = Instantiate(l);

            signLight.gameObject.SetActive(false);
            activeLight.gameObject.SetActive(false);
            teamLight.gameObject.SetActive(false);
            firstChargeLight.gameObject.SetActive(false);

            Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/taskLight", null, (t, _t) => {
                taskLight = t;
                taskLight.gameObject.SetActive(false);
                cb_finished(this);
            });
        });



    }

    // Use this for initialization
    void Awake() {
        // Finds every child by a fixed hierarchy path. A renamed or moved prefab node makes Find
        // return null, and the later lines that use it throw.
        mainPanel = transform.GetComponent<UIPanel>();
        childPanel = transform.Find("SetPanel").GetComponent<UIPanel>();
        btn_Hero = transform.Find("Down/btn_Hero");
        btn_Task = transform.Find("Down/btn_Task");
        btn_Pet = transform.Find("Down/btn_Pet");
        btn_Tactital = transform.Find("Down/btn_Tac");
        btn_Friend = transform.Find("Down/btn_Friend");
        btn_Email = transform.Find("Down/btn_Email");
        btn_Sign = transform.Find("Right/btn_Sign");
        btn_Active = transform.Find("Right/btn_Active");
        btn_Team = transform.Find("Right/btn_Team");
        btn_Diamond = transform.Find("Data/Diamond/btn_Plus");
        btn_Gold = transform.Find("Data/Gold/btn_Plus");
        btn_Strength = transform.Find("Data/Strength/btn_Plus");

        btn_Info = transform.Find("Down/btn_Info");

        btn_sTeam = transform.Find("Down/btn_Team");

        btn_FirstCharge = transform.Find("Right/btn_FirstCharge");
        btn_NewYear = transform.Find("Right/btn_NewYear");

        btn_map = transform.Find("Head/btn_map");

        Head = transform.Find("Head");
        HeadBg = Head.Find("HeadBG");
        Vip = Head.Find("VIP/Lab");
        Name = Head.Find("Name");
        Lv = Head.Find("LV");
        Power = Head.Find("Power");
        PowerLab = transform.Find("Head").transform.Find("PowerLab");
        HeadIcon = Head.Find("HeadIcon");

        DataBg = transform.Find("Data");

        Down = transform.Find("Down");

        Set = transform.Find("SetPanel/Set");

        Diamond = DataBg.Find("Diamond/lb_Content");
        Gold = DataBg.Find("Gold/lb_Content");
        Strength = DataBg.Find("Strength/lb_Content");

        LightBg = transform.Find("Light");

        VipEf = Head.Find("VipEf");

        lb_coin = transform.Find("Data/Gold/lb_Content").GetComponent<UILabel>();
        lb_diamond = transform.Find("Data/Diamond/lb_Content").GetComponent<UILabel>();

        btn_BGM = Set.Find("BGM/Switch");
        btn_MusicEf = Set.Find("Sound/Switch");

        RightUI = transform.Find("Right");

        SetPanelUI = transform.Find("SetPanel");

        Mask = transform.Find("Mask");

        LeftTask = transform.Find("LeftTask");
        taskItem = LeftTask.Find("content/item");
        taskArrow = LeftTask.Find("title/arrow");

        ExpPlus = transform.Find("ExpPlus"); ;

        // Each bottom button's first child is taken as its red dot.
        dic_RedCircle.Add(E_REDCIRCLEINDEX.Hero, btn_Hero.GetChild(0).gameObject);
        dic_RedCircle.Add(E_REDCIRCLEINDEX.Task, btn_Task.GetChild(0).gameObject);
        dic_RedCircle.Add(E_REDCIRCLEINDEX.Pet, btn_Pet.GetChild(0).gameObject);
        dic_RedCircle.Add(E_REDCIRCLEINDEX.Tactical, btn_Tactital.GetChild(0).gameObject);
        dic_RedCircle.Add(E_REDCIRCLEINDEX.Friend, btn_Friend.GetChild(0).gameObject);
        dic_RedCircle.Add(E_REDCIRCLEINDEX.Email, btn_Email.GetChild(0).gameObject);

        UIEventListener.Get(btn_Hero.gameObject).SetHande(Click_Hero);
        UIEventListener.Get(btn_Pet.gameObject).SetHande(Click_Pet);
        UIEventListener.Get(btn_Tactital.gameObject).SetHande(Click_Tactical);
        UIEventListener.Get(btn_Task.gameObject).SetHande(Click_Task);
        UIEventListener.Get(btn_Friend.gameObject).SetHande(Click_Friend);
        UIEventListener.Get(btn_Email.gameObject).SetHande(Click_Email);
        UIEventListener.Get(btn_Sign.gameObject).SetHande(Click_Sign);
        UIEventListener.Get(btn_Active.gameObject).SetHande(Click_Active);
        UIEventListener.Get(btn_Team.gameObject).SetHande(Click_Team);
        UIEventListener.Get(btn_Diamond.gameObject).SetHande(Click_Diamond);
        UIEventListener.Get(btn_Gold.gameObject).SetHande(Click_Gold);
        UIEventListener.Get(btn_Strength.gameObject).SetHande(Click_Strength);
        UIEventListener.Get(HeadBg.gameObject).SetHande(Click_Head);
        // The switch knob and a flag are passed as click parameters; true selects music and false
        // selects sound effects, read back in sound_Click.
        UIEventListener.Get(Set.Find("BGM")).SetHande(sound_Click, btn_BGM, true);
        UIEventListener.Get(Set.Find("Sound")).SetHande(sound_Click, btn_MusicEf, false);
        UIEventListener.Get(btn_Info).SetHande(Click_Info);
        // Clicking the mask behind the open settings panel closes it.
        UIEventListener.Get(Mask).SetHande(setPanelClickEf);
        UIEventListener.Get(taskArrow).SetHande(taskArrowClick);

        // The bottom team button, shown on chapter maps whose flag is 2, shares the right-side
        // team handler.
        UIEventListener.Get(btn_sTeam.gameObject).SetHande(Click_Team);

        UIEventListener.Get(btn_FirstCharge).SetHande(Click_FirstCharge);
        UIEventListener.Get(btn_NewYear).SetHande(Click_NewYear);

        UIEventListener.Get(btn_map).SetHande(Click_Map);

        // Registers the Hero, Tactical and Pet buttons with BtnGuideRegisterMgr under the listed
        // guide entries.
        BtnGuideRegisterMgr.Instance.Register(btn_Hero.gameObject, "10004,0|10006,0|10015,0|10017,0|10024,0|10113,0|10136,0");
        BtnGuideRegisterMgr.Instance.Register(btn_Tactital.gameObject, "10008,0");
        BtnGuideRegisterMgr.Instance.Register(btn_Pet.gameObject, "10012,0");

        setFont(transform);

        // The ExpPlus texture is requested here, independently of initData.
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/task/exp", null, (Texture t, object go) => {
            ExpPlus.GetComponent<UITexture>().mainTexture = t;
        });
    }

    // Update is called once per frame
    void Update() {
        // The rotation is frame-rate independent at -200 degrees per second about world Z, for
        // example about -3.3 degrees per frame at 60 fps.
        if (isVip) {
            VipEf.transform.Rotate(new Vector3(0, 0, -200) * Time.deltaTime, Space.World);
        }
    }

    /// <summary>
    /// Used only in the city layout. It syncs the two sound switches with AudioMgr, requests the
    /// head, currency-bar and settings textures, and shows the three top sections at once. The
    /// textures are applied later by their load callbacks.
    /// </summary>
    void initTopUI() {
        //sound
        isPlayBMG = Common.DDOLSingleton<AudioMgr>.Instance.GetIsMusicPlay();
        isPlayMusicEf = Common.DDOLSingleton<AudioMgr>.Instance.GetIsEffectPlay();
        setMusicBtn(isPlayBMG, btn_BGM);
        setMusicBtn(isPlayMusicEf, btn_MusicEf);

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/uiRoot/zjm_0016", null, (t, i) => {
            Head.GetComponent<UITexture>().mainTexture = t;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/uiRoot/zjm_0039", null, (t, i) => {
            DataBg.GetComponent<UITexture>().mainTexture = t;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/uiRoot/zjm_sz__0019_di", null, (t, i) => {
            Set.GetComponent<UITexture>().mainTexture = t;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/uiRoot/zjm_sz__0015_viptd", null, (t, i) => {
            Set.Find("Exp").GetComponent<UITexture>().mainTexture = t;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/uiRoot/zjm_sz__0014_vipt", null, (t, i) => {
            Set.Find("Exp/Exp").GetComponent<UITexture>().mainTexture = t;
        });

        Head.gameObject.SetActive(true);
        DataBg.gameObject.SetActive(true);
        SetPanelUI.gameObject.SetActive(true);
    }

    void initRightUI() {
        RightUI.gameObject.SetActive(true);
    }

    /// <summary>
    /// Both branches lay out and show the bottom bar only inside the texture-load callback, so Down
    /// keeps its previous state until the texture arrives. The chapter branch moves Hero, Pet and
    /// Task to fixed x positions and puts either the team button or the tactical button in the x =
    /// -7.5 slot. The city branch shows friend, email and tactical and hides the team button.
    /// </summary>
    void initBottomUI(bool inChapter, bool haveTeam) {
        if (inChapter) {
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/uiRoot/zjm_xiadi5", null, (t, i) => {
                Down.GetComponent<UITexture>().mainTexture = t;

                btn_Hero.transform.localPosition = new Vector3(-201.5f, btn_Hero.transform.localPosition.y, btn_Hero.transform.localPosition.z);
                btn_Pet.transform.localPosition = new Vector3(-105.5f, btn_Pet.transform.localPosition.y, btn_Pet.transform.localPosition.z);
                btn_Task.transform.localPosition = new Vector3(90f, btn_Task.transform.localPosition.y, btn_Task.transform.localPosition.z);

                // Map flag 2 puts the team button in the tactical slot, using the tactical
                // button's y and z.
                if (GameData.Instance._roleInfo.mapId.flag == 2) {
                    btn_sTeam.transform.localPosition = new Vector3(-7.5f, btn_Tactital.transform.localPosition.y, btn_Tactital.transform.localPosition.z);
                    btn_Tactital.gameObject.SetActive(false);
                    btn_sTeam.gameObject.SetActive(true);

                } else {
                    btn_Tactital.transform.localPosition = new Vector3(-7.5f, btn_Tactital.transform.localPosition.y, btn_Tactital.transform.localPosition.z);
                    btn_Tactital.gameObject.SetActive(true);
                    btn_sTeam.gameObject.SetActive(false);
                }

                btn_Info.gameObject.SetActive(true);

                Down.gameObject.SetActive(true);
            });
        } else {
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/uiRoot/zjm_xiadi", null, (t, i) => {
                Down.GetComponent<UITexture>().mainTexture = t;

                btn_Friend.gameObject.SetActive(true);
                btn_Email.gameObject.SetActive(true);
                btn_Tactital.gameObject.SetActive(true);
                btn_sTeam.gameObject.SetActive(false);

                Down.gameObject.SetActive(true);
            });
        }
    }

    /// <summary>
    /// With sortOrder 10: the main panel gets depth 10 and sorting order 13, the settings panel
    /// depth 12 and sorting order 12, and the left task panel 10 and 10. The glows later read
    /// mainPanel.sortingOrder + 1 and the task effect + 5 at the moment they are attached, so those
    /// orders come from the last call here.
    /// </summary>
    public override void setSortOrder(int sortOrder) {
        mainPanel.depth = sortOrder;
        mainPanel.sortingOrder = sortOrder + 3;
        childPanel.depth = mainPanel.depth + 2;
        childPanel.sortingOrder = sortOrder + 2;

        LeftTask.GetComponent<UIPanel>().depth = sortOrder;
        LeftTask.GetComponent<UIPanel>().sortingOrder = sortOrder;
    }

    /// <summary>
    /// Throws InvalidCastException unless given a boxed Main_DATA. The task list is built first in
    /// both layouts. A non-zero chapterId then gives the chapter layout and skips all head,
    /// currency, VIP, sign and first-charge setup.
    /// </summary>
    public override void initData(object _data) {
        data = (Main_DATA)_data;

        LastExp = GameData.Instance._roleInfo.exp;

        setTaskWindow(data.dic_mainTask);

        if (data.chapterId != 0) {
            // Chapter 105 hides the task list; every other chapter shows it.
            LeftTask.gameObject.SetActive(data.chapterId == 105 ? false : true);
            initBottomUI(true, data.haveTeam);
        } else {
            initTopUI();
            initRightUI();
            initBottomUI(false, data.haveTeam);
            LeftTask.gameObject.SetActive(true);

            Name.GetComponent<UILabel>().text = GameData.Instance._roleInfo.name;
            Lv.GetComponent<UILabel>().text = GameData.Instance._roleInfo.lv.ToString();
            Vip.GetComponent<UISprite>().spriteName = "zjm_vip_" + GameData.Instance.getVipLv();

            Set.Find("VIP/Lab").GetComponent<UISprite>().spriteName = "zjm_vip_" + GameData.Instance.getVipLv();

            Vip.GetComponent<UISprite>().MakePixelPerfect();
            Set.Find("VIP/Lab").GetComponent<UISprite>().MakePixelPerfect();

            // Positive VIP days show the day count with the day suffix and turn on the spinning
            // VIP effect. Otherwise the plain label shows and isVip stays false.
            if (data.VipDays > 0) {
                Set.Find("VIPLab/Day").GetComponent<UILabel>().text = data.VipDays + "天";
                Set.Find("VIPLab/Day").gameObject.SetActive(true);
                Set.Find("VIPLab/Lab").gameObject.SetActive(false);
                Set.Find("VIPLab").gameObject.SetActive(true);
                VipEf.gameObject.SetActive(true);
                isVip = true;
            } else {
                Set.Find("VIPLab/Day").gameObject.SetActive(false);
                Set.Find("VIPLab/Lab").gameObject.SetActive(true);
                Set.Find("VIPLab").gameObject.SetActive(true);
            }

            Set.Find("ID").GetComponent<UILabel>().text = GameData.Instance._roleInfo.playerid.ToString();
            // The label shows current over needed VIP exp for the current level, and the slider
            // shows their ratio; for example, 150/300 gives 0.5.
            Set.Find("Exp/ExpLab").GetComponent<UILabel>().text = GameData.Instance._account.vipExp + "/" + GameData.Instance.getVipNextLvNeedExp(GameData.Instance.getVipLv());
            Set.Find("Exp").GetComponent<UISlider>().value = (float)GameData.Instance._account.vipExp / (float)GameData.Instance.getVipNextLvNeedExp(GameData.Instance.getVipLv());

            setFightVal(GameData.Instance._roleInfo.pAttr.fightVal);
            string dia = GameData.Instance._roleInfo.diamond.ToString();
            string gold = GameData.Instance._roleInfo.coins.ToString();

            Diamond.GetComponent<UILabel>().text = dia;
            Gold.GetComponent<UILabel>().text = gold;
            Strength.GetComponent<UILabel>().text = GameData.Instance._roleInfo.strength + "/" + GameData.Instance.getSelfMaxFatigue();

            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/head/fight_" + GameData.Instance.JobToTypeId(GameData.Instance._roleInfo.job), null, (t, i) => {
                HeadIcon.GetComponent<UITexture>().mainTexture = t;

            });

            btn_Team.gameObject.SetActive(data.haveTeam);

            // The sign glow shows when the next allowed sign-in time is at or before
            // Common.COM.getTimeStamp. Layer 5 is Unity's built-in UI layer; the glow is parented
            // under the button at its centre and drawn one sorting step above the main panel.
            if (GameData.Instance._roleInfo.signinInfo.acceptTime <= Common.COM.getTimeStamp()) {
                signLight.gameObject.layer = 5;
                signLight.transform.parent = RightUI.Find("btn_Sign");
                signLight.transform.localPosition = Vector3.zero;
                signLight.transform.localScale = Vector3.one * 100;
                signLight.GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder + 1);
                signLight.gameObject.SetActive(true);
            } else {
                signLight.gameObject.SetActive(false);
            }

            // In the city layout the first-charge glow is always attached and shown.
            firstChargeLight.gameObject.layer = 5;
            firstChargeLight.transform.parent = RightUI.Find("btn_FirstCharge");
            firstChargeLight.transform.localPosition = Vector3.zero;
            firstChargeLight.transform.localScale = Vector3.one * 100;
            firstChargeLight.GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder + 1);
            firstChargeLight.gameObject.SetActive(true);

            // A non-zero StrengthReTime starts the role's strength recovery coroutine on this
            // component, so it stops if this object is disabled or destroyed.
            if (data.StrengthReTime != 0) {
                StartCoroutine(GameData.Instance._roleInfo.StrengthRecover());
            }
        }
    }

    //LeftTaskBar
    //taskId为0为初始化创建
    //不为0有更新事件
    void setTaskWindow(Dictionary<ushort, Task.Task> dic_mainTask, ushort taskId = 0) {
        // With taskId 0 the whole list is rebuilt from dic_mainTask. Otherwise only the matching
        // item gets a finish effect: a clone of taskLight at the item's position, drawn at panel
        // sorting order + 5. Its attack event destroys the item and removes its entry. When anim_1
        // ends, the effect is destroyed and the background is resized to 90 per remaining item;
        // two left gives 90 + 1 * 90 = 180. An id not in the list does nothing.
        if (taskId != 0) {
            foreach (var item in dicmainTask) {
                if (taskId == item.Key) {

                    Debug.Log(dicmainTask[item.Key].transform.localPosition);

                    // Instantiate copies taskLight's inactive state, so the clone is set up while
                    // hidden and activated further down.
                    var go = Instantiate(taskLight.gameObject);
                    go.transform.SetParent(LeftTask.Find("content"));
                    go.layer = 5;
                    go.transform.localPosition = dicmainTask[item.Key].transform.localPosition;
                    go.transform.localScale = new Vector3(100, 110, 100);
                    go.GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder + 5);
                    // Runs later from the animation, so the entry is checked again before it is
                    // destroyed and removed.
                    go.GetComponent<SpinePlugin>().onAttackEvent = () => {

                        if (dicmainTask.ContainsKey(item.Key)) {
                            Destroy(dicmainTask[item.Key]);
                            dicmainTask.Remove(item.Key);
                        }

                    };

                    go.SetActive(true);

                    // Loop type NONE plays anim_1 once; its end triggers the cleanup in the
                    // callback.
                    go.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (name) => {

                        if (name == "anim_1") {
                            Destroy(go);

                            if (dicmainTask.Count != 0) {
                                LeftTask.Find("content/bg").GetComponent<UISprite>().height = 90 + (dicmainTask.Count - 1) * 90;
                            }
                        }

                    }, new string[] { "anim_1" }));

                }
            }
        } else {
            resetTaskWindow(dic_mainTask);
        }
    }

    /// <summary>
    /// Destroys every current item and clears the map, then creates one item per task in the
    /// dictionary's enumeration order. Item n (from 0) sits at y = -65 - 90n, and the background is
    /// sized to 90 + 90n when it is added. Three tasks give y -65, -155 and -245 and a final height
    /// of 270.
    /// </summary>
    void resetTaskWindow(Dictionary<ushort, Task.Task> dic_mainTask) {
        foreach (var item in dicmainTask) {
            Destroy(dicmainTask[item.Key]);
        }
        dicmainTask.Clear();
        foreach (var item in dic_mainTask) {
            if (dicmainTask.ContainsKey(item.Value.taskId)) {
                UIEventListener.Get(dicmainTask[item.Value.taskId].gameObject).SetHande(taskClick, item.Value.taskId);

                switch (item.Value.type) {
                    case TaskType.Main:
                        dicmainTask[item.Value.taskId].transform.Find("lab").GetComponent<UILabel>().text = "[e28be5]【主】[-][f6c3fb]" + item.Value.name + "[-]";
                        break;
                    case TaskType.Branch:
                        dicmainTask[item.Value.taskId].transform.Find("lab").GetComponent<UILabel>().text = "[8fe391]【支】[-][b9f8ba]" + item.Value.name + "[-]";
                        break;
                    default:
                        break;
                }

                dicmainTask[item.Value.taskId].transform.Find("name").GetComponent<UILabel>().text = item.Value.describe + "";

                Dictionary<ushort, TaskCondition> _condition1 = item.Value.dicTypeTaskCondition;

                foreach (var tc in _condition1) {
                    if (tc.Value.tarCondition.type == E_ConditionType.Collect ||
                        tc.Value.tarCondition.type == E_ConditionType.LevelUp) {
                        dicmainTask[item.Value.taskId].transform.Find("name").GetComponent<UILabel>().text = item.Value.describe + "\r\n(" + tc.Value.nowAmount + "/" + tc.Value.tarCondition.tarAmount + ")";
                        break;
                    }
                }

                continue;
            }

            // Each new row is cloned from the template row and made visible.
            var go = Instantiate(taskItem.gameObject);
            go.gameObject.SetActive(true);

            // Assigning transform.parent keeps the world position, so localPosition and localScale
            // are set explicitly afterwards.
            go.transform.parent = LeftTask.Find("content").transform;

            go.transform.localPosition = new Vector3(0, -65 + dicmainTask.Count * -90);

            LeftTask.Find("content/bg").GetComponent<UISprite>().height = 90 + dicmainTask.Count * 90;

            go.transform.localScale = Vector3.one;

            // The task id is passed as a click parameter for taskClick.
            UIEventListener.Get(go.gameObject).SetHande(taskClick, item.Value.taskId);

            // The title gets an NGUI colour-tagged prefix chosen by task type; other types keep
            // the template text.
            switch (item.Value.type) {
                case TaskType.Main:
                    go.transform.Find("lab").GetComponent<UILabel>().text = "[e28be5]【主】[-][f6c3fb]" + item.Value.name + "[-]";
                    break;
                case TaskType.Branch:
                    go.transform.Find("lab").GetComponent<UILabel>().text = "[8fe391]【支】[-][b9f8ba]" + item.Value.name + "[-]";
                    break;
                default:
                    break;
            }

            go.transform.Find("name").GetComponent<UILabel>().text = item.Value.describe + "";

            // Only the first Collect or LevelUp condition adds a progress line such as (3/10)
            // under the description; other condition types show the description alone.
            Dictionary<ushort, TaskCondition> _condition = item.Value.dicTypeTaskCondition;

            foreach (var tc in _condition) {
                if (tc.Value.tarCondition.type == E_ConditionType.Collect ||
                    tc.Value.tarCondition.type == E_ConditionType.LevelUp) {
                    go.transform.Find("name").GetComponent<UILabel>().text = item.Value.describe + "\r\n(" + tc.Value.nowAmount + "/" + tc.Value.tarCondition.tarAmount + ")";
                    break;
                }
            }

            dicmainTask.Add(item.Value.taskId, go);
        }
    }

    /// <summary>
    /// Scales go up to 1.7x over 0.1 s and back over 0.1 s using two added TweenScale components,
    /// then calls cb and removes both tweens. oneShot drops each finish handler after it fires
    /// once.
    /// </summary>
    void eff(GameObject go, System.Action cb) {
        TweenScale ts1 = go.AddComponent<TweenScale>();
        ts1.from = Vector3.one;
        ts1.to = Vector3.one * 1.7f;
        ts1.duration = 0.1f;
        EventDelegate e1 = new EventDelegate(() => {
            TweenScale ts2 = go.AddComponent<TweenScale>();
            ts2.from = Vector3.one * 1.7f;
            ts2.to = Vector3.one;
            ts2.duration = 0.1f;
            EventDelegate e2 = new EventDelegate(() => {
                if (cb != null) {
                    cb();
                }

                Destroy(ts1);
                Destroy(ts2);
            });
            e2.oneShot = true;
            ts2.SetOnFinished(e2);
            ts2.PlayForward();
        });
        e1.oneShot = true;
        ts1.SetOnFinished(e1);
        ts1.PlayForward();
    }

    /// <summary>
    /// Time gathered toward the next count step in ienumEff; one field shared by every running
    /// count.
    /// </summary>
    float dealtTime;

    /// <summary>
    /// Counts a numeric label toward total. The step starts at val / 60 and is raised by a number
    /// built from the digits below that step's digit count. For val 6000: d is 100 (three digits),
    /// x is 21, and the step is 121. For val 74000: d is 1233, x is 321, and the step is 1554. A
    /// zero or negative step becomes 1.
    /// </summary>
    IEnumerator ienumEff(UILabel t, int val, int total) {
        int d = val / 60;

        int x = 0;

        int size = d.ToString().Length - 1;

        string ss = null;
        for (int i = size; i >= 1; i--) {
            ss += i.ToString();
        }

        if (ss != null) {
            x = int.Parse(ss);
        }

        d += x;

        d = d <= 0 ? 1 : d;

        // Adds one step each time dealtTime passes 0.02 s. When the next step would pass total,
        // the loop ends and the label is set to total exactly. From 1000 toward 1300 with step
        // 121, the label shows 1121, then 1242; 1363 > 1300 stops the loop and shows 1300. For a
        // drop, the first step already exceeds total, so the label jumps straight to it.
        while (true) {
            if (dealtTime > 0.02F) {
                dealtTime = 0;
                // int.Parse needs the label to hold a plain integer.
                string _s = (int.Parse(t.text) + d).ToString();
                if (int.Parse(_s) > total) {
                    break;
                }
                t.text = _s;
                yield return null;
            } else {
                dealtTime += Time.deltaTime;
                yield return null;
            }
        }
        t.text = total.ToString();
    }

    /// <summary>
    /// Bottom-bar handlers share one order: highlight the pressed button, stop scene input, then
    /// call the callback if it is set.
    /// </summary>
    void Click_Hero(GameObject go, params object[] _params) {
        setClickEf(go);
        ShieldMoveCb();
        if (data.cb_ClickHero != null) {
            data.cb_ClickHero();
        }
    }

    void Click_Pet(GameObject go, params object[] _params) {
        // With no pets, a message box shows and the handler returns before any highlight or
        // callback.
        if (data.allPets.Count == 0) {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("您没有宠物");
            return;
        }

        setClickEf(go);
        ShieldMoveCb();
        if (data.cb_ClickPet != null) {
            data.cb_ClickPet();
        }
    }

    void Click_Tactical(GameObject go, params object[] _params) {
        setClickEf(go);
        ShieldMoveCb();
        if (data.cb_ClickTactical != null) {
            // Passes whether the Tactical red dot is currently shown.
            data.cb_ClickTactical(UI_Tactical.TacticalType.local, tacticalLvUp);
        }
    }

    void Click_Task(GameObject go, params object[] _params) {
        setClickEf(go);
        ShieldMoveCb();
        if (data.cb_ClickTask != null) {
            data.cb_ClickTask();
        }
    }

    void Click_Friend(GameObject go, params object[] _params) {
        setClickEf(go);
        ShieldMoveCb();
        if (data.cb_ClickFriend != null) {
            data.cb_ClickFriend();
        }
    }

    void Click_Email(GameObject go, params object[] _params) {
        setClickEf(go);
        ShieldMoveCb();
        if (data.cb_ClickEmail != null) {
            data.cb_ClickEmail();
        }
    }

    /// <summary>
    /// Right-side handlers skip the bottom-bar highlight; the team handler also hides the team
    /// glow.
    /// </summary>
    void Click_Team(GameObject go, params object[] _params) {
        ShieldMoveCb();
        hideTeamCircle();
        if (data.cb_ClickTeam != null) {
            data.cb_ClickTeam();
        }
    }

    void Click_Active(GameObject go, params object[] _params) {
        ShieldMoveCb();
        if (data.cb_ClickActive != null) {
            data.cb_ClickActive();
        }
    }

    void Click_Sign(GameObject go, params object[] _params) {
        ShieldMoveCb();
        if (data.cb_ClickSign != null) {
            data.cb_ClickSign();
        }
    }

    void Click_Diamond(GameObject go, params object[] _params) {
        ShieldMoveCb();
        if (data.cb_BuyDiaDiamond != null) {
            data.cb_BuyDiaDiamond();
        }
    }

    void Click_Gold(GameObject go, params object[] _params) {
        ShieldMoveCb();
        if (data.cb_BuyGold != null) {
            data.cb_BuyGold();
        }
    }

    void Click_Strength(GameObject go, params object[] _params) {
        ShieldMoveCb();
        if (data.cb_BuyStrength != null) {
            data.cb_BuyStrength();
        }
    }

    void Click_Info(GameObject go, params object[] _params) {
        setClickEf(go);
        ShieldMoveCb();
        // Only requests the chapter progress; the reply goes to cbchapterProgress, which passes it
        // to cb_ClickInfo. The byte cast keeps only the low 8 bits of chapterId.
        sendPack.GetChapterProgress((byte)data.chapterId, true);
    }

    /// <summary>
    /// True while the settings panel is slid into view.
    /// </summary>
    bool isSetPanelShow;

    /// <summary>
    /// Toggles the settings panel. Opening slides Set to y -85 over 0.2 s and shows the mask;
    /// closing slides it to y 380 and hides the mask.
    /// </summary>
    void Click_Head(GameObject go, params object[] _params) {
        ShieldMoveCb();
        if (!isSetPanelShow) {
            isSetPanelShow = true;
            Mask.gameObject.SetActive(true);
            TweenPosition.Begin(Set.gameObject, 0.2f, new Vector3(0, -85, 0));
        } else {
            isSetPanelShow = false;
            Mask.gameObject.SetActive(false);
            TweenPosition.Begin(Set.gameObject, 0.2f, new Vector3(0, 380, 0));
        }
    }

    /// <summary>
    /// Only closes; passes null because Click_Head does not read its arguments.
    /// </summary>
    void setPanelClickEf(GameObject go, params object[] _params) {
        if (isSetPanelShow) {
            Click_Head(null);
        }
    }

    /// <summary>
    /// _params[0] is the switch knob and _params[1] picks music (true) or sound effects (false).
    /// Each press flips the chosen flag and slides the knob to x 28 for off or 65 for on. It also
    /// swaps the track sprite on the knob's parent, applies the change to AudioMgr and saves both
    /// flags through COM.setHistoryConfig.
    /// </summary>
    void sound_Click(GameObject go, params object[] _params) {
        Transform _t = (Transform)_params[0];

        bool b = (bool)_params[1];
        UISprite _sp = _t.parent.GetComponent<UISprite>();
        if (b) {
            if (isPlayBMG) {
                isPlayBMG = false;
                TweenPosition.Begin(_t.gameObject, 0.1f, new Vector3(28, 0, 0));
                _sp.spriteName = "zjm_sz__0016_anjhui";
                Common.DDOLSingleton<AudioMgr>.Instance.SetIsMusicPlay(false);
                COM.setHistoryConfig(isPlayBMG, isPlayMusicEf);
            } else {
                isPlayBMG = true;
                TweenPosition.Begin(_t.gameObject, 0.1f, new Vector3(65, 0, 0));
                _sp.spriteName = "zjm_sz__0017_anjianh";
                Common.DDOLSingleton<AudioMgr>.Instance.SetIsMusicPlay(true);
                COM.setHistoryConfig(isPlayBMG, isPlayMusicEf);
            }
        } else {
            if (isPlayMusicEf) {
                isPlayMusicEf = false;
                TweenPosition.Begin(_t.gameObject, 0.1f, new Vector3(28, 0, 0));
                _sp.spriteName = "zjm_sz__0016_anjhui";
                Common.DDOLSingleton<AudioMgr>.Instance.SetIsEffectPlay(false);
                COM.setHistoryConfig(isPlayBMG, isPlayMusicEf);
            } else {
                isPlayMusicEf = true;
                TweenPosition.Begin(_t.gameObject, 0.1f, new Vector3(65, 0, 0));
                _sp.spriteName = "zjm_sz__0017_anjianh";
                Common.DDOLSingleton<AudioMgr>.Instance.SetIsEffectPlay(true);
                COM.setHistoryConfig(isPlayBMG, isPlayMusicEf);
            }
        }
    }

    /// <summary>
    /// Applies the same visuals as sound_Click for a given state, without changing flags, AudioMgr
    /// or saved settings.
    /// </summary>
    void setMusicBtn(bool isplay, Transform _bgmSwitch) {
        UISprite _sp = _bgmSwitch.parent.GetComponent<UISprite>();
        if (isplay) {
            TweenPosition.Begin(_bgmSwitch.gameObject, 0.1f, new Vector3(65, 0, 0));
            _sp.spriteName = "zjm_sz__0017_anjianh";
        } else {
            TweenPosition.Begin(_bgmSwitch.gameObject, 0.1f, new Vector3(28, 0, 0));
            _sp.spriteName = "zjm_sz__0016_anjhui";
        }
    }

    /// <summary>
    /// Resets all bottom buttons first, so only one stays raised. The pressed button loses its
    /// collider until the next reset, rises to y 40 from the normal 30, takes the highlighted
    /// sprite, and gets LightBg as a child at (-2, -39).
    /// </summary>
    void setClickEf(GameObject go) {
        hideClickEf();
        go.GetComponent<BoxCollider>().enabled = false;
        go.transform.localPosition = new Vector3(go.transform.localPosition.x, 40, go.transform.localPosition.z);
        go.transform.GetComponent<UISprite>().spriteName = "zjm_0030";
        LightBg.SetParent(go.transform);
        LightBg.localPosition = new Vector3(-2, -39);
        LightBg.gameObject.SetActive(true);
    }

    /// <summary>
    /// Restores every bottom button to y 30 with its collider and normal sprite. Each child of Down
    /// must carry a BoxCollider and a UISprite, or GetComponent returns null and this throws.
    /// </summary>
    public void hideClickEf() {
        for (int i = 0; i < Down.childCount; i++) {
            Down.GetChild(i).GetComponent<BoxCollider>().enabled = true;
            Down.GetChild(i).localPosition = new Vector3(Down.GetChild(i).localPosition.x, 30, Down.GetChild(i).localPosition.z);
            Down.GetChild(i).GetComponent<UISprite>().spriteName = "zjm_0029";
        }
        LightBg.gameObject.SetActive(false);
    }

    /* 场景拖动回调 */
    void ShieldMoveCb() {
        // Turns off event response on the city scene, if one is set, before the button acts.
        if (scene != null) {
            scene.SetRepondEvent(false);
        }
    }

    /// <summary>
    /// Acts only once btn_Team has at least one child and the team glow is active in the hierarchy.
    /// </summary>
    public void hideTeamCircle() {
        if (RightUI.Find("btn_Team").childCount != 0 && teamLight.gameObject.activeInHierarchy) {
            teamLight.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Mirrors the Tactical red dot through ShowHideRed and is passed to cb_ClickTactical.
    /// </summary>
    bool tacticalLvUp = false;

    /// <summary>
    /// Rebuilds the fight value as one sprite per character of the number, cloned from PowerLab,
    /// named jjc_ plus that character and placed 15 units apart. 12345 gives five sprites at x 0,
    /// 15, 30, 45 and 60. Each sprite's atlas arrives later through the load callback, which
    /// receives the sprite as its user object, and the grid then repositions the children.
    /// </summary>
    void setFightVal(int val) {
        NGUITools.DestroyChildren(Power);

        for (int i = 0; i < val.ToString().Length; i++) {
            GameObject go = NGUITools.AddChild(Power.gameObject, PowerLab.gameObject);
            go.transform.GetComponent<UISprite>().spriteName = "jjc_" + val.ToString()[i];
            go.SetActive(true);
            go.transform.localPosition = new Vector3(i * 15, 0);
            Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", go, (_atlas, n) => {
                ((GameObject)n).GetComponent<UISprite>().atlas = _atlas;
            });
        }

        Power.GetComponent<UIGrid>().repositionNow = true;
        Power.GetComponent<UIGrid>().Reposition();
    }

    bool isTaskHide;

    /// <summary>
    /// Toggles the task list. Hiding slides the title to x -170 and the content to -211 over 0.1 s
    /// and turns the arrow 180 degrees about Y; showing returns both to 0.
    /// </summary>
    void taskArrowClick(GameObject go, object[] _params) {
        if (!isTaskHide) {
            isTaskHide = true;
            taskArrow.transform.localRotation = Quaternion.Euler(0, 180, 0);
            TweenPosition.Begin(LeftTask.Find("title").gameObject, 0.1f, new Vector3(-170, 0, 0));
            TweenPosition.Begin(LeftTask.Find("content").gameObject, 0.1f, new Vector3(-211, 0, 0));
        } else {
            isTaskHide = false;
            taskArrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
            TweenPosition.Begin(LeftTask.Find("title").gameObject, 0.1f, Vector3.zero);
            TweenPosition.Begin(LeftTask.Find("content").gameObject, 0.1f, Vector3.zero);
        }
    }

    /// <summary>
    /// _params[0] is the task id attached in resetTaskWindow, handed to AutoPath.Path.
    /// </summary>
    void taskClick(GameObject go, object[] _params) {
        ushort _id = (ushort)_params[0];

        AutoPath.Path(_id);
    }

    void Click_FirstCharge(GameObject go, object[] _params) {
        // Opens the first-charge panel and, once it is shown, gives it data whose close callback
        // closes it through uiMgr.
        Common.Singleton<uiMgr>.Instance.showUi<UI_FirstCharge_Panel>(uiDefine.UI_TYPE.UI_FIRSTCHARGE, (ui) => {
            UI_FirstCharge_Panel.FIRSTCHARGE_DATA _data = new UI_FirstCharge_Panel.FIRSTCHARGE_DATA() {
                charge = () => {
                },
                close = () => {
                    Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_FIRSTCHARGE);
                }
            };

            ui.initData(_data);
        });
    }

    void Click_NewYear(GameObject go, object[] _params) {
        // Loads the New Year panel, plays the UI_POP effect and puts the instance under the first
        // UIRoot. It then scales the panel from 0.3 to 1.1 over 0.1 s, and from 1.1 to 1 over 0.05
        // s.
        Common.Singleton<resLoad>.Instance.loadRes("Prefab/ui/NewYear/UI_NewYear_Panel", (x) => {
            PlayEffect.Play(EFFECT_TYPE.UI_POP);
            GameObject _go = Instantiate(x as GameObject);
            _go.transform.SetParent(UIRoot.list[0].transform);
            _go.transform.localPosition = Vector3.zero;
            _go.SetActive(true);
            _go.transform.localScale = Vector3.one * 0.3f;
            TweenScale ts1 = TweenScale.Begin(_go, 0.1f, Vector3.one * 0.3f, Vector3.one * 1.1f);
            EventDelegate e1 = new EventDelegate(() => {
                TweenScale ts2 = TweenScale.Begin(_go, 0.05f, Vector3.one * 1.1f, Vector3.one);
            });
            e1.oneShot = true;
            ts1.SetOnFinished(e1);

        });
    }

    void Click_Map(GameObject go, object[] _params) {
        // Behind a black loading screen, switches to the worldMap scene and sets single-gate mode
        // on the returned object.
        LoadingMgr.Instance.Show(ShowLoadingType.BLACK, new EventDelegate.Callback(() => {
            var cg = Common.DDOLSingleton<changeScreen>.Instance.change<cg_worldMap>("worldMap", null);
            cg.setMode(dataDefine.GATE_MODE.GATEMODEL_SINGLE);
        }));
    }

    #region 注册协议

    void cbRoleLvUp(object[] param) {
        // Only the city layout fills these labels, so chapter screens ignore level-ups.
        if (data.chapterId == 0) {
            Lv.GetComponent<UILabel>().text = GameData.Instance._roleInfo.lv.ToString();
            Strength.GetComponent<UILabel>().text = GameData.Instance._roleInfo.strength + "/" + GameData.Instance.getSelfMaxFatigue();
            int val = GameData.Instance._roleInfo.pAttr.fightVal;
            setFightVal(val);
        }
    }

    void cbMailInfo(object[] param) {

    }

    void cbGetAccountInfo(object[] param) {

    }

    void cbGetCoin(object[] param) {
    }

    /// <summary>
    /// param[0] is the new coin total, and its difference from the shown value sets the counting
    /// speed. After the pop effect, any running coin count stops and a new one runs from the
    /// current label toward the total. Relies on lb_coin holding a plain integer, which initData
    /// sets in the city layout.
    /// </summary>
    void cbCoinChange(object[] param) {
        if (data.chapterId == 0) {
            int count = (int)param[0];
            Debug.Log("coin: " + count);
            string now = count.ToString();
            int dealtVal = int.Parse(now) - int.Parse(lb_coin.text);
            eff(lb_coin.gameObject, () => {
                if (co1 != null) {
                    StopCoroutine(co1);
                }
                co1 = StartCoroutine(ienumEff(lb_coin, dealtVal, count));
            });
        }
    }

    /// <summary>
    /// Running counters for coins and diamonds, kept so a newer change can stop the older count.
    /// </summary>
    Coroutine co1 = null;
    Coroutine co2 = null;

    /// <summary>
    /// Works like cbCoinChange for diamonds, with its own coroutine slot co2.
    /// </summary>
    void cbDiamondChange(object[] param) {
        if (data.chapterId == 0) {
            int count = (int)param[0];
            Debug.Log("diam: " + count);
            string now = count.ToString();
            int dealtVal = int.Parse(now) - int.Parse(lb_diamond.text);
            eff(lb_diamond.gameObject, () => {
                if (co2 != null) {
                    StopCoroutine(co2);
                }
                co2 = StartCoroutine(ienumEff(lb_diamond, dealtVal, count));
            });
        }
    }

    void cbNewItem(object[] param) {
    }

    void cbItemChange(object[] param) {
    }

    void cbNewPet(object[] param) {
    }

    void cbFriendNew(object[] param) {
    }

    void cbFriendAdd(object[] param) {
    }


    void cbselfTeam(object[] _params) {
        structDefine.teamInfo teamInfoMsg = (structDefine.teamInfo)_params[0];
        // Team id 0 hides the right-side team button; any other id shows it.
        if (teamInfoMsg.teamId == 0) {
            btn_Team.gameObject.SetActive(false);
        } else {
            btn_Team.gameObject.SetActive(true);
        }
    }

    void cbActorTeamDismiss(object[] param) {
    }

    void cbTeamRoomMemberIn(object[] param) {
    }

    void cbTeamRoomMemberOut(object[] param) {
    }

    void cb_signinFinished(object[] param) {
        // Logs the next allowed sign-in time and the current time, then hides the sign glow.
        Debug.Log("签到:下次可签" + GameData.Instance._roleInfo.signinInfo.acceptTime + " --当前时间:" + Common.COM.getTimeStamp());

        signLight.gameObject.SetActive(false);
    }

    void cbGetDiamond(object[] param) {
    }

    void cbGetFatigue(object[] param) {
        // Registered for both nf_fatigue and fc_strengthAdd; param[0] must be a boxed short, shown
        // over the role's max fatigue.
        short val = (short)param[0];

        Strength.GetComponent<UILabel>().text = val + "/" + GameData.Instance.getSelfMaxFatigue();
    }

    void cbroleExp(object[] param) {
        Debug.Log(((int)param[0]).ToString());
    }

    void cbchapterProgress(object[] param) {
        // Unpacks chapter id, box id, box state and progress list in that order and hands them,
        // with this UI, to cb_ClickInfo.
        byte chapterId = (byte)param[0];
        byte boxId = (byte)param[1];
        bool boxIsOpen = (bool)param[2];
        List<int> progress = (List<int>)param[3];

        structDefine.chapterProgress _data = new structDefine.chapterProgress();
        _data.chapterId = chapterId;
        _data.boxId = boxId;
        _data.boxIsOpen = boxIsOpen;
        _data.progress = progress;

        if (data.cb_ClickInfo != null) {
            data.cb_ClickInfo(_data, this);
        }
    }

    void cbActiveExchange(object[] obj) {
        bool isSuccess = (bool)obj[0];
        dataDefine.ACTIVEEXCHANGE mType = (dataDefine.ACTIVEEXCHANGE)obj[1];

        // Only a successful DICE exchange shows a message; other types and failures do nothing
        // here.
        if (isSuccess) {
            switch (mType) {
                case dataDefine.ACTIVEEXCHANGE.DICE:
                    Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("骰子兑换成功");
                    break;
            }
        }
    }

    IEnumerator closeExpPlus(int time) {
        // Waits the given whole seconds, then hides ExpPlus.
        yield return new WaitForSeconds(time);
        ExpPlus.gameObject.SetActive(false);
    }

    void cbChatInfo(object[] param) {

    }

    void fcBuyGold(object[] _params) {
    }
    void fcBuyStrengh(object[] _params) {
        bool isSuccess = (bool)_params[0];

        // Picks the success or failure word for the purchase message from _params[0].
        string successInfo = isSuccess == true ? "成功" : "失败";

        Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox(string.Format("购买体力{0}", successInfo));
    }

    void cb_teamPosChange(object[] cmd) {
        // Lights the team glow when the role's team id differs from its player id. The first time,
        // btn_Team has no child, so the glow is moved under it, set to the UI layer and ordered
        // above the main panel; later calls show it again.
        if (GameData.Instance._roleInfo.teamInfo.teamId != GameData.Instance._roleInfo.playerid) {
            if (RightUI.Find("btn_Team").childCount == 0) {
                teamLight.gameObject.layer = 5;
                teamLight.transform.parent = RightUI.Find("btn_Team");
                teamLight.transform.localPosition = Vector3.zero;
                teamLight.transform.localScale = Vector3.one * 100;
                teamLight.GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder + 1);
                teamLight.gameObject.SetActive(true);
            } else {
                teamLight.gameObject.SetActive(true);
            }
        }
    }

    void cb_smOneApplication(object[] cmd) {
        // Same glow handling as cb_teamPosChange, but for the opposite case, where the team id
        // equals the player id.
        if (GameData.Instance._roleInfo.teamInfo.teamId == GameData.Instance._roleInfo.playerid) {
            if (RightUI.Find("btn_Team").childCount == 0) {
                teamLight.gameObject.layer = 5;
                teamLight.transform.parent = RightUI.Find("btn_Team");
                teamLight.transform.localPosition = Vector3.zero;
                teamLight.transform.localScale = Vector3.one * 100;
                teamLight.GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder + 1);
                teamLight.gameObject.SetActive(true);
            } else {
                teamLight.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Maps each server red-point type to a bottom-button dot. MainTask and DailyTask both light
    /// the Task dot, both friend types light the Friend dot, and both tactical types light the
    /// Tactical dot. Unlisted types are ignored.
    /// </summary>
    void CbAddRedPoint(object[] param) {
        List<E_RedPointType> list_returnRedIndex = (List<E_RedPointType>)param[0];
        for (int i = 0; i < list_returnRedIndex.Count; i++) {
            switch (list_returnRedIndex[i]) {
                case E_RedPointType.Skill:
                    ShowHideRed(E_REDCIRCLEINDEX.Hero, true);
                    break;
                case E_RedPointType.PetUpStar:
                    ShowHideRed(E_REDCIRCLEINDEX.Pet, true);
                    break;
                case E_RedPointType.MainTask:
                case E_RedPointType.DailyTask:
                    ShowHideRed(E_REDCIRCLEINDEX.Task, true);
                    break;
                case E_RedPointType.ReqFriend:
                case E_RedPointType.NewFriend:
                    ShowHideRed(E_REDCIRCLEINDEX.Friend, true);
                    break;
                case E_RedPointType.TacticalExp:
                    ShowHideRed(E_REDCIRCLEINDEX.Tactical, true);
                    break;
                case E_RedPointType.TacticalBook:
                    ShowHideRed(E_REDCIRCLEINDEX.Tactical, true);
                    break;
                case E_RedPointType.UnreadMail:
                    ShowHideRed(E_REDCIRCLEINDEX.Email, true);
                    break;
            }
        }
    }

    /// <summary>
    /// Hides dots by the same mapping, except MainTask has no case here, so only DailyTask clears
    /// the Task dot.
    /// </summary>
    void CbHideRedPoint(object[] param) {
        List<E_RedPointType> list_returnRedIndex = (List<E_RedPointType>)param[0];

        for (int i = 0; i < list_returnRedIndex.Count; i++) {
            switch (list_returnRedIndex[i]) {
                case E_RedPointType.Skill:
                    ShowHideRed(E_REDCIRCLEINDEX.Hero, false);
                    break;
                case E_RedPointType.PetUpStar:
                    ShowHideRed(E_REDCIRCLEINDEX.Pet, false);
                    break;
                case E_RedPointType.DailyTask:
                    ShowHideRed(E_REDCIRCLEINDEX.Task, false);
                    break;
                case E_RedPointType.ReqFriend:
                case E_RedPointType.NewFriend:
                    ShowHideRed(E_REDCIRCLEINDEX.Friend, false);
                    break;
                case E_RedPointType.TacticalExp:
                    ShowHideRed(E_REDCIRCLEINDEX.Tactical, false);
                    break;
                case E_RedPointType.TacticalBook:
                    ShowHideRed(E_REDCIRCLEINDEX.Tactical, false);
                    break;
                case E_RedPointType.UnreadMail:
                    ShowHideRed(E_REDCIRCLEINDEX.Email, false);
                    break;
            }
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException for indexes without a dot in dic_RedCircle. The Tactical state
    /// is also stored in tacticalLvUp.
    /// </summary>
    void ShowHideRed(E_REDCIRCLEINDEX redIndex, bool bShow) {
        dic_RedCircle[redIndex].gameObject.SetActive(bShow);

        if (redIndex == E_REDCIRCLEINDEX.Tactical) {
            tacticalLvUp = bShow;
        }
    }

    void cbQhFightVal(object[] cmd) {
        // Fight-value refreshes read the role's current value instead of the message contents.
        int val = GameData.Instance._roleInfo.pAttr.fightVal;
        setFightVal(val);
    }

    void cbSkillFightVal(object[] cmd) {
        int val = GameData.Instance._roleInfo.pAttr.fightVal;
        setFightVal(val);
    }

    void cbChangeFightVal(object[] cmd) {
        ushort _onSlotPosId = (ushort)cmd[0];
        ushort _putPosID = (ushort)cmd[1];

        // Refreshes only when checkOnPut is true for either slot id from cmd[0] or cmd[1].
        if (GameData.Instance.checkOnPut(_onSlotPosId) ||
        GameData.Instance.checkOnPut(_putPosID)) {
            int val = GameData.Instance._roleInfo.pAttr.fightVal;
            setFightVal(val);
        }
    }

    void cbZfFightVal(object[] cmd) {
        int val = GameData.Instance._roleInfo.pAttr.fightVal;
        setFightVal(val);
    }

    void cbRechargeDiamond(object[] cmd) {
        // Shows the payment success panel with cmd[0] as the amount and refreshes the diamond
        // label once the panel is shown.
        Common.Singleton<uiMgr>.Instance.showUi<UI_paySuccess_Panel>(uiDefine.UI_TYPE.UI_PAYSUCCESS, (ui) => {
            UI_paySuccess_Panel.PAYSUCCESS_DATA _data = new UI_paySuccess_Panel.PAYSUCCESS_DATA() {
                payT = UI_paySuccess_Panel.payType.NONE,
                val = (int)cmd[0],
                close = () => {
                    Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_PAYSUCCESS);
                }
            };

            ui.initData(_data);

            Diamond.GetComponent<UILabel>().text = GameData.Instance._roleInfo.diamond.ToString();
        });
    }

    void cbMonthCard(object[] cmd) {
        Common.Singleton<uiMgr>.Instance.showUi<UI_paySuccess_Panel>(uiDefine.UI_TYPE.UI_PAYSUCCESS, (ui) => {
            UI_paySuccess_Panel.PAYSUCCESS_DATA _data = new UI_paySuccess_Panel.PAYSUCCESS_DATA() {
                payT = UI_paySuccess_Panel.payType.YUEKA,
                val = 0,
                close = () => {
                    Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_PAYSUCCESS);

                }
            };

            ui.initData(_data);

            Diamond.GetComponent<UILabel>().text = GameData.Instance._roleInfo.diamond.ToString();
        });

        // Seconds left are cut down to whole days, then raised by one unless the result is a
        // multiple of 10, and clamped at 0. 25 days and 5 hours gives 25, then 26; 30 stays 30; -3
        // becomes -2, then 0.
        int _n = (int)((long)(GameData.Instance._account.vipEndTime - Common.COM.getTimeStamp()) / 3600 / 24);

        _n = _n % 10 == 0 ? _n : _n + 1;

        if (_n < 1) {
            _n = 0;
        }

        // Positive days show the count and turn on the VIP effect; zero only hides the plain label
        // and keeps VIPLab visible.
        if (_n > 0) {
            Set.Find("VIPLab/Day").GetComponent<UILabel>().text = _n + "天";
            Set.Find("VIPLab/Day").gameObject.SetActive(true);
            Set.Find("VIPLab").gameObject.SetActive(true);
            VipEf.gameObject.SetActive(true);
            isVip = true;
        } else {
            Set.Find("VIPLab/Lab").gameObject.SetActive(false);
            Set.Find("VIPLab").gameObject.SetActive(true);
        }
    }

    void cbChangeVipExp(object[] cmd) {
        // After a VIP exp change, refreshes the VIP level sprites, the exp label and slider, and
        // the strength label.
        Vip.GetComponent<UISprite>().spriteName = "zjm_vip_" + GameData.Instance.getVipLv();
        Set.Find("VIP/Lab").GetComponent<UISprite>().spriteName = "zjm_vip_" + GameData.Instance.getVipLv();

        Vip.GetComponent<UISprite>().MakePixelPerfect();
        Set.Find("VIP/Lab").GetComponent<UISprite>().MakePixelPerfect();

        Set.Find("Exp/ExpLab").GetComponent<UILabel>().text = GameData.Instance._account.vipExp + "/" + GameData.Instance.getVipNextLvNeedExp(GameData.Instance.getVipLv());
        Set.Find("Exp").GetComponent<UISlider>().value = (float)GameData.Instance._account.vipExp / (float)GameData.Instance.getVipNextLvNeedExp(GameData.Instance.getVipLv());

        Strength.GetComponent<UILabel>().text = GameData.Instance._roleInfo.strength + "/" + GameData.Instance.getSelfMaxFatigue();
    }

    void getNewTask(object sender, TaskGetArgs e) {
        // Rebuilds the list from data.dic_mainTask and shows the panel only while tasks remain.
        setTaskWindow(data.dic_mainTask);
        LeftTask.gameObject.SetActive(data.dic_mainTask.Count > 0 ? true : false);
    }

    void updateTask(object sender, TaskUpdateEventArgs e) {
        // Rebuilds so that progress text such as (3/10) stays current.
        setTaskWindow(data.dic_mainTask);
    }

    void finishTask(object sender, TaskFinishArgs e) {
        // Handles both finish and cancel events by playing the removal effect for that task's
        // item.
        ushort taskId = e.taskID;
        setTaskWindow(data.dic_mainTask, taskId);
    }

    #endregion

    public override void onShow() {
        // Server and task subscriptions exist only while the screen is shown; onHide removes them.
        Register();

    }

    public override void onHide() {
        // Also drops the head icon texture; initData loads it again.
        UnRegister();

        HeadIcon.GetComponent<UITexture>().mainTexture = null;
    }

    void Register() {
        // Handlers added here stay attached until UnRegister removes them, and onHide is what
        // calls UnRegister.
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_coins, cbCoinChange);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_diamond, cbDiamondChange);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_fatigue, cbGetFatigue);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.gd_selfTeam, cbselfTeam);

        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_signin, cb_signinFinished);

        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_teamRoleChange, cb_teamPosChange);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_queryJoinTeam, cb_smOneApplication);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_buyCoins, fcBuyGold);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_buyStrengh, fcBuyStrengh);

        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_showRedPoint, CbAddRedPoint);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_hideRedPoint, CbHideRedPoint);

        GameData.Instance._roleInfo.taskMgr.getEvent += getNewTask;
        GameData.Instance._roleInfo.taskMgr.updateEvent += updateTask;

        // Finish and cancel share finishTask, so both animate the item away.
        GameData.Instance._roleInfo.taskMgr.finishEvent += finishTask;
        GameData.Instance._roleInfo.taskMgr.cancelEvent += finishTask;

        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_xifuQihun, cbQhFightVal);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_roleLvup, cbRoleLvUp);

        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_skillLvup, cbSkillFightVal);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_itemSlotChange, cbChangeFightVal);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_practice, cbZfFightVal);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_rechargeDiamond, cbRechargeDiamond);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_monthCard, cbMonthCard);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_changeVipExp, cbChangeVipExp);

        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_strengthAdd, cbGetFatigue);

        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_roleExp, cbroleExp);

        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_chapterProgress, cbchapterProgress);

        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_activeExchange, cbActiveExchange);
    }

    void UnRegister() {
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_coins, cbCoinChange);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_diamond, cbDiamondChange);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_fatigue, cbGetFatigue);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.gd_selfTeam, cbselfTeam);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_buyStrengh, fcBuyStrengh);

        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_signin, cb_signinFinished);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_teamRoleChange, cb_teamPosChange);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_queryJoinTeam, cb_smOneApplication);

        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_showRedPoint, CbAddRedPoint);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_hideRedPoint, CbHideRedPoint);

        GameData.Instance._roleInfo.taskMgr.getEvent -= getNewTask;
        GameData.Instance._roleInfo.taskMgr.updateEvent -= updateTask;
        GameData.Instance._roleInfo.taskMgr.finishEvent -= finishTask;
        GameData.Instance._roleInfo.taskMgr.cancelEvent -= finishTask;
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_xifuQihun, cbQhFightVal);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_roleLvup, cbRoleLvUp);

        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_skillLvup, cbSkillFightVal);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_itemSlotChange, cbChangeFightVal);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_practice, cbZfFightVal);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_rechargeDiamond, cbRechargeDiamond);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_monthCard, cbMonthCard);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_changeVipExp, cbChangeVipExp);

        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_strengthAdd, cbGetFatigue);

        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_roleExp, cbroleExp);

        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_chapterProgress, cbchapterProgress);

        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_activeExchange, cbActiveExchange);
    }

    private void OnDestroy() {
        // Drops the reference to the task effect template.
        taskLight = null;
    }
}
