/*
 * Lets the player raise a pet's fight count (proficiency) toward the maxFightCount in its config
 * by using items, then reports the picks through a callback. On enable, initUI builds one
 * PetFightCountItem widget inside the scroll view for each distinct type id among bag items of
 * ITEMTYPE.itITEM9. Item clicks, minus clicks and the one-key fill adjust hasAdd and fightStDic,
 * and ShowFightCountView redraws the count label and green bar. The use button calls cb_useItem
 * for each tracked stack with a nonzero count and then hides the panel. OnDisable destroys the
 * widgets and resets all state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using structDefine;
using dataDefine;
using LitJson;
using Object = UnityEngine.Object;
using Common;


public class UI_AddPetFight_Panel : MonoBehaviour {

    public UITexture bg;
    public UITexture mask;

    //种类
    public Transform item;
    /// <summary>
    /// Keyed by item type id. Only the first bag slot of each type gets a widget, and its Count sets
    /// the x position of each new widget.
    /// </summary>
    public Dictionary<uint, GameObject> dicItemInfo = new Dictionary<uint, GameObject>();
    /// <summary>
    /// Holds the same widgets as dicItemInfo, in creation order. The one-key fill walks this list.
    /// </summary>
    List<PetFightCountItem> itemList = new List<PetFightCountItem>();

    //出战数
    public UILabel fightTimeLabel;

    //button
    public GameObject oneKeyBtn;
    public GameObject useBtn;

    public UISprite bluePic;
    public UISprite greenPic;

    public UIScrollView content;

    //需要加到的宠物
    public structDefine.petInfo pInfo;

    //使用道具协议的回调
    //无参角色id 参数1：宠物id 参数2：物品slot 参数3：使用的物品数量
    public Action<uint, ushort, ushort> cb_useItem;

    /// <summary>
    /// Pairs an item record with how many of it the player has chosen.
    /// </summary>
    class st
    {
        public structDefine.itemInfo info;
        public ushort num;
    }
    //保存每个slot物品使用的数量
    Dictionary<ushort, st> fightStDic = new Dictionary<ushort, st>();

    //已加的次数
    private int hasAdd = 0;
    //可加的总和
    private int countToMax = 0;

    private void Awake()
    {
        UIEventListener.Get(oneKeyBtn).SetHande(OneKeyBtnClick);
        UIEventListener.Get(this.transform).SetHande(Close);
        UIEventListener.Get(useBtn).SetHande(UseBtnClick);
        // Puts the scroll panel two steps above this panel in both depth and sorting order, so the
        // item widgets draw over the background and mask.
        content.GetComponent<UIPanel>().depth = this.transform.GetComponent<UIPanel>().depth + 2;
        content.GetComponent<UIPanel>().sortingOrder = this.transform.GetComponent<UIPanel>().sortingOrder + 2;
        //字体
        setLabelFont(this.transform, GameData.Instance._font2);

        //背景
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/playerInfo/cw_09_jy", null, (Texture t, object p) =>
        {
            this.bg.mainTexture = t;
        });

        //遮罩
        resLoad.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, (Texture t, object go) =>
        {
            this.mask.mainTexture = t;
        });
    }

    void OnEnable()
    {
        initUI();
    }

    void OnDisable()
    {
        clear();
    }

    //递归改变子物体的字体
    void setLabelFont(Transform t, Font font)
    {
        for (int i = 0; i < t.childCount; ++i)
        {
            UILabel label;
            label = t.GetChild(i).GetComponent<UILabel>();
            if (label != null)
            {
                label.trueTypeFont = font;
            }
            setLabelFont(t.GetChild(i), font);
        }
    }

    void Close(GameObject go, params object[] _params)
    {
        this.gameObject.SetActive(false);
    }

    void initUI()
    {
        //加载道具
        foreach (KeyValuePair<ushort, itemInfo> kv in GameData.Instance._roleInfo.dItem)
        {
            // The ContainsKey test keeps one widget per type id, so the first slot met while
            // enumerating dItem supplies it.
            if (kv.Value.iType == ITEMTYPE.itITEM9 && (GameData.Instance.checkInBag(kv.Value.slot))
                && !dicItemInfo.ContainsKey((uint)kv.Value.itemCount.typeId))
            {
                GameObject p = Object.Instantiate<GameObject>(item.gameObject);
                p.name = kv.Value.itemCount.typeId.ToString();
                p.transform.SetParent(content.transform);
                // The x position follows the creation count: -155, -20, 115, and so on at 135
                // apart.
                p.transform.localPosition = new Vector3(-155 + 135 * dicItemInfo.Count,-12,0);
                p.transform.localScale = Vector3.one;
                p.GetComponent<PetFightCountItem>().InitData(kv.Value);
                p.GetComponent<PetFightCountItem>().ClickFunc = itemClick;
                p.GetComponent<PetFightCountItem>().MinusClick = MinusBtnClick;

                p.SetActive(true);

                dicItemInfo.Add((uint)kv.Value.itemCount.typeId, p);

                itemList.Add(p.GetComponent<PetFightCountItem>());
            }
        }

        // Resets the scroll view after all widgets are added, so it starts at its origin.
        content.ResetPosition();
        ShowFightCountView(0);
    }

    //使用一键使用按钮
    void UseBtnClick(GameObject go, params object[] _params)
    {
        // Sends nothing while hasAdd is zero. The panel hides either way.
        if (hasAdd != (int)0 && cb_useItem != null)
        {
            foreach (var ss in fightStDic)
            {
                if (ss.Value.num > 0)
                {
                    //传入 宠物ID、物品slot、物品数量
                    cb_useItem((uint)this.pInfo.id, ss.Value.info.slot, ss.Value.num);
                }
            }
        }
        this.gameObject.SetActive(false);
    }

    void OneKeyBtnClick(GameObject go, params object[] _params)
    {
        // Discards earlier picks, so a one-key fill replaces manual choices.
        hasAdd = 0;

        fightStDic.Clear();
        for (int i = 0; i < itemList.Count; ++i)
        {
            itemList[i].SetNum(0);
        }


        //最大出战次数
        int config = GameData.Instance._ldb.getPetConfigInfo(pInfo.typeId).maxFightCount;
        // The room left, for example maxFightCount 50 minus proficiency 30 gives 20.
        countToMax = config - pInfo.proficiency;
        
        // Fills in creation order, with no ordering by item size.
        for (int i = 0; i < itemList.Count; ++i)
        {
            if (itemList[i].info != null)
            {
                UseOneExpItem(i);
            }
        }

        if (hasAdd <= 0)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("溢出,请自行选择使用");
        }

        ShowFightCountView(hasAdd);
    }

    //使用某种道具
    void UseOneExpItem(int i)
    {
        //物品的增加出场
        int itemAddCount = GameData.Instance._ldb.getItemDes(itemList[i].info.itemCount.typeId).effect;
        st s = new st();
        s.info = itemList[i].info;
        // With countToMax=20, effect 3 and count 4, 20/3=6≥4, so all 4 are used, adding 12 and
        // leaving 8. A next stack of 5 with effect 3 gets 8/3=2, adding 6 and leaving 2. There is
        // no 900 cap here.
        if ((countToMax / itemAddCount) >= itemList[i].info.itemCount.count)//该物品数量不超过一键加满
        {
            //已添加的出场次数 = 物品增加次数 * 物品数量
            hasAdd += itemAddCount * itemList[i].info.itemCount.count;
            countToMax -= itemAddCount * itemList[i].info.itemCount.count;//可添加的出场次数 = 可添加的出场次数 - 加的物品
            s.num = (ushort)itemList[i].info.itemCount.count;

            itemList[i].SetNum(itemList[i].info.itemCount.count); //更新物品的使用个数
        }
        else
        {// 已添加的出场次数 = 物品增加次数 * 物品数量= 物品增加次数 * 可添加的出场次数÷物品增加次数
            hasAdd += itemAddCount * (countToMax / itemAddCount);
            s.num = (ushort)(countToMax / itemAddCount);

            itemList[i].SetNum((short)(countToMax / itemAddCount)); //更新物品的使用个数
            countToMax -= itemAddCount * (countToMax / itemAddCount);//可添加的出场次数 = 可添加的出场次数 - 加的物品
        }
        

        // The dictionary was cleared before the fill, and each widget holds a distinct type id, so
        // each key is added once per fill.
        fightStDic.Add(itemList[i].info.itemCount.typeId, s);
    }

    void itemClick(PetFightCountItem go)
    {
        int config = GameData.Instance._ldb.getPetConfigInfo(pInfo.typeId).maxFightCount;
        int itemAddCount = GameData.Instance._ldb.getItemDes(go.info.itemCount.typeId).effect;


        // With config 50, proficiency 30 and hasAdd 18, an item worth 3 gives 51, which triggers
        // the confirmation box. Once the total reaches 50, the click is refused.
        if (pInfo.proficiency + hasAdd >= config)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("完全溢出,不能再使用了");
        }
        else if ((pInfo.proficiency + hasAdd < config) && pInfo.proficiency + hasAdd + itemAddCount > config)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("出战次数不能超过最大次数,继续使用精魄吗?", (UI_MsgBox x) =>
            {
                hasAdd += itemAddCount;
                ShowFightCountView(hasAdd);
                SetExpDic(go.info);
                go.AddItemNum();
                x.Close();

            }, (UI_MsgBox x) => { x.Close(); });
        }
        else
        {
            hasAdd += itemAddCount;
            ShowFightCountView(hasAdd);
            SetExpDic(go.info);
            go.AddItemNum();
        }
    }

    /// <summary>
    /// Counts picks per type id, creating the entry on the first click.
    /// </summary>
    void SetExpDic(structDefine.itemInfo info)
    {
        if (fightStDic.ContainsKey(info.itemCount.typeId))
        {
            fightStDic[info.itemCount.typeId].num += 1;
        }
        else
        {
            st s = new st();
            s.info = info;
            s.num = 1;
            fightStDic.Add(info.itemCount.typeId, s);
        }
    }

    void MinusBtnClick(PetFightCountItem go)
    {
        // Takes back one item's effect and lowers the tracked count by one.
        hasAdd -= GameData.Instance._ldb.getItemDes(go.info.itemCount.typeId).effect;
        ShowFightCountView(hasAdd);
        if (fightStDic.ContainsKey(go.info.itemCount.typeId))
        {
            fightStDic[go.info.itemCount.typeId].num -= 1;
        }
    }

    //显示次数->出战进度
    void ShowFightCountView(int addExp)
    {
        int tmpExp = this.pInfo.proficiency + addExp;
        int config = GameData.Instance._ldb.getPetConfigInfo(pInfo.typeId).maxFightCount;
        int petFightTime = this.pInfo.proficiency;

        // Clamps the display at the maximum. For example, 55 against a config of 50 shows "50/50"
        // with a full bar.
        if (tmpExp > config)
        {
            fightTimeLabel.text = config + "/" + config;
            greenPic.fillAmount = (float)config / config;
        }
        else
        {
            fightTimeLabel.text = tmpExp + "/" + config;
            greenPic.fillAmount = (float)tmpExp / config;
        }
    }


    void clear()
    {
        // Destroys the same GameObjects that itemList references, so both collections are emptied
        // afterwards.
        foreach (var t in dicItemInfo)
        {
            Destroy(t.Value);
        }
        dicItemInfo.Clear();
        itemList.Clear();
        hasAdd = 0;
        countToMax = 0;

        ShowFightCountView(0);
        fightStDic.Clear();
    }

}
