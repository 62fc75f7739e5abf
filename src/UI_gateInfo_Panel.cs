/*
 * Shows the details of one map gate before a fight. initRes must run first, because it loads the
 * reward frame and monster frame textures that the icon callbacks in initData assign. initData
 * looks up the gate in its chapter's config. It clones one monster icon per monster type into a
 * vertical list and one item per reward into a horizontal list, fills in coin, experience and
 * fatigue cost, and binds the backdrop and fight button to the caller's callbacks. Holding a
 * monster or item shows an info popup. onHide destroys all clones so that the next initData starts
 * from empty lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;

public class UI_gateInfo_Panel : _baseUi
{
    public UIPanel mainPanel;
    public UIPanel childPanel;
    public UITexture mask;
    public UITexture bg;
    public UITexture bg1;
    public UITexture monIcon;
    public UITexture monsList;
    public UILabel gateName;
    public Transform bossFlag;
    public Transform coin;
    public Transform exp;
    public Transform list;
    public Transform item;
    public Transform cost;
    public Transform btn_fight;


    /// <summary>
    /// Item frame and monster frame textures, filled by initRes and reused for every cloned icon.
    /// </summary>
    Texture t_k;
    Texture m_k;
    /// <summary>
    /// Cloned reward items and monster icons. Their counts also set each next clone's position, so
    /// onHide must empty them.
    /// </summary>
    List<GameObject> lsObjs = new List<GameObject>();
    List<GameObject> lsMons = new List<GameObject>();
    GATEINFO_DATA data;

    public struct GATEINFO_DATA
    {
        public structDefine.MAPID mapid;
        public Action cb;
        public Action close;
    }


    void Awake()
    {
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, (Texture x, object i) =>
        {
            mask.mainTexture = x;
        });
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/gateInfo/ejjmdi", null, (Texture x, object i) =>
        {
            bg.mainTexture = x;
        });
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/gateInfo/gqxq_jl", null, (Texture x, object i) =>
        {
            bg1.mainTexture = x;
        });
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/gateInfo/gqxq_gwd", null, (Texture x, object i) =>
        {
            monsList.mainTexture = x;
        });
        Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas t, object p) =>
        {
            coin.GetComponent<UISprite>().atlas = t;
            exp.GetComponent<UISprite>().atlas = t;
            cost.GetComponent<UISprite>().atlas = t;
        });
        setFont(transform);
    }
    public override void initData(object _data)
    {
        data = (GATEINFO_DATA)_data;
        Dictionary<string, ldbDefine.CHAPACTER_INFO.gateInfo> _chapInfo = Singleton<GameData>.Instance._ldb.getChapterConfigInfo(data.mapid.chapter);
        // The chapter config is keyed by the gate number as a string, and a gate that is absent
        // from it makes the indexer throw KeyNotFoundException.
        ldbDefine.CHAPACTER_INFO.gateInfo gateInfo = _chapInfo[data.mapid.gate.ToString()];

        for (int i = 0; i < gateInfo.monTypes.Count; i++)
        {
            GameObject go = UnityEngine.Object.Instantiate(monIcon.gameObject);
            go.transform.SetParent(monsList.transform);
            // Named by monster type so that monsterOnPress can parse the id back from the name.
            go.name = gateInfo.monTypes[i].ToString();
            // The clone is passed as the load's user object, so the callback textures the right
            // clone even after the loop has moved on.
            Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/head/fight_"+ gateInfo.monTypes[i], go, (Texture x, object _go) =>
            {
                GameObject _p = (GameObject)_go;
                _p.GetComponent<UITexture>().mainTexture = x;
                _p.transform.Find("bg").GetComponent<UITexture>().mainTexture = m_k;
            });
            // A vertical column stepping 105 down: the first icon sits at y 115, the second at 10,
            // the third at -95.
            go.transform.localPosition = new Vector3(-5, 115 - lsMons.Count * 105, 0);
            go.transform.localScale = Vector3.one;
            UIEventListener.Get(go).onPress = monsterOnPress;
            go.SetActive(true);
            lsMons.Add(go);
        }
        gateName.text = Singleton<GameData>.Instance._ldb.getChapterDes(data.mapid.chapter).name + "▪ " + data.mapid.gate;
        // A flag of 1 selects the single-player coin and experience; any other value shows the
        // team amounts.
        coin.Find("val").GetComponent<UILabel>().text = data.mapid.flag == 1 ? gateInfo.gateReward.coin.ToString() : gateInfo.gateReward.teamCoin.ToString();
        exp.Find("val").GetComponent<UILabel>().text = data.mapid.flag == 1 ? gateInfo.gateReward.exp.ToString() : gateInfo.gateReward.teamExp.ToString();
        for (int i = 0; i < gateInfo.gateReward.lsSingleReward.Count; i++)
        {
            GameObject go = UnityEngine.Object.Instantiate(item.gameObject);
            go.transform.SetParent(list);
            Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + gateInfo.gateReward.lsSingleReward[i], go, (Texture x, object _go) =>
            {
                GameObject _p = (GameObject)_go;
                _p.GetComponent<UITexture>().mainTexture = t_k;
                _p.transform.Find("icon").GetComponent<UITexture>().mainTexture = x;
            });
            // A horizontal row stepping 90: x is -170, -80 and 10 for the first three items.
            go.transform.localPosition = new Vector3(-170 + lsObjs.Count * 90, 0, 0);
            go.transform.localScale = Vector3.one;
            UIEventListener.Get(go).onPress = itemInfOnPress;
            go.SetActive(true);
            lsObjs.Add(go);
        }
        // Gates up to 5 cost normal fatigue, gate 6 costs small-boss fatigue and gate 7 costs boss
        // fatigue, and both 6 and 7 show the boss flag. Above 7 the cost label keeps its earlier
        // text.
        if(data.mapid.gate<=5)
        {
            cost.Find("val").GetComponent<UILabel>().text = "x " + Singleton<GameData>.Instance._ldb.getConfigInfo().gateNeedFatigue;
        }
        else if (data.mapid.gate == 6)
        {
            bossFlag.gameObject.SetActive(true);
            cost.Find("val").GetComponent<UILabel>().text = "x " + Singleton<GameData>.Instance._ldb.getConfigInfo().smallBossNeedFatigue;
        }
        else if (data.mapid.gate == 7)
        {
            bossFlag.gameObject.SetActive(true);
            cost.Find("val").GetComponent<UILabel>().text = "x " + Singleton<GameData>.Instance._ldb.getConfigInfo().bossNeedFatigue;
        }

        // Resets the scroll view after the items are added, so the list starts from its first
        // entry.
        list.GetComponent<UIScrollView>().ResetPosition();

        UIEventListener.Get(mask.transform).SetHande(closeOnClick);
        UIEventListener.Get(btn_fight.transform).SetHande(fightOnClick);
    }

    void fightOnClick(GameObject go, params object[] _params)
    {
        if (data.cb != null)
        {
            data.cb();
        }
    }


    void closeOnClick(GameObject go, params object[] _params)
    {
        if (data.close != null)
        {
            data.close();
        }
    }

    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        // Chained so that both textures are loaded before cb_finished, since the icon callbacks in
        // initData rely on them.
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang2", null, (Texture x, object i) =>
        {
            t_k = x;
            Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/cwk", null, (Texture m, object _m) =>
            {
                m_k = m;
                cb_finished(this);
            });
        });
    }

    public override void onHide()
    {
        foreach (GameObject item in lsObjs)
        {
            UnityEngine.Object.Destroy(item);
        }
        lsObjs.Clear();
        foreach (GameObject item in lsMons)
        {
            UnityEngine.Object.Destroy(item);
        }
        lsMons.Clear();

        // Hidden again here because initData only ever turns it on.
        bossFlag.gameObject.SetActive(false);
    }

    public override void onShow()
    {

    }

    public override void setSortOrder(int sortOrder)
    {
        // Example with sortOrder 10: the main panel gets 10 (depth 11) and the child panel 11
        // (depth 12).
        mainPanel.depth = sortOrder + 1;
        mainPanel.sortingOrder = sortOrder;
        childPanel.depth = sortOrder + 2;
        childPanel.sortingOrder = sortOrder + 1;
    }

    void itemInfOnPress(GameObject go, bool flag)
    {
        // Reads the loaded item texture's name from the icon child as the item type id;
        // UInt16.Parse throws if it is not a number from 0 to 65535.
        UInt16 typeid = UInt16.Parse(go.transform.Find("icon").GetComponent<UITexture>().mainTexture.name);
        if (flag)
        {
            // Shown while pressed, at the item's world position shifted 0.5 left and 0.27 up;
            // releasing closes it.
            Singleton<uiMgr>.Instance.showUi<UI_SmallPopInfo_Panel>(uiDefine.UI_TYPE.UI_SMALLPOPINFO, ui =>
            {
                UI_SmallPopInfo_Panel.SmallPopInfoStruct tempdata;
                tempdata = new UI_SmallPopInfo_Panel.SmallPopInfoStruct();
                tempdata.typeId = typeid;
                ui.initData(tempdata);
                Vector3 _tempV = go.transform.position;
                ui.transform.position = new Vector3(_tempV.x - 0.5f, _tempV.y + 0.27f, _tempV.z);
            });
        }
        else
        {
            Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SMALLPOPINFO);
        }

    }

    void monsterOnPress(GameObject go, bool flag)
    {
        // The id comes from the clone name set in initData. A press opens the monster panel beside
        // the icon, and a release closes it.
        UInt16 typeid = UInt16.Parse(go.name);
        if (flag)
        {
            Singleton<uiMgr>.Instance.showUi<UI_MonsterInfo_Panel>(uiDefine.UI_TYPE.UI_MONSTERINFO, ui =>
            {
                UI_MonsterInfo_Panel.MONSTERINFO_DATA tempdata;
                tempdata = new UI_MonsterInfo_Panel.MONSTERINFO_DATA();
                tempdata.typeId = typeid;
                ui.initData(tempdata);
                Vector3 _tempV = go.transform.position;
                ui.transform.position = new Vector3(_tempV.x - 0.5f, _tempV.y + 0.27f, _tempV.z);
            });
        }
        else
        {
            Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_MONSTERINFO);
        }
    }

}
