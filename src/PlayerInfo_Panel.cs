/*
 * Fills the role attribute page with base stats, derived combat values, equipment bonuses and
 * attribute tips. Awake caches every value label and wires the press and click handlers.
 * getRoleInfo then binds a UI_RoleInfo_Panel and redraws through getRoleBaseInfo and setExInfo.
 * getRoleBaseInfo draws values from a given role record and colours any that differ from the bound
 * panel's role. The adjust button opens and closes the adjustment panel, using its own sprite name
 * as the state, and closing recomputes free points through Refresh.
 */
using UnityEngine;
using structDefine;
using Common;

public class PlayerInfo_Panel : MonoBehaviour
{
    Transform baseInfo;
    /// <summary>
    /// Pop-up shown while a base attribute row is pressed; its text and position are set per row.
    /// </summary>
    Transform Tips;
    UILabel attrPoint;//可分配点
    UILabel vit;
    UILabel str;//力量
    UILabel agi;//敏捷
    UILabel mag;//魔力
    UILabel luck;//幸运
    UILabel feat;//技能
    UILabel hpMax;//最大生命
    UILabel phyHarm;//物理伤害
    UILabel phyDef;//物理防御
    UILabel magHarm;//魔法伤害
    UILabel magDef;//魔法防御
    UILabel speed;//速度
    UILabel exact;//命中
    UILabel dodge;//闪避
    UILabel baojilv;//暴击率
    UILabel critHarm;//暴击伤害
    /// <summary>
    /// Replaced whenever getRoleInfo binds a panel; getRoleBaseInfo compares against this panel's
    /// role, and setExInfo reads its equipment totals.
    /// </summary>
    UI_RoleInfo_Panel urp=new UI_RoleInfo_Panel();
    private void Awake()
    {
        attrPoint = transform.Find("BaseInfo/Point/Value").GetComponent<UILabel>();
        vit = transform.Find("BaseInfo/Physique/Value").GetComponent<UILabel>();
        str = transform.Find("BaseInfo/Power/Value").GetComponent<UILabel>();
        agi = transform.Find("BaseInfo/Agility/Value").GetComponent<UILabel>();
        mag = transform.Find("BaseInfo/Wisdom/Value").GetComponent<UILabel>();
        luck = transform.Find("BaseInfo/Luck/Value").GetComponent<UILabel>();
        feat = transform.Find("BaseInfo/Skill/Value").GetComponent<UILabel>();
        hpMax = transform.Find("AttributeInfo/HP/Value").GetComponent<UILabel>();
        phyHarm = transform.Find("AttributeInfo/PhysicalAttack/Value").GetComponent<UILabel>();
        phyDef = transform.Find("AttributeInfo/PhysicalDEF/Value").GetComponent<UILabel>();
        magHarm = transform.Find("AttributeInfo/SpellAttack/Value").GetComponent<UILabel>();
        magDef = transform.Find("AttributeInfo/SpellDEF/Value").GetComponent<UILabel>();
        speed = transform.Find("AttributeInfo/Speed/Value").GetComponent<UILabel>();
        exact = transform.Find("AttributeInfo/HitPointRegen/Value").GetComponent<UILabel>();
        dodge = transform.Find("AttributeInfo/Dodge/Value").GetComponent<UILabel>();
        baojilv = transform.Find("AttributeInfo/CritRate/Value").GetComponent<UILabel>();
        critHarm = transform.Find("AttributeInfo/CritNum/Value").GetComponent<UILabel>();
        baseInfo = transform.Find("BaseInfo");
        Tips = transform.Find("TipsPanel/Tips");
        // Every child of BaseInfo gets the press handler, including rows with no tip text; the
        // handler hides the tip for those.
        for (int i = 0; i < baseInfo.childCount; i++)
            UIEventListener.Get(baseInfo.GetChild(i)).onPress = baseInfoOnPress;
        // The adjust button also gets a click handler and is registered with the guide manager
        // under the key shown.
        UIEventListener.Get(transform.Find("BaseInfo/AdjustBtn")).SetHande(AdJustOnClick);
        BtnGuideRegisterMgr.Instance.Register(transform.Find("BaseInfo/AdjustBtn").gameObject, "10113,1");
    }
    /// <summary>
    /// Returns 0 when the attribute key is absent, so a missing attribute displays as 0 and
    /// compares equal to another missing one.
    /// </summary>
    public int GetBaseInfo(getRoleInfo roleInfo, dataDefine.ATTR_TYPE _type)
    {
        int val = 0;
        if (roleInfo.pAttr.dAttr.ContainsKey(_type))
        {
            val = roleInfo.pAttr.dAttr[_type];
        }

        return val;
    }
    public void getRoleInfo(UI_RoleInfo_Panel _urp, bool flag)
    {
        // With flag false the call binds only when urp is null, so an already bound panel is kept
        // and nothing is redrawn; Refresh passes true to force a rebind and redraw.
        if (!flag)
            if (urp != null)
                return;
        urp = _urp;
        getRoleBaseInfo(urp.dr.roleInfo);
        setExInfo();
    }
    /// <summary>
    /// 获取基础属性
    /// </summary>
    /// <param name="roleInfo"></param>
    public void getRoleBaseInfo(getRoleInfo roleInfo)
    {

        // A null guild name shows the not-joined text instead.
        if (roleInfo.guildName != null)
        {
            transform.Find("BaseInfo/GuildName/Value").GetComponent<UILabel>().text = roleInfo.guildName;
        }
        else
        {
            transform.Find("BaseInfo/GuildName/Value").GetComponent<UILabel>().text = "未加入";
        }
        attrPoint.text = roleInfo.attrPoint.ToString();
        // Each value gets an NGUI colour tag: green when the given record differs from the bound
        // panel's role, white when they are equal. Passing the bound role itself therefore draws
        // every value in white, while a different record highlights each stat that differs.
        vit.text = (roleInfo.vit - urp.dr.roleInfo.vit != 0 ? "[00FF02FF]" : "[ffffff]") + (int)roleInfo.vit;
        str.text = (roleInfo.str - urp.dr.roleInfo.str != 0 ? "[00FF02FF]" : "[ffffff]") + (int)roleInfo.str;
        agi.text = (roleInfo.agi - urp.dr.roleInfo.agi != 0 ? "[00FF02FF]" : "[ffffff]") + (int)roleInfo.agi;
        mag.text = (roleInfo.mag - urp.dr.roleInfo.mag != 0 ? "[00FF02FF]" : "[ffffff]") + (int)roleInfo.mag;
        luck.text = (roleInfo.lucky - urp.dr.roleInfo.lucky != 0 ? "[00FF02FF]" : "[ffffff]") + (int)roleInfo.lucky;
        feat.text = (roleInfo.feat - urp.dr.roleInfo.feat != 0 ? "[00FF02FF]" : "[ffffff]") + (int)roleInfo.feat;
        // Derived values go through GetBaseInfo; for example, HpMax 1200 in the given record
        // against 1000 in the bound role shows a green 1200.
        hpMax.text = (GetBaseInfo(roleInfo, dataDefine.ATTR_TYPE.HpMax) - GetBaseInfo(urp.dr.roleInfo, dataDefine.ATTR_TYPE.HpMax) != 0 ? "[00FF02FF]" : "[ffffff]") + GetBaseInfo(roleInfo, dataDefine.ATTR_TYPE.HpMax);
        phyHarm.text = (GetBaseInfo(roleInfo, dataDefine.ATTR_TYPE.PhyHarm) - GetBaseInfo(urp.dr.roleInfo, dataDefine.ATTR_TYPE.PhyHarm) != 0 ? "[00FF02FF]" : "[ffffff]") + GetBaseInfo(roleInfo, dataDefine.ATTR_TYPE.PhyHarm).ToString();
        phyDef.text = (GetBaseInfo(roleInfo, dataDefine.ATTR_TYPE.PhyDef) - GetBaseInfo(urp.dr.roleInfo, dataDefine.ATTR_TYPE.PhyDef) != 0 ? "[00FF02FF]" : "[ffffff]") + GetBaseInfo(roleInfo, dataDefine.ATTR_TYPE.PhyDef).ToString();
        magHarm.text = (GetBaseInfo(roleInfo, dataDefine.ATTR_TYPE.MagHarm) - GetBaseInfo(urp.dr.roleInfo, dataDefine.ATTR_TYPE.MagHarm) != 0 ? "[00FF02FF]" : "[ffffff]") + GetBaseInfo(roleInfo, dataDefine.ATTR_TYPE.MagHarm).ToString();
        magDef.text = (GetBaseInfo(roleInfo, dataDefine.ATTR_TYPE.MagDef) - GetBaseInfo(urp.dr.roleInfo, dataDefine.ATTR_TYPE.MagDef) != 0 ? "[00FF02FF]" : "[ffffff]") + GetBaseInfo(roleInfo, dataDefine.ATTR_TYPE.MagDef).ToString();
        speed.text = (GetBaseInfo(roleInfo, dataDefine.ATTR_TYPE.Speed) - GetBaseInfo(urp.dr.roleInfo, dataDefine.ATTR_TYPE.Speed) != 0 ? "[00FF02FF]" : "[ffffff]") + GetBaseInfo(roleInfo, dataDefine.ATTR_TYPE.Speed).ToString();
        exact.text = (GetBaseInfo(roleInfo, dataDefine.ATTR_TYPE.Exact) - GetBaseInfo(urp.dr.roleInfo, dataDefine.ATTR_TYPE.Exact) != 0 ? "[00FF02FF]" : "[ffffff]") + GetBaseInfo(roleInfo, dataDefine.ATTR_TYPE.Exact).ToString();
        dodge.text = (GetBaseInfo(roleInfo, dataDefine.ATTR_TYPE.Dodge) - GetBaseInfo(urp.dr.roleInfo, dataDefine.ATTR_TYPE.Dodge) != 0 ? "[00FF02FF]" : "[ffffff]") + GetBaseInfo(roleInfo, dataDefine.ATTR_TYPE.Dodge).ToString();
        // getBaojiValue converts both crit values using the bound role's level, the colour
        // compares the converted results, and the shown value gets a percent sign.
        baojilv.text = (Singleton<GameData>.Instance.getBaojiValue(GetBaseInfo(roleInfo, dataDefine.ATTR_TYPE.Crit),urp.dr.roleInfo.lv) - Singleton<GameData>.Instance.getBaojiValue(GetBaseInfo(urp.dr.roleInfo, dataDefine.ATTR_TYPE.Crit),urp.dr.roleInfo.lv) != 0 ? "[00FF02FF]" : "[ffffff]") + Singleton<GameData>.Instance.getBaojiValue(GetBaseInfo(roleInfo, dataDefine.ATTR_TYPE.Crit),urp.dr.roleInfo.lv) + "%";
        critHarm.text = (GetBaseInfo(roleInfo, dataDefine.ATTR_TYPE.CritHarm) - GetBaseInfo(urp.dr.roleInfo, dataDefine.ATTR_TYPE.CritHarm) != 0 ? "[00FF02FF]" : "[ffffff]") + GetBaseInfo(roleInfo, dataDefine.ATTR_TYPE.CritHarm).ToString();
    }
    void setExInfo()
    {
        // All six plus labels are hidden first; each is shown again only when the equipment total
        // for its attribute is nonzero.
        transform.Find("BaseInfo/Physique/Plus").gameObject.SetActive(false);
        transform.Find("BaseInfo/Power/Plus").gameObject.SetActive(false);
        transform.Find("BaseInfo/Agility/Plus").gameObject.SetActive(false);
        transform.Find("BaseInfo/Wisdom/Plus").gameObject.SetActive(false);
        transform.Find("BaseInfo/Skill/Plus").gameObject.SetActive(false);
        transform.Find("BaseInfo/Luck/Plus").gameObject.SetActive(false);
        tagOneAttr totalAttr = new tagOneAttr();
        urp.dr.roleInfo.pAttr.getEquipOneAttr(ref totalAttr);///额外属性（装备总和）
        // For example, an equipment vitality total of 5 shows " +5" after the value, while zero
        // leaves the label hidden.
        if (totalAttr.vit != 0)
        {
            transform.Find("BaseInfo/Physique/Plus").gameObject.SetActive(true);
            transform.Find("BaseInfo/Physique/Plus").GetComponent<UILabel>().text = " +" + totalAttr.vit.ToString();
        }
        else
        {
            transform.Find("BaseInfo/Physique/Plus").gameObject.SetActive(false);
        }
        if (totalAttr.str != 0)
        {
            transform.Find("BaseInfo/Power/Plus").gameObject.SetActive(true);
            transform.Find("BaseInfo/Power/Plus").GetComponent<UILabel>().text = " +" + totalAttr.str.ToString();
        }
        else
        {
            transform.Find("BaseInfo/Power/Plus").gameObject.SetActive(false);
        }
        if (totalAttr.agi != 0)
        {
            transform.Find("BaseInfo/Agility/Plus").gameObject.SetActive(true);
            transform.Find("BaseInfo/Agility/Plus").GetComponent<UILabel>().text = " +" + totalAttr.agi.ToString();
        }
        else
        {
            transform.Find("BaseInfo/Agility/Plus").gameObject.SetActive(false);
        }
        if (totalAttr.mag != 0)
        {
            transform.Find("BaseInfo/Wisdom/Plus").gameObject.SetActive(true);
            transform.Find("BaseInfo/Wisdom/Plus").GetComponent<UILabel>().text = " +" + totalAttr.mag.ToString();
        }
        else
        {
            transform.Find("BaseInfo/Wisdom/Plus").gameObject.SetActive(false);
        }
        if (totalAttr.feat != 0)
        {
            transform.Find("BaseInfo/Skill/Plus").gameObject.SetActive(true);
            transform.Find("BaseInfo/Skill/Plus").GetComponent<UILabel>().text = " +" + totalAttr.feat.ToString();
        }
        else
        {
            transform.Find("BaseInfo/Skill/Plus").gameObject.SetActive(false);
        }
        if (totalAttr.lucky != 0)
        {
            transform.Find("BaseInfo/Luck/Plus").gameObject.SetActive(true);
            transform.Find("BaseInfo/Luck/Plus").GetComponent<UILabel>().text = " +" + totalAttr.lucky.ToString();
        }
        else
        {
            transform.Find("BaseInfo/Luck/Plus").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Free points are the level minus the six base attributes, cast to short; for example, level
    /// 20 with attributes summing to 15 leaves 5. The parameter shadows the field, and getRoleInfo
    /// with flag true then binds it and redraws.
    /// </summary>
    public void Refresh(UI_RoleInfo_Panel urp)
    {
        urp.dr.roleInfo.attrPoint = (short)(urp.dr.roleInfo.lv - (urp.dr.roleInfo.agi + urp.dr.roleInfo.feat+
            urp.dr.roleInfo.lucky + urp.dr.roleInfo.mag + urp.dr.roleInfo.str + urp.dr.roleInfo.vit));
        this.getRoleInfo(urp, true);
    }

    /// <summary>
    /// 点击基础属性显示tips
    /// </summary>
    /// <param name="go"></param>
    /// <param name="flag"></param>
    private void baseInfoOnPress(GameObject go, bool flag)
    {
        // NGUI passes true on press and false on release, so the tip shows only while the row is
        // held.
        if (flag)
        {
            Tips.gameObject.SetActive(true);
            switch (go.name)
            {
                // Rows sit in two columns, so the tip's x is -337 or -179, and y steps down by 36
                // from one row to the next.
                case "Power":
                    Tips.Find("Lab").GetComponent<UILabel>().text = "提升主角物理攻击、物理防御";
                    Tips.localPosition = new Vector3(-337, 140, 0);
                    break;
                case "Wisdom":
                    Tips.Find("Lab").GetComponent<UILabel>().text = "提升主角法术攻击、法术防御";
                    Tips.localPosition = new Vector3(-179, 140, 0);
                    break;

                case "Physique":
                    Tips.Find("Lab").GetComponent<UILabel>().text = "提升主角物理防御";
                    Tips.localPosition = new Vector3(-337, 104, 0);
                    break;
                case "Agility":
                    Tips.Find("Lab").GetComponent<UILabel>().text = "提升主角物理攻击、物理防御、速度";
                    Tips.localPosition = new Vector3(-179, 104, 0);
                    break;
                case "Skill":
                    Tips.Find("Lab").GetComponent<UILabel>().text = "提升主角法术防御、暴击伤害、暴击率";
                    Tips.localPosition = new Vector3(-337, 68, 0);
                    break;
                case "Luck":
                    Tips.Find("Lab").GetComponent<UILabel>().text = "提升主角法术防御、暴击伤害、暴击率";
                    Tips.localPosition = new Vector3(-179, 68, 0);
                    break;
                // Rows without a case, such as the guild name, point and adjust button children,
                // hide the tip.
                default:
                    Tips.gameObject.SetActive(false);
                    break;
            }
        }
        else
        {
            Tips.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 点击调整按钮
    /// </summary>
    /// <param name="go"></param>
    /// <param name="_params"></param>
    private void AdJustOnClick(GameObject go, params object[] _params)
    {
        // The sprite name is the only record of state: js_ss1 means the adjustment panel is open
        // and js_ss2 that it is closed. Any other name makes the click do nothing.
        UISprite US = go.transform.GetComponent<UISprite>();

        if (US.spriteName == "js_ss1")
        {
            // Closing recomputes free points and redraws before the sprite flips back.
            urp.OpenAdjustPanel(false);//recover
            Refresh(urp);
            US.spriteName = "js_ss2";
        }
        else if (US.spriteName == "js_ss2")
        {
            urp.OpenAdjustPanel(true);//Adjust
            // The adjustment panel is given the bound panel each time it opens.
            urp.Adjust.GetComponent<Adjust_Panel>().Init(urp);//-回调
            US.spriteName = "js_ss1";
        }
    }

    /// <summary>
    /// Forcing js_ss1 before the simulated click makes the close branch run whatever the current
    /// state, so the adjustment panel closes and the values refresh.
    /// </summary>
    public void Close()
    {
        UISprite US = transform.Find("BaseInfo/AdjustBtn").GetComponent<UISprite>();
        US.spriteName = "js_ss1";
        AdJustOnClick(US.gameObject);
    }
}
