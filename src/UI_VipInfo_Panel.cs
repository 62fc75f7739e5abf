/*
 * Drives the VIP privilege panel: it shows the player's level and progress toward the next level,
 * builds one horizontally laid-out page per privilege entry from the VIPItem template, and lets
 * the player page with arrows and buy each level's gift box. initRes runs a load chain that
 * dresses the template, so cloned pages inherit it, and adds the Eff animation that initData and
 * Move use. Paging tweens the Down panel while Update keeps its clip offset following; curindex
 * tracks the visible page. Purchases go out through sendPack, and the reply reaches cbBuyVipBox,
 * registered between onShow and onHide.
 */
using UnityEngine;
using System;

using System.Collections.Generic;
using System.Linq;

public class UI_VipInfo_Panel : _baseUi
{
    /// <summary>
    /// Horizontal distance between consecutive pages; page n sits at x = n * 1046 inside Down, so
    /// showing page n moves Down to -n * 1046.
    /// </summary>
    const int VIPDIS = 1046;

    const int DOWNOFFSET = 104;

    Transform VIPItem;

    UIPanel Down;

    Transform Btn_Left;
    Transform Btn_Right;

    Transform eff;


    /// <summary>
    /// Privilege entries keyed by string. Buy and cbBuyVipBox look entries up by the 1-based page
    /// position as a string, so the keys need to be those position strings in page order.
    /// </summary>
    Dictionary<string, ldbDefine.vipPrivilege> dic;

    /// <summary>
    /// Zero-based page currently shown, kept in step with Down's position by initData and Move.
    /// </summary>
    int curindex;

    /// <summary>
    /// True only while a paging tween runs, so Update tracks the moving panel only then.
    /// </summary>
    bool flag;

    void Awake()
    {
        VIPItem = transform.Find("VIPItem");
        Btn_Left = transform.Find("Left");
        Btn_Right = transform.Find("Right");

        Down = transform.Find("Down").GetComponent<UIPanel>();
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/vipInfo/di", null, (Texture t, object go) =>
        {
            transform.Find("BG").GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, (Texture t, object p) =>
        {
            transform.Find("Mask").GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/vipInfo/tq_0002_rw", null, (Texture t, object go) =>
        {
            transform.Find("Up/Npc").GetComponent<UITexture>().mainTexture = t;
        });
        UIEventListener.Get(transform.Find("Btn_Close")).SetHande(Close);

        UIEventListener.Get(Btn_Left).SetHande(SwitchClick);
        UIEventListener.Get(Btn_Right).SetHande(SwitchClick);
    }

    void Update()
    {
        if (flag)
        {
            // The clip offset is the negative of the panel's x, which keeps the clip region over
            // the page sliding into view.
            Down.clipOffset = new Vector2(Down.transform.localPosition.x * -1f, 0f);
        }
    }

    public override void initData(object data)
    {
        eff = transform.Find("Eff");


        short vipLv = Common.Singleton<GameData>.Instance.getVipLv();
        UISprite levelpic = transform.Find("Up/SmallVIP/Level").GetComponent<UISprite>();
        // The small badge shows the next level, so level 9 shows 10. It widens to 60 for two-digit
        // numbers.
        levelpic.spriteName = (vipLv + 1).ToString();
        if (vipLv + 1 >= 10)
        {
            levelpic.GetComponent<UIWidget>().width = 60;
        }
        transform.Find("Up/CurVipLab").GetComponent<UILabel>().text = "VIP " + vipLv;
        int xp = Common.Singleton<GameData>.Instance._account.vipExp;
        int nextLv = Common.Singleton<GameData>.Instance.getVipNextLvNeedExp(vipLv);

        // Remaining experience is shown in units of ten thousand with one decimal only when it is
        // above ten thousand. For example, 25000 left shows 2.5 with that unit, while exactly
        // 10000 or 8000 show the plain number.
        transform.Find("Up/YuanbaoLab").GetComponent<UILabel>().text = (nextLv - xp) / 10000f > 1f ? ((nextLv - xp) / 10000f).ToString("f1") + "万元宝" : (nextLv - xp) + "元宝";
        transform.Find("Up/SliderLab").GetComponent<UILabel>().text = xp + "/" + nextLv;
        transform.Find("Up/Slider").GetComponent<UISlider>().value = (float)xp / (float)nextLv;

        UIEventListener.Get(transform.Find("Up/Btn_Chongzhi")).SetHande(Chongzhi);

        dic = Common.Singleton<GameData>.Instance._ldb.getVipPrivilege();
        // Pages are built only on the first call and reused afterwards; from then on their bought
        // state is changed only by cbBuyVipBox.
        if (Down.transform.childCount == 0)
        {
            int i = 0;

            foreach (string id in dic.Keys)
            {
                GameObject item = NGUITools.AddChild(Down.gameObject, VIPItem.gameObject);
                item.SetActive(true);
                item.name = id.ToString();
                item.transform.localPosition = new Vector3(i * VIPDIS, 0, 0);
                // lsVIPBoxInfo is read by the 0-based page position, so it must hold at least as
                // many entries as dic.
                if (Common.Singleton<GameData>.Instance._roleInfo.lsVIPBoxInfo[i])
                {
                    item.transform.Find("Right/Btn_Buy").gameObject.SetActive(false);
                    item.transform.Find("Right/Bought").gameObject.SetActive(true);
                }
                else
                {
                    item.transform.Find("Right/Btn_Buy").gameObject.SetActive(true);
                    item.transform.Find("Right/Bought").gameObject.SetActive(false);
                }
                i++;
                // i has already been incremented here, so the first page passes 1 to Buy, the
                // second 2, and so on.
                UIEventListener.Get(item.transform.Find("Right/Btn_Buy")).SetHande(Buy, i);
                SetVipItem(item, dic[id]);

            }
        }
        if (vipLv > 0)
        {
            // Jumps to the current level's page without a tween. Level 3 puts Down at x -2092 with
            // clip offset 2092 and curindex 2; at level 0 the position and curindex stay as they
            // were.
            Down.transform.localPosition = new Vector3((vipLv - 1) * -VIPDIS, -DOWNOFFSET, 0);
            Down.clipOffset = new Vector2((vipLv - 1) * VIPDIS, 0);
            curindex = (vipLv - 1);
        }
        Btn_SetActive();
    }

    /// <summary>
    /// 箭头按钮控制显隐
    /// </summary>
    void Btn_SetActive()
    {
        // Both arrows are set on every call: at index 0 the right arrow shows only when more pages
        // exist, and on the last page the left arrow is shown again.
        if (curindex == 0)
        {
            Btn_Left.gameObject.SetActive(false);
            Btn_Right.gameObject.SetActive(dic.Keys.Count > 1);
        }
        else if (curindex >= dic.Keys.Count - 1)
        {
            Btn_Left.gameObject.SetActive(true);
            Btn_Right.gameObject.SetActive(false);
        }
        else
        {
            Btn_Left.gameObject.SetActive(true);
            Btn_Right.gameObject.SetActive(true);
        }
    }


    public void SetVipItem(GameObject go, ldbDefine.vipPrivilege v)
    {

        Transform tf = go.transform;

        UISprite lpic = tf.Find("Left/NormalVip/Level").GetComponent<UISprite>();
        UISprite rpic = tf.Find("Right/BigVIP/Level").GetComponent<UISprite>();

        // Single-digit levels get narrower 30 by 44 level sprites; higher levels keep the template
        // size.
        if (v.vipLv < 10)
        {
            lpic.width = 30;
            lpic.height = 44;
            rpic.width = 30;
            rpic.height = 44;
        }



        lpic.spriteName = v.vipLv.ToString();
        Transform infoitem = tf.Find("Left/VipInfo/VipInfoItem");
        Transform grid = tf.Find("Left/VipInfo/Grid");
        int over = 0;
        for (int i = 0; i < v.privilegeInfo.Count; i++)
        {
            GameObject item = NGUITools.AddChild(grid.gameObject, infoitem.gameObject);
            item.transform.Find("Lab").GetComponent<UILabel>().text = v.privilegeInfo[i] ;
            item.SetActive(true);
            // Each row sits 30 below the previous one, plus 30 more for each earlier label taller
            // than 30, so if row 0 wraps, row 1 lands at -60 instead of -30. over is raised after
            // y is computed, so only later rows shift.
            float y = 0 + i * -30 + over * -30;
            if (item.transform.Find("Lab").GetComponent<UIWidget>().height > 30)
            {
                over++;
            }
            item.transform.localPosition = new Vector3(0, y, 0);
        }
        rpic.spriteName = v.vipLv.ToString();
        // Only the first reward list in Items is used; it fills slots Item1, Item2 and onward in
        // order, and initRes gives frames to three slots.
        List<ldbDefine.vipItem> item2 = v.Items.Values.First();
        tf.Find("Right/YuanbaoLab").GetComponent<UILabel>().text = v.price.ToString();
        for (int i = 0; i < item2.Count; i++)
        {
            Transform tf2 = tf.Find("Right/Item" + (i + 1));
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + item2[i].typeId, tf2, (Texture t, object _go) =>
            {
                Transform tf3 = (Transform)_go;
                tf3.GetComponent<UITexture>().mainTexture = t;
            });
            if (item2[i].count > 1)
            {
                // A count of one gets no label. Above ten thousand, the count is divided by ten
                // thousand and shown with that unit, so 50000 shows 5.
                tf2.Find("Num").GetComponent<UILabel>().text = item2[i].count / 10000f > 1f ? (item2[i].count / 10000f) + "万" : item2[i].count.ToString();
            }


            // Pressing a slot shows item details; itemInfOnPress reads the type id from the icon
            // texture's name.
            UIEventListener.Get(tf2).onPress = itemInfOnPress;

        }


    }
    /// <summary>
    /// Each load starts inside the previous callback, and cb_finished fires only at the end of the
    /// chain, even when the animation asset comes back null. All textures go onto the VIPItem
    /// template before initData clones it.
    /// </summary>
    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        setFont(transform);
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/vipInfo/czlb", null, (Texture t, object go) =>
        {
            transform.Find("VIPItem/Right").GetComponent<UITexture>().mainTexture = t;
            Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas a, object go2) =>
            {
                UISprite closebtn = transform.Find("Btn_Close").GetComponent<UISprite>();
                closebtn.atlas = a;
                closebtn.spriteName = "close1";
                UISprite npic = transform.Find("VIPItem/Right/YuanbaoPic").GetComponent<UISprite>();
                npic.atlas = a;
                npic.spriteName = "diamond";
                Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/zhan_value", null, (Texture t2, object go3) =>
                {
                    transform.Find("VIPItem/Right/BG").GetComponent<UITexture>().mainTexture = t2;
                    Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang2", null, (Texture t3, object go4) =>
                    {
                        transform.Find("VIPItem/Right/Item1/Fram").GetComponent<UITexture>().mainTexture = t3;
                        transform.Find("VIPItem/Right/Item2/Fram").GetComponent<UITexture>().mainTexture = t3;
                        transform.Find("VIPItem/Right/Item3/Fram").GetComponent<UITexture>().mainTexture = t3;
                         Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/ui/SignIn/sign", null, (SpinePlugin s, object go5) =>
                        {
                            if (s != null)
                            {
                                SpinePlugin s2 = UnityEngine.Object.Instantiate<SpinePlugin>(s);
                                // Named Eff so that initData, Move and setSortOrder find it by
                                // name; layer 5 is Unity's built-in UI layer.
                                s2.transform.SetParent(transform);
                                s2.gameObject.name = "Eff";
                                s2.transform.localPosition = new Vector3(78.4f, -54.3f, 0);
                                s2.transform.localScale = Vector3.one * 100;
                                s2.gameObject.layer = 5;

                                s2.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string name) =>
                                {

                                }, new string[] { "anim_6" }));


                                s2.gameObject.SetActive(true);
                            }
                            cb_finished(this);
                        });
                    });

                });
            });

        });
    }

    /// <summary>
    /// Unregisters the buy reply so it is not delivered while the panel is hidden; onShow registers
    /// it again.
    /// </summary>
    public override void onHide()
    {
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_buyVIPBox, cbBuyVipBox);
    }

    public override void onShow()
    {
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_buyVIPBox, cbBuyVipBox);

    }

    public override void setSortOrder(int sortOrder)
    {
        UIPanel thisPanel = transform.GetComponent<UIPanel>();
        thisPanel.sortingOrder = sortOrder;
        thisPanel.depth = sortOrder;





        // Down draws one step above the panel and the template's privilege list two steps above,
        // so page content stays over the background.
        Down.GetComponent<UIPanel>().sortingOrder = sortOrder;
        Down.GetComponent<UIPanel>().depth = sortOrder+1;
    


        VIPItem.Find("Left/VipInfo").GetComponent<UIPanel>().sortingOrder = sortOrder;
        VIPItem.Find("Left/VipInfo").GetComponent<UIPanel>().depth = sortOrder + 2;


        if (transform.Find("Eff") != null)
        {
            transform.Find("Eff").GetComponent<SpinePlugin>().SetSortOrder(sortOrder + 2);
        }
    }



    void Close(GameObject go, params object[] objs)
    {
        Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_VIPINFO);
    }

    void Chongzhi(GameObject go, params object[] objs)
    {
        Debug.Log("你点了充值");
    }
    void Buy(GameObject go, params object[] objs)
    {
        int type = (int)objs[0];
        // type is the 1-based page position given at registration. A box can be bought only when
        // the VIP level is at least that position and diamonds cover its price.
        if (Common.Singleton<GameData>.Instance.getVipLv() >= type)
        {
            if (Common.Singleton<GameData>.Instance._roleInfo.diamond >= dic[type.ToString()].price)
            {
                    // The page changes only when the server reply reaches cbBuyVipBox.
                    sendPack.buyVIPBox((byte)type, true, null);

            }
            else
            {
                Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("元宝不足");
            }
        }
        else
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("VIP等级不足");
        }

    }

    void SwitchClick(GameObject go, params object[] objs)
    {

        // The bounds use Down's position: left moves only while x is below 0, and right only while
        // x is above the last page's x, for example -4184 with five pages.
        if (go.name == "Left")
        {
            if (Down.transform.localPosition.x < 0)
            {
                Move(Down.gameObject, false);
            }
        }
        else if (go.name == "Right")
        {
            if (Down.transform.localPosition.x > (dic.Count - 1) * -VIPDIS)
            {
                Move(Down.gameObject, true);
            }
        }

    }


    void Move(GameObject go, bool right)
    {
        // Both arrow colliders stay off until the tween finishes, so a second click cannot start
        // an overlapping move.
        Btn_Right.GetComponent<BoxCollider>().enabled = false;
        Btn_Left.GetComponent<BoxCollider>().enabled = false;

        Vector3 from = go.transform.localPosition;



        TweenPosition tween = go.GetComponent<TweenPosition>();
        tween.ResetToBeginning();
        tween.duration = 0.8f;
        tween.from = from;
        // When the tween ends, this snaps the clip offset to the final position, shows the effect,
        // re-enables the arrows and refreshes their visibility.
        tween.onFinished.Add(new EventDelegate(() =>
        {
            flag = false;
            eff.gameObject.SetActive(true);
            Down.clipOffset = new Vector2(Down.transform.localPosition.x * -1f, 0);
            Btn_Right.GetComponent<BoxCollider>().enabled = true;
            Btn_Left.GetComponent<BoxCollider>().enabled = true;
            Btn_SetActive();
        }));
        flag = true;
        eff.gameObject.SetActive(false);

        if (right)
        {

            tween.to = new Vector3(from.x - VIPDIS, from.y, from.z);
            // curindex changes at once, before the tween ends; moving right from x -1046 targets
            // -2092.
            curindex++;
        }
        else
        {
            tween.to = new Vector3(from.x + VIPDIS, from.y, from.z);
            curindex--;
        }

        tween.PlayForward();
    }





    void itemInfOnPress(GameObject go, bool flag)
    {
        // Parses the icon texture's name as the item type id, matching the Icon/item/typeId path
        // used when loading it.
        ushort typeid = ushort.Parse(go.GetComponent<UITexture>().mainTexture.name);
        // flag is true on press and false on release: a press opens the detail popup beside the
        // slot, and a release closes it.
        if (flag)
        {
            Common.Singleton<uiMgr>.Instance.showUi<UI_SmallPopInfo_Panel>(uiDefine.UI_TYPE.UI_SMALLPOPINFO, (ui) =>
            {
                UI_SmallPopInfo_Panel.SmallPopInfoStruct s = new UI_SmallPopInfo_Panel.SmallPopInfoStruct();
                s.typeId = typeid;
                ui.initData(s);
                Vector3 vec = go.transform.position;
                ui.transform.position = new Vector3(vec.x - 0.5f, vec.y + 0.27f, vec.z);

            });
        }
        else
        {
            Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SMALLPOPINFO);
        }

    }


    /// <summary>
    /// Returns s unchanged when it is shorter than len. Otherwise it appends chunks of len
    /// characters, each followed by a newline, while i times len stays below the length.
    /// </summary>
    string SetType(string s, int len)
    {
        string text = string.Empty;
        if (s.Length < len)
        {
            text = s;
        }
        else
        {

            //调整文本的显示
            int bg = 0;
            for (int i = 1; i * len < s.Length; i++)
            {

                text = text + s.Substring(bg * len, len);
                text = text + "\n";
                bg = bg + 1;

            }

        }

        return text;
    }


    /// <summary>
    /// 购买礼包回调
    /// </summary>
    /// <param name="objs"></param>
    void cbBuyVipBox(object[] objs)
    {
        // objs[0] reports success and objs[1] carries the box type as a byte; its string form
        // names both the page under Down and the dic key.
        bool flag = (bool)objs[0];
        if (flag)
        {
            byte type = (byte)objs[1];
            Down.transform.Find(type + "/Right/Btn_Buy").gameObject.SetActive(false);
            Down.transform.Find(type + "/Right/Bought").gameObject.SetActive(true);

            List<structDefine.itemCount> items = new List<structDefine.itemCount>();

            for (int i = 0; i < dic[type.ToString()].Items.Values.First().Count; i++) {
                structDefine.itemCount ic = new structDefine.itemCount();
                ic.typeId = dic[type.ToString()].Items.Values.First()[i].typeId;
                ic.count = (short)dic[type.ToString()].Items.Values.First()[i].count;
                items.Add(ic);
            }

            Common.Singleton<UI_ItemPlusMgr>.Instance.NewPlus(items);


        }
        else
        {

            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("购买失败");
        }
    }
}
