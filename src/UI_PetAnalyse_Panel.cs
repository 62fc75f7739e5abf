/*
 * Lists the player's pets in a grid of cells and shows details of the selected one, with a
 * confirm-guarded button that passes the selected pet's id to a caller callback. initData builds
 * petMaxNum cells and fills them from the role's pet dictionary; clicking a cell fills the growth,
 * extractable count and the nine skill slots made in Awake. While shown, the panel listens for the
 * pet-deleted command and refills the existing cells; hiding stops listening and destroys the
 * cells, so initData must run again before the next show.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Common;
using dataDefine;

/// <summary>
/// One pet cell: InitData fills the icon, name, level and a centered row of star sprites cloned
/// from the star template, and Hide blanks it and destroys the clones.
/// </summary>
public class PetAnalyseItem : MonoBehaviour
{
    public UITexture bg;
    public GameObject content;
    public UITexture icon;
    public UILabel nameLabel;
    public GameObject starContent;
    public UISprite star;
    public UILabel lvLabel;

    /// <summary>
    /// Star clones made by InitData, kept so Hide can destroy them.
    /// </summary>
    private List<UISprite> starList = new List<UISprite>();
    public structDefine.petInfo info;

    public void InitData(structDefine.petInfo _info)
    {
        info = _info;
        content.SetActive(true);
        resLoad.Instance.loadResAsync<Texture>("Icon/head/fight_" + info.typeId,
            null, (t, p) =>
            {
                icon.mainTexture = t;
            });
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (atlas, p) =>
        {
            star.atlas = atlas;
        });
        nameLabel.text = GameData.Instance._ldb.getJobName(info.typeId);
        lvLabel.text = GameData.Instance.getPetLv(info.exp).ToString();
        // Stars are placed 20 apart from 0, then every star moves left by (star - 1) * 10 so the
        // row is centered; with 3 stars, positions 0, 20, 40 become -20, 0, 20.
        if (info.star > 0)
        {
            int i = 0;
            for (i = 0; i < info.star; i++)
            {
                UISprite obj = (UISprite)GameObject.Instantiate(star);
                obj.gameObject.SetActive(true);
                obj.transform.parent = star.transform.parent;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = new Vector3(i * 20, 0);
                starList.Add(obj);
            }
            float offsetX = info.star - 1;
            for (short j = 0; j < starList.Count; j++)
            {
                starList[j].transform.localPosition -= new Vector3(offsetX * 10, 0);
            }
        }
    }

    public void Hide()
    {
        // Only the content is hidden, so the cell object stays for reuse by a later InitData.
        content.SetActive(false);
        for (short i = 0; i < starList.Count; i++)
        {
            GameObject.Destroy(starList[i].gameObject);
        }
        starList.Clear();
    }
}
public class UI_PetAnalyse_Panel : _baseUi
{
    public GameObject selectPic;
    public PetAnalyseItem item;
    public GameObject closeBtn;
    public UISprite petTypePic;
    public UILabel growLabel;
    public GameObject getSoulBtn;
    /// <summary>
    /// Setup passed to initData: how many cells to build and the callbacks run for a confirmed
    /// release, with the pet id, and for closing.
    /// </summary>
    public struct PeTAnalyseStruct
    {
        public int petMaxNum;
        public List<structDefine.petInfo> petInfoList;
        public Action<UInt32> cb_analysePet;
        public Action cb_closeUi;
    }
    public GameObject skillItem;
    public UILabel soulNumLabel;


    private PeTAnalyseStruct data;
    private List<PetAnalyseItem> petItemList = new List<PetAnalyseItem>();
    /// <summary>
    /// Maps a skill's character type to strings; entry 0 is the slot background sprite and entry 1
    /// the name color used in an NGUI color tag.
    /// </summary>
    private Dictionary<PETCHARACTER, string[]> petTypeDic = new Dictionary<PETCHARACTER, string[]>();
    /// <summary>
    /// Pet shown in the detail area; null when none is selected, which blocks the release callback.
    /// </summary>
    private structDefine.petInfo curPetInfo;
    private List<GameObject> skillList = new List<GameObject>();
    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        setFont(transform);
        resLoad.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao",
        null, (t, go) =>
        {
            transform.Find("Mask").GetComponent<UITexture>().mainTexture = t;
        });
        resLoad.Instance.loadResAsync<Texture>("Icon/item/sgzf_04_gx", null, (t, go) =>
        {
            transform.Find("SelectPic").GetComponent<UITexture>().mainTexture = t;
        });
        resLoad.Instance.loadResAsync<Texture>("Icon/item/cwk", null, (t, go) =>
        {
            // The star template's atlas loads inside the background texture's callback, and
            // cb_finished runs only after both; the mask and selection textures may still be
            // loading then.
            transform.Find("Item/Bg").GetComponent<UITexture>().mainTexture = t;
            resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (a, go2) =>
            {
                UISprite s = transform.Find("Item/Content/StarContent/Star").GetComponent<UISprite>();
                s.atlas = a;
                s.spriteName = "tck_2";
                //loading finished
                cb_finished(this);
            });
        });
    }
    // Use this for initialization
    void Awake()
    {
        #region 宠物特性类型解析
        petTypeDic.Add(PETCHARACTER.PET_CHARACTER_CX, new string[] { "fg_07_jnk", "ff9494", "491313" });
        petTypeDic.Add(PETCHARACTER.PET_CHARACTER_ZH, new string[] { "fg_09_jnk", "77ccf8", "1d354f" });
        petTypeDic.Add(PETCHARACTER.PET_CHARACTER_SX, new string[] { "fg_08_jnk", "f8f377", "464117" });
        petTypeDic.Add(PETCHARACTER.PET_CHARACTER_HX, new string[] { "fg_11_jnk", "60ff00", "796154" });
        #endregion
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null,
            (atlas, p) =>
            {
                closeBtn.GetComponent<UISprite>().atlas = atlas;
                petTypePic.atlas = atlas;
                petTypePic.spriteName = string.Empty;
            });
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/petSelect/fg_02_db",
            null, (t, p) =>
            {
                transform.Find("Bg").GetComponent<UITexture>().mainTexture = t;
            });
        InitPetSkillItem();
        UIEventListener.Get(getSoulBtn).SetHande(SoulBtnCliCk);
        UIEventListener.Get(closeBtn).SetHande(CloseUI);
    }
    /// <summary>
    /// 初始化宠物技能栏
    /// </summary>
    private void InitPetSkillItem()
    {
        // Builds nine skill slots in a 3 by 3 grid, 110 apart across and 35 down; slot 4 sits in
        // column 1, row 1 at (46.06, -79.43). Slot 0 holds the active skill and slots 1 to 8 the
        // others.
        for (int i = 0; i < 9; i++)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(skillItem);
            obj.SetActive(true);
            obj.transform.parent = transform;
            obj.transform.localPosition = new Vector3(-63.94f + i % 3 * 110, -44.43f - i / 3 * 35, 0f);
            obj.transform.localScale = Vector3.one;
            skillList.Add(obj);
        }
    }
    /// <summary>
    /// 宠物item点击处理
    /// </summary>
    /// <param name="go"></param>
    /// <param name="_params"></param>
    private void PetClickHandler(GameObject go, params object[] _params)
    {
        // Reached from cells wired in ShowPetView, and also called directly by ShowPetView for the
        // first cell, with no params.
        selectPic.SetActive(true);
        selectPic.transform.localPosition = go.transform.localPosition;
        curPetInfo = go.GetComponent<PetAnalyseItem>().info;
        petTypePic.spriteName = "character" + (byte)curPetInfo.character;
        growLabel.text = "成长" + curPetInfo.grow.ToString("f2");
        byte curLv = GameData.Instance.getPetLv(curPetInfo.exp);
        // The extractable amount depends only on the level derived from the pet's experience.
        int num = GameData.Instance.getPetJingPo(curLv);
        soulNumLabel.text = "可提取 " + num + "个精魄";
        // All slots are hidden first, so a pet with fewer skills shows none of the previous pet's
        // leftovers.
        ClearSkillItemList();
        ldbDefine.PETSKILL_DES des = GameData.Instance._ldb.getPetSkillDes(curPetInfo.activeSkill);
        if (des != null)
        {
            skillList[0].transform.Find("Content").gameObject.SetActive(true);
            skillList[0].transform.Find("Content/Bg").GetComponent<UISprite>().spriteName =
                petTypeDic[des.character][0];
            skillList[0].transform.Find("Content/NameLabel").GetComponent<UILabel>().text =
                "[" + petTypeDic[des.character][1] + "]" + des.name + "[-]";
        }
        // Other skills fill slots from 1 in the dictionary's enumeration order; an unknown skill
        // id hides its slot but still uses it up.
        int i = 1;
        foreach (var item in curPetInfo.dicSkill)
        {
            ldbDefine.PETSKILL_DES peDes = GameData.Instance._ldb.getPetSkillDes(item.Value);
            if (peDes != null)
            {
                skillList[i].transform.Find("Content").gameObject.SetActive(true);
                skillList[i].transform.Find("Content/Bg").GetComponent<UISprite>().spriteName =
                    petTypeDic[peDes.character][0];
                skillList[i].transform.Find("Content/NameLabel").GetComponent<UILabel>().text =
                    "[" + petTypeDic[peDes.character][1] + "]" + peDes.name + "[-]";
            }
            else
            {
                skillList[i].transform.Find("Content").gameObject.SetActive(false);
            }
            i++;
        }
    }
    /// <summary>
    /// 关闭ui
    /// </summary>
    /// <param name="go"></param>
    /// <param name="_params"></param>
    private void CloseUI(GameObject go, params object[] _params)
    {
        if (data.cb_closeUi != null)
        {
            data.cb_closeUi();
        }
    }
    /// <summary>
    /// 精魄按钮处理
    /// </summary>
    /// <param name="go"></param>
    /// <param name="_params"></param>
    private void SoulBtnCliCk(GameObject go, params object[] _params)
    {
        // The release callback runs only after confirming, and only when a pet is selected;
        // cancelling just closes the box.
        DDOLSingleton<UI_MsgBox>.Instance.NewBox("确定放生宠物吗?", (UI_MsgBox x) =>
        {
            x.Close();
            if (data.cb_analysePet != null && curPetInfo != null)
            {
                data.cb_analysePet(curPetInfo.id);
            }
        }, (UI_MsgBox y) =>
        {
            y.Close();
        });
    }
    public override void onShow()
    {
        // The pet-deleted command is handled only while the panel is shown; onHide removes the
        // same handler.
        cmdAssign.Instance.Register(cmdAssign.CMD.nf_petDel, ReleasePetFunc);
    }
    public override void onHide()
    {
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.nf_petDel, ReleasePetFunc);
        Clear();
    }
    public override void setSortOrder(int sortOrder)
    {
        transform.GetComponent<UIPanel>().depth = sortOrder;
        transform.GetComponent<UIPanel>().sortingOrder = sortOrder;
    }
    public override void initData(object _data)
    {
        data = (PeTAnalyseStruct)_data;
        // Cells form rows of four, 98 apart across and 118.85 down from (-145, 187); cell 5 lands
        // at (-47, 68.15).
        for (int i = 0; i < data.petMaxNum; i++)
        {
            PetAnalyseItem _petItem = (PetAnalyseItem)GameObject.Instantiate(item);
            _petItem.gameObject.SetActive(true);
            _petItem.transform.parent = transform;
            _petItem.transform.localPosition = new Vector3(-145 + i % 4 * 98, 187 - (i / 4) * 118.85f, 0f);
            _petItem.transform.localScale = Vector3.one;
            petItemList.Add(_petItem);
        }
        ShowPetView();
    }

    private void ShowPetView()
    {
        // Pets fill cells in the dictionary's order; the first is selected at once so the detail
        // area shows it.
        int i = 0;
        foreach (var item in GameData.Instance._roleInfo.dPet)
        {
            // With more pets than cells the extra pets are not shown, and returning here also
            // skips ClearUIView.
            if (i >= petItemList.Count)
            {
                return;
            }
            petItemList[i].InitData(item.Value);
            UIEventListener.Get(petItemList[i].gameObject).SetHande(PetClickHandler);
            if (i == 0)
            {
                PetClickHandler(petItemList[0].gameObject);
            }
            i++;
        }
        // With no pets the detail widgets and skill slots are hidden.
        ClearUIView(GameData.Instance._roleInfo.dPet.Count != 0);
    }
    private void ReleasePetFunc(object[] obj)
    {
        // After a deletion every cell is blanked and refilled from the current pet dictionary, so
        // the remaining pets shift up and the first is selected again.
        NullPetItem();
        ShowPetView();
    }
    /// <summary>
    /// 清理ui显示
    /// </summary>
    /// <param name="show"></param>
    private void ClearUIView(bool show)
    {
        if (!show)
        {
            ClearSkillItemList();
        }
        petTypePic.gameObject.SetActive(show);
        growLabel.gameObject.SetActive(show);
        soulNumLabel.gameObject.SetActive(show);
        selectPic.gameObject.SetActive(show);
    }
    /// <summary>
    /// Unlike NullPetItem, this destroys the cell objects rather than blanking them.
    /// </summary>
    private void Clear()
    {
        for (int i = 0; i < petItemList.Count; i++)
        {
            GameObject.Destroy(petItemList[i].gameObject);
        }
        petItemList.Clear();
        curPetInfo = null;
    }
    /// <summary>
    /// 将宠物item清空
    /// </summary>
    private void NullPetItem()
    {
        for (int i = 0; i < petItemList.Count; i++)
        {
            petItemList[i].Hide();
            // The listener is removed at once rather than at frame end, so the UIEventListener.Get
            // call in the following ShowPetView does not find the old component.
            UIEventListener listener = petItemList[i].GetComponent<UIEventListener>();
            if (listener == null)
            {
                continue;
            }
            DestroyImmediate(listener);
        }
        curPetInfo = null;
    }
    /// <summary>
    /// 清理宠物技能
    /// </summary>
    private void ClearSkillItemList()
    {
        for (int i = 0; i < skillList.Count; i++)
        {
            skillList[i].transform.Find("Content").gameObject.SetActive(false);
        }
    }
}
