/*
 * Fills a result panel for a map gate from a SwepGateStruct and animates its experience bar.
 * initRes caches the slider in us, binds both buttons and loads the static art, so it must run
 * before initData, which reads us. initData stores the struct in sgt, writes the labels, loads the
 * icons and clones one reward cell per item. The button handlers call the struct's delegates, and
 * PlayExpAni runs on a repeating timer until the bar reaches the new ratio. onHide destroys the
 * cloned cells so the next initData starts from an empty list.
 */
using Common;
using structDefine;
using System;
using System.Collections.Generic;
using UnityEngine;


public class UI_SwepGate_Panel : _baseUi
{
    /// <summary>
    /// Input for initData. confirm and SwepAgain are called directly by the buttons, and rewards
    /// drives the cell loop, so none of them may be null.
    /// </summary>
    public struct SwepGateStruct
    {
       public structDefine.MAPID mapID;
       public uint headId;
       public int level;
       public int curExp;
       public int addExp;
       public int coins;
       public int diamond;
       public Action confirm;
       public Action SwepAgain;
       public List<itemCount> rewards;
    }
    private SwepGateStruct sgt;
    private UISlider us;


    public override void initData(object data)
    {
        // The cast throws if data is anything other than a SwepGateStruct.
        sgt = (SwepGateStruct)data;
        transform.Find("Title").GetComponent<UILabel>().text = 
        GameData.Instance._ldb.getChapterDes(sgt.mapID.chapter).name + "▪ " + sgt.mapID.gate;
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/head/fight_" + sgt.headId, null, (Texture t, object go)=> 
        {
            transform.Find("PlayerInfo/Head").GetComponent<UITexture>().mainTexture = t;
        });
        transform.Find("PlayerInfo/Lv").GetComponent<UILabel>().text = sgt.level.ToString();
        transform.Find("PlayerInfo/ExpLab").GetComponent<UILabel>().text = "经验+" + sgt.addExp;
        // Coins take precedence over diamond. If both are zero, the label keeps its previous text
        // and the icon is requested with id 0.
        int currencyID = 0;
        if (sgt.coins != 0)
        {
            currencyID = 11097;
            transform.Find("PlayerInfo/Coin/Lab").GetComponent<UILabel>().text = sgt.coins.ToString();
        }
        else if(sgt.diamond != 0)
        {
            currencyID = 11192;
            transform.Find("PlayerInfo/Coin/Lab").GetComponent<UILabel>().text = sgt.diamond.ToString();
        }
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + currencyID, null, (Texture t, object go) =>
        {
            transform.Find("PlayerInfo/Coin").GetComponent<UITexture>().mainTexture = t;
        });
        Transform _item = transform.Find("Item");
        Transform _itemList = transform.Find("ItemList");
        // Each reward clones the hidden-by-default Item template under ItemList, named Item0,
        // Item1 and so on, so the load callback can find it again by index.
        for (int i = 0; i < sgt.rewards.Count; i++)
        {
            GameObject go = NGUITools.AddChild(_itemList.gameObject, _item.gameObject);
            go.name = "Item" + i;
            // The loop index is passed as the load's user parameter and comes back as index, so
            // each texture lands on its own cell; the cell is activated only when its icon
            // arrives.
            Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + sgt.rewards[i].typeId, i, (Texture t, object index) =>
            {
                _itemList.Find("Item" + index).GetComponent<UITexture>().mainTexture = t;
                go.SetActive(true);
            });
            // itemInfOnPress later reads the type id back from this texture's name.
            UIEventListener.Get(go).onPress = itemInfOnPress;
        }
        // Reposition lays out the cells now, and repositionNow asks the grid to lay them out again
        // on its next update, which also covers cells that become active later.
        _itemList.GetComponent<UIGrid>().Reposition();
        _itemList.GetComponent<UIGrid>().repositionNow = true;
        // The bar starts at the old ratio. For example, curExp 30 and maxNum 100 give 0.3; with
        // addExp 20 the animation stops near 0.5.
        int maxNum = GameData.Instance.getLvUpNeedExp((short)sgt.level);
        us.value = (float)sgt.curExp / maxNum;
        if (sgt.addExp <= 0) return;
        // No animation runs when there is no gain or when the gain would pass the level cap; the
        // bar then stays at the old ratio.
        if (sgt.curExp + sgt.addExp > maxNum) return;
        // PlayExpAni starts after 0.3 s and ticks every 0.02 s, adding 0.01 per tick, so a 0.2
        // rise takes about 20 ticks.
        InvokeRepeating("PlayExpAni", 0.3f, 0.02f);
    }
    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        setFont(this.transform);
        us = this.transform.Find("PlayerInfo/Exp/fore").GetComponent<UISlider>();

        UIEventListener.Get(this.transform.Find("ConfirmButton")).SetHande(ConfirmOnClick);
        UIEventListener.Get(this.transform.Find("SwepAgainButton")).SetHande(SwepAgainClick);

        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/gateInfo/gqxx_ddi", null, (Texture t, object go) =>
        {
            transform.Find("BG").GetComponent<UITexture>().mainTexture = t;
        });
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/swepGate/sdd", null, (Texture t, object go) =>
        {
            transform.Find("BG2").GetComponent<UITexture>().mainTexture = t;
        });
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/swepGate/sdwc", null, (Texture t, object go) =>
        {
            transform.Find("BG3").GetComponent<UITexture>().mainTexture = t;
        });
        Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas a, object go) =>
        {
            UISprite us = transform.Find("ConfirmButton").GetComponent<UISprite>();
            us.atlas = a;
            us.spriteName = "button1";
        });

        // cb_finished fires only from this frame texture's callback, independent of the other
        // loads. Setting the frame on the Item template means every reward cell cloned from it
        // carries the same frame.
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang2", null,
        (Texture t, object go) =>
        {
            transform.Find("Item/Frame").GetComponent<UITexture>().mainTexture = t;
            cb_finished(this);
        });
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null,
        (Texture t, object go) =>
        {
            transform.Find("Mask").GetComponent<UITexture>().mainTexture = t;
        });
    }

    public override void onHide()
    {
        Transform _itemList = this.transform.Find("ItemList");

        // Destroy is deferred to the end of the frame, so childCount and GetChild stay stable
        // while this loop runs.
        for (int i =0; i < _itemList.childCount; i++)
        {
            Destroy(_itemList.GetChild(i).gameObject);
        }
    }
    public override void onShow()
    {
    }

    public override void setSortOrder(int sortOrder)
    {
        GetComponent<UIPanel>().sortingOrder = sortOrder;
        GetComponent<UIPanel>().depth = sortOrder;
    }

    private void ConfirmOnClick(GameObject go, params object[] _param)
    {
        // This invokes the delegate supplied by the caller of initData, which decides what
        // confirming does.
        sgt.confirm();
    }

    private void SwepAgainClick(GameObject go, params object[] _param)
    {
        sgt.SwepAgain();
    }

    private void itemInfOnPress(GameObject go, bool flag)
    {
        // The cell's texture was loaded from Icon/item/ plus the reward's typeId, so its name is
        // parsed back as that id. ushort.Parse throws if the name is not numeric.
        ushort typeid = ushort.Parse(go.GetComponent<UITexture>().mainTexture.name);
        if (flag)
        {
            // Pressing opens the small info popup, and releasing (flag false) closes it, so the
            // popup stays visible only while the item is held.
            Singleton<uiMgr>.Instance.showUi<UI_SmallPopInfo_Panel>(uiDefine.UI_TYPE.UI_SMALLPOPINFO, (_baseUi ui) =>
            {
                UI_SmallPopInfo_Panel.SmallPopInfoStruct sps = new UI_SmallPopInfo_Panel.SmallPopInfoStruct();
                sps.typeId = typeid;
                ui.initData(sps);
                Vector3 v = go.transform.position;
                // The popup is placed up and to the left of the pressed cell in world space.
                ui.transform.position = new Vector3(v.x - 0.52f, v.y + 0.45f, v.z);
            });
        }
        else
        {
            Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SMALLPOPINFO);
        }
    }

    private void PlayExpAni()
    {
        us.value += 0.01f;
        // The target is recomputed each tick from sgt, and the timer is cancelled once the bar
        // reaches or passes (curExp + addExp) / maxNum.
        if (us.value >= ((float)sgt.curExp+(float)sgt.addExp) / GameData.Instance.getLvUpNeedExp((short)sgt.level))
        {
            CancelInvoke("PlayExpAni");
        }
    }
}
