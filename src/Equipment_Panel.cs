/*
 * Shows the role's equipped items and experience bar in an eight-slot equipment grid. Init stores
 * the owning role panel and this transform in static fields, caches the slot transforms, then
 * builds the item cells and the level and experience display. When equipment changes,
 * getWearsEquip clears every slot and clones one cell per equipped item into the slot that matches
 * its item type. Level and skill callbacks redraw only the experience area. SetBoxCollider is
 * static and works only after some instance has run Init.
 */
using UnityEngine;
using structDefine;
using dataDefine;
using System;
using System.Collections.Generic;
using Common;



public class Equipment_Panel : MonoBehaviour
{
    private Transform Necklace;////项链
    private Transform Coat;////上衣
    private Transform Weapons;///武器
    private Transform Fashion;////时装
    private Transform Tire;////饰品
    private Transform Boots;///——脚
    private Transform Belt;////腰带
    private Transform Helmet;//头
    static bool Flag;
    private GameObject WearsEquip;
    /// <summary>
    /// Static, so every instance shares it, and the last one to run Init decides which role panel
    /// all later calls read.
    /// </summary>
    public static UI_RoleInfo_Panel urp;
    /// <summary>
    /// Set by Init and read by the static SetBoxCollider, which has no instance of its own to
    /// search from.
    /// </summary>
    static Transform thisTran;//-子物体开关
    static System.Action<string> dha;

    public void Init(UI_RoleInfo_Panel _urp)
    {
        urp = _urp; 
        thisTran = transform;

        Necklace = transform.Find("EquipList/Necklace");
        Coat = transform.Find("EquipList/Coat");
        Weapons = transform.Find("EquipList/Weapons");
        Fashion = transform.Find("EquipList/Fashion");
        Tire = transform.Find("EquipList/Tire");
        Boots = transform.Find("EquipList/Boots");
        Belt = transform.Find("EquipList/Belt");
        Helmet = transform.Find("EquipList/Helmet");


        WearsEquip = transform.Find("wearEquip").gameObject;
        // Must come after the slot lookups above, because clearing and parenting both use the slot
        // transforms.
        getWearsEquip();
        getRoleInfo();//获取角色属性
    }

    public void cbActorLvUp()
    {
        getRoleInfo();
    }
    public void getRoleInfo()
    {

        // The experience needed for the next level, used both as the full-bar threshold and as the
        // slider's denominator.
        int curExp = urp.dr.nextLevelExp;    
        transform.Find("Exp/LV_Lab").GetComponent<UILabel>().text = urp.dr.roleInfo.lv.ToString();
        string strExp = string.Empty;
        // At or above the threshold a looping effect is shown on the experience area; below it any
        // existing effect is hidden, not destroyed.
        if (urp.dr.roleInfo.exp >= curExp)
        {
            if (transform.Find("Exp/haemal") == null)
            {
                // The prefab arrives through a callback. The copy is named haemal and parented
                // under Exp, so the Find check above turns later qualifying calls into a simple
                // reactivation.
                Singleton<resLoad>.Instance.loadRes("Prefab/spine/ui/haemal", (obj) =>
                {
                    GameObject haemal = Instantiate(obj) as GameObject;
                    haemal.gameObject.SetActive(true);
                    haemal.name = "haemal";
                    haemal.transform.SetParent(transform.Find("Exp"));
                    haemal.transform.localPosition = new Vector3(3.3f, -9.5f, 0);
                    haemal.transform.localScale = new Vector3(100, 100, 100);
                    SpinePlugin plugin = haemal.GetComponent<SpinePlugin>();
                    // Two sorting orders above the role panel, so the effect draws over that
                    // panel's widgets.
                    plugin.SetSortOrder(urp.GetComponent<UIPanel>().sortingOrder + 2);
                    plugin.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (name) => { }, new string[] { "anim_1" }));
                });
            }
            else
            {
                transform.Find("Exp/haemal").gameObject.SetActive(true);
            }
        }
        else
        {
            if (transform.Find("Exp/haemal") != null)
            {
                transform.Find("Exp/haemal").gameObject.SetActive(false);
            }
        }

        strExp = urp.dr.roleInfo.exp + "/" + curExp;
        transform.Find("Exp/Experience_Slider/Label").GetComponent<UILabel>().text = strExp;
        // For example, 150 experience against 300 shows the label 150/300 and a half-filled
        // slider.
        transform.Find("Exp/Experience_Slider").GetComponent<UISlider>().value = (float)urp.dr.roleInfo.exp / (float)curExp;
    }


    public void getWearsEquip()
    {

        // Clears old cells first so repeated calls after equipment changes do not stack duplicates
        // in a slot.
        UI_DelectEquip();

        int index = 0;
        List<structDefine.equipInfo> listInfo = urp.dr.roleInfo.getEquipedEquip();
        int i = 0;
        while (index < listInfo.Count)
        {
            structDefine.equipInfo tInfo = listInfo[i];
            GameObject go = (GameObject)GameObject.Instantiate(WearsEquip, this.transform.position, this.transform.rotation);
            go.name = "WearsEquip";
            UI_CellInfo ci = go.GetComponent<UI_CellInfo>();
            ci.SetActorItemInfo(tInfo, null);
            // The item type picks the slot; a type with no case here is never reparented and stays
            // where Instantiate placed it.
            switch (tInfo.iType)
            {
                case dataDefine.ITEMTYPE.itNECKLACE:
                    go.transform.SetParent(Necklace);
                    break;
                case dataDefine.ITEMTYPE.itCLOTHES:
                    go.transform.SetParent(Coat);
                    break;
                case dataDefine.ITEMTYPE.itFASHION:
                    go.transform.SetParent(Fashion);
                    break;
                case dataDefine.ITEMTYPE.itHAT:
                    go.transform.SetParent(Helmet);
                    break;
                case dataDefine.ITEMTYPE.itSHOES:
                    go.transform.SetParent(Boots);
                    break;
                case dataDefine.ITEMTYPE.itWEAPON:
                    go.transform.SetParent(Weapons);
                    break;
                case dataDefine.ITEMTYPE.itBELT:
                    go.transform.SetParent(Belt);
                    break;
                case dataDefine.ITEMTYPE.itORNAMENT:
                    go.transform.SetParent(Tire);
                    break;
            }
            // Reset after parenting so the cell sits centred in its slot at unit scale, whatever
            // position it was cloned at.
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            index++;
            i++;
        }
    }


    /// <summary>
    /// 子物体碰撞框开关（第一个除外）
    /// </summary>
    /// <param name="flag"></param>
    public static void SetBoxCollider(bool flag)
    {
        // Index 0 is the first collider in hierarchy order, which is this transform's own collider
        // if it has one, and it is left as it is.
        BoxCollider[] bc = thisTran.GetComponentsInChildren<BoxCollider>();//获取子，并遍历
        for (int i = 1; i < bc.Length; i++)
        { bc[i].enabled = flag; }
    }

    /// <summary>
    /// 角色装备发生变化的回调
    /// </summary>
    public void cbEquipState()
    {
        getWearsEquip();
    }
    /// <summary>
    /// 技能升级回调
    /// </summary>
    public void cbSkillLvUp()
    {
        getRoleInfo();
    }

    /// <summary>
    /// 删除装备
    /// </summary>
    public void UI_DelectEquip()
    {
        // Destroy takes effect after the current update, so childCount stays fixed and GetChild(i)
        // stays valid throughout each loop.
        for (int i = 0; i < Weapons.childCount; i++)
            Destroy(Weapons.GetChild(i).gameObject);
        for (int i = 0; i < Boots.childCount; i++)
            Destroy(Boots.GetChild(i).gameObject);
        for (int i = 0; i < Tire.childCount; i++)
            Destroy(Tire.GetChild(i).gameObject);
        for (int i = 0; i < Coat.childCount; i++)
            Destroy(Coat.GetChild(i).gameObject);
        for (int i = 0; i < Fashion.childCount; i++)
            Destroy(Fashion.GetChild(i).gameObject);
        for (int i = 0; i < Helmet.childCount; i++)
            Destroy(Helmet.GetChild(i).gameObject);
        for (int i = 0; i < Belt.childCount; i++)
            Destroy(Belt.GetChild(i).gameObject);
        for (int i = 0; i < Necklace.childCount; i++)
            Destroy(Necklace.GetChild(i).gameObject);
    }

}
