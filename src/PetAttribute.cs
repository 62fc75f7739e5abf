/*
 * Builds a pet's detail page: a grid of current stats, a grid of aptitudes with fill bars against
 * their caps, growth, proficiency, use level and a set of skill slot buttons. InitData must run,
 * with the ForgetSkill panel, before any slot is clicked. It destroys the previous skill items and
 * rebuilds everything from the given petInfo. A slot click branches on the slot's skill id read as
 * a signed short: negative starts a paid unlock through UnlockSkillFunc, zero opens the learn
 * panel when a suitable skill book is in the bag, and positive opens ForgetSkill. The Play methods
 * run a shared Spine effect over a slot or a fixed spot and run a callback once.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using dataDefine;
using structDefine;

public class PetAttribute : MonoBehaviour
{
    public UITexture bg;
    public PetSkillItem skillitem;
    public GameObject attribute;
    public GameObject aptitude;
    public GameObject selectPic;
    public petInfo info;
    public UILabel growLabel;
    public UILabel fightLabel;
    public Transform attrParent;
    public Transform aptitudeParent;
    public Transform btn_change;
    public UILabel useLabel;
    public Transform spParent;

    /// <summary>
    /// Created asynchronously in Awake, so every Play method silently does nothing until the load
    /// finishes.
    /// </summary>
    private SpinePlugin effectSP;
    public System.Action<uint, ushort, ushort> ReFreshFunc;
    /// <summary>
    /// Not called here; it is handed to the learn panel as its callback.
    /// </summary>
    public System.Action<uint, byte, ushort> LearnSkillFunc;
    public System.Action<uint, byte> UnlockSkillFunc;
    private ForgetSkill forgetSkill;
    private List<GameObject> attributeList = new List<GameObject>();
    private List<GameObject> aptitudeList = new List<GameObject>();
    private List<PetSkillItem> petSkillItemList = new List<PetSkillItem>();
    private Dictionary<string, string> attributeDic = new Dictionary<string, string>();
    private Dictionary<string, string> aptitudeDic = new Dictionary<string, string>();
    /// <summary>
    /// False means the aptitude grid is visible; the field is not reset in InitData, so the chosen
    /// view carries over to the next pet.
    /// </summary>
    private bool isShowAttr = false;

    void Awake()
    {
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/playerInfo/cw_sx", null, (Texture t, object p) =>
            {
                bg.mainTexture = t;
            });

        Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/petSkill/petSkill", null, (SpinePlugin sp, object p) =>
            {
                effectSP = Instantiate(sp) as SpinePlugin;
                effectSP.transform.parent = spParent;
                // Scaled by 100, presumably to match the UI root's unit scale.
                effectSP.transform.localScale = Vector3.one * 100;
                effectSP.transform.localPosition = Vector3.zero;
                effectSP.gameObject.SetActive(false);
            });
    }

    /// <summary>
    /// Plays name1 then name2 on the shared effect; after name1 the effect jumps to a fixed spot,
    /// and after name2 it hides. func runs on the first attack event only.
    /// </summary>
    public void PlayLearnSkillSP(string name1, string name2, byte slotIndex, System.Action func = null)
    {
        if (effectSP != null)
        {
            spParent.gameObject.SetActive(true);
            effectSP.gameObject.SetActive(true);
			effectSP.onAttackEvent = () => 
			{
				if (func != null)
					func();
				// Clearing the captured func makes any further attack events of this play do
				// nothing.
				func = null;
			};
            effectSP.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (string n) =>
                {
                    if (n == name2)
                    {
						effectSP.gameObject.SetActive(false);
                        spParent.gameObject.SetActive(false);
					}
                    else if (n == name1)
                    {
                        effectSP.transform.localPosition = new Vector3(-248.23f, 0, 0);
                    }
                }, name1, name2));
            // Moves the effect onto the matching slot item; if no item has this slot the position
            // is left as it was, and if several match, the last one wins.
            for (int i = 0; i < petSkillItemList.Count; i++)
            {
                if (petSkillItemList[i]._skillIndex == slotIndex)
                {
                    effectSP.transform.localPosition = petSkillItemList[i].transform.localPosition;
                }
            }
        }
    }

	/// <summary>
	/// Single-animation version of PlayLearnSkillSP: func runs on the first attack event and the
	/// effect hides when the animation ends.
	/// </summary>
	public void PlaySkillSP(string name, byte slotIndex ,System.Action func = null)
	{
		if (effectSP != null)
		{
			spParent.gameObject.SetActive(true);
			effectSP.gameObject.SetActive(true);
			effectSP.onAttackEvent = () => 
			{
				if (func != null)
					func();
				func = null;
			};
            effectSP.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (string n) =>
                {
                    if (n == name)
                    {
						effectSP.gameObject.SetActive(false);
                        spParent.gameObject.SetActive(false);
					}
                }, name));
			for (int i = 0; i < petSkillItemList.Count; i++)
			{
				if (petSkillItemList[i]._skillIndex == slotIndex)
				{
					effectSP.transform.localPosition = petSkillItemList[i].transform.localPosition;
				}
			}
		}
	}

    /// <summary>
    /// Unlike the other two methods, func runs when the animation completes rather than on an
    /// attack event, and the effect plays at a fixed position instead of over a slot.
    /// </summary>
    public void PlaySp(string name, System.Action func)
    {
        if (effectSP != null)
        {
            spParent.gameObject.SetActive(true);
            effectSP.gameObject.SetActive(true);
			effectSP.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (string n) =>
                {
                    if (n == name)
                    {
						spParent.gameObject.SetActive(false);
						effectSP.gameObject.SetActive(false);
						if (func != null)
							func();
						func = null;
                    }
                }, name));
            effectSP.transform.localPosition = new Vector3(-455.41f, -22.8f, 0);
        }
    }


    public void InitData(petInfo _info, ForgetSkill _forgetSkill)
    {
        info = _info;
        forgetSkill = _forgetSkill;
        // Destroys the previous pet's skill items before new ones are added, so the list only ever
        // holds this pet's slots.
        Clear();
        ShowGlow(info);

        ShowAttribute(_info);
        ShowAptitude(_info);
        attrParent.gameObject.SetActive(isShowAttr);
        aptitudeParent.gameObject.SetActive(!isShowAttr);
        fightLabel.text = info.proficiency.ToString();
        // The use level is drawn in red when the player's level is below it.
        string colorStr = Singleton<GameData>.Instance._roleInfo.lv >= info.useLv ? "[ffffff]" : "[F60000]";
        useLabel.text = colorStr + info.useLv + "[-]";

        PetSkillItem item;
        item = Instantiate(skillitem) as PetSkillItem;
        item.gameObject.SetActive(true);
        // The active skill always uses slot index 0 and sits at (-5.5, -86), which is grid cell 4
        // of the passive layout below.
        item.InitData(info.activeSkill, true, 0);
        item.transform.parent = this.transform;
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = new Vector3(-5.5f, -86, 0);
        petSkillItemList.Add(item);
        UIEventListener.Get(item.gameObject).SetHande(PetSkillItemClick);
        UIEventListener.Get(btn_change).SetHande(changeViewClick);
		foreach (KeyValuePair<byte, ushort> pair in info.dicSkill)
		{
			item = Instantiate(skillitem) as PetSkillItem;
			item.gameObject.SetActive(true);
			item.InitData(pair.Value, false, pair.Key);
			item.transform.parent = this.transform;
			item.transform.localScale = Vector3.one;
            // Keys 1 to 4 map to cells 0 to 3, and keys above 4 keep their own number, so cell 4
            // stays free for the active skill. For example, key 2 gives cell 1 at (-5.5, 19.8),
            // key 5 gives cell 5 at (100, -86), and key 6 gives cell 6 at (-111, -191.8).
            byte value = (byte)(pair.Key - 1);
            if (pair.Key > 4)
                value = pair.Key;
			item.transform.localPosition = new Vector3(-111 + 105.5f * (value % 3), 19.8f - 105.8f * (value / 3), 0);
            petSkillItemList.Add(item);
            // Slots below 6 are always clickable, so locked ones can be unlocked. Higher slots
            // respond only when their id read as a short is non-negative; for example, 65535 reads
            // as -1 and leaves that slot with no handler.
            if (pair.Key < 6)
            {
                UIEventListener.Get(item.gameObject).SetHande(PetSkillItemClick);
            }
            else
            {
                short skillId = (short)pair.Value;
                if (skillId >= 0)
                {
                        UIEventListener.Get(item.gameObject).SetHande(PetSkillItemClick);
                }
            }
		}
    }

    public void ShowGlow(petInfo _info)
    {
        // Growth is shown with two decimals, so 1.5 becomes "1.50".
        growLabel.text = _info.grow.ToString("f2");
    }

    public void ShowAttribute(petInfo _info)
    {
        for (int i = 0; i < attributeList.Count; i++)
        {
            Destroy(attributeList[i].gameObject);
        }
        attributeList.Clear();
        attributeDic.Clear();
        attributeDic.Add("生命", _info.getPetAttr()[ATTR_TYPE.ATTR_MAXHP].ToString());
        attributeDic.Add("物攻", _info.getPetAttr()[ATTR_TYPE.ATTR_PHYHARM].ToString());
        attributeDic.Add("物防", _info.getPetAttr()[ATTR_TYPE.ATTR_PHYDEF].ToString());
        attributeDic.Add("速度", _info.getPetAttr()[ATTR_TYPE.ATTR_SPEED].ToString());
        attributeDic.Add("法攻", _info.getPetAttr()[ATTR_TYPE.ATTR_MAGHARM].ToString());
        attributeDic.Add("法防", _info.getPetAttr()[ATTR_TYPE.ATTR_MAGDEF].ToString());

        int index = 0;
        // Cells are assigned in the dictionary's enumeration order, with three per row.
        foreach (KeyValuePair<string, string> pair in attributeDic)
        {
            GameObject atrGo = Instantiate(attribute) as GameObject;
            atrGo.SetActive(true);
            atrGo.transform.Find("NameLabel").GetComponent<UILabel>().text = pair.Key + ":";
            atrGo.transform.Find("ValueLabel").GetComponent<UILabel>().text = pair.Value;
            atrGo.transform.parent = attrParent;
            atrGo.transform.localScale = Vector3.one;
            // Columns are 120 apart and rows 35 apart: index 4 lands at (-35, 124).
            atrGo.transform.localPosition = new Vector3(-155+index%3*120, 159-index/3*35, 0);
            attributeList.Add(atrGo);
            index++;
        }
    }

    public void ShowAptitude(petInfo _info)
    {
        for (int i = 0; i < aptitudeList.Count; i++)
        {
            Destroy(aptitudeList[i]);
        }
        aptitudeList.Clear();
        aptitudeDic.Clear();
        // Each cap is the species maximum, keyed by the typeId string, plus the nature bonus,
        // keyed by the character's byte value as a string; a missing key in either table throws
        // KeyNotFoundException.
        Dictionary<string, ldbDefine.petAptitude> dicMax = Singleton<GameData>.Instance._ldb.getMaxPetAptitude();
        Dictionary<string, ldbDefine.petAptitudeByNature> dicNature = Singleton<GameData>.Instance._ldb.getPetAptitudeByNature();
        // Each value is stored as "current/cap" and split apart again when the bars are built.
        aptitudeDic.Add("生命资质", _info.aptitude.Hp_Aptitude + "/" + (dicMax[_info.typeId.ToString()].Hp_Aptitude + dicNature[((byte)_info.character).ToString()].Hp_Aptitude));
        aptitudeDic.Add("速度资质", _info.aptitude.Speed_Aptitude + "/" + (dicMax[_info.typeId.ToString()].Speed_Aptitude + dicNature[((byte)_info.character).ToString()].Speed_Aptitude));
        aptitudeDic.Add("物攻资质", _info.aptitude.PhyHarm_Aptitude + "/" + (dicMax[_info.typeId.ToString()].PhyHarm_Aptitude + dicNature[((byte)_info.character).ToString()].PhyHarm_Aptitude));
        aptitudeDic.Add("物防资质", _info.aptitude.PhyDef_Aptitude + "/" + (dicMax[_info.typeId.ToString()].PhyDef_Aptitude + dicNature[((byte)_info.character).ToString()].PhyDef_Aptitude));
        aptitudeDic.Add("法攻资质", _info.aptitude.MagHarm_Aptitude + "/" + (dicMax[_info.typeId.ToString()].MagHarm_Aptitude + dicNature[((byte)_info.character).ToString()].MagHarm_Aptitude));
        aptitudeDic.Add("法防资质", _info.aptitude.MagDef_Aptitude + "/" + (dicMax[_info.typeId.ToString()].MagDef_Aptitude + dicNature[((byte)_info.character).ToString()].MagDef_Aptitude));

        int index = 0;
        foreach (KeyValuePair<string, string> pair in aptitudeDic)
        {
            GameObject aptGo = Instantiate(aptitude) as GameObject;
            aptGo.SetActive(true);
            aptGo.transform.Find("lab").GetComponent<UILabel>().text = pair.Key + ":";
            string[] arr = pair.Value.Split('/');
            aptGo.transform.Find("val").GetComponent<UILabel>().text = arr[0];
            // The bar fills to current divided by cap: 1200 of 1500 gives 0.8. A zero cap gives
            // Infinity or NaN from the float division instead of throwing.
            aptGo.transform.Find("sd").GetComponent<UISprite>().fillAmount = float.Parse(arr[0]) / float.Parse(arr[1]);
            aptGo.transform.parent = aptitudeParent;
            aptGo.transform.localScale = Vector3.one;
            // Two columns 198.3 apart and rows 33 apart: index 3 lands at (56, 173).
            aptGo.transform.localPosition = new Vector3(-142.3f+198.3f*(index%2), 206f - 33 * (index/2), 0);
            aptitudeList.Add(aptGo);
            index++;
        }
    }

    /// <summary>
    /// Only the first item with this slot is affected.
    /// </summary>
    public void HideDiamond(byte slot)
    {
        for (int i = 0; i < petSkillItemList.Count; i++)
        {
            if (petSkillItemList[i]._skillIndex == slot)
            {
                petSkillItemList[i].HideDiamond();
                break;
            }
        }
    }

    public void RefreshSingleSkillItem(byte slot, ushort skillId)
    {
        for (int i = 0; i < petSkillItemList.Count; i++)
        {
            if (petSkillItemList[i]._skillIndex == slot)
            {
                // Rebinds one slot in place; slot 0 is treated as the active skill.
                petSkillItemList[i].InitData(skillId, slot == 0, slot);
                break;
            }
        }
    }

    void PetSkillItemClick(GameObject go, params object[] _params)
    {
        PetSkillItem petSkill = go.GetComponent<PetSkillItem>();

        // The active slot's item is larger, so the selection frame is scaled up by 1.124 to fit
        // it.
        if (petSkill._skillIndex == 0)
            selectPic.transform.localScale = Vector3.one * 1.124f;
        else
            selectPic.transform.localScale = Vector3.one;

        selectPic.gameObject.SetActive(true);
        selectPic.transform.localPosition = go.transform.localPosition;
        ushort st = petSkill._skillId;
        // Reading the ushort as a short turns ids of 32768 and above negative, for example 65535
        // becomes -1, which this method treats as a locked slot.
        short skillIndex = (short)st;
        if (skillIndex < 0)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("确定消耗" + Singleton<GameData>.Instance.getPetSkillUnLockSlotNeedDiamond(petSkill._skillIndex) + "元宝解锁技能槽吗?",
            (x) =>
            {
                x.Close();
                // The diamond cost is checked again after confirmation, against the balance at
                // that moment.
                if (Singleton<GameData>.Instance.getPetSkillUnLockSlotNeedDiamond(petSkill._skillIndex) > Singleton<GameData>.Instance._roleInfo.diamond)
                {
                    DDOLSingleton<UI_MsgBox>.Instance.NewBox("元宝不足");
                }
                else
                {
                    if (UnlockSkillFunc != null)
                        UnlockSkillFunc(info.id, petSkill._skillIndex);
                }
            },
            (x) =>
            {
                x.Close();
            });
        }
        else if (skillIndex == 0)
        {
            // Looks for at least one skill book in the bag that this slot can use.
            Dictionary<ushort, itemInfo> dItem = Singleton<GameData>.Instance._roleInfo.dItem;
            foreach (KeyValuePair<ushort, itemInfo> pair in dItem)
            {
                if (pair.Value.iType == ITEMTYPE.itITEM7 && Singleton<GameData>.Instance.checkInBag(pair.Value.slot))
                {
                    PETCHARACTER ch = Singleton<GameData>.Instance._ldb.getPetSkillDes(pair.Value.itemCount.typeId).character;
                    ldbDefine.PETSKILL_DES.SKILL_TYPE skillType = Singleton<GameData>.Instance._ldb.getPetSkillDes(pair.Value.itemCount.typeId).skillType;
                    // && binds tighter than ||, so slot 0 accepts only books whose skill type is
                    // 0, and every other slot accepts only SKILL_UNACTIVE books.
                    if (petSkill._skillIndex == 0 && skillType != 0 || petSkill._skillIndex != 0 && skillType != ldbDefine.PETSKILL_DES.SKILL_TYPE.SKILL_UNACTIVE)
                        continue;
                    // Books for a skill the pet already has in any slot are skipped.
                    if (info.getSkillSlot(pair.Value.itemCount.typeId) != -1)
                        continue;
                    // A book qualifies when its character matches the pet's or is CHARACTER_ALL.
                    if (info.character == ch || ch == PETCHARACTER.CHARACTER_ALL)
                    {
                        Singleton<uiMgr>.Instance.showUi<UI_PetLearnSkill_Panel>(uiDefine.UI_TYPE.UI_PETLearnSKILL, (_baseUi p) =>
                        {
                            p.initData(new UI_PetLearnSkill_Panel.PetLearnSkillStruct()
                                {
                                    pInfo = info,
                                    skillIndex = petSkill._skillIndex,
                                    cb_learnSkillFunc = LearnSkillFunc
                                });
                        });
                        // Opens the learn panel at the first qualifying book and stops; the panel
                        // gets only the pet, slot and callback, not the book.
                        return;
                    }
                }
            }

            // Reached only when no bag item passed every filter.
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("无可学习的技能书");
        }
        else
        {
            // A positive id means a learned skill, so the forget panel set by InitData opens for
            // it.
            forgetSkill.gameObject.SetActive(true);
            forgetSkill.InitData(info, st, petSkill._skillIndex);
        }
    }

    /// <summary>
    /// Flips between the stat grid and the aptitude grid and swaps the button sprite to match.
    /// </summary>
    void changeViewClick(GameObject go, params object[] _params)
    {
        if (!isShowAttr)
        {
            isShowAttr = true;
            go.GetComponent<UISprite>().spriteName = "cw_ajzz";
            attrParent.gameObject.SetActive(true);
            aptitudeParent.gameObject.SetActive(false);
        }
        else
        {
            isShowAttr = false;
            go.GetComponent<UISprite>().spriteName = "cw_ajsx";
            attrParent.gameObject.SetActive(false);
            aptitudeParent.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Destroys the current skill items and hides the selection frame.
    /// </summary>
    void Clear()
    {
        for (int i = 0; i < petSkillItemList.Count; i++)
        {
            Destroy(petSkillItemList[i].gameObject);
        }
        petSkillItemList.Clear();
        selectPic.gameObject.SetActive(false);
    }
}
