/*
 * Runs the blacksmith window, which holds four sub-panels: strengthen, make, quality and inherit.
 * Awake loads the shared art, wires the close button and the menu toggle, and finds each
 * sub-panel's script. initData takes the caller's callbacks and hands each one to the sub-panel
 * that uses it, so it must run after Awake has found those scripts. setSortOrder stacks every
 * panel, tips panel and spine effect above the base order so the layers draw in a fixed order.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Common;

public class UI_Blacksmith_Panel : _baseUi
{
    public UITexture weaponDi;
    public UITexture bg_st;
    public UITexture bg_make;
    public UITexture top;
    public UITexture bottom;
    public GameObject closeBtn;
    public UIPanel weaponSTPanel;
    public UIPanel weaponItemContent;
    public UIPanel weaponMakePanel;
    public UIPanel makebookPanel;
    public UIPanel weaponQualityPanel;
    public UIPanel weaponQualityContent;
    public UIPanel weaponInheritPanel;

    //menu
    UIToggle toggle;

    //st
    WeaponST weaponST;

    //make
    WeaponMake weaponMake;

    //quality
    WeaponQuality weaponQuality;

    //weaponInherit
    WeaponInheritScript weaponInheritScript;

    /// <summary>
    /// Kept after initData; MenuClick checks its item dictionary.
    /// </summary>
    BlacksmithStruct data;

    #region public func
    /// <summary>
    /// Bundles the caller's callbacks: the strengthen panel gets RefreshAttributeFunc, StrongFunc
    /// and GetItemData, the quality panel gets GetItemData and cb_upEquip, the make panel gets
    /// WeaponMakeFunc, and the inherit panel gets cb_interit.
    /// </summary>
    public struct BlacksmithStruct
    {
        public Action<ushort> RefreshAttributeFunc;
        public Action<ushort, byte> StrongFunc;
        public Action<ushort, Action<short>> GetItemData;
        public Dictionary<ushort, structDefine.itemInfo> itemInfoDic;
        public Action<ushort> WeaponMakeFunc;
        public Action<ushort> cb_upEquip;
        public Action<byte, byte> cb_interit;
    }

    /// <summary>
    /// Reports completion at once with this instance, without loading anything first.
    /// </summary>
    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        cb_finished(this);
    }

    public override void onShow()
    {
        // Turns on the Make menu toggle every time the window is shown.
        transform.Find("Menu/Make").GetComponent<UIToggle>().Set(true);
    }

    public override void onHide()
    {
        // Needs the scripts found in Awake; it clears the strengthen and make panels only.
        weaponST.ClearAll();
        weaponMake.Clear();
    }
    #endregion
    /// <summary>
    /// Depths rise with each layer: with base 100, the strengthen panel gets 101, the item content
    /// and make panels 102, the make book 103, the quality panel 104, and the quality content and
    /// inherit panels 105. Sorting orders stay at 100, except the inherit panel at 105.
    /// </summary>
    public override void setSortOrder(int sortOrder)
    {
        gameObject.GetComponent<UIPanel>().depth = sortOrder;
        gameObject.GetComponent<UIPanel>().sortingOrder = sortOrder;

        weaponSTPanel.depth = sortOrder + 1;
        weaponSTPanel.sortingOrder = sortOrder;

        weaponItemContent.depth = sortOrder + 2;
        weaponItemContent.sortingOrder = sortOrder;

        weaponMakePanel.depth = sortOrder + 2;
        weaponMakePanel.sortingOrder = sortOrder;

        makebookPanel.depth = sortOrder + 3;
        makebookPanel.sortingOrder = sortOrder;

        weaponQualityPanel.depth = sortOrder + 4;
        weaponQualityPanel.sortingOrder = sortOrder;

        weaponQualityContent.depth = sortOrder + 5;
        weaponQualityContent.sortingOrder = sortOrder;

        weaponInheritPanel.depth = sortOrder + 5;
        weaponInheritPanel.sortingOrder = sortOrder + 5;
        // st
        transform.Find("WeaponSTPanel/TipsPanel").GetComponent<UIPanel>().sortingOrder = makebookPanel.sortingOrder + 10;
        transform.Find("WeaponSTPanel/TipsPanel").GetComponent<UIPanel>().depth = makebookPanel.sortingOrder + 10;

        transform.Find("WeaponSTPanel/huo").GetComponent<SpinePlugin>().SetSortOrder(weaponSTPanel.sortingOrder + 1);
        
        // make
        transform.Find("WeaponMakePanel/huo").GetComponent<SpinePlugin>().SetSortOrder(makebookPanel.sortingOrder + 3);
        // Uses the make panel's depth for both fields: with base 100, the picture panel and the
        // result parent get 103, the spine effect 107, and the tips panel 104.
        transform.Find("WeaponMakePanel/Left/WeaponPicPanel").GetComponent<UIPanel>().sortingOrder = weaponMakePanel.depth + 1;
        transform.Find("WeaponMakePanel/Left/WeaponPicPanel").GetComponent<UIPanel>().depth = weaponMakePanel.depth + 1;

        transform.Find("WeaponMakePanel/MakeOkParent").GetComponent<UIPanel>().sortingOrder = weaponMakePanel.depth + 1;
        transform.Find("WeaponMakePanel/MakeOkParent").GetComponent<UIPanel>().depth = weaponMakePanel.depth + 1;

        transform.Find("WeaponMakePanel/MakeOkParent/makeWeapon").GetComponent<SpinePlugin>().SetSortOrder(weaponMakePanel.depth + 5);
       
        transform.Find("WeaponMakePanel/TipsPanel").GetComponent<UIPanel>().sortingOrder = weaponMakePanel.depth + 2;
        transform.Find("WeaponMakePanel/TipsPanel").GetComponent<UIPanel>().depth = weaponMakePanel.depth + 2;

        //quality
        transform.Find("WeaponQualityPanel/TipsPanel").GetComponent<UIPanel>().sortingOrder = weaponQualityPanel.sortingOrder + 2;
        transform.Find("WeaponQualityPanel/TipsPanel").GetComponent<UIPanel>().depth = weaponQualityPanel.sortingOrder + 2;

        // inherit
        transform.Find("WeaponInheritPanel/TipsPanel").GetComponent<UIPanel>().sortingOrder = weaponInheritPanel.depth + 3;
        transform.Find("WeaponInheritPanel/TipsPanel").GetComponent<UIPanel>().depth = weaponInheritPanel.depth + 3;

        weaponInheritPanel.transform.Find("Left").GetComponent<UIPanel>().sortingOrder = weaponInheritPanel.depth + 2;
        weaponInheritPanel.transform.Find("Left").GetComponent<UIPanel>().depth = weaponInheritPanel.depth + 2;
    }

    void Awake()
    {
        resLoad.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, (t, go) =>
        {
            transform.Find("Mask").GetComponent<UITexture>().mainTexture = t;
        });
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/titleb", null, (t, go) =>
        {
            transform.Find("TitlePic/LabelPic").GetComponent<UITexture>().mainTexture = t;
        });

        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/weaponST/wqqh_2wuqd", null, (t, p) => { weaponDi.mainTexture = t; });
        // One texture is shared by the strengthen and make backgrounds.
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/weaponST/tjp_bj", null, (t, p) =>
            {
                bg_st.mainTexture = t;
                bg_make.mainTexture = t;
            });
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangs1", null, (t, p) => { top.mainTexture = t; });
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangx1", null, (t, p) => { bottom.mainTexture = t; });
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (atlas, p) =>
            {
                transform.Find("CLoseBtn").GetComponent<UISprite>().atlas = atlas;
                transform.Find("Menu/Line").GetComponent<UISprite>().atlas = atlas;
            });
        UIEventListener.Get(closeBtn).SetHande(CloseUI);

        // The listener is attached only to the ST toggle; NGUI fires onChange when it turns on and
        // when it turns off.
        toggle = transform.Find("Menu/ST").GetComponent<UIToggle>();
        toggle.onChange.Add(new EventDelegate(MenuClick));

        weaponMake = weaponMakePanel.GetComponent<WeaponMake>();
        weaponST = weaponSTPanel.GetComponent<WeaponST>();
        weaponQuality = weaponQualityPanel.GetComponent<WeaponQuality>();
        weaponInheritScript = weaponInheritPanel.GetComponent<WeaponInheritScript>();

        // Activates the make panel at load time, before any tab has been chosen.
        weaponMake.gameObject.SetActive(true);

        setFont(transform);
    }

    void MenuClick()
    {
        // Returns while no item dictionary has been supplied, including before initData runs,
        // because the field starts null.
        if (data.itemInfoDic == null )
        {
            return;
        }
    }

    void CloseUI(GameObject go, object[] _params)
    {
        uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_BLACKSMITh);
    }

    public override void initData(object _data)
    {
        // Unboxing throws if _data is null or is not a BlacksmithStruct.
        data = (BlacksmithStruct)_data;
        weaponST.RefreshAttributeFunc = data.RefreshAttributeFunc;
        weaponST.StrongFunc = data.StrongFunc;
        weaponST.GetItemData = data.GetItemData;
        weaponMake.WeaponMakeFunc = data.WeaponMakeFunc;
        // The same GetItemData delegate is given to both the strengthen and quality panels.
        weaponQuality.GetItemData = data.GetItemData;
        weaponQuality.cb_upEquip = data.cb_upEquip;
        weaponInheritScript.cb_inherit = data.cb_interit;
    }
}
