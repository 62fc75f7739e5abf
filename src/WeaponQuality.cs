/*
 * Lists the player's equipment of level 10 or above and lets the player raise one piece's quality
 * level. It also shows that piece's coin cost, required fragment and next attribute gain. OnEnable
 * calls initData, which builds one WeaponQualityItem row per qualifying piece sorted by slot and
 * auto-selects the first row. itemClick stores lastItemInfo and calls resetEquipInfo, which
 * refreshes the right-hand panel and sets isCoinEnough and isMaterialEnough (the material flag is
 * set later, in the GetItemData callback). upClick checks those flags before passing the slot to
 * cb_upEquip, and the command handlers registered in Awake play the result animation and refresh
 * the changed row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

/// <summary>
/// 武器品质提升
/// </summary>
public class WeaponQuality : MonoBehaviour
{
    public UITexture bg_quality;
    public UIPanel equips;
    public WeaponQualityItem item;
    public Transform m_weapon;
    public Transform m_coins;
    public Transform m_things;
    public Transform newWeapon;
    public Transform btn_up;
    public Transform des;
    public Transform spinePos;
    public UIPanel tipPanel;
    public UILabel des1;
    public UILabel des1_value;
    public UILabel des1_add;
    public UILabel des2;
    public UILabel des2_value;
    public UILabel des2_add;

    /// <summary>
    /// Spine effect found under spinePos; cbEquipUp shows it, and it is hidden again when its
    /// one-shot animation finishes or when the panel is disabled.
    /// </summary>
    private SpinePlugin sp;

    /// <summary>
    /// 升级所需武器碎片数量
    /// </summary>
    const int materialNeedNum = 1;

    /// <summary>
    /// Colour prefixes for label text; every place that uses them closes the span with "[-]".
    /// </summary>
    string enoughColor = "[ffffff]";
    string nonEnoughColor = "[f60000]";

    /// <summary>
    /// Both flags start false and are recomputed by resetEquipInfo; upClick reads them, so they
    /// always describe the equipment most recently passed to resetEquipInfo.
    /// </summary>
    bool isMaterialEnough = false;
    bool isCoinEnough = false;

    /// <summary>
    /// Assigned from outside: called with a fragment type id and a callback that receives the owned
    /// count. resetEquipInfo invokes it directly, so it must be set before any equipment is shown.
    /// </summary>
    public Action<ushort, Action<short>> GetItemData;

    /// <summary>
    /// Receives the slot of the selected equipment from upClick, only after every check there has
    /// passed.
    /// </summary>
    public Action<ushort> cb_upEquip;

    /// <summary>
    /// 装备列表
    /// </summary>
    List<WeaponQualityItem> qualityItemList = new List<WeaponQualityItem>();

    /// <summary>
    /// 装备星级列表
    /// </summary>
    List<UISprite> ls_star = new List<UISprite>();

    /// <summary>
    /// 上次选择的装备
    /// </summary>
    structDefine.equipInfo lastItemInfo = null;

    /// <summary>
    /// Loads the shared atlas and background textures asynchronously, wires the button and press
    /// handlers, and registers the server command handlers once for the object's lifetime.
    /// </summary>
    void Awake()
    {
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (atlas, _a) =>
            {
                m_coins.GetComponent<UISprite>().atlas = atlas;
            }
        );

        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/weaponST/tjp_pzdi", null, (t, p) =>
        {
            bg_quality.mainTexture = t;
        });

        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/weaponST/kuang", null, (t, p) =>
        {
            tipPanel.transform.Find("Di").GetComponent<UITexture>().mainTexture = t;
        });

        resLoad.Instance.loadResAsync<Texture>("BigBg/npc_lh/20511", null, (t, p) =>
        {
            tipPanel.transform.Find("smithPic").GetComponent<UITexture>().mainTexture = t;
        });

        // The effect object must exist under spinePos as "upsuccess"; cbEquipUp and OnDisable use
        // sp without further lookups.
        sp = spinePos.Find("upsuccess").GetComponent<SpinePlugin>();

        // Applies the shared font to every UILabel beneath this panel, at any depth.
        setFont(transform);

        // 升级按钮回调
        UIEventListener.Get(btn_up).SetHande(upClick);

        // Pressing the material icon opens a small item popup; releasing closes it.
        UIEventListener.Get(m_things).onPress = needItemOnpress;


        // 装备晋升回调
        cmdAssign.Instance.Register(cmdAssign.CMD.fc_equipQualityUp, cbEquipUp);
        // Registered here and removed only in OnDestroy, so both handlers keep running while the
        // panel is disabled.
        cmdAssign.Instance.Register(cmdAssign.CMD.nf_equipQualityChange, cbEquipInfoChange);
    }

    void OnEnable()
    {
        // 重新刷新装备界面中的装备列表
        Dictionary<ushort, structDefine.itemInfo> refreshEquips = GameData.Instance._roleInfo.dItem;
        // initData rebuilds the rows from the role's items; OnDisable has already destroyed the
        // previous rows, so rows are not duplicated.
        initData(refreshEquips);
        // Repeats initData's filter only to decide which control to show: the first qualifying
        // piece shows the upgrade button and hides the tip panel; if none qualifies, the tip panel
        // is shown instead.
        foreach (var item in refreshEquips)
        {
            if(item.Value.isEquip)
            {
                structDefine.equipInfo eInfo = (structDefine.equipInfo)item.Value;

                // A piece qualifies when its level is at least 10, its slot is below bagIndexBegin
                // + maxBagCount (worn slots plus bag slots), and its type value is below itDECK.
                // For example, with bagIndexBegin 20 and maxBagCount 40, slots 0 through 59 pass.
                if(eInfo.lv >= 10 && eInfo.slot < GameData.Instance._ldb.getConfigInfo().bagIndexBegin + GameData.Instance._ldb.getConfigInfo().maxBagCount
                && (byte)(eInfo.iType) < (byte)dataDefine.ITEMTYPE.itDECK)
                {
                    btn_up.gameObject.SetActive(true);
                    tipPanel.gameObject.SetActive(false);
                    return;
                }
            }
        }
        btn_up.gameObject.SetActive(false);
        tipPanel.gameObject.SetActive(true);
    }

    void OnDisable()
    {
        // Clearing the selection lets the next initData select its first row, since itemClick
        // returns early when the clicked slot equals lastItemInfo.
        lastItemInfo = null;
        sp.gameObject.SetActive(false);
        for (int i = 0; i < qualityItemList.Count; i++)
        {
            Destroy(qualityItemList[i].gameObject);
        }
        qualityItemList.Clear();
    }

    void OnDestroy()
    {
        // 取消装备晋升回调
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_equipQualityUp, cbEquipUp);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.nf_equipQualityChange, cbEquipInfoChange);
    }

    /// <summary>
    /// 晋升回调
    /// </summary>
    /// <param name="cmd"></param>
    void cbEquipUp(object[] cmd)
    {
        // cmd[0] carries the success flag of the quality-up request.
        bool bIsSucceed = (bool)cmd[0];

        // Sorts the effect five orders above this panel so it draws on top of the rows and
        // details.
        sp.SetSortOrder(transform.GetComponent<UIPanel>().sortingOrder + 5);
        // 特效
        if (bIsSucceed)
        {
            sp.gameObject.SetActive(true);
            // On success plays "anim_1" once, and on failure "anim_2" once; either animation hides
            // the effect when it completes.
            sp.play(new SPINE_PLUGIN_ANIM_INFO(
                    SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE
                    , (name) =>
                {
                    sp.gameObject.SetActive(false);
                }, "anim_1"));
        }
        else
        {
            sp.gameObject.SetActive(true);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(
                    SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE
                    , (name) =>
                    {
                        sp.gameObject.SetActive(false);
                    }, "anim_2"));
        }
    }

    /// <summary>
    /// 装备信息改变的回调
    /// </summary>
    void cbEquipInfoChange(object[] cmd)
    {
        structDefine.equipInfo eInfo = (structDefine.equipInfo)cmd[0];
        // Matches rows by slot, re-renders the matching row with the new data, and then shows that
        // equipment's details on the right.
        for (int i = 0; i < qualityItemList.Count; i++)
        {
            if (qualityItemList[i].info.slot == eInfo.slot)
            {
                qualityItemList[i].InitData(eInfo);
                resetEquipInfo(eInfo);
            }
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="equipDic"></param>
    public void initData(Dictionary<ushort, structDefine.itemInfo> equipDic)
    {
        List<structDefine.equipInfo> eqList = new List<structDefine.equipInfo>();
        //遍历装备进行排序
        foreach (var item in equipDic)
        {
            if(item.Value.isEquip)
            {
                structDefine.equipInfo eInfo = (structDefine.equipInfo)item.Value;

                if(eInfo.lv >= 10 && eInfo.slot < GameData.Instance._ldb.getConfigInfo().bagIndexBegin + GameData.Instance._ldb.getConfigInfo().maxBagCount
                && (byte)(eInfo.iType) < (byte)dataDefine.ITEMTYPE.itDECK)
                {
                    eqList.Add(eInfo);
                }
            }
        }

        // Rows are ordered by ascending slot, so worn slots, which are below bagIndexBegin, come
        // before bag slots.
        eqList.Sort((x, y) =>
        {
            int ret = 0;
            // 按格子顺序排
            ret = x.slot.CompareTo(y.slot);
            return ret;
        });

        for (int i = 0; i < eqList.Count; i++)
        {
            // Each row is a clone of the inactive template item, parented under the scroll panel
            // and then activated.
            WeaponQualityItem node = (WeaponQualityItem)GameObject.Instantiate(item);
            node.transform.SetParent(equips.transform);
            node.transform.localScale = Vector3.one;
            // Rows are spaced 95 units apart from y = 167: row 0 sits at 167, row 1 at 72 and row
            // 2 at -23.
            node.transform.localPosition = new Vector3(0, 167 - i * 95, 0);
            node.InitData(eqList[i]);
            node.gameObject.SetActive(true);

            // 武器按钮
            UIEventListener.Get(node.gameObject).SetHande(itemClick);

            // 弹出装备小贴士
            UIEventListener.Get(node.transform.Find("icon")).onPress = itemIconOnpress;
            qualityItemList.Add(node);
        }

        if(qualityItemList.Count > 0)
        {
            // Selects the first row; itemClick reads the info from the row's component, not from
            // the extra argument. whenShow then restores the detail containers that the empty case
            // hides.
            itemClick(qualityItemList[0].gameObject, eqList[0]);
            whenShow();
        }
        else
        {
            // With no qualifying equipment, the detail containers are hidden; whenShow turns them
            // back on later.
            m_weapon.gameObject.SetActive(false);
            m_coins.gameObject.SetActive(false);
            m_things.gameObject.SetActive(false);
            newWeapon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 点击升级
    /// </summary>
    /// <param name="go"></param>
    /// <param name="objs"></param>
    public void upClick(GameObject go, object[] objs)
    {
        // Checks run in order: selection, quality cap, coins, material. The first failure shows
        // its message and stops the request.
        if(lastItemInfo == null)
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("请选择要提升的装备");
            return;
        }

        // The cap is reached when qualityLv is at least the equipment level; for example, level 12
        // at quality 12 cannot go higher.
        if (lastItemInfo != null && lastItemInfo.qualityLv >= lastItemInfo.lv)
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("等级已达上限");
            return;
        }

        if (!isCoinEnough)
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("金币不足");
            return;
        }

        if (!isMaterialEnough)
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("材料不足");
            return;
        }

        if (cb_upEquip != null && lastItemInfo != null)
        {
            cb_upEquip(lastItemInfo.slot);
        }
    }

    /// <summary>
    /// 武器栏选择
    /// </summary>
    /// <param name="go"></param>
    /// <param name="objs"> item </param>
    void itemClick(GameObject go, params object[] objs)
    {
        // Selection is keyed by slot; clicking the already selected slot returns without reloading
        // icons or rebuilding stars.
        structDefine.equipInfo eInfo = go.GetComponent<WeaponQualityItem>().info;
        if (lastItemInfo != null && eInfo.slot == lastItemInfo.slot)
            return;

        // 记录为最后一次选择
        lastItemInfo = eInfo;
        // 设置item选择状态
        for (int i = 0; i < qualityItemList.Count; i++)
        {
            if(qualityItemList[i].info.slot == eInfo.slot)
            {
                qualityItemList[i].Selected(true);
            }
            else
            {
                qualityItemList[i].Selected(false);
            }
        }

        // 刷新详细信息
        resetEquipInfo(eInfo);
    }

    /// <summary>
    /// 显示或隐藏小贴士
    /// </summary>
    /// <param name="go"></param>
    /// <param name="state"></param>
    void itemIconOnpress(GameObject go, bool state)
    {
        // While the icon is held, a popup shows the info of the icon's parent row; releasing
        // closes it.
        if (state)
        {
            Common.Singleton<uiMgr>.Instance.showUi<UI_PopupInfo_Panel>(uiDefine.UI_TYPE.UI_POPITEMINFO, (ui) =>
            {
                UI_PopupInfo_Panel.PoPupStruct ps = new UI_PopupInfo_Panel.PoPupStruct();
                ps.eqInfo = go.transform.parent.GetComponent<WeaponQualityItem>().info;
                ps.canUse = UI_PopupInfo_Panel.ItemCanUse.None;
                ui.initData(ps);
                ui.transform.localPosition = new Vector3(50, -20, 0);
            });
        }
        else
        {
            Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_POPITEMINFO);
        }
    }

    void needItemOnpress(GameObject go, bool state)
    {
        // The material type id is parsed from the icon texture's name, so this relies on
        // resetEquipInfo having loaded "Icon/item/" plus that id as the texture.
        ushort typeid = (ushort)UInt16.Parse(go.GetComponent<UITexture>().mainTexture.name);
        if (state)
        {
            Common.Singleton<uiMgr>.Instance.showUi<UI_SmallPopInfo_Panel>(uiDefine.UI_TYPE.UI_SMALLPOPINFO, (ui) =>
            {
                UI_SmallPopInfo_Panel.SmallPopInfoStruct ps = new UI_SmallPopInfo_Panel.SmallPopInfoStruct();
                ps.typeId = typeid;
                ui.initData(ps);
            });
        }
        else
        {
            Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SMALLPOPINFO);
        }
    }

    /// <summary>
    /// 界面每次打开时刷新武器列表
    /// </summary>
    public void whenShow()
    {
        // Scrolls the list back to its start and reactivates the detail containers.
        equips.GetComponent<UIScrollView>().ResetPosition();
        // 需要还原容器隐藏前的状态
        m_weapon.gameObject.SetActive(true);
        m_coins.gameObject.SetActive(true);
        m_things.gameObject.SetActive(true);
        newWeapon.gameObject.SetActive(true);
    }

    /// <summary>
    /// 刷新右侧武器信息
    /// </summary>
    void resetEquipInfo(structDefine.equipInfo eInfo)
    {
        // 武器图片
        ClearStar();
        // ClearStar runs first, so the stars of the previous selection are destroyed before new
        // ones are made.
        resLoad.Instance.loadResAsync<Texture>("Icon/item/" + eInfo.itemCount.typeId, null, (t, p) =>
        {
            m_weapon.transform.Find("icon").GetComponent<UITexture>().mainTexture = t;
            newWeapon.transform.Find("icon").GetComponent<UITexture>().mainTexture = t;
        });
        // 武器边框
        resLoad.Instance.loadResAsync<Texture>("Icon/item/" + GameData.Instance.getFrameName(eInfo.getItemColor()), null,
            (t, go) =>
            {
                m_weapon.GetComponent<UITexture>().mainTexture = t;
                newWeapon.GetComponent<UITexture>().mainTexture = t;
            });
        CreateStar(eInfo, m_weapon.Find("star").GetComponent<UISprite>());
        CreateStar(eInfo, newWeapon.Find("star").GetComponent<UISprite>());
        m_weapon.Find("val").GetComponent<UILabel>().text = "(+" + eInfo.qualityLv + ")";

        // 金币数量
        isCoinEnough = GameData.Instance._roleInfo.coins >= GameData.Instance.getEquipQualityUpNeedCoins((byte)(eInfo.qualityLv + 1));
        string coinIsEnough = isCoinEnough ? enoughColor : nonEnoughColor;
        m_coins.Find("val").GetComponent<UILabel>().text = coinIsEnough + GameData.Instance.getEquipQualityUpNeedCoins((byte)(eInfo.qualityLv + 1)).ToString() + "[-]";

        // 武器碎片名称与当前拥有数量
        // 碎片图片
        byte itemIndex = (byte)((eInfo.qualityLv + 1) / 10);
        UInt16 itemId = 0;
        if (eInfo.iType == dataDefine.ITEMTYPE.itWEAPON)
        {
            itemId = (UInt16)(12002 + itemIndex);
            itemId = (itemId > 12007) ? (UInt16)12007 : itemId;
            // 请求对应的材料数量
            GetItemData(itemId, (hasCount) =>
            {
                // The material flag and label update only when this callback runs, and one
                // fragment (materialNeedNum) is needed per upgrade.
                isMaterialEnough = (hasCount >= materialNeedNum);
                string isEnough = (hasCount < materialNeedNum) ? nonEnoughColor : enoughColor;
                m_things.Find("val").GetComponent<UILabel>().text = isEnough + hasCount + "/" + materialNeedNum + "[-]";
            });
        }
        else
        {
            itemId = (UInt16)(12022 + itemIndex);
            itemId = (itemId > 12027) ? (UInt16)12027 : itemId;
            // 请求对应的材料数量
            GetItemData(itemId, (hasCount) =>
            {
                isMaterialEnough = (hasCount >= materialNeedNum);
                string isEnough = (hasCount < materialNeedNum) ? nonEnoughColor : enoughColor;
                m_things.Find("val").GetComponent<UILabel>().text = isEnough + hasCount + "/" + materialNeedNum + "[-]";
            });
        }
        // The fragment icon is loaded under its id, which needItemOnpress later parses back from
        // the texture name.
        resLoad.Instance.loadResAsync<Texture>("Icon/item/" + itemId, null, (t, p) =>
        {
            m_things.GetComponent<UITexture>().mainTexture = t;
        });

        // 属性加成
        setDes(eInfo);
    }

    // 武器星级
    void CreateStar(structDefine.equipInfo eInfo, UISprite starPic)
    {
        // Intensify is split into one big star per 5 and small stars for the remainder. Index
        // carries on between the loops, so small stars follow the big ones. For example, intensify
        // 7 gives one big star at x = -21 and small stars at -6 and 9.
        int intensify = eInfo.getIntensify();

        if (intensify <= 0)
            return;
        int bigStarNum = (intensify / 5);
        int smallStarNum = (intensify % 5);

        ushort index = 0;
        // 大星星
        for (; index < bigStarNum; ++index)
        {
            UISprite star = Object.Instantiate(starPic);

            // 在设置sprite名字前设置atlas
            resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (atlas, _a) =>
            {
                star.atlas = atlas;
            }
            );

            star.spriteName = "tck_1";
            star.transform.parent = starPic.transform.parent;
            star.gameObject.SetActive(true);
            star.transform.localScale = Vector3.one;
            star.transform.localPosition = new Vector3(-21 + index * 15.0f, 25, 0);
            // Both calls in resetEquipInfo add to ls_star, so ClearStar removes the stars under
            // m_weapon and newWeapon together.
            ls_star.Add(star);
        }

        // 小星星
        for (; index < bigStarNum + smallStarNum; ++index)
        {
            // Small stars keep the template's sprite name; only big stars switch to "tck_1".
            UISprite star = Object.Instantiate(starPic);

            // 在设置sprite名字前设置atlas
            resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (atlas, _a) =>
            {
                star.atlas = atlas;
            }
            );

            star.transform.parent = starPic.transform.parent;
            star.gameObject.SetActive(true);
            star.transform.localScale = Vector3.one;
            star.transform.localPosition = new Vector3(-21 + index * 15.0f, 25, 0);
            ls_star.Add(star);
        }

    }

    /// <summary>
    /// Each shown value is base plus current quality bonus. The gain is the next level's bonus
    /// minus the current one, shown with two decimals: base 100, bonus 5 and next bonus 8 give
    /// "105" and "+3.00".
    /// </summary>
    void setDes(structDefine.equipInfo eInfo)
    {
        des1.text = GameData.Instance._ldb.getAttrName(eInfo.base_attr1.type) + ": ";
        //攻防
        des1_value.text = (eInfo.base_attr1.val + eInfo.getQualityBase1()).ToString();
        des1_add.text = "+" + (GameData.Instance._ldb.getQualityAddAttr(eInfo.base_attr1.type, (byte)(eInfo.qualityLv + 1)) - eInfo.getQualityBase1()).ToString("f2");


        des2.text = GameData.Instance._ldb.getAttrName(eInfo.base_attr2.type) + ": ";
        //攻防
        des2_value.text = (eInfo.base_attr2.val + eInfo.getQualityBase2()).ToString();
        des2_add.text = "+" + (GameData.Instance._ldb.getQualityAddAttr(eInfo.base_attr2.type, (byte)(eInfo.qualityLv + 1)) - eInfo.getQualityBase2()).ToString("f2");
    }

    // 清除星级列表
    void ClearStar()
    {
        for (int i = 0; i < ls_star.Count; i++)
        {
            // Destroys every star clone made by CreateStar; the list is then emptied so the next
            // call starts fresh.
            Destroy(ls_star[i].gameObject);
        }
        ls_star.Clear();
    }

    void setFont(Transform t)
    {
        setLabelFont(t, GameData.Instance._font2);
    }

    /// <summary>
    /// Depth-first over all descendants; the transform passed in is not itself checked for a label.
    /// </summary>
    void setLabelFont(Transform t, UnityEngine.Font font)
    {
        for (int i = 0; i < t.childCount; ++i)
        {
            UILabel label = t.GetChild(i).GetComponent<UILabel>();
            if (label != null)
                label.trueTypeFont = font;
            setLabelFont(t.GetChild(i), font);
        }
    }
    
}

/// <summary>
/// One row of the equipment list: shows name, job, worn flag, quality level, icon, frame and stars
/// for a single equipInfo, and swaps its background when selected.
/// </summary>
public class WeaponQualityItem : MonoBehaviour
{
    public UISprite diPic;
    public UITexture framePic;
    public UITexture iconPic;
    public UILabel weaponNameLabel;
    public UILabel jobLabel;

    public UISprite starPic;

    public UISprite putOnFlagPic;

    public UILabel qualityLabel;

    [HideInInspector]
    public structDefine.equipInfo info;
    List<UISprite> ls_star = new List<UISprite>();

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="ei"></param>
    public void InitData(structDefine.equipInfo ei)
    {
        // The job is shown in the normal colour when it matches the player's job or is 0,
        // otherwise in red. The worn flag is shown when the slot is below bagIndexBegin.
        info = ei;

        // 职业颜色
        string jobColor = (GameData.Instance._roleInfo.job == ei.job || (byte)ei.job == 0) ? "[A78871]" : "[f60000]";
        // 武器名字
        weaponNameLabel.text = GameData.Instance._ldb.getItemDes(ei.itemCount.typeId).itemName;
        // 装备标志
        putOnFlagPic.gameObject.SetActive((ei.slot < GameData.Instance._ldb.getConfigInfo().bagIndexBegin));
        // 职业名字
        jobLabel.text = jobColor + GameData.Instance.GetJobName(ei.job) + "[-]";

        qualityLabel.text = "+" + ei.qualityLv;

        // 载入装备图片
        resLoad.Instance.loadResAsync<Texture>("Icon/item/" + ei.itemCount.typeId, null, (t, p) =>
        {
            iconPic.mainTexture = t;
        });
        // 载入装备框图片
        resLoad.Instance.loadResAsync<Texture>("Icon/item/" + GameData.Instance.getFrameName(ei.getItemColor()), null, (t, go) =>
        {
            framePic.mainTexture = t;
        });

        // With intensify 0 or below, the method returns before any star work.
        int intensify = ei.getIntensify();
        if (intensify <= 0)
            return;

        ClearStar();
        // Same split as the panel's CreateStar: five intensify per big star, with the remainder as
        // small stars.
        int bigStarNum = (intensify / 5);
        int smallStarNum = (intensify % 5);

        // 大星星
        for (int i = 0; i < bigStarNum; ++i)
        {
            UISprite star = Object.Instantiate(starPic);

            // 在设置sprite名字前设置atlas
            resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (atlas, _a) =>
            {
                star.atlas = atlas;
            }
            );

            star.spriteName = "tck_1";
            star.transform.parent = starPic.transform.parent;
            star.gameObject.SetActive(true);
            star.transform.localScale = Vector3.one;
            star.transform.localPosition = new Vector3(-30 + i * 15.0f, 30, 0);
            ls_star.Add(star);
        }

        // 小星星
        for (int i = 0; i < smallStarNum; ++i)
        {
            UISprite star = Object.Instantiate(starPic);

            // 在设置sprite名字前设置atlas
            resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (atlas, _a) =>
            {
                star.atlas = atlas;
            }
            );

            star.transform.parent = starPic.transform.parent;
            star.gameObject.SetActive(true);
            star.transform.localScale = Vector3.one;
            star.transform.localPosition = new Vector3(-30 + i * 15.0f, 30, 0);
            ls_star.Add(star);
        }

        // 让星星居中显示
        float starOffset = ls_star.Count - 1;

        for (short i = 0; i < ls_star.Count; ++i)
        {
            ls_star[i].transform.localPosition -= new Vector3(starOffset * 6.0f, 0, 0);
        }
    }

    /// <summary>
    /// 选中状态
    /// </summary>
    /// <param name="bSelect"></param>
    public void Selected(bool bSelect)
    {
        // Selected rows use "tjp_wpk1" as background, unselected rows "tjp_wpk2".
        diPic.spriteName = bSelect ? "tjp_wpk1" : "tjp_wpk2";
    }

    // 清除星级列表
    void ClearStar()
    {
        // Destroys the star clones made by the previous InitData and empties the list.
        for (int i = 0; i < ls_star.Count; i++)
        {
            Destroy(ls_star[i].gameObject);
        }
        ls_star.Clear();
    }
}
