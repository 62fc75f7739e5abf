/*
 * Drives a weapon strengthening screen. It lists the player's qualifying weapons as a grid of
 * tiles and shows the selected weapon's stars and base attributes. It also shows the cost of
 * strengthening one of the weapon's two skill attributes, and offers an attribute reset paid in
 * diamonds. Awake loads art, builds the fixed skill and cost widgets and registers three command
 * handlers, and OnEnable rebuilds the weapon grid from role data each time the screen opens.
 * Selecting a tile runs ShowWeaponView, which stores the weapon in equip, and then
 * RefreashWeaponSkill, whose cost lookup reads that field. Requests leave through the public
 * delegates, and two of the handlers redraw the view from updated equipment.
 */
using System;
using System.Collections.Generic;
using structDefine;
using UnityEngine;
using ldbDefine;

public class WeaponST : MonoBehaviour
{
    public UITexture bg;
    public Transform starContent; 
    public UISprite starPic;    
    public UILabel weaponName;
    public UIPanel weaponPicPanel;
    public UITexture weaponPic;

    public Transform weaponItemContent;     
    public WeaponSTItem weaponItem;

    public UILabel attribute1Name;
    public UILabel attribute1Value;
    public UILabel attribute1Range;

    public UILabel attribute2Name;
    public UILabel attribute2Value;
    public UILabel attribute2Range;

    public UILabel refreshDiamondLabel;
    public GameObject refreshBtn;

    public WeaponSkill weaponSkill;

    public StNeedItem strongNeedItem;
    public GameObject desBtn;
    public UISprite strongBtn;
    public UILabel coinNumLabel;

    public UITexture selectFrame;
    public UILabel strongCountLabel;
    public UITexture coinPic;
    public UITexture coinFrame;

    public SpinePlugin effect;
    public SpinePlugin huo;
    SpinePlugin stSuccessOrFailSp;

    public UIPanel tips;
    public UITexture hasNoSkillPic;

    /// <summary>
    /// The weapon currently shown. Set only by ShowWeaponView and read by the cost lookup, the
    /// remaining-count check and both request buttons; it stays null until a tile has been
    /// selected.
    /// </summary>
    equipInfo equip;

    List<WeaponSkill> wSkillList = new List<WeaponSkill>();
    List<WeaponSTItem> weaponItemList = new List<WeaponSTItem>();
    List<UISprite> starList = new List<UISprite>();

    /// <summary>
    /// Diamond cost of an attribute reset. The 5 only holds until InitData or WeaponResetAttr
    /// recompute it from the role's reset count.
    /// </summary>
    int refreshDiamondNum = 5;
    /// <summary>
    /// Coin cost of one strengthen, read from config in Awake.
    /// </summary>
    int coinNum = 0;

    /// <summary>
    /// Cost items for the selected skill, rebuilt by WeaponSkillClick from at most two lookup
    /// results whose typeId is non-zero.
    /// </summary>
    List<structDefine.itemCount> stItemList = new List<structDefine.itemCount>();
    List<StNeedItem> stNeedList = new List<StNeedItem>();

    /// <summary>
    /// One-based index of the selected skill: 1 is attr1, 2 is attr2, and 0 means none is selected.
    /// </summary>
    byte skillIndex;

    Color normalColor = Color.white;
    Color maxColor = Color.green;

    /// <summary>
    /// NGUI color-tag prefixes put in front of the coin cost text; the text is closed with "[-]".
    /// </summary>
    string enoughColor = "[ffffff]";
    string nonEnoughColor = "[F60000]";
    /// <summary>
    /// Texture and atlas loads are asynchronous, so each widget receives its art whenever its
    /// callback runs; the rest of Awake does not wait for them.
    /// </summary>
    void Awake()
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/weaponST/wqqh_dmqh", null, (Texture t, object p) =>
        {
            bg.mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/sgzf_04_gx", null, (Texture t, object p) =>
        {
            selectFrame.mainTexture = t;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang1", null, (Texture t, object p) =>
        {
            transform.Find("Right/Skill/Coin/Di").GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas atlas, object p) =>
        {
            transform.Find("Right/Attri/DiamondPic").GetComponent<UISprite>().atlas =  atlas;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/weaponST/kuang", null, (Texture t, object p) =>
        {
            tips.transform.Find("Di").GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/npc_lh/20511", null, (Texture t, object p) =>
        {
            tips.transform.Find("smithPic").GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/weaponST/tjp_zi", null, (Texture t, object p) =>
        {
            hasNoSkillPic.mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang2", null, (Texture t, object go) =>
        {
            coinFrame.mainTexture = t;
        });
        // The coin icon's press handler is attached only once this texture has arrived, because
        // CoinPicPress parses the texture's name as an item type id.
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/11097", null, (Texture t, object p) =>
        {
            coinPic.mainTexture = t;
            UIEventListener.Get(coinPic.gameObject).onPress = CoinPicPress;
        });

        setFont(transform);
        UIEventListener.Get(refreshBtn).SetHande(RefreshAttribute);
        UIEventListener.Get(strongBtn.gameObject).SetHande(StrongBtnClick);
        UIEventListener.Get(desBtn).SetHande(DesBtnClick);

        // Fixed coin price shared by every strengthen, whatever skill is selected.
        coinNum = Common.Singleton<GameData>.Instance._ldb.getConfigInfo().strengthenNeedCoins;

        // All three builders run once here. Later refreshes reuse the two skill widgets and two
        // cost slots and recreate only the weapon tiles.
        InitWeaponSkillItem();
        InitWeaponItem();
        InitWeaponSTNeedItem();
        // Each registration here is undone in OnDestroy, so the singleton stops calling into this
        // view once it is destroyed.
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_equipAttrChange, WeaponAttrChange);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_weaponResetAttr, WeaponResetAttr);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_weaponStrengthen, WeaponStrengthen);
    }
    /// <summary>
    /// Shows an item info popup while the coin icon is held and closes it on release. The type id
    /// comes from the icon texture's name, so ushort.Parse throws if that name is not numeric.
    /// </summary>
    void CoinPicPress(GameObject go, bool state)
    {
        ushort typeid = ushort.Parse(go.GetComponent<UITexture>().mainTexture.name);
        if (state)
        {
            Common.Singleton<uiMgr>.Instance.showUi<UI_SmallPopInfo_Panel>(uiDefine.UI_TYPE.UI_SMALLPOPINFO, (_baseUi ui) =>
            {
                UI_SmallPopInfo_Panel.SmallPopInfoStruct s = new UI_SmallPopInfo_Panel.SmallPopInfoStruct();
                s.typeId = typeid;
                ui.initData(s);
                Vector3 vec = go.transform.position;
                // Places the popup 0.5 left and 0.27 above the pressed icon, in world units.
                ui.transform.position = new Vector3(vec.x - 0.5f, vec.y + 0.27f, vec.z);
            });
        }
        else
        {
            Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SMALLPOPINFO);
        }
    }
    void DesBtnClick(GameObject go, object[] _params)
    {
    }
    /// <summary>
    /// A weapon qualifies when it is equipped, of weapon type, at level 10 or more and in a slot
    /// below wareHouseIndexBegin. That is the same filter InitData uses. The first match is enough
    /// to build the grid and show the panels; with no match only the tips panel is shown.
    /// </summary>
    void OnEnable()
    {
        Dictionary<ushort, itemInfo> items = Common.Singleton<GameData>.Instance._roleInfo.dItem;
        foreach (KeyValuePair<ushort, itemInfo> kv in items)
        {
            if (kv.Value.isEquip)
            {
                equipInfo eInfo = (equipInfo)kv.Value;
                if (eInfo.iType == dataDefine.ITEMTYPE.itWEAPON && eInfo.lv >= 10
                    && kv.Value.slot < Common.Singleton<GameData>.Instance._ldb.getConfigInfo().wareHouseIndexBegin)
                {
                    InitData(Common.Singleton<GameData>.Instance._roleInfo.dItem);
                    HasWeapon(true);
                    return;
                }
            }
        }
        HasWeapon(false);

    }
    /// <summary>
    /// Shows either the tips panel (bShow false) or the effect, background and left and right
    /// panels (bShow true), never both.
    /// </summary>
    void HasWeapon(bool bShow)
    {
        tips.gameObject.SetActive(!bShow);
        effect.gameObject.SetActive(bShow);
        transform.Find("Bg").gameObject.SetActive(bShow);
        transform.Find("Left").gameObject.SetActive(bShow);
        transform.Find("Right").gameObject.SetActive(bShow);
    }
    void OnDestroy()
    {
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_equipAttrChange, WeaponAttrChange);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_weaponResetAttr, WeaponResetAttr);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_weaponStrengthen, WeaponStrengthen);
    }


    /// <summary>
    /// Destroys the previous tiles and creates one tile for each qualifying weapon in dictionary
    /// order, automatically selecting the first. Tiles fill a grid five wide. For example, the
    /// seventh weapon (j=6) sits at x = -186 + 1*92 = -94 and y = 43 - 1*88 = -45.
    /// </summary>
    void InitData(Dictionary<ushort, itemInfo> equipDic)
    {
        ClearWeaponItem();
        int j = 0;
        foreach (KeyValuePair<ushort, itemInfo> kv in equipDic)
        {
            if (kv.Value.isEquip)
            {
                equipInfo eInfo = (equipInfo)kv.Value;
                if (eInfo.iType == dataDefine.ITEMTYPE.itWEAPON && eInfo.lv >= 10
                    && kv.Value.slot < Common.Singleton<GameData>.Instance._ldb.getConfigInfo().wareHouseIndexBegin)
                {
                    WeaponSTItem w = Instantiate(weaponItem) as WeaponSTItem;
                    w.gameObject.SetActive(true);
                    w.transform.parent = weaponItemContent;
                    w.transform.localScale = Vector3.one;
                    w.transform.localPosition = new Vector3(-186 + j % 5 * 92, 43 - j / 5 * 88, 0f);
                    w.InitData(eInfo);
                    w.Click = WeaponItemClick;
                    weaponItemList.Add(w);
                    if (j == 0)
                    {
                        WeaponItemClick(eInfo);
                    }
                    j++;
                }
            }

        }
        // The reset price depends on how many resets the role has done (weaponResetAttr), and the
        // label turns red when the role's diamonds are below it.
        refreshDiamondNum = Common.Singleton<GameData>.Instance.getResetWeaponNeedDiamond(Common.Singleton<GameData>.Instance._roleInfo.weaponResetAttr);
        refreshDiamondLabel.text = refreshDiamondNum.ToString();
        refreshDiamondLabel.color = Common.Singleton<GameData>.Instance._roleInfo.diamond >= refreshDiamondNum ? Color.white : Color.red;
    }
    #region others
    void setFont(Transform t)
    {
        setLabelFont(t, Common.Singleton<GameData>.Instance._font2);
    }
    /// <summary>
    /// Walks every descendant depth-first, not t itself, and sets the font on each one that has a
    /// UILabel.
    /// </summary>
    void setLabelFont(Transform t, Font font)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            UILabel label = t.GetChild(i).GetComponent<UILabel>();
            if (label != null) label.trueTypeFont = font;
            setLabelFont(t.GetChild(i), font);
        }
    }
    #endregion

    #region clickfunc

    /// <summary>
    /// The order matters: ShowWeaponView must set equip before RefreashWeaponSkill looks up costs
    /// from it. Passing true selects skill 1 for the newly chosen weapon.
    /// </summary>
    void WeaponItemClick(equipInfo eInfo)
    {
        ShowWeaponView(eInfo);
        RefreashWeaponSkill(eInfo, true);
    }

    /// <summary>
    /// Returns false when no skill is selected; otherwise it asks the selected skill widget,
    /// mapping the one-based index to a list position.
    /// </summary>
    bool MaxSTLv()
    {
        if (skillIndex <= 0) return false;
        WeaponSkill wSkill = wSkillList[skillIndex - 1];
        return wSkill.IsMaxSTLv();
    }

    /// <summary>
    /// Either base attribute at or above its range maximum counts as haveMax. That flag, the level
    /// and the intensify value decide the remaining strengthen count, and a negative result is
    /// reported as 0. Needs equip to be set.
    /// </summary>
    int hasSTCount()
    {
        bool haveMax = false;
        EQUIP_ATTR_RANGE range = Common.Singleton<GameData>.Instance._ldb.getEquipAttrRange(equip.itemCount.typeId);
        if (equip.base_attr1.val >= range.attr1.maxVal || equip.base_attr2.val >= range.attr2.maxVal)
        {
            haveMax = true;
        }
        int stCount = Common.Singleton<GameData>.Instance.getWeaponStrongCount(equip.lv, haveMax, equip.getIntensify());
        return stCount < 0 ? 0 : stCount;
    }
    /// <summary>
    /// Makes two clones of the template, each 72 units below the previous one. List position i
    /// holds skill i+1.
    /// </summary>
    void InitWeaponSkillItem()
    {
        for (int i = 0; i < 2; i++)
        {
            WeaponSkill w = Instantiate(weaponSkill) as WeaponSkill;
            w.transform.parent = weaponSkill.transform.parent;
            w.transform.localScale = Vector3.one;
            w.transform.localPosition = weaponSkill.transform.localPosition - new Vector3(0, i * 72, 0);
            wSkillList.Add(w);
        }
    }
    /// <summary>
    /// Makes two hidden cost slots placed 87 units apart. Each slot's "Di" child opens an item
    /// popup when pressed.
    /// </summary>
    void InitWeaponSTNeedItem()
    {
        for (int i = 0; i < 2; i++)
        {
            StNeedItem s = Instantiate(strongNeedItem) as StNeedItem;
            s.transform.parent = strongNeedItem.transform.parent;
            s.transform.localScale = Vector3.one;
            s.transform.localPosition = new Vector3(30 + 87 * i, -137, 0);
            s.gameObject.SetActive(false);
            stNeedList.Add(s);

            UIEventListener.Get(s.transform.Find("Di")).onPress = NeedItemPress;
        }
    }
    /// <summary>
    /// need cost . COST PIC  Click
    /// </summary>
    void NeedItemPress(GameObject go, bool state)
    {
        // go is the pressed "Di" object. The type id is parsed from the name of its IconPic
        // texture, so that texture must be named with a number.
        ushort typeid = ushort.Parse(go.transform.Find("IconPic").GetComponent<UITexture>().mainTexture.name);
        if (state)
        {
            Common.Singleton<uiMgr>.Instance.showUi<UI_SmallPopInfo_Panel>(uiDefine.UI_TYPE.UI_SMALLPOPINFO, (_baseUi ui) =>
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
    /// Builds ten inert tiles with colliders off and no data on the same grid positions InitData
    /// uses. They are not added to weaponItemList, so ClearWeaponItem never destroys them.
    /// </summary>
    void InitWeaponItem()
    {
        for (int i = 0; i < 10; i++)
        {
            WeaponSTItem w = Instantiate(weaponItem) as WeaponSTItem;
            w.GetComponent<BoxCollider>().enabled = false;
            w.gameObject.SetActive(true);
            w.transform.parent = weaponItemContent;
            w.transform.localScale = Vector3.one;
            w.transform.localPosition = new Vector3(-186 + i % 5 * 92, 43 - i / 5 * 88, 0f);
            w.InitData(null);
        }
    }
    /// <summary>
    /// obj[0] carries the success flag. After the feedback animation, the weapon is read back from
    /// role data by its slot key and redrawn, keeping the current skill selection (reSet false).
    /// </summary>
    void WeaponStrengthen(object[] obj)
    {
        bool isOk = (bool)obj[0];
        if (isOk)
        {
            PlayAnimation("anim_1");
            PlaySuccessOrFail("study_y");

            PlayEffect.Play(EFFECT_TYPE.WEAPON_UP);// 武器升级特效
        }
        else
        {
            PlaySuccessOrFail("study_n");
            PlayEffect.Play(EFFECT_TYPE.WEAPON_FALL);
        }
        

        Dictionary<ushort, itemInfo> items = Common.Singleton<GameData>.Instance._roleInfo.dItem;
        foreach (KeyValuePair<ushort, itemInfo> kv in items)
        {
            if (kv.Key == equip.slot)
            {
                RefreshWeaponItem((equipInfo)kv.Value);
                ShowWeaponView((equipInfo)kv.Value);
                RefreashWeaponSkill((equipInfo)kv.Value,false);
                break;
            }
        }
    }
    /// <summary>
    /// Shows a message box if either base attribute is already at its maximum. The diamond price is
    /// then recomputed, because it follows the role's reset count.
    /// </summary>
    void WeaponResetAttr(object[] obj)
    {
        EQUIP_ATTR_RANGE range = Common.Singleton<GameData>.Instance._ldb.getEquipAttrRange(equip.itemCount.typeId);
        if (equip.base_attr1.val >= range.attr1.maxVal || equip.base_attr2.val >= range.attr2.maxVal)
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("有属性达到最大值");
        }
        refreshDiamondNum = Common.Singleton<GameData>.Instance.getResetWeaponNeedDiamond(Common.Singleton<GameData>.Instance._roleInfo.weaponResetAttr);
        refreshDiamondLabel.text = refreshDiamondNum.ToString();
        refreshDiamondLabel.color = Common.Singleton<GameData>.Instance._roleInfo.diamond >= refreshDiamondNum ? Color.white : Color.red;
        PlayAnimation("anim_2");

        PlayEffect.Play(EFFECT_TYPE.WASH_WEAPON);// 武器洗练特效
    }
    /// <summary>
    /// obj[0] is the changed weapon. Its tile, main view and skill widgets are redrawn without
    /// changing the selected skill.
    /// </summary>
    void WeaponAttrChange(object[] obj)
    {
        equipInfo eInfo = (equipInfo)obj[0];
        RefreshWeaponItem(eInfo);
        ShowWeaponView(eInfo);
        RefreashWeaponSkill(eInfo,false);
    }
    /// <summary>
    /// Updates only the first tile whose slot matches; if no tile matches, nothing changes.
    /// </summary>
    void RefreshWeaponItem(equipInfo info)
    {
        for (int i = 0; i < weaponItemList.Count; i++)
        {
            if (weaponItemList[i].info.slot == info.slot)
            {
                weaponItemList[i].InitData(info);
                return;
            }
        }
    }
    void RefreashWeaponSkill(equipInfo info,bool reSet)
    {
        // When both attribute types are 0, the weapon has no skill. The no-skill picture is shown
        // and the cost widgets are hidden, which also disables the strengthen button.
        if ((byte)info.attr1.type == 0 && (byte)info.attr2.type == 0)
        {
            hasNoSkillPic.gameObject.SetActive(true);
            ShowOrHideSomethings(false);
        }
        else
        {
            hasNoSkillPic.gameObject.SetActive(false);
            ShowOrHideSomethings(true);
        }
        // reSet true selects skill 1; false reapplies the current skillIndex, which rebuilds the
        // cost list for the updated weapon.
        if (reSet)
        {
            WeaponSkillClick(1);
        }
        else
        {
            WeaponSkillClick(skillIndex);
        }
        // The widgets receive the new data and their click callback after the selection above has
        // been applied.
        for (byte i = 0; i < wSkillList.Count; i++)
        {
            wSkillList[i].InitData(info, (byte)(i + 1));
            wSkillList[i].ClickFunc = WeaponSkillClick;
        }
    }
    /// <summary>
    /// Highlights the widget whose one-based position matches and clears the others, so index 0
    /// highlights none. The costs are then looked up from the chosen attribute's type and value:
    /// index 1 uses attr1 and every other index uses attr2.
    /// </summary>
    void WeaponSkillClick(byte _skillIndex)
    {
        skillIndex = _skillIndex;
        for (byte i = 0; i < wSkillList.Count; i++)
        {
            if ((byte)(i + 1) == _skillIndex)
            {
                wSkillList[i].BeSelected(true);
            }
            else
            {
                wSkillList[i].BeSelected(false);
            }
        }

        structDefine.itemCount stFirstItem = new structDefine.itemCount();
        structDefine.itemCount stSecondItem = new structDefine.itemCount();
        stItemList.Clear();
        Common.Singleton<GameData>.Instance._ldb.getWeaponStrengthenItem(skillIndex == 1 ? equip.attr1.type : equip.attr2.type,
            equip.lv,
            (byte)(skillIndex == 1 ? equip.attr1.val : equip.attr2.val),
            ref stFirstItem, ref stSecondItem);
        // A lookup result with typeId 0 is treated as no item and left out of the list.
        if (stFirstItem.typeId != 0)
        {
            stItemList.Add(stFirstItem);
        }
        if (stSecondItem.typeId != 0)
        {
            stItemList.Add(stSecondItem);
        }
        // Only the first stItemList.Count cost slots are filled and shown; any slot left over from
        // a previous skill is hidden.
        for (byte i = 0; i < stNeedList.Count; i++)
        {
            if (i < stItemList.Count)
            {
                stNeedList[i].InitData(stItemList[i].typeId, stItemList[i].count);
            }
            stNeedList[i].gameObject.SetActive(i < stItemList.Count);
        }
        // The coin price text is empty when there is no first cost item. Its color still follows
        // whether the role's coins reach coinNum.
        string coinNumstr = stFirstItem.typeId == 0 ? string.Empty : coinNum.ToString();
        string color = Common.Singleton<GameData>.Instance._roleInfo.coins < coinNum ? nonEnoughColor : enoughColor;
        coinNumLabel.text = color + coinNumstr + "[-]";
    }

    /// <summary>
    /// Returns false when no item query is wired or nothing is needed. The result is correct only
    /// if GetItemData calls its callback before returning, because enough is read right after the
    /// loop. Any shortfall shows a goods-short message box.
    /// </summary>
    bool STItemEnough()
    {
        if (GetItemData == null || stItemList.Count == 0) return false;
        bool enough = true;
        for (byte i = 0; i < stItemList.Count; i++)
        {
            GetItemData(stItemList[i].typeId, (short count) =>
            {
                if (count < stItemList[i].count)
                {
                    enough = false;
                }
            });
        }
        if (!enough)
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox(dataDefine.ERROR.ERROR_GOODS_SHORT);
        }
        return enough;
    }
    void PlayAnimation(string anim)
    {
        effect.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (string str) =>
        {

        }, anim));
    }
    /// <summary>
    /// The success and fail animation prefab is loaded and instantiated once, on first use, under
    /// this view at 100x scale. Later calls replay the same instance.
    /// </summary>
    void PlaySuccessOrFail(string anim)
    {
        if (stSuccessOrFailSp == null)
        {
            Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/weaponSTFail", null, (SpinePlugin sp, object p) =>
            {
                stSuccessOrFailSp = Instantiate(sp) as SpinePlugin;
                stSuccessOrFailSp.transform.parent = transform;
                stSuccessOrFailSp.transform.localPosition = Vector3.zero;
                stSuccessOrFailSp.transform.localScale = Vector3.one * 100f;
                stSuccessOrFailSp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, anim));
            });           
        }
        else
        {
            stSuccessOrFailSp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, anim));
        }
    }
    /// <summary>
    /// Stores info as the current weapon, then moves the selection frame onto the tile with the
    /// same slot. Attribute values are drawn green when they reach the top of their range, and the
    /// remaining strengthen count is shown last.
    /// </summary>
    void ShowWeaponView(equipInfo info)
    {
        equip = info;
        ClearStar();
        for (int i = 0; i < weaponItemList.Count; i++)
        {
            if (weaponItemList[i].info.slot == info.slot)
            {
                selectFrame.transform.localPosition = weaponItemList[i].transform.localPosition;
                break;
            }
        }
        // The large weapon picture is loaded from a path built from the item type id.
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/weaponST/" + info.itemCount.typeId, null, (Texture t, object p) =>
        {
            weaponPic.mainTexture = t;
        });
        weaponName.text = Common.Singleton<GameData>.Instance._ldb.getItemDes(info.itemCount.typeId).itemName;
        ShowWeapSTLv(info.getIntensify());

        EQUIP_ATTR_RANGE range = Common.Singleton<GameData>.Instance._ldb.getEquipAttrRange(info.itemCount.typeId);

        attribute1Name.text = Common.Singleton<GameData>.Instance._ldb.getAttrName(info.base_attr1.type);
        attribute1Value.text = info.base_attr1.val.ToString();
        attribute1Range.text = "(" + range.attr1.minVal + "-" + range.attr1.maxVal + ")";
        attribute1Value.color = info.base_attr1.val >= range.attr1.maxVal ? maxColor : normalColor;

        attribute2Name.text = Common.Singleton<GameData>.Instance._ldb.getAttrName(info.base_attr2.type);
        attribute2Value.text = info.base_attr2.val.ToString();
        attribute2Range.text = "(" + range.attr2.minVal + "-" + range.attr2.maxVal + ")";
        attribute2Value.color = info.base_attr2.val >= range.attr2.maxVal ? maxColor : normalColor;

        strongCountLabel.text = "(剩余" + hasSTCount().ToString() + " 次)";
    }

    /// <summary>
    /// Every 5 levels become one double star and the remainder single stars, 40 units apart. The
    /// whole row is then shifted left by (count-1)*15. For example, level 7 gives 1 double and 2
    /// single stars at 0, 40 and 80, shifted to -30, 10 and 50.
    /// </summary>
    void ShowWeapSTLv(short lv)
    {
        // Levels of 0 or less draw no stars; the row was already cleared by ShowWeaponView.
        if (lv <= 0) return;
        int doubleStarNum = lv / 5;
        int singleStarNum = lv % 5;
        for (int i = 0; i < doubleStarNum; i++)
        {
            UISprite us = Instantiate(starPic) as UISprite;
            us.spriteName = "wqqh_02_xx";
            us.transform.parent = starPic.transform.parent;
            us.gameObject.SetActive(true);
            us.transform.localScale = Vector3.one;
            us.transform.localPosition = new Vector3(i * 40, 0, 0f);
            starList.Add(us);
        }
        for (int i = 0; i < singleStarNum; i++)
        {
            UISprite us = Instantiate(starPic) as UISprite;
            us.transform.parent = starPic.transform.parent;
            us.gameObject.SetActive(true);
            us.transform.localScale = Vector3.one;
            // Single stars continue after the double stars because starList.Count already includes
            // them.
            us.transform.localPosition = new Vector3(starList.Count * 40, 0, 0f);
            starList.Add(us);
        }
        float remainder = starList.Count - 1;
        for (short i = 0; i < starList.Count; i++)
        {
            starList[i].transform.localPosition -= new Vector3(remainder * 15, 0, 0);
        }
    }

    /// <summary>
    /// The checks run in order: a weapon is selected, the skill is not at max level, a strengthen
    /// is left, the items are enough (that check shows its own message) and the coins are enough.
    /// Only then is StrongFunc called with the weapon's slot and the selected skill.
    /// </summary>
    void StrongBtnClick(GameObject go, object[] _params)
    {
        if (equip == null) return;
        if (MaxSTLv())
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("强化等级已满,无法强化");
            return;
        }
        if (hasSTCount() <= 0)
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("强化次数用完了");
            return;
        }

        if (STItemEnough())
        {
            if (Common.Singleton<GameData>.Instance._roleInfo.coins >= coinNum)
            {
                if (StrongFunc != null)
                {
                    StrongFunc(equip.slot, skillIndex);
                }
            }
            else
            {
                Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("铜钱不足");
            }
        }
    }
    /// <summary>
    /// Asks for confirmation with the diamond price. Diamonds are checked only when the player
    /// confirms. If they are enough, RefreshAttributeFunc gets the weapon's slot; otherwise a
    /// diamond-short message follows. Both buttons close the box.
    /// </summary>
    void RefreshAttribute(GameObject go, object[] _params)
    {
        if (equip == null) return;
        Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("需要" + refreshDiamondNum + "元宝", (UI_MsgBox x) =>
        {
            if (Common.Singleton<GameData>.Instance._roleInfo.diamond >= refreshDiamondNum)
            {
                if (RefreshAttributeFunc != null)
                {
                    RefreshAttributeFunc(equip.slot);
                }
                x.Close();
            }
            else
            {
                x.Close();
                Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("元宝不足");
            }

        }, (UI_MsgBox x) =>
        {
            x.Close();
        });
    }
    #endregion
    /// <summary>
    /// Outgoing requests and the item-count query, all set from outside. Each one is null-checked
    /// before use, so an unset delegate turns its action into a no-op.
    /// </summary>
    public System.Action<ushort> RefreshAttributeFunc;
    public System.Action<ushort, byte> StrongFunc;
    public System.Action<ushort, System.Action<short>> GetItemData;

    #region 清空所有数据
    /// <summary>
    /// Blanks the texts, moves the selection frame off the grid to x=500 and destroys the listed
    /// tiles and the stars. skillIndex returns to 0, so no skill is selected.
    /// </summary>
    public void ClearAll()
    {
        skillIndex = 0;
        weaponName.text = string.Empty;
        weaponPic.mainTexture = null;
        attribute1Name.text = string.Empty;
        attribute1Value.text = string.Empty;
        attribute1Range.text = string.Empty;

        attribute2Name.text = string.Empty;
        attribute2Value.text = string.Empty;
        attribute2Range.text = string.Empty;
        refreshDiamondLabel.text = string.Empty;
        coinNumLabel.text = string.Empty;
        selectFrame.transform.localPosition = new Vector3(500, 0, 0);
        ClearWeaponItem();
        ClearStar();
    }
    /// <summary>
    /// Destroys only tiles created by InitData; the placeholders from InitWeaponItem are not in the
    /// list.
    /// </summary>
    void ClearWeaponItem()
    {
        for (byte i = 0; i < weaponItemList.Count; i++)
        {
            Destroy(weaponItemList[i].gameObject);
        }
        weaponItemList.Clear();
    }
    void ClearStar()
    {
        for (int i = 0; i < starList.Count; i++)
        {
            Destroy(starList[i].gameObject);
        }
        starList.Clear();
    }
    /// <summary>
    /// Besides toggling the cost widgets and labels, this swaps the strengthen button sprite and
    /// turns its collider off when hiding, so the button cannot be clicked.
    /// </summary>
    void ShowOrHideSomethings(bool bShow)
    {
        for (int i = 0; i < stNeedList.Count; i++)
        {
            stNeedList[i].gameObject.SetActive(bShow);
        }
        coinNumLabel.gameObject.SetActive(bShow);
        strongCountLabel.gameObject.SetActive(bShow);
        transform.Find("Right/Skill/Coin").gameObject.SetActive(bShow);
        transform.Find("Right/Skill/Need").gameObject.SetActive(bShow);
        strongBtn.spriteName = bShow ? "wqqh_08_qh" : "wqqh_08_qha";
        strongBtn.GetComponent<BoxCollider>().enabled = bShow;
    }
    #endregion
}
