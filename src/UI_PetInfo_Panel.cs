/*
 * Shows a pet's details through the _baseUi lifecycle. Awake loads the background and mask and
 * finds the model parent and the skill grid, while initRes finds the skill template, close button
 * and character sprite and calls cb_finished only after both skill-item textures have loaded.
 * initData depends on the fields set in initRes: it spawns the pet model, fills the name, level,
 * growth and six attribute labels, and clones the skill template for each valid skill. onHide
 * destroys the spawned model and skill nodes so the next initData starts from an empty list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dataDefine;
using Common;
using structDefine;

/// <summary>
/// 宠物信息
/// </summary>
public class UI_PetInfo_Panel : _baseUi
{
    private Transform objParent;
    private Transform SkillItem;
    private Transform SkillList;
    private Transform Btn_Close;

    private UISprite CharacterSp;

    

    void Awake()
    {
        //背景
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/petInfo/cwxx_dd", null, (Texture t, object go) =>
        {
            transform.Find("BG").GetComponent<UITexture>().mainTexture = t;
        });

        //宠物父节点
        objParent = transform.Find("Pos");

        //遮罩层
        resLoad.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, (Texture t, object p) =>
        {
            transform.Find("Mask").GetComponent<UITexture>().mainTexture = t;
        });
        //单个技能父节点
        SkillList = transform.Find("SkillList/Grid");

        //设置字体
        setFont(transform);
    }
    /// <summary>
    /// Scans the cumulative experience table from the top and returns the index of the highest
    /// entry that exp reaches. Example: with thresholds [0, 100, 300] and exp 150, index 2 fails
    /// and index 1 matches, giving level 1. If exp is below every entry, or the table is empty, the
    /// result is 0.
    /// </summary>
    private short getPetLv(int exp)
    {
        short myLv = 0;
        List<int> petLvExpList = GameData.Instance._ldb.getPetExp();
        int petLvExpListLen = petLvExpList.Count;
        for (int i = petLvExpListLen - 1; i >= 0; i--)
        {
            if (exp >= petLvExpList[i])
            {
                myLv = (short)i;
                break;
            }
        }
        return myLv;
    }
    public override void initData(object data)
    {
        // Btn_Close is found in initRes, so initRes must run before this.
        UIEventListener.Get(Btn_Close).SetHande(Close);

        // data must be a petInfo; any other type makes the cast throw.
        petInfo pi = (petInfo)data;

        //加载宠物
        new createObject().createObj(pi.typeId, pi.id, x =>
        {
            x.parent.transform.parent = objParent;
            x.parent.transform.localPosition = Vector3.zero;
            x.parent.transform.localScale = new Vector3(100, 100, 100);
            x.parent.layer = LayerMask.NameToLayer("UI");
            x.sp.gameObject.layer = LayerMask.NameToLayer("UI");
            // One above the panel's sorting order, so the model draws over the panel.
            x.sp.SetSortOrder(base.gameObject.GetComponent<UIPanel>().sortingOrder + 1);
            //播放
            x.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string s) => { }, "idle"));
        });

        //宠物类型

        CharacterSp.spriteName = @"character" + ((byte)pi.character).ToString();

        //名字
        transform.Find("PetInfo/Name").GetComponent<UILabel>().text = GameData.Instance._ldb.getJobName(pi.typeId);
        //等级
        transform.Find("PetInfo/Lv").GetComponent<UILabel>().text = getPetLv(pi.exp).ToString();
        //成长值
        transform.Find("PetInfo/Grop").GetComponent<UILabel>().text = pi.grow.ToString("f2");
        //生命
        Dictionary<dataDefine.ATTR_TYPE, int> di = GameData.Instance._ldb.getPetAttr(pi.character, getPetLv(pi.exp), pi.star, pi.proficiency, pi.grow, pi.aptitude);
        // The indexer throws if getPetAttr returns no entry for an attribute.
        transform.Find("PetInfo/Life/Value").GetComponent<UILabel>().text = di[ATTR_TYPE.ATTR_MAXHP].ToString();
        //物理攻击
        transform.Find("PetInfo/PhyAtt/Value").GetComponent<UILabel>().text = di[ATTR_TYPE.ATTR_FIGHT_PHY_ATT].ToString();
        //物理防御
        transform.Find("PetInfo/PhyDef/Value").GetComponent<UILabel>().text = di[ATTR_TYPE.ATTR_FIGHT_PHY_DEF].ToString();
        //速度
        transform.Find("PetInfo/Speed/Value").GetComponent<UILabel>().text = di[ATTR_TYPE.ATTR_FIGHT_SPEED].ToString();
        //魔法攻击
        transform.Find("PetInfo/MagAtt/Value").GetComponent<UILabel>().text = di[ATTR_TYPE.ATTR_FIGHT_MAG_ATT].ToString();
        //魔法防御
        transform.Find("PetInfo/MagDef/Value").GetComponent<UILabel>().text = di[ATTR_TYPE.ATTR_FIGHT_MAG_DEF].ToString();
        
        // 0 and 65535 both mean no skill, and only the active skill shows the "Type" marker.
        if (pi.activeSkill != 0 && pi.activeSkill != 65535)
        {
            //技能
            GameObject usSkill = NGUITools.AddChild(SkillList.gameObject, SkillItem.gameObject);
            // The clone is passed through the loader and handed back as n, so each callback fills
            // its own node, which becomes active only once its icon arrives.
            resLoad.Instance.loadResAsync<Texture>("Icon/skill/" + pi.activeSkill, usSkill, (Texture t, object n) =>
            {
                GameObject node = (GameObject)n;
                node.GetComponent<UITexture>().mainTexture = t;
                node.transform.Find("Type").gameObject.SetActive(true);
                node.SetActive(true);
            });
            // The skill id rides along as the handler argument that ShowSkillInfo reads from
            // objs[0].
            UIEventListener.Get(usSkill).SetHande(ShowSkillInfo, pi.activeSkill);
        }
        foreach (ushort skillId in pi.dicSkill.Values)
        {
            if (skillId != 0 && skillId != 65535)
            {
                GameObject node = NGUITools.AddChild(SkillList.gameObject, SkillItem.gameObject);
                resLoad.Instance.loadResAsync<Texture>("Icon/skill/" + skillId, node, (Texture t, object n) =>
                {
                    GameObject _node = (GameObject)n;
                    _node.GetComponent<UITexture>().mainTexture = t;
                    _node.SetActive(true);
                });
                UIEventListener.Get(node).SetHande(ShowSkillInfo, skillId);
            }
        }
        //排列技能
        for (int i = 0; i < SkillList.childCount; i++)
        {
            // Lays the icons out 80 units apart, for example the third child at x = 160.
            SkillList.GetChild(i).localPosition = new Vector3(i * 80, 0, 0);
        }
    }

    public override void initRes(System.Action<UnityEngine.Object> cb_finished)
    {
        SkillItem = transform.Find("SkillItem");
        Btn_Close = transform.Find("Btn_Close");

        CharacterSp = transform.Find("PetInfo/Character").GetComponent<UISprite>();

        //关闭按钮
        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas a, object n) =>
        {
            Btn_Close.GetComponent<UISprite>().atlas = a;
            CharacterSp.atlas = a;
            Btn_Close.GetComponent<UISprite>().spriteName = @"close1";
            
        });
        

        //技能背景
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/petInfo/cwxx_jnd", null, (Texture t, object n) =>
        {
            SkillItem.Find("BG").GetComponent<UITexture>().mainTexture = t;
            // Nested so that cb_finished fires only after both skill-item textures are set.
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/petInfo/zhdong", null, (Texture t2, object n2) =>
            {
                SkillItem.Find("Type").GetComponent<UITexture>().mainTexture = t2;
                cb_finished(this);
            });
        });

    }

    public override void onHide()
    {
        // Destroys everything spawned under the model parent and the skill grid so reused panels
        // don't pile up nodes.
        for (int i = 0; i < objParent.childCount; i++)
        {
            Destroy(objParent.GetChild(i).gameObject);
        }
        for (int i = 0; i < SkillList.childCount; i++)
        {
            Destroy(SkillList.GetChild(i).gameObject);
        }
    }

    public override void onShow()
    {
    }
    public override void setSortOrder(int sortOrder)
    {
        transform.GetComponent<UIPanel>().sortingOrder = sortOrder;
        transform.GetComponent<UIPanel>().depth = sortOrder;
        UIPanel skillListPanel = transform.Find("SkillList").GetComponent<UIPanel>();
        skillListPanel.sortingOrder = sortOrder;
        // The skill list gets a depth one above the main panel so its icons draw over it.
        skillListPanel.depth = sortOrder + 1;
    }

    private void Close(GameObject go, params object[] objs)
    {
        Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_PETINFO);
    }
    private void ShowSkillInfo(GameObject go, params object[] objs)
    {
        ushort skillId = (ushort)objs[0];
        // Opens the skill popup and passes it the clicked skill id through initData.
        Common.Singleton<uiMgr>.Instance.showUi<UI_PopSkillInfo_Panel>(uiDefine.UI_TYPE.UI_POPSKILLINFO,ui=>{ui.initData(skillId);});
    }
}
