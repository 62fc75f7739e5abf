/*
 * Shows a first-purchase offer panel. Start fills its textures and atlas through asynchronous
 * loads and wires the buttons and the reward list. initData stores the caller's FIRSTCHARGE_DATA
 * callbacks and, once per panel, loads a looping spine effect and attaches it to the first reward
 * slot. The close and charge buttons only forward to those callbacks, so the caller decides what
 * either click does. Holding a reward icon shows a small item info popup; the first list entry
 * instead opens a pet info panel filled with fixed values.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_FirstCharge_Panel : _baseUi
{
    /// <summary>
    /// Callbacks supplied through initData; either may be null, and then the matching button does
    /// nothing.
    /// </summary>
    public struct FIRSTCHARGE_DATA
    {
        public Action charge;
        public Action close;
    }
    public UIPanel mainPanel;
    public UITexture bg;
    public UITexture mask;
    public Transform btnClose;
    public Transform btnCharge;
    public UITexture pet;
    public UITexture reward_1;
    public UITexture reward_2;
    public UITexture reward_3;

    /// <summary>
    /// Spine effect instance parented under reward_1; it is kept so that repeated initData calls do
    /// not load a second one.
    /// </summary>
    GameObject Eff;
    FIRSTCHARGE_DATA data;

    void Start()
    {
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/firstcharge/sc_di", null, (Texture t, object n) =>
        {
            bg.mainTexture = t;
        });
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, (Texture t, object n) =>
        {
            mask.mainTexture = t;
        });
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/firstcharge/sc_cw", null, (Texture t, object n) =>
        {
            pet.mainTexture = t;
        });
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang1", null, (Texture t, object n) =>
        {
            reward_2.mainTexture = t;
            reward_3.mainTexture = t;
        });
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/cwk", null, (Texture t, object n) =>
        {
            reward_1.mainTexture = t;
        });
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/head/fight_20181", null, (Texture t, object n) =>
        {
            // MakePixelPerfect resizes each icon widget to the size of its loaded texture, so it
            // has to run after the texture is assigned.
            reward_1.transform.Find("icon").GetComponent<UITexture>().mainTexture = t;
            reward_1.transform.Find("icon").GetComponent<UITexture>().MakePixelPerfect();
        });
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/11659", null, (Texture t, object n) =>
        {
            reward_2.transform.Find("icon").GetComponent<UITexture>().mainTexture = t;
            reward_2.transform.Find("icon").GetComponent<UITexture>().MakePixelPerfect();
        });
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/11192", null, (Texture t, object n) =>
        {
            reward_3.transform.Find("icon").GetComponent<UITexture>().mainTexture = t;
            reward_3.transform.Find("icon").GetComponent<UITexture>().MakePixelPerfect();
        });

        Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas _atlas, object p) =>
        {
            btnClose.GetComponent<UISprite>().atlas = _atlas;
        });
        UIEventListener.Get(btnClose).SetHande(closeClick);
        UIEventListener.Get(btnCharge).SetHande(chargeClick);

        // Starts at 1 because child 0 gets a click handler below instead of the press popup; every
        // other child's icon shows item info while held.
        for (int i = 1; i < transform.Find("list").childCount; i++)
        {
            UIEventListener.Get(transform.Find("list").GetChild(i).Find("icon")).onPress = itemInfOnPress;
        }
        UIEventListener.Get(transform.Find("list").GetChild(0).Find("icon")).SetHande(xiaotianClick);
        setFont(transform);
    }

    public override void initData(object _data)
    {
        // The cast throws if the caller passes anything other than FIRSTCHARGE_DATA.
        data = (FIRSTCHARGE_DATA)_data;
        if (Eff == null)
        {
            Singleton<resLoad>.Instance.loadRes("Prefab/ui/SignIn/sign", (UnityEngine.Object s) =>
            {
                if (s != null)
                {
                    Eff = UnityEngine.Object.Instantiate(s) as GameObject;
                    SpinePlugin spine = Eff.GetComponent<SpinePlugin>();
                    if (spine != null)
                    {
                        // Layer 5 is Unity's UI layer; a sort order one above this panel's
                        // sortingOrder draws the effect over the panel.
                        spine.transform.SetParent(reward_1.transform);
                        spine.gameObject.layer = 5;
                        spine.transform.localPosition = new Vector3(-1, 1, 0);
                        spine.transform.localScale = Vector3.one * 100;
                        spine.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string name) => { }, "anim_6"));
                        spine.SetSortOrder(transform.GetComponent<UIPanel>().sortingOrder + 1);
                    }
                    else
                    {
                        // Without a SpinePlugin the instance is destroyed rather than left in the
                        // scene.
                        UnityEngine.Object.Destroy(Eff);
                    }
                }
            });
        }
    }

    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        // There is nothing to preload here, because Start requests its own textures, so the panel
        // reports ready at once.
        cb_finished(this);
    }

    void closeClick(GameObject go, params object[] _params)
    {
        if(data.close != null)
        {
            data.close();
        }
    }

    void chargeClick(GameObject go, params object[] _params)
    {
        if(data.charge != null)
        {
            data.charge();
        }
    }


    public override void onHide()
    {

    }

    public override void onShow()
    {

    }

    public override void setSortOrder(int sortOrder)
    {
        // Depth sits one above sortingOrder; for example, sortOrder 10 gives sortingOrder 10 and
        // depth 11.
        mainPanel.depth = sortOrder + 1;
        mainPanel.sortingOrder = sortOrder;
    }


    void itemInfOnPress(GameObject go, bool flag)
    {
        // The icon's texture name is taken as the numeric item type id, and UInt16.Parse throws if
        // the name is not a number from 0 to 65535. The id is read on both press and release but
        // is only used on press.
        UInt16 typeid = UInt16.Parse(go.GetComponent<UITexture>().mainTexture.name);
        if(flag)
        {
            // The popup is placed at the icon's world position, shifted 0.5 left and 0.27 up;
            // releasing the press closes it.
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


    void xiaotianClick(GameObject go, params object[] objs)
    {
        Singleton<uiMgr>.Instance.showUi<UI_PetInfo_Panel>(uiDefine.UI_TYPE.UI_PETINFO, ui =>
        {
            // Builds a fixed pet record for the preview rather than reading an owned pet. Skill
            // slots 1 to 8 are all present, and slots 4 to 8 are set to 0.
            structDefine.petInfo t_d = new structDefine.petInfo();
            t_d.typeId = 20181;
            t_d.useLv = 10;
            t_d.activeSkill = 11503;
            t_d.dicSkill = new Dictionary<byte, ushort>();
            t_d.dicSkill.Add(1, 11532);
            t_d.dicSkill.Add(2, 11533);
            t_d.dicSkill.Add(3, 11598);
            t_d.dicSkill.Add(4, 0);
            t_d.dicSkill.Add(5, 0);
            t_d.dicSkill.Add(6, 0);
            t_d.dicSkill.Add(7, 0);
            t_d.dicSkill.Add(8, 0);
            t_d.character = dataDefine.PETCHARACTER.CHARACTER_FEROCIOUS;
            // Experience comes from GameData's getPetNextLvNeedExp for the argument 60 rather than
            // from a literal.
            t_d.exp = Singleton<GameData>.Instance.getPetNextLvNeedExp(60);
            t_d.proficiency = 500;
            t_d.grow = 1.08f;
            ui.initData(t_d);
        });
    }

}
