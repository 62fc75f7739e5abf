/*
 * Shows the player's pets in an eight-slot grid and the selected pet's stars, type, name, level
 * bar and animated model, and hosts the attribute, star-up, forget-skill, add-exp and add-fight
 * subpanels. Awake builds the slots and wires the buttons. initData then stores a PetStruct whose
 * callbacks are handed to the subpanels and whose pet dictionary the response handlers read.
 * onShow registers handlers for the pet responses and item changes, and onHide unregisters them
 * and resets the panel. Each handler plays a subpanel animation or opens the evolve UI, then
 * redraws the affected slot and view.
 */
using Common;
using structDefine;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_Pet_Panel : _baseUi
{
    public UITexture bg;
    public UITexture top;
    public UITexture bottom;
    public Transform objParent;
    public GameObject closeBtn;
    public UISprite typePic;
    public UILabel petName;
    public GameObject addExpBtn;
    public UILabel lvLabel;
    public UILabel expLabel;
    public UISprite greenPic;
    public UISprite starPic;
    public UISprite redPointPic;

    public PetItem petItem;
    public UIPanel petItemContent;
    public UITexture selectPic;

    #region 包含的panel
    public UIPanel attributePanel;
    public UIPanel upstarPanel;
    public UIPanel forgetSKillPanel;
    public UIPanel AddPetExp_Panel;
    public UIPanel AddPetFight_Panel;
    public GameObject fightCountBtn;
    public GameObject shadePanel;
    public UIPanel infoPanel;
    public UIPanel itemPanel;
    #endregion

    #region 脚本
    private PetAttribute petAttribute;
    private PetUPStar petUpStar;
    private ForgetSkill forgetSkill;
    private UI_AddPetExp_Panel addPetExp;
    private UI_AddPetFight_Panel addPetFightCount;
    #endregion

    #region 变量
    /// <summary>
    /// One entry per slot; InitPetItem fills it with exactly eight clones in Awake, and later code
    /// indexes it up to 7.
    /// </summary>
    private List<PetItem> petItemList = new List<PetItem>();
    private List<UISprite> starList = new List<UISprite>();
    private PetStruct data;
    private petInfo info = null;
    /// <summary>
    /// Slots at this index and above are gated by VIP level; slot idx reads its required level from
    /// vipLimits[idx - beginIndex], so slot 4 uses entry 0.
    /// </summary>
    private int beginIndex = 4;
    #endregion

    /// <summary>
    /// Supplied by the opener through initData; the callbacks are forwarded into the subpanels in
    /// ShowPetView, and petInfoDic is where the response handlers look pets up by id.
    /// </summary>
    public struct PetStruct
    {
        public System.Action cb_closeUI;
        public Action<uint> cb_petUpStar;
        public Action<uint,byte> cb_unlockSkill;
        public Action<uint, byte, ushort> cb_petLearnSkill;
        public Action<uint, byte> cb_petForgetSkill;
        public Dictionary<uint, petInfo> petInfoDic;
        public System.Action<uint, ushort, ushort> cb_petuseItem;
        public RoleInfo selfRoleInfo;
    }

    public override void initRes(System.Action<UnityEngine.Object> cb_finished)
    {
        cb_finished(this);
    }

    public override void onShow()
    {
        cmdAssign.Instance.Register(cmdAssign.CMD.fc_petUseBook, cb_petUseBook);
        cmdAssign.Instance.Register(cmdAssign.CMD.fc_petForgetSkill, cb_petForgetSkill);
        cmdAssign.Instance.Register(cmdAssign.CMD.fc_petUnlockSkill, cb_petUnlockSkill);
        cmdAssign.Instance.Register(cmdAssign.CMD.fc_petExpChange, cb_petExpChange);
        cmdAssign.Instance.Register(cmdAssign.CMD.fc_petAddGrow, cb_petAddGrow);
        cmdAssign.Instance.Register(cmdAssign.CMD.fc_revertPet, cb_revertPet);
        cmdAssign.Instance.Register(cmdAssign.CMD.fc_petUpStar, cb_petUpStar);

        cmdAssign.Instance.Register(cmdAssign.CMD.nf_newItem, ResetRedPoint);
        cmdAssign.Instance.Register(cmdAssign.CMD.nf_itemCount, ResetRedPoint);
        cmdAssign.Instance.Register(cmdAssign.CMD.nf_itemDel, ResetRedPoint);

        cmdAssign.Instance.Register(cmdAssign.CMD.nf_updatePetInfo, cb_updateGrowCnt);
        cmdAssign.Instance.Register(cmdAssign.CMD.fc_petProficiency, cb_updateFightCount);
        cmdAssign.Instance.Register(cmdAssign.CMD.fc_petUseItem, cb_petUseItem);
        // The red point is evaluated once on show; after that, item add, count and delete events
        // keep it current through ResetRedPoint.
        redPointPic.gameObject.SetActive(CheckPet());
    }

    public override void onHide()
    {
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_petUseBook, cb_petUseBook);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_petUnlockSkill, cb_petUnlockSkill);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_petForgetSkill, cb_petForgetSkill);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_petExpChange, cb_petExpChange);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_petAddGrow, cb_petAddGrow);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_revertPet, cb_revertPet);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_petUpStar, cb_petUpStar);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.nf_newItem, ResetRedPoint);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.nf_itemCount, ResetRedPoint);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.nf_itemDel, ResetRedPoint);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.nf_updatePetInfo, cb_updateGrowCnt);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_petProficiency, cb_updateFightCount);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_petUseItem, cb_petUseItem);
        // Clear runs after unregistering so that no late response can redraw a panel whose
        // selection has already been reset.
        Clear();
    }

    public override void setSortOrder(int sortOrder)
    {
        // Layers stack upward: base, then list, attribute and star-up at +1 depth, info, item,
        // forget-skill and add-exp at +2, add-fight at +3 and the shade at +4, so the shade covers
        // every other layer; with sortOrder 10 the shade gets depth 14.
        transform.GetComponent<UIPanel>().depth = sortOrder;
        transform.GetComponent<UIPanel>().sortingOrder = sortOrder;
        petItemContent.depth = sortOrder + 1;
        petItemContent.sortingOrder = sortOrder;
        attributePanel.depth = sortOrder + 1;
        attributePanel.sortingOrder = sortOrder;
        upstarPanel.depth = sortOrder + 1;
        upstarPanel.sortingOrder = sortOrder;

        infoPanel.depth = sortOrder + 2;
        infoPanel.sortingOrder = sortOrder + 1;
        itemPanel.depth = sortOrder + 2;
        itemPanel.sortingOrder = sortOrder + 1;
        forgetSKillPanel.depth = sortOrder + 2;
        forgetSKillPanel.sortingOrder = sortOrder + 2;

        AddPetExp_Panel.depth = sortOrder + 2;
        AddPetExp_Panel.sortingOrder = sortOrder + 2;

        AddPetFight_Panel.depth = sortOrder + 3;
        AddPetFight_Panel.sortingOrder = sortOrder + 3;

        shadePanel.GetComponent<UIPanel>().depth = sortOrder + 4;
        shadePanel.GetComponent<UIPanel>().sortingOrder = sortOrder + 4;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        // Slots are created before anything else so petItemList already holds eight entries when
        // initData fills them.
        InitPetItem();

        UIEventListener.Get(addExpBtn).SetHande(OpenAddExpPanel);
        UIEventListener.Get(closeBtn).SetHande(CloseUI);
        UIEventListener.Get(fightCountBtn).SetHande(OpenAddFightPanel);

        petAttribute = attributePanel.GetComponent<PetAttribute>();
        petUpStar = upstarPanel.GetComponent<PetUPStar>();
        forgetSkill = forgetSKillPanel.GetComponent<ForgetSkill>();
        addPetExp = AddPetExp_Panel.GetComponent<UI_AddPetExp_Panel>();
        addPetFightCount = AddPetFight_Panel.GetComponent<UI_AddPetFight_Panel>();

        // Textures load asynchronously and are assigned whenever they arrive, so the panel can be
        // visible briefly before its backgrounds appear.
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/playerInfo/cw_db", null, (Texture t, object p) =>
        {
            bg.mainTexture = t;
        });

        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangs1", null, (Texture t, object p) =>
        {
            top.mainTexture = t;
        });

        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangx1", null, (Texture t, object p) =>
        {
            bottom.mainTexture = t;
        });

        resLoad.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, (Texture t, object go) =>
        {
            transform.Find("Mask").GetComponent<UITexture>().mainTexture = t;
        });
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/titleb", null, (Texture t, object p) =>
        {
            top.transform.Find("Title").GetComponent<UITexture>().mainTexture = t;
        });
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangx1", null, (Texture t, object p) =>
        {
            transform.Find("Bg/Bottom").GetComponent<UITexture>().mainTexture = t;
        });

        resLoad.Instance.loadResAsync<Texture>("Icon/item/sgzf_04_gx", null, (Texture t, object p) =>
        {
            selectPic.mainTexture = t;
        });


        InitUI();

        BtnGuideRegisterMgr.Instance.Register(addExpBtn.gameObject, "10012,1");
        BtnGuideRegisterMgr.Instance.Register(closeBtn, "10012,4");
    }

    void ResetRedPoint(object[] obj)
    {
        redPointPic.gameObject.SetActive(CheckPet());
        // Item changes alter what a star-up costs and what the player holds, so the star-up
        // subpanel recounts and reloads its item display here as well.
        petUpStar.resetCount();
        petUpStar.initUseItem();
    }

    bool CheckPet()
    {
        // Walks every pet the role owns (not only data.petInfoDic) and returns true as soon as any
        // pet below 3 stars has enough of its config's jingpoTypeId item for its current star
        // level.
        foreach (var item in GameData.Instance._roleInfo.dPet)
        {
            if (item.Value.star >= 3)
            {
                continue;
            }
            ushort taopiTypeId = GameData.Instance._ldb.getPetConfigInfo(item.Value.typeId).jingpoTypeId;
            short needCount = GameData.Instance.getPetStarLvNeedItemCount(item.Value.star);
            structDefine.itemInfo _info = GameData.Instance._roleInfo.getItemByTypeId(taopiTypeId);
            if (_info.itemCount.count >= needCount)
            {
                return true;
            }
        }
        // The UPDATE_REDPOINT command naming PetUpStar is sent only when no pet qualifies; the
        // true path returns without sending it.
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.UPDATE_REDPOINT, new object[] { new List<E_RedPointType>() { E_RedPointType.PetUpStar } });
        return false;
    }

    void CloseUI(GameObject go,params object[] _params)
    {
        if(data.cb_closeUI != null)
        {
            data.cb_closeUI();
        }
    }

    void OpenAddExpPanel(GameObject go, object[] _params)
    {
        // info is set only by ShowPetView, so the button does nothing until a pet has been
        // selected.
        if(info == null)
        {
            return;
        }
        Dictionary<ushort, itemInfo> dItem = GameData.Instance._roleInfo.dItem;
        foreach (var item in dItem)
        {
            // The first bagged item of type itITEM4 is enough; the subpanel receives the use-item
            // callback and the selected pet, and it opens only when at least one such item exists.
            if (item.Value.iType == dataDefine.ITEMTYPE.itITEM4 && GameData.Instance.checkInBag(item.Value.slot))
            {
                addPetExp.cb_usePetExpItem = data.cb_petuseItem;
                addPetExp.pInfo = info;
                addPetExp.gameObject.SetActive(true);
                return;
            }
        }
        UI_MsgBox.Instance.NewBox("背包中没有经验丹");
    }

    void OpenAddFightPanel(GameObject go, object[] _params)
    {
        if (info == null)
        {
            return;
        }
        Dictionary<ushort, itemInfo> dItem = GameData.Instance._roleInfo.dItem;
        foreach (var item in dItem)
        {
            // Same scan as OpenAddExpPanel, but for itITEM9 items, which open the add-fight
            // subpanel.
            if (item.Value.iType == dataDefine.ITEMTYPE.itITEM9 && GameData.Instance.checkInBag(item.Value.slot))
            {
                addPetFightCount.cb_useItem = data.cb_petuseItem;
                addPetFightCount.pInfo = info;
                addPetFightCount.gameObject.SetActive(true);
                return;
            }
        }
        UI_MsgBox.Instance.NewBox("背包中没有精魄");
    }

    void InitPetItem()
    {
        for (int i = 0; i < 8; i++)
        {
            PetItem item = Instantiate(petItem);
            item.transform.parent = petItemContent.transform;
            item.transform.localScale = Vector3.one;
            // Lays out four columns of 96 and two rows of 90; for i = 5 the column is 1 and the
            // row 1, giving (-52.3, -48).
            item.transform.localPosition = new Vector3(-148.3f + (i % 4) * 96, 42 - (i / 4) * 90, 0);
            petItemList.Add(item);
            item.gameObject.SetActive(true);
        }
    }

    public override void initData(object _data)
    {
        // Unboxing throws if _data is not a PetStruct.
        data = (PetStruct)_data;
        CreatePetItem();
    }

    void CreatePetItem()
    {
        int idx = 0;
        Dictionary<uint, petInfo> pets = data.petInfoDic;
        List<int> vipLimits = GameData.Instance._ldb.getConfigInfo().lsTakePetCountNeedVip;
        short vipLv = GameData.Instance.getVipLv();
        // Slots follow the dictionary's enumeration order, and pets beyond the eighth are ignored
        // by the early return.
        foreach (var item in pets)
        {
            if (idx >= petItemList.Count)
            {
                return;
            }
            // The first four slots always show their pet; later slots show one only when the VIP
            // level meets that slot's limit, so vipLimits needs at least four entries.
            if (idx < beginIndex)
            {
                petItemList[idx].InitData(item.Value);
            }
            else if (idx >= beginIndex && vipLv >= vipLimits[idx - beginIndex])
            {
                petItemList[idx].InitData(item.Value);
            }
			// The slot index is passed as a handler parameter, and slot 0 is clicked
			// programmatically so a pet is selected as soon as the panel opens.
			UIEventListener.Get(petItemList[idx].gameObject).SetHande(PetItemClick, idx);
            if (idx == 0)
            {
                PetItemClick(petItemList[idx].gameObject, idx);
            }
            idx++;
        }
        // Lock state for slots 4 to 7 is set whether or not a pet filled them; for example, with
        // vipLimits[0] = 3 and VIP level 2, slot 4 is locked and labelled with level 3.
        for (int i = 0; i < 8; i++)
        {
            if (i >= beginIndex)
            {
                petItemList[i].Unlock(vipLv >= vipLimits[i - beginIndex]);
                if (vipLv < vipLimits[i - beginIndex])
                {
                    petItemList[i].setVIPLock(vipLimits[i - beginIndex]);
                }
            }
        }
    }

    void InitUI()
    {
        setFont(base.transform);
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas a, object p) =>
        {
            typePic.atlas = a;
            redPointPic.atlas = a;
            closeBtn.GetComponent<UISprite>().atlas = a;
            addExpBtn.GetComponent<UISprite>().atlas = a;
            transform.Find("Left/Lv").GetComponent<UISprite>().atlas = a;
        });
    }

    void PetItemClick(GameObject go, params object[] _params)
    {
        // Clicking the pet already on view does nothing; Clear resets info to null so the first
        // click after reopening is never skipped.
        if (info != null && go.GetComponent<PetItem>().info.id == info.id)
        {
            return;
        }
        selectPic.transform.parent = go.transform;
        selectPic.transform.localScale = Vector3.one;
        selectPic.transform.localPosition = Vector3.zero;
        selectPic.gameObject.SetActive(true);
        // The slot's record is replaced with the current entry from the role's pet dictionary, so
        // the view and the slot show the latest data for that id.
        petInfo _info = GameData.Instance._roleInfo.dPet[go.GetComponent<PetItem>().info.id];
        go.GetComponent<PetItem>().info = _info;
        ShowPetView(_info);
        CreatePetModel(_info);
    }
    void CreatePetModel(petInfo pInfo)
    {
        // Destroying the previous children first keeps a single model under objParent; the new one
        // is built asynchronously and positioned when its callback runs.
        DestroyObj();
        new createObject().createObj(pInfo.typeId, pInfo.id, (createObject.OBJECT_INFO x) =>
        {
            x.parent.transform.parent = objParent;
            x.parent.transform.localPosition = new Vector3(-210f, 0f, 0f);
            x.parent.transform.localScale = new Vector3(100f, 100f, 100f);
            x.parent.layer = LayerMask.NameToLayer("UI");
            x.sp.gameObject.layer = LayerMask.NameToLayer("UI");
            // The model's sort order is one above the panel's so it draws over the panel
            // background.
            x.sp.SetSortOrder(base.gameObject.GetComponent<UIPanel>().sortingOrder + 1);
            x.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string s) =>
            {
            }, "idle"));
        });
    }

    void ShowPetView(petInfo pInfo)
    {
        // Setting info marks the selected pet; PetItemClick and the add-exp and add-fight buttons
        // depend on it.
        info = pInfo;
        // Stars are cloned sprites, so the old ones must be destroyed before StarLv adds the new
        // count.
        ClearStar();
        StarLv(pInfo);
        typePic.spriteName = "character" + (byte)pInfo.character;
        petName.text = GameData.Instance._ldb.getJobName(pInfo.typeId);
        ShowExp(pInfo);
        // Callbacks are reassigned on every view change, before each subpanel's InitData runs for
        // the new pet.
        petAttribute.ReFreshFunc = data.cb_petuseItem;
        petAttribute.LearnSkillFunc = data.cb_petLearnSkill;
        petAttribute.UnlockSkillFunc = data.cb_unlockSkill;
        petAttribute.InitData(pInfo, forgetSkill);
        petUpStar.PetUpStarFunc = data.cb_petUpStar;
        petUpStar.PetuseItem = data.cb_petuseItem;
        petUpStar.InitData(pInfo);
        forgetSkill.ForgetSkillFunc = data.cb_petForgetSkill;
    }

    void ShowExp(petInfo _pInfo)
    {
        // lsPetExp[lv - 1] is taken as the exp at which level lv begins, so the label shows
        // progress inside the current level; if getPetLv returns 2 for exp 150 and the list starts
        // [0, 100, 300], the text is 50/200 and the fill is 0.25.
        List<int> lsPetExp = GameData.Instance._ldb.getPetExp();
        short lv = GameData.Instance.getPetLv(_pInfo.exp);
        int _lvExp = lsPetExp[lv - 1];
        lvLabel.text = lv.ToString();
        // At or beyond the last table level there is no next threshold, so the span of the
        // previous level is reused; this branch reads lsPetExp[lv - 2] and so needs lv of at least
        // 2.
        if (lv >= lsPetExp.Count)
        {
            expLabel.text = (_pInfo.exp - _lvExp) + "/" + (lsPetExp[lv - 1] - lsPetExp[lv - 2]);
            greenPic.fillAmount = (float)(_pInfo.exp - _lvExp) / (lsPetExp[lv - 1] - lsPetExp[lv - 2]);
        }
        else
        {
            expLabel.text = (_pInfo.exp - _lvExp) + "/" + (lsPetExp[lv] - lsPetExp[lv - 1]);
            greenPic.fillAmount = (float)(_pInfo.exp - _lvExp) / (lsPetExp[lv] - lsPetExp[lv - 1]);
        }
    }
    void ShowPetItem(petInfo _pInfo)
    {
        // Only the first slot whose pet id matches is redrawn; a pet not placed in any slot is
        // left unchanged.
        for (int i = 0; i < petItemList.Count; i++)
        {
            if (petItemList[i].info.id == _pInfo.id)
            {
                petItemList[i].InitData(_pInfo);
                break;
            }
        }
    }

    void StarLv(petInfo info)
    {
        int star = info.star;

        if (star <= 0)
        {
            return;
        }

        for (int i = 0; i < star; i++)
        {
            UISprite _star = Instantiate(starPic);
            _star.gameObject.SetActive(true);
            _star.transform.parent = starPic.transform.parent;
            _star.transform.localScale = Vector3.one;
            // Stars are spaced 46 apart starting at x = 28, so three stars sit at 28, 74 and 120
            // under starPic's parent.
            _star.transform.localPosition = new Vector3(28 + i * 46, 0, 0);
            starList.Add(_star);
        }
    }

    #region 消息回调
    void cb_petUseBook(object[] obj)
    {
        // Payload is success flag, pet id and skill slot; Convert.ToByte accepts the slot boxed as
        // any numeric type.
        bool isSucess = (bool)obj[0];
        uint petId = (uint)obj[1];
        byte slot = Convert.ToByte(obj[2]);
        petInfo pInfo = data.petInfoDic[petId];
        if (isSucess)
        {
            petAttribute.PlayLearnSkillSP("study_TX", "study_y", slot, () =>
            {
                // Slot 0 holds the active skill and the other slots are keys of dicSkill; the
                // skill is read after the animation finishes, using the pInfo fetched when the
                // response arrived.
                petAttribute.RefreshSingleSkillItem(slot, slot == 0 ? pInfo.activeSkill : pInfo.dicSkill[slot]);
                PlayEffect.Play(EFFECT_TYPE.PET_LEARN);
            });
        }
        else
        {
            petAttribute.PlayLearnSkillSP("study_TX", "study_n", slot, () =>
            {
                PlayEffect.Play(EFFECT_TYPE.ALLFALL);
            });
        }
    }

    void cb_petForgetSkill(object[] obj)
    {
        uint petId = (uint)obj[0];
        // Unlike cb_petUseBook, the slot is unboxed directly, so the payload must carry a boxed
        // byte.
        byte slot = (byte)obj[1];
        petInfo pInfo = data.petInfoDic[petId];
        petAttribute.PlaySkillSP("JN_yw", slot, () =>
         {
             petAttribute.RefreshSingleSkillItem(slot, slot == 0 ? pInfo.activeSkill : pInfo.dicSkill[slot]);
             PlayEffect.Play(EFFECT_TYPE.WASH_SKILL);
         });
    }

    void cb_petUnlockSkill(object[] obj)
    {
        uint petId = (uint)obj[0];
        byte slot = (byte)obj[1];
        petInfo pInfo = data.petInfoDic[petId];
        // The slot's diamond is hidden at once, and the skill icon is refreshed only after the
        // unlock animation.
        petAttribute.HideDiamond(slot);
        petAttribute.PlaySkillSP("JN_js", slot, () =>
         {
             petAttribute.RefreshSingleSkillItem(slot, slot == 0 ? pInfo.activeSkill : pInfo.dicSkill[slot]);
             PlayEffect.Play(EFFECT_TYPE.PET_UNLOCK);
         });
    }

    /// <summary>
    /// 宠物经验变了
    /// </summary>
    /// <param name="obj"></param>
    void cb_petExpChange(object[] obj)
    {
        uint petId = (uint)obj[0];
        // The pet is looked up in data.petInfoDic when the animation completes rather than when
        // the response arrives, so the slot, exp bar and attributes show the dictionary entry at
        // that moment.
        petAttribute.PlaySp("haemal", () =>
        {
            ShowPetItem(data.petInfoDic[petId]);
            ShowExp(data.petInfoDic[petId]);
            petAttribute.ShowAttribute(data.petInfoDic[petId]);
            PlayEffect.Play(EFFECT_TYPE.LEVELUP);
        });
    }

    /// <summary>
    /// 宠物修身成功
    /// </summary>
    /// <param name="obj"></param>
    void cb_petAddGrow(object[] obj)
    {
        uint petId = (uint)obj[0];
        // After the star-up subpanel's animation, the attribute panel redraws growth and
        // attributes from the stored dictionary entry.
        petUpStar.PlayXiuxingSp(() =>
        {
            petAttribute.ShowGlow(data.petInfoDic[petId]);
            petAttribute.ShowAttribute(data.petInfoDic[petId]);
            PlayEffect.Play(EFFECT_TYPE.PET_UP);
        });
    }

    void cb_revertPet(object[] obj)
    {
        // Payload order is new info, then old info; the evolve UI compares the two with
        // isRefreshPet set, and this panel redraws only inside the showUi callback.
        petInfo newPetInfo = (petInfo)obj[0];
        petInfo oldPetInfo = (petInfo)obj[1];
        uiMgr.Instance.showUi<UI_PetEvolve>(uiDefine.UI_TYPE.UI_PETEVOLVE, (_baseUi ui) =>
        {
            UI_PetEvolve.petEvolve_DATA _data = new UI_PetEvolve.petEvolve_DATA();
            _data.beferPetInfo = oldPetInfo;
            _data.curPetInfo = newPetInfo;
            _data.isRefreshPet = true;
            ui.initData(_data);
            ShowPetItem(newPetInfo);
            ShowPetView(newPetInfo);
            shadePanel.SetActive(false);
            PlayEffect.Play(EFFECT_TYPE.WASH_LEVEL);
        });
    }


    void cb_petUpStar(object[] cmd)
    {
        petInfo _petInfo = (petInfo)cmd[0];
        petInfo _oldInfo = (petInfo)cmd[1];
        // Same flow as cb_revertPet with isRefreshPet false.
        uiMgr.Instance.showUi<UI_PetEvolve>(uiDefine.UI_TYPE.UI_PETEVOLVE, (_baseUi ui) =>
        {
            UI_PetEvolve.petEvolve_DATA _data = new UI_PetEvolve.petEvolve_DATA();
            _data.beferPetInfo = _oldInfo;
            _data.curPetInfo = _petInfo;
            _data.isRefreshPet = false;
            ui.initData(_data);
            ShowPetView(_petInfo);
            ShowPetItem(_petInfo);
            shadePanel.SetActive(false);
            PlayEffect.Play(EFFECT_TYPE.LEVEL_STAR);
        });
        // The red point is recomputed immediately, without waiting for the evolve UI callback.
        redPointPic.gameObject.SetActive(CheckPet());
    }
    void cb_updateGrowCnt(object[] obj)
    {
        uint _petId = (uint)obj[0];
    }

    void cb_updateFightCount(object[] cmd)
    {
        petInfo _pInfo = (petInfo)cmd[0];
        // The Num label under the fight-count button shows the pet's proficiency value.
        fightCountBtn.transform.Find("Num").GetComponent<UILabel>().text = _pInfo.proficiency.ToString();
        petAttribute.ShowAttribute(_pInfo);
    }

    void cb_petUseItem(object[] cmd)
    {
        petInfo pInfo = (petInfo)cmd[0];
        ushort typeId = (ushort)cmd[1];
        // The star-up subpanel refreshes its aptitude display first, and the whole view is redrawn
        // from the returned pet once that finishes.
        petUpStar.RefreshAptitude(pInfo, typeId, () =>
        {
            ShowPetView(pInfo);
        });
    }
    #endregion


    void ClearStar()
    {
        for (int i = 0; i < starList.Count; i++)
        {
            Destroy(starList[i].gameObject);
        }
        starList.Clear();
    }

    void Clear()
    {
        // Resetting info lets the next PetItemClick select any slot, including the one shown
        // before hiding.
        info = null;
        for (int i = 0; i < petItemList.Count; i++)
        {
            petItemList[i].Clear();
            // Removing each slot's listener stops stale handlers from firing; CreatePetItem
            // attaches new ones on the next initData.
            UIEventListener _l = petItemList[i].GetComponent<UIEventListener>();
            if (_l != null)
            {
                Destroy(_l);
            }
        }
        // selectPic is returned to the panel root and hidden, so the next click can reparent it
        // onto a slot.
        selectPic.transform.parent = transform;
        selectPic.gameObject.SetActive(false);
        petUpStar.clear();
    }

    /// <summary>
    /// 清obj
    /// </summary>
    void DestroyObj()
    {
        NGUITools.DestroyChildren(objParent);
    }

    void itemInfOnPress(GameObject go, bool flag)
    {
        // The pressed texture's name is parsed as the item type id, so a name that is not a number
        // in ushort range throws.
        ushort typeid = ushort.Parse(go.GetComponent<UITexture>().mainTexture.name);
        if (flag)
        {
            uiMgr.Instance.showUi<UI_SmallPopInfo_Panel>(uiDefine.UI_TYPE.UI_SMALLPOPINFO, (_baseUi ui) =>
            {
                UI_SmallPopInfo_Panel.SmallPopInfoStruct _data = new UI_SmallPopInfo_Panel.SmallPopInfoStruct();
                _data.typeId = typeid;
                ui.initData(_data);
                Vector3 tempVecc3 = go.transform.position;
                // On press the popup is placed just left of and above the pressed icon, and on
                // release it is closed.
                ui.transform.position = new Vector3(tempVecc3.x - 0.5f, tempVecc3.y + 0.27f, tempVecc3.z);
            });
        }
        else
        {
            uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_SMALLPOPINFO);
        }
    }
}
