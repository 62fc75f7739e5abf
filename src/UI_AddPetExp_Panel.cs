/*
 * Lets the player pick exp items to feed a pet, previews the resulting pet level, and then reports
 * each chosen stack through a callback. On enable it waits for the shared atlas to load, builds
 * one PetExpItem widget per type id in expItemIdList, and binds matching bag items to those
 * widgets. Item clicks, minus clicks and the one-key button update hasAddExp and expStDic, and
 * ShowLvExpView redraws the level labels, exp text and bars. The use button calls cb_usePetExpItem
 * once for each tracked stack with a nonzero count and then hides the panel. Disabling destroys
 * the widgets and resets the state, so each opening rebuilds everything from the bag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using structDefine;
using dataDefine;
using LitJson;
using Object = UnityEngine.Object;
using Common;

public class UI_AddPetExp_Panel : MonoBehaviour
{
    public UITexture bg;

    //物品显示
    public PetExpItem expItem;

    //宠物显示
    public UILabel nowlvLabel;
    public UILabel afterlvLabel;
    public UILabel expLabel;

    //按钮
    public GameObject oneKeyBtn;
    public GameObject useBtn;

    //红绿条
    public UISprite bluePic;
    public UISprite greenPic;

    //经验丹物品类型id
    List<ushort> expItemIdList = new List<ushort>()
    {
        (ushort)11401,
        (ushort)11402,
        (ushort)11403,
    };

    //----------
    //角色item字典
    Dictionary<ushort, structDefine.itemInfo> itemDic;
    /// <summary>
    /// Index i here matches index i of expItemIdList, because initExpItem adds widgets in that
    /// order. initData and the one-key fill both depend on this match.
    /// </summary>
    List<PetExpItem> expItemList = new List<PetExpItem>();

    //需要加到的宠物
    public structDefine.petInfo pInfo;

    //使用经验丹协议的回调
    //无参角色id 参数1：宠物id 参数2：物品slot 参数3：使用的物品数量
    public Action<uint, ushort, ushort> cb_usePetExpItem;

    /// <summary>
    /// Pairs an item record with how many of it the player has chosen. num is the count that the
    /// use button passes to the callback.
    /// </summary>
    class st
    {
        public structDefine.itemInfo info;
        public ushort num;
    }
    //保存每个slot物品使用的数量
    Dictionary<ushort, st> expStDic = new Dictionary<ushort, st>();

    //已加的经验
    private int hasAddExp = 0;
    //可加的总和
    private int expToMax = 0;

    /// <summary>
    /// Tapping the panel root closes it. The two textures are assigned only when their asynchronous
    /// loads call back.
    /// </summary>
    private void Awake()
    {
        UIEventListener.Get(this.transform).SetHande(Close);
        UIEventListener.Get(oneKeyBtn).SetHande(OneKeyBtnClick);
        UIEventListener.Get(useBtn).SetHande(UseBtnClick);

        //字体
        setLabelFont(this.transform, GameData.Instance._font2);

        //背景
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/playerInfo/cw_09_jy", null, (Texture t, object p) =>
        {
            bg.GetComponent<UITexture>().mainTexture = t;
        });

        //遮罩
        resLoad.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, (Texture t, object go) =>
        {
            this.transform.Find("Bg/Mask").GetComponent<UITexture>().mainTexture = t;
        });



        BtnGuideRegisterMgr.Instance.Register(oneKeyBtn.gameObject, "10012,2");

        BtnGuideRegisterMgr.Instance.Register(useBtn.gameObject, "10012,3");
    }

    /// <summary>
    /// Only hides the panel. OnDisable then runs Clear.
    /// </summary>
    void Close(GameObject go, params object[] _params)
    {
        this.gameObject.SetActive(false);
    }

    //递归改变子物体的字体
    void setLabelFont(Transform t, Font font)
    {
        // Walks all descendants depth-first, but not t itself.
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

    //使用一键使用按钮
    void UseBtnClick(GameObject go, params object[] _params)
    {
        // Nothing is sent while hasAddExp is zero. The panel hides in every case, and OnDisable
        // then discards the selection.
        if (hasAddExp != (int)0 && cb_usePetExpItem != null)
        {
            foreach (var ss in expStDic)
            {
                if (ss.Value.num > 0)
                {
                    //传入 宠物ID、物品slot、物品数量
                    cb_usePetExpItem((uint)this.pInfo.id, ss.Value.info.slot, ss.Value.num);
                }
            }
        }
        this.gameObject.SetActive(false);
    }

    void OneKeyBtnClick(GameObject go, params object[] _params)
    {
        // Checks the role's item store by type id, not the widgets.
        if (haveAnyItems() == false)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("经验丹不足");
            return;
        }
        // Clears the previous picks first, so a one-key fill replaces any manual choices.
        hasAddExp = 0;

        expStDic.Clear();
        for (int i = 0; i < expItemList.Count; ++i)
        {
            expItemList[i].SetNum(0);
        }

        //区分不同的填充方式
        int curLv = GameData.Instance._roleInfo.lv;
        List<int> listExp = GameData.Instance._ldb.getPetExp();
        // The cap is the table entry at the role's level. For example, with listExp[curLv]=1000
        // and pInfo.exp=700, expToMax becomes 300.
        int tmp = listExp[curLv];
        expToMax = tmp - pInfo.exp;

        // Below role level 7 the fill goes from the first listed id upward; otherwise it goes from
        // the last one down. Earlier widgets in the walk use up the remaining room first, and
        // widgets without a bound info are skipped.
        if (curLv < 7)//小于7级 从小经验丹开始吃
        {
            for (int i = 0; i < expItemList.Count; ++i)
            {
                if (expItemList[i].info != null)
                {
                    UseOneExpItem(i);
                }
            }
        }
        else//>=7级 从大经验丹开始吃
        {
            for (int i = expItemList.Count - 1; i >= 0; --i)
            {
                if (expItemList[i].info != null)
                {
                    UseOneExpItem(i);
                }
            }
        }

        // Reached when nothing fits, for example when every item grants more than the room left or
        // the room is already zero or below.
        if (hasAddExp <= 0)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("经验溢出,请自行选择");
        }

        ShowLvExpView(hasAddExp);
    }

    //使用某种经验丹
    void UseOneExpItem(int i)
    {
        //物品的增加经验
        int itemAddExp = GameData.Instance._ldb.getItemDes(expItemList[i].info.itemCount.typeId).effect;

        // If the whole stack fits, all of it is used; otherwise only as many as fit. With
        // expToMax=300 and effect=100, a stack of 2 fits (300/100=3≥2), adding 200 and leaving
        // 100. A stack of 5 goes to the else branch and uses 3, leaving 0. Integer division leaves
        // any remainder unused, and both branches cap the count at 900.
        st s = new st();
        s.info = expItemList[i].info;
        if ((int)(expToMax / itemAddExp) >= expItemList[i].info.itemCount.count)//该物品数量不超过一键加满
        {
            s.num = (ushort)expItemList[i].info.itemCount.count > 900 ? (ushort)900 : (ushort)expItemList[i].info.itemCount.count;
            hasAddExp += itemAddExp * s.num;//已添加的经验值 = 物品增加经验 * 物品数量
            expToMax -= itemAddExp * s.num;//可添加的经验值 = 可添加的经验值 - 加的物品

            expItemList[i].SetNum((short)s.num); //更新物品的使用个数
        }
        else
        {
            // Math.Max turns a negative room into a count of zero.
            s.num = Math.Max(0, expToMax / itemAddExp) > 900 ? (ushort)900 : (ushort)Math.Max(0, expToMax / itemAddExp);
            hasAddExp += itemAddExp * s.num;//已添加的经验值 = 物品增加经验 * 物品数量
            
            expItemList[i].SetNum((short)s.num); //更新物品的使用个数
            expToMax -= itemAddExp * s.num;//可添加的经验值 = 可添加的经验值 - 加的物品
        }

        if (s.num >= 900)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("一次最多只能吃900个");
        }

        // OneKeyBtnClick empties expStDic before calling this, and each widget holds a different
        // type id. Dictionary.Add would throw on a key that is already present.
        expStDic.Add(expItemList[i].info.itemCount.typeId, s);
    }

    /// <summary>
    /// The widgets are built only after the atlas load calls back. initData must run after
    /// initExpItem because it binds data into those widgets.
    /// </summary>
    void OnEnable()
    {
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas a, object go) =>
        {
            initExpItem();
            initData();
        });
    }

    void OnDisable()
    {
        Clear();
    }

    void initExpItem()
    {
        for (int i = 0; i < expItemIdList.Count; ++i)
        {
            // Clones the expItem template. i%3 gives x positions of -155, -5 and 145 for the three
            // ids.
            PetExpItem t = (PetExpItem)Instantiate(expItem);
            t.gameObject.SetActive(true);
            t.transform.parent = this.transform;
            t.transform.localScale = Vector3.one;
            t.transform.localPosition = new Vector3(-155 + (i % 3) * 150, 0, 0);

            // A widget whose type has no matching bag item gets no InitData call and no click
            // handlers.
            t.InitPic(expItemIdList[i]);

            expItemList.Add(t);
        }
    }

    //初始化数据
    void initData()
    {
        itemDic = GameData.Instance._roleInfo.dItem;
        foreach (KeyValuePair<ushort, structDefine.itemInfo> kv in itemDic)
        {

            // Only items of ITEMTYPE.itITEM4 that checkInBag accepts are bound. If several slots
            // share a type id, the slot enumerated last keeps the binding.
            if (kv.Value.iType == ITEMTYPE.itITEM4 && GameData.Instance.checkInBag(kv.Value.slot))
            {
                for (int i = 0; i < expItemIdList.Count; ++i)
                {
                    if (kv.Value.itemCount.typeId == expItemIdList[i])
                    {
                        expItemList[i].InitData(kv.Value);
                        expItemList[i].ClickFunc = ExpItemClick;
                        expItemList[i].MinusClick = MinusBtnClick;
                    }
                }
            }
        }

        nowlvLabel.text = GameData.Instance.getPetLv(pInfo.exp).ToString();
        // Shows the current exp fraction at first. ShowLvExpView(0) then recomputes the bar from
        // the level table.
        greenPic.fillAmount = (float)pInfo.exp / pInfo.nextExp;

        ShowLvExpView(0);
    }


    void ExpItemClick(PetExpItem go)
    {
        //填加~~
        //如果刚好溢出,提示
        int curLv = GameData.Instance._roleInfo.lv;
        List<int> listExp = GameData.Instance._ldb.getPetExp();
        int tmp = listExp[curLv];
        int itemAddExp = GameData.Instance._ldb.getItemDes(go.info.itemCount.typeId).effect;


        // There are three cases. With tmp=1000, pInfo.exp=700 and hasAddExp=200, an item worth 150
        // reaches 1050, which asks for confirmation. If the total is already 1000 or more, the
        // click is refused. Otherwise the item is added at once.
        if (pInfo.exp + hasAddExp >= tmp)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("经验完全溢出,不能再使用经验丹了");
        }
        else if ((pInfo.exp + hasAddExp < tmp) && pInfo.exp + hasAddExp + itemAddExp > tmp)
        {
            // State changes only inside the confirm callback, so cancelling leaves the picks as
            // they were.
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("宠物等级不能超过角色等级,继续使用经验丹吗?", (UI_MsgBox x) =>
            {
                hasAddExp += itemAddExp;
                ShowLvExpView(hasAddExp);
                SetExpDic(go.info);
                go.AddItemNum();
                x.Close();

            }, (UI_MsgBox x) => { x.Close(); });
        }
        else
        {
            hasAddExp += itemAddExp;
            ShowLvExpView(hasAddExp);
            SetExpDic(go.info);
            go.AddItemNum();
        }
    }

    /// <summary>
    /// Counts picks per type id, creating the entry on the first click.
    /// </summary>
    void SetExpDic(structDefine.itemInfo info)
    {
        if (expStDic.ContainsKey(info.itemCount.typeId))
        {
            expStDic[info.itemCount.typeId].num += 1;
        }
        else
        {
            st s = new st();
            s.info = info;
            s.num = 1;
            expStDic.Add(info.itemCount.typeId, s);
        }
    }

    void MinusBtnClick(PetExpItem go)
    {
        // Takes back one item's effect and lowers the tracked count for that type by one.
        hasAddExp -= GameData.Instance._ldb.getItemDes(go.info.itemCount.typeId).effect;
        ShowLvExpView(hasAddExp);
        if (expStDic.ContainsKey(go.info.itemCount.typeId))
        {
            expStDic[go.info.itemCount.typeId].num -= 1;
        }
    }

    //显示等级和->经验进度
    void ShowLvExpView(int addExp)
    {
        //宠物lv
        int tmpExp = this.pInfo.exp + addExp;
        // listExp works as cumulative thresholds: level L covers listExp[L-1] up to listExp[L].
        // With listExp[2]=300, listExp[3]=600 and tmpExp=450 at level 3, the label shows "150/300"
        // and the fill is 0.5.
        short tmpLv = GameData.Instance.getPetLv(tmpExp);
        List<int> listExp = GameData.Instance._ldb.getPetExp();
        Int16 rLv = GameData.Instance._roleInfo.lv;
        Int16 petLv = GameData.Instance.getPetLv(pInfo.exp);
        // When the projected level passes the role level, the role level is shown instead, with
        // progress measured against that level's span.
        if (tmpLv > rLv)
        {
            this.afterlvLabel.text = rLv.ToString();
            this.expLabel.text = (tmpExp - listExp[rLv - 1]) + "/" + (listExp[rLv] - listExp[rLv - 1]);
            greenPic.fillAmount = (float)(tmpExp - listExp[rLv - 1]) / (listExp[rLv] - listExp[rLv - 1]);
        }
        else
        {
            this.afterlvLabel.text = tmpLv.ToString();
            this.expLabel.text = (tmpExp - listExp[tmpLv - 1]) + "/" + (listExp[tmpLv] - listExp[tmpLv - 1]);
            greenPic.fillAmount = (float)(tmpExp - listExp[tmpLv - 1]) / (listExp[tmpLv] - listExp[tmpLv - 1]);
        }

        nowlvLabel.text = petLv.ToString();
        //等级条
        if (tmpLv - petLv <= 0)
        {
            bluePic.fillAmount = 0f;
        }
        else
        {
            bluePic.fillAmount = 1;
        }
    }

    /// <summary>
    /// Destroys the widgets and resets the counters. ShowLvExpView(0) then redraws using only the
    /// pet's own exp.
    /// </summary>
    void Clear()
    {
        hasAddExp = 0;
        expToMax = 0;

        //destroy道具
        for (int i = 0; i < expItemList.Count; ++i)
        {
            Destroy(expItemList[i].gameObject);
        }
        expItemList.Clear();
        ShowLvExpView(0);

        expStDic.Clear();
    }

    bool haveAnyItems()
    {
        bool isHave = false;
        structDefine.itemInfo info;
        for (int i = 0; i < expItemIdList.Count; ++i)
        {
            // Returns true at the first listed type id with a nonzero count.
            info = GameData.Instance._roleInfo.getItemByTypeId(expItemIdList[i]);
            if (info.itemCount.count != 0)
            {
                return isHave = true;
            }
        }
        return isHave;
    }
}
