/*
 * Drives a seven-day sign-in panel: a reward slot per day, a mark on each claimed day, and an
 * animated marker on the day that can be claimed now. initRes chains the mask, frame and
 * seventh-slot textures and the "sign" spine prefab, and only then calls its callback.
 * setSortOrder clones that prefab onto the seventh slot as Day7Ani. initData reads those textures
 * and Day7Ani, so both must run before it. It builds the slots from SignIn_DATA and decides from
 * nextTime whether today is claimable. onShow and onHide register and unregister
 * cb_signinFinished, which applies the server's sign-in reply and re-enables input.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class UI_SignIn_Panel : _baseUi
{
    //网格瓷片
    Texture whiteBg;
    /// <summary>
    /// Each frame texture is null until initRes's chain assigns it. initData picks one by reward
    /// index: 0–1 white, 2 green, 3–4 blue, 5 purple, and ybBg goes on content/6/bg.
    /// </summary>
    Texture greenBg;
    Texture blueBg;
    Texture purpleBg;
    Texture ybBg;
    // 界面坐标
    List<Vector3> lsUIPos = new List<Vector3>();
    //面板
    UIPanel mainPanel;
    public Transform topBg;
    public Transform underBg;
    public Transform bottomBg;
    public Transform title;
    public Transform midBg;
    /// <summary>
    /// Content has children named "0" to "6". Each reward item is parented under the child with its
    /// index, and Sign_Click parses that parent name back into a day index.
    /// </summary>
    public Transform Content;
    public Transform itemPrefab;
    public Transform btn_Close;
    public Transform mask;
    //未签到的预制节点
    Transform[] arr_SignDays = new Transform[7];

    /// <summary>
    /// Day7Ani is the looping clone under content/6 made in setSortOrder. canSignAni is the marker
    /// placed on today's slot in initData when fewer than six days are claimed.
    /// </summary>
    private SpinePlugin Day7Ani;
    private SpinePlugin canSignAni;

    /// <summary>
    /// _data.day counts claimed days. At MAX_DAY-1 (6) the seventh reward is next, and above that
    /// all seven are claimed.
    /// </summary>
    const int MAX_DAY = 7;
    SignIn_DATA _data = new SignIn_DATA();
    Action func_SignIn;
    Action func_Close;
    /// <summary>
    /// True while nextTime is still ahead or once the server has confirmed. It turns a press on
    /// today's slot from claiming into showing item info.
    /// </summary>
    bool haveSignIn;
    // Use this for initialization
    void Awake()
    {
        // One info-popup position per slot, looked up by the slot's parent name. For example, a
        // press in slot "4" puts the popup at (-185,-175).
        lsUIPos.Add(new Vector3(-335, 10, 0));
        lsUIPos.Add(new Vector3(-185, 10, 0));
        lsUIPos.Add(new Vector3(-40, 10, 0));
        lsUIPos.Add(new Vector3(-335, -175, 0));
        lsUIPos.Add(new Vector3(-185, -175, 0));
        lsUIPos.Add(new Vector3(-40, -175, 0));
        lsUIPos.Add(new Vector3(105, -25, 0));

        mainPanel = transform.GetComponent<UIPanel>();
        UIEventListener.Get(btn_Close).SetHande(Close_Click);
    }
    // Use this for initialization
    void Start()
    {
        InitUI();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void InitUI()
    {
        // Each load applies its texture in its own callback. The loads are independent, so they
        // may finish in any order.
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangs1", null, delegate (Texture x, object p)
        {
            topBg.GetComponent<UITexture>().mainTexture = x;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/dazdi", null, delegate (Texture x, object p)
        {
            underBg.GetComponent<UITexture>().mainTexture = x;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangx1", null, delegate (Texture x, object p)
        {
            bottomBg.GetComponent<UITexture>().mainTexture = x;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/titleb", null, delegate (Texture x, object p)
        {
            title.GetComponent<UITexture>().mainTexture = x;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/signin/qd_di", null, delegate (Texture x, object p)
        {
            midBg.GetComponent<UITexture>().mainTexture = x;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, delegate (UIAtlas t, object p)
        {
            btn_Close.GetComponent<UISprite>().atlas = t;
        });

        setFont(transform);
    }

    //签到点击
    void Sign_Click(GameObject go, bool state)
    {
        // A press on today's unclaimed slot claims only on release (state false). It unhooks every
        // day handler, the close button and the seventh bg, so no second request or close can be
        // sent until cb_signinFinished hooks them again. The press-down itself does nothing.
        if (!haveSignIn && _data.day == int.Parse(go.transform.parent.name))
        {
            if (!state)
            {
                for (int i = 0; i < arr_SignDays.Length; ++i)
                {
                    UIEventListener.Get(arr_SignDays[i]).onPress = null;
                }
                UIEventListener.Get(btn_Close).SetHande(null);
                UIEventListener.Get(Content.Find("6/bg")).onPress = null;
                if (func_SignIn != null)
                {
                    func_SignIn();
                }
            }
            return;
        }

        //展示点击详细
        UInt16 typeId = 0;
        if (state)
        {
            // In the seventh slot the pressed object is content/6/bg, whose name is not a type id,
            // so the id comes from rewardList[6]. The other items are named by type id in
            // initData.
            if (go.transform.parent.name == "6")
            {
                typeId = _data.rewardList[6].typeId;
            }
            else
            {
                typeId = UInt16.Parse(go.name);
            }
            Common.Singleton<uiMgr>.Instance.showUi<UI_SmallPopInfo_Panel>(uiDefine.UI_TYPE.UI_SMALLPOPINFO, delegate (_baseUi ui)
            {
                UI_SmallPopInfo_Panel.SmallPopInfoStruct data = new UI_SmallPopInfo_Panel.SmallPopInfoStruct();
                data.typeId = typeId;
                ui.initData(data);
                ui.transform.localPosition = lsUIPos[int.Parse(go.transform.parent.name)];
            });
        }
        else
        {
            // Releasing any other slot closes the info popup opened on press-down.
            Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SMALLPOPINFO);
        }
    }

    void Close_Click(GameObject go, params object[] _params)
    {
        if (func_Close != null)
        {
            func_Close();
        }
    }

    public override void initData(object pdata)
    {
        _data = (SignIn_DATA)pdata;
        func_SignIn = _data.cb_SignIn;
        func_Close = _data.cb_Close;

        // At most seven rewards fit, since arr_SignDays and Content's children 0–6 each hold
        // seven.
        for (int i = 0; i < _data.rewardList.Count; ++i)
        {
            GameObject item = GameObject.Instantiate(itemPrefab.gameObject);
            arr_SignDays[i] = item.transform;
            item.transform.parent = Content.Find(i.ToString());
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            // Naming the item by its type id lets Sign_Click parse the id straight from the
            // pressed object.
            item.name = _data.rewardList[i].typeId.ToString();

            string typeName = Common.Singleton<GameData>.Instance._ldb.getItemDes(_data.rewardList[i].typeId).itemName;

            UIEventListener.Get(item).onPress = Sign_Click;
            // The item's colour follows its index, not its item data. The same tag wraps the name,
            // and "[-]" closes it.
            switch (i)
            {
                case 0:
                case 1:
                    item.GetComponent<UITexture>().mainTexture = whiteBg;
                    string str = Common.Singleton<GameData>.Instance.getItemColor(dataDefine.ITEM_COLOR.COLOR_WHITE);
                    item.transform.Find("name").GetComponent<UILabel>().text = str + typeName + "[-]";
                    break;
                case 2:
                    item.GetComponent<UITexture>().mainTexture = greenBg;
                    string str2 = Common.Singleton<GameData>.Instance.getItemColor(dataDefine.ITEM_COLOR.COLOR_GREEN);
                    item.transform.Find("name").GetComponent<UILabel>().text = str2 + typeName + "[-]";
                    break;
                case 3:
                case 4:
                    item.GetComponent<UITexture>().mainTexture = blueBg;
                    string str3 = Common.Singleton<GameData>.Instance.getItemColor(dataDefine.ITEM_COLOR.COLOR_BLUE);
                    item.transform.Find("name").GetComponent<UILabel>().text = str3 + typeName + "[-]";
                    break;
                case 5:
                    item.GetComponent<UITexture>().mainTexture = purpleBg;
                    string str4 = Common.Singleton<GameData>.Instance.getItemColor(dataDefine.ITEM_COLOR.COLOR_PURPLE);
                    item.transform.Find("name").GetComponent<UILabel>().text = str4 + typeName + "[-]";
                    break;
                case 6:
                    // The seventh item gets no frame or coloured name. Its slot's bg shows ybBg
                    // and takes presses instead, and the item itself is hidden further down.
                    Content.Find(i + "/bg").GetComponent<UITexture>().mainTexture = ybBg;
                    UIEventListener.Get(Content.Find(i + "/bg")).onPress = Sign_Click;
                    break;
            }

            // The item is passed as the callback state, so each icon lands on its own item even
            // after the loop has moved on.
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + _data.rewardList[i].typeId, item, delegate (Texture icon, object _icon)
            {
                ((GameObject)_icon).transform.Find("icon").GetComponent<UITexture>().mainTexture = icon;
                ((GameObject)_icon).transform.Find("icon").GetComponent<UITexture>().MakePixelPerfect();
            });

            item.transform.Find("count").GetComponent<UILabel>().text = _data.rewardList[i].count.ToString();
            // Counts of five or more digits are scaled by 0.0001 and shown with 万. For example,
            // 25000 shows as about 2.5万.
            if (_data.rewardList[i].count.ToString().Length >= 5)
            {
                item.transform.Find("count").GetComponent<UILabel>().text = _data.rewardList[i].count * 0.0001f + "万";
            }

            // Only the first six items stay visible. The seventh slot is shown through its bg.
            if (i >= 6)
            {
                item.SetActive(false);
            }
            else
            {
                item.SetActive(true);
            }
        }

        // Marks every claimed day. With day 7, all seven items plus the seventh slot's own
        // haveSign are shown.
        for (int i = 0; i < _data.day; ++i)
        {
            arr_SignDays[i].Find("haveSign").gameObject.SetActive(true);
            if (i == 6)
            {
                Content.Find(i + "/haveSign").gameObject.SetActive(true);
            }
        }
        // The seventh bg stays nearly transparent but still pressable until the seventh reward is
        // claimed, when alpha returns to 1.
        Content.Find("6/bg").GetComponent<UITexture>().alpha = 0.01f;

        // nextTime at or before now means today is claimable. With under six days claimed, "sign"
        // is cloned onto today's slot playing anim_1. At exactly six, Day7Ani switches to anim_4.
        if (_data.nextTime <= (ulong)Common.COM.getTimeStamp())
        {
            haveSignIn = false;
            if (_data.day < MAX_DAY - 1)
            {
                Transform ch = transform.Find("sign");
                GameObject anim = NGUITools.AddChild(gameObject, ch.gameObject);
                anim.name = "CanSign";
                // GetChild picks by sibling order, so Content's children must be ordered 0–6 to
                // match their names.
                anim.transform.SetParent(Content.GetChild(_data.day));
                anim.transform.localScale = Vector3.one * 100;
                anim.transform.localPosition = new Vector3(-4, 6, 0);
                canSignAni = anim.transform.GetComponent<SpinePlugin>();
                canSignAni.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string s) { }, "anim_1"));
            }
            else if (_data.day == MAX_DAY - 1)
            {
                Day7Ani.stop();
                Day7Ani.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string s) { }, "anim_4"));
            }
        }
        else
        {
            // Not claimable yet. Once all seven days are claimed, the seventh animation is removed
            // and its bg is made fully opaque.
            haveSignIn = true;
            if (_data.day > MAX_DAY - 1)
            {
                Day7Ani.stop();
                Destroy(Day7Ani.gameObject);
                Content.Find("6/bg").GetComponent<UITexture>().alpha = 1;
            }
        }
    }

    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        // The loads are nested, so cb_finished fires only after the mask, the five slot textures
        // and the prefab are done. A null prefab still reaches cb_finished, just without the
        // "sign" object.
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, delegate (Texture x, object _x)
        {
            mask.GetComponent<UITexture>().mainTexture = x;

            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/signin/qd_bz", null, delegate (Texture y, object _y)
            {
                ybBg = y;

                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang2", null, delegate (Texture w, object _w)
                {
                    whiteBg = w;

                    Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang3", null, delegate (Texture g, object _g)
                    {
                        greenBg = g;

                        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang4", null, delegate (Texture b, object _b)
                        {
                            blueBg = b;

                            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang5", null, delegate (Texture p, object _p)
                            {
                                purpleBg = p;

                                Common.Singleton<resLoad>.Instance.loadRes("Prefab/ui/SignIn/sign", delegate (UnityEngine.Object sp)
                                {
                                    if (sp != null)
                                    {
                                        GameObject anim = Instantiate(sp) as GameObject;
                                        anim.name = "sign";
                                        anim.transform.SetParent(transform);
                                        anim.transform.localPosition = new Vector3(-246, -274, 0);
                                        anim.transform.localScale = Vector3.one * 100;
                                        // Layer 5 is Unity's built-in UI layer.
                                        anim.layer = 5;
                                        anim.transform.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string s) { }, "anim_5"));
                                    }

                                    cb_finished(this);
                                });
                            });
                        });
                    });
                });
            });
        });

    }

    public override void onHide()
    {
        // Destroys the built items and animations so that a later initData builds fresh ones.
        for (int i = 0; i < arr_SignDays.Length; ++i)
        {
            if (arr_SignDays[i] != null)
            {
                Destroy(arr_SignDays[i].gameObject);
            }
        }
        if (canSignAni != null)
        {
            Destroy(canSignAni.gameObject);
        }
        if (Day7Ani != null)
        {
            Destroy(Day7Ani.gameObject);
        }
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_signin, cb_signinFinished);
    }

    public override void onShow()
    {
        // Pairs with the UnRegister in onHide, so sign-in replies reach the panel only while it is
        // shown.
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_signin, cb_signinFinished);
    }

    void cb_signinFinished(object[] _params)
    {
        haveSignIn = true;
        // _params[0] is the reward type id and [1] its count. They must be boxed UInt16 and Int16
        // for these unboxing casts.
        UInt16 typeId = (UInt16)_params[0];
        Int16 count = (Int16)_params[1];
        structDefine.itemCount item = new structDefine.itemCount(typeId, count);
        Common.Singleton<UI_ItemPlusMgr>.Instance.NewPlus(item);
        // _data.day still holds the count from before this claim, so it indexes the slot just
        // claimed.
        arr_SignDays[_data.day].Find("haveSign").gameObject.SetActive(true);

        if (_data.day == MAX_DAY - 1)
        {
            Content.Find(_data.day + "/haveSign").gameObject.SetActive(true);
            Day7Ani.stop();
            Destroy(Day7Ani.gameObject);
            Content.Find(_data.day + "/bg").GetComponent<UITexture>().alpha = 1;
        }
        // anim_2 plays once, and its end callback re-hooks close and sets the claimed mark again.
        if (canSignAni != null)
        {
            canSignAni.stop();
            canSignAni.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string name)
            {
                if (name == "anim_2")
                {
                    UIEventListener.Get(btn_Close).SetHande(Close_Click);
                    arr_SignDays[_data.day].Find("haveSign").gameObject.SetActive(true);
                }

            }, "anim_2"));
        }

        // Restores the handlers removed in Sign_Click. With haveSignIn now true, a later press
        // only shows info.
        for (int i = 0; i < arr_SignDays.Length; ++i)
        {
            UIEventListener.Get(arr_SignDays[i]).onPress = Sign_Click;
        }
        UIEventListener.Get(Content.Find("6/bg")).onPress = Sign_Click;
        UIEventListener.Get(btn_Close).SetHande(Close_Click);
    }

    public override void setSortOrder(int sortOrder)
    {
        // The panel's depth is one above the order it is given, and the "sign" animation also gets
        // sortOrder+1.
        mainPanel.depth = sortOrder + 1;
        mainPanel.sortingOrder = sortOrder;

        Transform ch = transform.Find("sign");
        if (ch != null)
        {
            ch.GetComponent<SpinePlugin>().SetSortOrder(sortOrder + 1);
            // The clone sits under content/6, and initData and cb_signinFinished drive its later
            // animations.
            GameObject anim = NGUITools.AddChild(transform.Find("content/6").gameObject, ch.gameObject);
            anim.name = "anim";
            anim.transform.localPosition = new Vector3(-4, -15, 0);
            anim.transform.localScale = Vector3.one * 100;
            Day7Ani = anim.transform.GetComponent<SpinePlugin>();
            Day7Ani.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string s) { }, "anim_3"));
        }
    }


    //----struct-----------------------------------
    //参数
    public struct SignIn_DATA
    {
        public UInt64 nextTime;
        public int day;
        //七日奖励 type+count
        public List<structDefine.itemCount> rewardList;
        //当点击签到的回调
        public Action cb_SignIn;
        //当点击关闭的回调
        public Action cb_Close;
    }

}
