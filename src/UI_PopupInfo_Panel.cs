/*
 * Shows a popup for one inventory item, built from a PoPupStruct passed to initData, with buttons
 * that act on that item. initData calls Clear, picks a background and a button set from isEquip
 * and canUse, and then calls SetItemInfo to fill in the name, icon, frame, attributes and
 * descriptions. SetItemInfo writes under whatever transform it is given, so ShowCompare reuses it
 * to fill a nested copy with the item equipped under the same type key. Button handlers check bag,
 * warehouse, job and level through GameData, then call the struct's Use, Onput or Split callbacks
 * and usually close the popup. onShow and onHide subscribe and unsubscribe the count-change and
 * delete notifications that keep an open popup in step with its item.
 */
using Common;
using System;
using UnityEngine;

public class UI_PopupInfo_Panel : _baseUi {
	/// <summary>
	/// Data for the item on display. Every button handler and both notification callbacks read slot
	/// and typeId from it, so initData must set it before any of them run.
	/// </summary>
	private UI_PopupInfo_Panel.PoPupStruct pps;

	public override void initData(object data) {
		// Clear runs first so a reused panel keeps no background, button or text from the previous
		// item. The branches below then turn on only the background they need.
		this.Clear();
		this.pps = (UI_PopupInfo_Panel.PoPupStruct)data;
		// Default collider for the equipment layouts. The non-equipment branches below replace
		// both center and size to fit their smaller backgrounds.
		base.transform.GetComponent<BoxCollider>().center = Vector3.zero;
		base.transform.GetComponent<BoxCollider>().size = new Vector3(376f, 528f, 100f);
		// Equipment and non-equipment items use separate background objects. Within each group,
		// canUse picks which buttons are shown and which handler each one calls.
		if (this.pps.eqInfo.isEquip) {
			// None on equipment shows the plain equipment background with no buttons.
			if (this.pps.canUse == UI_PopupInfo_Panel.ItemCanUse.None) {
				base.transform.Find("EquipBG_p").gameObject.SetActive(true);
				this.SetType(true);
			} else if (this.pps.canUse == UI_PopupInfo_Panel.ItemCanUse.XX) {
				// XX shows one button, the first of the two-button group, wired to OnPutEQ.
				base.transform.Find("UseEquipBG_p").gameObject.SetActive(true);
				base.transform.Find("UseEquipBG_p/One").gameObject.SetActive(true);
				base.transform.Find("UseEquipBG_p/Two").gameObject.SetActive(false);
				base.transform.Find("UseEquipBG_p/One").GetComponent<UISprite>().spriteName = "aj1";
				UIEventListener.Get(base.transform.Find("UseEquipBG_p/One")).SetHande(new UIEventListener.VoidDelegate(this.OnPutEQ), new object[0]);
				this.SetType(true);
			} else if (this.pps.canUse == UI_PopupInfo_Panel.ItemCanUse.FRQC) {
				base.transform.Find("UseEquipBG_p").gameObject.SetActive(true);
				base.transform.Find("UseEquipBG_p/One").gameObject.SetActive(true);
				base.transform.Find("UseEquipBG_p/Two").gameObject.SetActive(false);
				// The one button moves the item between bag and warehouse. Its sprite depends on
				// where the slot is now, and both cases call FRQC, which checks the location again
				// when clicked.
				if (Singleton<GameData>.Instance.checkInBag(this.pps.eqInfo.slot)) {
					base.transform.Find("UseEquipBG_p/One").GetComponent<UISprite>().spriteName = "ck_aj1";
					UIEventListener.Get(base.transform.Find("UseEquipBG_p/One")).SetHande(new UIEventListener.VoidDelegate(this.FRQC), new object[0]);
				} else if (Singleton<GameData>.Instance.checkInWareHouse(this.pps.eqInfo.slot)) {
					base.transform.Find("UseEquipBG_p/One").GetComponent<UISprite>().spriteName = "ck_aj2";
					UIEventListener.Get(base.transform.Find("UseEquipBG_p/One")).SetHande(new UIEventListener.VoidDelegate(this.FRQC), new object[0]);
				}
				this.SetType(true);
			} else if (this.pps.canUse == UI_PopupInfo_Panel.ItemCanUse.ZBFJ) {
				// ZBFJ shows the two-button group with OnPut and Split. ShowCompare may then open
				// the comparison copy and move the whole panel sideways.
				base.transform.Find("UseEquipBG_p").gameObject.SetActive(true);
				base.transform.Find("UseEquipBG_p/One").gameObject.SetActive(false);
				base.transform.Find("UseEquipBG_p/Two").gameObject.SetActive(true);
				UIEventListener.Get(base.transform.Find("UseEquipBG_p/Two/OnPut")).SetHande(new UIEventListener.VoidDelegate(this.OnPutEQ), new object[0]);
				UIEventListener.Get(base.transform.Find("UseEquipBG_p/Two/Split")).SetHande(new UIEventListener.VoidDelegate(this.SplitEQ), new object[0]);
				this.ShowCompare();
				this.SetType(true);
			}
		} else if (this.pps.canUse == UI_PopupInfo_Panel.ItemCanUse.NSY) {
			// NSY on a non-equipment item shows the use button wired to UseItem.
			base.transform.Find("UseItemBG_p").gameObject.SetActive(true);
			base.transform.Find("ItemBG_p").gameObject.SetActive(false);
			base.transform.Find("UseItemBG_p/UseBtn").GetComponent<UISprite>().spriteName = "use1";
			UIEventListener.Get(base.transform.Find("UseItemBG_p/UseBtn")).SetHande(new UIEventListener.VoidDelegate(this.UseItem), new object[0]);
			// The item backgrounds are smaller than the equipment ones, so the collider is raised
			// by 76.7 and shrunk to match.
			base.transform.GetComponent<BoxCollider>().center = new Vector3(0f, 76.7f, 0f);
			base.transform.GetComponent<BoxCollider>().size = new Vector3(326f, 380f, 100f);
		} else if (this.pps.canUse == UI_PopupInfo_Panel.ItemCanUse.FRQC) {
			base.transform.Find("UseItemBG_p").gameObject.SetActive(true);
			base.transform.Find("ItemBG_p").gameObject.SetActive(false);
			base.transform.GetComponent<BoxCollider>().center = new Vector3(0f, 76.7f, 0f);
			base.transform.GetComponent<BoxCollider>().size = new Vector3(326f, 380f, 100f);
			// Same bag/warehouse choice as the equipment case, but on the item background's single
			// use button.
			if (Singleton<GameData>.Instance.checkInBag(this.pps.eqInfo.slot)) {
				base.transform.Find("UseItemBG_p/UseBtn").GetComponent<UISprite>().spriteName = "ck_aj1";
				UIEventListener.Get(base.transform.Find("UseItemBG_p/UseBtn")).SetHande(new UIEventListener.VoidDelegate(this.FRQC), new object[0]);
			} else if (Singleton<GameData>.Instance.checkInWareHouse(this.pps.eqInfo.slot)) {
				base.transform.Find("UseItemBG_p/UseBtn").GetComponent<UISprite>().spriteName = "ck_aj2";
				UIEventListener.Get(base.transform.Find("UseItemBG_p/UseBtn")).SetHande(new UIEventListener.VoidDelegate(this.FRQC), new object[0]);
			}
		} else if (this.pps.canUse == UI_PopupInfo_Panel.ItemCanUse.None) {
			// None on a non-equipment item shows the info-only background, which gets the smallest
			// collider of all the layouts.
			base.transform.Find("ItemBG_p").gameObject.SetActive(true);
			base.transform.Find("UseItemBG_p").gameObject.SetActive(false);
			base.transform.GetComponent<BoxCollider>().center = new Vector3(0f, 116.3f, 0f);
			base.transform.GetComponent<BoxCollider>().size = new Vector3(324f, 290f, 100f);
		}
		// The mask is active only for SHOW. HIDE, or any other value, leaves it inactive.
		base.transform.Find("Mask").gameObject.SetActive(this.pps.maskShowType == UI_PopupInfo_Panel.MaskShowType.SHOW);
		// The main panel is filled last. For ZBFJ, ShowCompare has already filled the nested copy
		// before this call.
		this.SetItemInfo(this.pps.eqInfo, base.transform);
	}

	/// <summary>
	/// Each background texture is assigned when its async load returns, but cb_finished is called
	/// at once without waiting. The panel can therefore be handed back before its backgrounds are
	/// set. tck_k4 is shared by both equipment backgrounds.
	/// </summary>
	public override void initRes(Action<UnityEngine.Object> cb_finished) {
		this.setFont(base.transform);
		Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/popTick/tck_k4", null, delegate(Texture t, object go) {
			base.transform.Find("EquipBG_p").GetComponent<UITexture>().mainTexture = t;
			base.transform.Find("UseEquipBG_p").GetComponent<UITexture>().mainTexture = t;
		});
		Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/popTick/tck_k5", null, delegate(Texture t, object go) {
			base.transform.Find("UseItemBG_p").GetComponent<UITexture>().mainTexture = t;
		});
		Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/popTick/tck_k6", null, delegate(Texture t, object go) {
			base.transform.Find("ItemBG_p").GetComponent<UITexture>().mainTexture = t;
		});
		Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/popTick/tck_k7", null, delegate(Texture t, object go) {
		});
		Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, delegate(Texture t, object p) {
			base.transform.Find("Mask").GetComponent<UITexture>().mainTexture = t;
		});
		cb_finished(this);
	}

	/// <summary>
	/// Removing a subscription with new delegate instances works because C# delegates compare equal
	/// when they wrap the same method on the same target.
	/// </summary>
	public override void onHide() {
		this.Clear();
		Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_itemCount, new Action<object[]>(this.cbItemChange));
		Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_itemDel, new Action<object[]>(this.cbItemDel));
	}

	/// <summary>
	/// Hides the four backgrounds, empties the text labels and the count, hides every star, the
	/// selection marker, the nested comparison copy, both comparison arrows and the scope label.
	/// Name, Type, Func and From are not reset here because SetItemInfo either overwrites or hides
	/// them on every call.
	/// </summary>
	private void Clear() {
		base.transform.Find("EquipBG_p").gameObject.SetActive(false);
		base.transform.Find("UseItemBG_p").gameObject.SetActive(false);
		base.transform.Find("ItemBG_p").gameObject.SetActive(false);
		base.transform.Find("UseEquipBG_p").gameObject.SetActive(false);
		base.transform.Find("Info/baseInfo").GetComponent<UILabel>().text = string.Empty;
		base.transform.Find("Info/plusInfo").GetComponent<UILabel>().text = string.Empty;
		base.transform.Find("Info/reMake").GetComponent<UILabel>().text = string.Empty;
		base.transform.Find("Info/Maker").GetComponent<UILabel>().text = string.Empty;
		base.transform.Find("Info/Item/Num").GetComponent<UILabel>().text = string.Empty;
		// SetUI_Level only ever turns stars on, so every star is turned off here first.
		for (int i = 0; i < base.transform.Find("Info/Item/Stars").childCount; i++) {
			base.transform.Find("Info/Item/Stars").GetChild(i).gameObject.SetActive(false);
		}
		DDOLSingleton<UI_SelectItem>.Instance.HideSelect();
		// ShowCompare turns the nested copy back on only when an equipped item with a matching
		// type key exists.
		base.transform.Find("UI_PopupInfo_Panel(Clone)").gameObject.SetActive(false);
		base.transform.Find("Info/plus1").gameObject.SetActive(false);
		base.transform.Find("Info/plus2").gameObject.SetActive(false);
		base.transform.Find("Info/scope").gameObject.SetActive(false);
	}

	/// <summary>
	/// Subscribes the two item notifications for as long as the popup is open. It also registers
	/// the OnPut button with the guide system under a fixed key string.
	/// </summary>
	public override void onShow() {
		Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_itemCount, new Action<object[]>(this.cbItemChange));
		Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_itemDel, new Action<object[]>(this.cbItemDel));
		BtnGuideRegisterMgr.Instance.Register(base.transform.Find("UseEquipBG_p/Two/OnPut").gameObject, "10004,3|10024,3");
	}

	/// <summary>
	/// Sorting order and depth get the same value, so the panel draws and sorts consistently at the
	/// level the caller assigns.
	/// </summary>
	public override void setSortOrder(int sortOrder) {
		base.transform.GetComponent<UIPanel>().sortingOrder = sortOrder;
		base.transform.GetComponent<UIPanel>().depth = sortOrder;
	}

	/// <summary>
	/// On each left mouse press, casts a ray from the UI camera through the cursor. The popup
	/// closes when the ray hits a collider whose name is none of the three listed. A press that
	/// hits no collider leaves it open.
	/// </summary>
	private void Update() {
		if (Input.GetMouseButtonDown(0)) {
			Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit raycastHit;
			if (Physics.Raycast(ray, out raycastHit) && raycastHit.collider.name != "UI_PopupInfo_Panel(Clone)" && raycastHit.collider.name != "Mask" && raycastHit.collider.name != "BackbagItem") {
				Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_POPITEMINFO);
			}
		}
	}

	/// <summary>
	/// Fills the info block under _t instead of this panel, so one method serves both the main
	/// panel and the nested comparison copy. text starts as the default frame name, which equipment
	/// replaces with a frame chosen by item color. text2 starts as the item name and gets color
	/// tags and the quality suffix.
	/// </summary>
	private void SetItemInfo(structDefine.itemInfo _eqInfo, Transform _t) {
		Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + _eqInfo.itemCount.typeId, null, delegate(Texture t, object p) {
			_t.Find("Info/Item").GetComponent<UITexture>().mainTexture = t;
		});
		// A count of 1 or less leaves the Num label as it was.
		if (_eqInfo.itemCount.count > 1) {
			_t.Find("Info/Item/Num").GetComponent<UILabel>().text = _eqInfo.itemCount.count.ToString();
		}
		string text = "itemkuang2";
		string text2 = Singleton<GameData>.Instance._ldb.getItemDes(_eqInfo.itemCount.typeId).itemName;
		GameObject gameObject = _t.Find("Info/baseInfo").gameObject;
		UILabel component = _t.Find("Info/qualityInfo1").GetComponent<UILabel>();
		UILabel component2 = _t.Find("Info/qualityInfo2").GetComponent<UILabel>();
		UILabel component3 = _t.Find("Info/Name").GetComponent<UILabel>();
		UILabel component4 = _t.Find("Info/Maker").GetComponent<UILabel>();
		// Equipment path: it moves the icon and name, shows stars from the intensify level, colors
		// the name and maker by item color, and builds the job/level, base attribute, range and
		// special attribute texts.
		if (_eqInfo.isEquip) {
			_t.Find("Info/Item").localPosition = new Vector3(-102.66f, 188f, 0f);
			_t.Find("Info/Name").localPosition = new Vector3(-45f, 217f, 0f);
			_t.Find("Info/Type").localPosition = new Vector3(-45f, 192f, 0f);
			structDefine.equipInfo equipInfo = (structDefine.equipInfo)_eqInfo;
			this.SetUI_Level(equipInfo.getIntensify(), _t);
			string text3 = string.Empty;
			text = Singleton<GameData>.Instance.getFrameName(equipInfo.getItemColor());
			// Quality level is added to the name. For example, qualityLv 3 gives the name followed
			// by two spaces and "+3".
			if (equipInfo.qualityLv > 0) {
				text2 = text2 + "  +" + equipInfo.qualityLv;
			}
			// Default maker outline color, which only the white case overrides. For a color with
			// no case, the name stays untagged and text3 stays empty.
			component4.effectColor = new Color(0.85490197f, 0.87058824f, 0.87058824f);
			switch (equipInfo.getItemColor()) {
			case dataDefine.ITEM_COLOR.COLOR_WHITE:
				component3.effectStyle = UILabel.Effect.Outline8;
				text2 = "[ffffff]" + text2 + "[-]";
				text3 = "[ffffff]<" + equipInfo.maker + " 打造>";
				component4.effectColor = new Color(0.5764706f, 0.34901962f, 0.23921569f);
				break;
			case dataDefine.ITEM_COLOR.COLOR_BLUE:
				component3.effectStyle = UILabel.Effect.None;
				text2 = Singleton<config>.Instance.blue(text2);
				text3 = Singleton<config>.Instance.blue("<" + equipInfo.maker + " 打造>");
				break;
			case dataDefine.ITEM_COLOR.COLOR_GREEN:
				component3.effectStyle = UILabel.Effect.None;
				text2 = Singleton<config>.Instance.green(text2);
				text3 = Singleton<config>.Instance.green("<" + equipInfo.maker + " 打造>");
				break;
			case dataDefine.ITEM_COLOR.COLOR_PURPLE:
				component3.effectStyle = UILabel.Effect.None;
				text2 = Singleton<config>.Instance.purple(text2);
				text3 = Singleton<config>.Instance.purple("<" + equipInfo.maker + " 打造>");
				break;
			}
			UILabel component5 = _t.Find("Info/scope").GetComponent<UILabel>();
			_t.Find("Info/Item/Quality").GetComponent<UILabel>().text = string.Empty;
			string text4 = "[7E5A5AFF]职\u3000\u3000业: ";
			// The job text turns red when the item's job is not the role's job. Job value 0 is
			// accepted like a match, the same rule OnPutEQ enforces.
			if (equipInfo.job == Singleton<GameData>.Instance._roleInfo.job || equipInfo.job == (dataDefine.JOB)0) {
				text4 += Singleton<GameData>.Instance.GetJobName(equipInfo.job);
			} else {
				text4 = text4 + "[C00000FF]" + Singleton<GameData>.Instance.GetJobName(equipInfo.job) + "[-]";
			}
			string text5 = " ";
			// The level requirement turns red when the role is below the item level. For example,
			// role level 30 with item level 35 shows 35 in red.
			if (Singleton<GameData>.Instance._roleInfo.lv >= equipInfo.lv) {
				text5 = equipInfo.lv + "级";
			} else {
				text5 = "[C00000FF]" + equipInfo.lv + "级[-]";
			}
			text4 = text4 + "\n等级限制: " + text5 + "[-]";
			_t.Find("Info/Type").GetComponent<UILabel>().text = text4;
			string text6 = string.Empty;
			// SetTypeName spaces out the attribute names so names of different lengths line up.
			// SetType(ref, ref) then pads the two values with full-width spaces to equal length.
			string text7 = this.SetTypeName(Singleton<GameData>.Instance._ldb.getAttrName(equipInfo.base_attr1.type));
			string text8 = this.SetTypeName(Singleton<GameData>.Instance._ldb.getAttrName(equipInfo.base_attr2.type));
			text7 += ":";
			text8 += ":";
			string text9 = equipInfo.base_attr1.val.ToString();
			string text10 = equipInfo.base_attr2.val.ToString();
			this.SetType(ref text9, ref text10);
			string text11 = text6;
			text6 = string.Concat(new object[]
			{
				text11,
				string.Empty,
				text7,
				"  ",
				text9
			});
			text11 = text6;
			text6 = string.Concat(new string[]
			{
				text11,
				"\n",
				text8,
				"  ",
				text10
			});
			// text12 keeps the two base attribute lines for baseInfo, because text6 is rebuilt
			// next for the scope label. The scope label shows each attribute's min and max from
			// getEquipAttrRange, cast to short. For example, min 10 and max 20 show as (10-20).
			string text12 = text6;
			text6 = string.Concat(new object[]
			{
				"范围(",
				(short)Singleton<GameData>.Instance._ldb.getEquipAttrRange(_eqInfo.itemCount.typeId).attr1.minVal,
				"-",
				(short)Singleton<GameData>.Instance._ldb.getEquipAttrRange(_eqInfo.itemCount.typeId).attr1.maxVal,
				")"
			});
			text11 = text6;
			text6 = string.Concat(new object[]
			{
				text11,
				"\n范围(",
				(short)Singleton<GameData>.Instance._ldb.getEquipAttrRange(_eqInfo.itemCount.typeId).attr2.minVal,
				"-",
				(short)Singleton<GameData>.Instance._ldb.getEquipAttrRange(_eqInfo.itemCount.typeId).attr2.maxVal,
				")"
			});
			component5.text = text6;
			component5.gameObject.SetActive(true);
			gameObject.SetActive(true);
			// baseInfo is also used by the non-equipment path with a different font size, spacing,
			// overflow and outline. Each path sets the style it needs before writing text.
			UILabel component6 = gameObject.GetComponent<UILabel>();
			component6.overflowMethod = UILabel.Overflow.ResizeFreely;
			component6.fontSize = 22;
			component6.spacingY = 26;
			component6.effectStyle = UILabel.Effect.Outline8;
			component6.text = text12;
			gameObject.transform.localPosition = new Vector3(-125f, 92f, 0f);
			// Quality bonus labels show "+value" only when it is above zero. For example, 2.5
			// shows "+2.5"; otherwise the label is emptied.
			if (equipInfo.getQualityBase1() > 0.0) {
				component.text = "+" + equipInfo.getQualityBase1();
			} else {
				component.text = string.Empty;
			}
			if (equipInfo.getQualityBase2() > 0.0) {
				component2.text = "+" + equipInfo.getQualityBase2();
			} else {
				component2.text = string.Empty;
			}
			string text13 = string.Empty;
			string text14 = string.Empty;
			string text15 = string.Empty;
			UILabel component7 = _t.Find("Info/plusInfo").GetComponent<UILabel>();
			// Weapons name their special attributes through getAttrDes with the item's job; other
			// equipment uses getAttrName.
			if (_eqInfo.iType == dataDefine.ITEMTYPE.itWEAPON) {
				text14 = Singleton<GameData>.Instance._ldb.getAttrDes(equipInfo.attr1.type, equipInfo.job).name + ": ";
				text15 = Singleton<GameData>.Instance._ldb.getAttrDes(equipInfo.attr2.type, equipInfo.job).name + ": ";
			} else {
				text14 = Singleton<GameData>.Instance._ldb.getAttrName(equipInfo.attr1.type) + ": ";
				text15 = Singleton<GameData>.Instance._ldb.getAttrName(equipInfo.attr2.type) + ": ";
			}
			component7.effectStyle = UILabel.Effect.Outline8;
			// A name counts as missing when the lookup gave an empty string or "None", which
			// leaves ": " or "None: ". Two valid names give two lines padded to equal width, one
			// valid name gives a single line, and none gives placeholder text without outline. A
			// value of zero or less shows the grey inactive marker instead of "+value".
			if (text14 != ": " && text14 != "None: " && text15 != "None: " && text15 != ": ") {
				this.SetType(ref text14, ref text15);
				text11 = text13;
				text13 = text11 + "[FF6363FF]" + text14 + "[-]" + ((equipInfo.attr1.val <= 0) ? "[9E8383FF]未激活" : ("[FF6363FF]+" + equipInfo.attr1.val));
				text11 = text13;
				text13 = text11 + "\n[FF6363FF]" + text15 + "[-]" + ((equipInfo.attr2.val <= 0) ? "[9E8383FF]未激活" : ("[FF6363FF]+" + equipInfo.attr2.val));
			} else if (text14 != ": " && text14 != "None: ") {
				text11 = text13;
				text13 = text11 + "[FF6363FF]" + text14 + "[-] " + ((equipInfo.attr1.val <= 0) ? "[9E8383FF]未激活" : ("[FF6363FF]+" + equipInfo.attr1.val)) + "[-]";
			} else if (text15 != ": " && text15 != "None: ") {
				text11 = text13;
				text13 = text11 + "[FF6363FF]" + text15 + "[-] " + ((equipInfo.attr2.val <= 0) ? "[9E8383FF]未激活" : ("[FF6363FF]+" + equipInfo.attr2.val)) + "[-]";
			} else {
				component7.effectStyle = UILabel.Effect.None;
				text13 = "[9E8383FF]         无特殊属性[-]";
			}
			component7.gameObject.SetActive(true);
			component7.text = text13;
			string text16 = "[7E5A5AFF]";
			text16 += Singleton<GameData>.Instance._ldb.getItemDes(_eqInfo.itemCount.typeId).des;
			_t.Find("Info/reMake").gameObject.SetActive(true);
			_t.Find("Info/reMake").GetComponent<UILabel>().text = text16;
			_t.Find("Info/Maker").gameObject.SetActive(true);
			// The maker line is written only when maker is non-blank after trimming. Otherwise the
			// label keeps its current text, which Clear empties on the main panel.
			if (equipInfo.maker.Trim() != string.Empty) {
				component4.text = text3;
			}
			_t.Find("Info/Func").gameObject.SetActive(false);
			_t.Find("Info/From").gameObject.SetActive(false);
		} else {
			// Non-equipment path: it uses different icon positions, a white name, no quality
			// labels, a type line, the description in baseInfo, and function and source lines. It
			// hides the equipment-only labels.
			_t.Find("Info/Item").localPosition = new Vector3(-88f, 196f, 0f);
			_t.Find("Info/Name").localPosition = new Vector3(-36.5f, 217f, 0f);
			_t.Find("Info/Type").localPosition = new Vector3(-36.5f, 192f, 0f);
			component3.effectStyle = UILabel.Effect.Outline8;
			text2 = "[ffffff]" + text2 + "[-]";
			component.text = string.Empty;
			component2.text = string.Empty;
			string text17 = string.Empty;
			text17 = text17 + "[76504AFF]类型：" + Singleton<GameData>.Instance._ldb.getItemDes(_eqInfo.itemCount.typeId).typeName;
			_t.Find("Info/Type").GetComponent<UILabel>().text = text17;
			string text18 = "[76504AFF]" + Singleton<GameData>.Instance._ldb.getItemDes(_eqInfo.itemCount.typeId).des;
			gameObject.SetActive(true);
			UILabel component8 = gameObject.GetComponent<UILabel>();
			component8.fontSize = 20;
			component8.spacingY = 4;
			component8.text = text18;
			component8.width = 232;
			// A fixed width of 232 with ResizeHeight lets long descriptions wrap and grow downward
			// instead of widening the label.
			component8.overflowMethod = UILabel.Overflow.ResizeHeight;
			component8.effectStyle = UILabel.Effect.None;
			gameObject.transform.localPosition = new Vector3(-118f, 70f, 0f);
			_t.Find("Info/Func").gameObject.SetActive(true);
			string text19 = "[4285a4]" + Singleton<GameData>.Instance._ldb.getItemDes(_eqInfo.itemCount.typeId).func;
			_t.Find("Info/Func").GetComponent<UILabel>().text = text19;
			_t.Find("Info/From").GetComponent<UILabel>().text = "[4285a4]" + Singleton<GameData>.Instance._ldb.getItemDes(_eqInfo.itemCount.typeId).getAdd;
			_t.Find("Info/From").gameObject.SetActive(true);
			_t.Find("Info/reMake").gameObject.SetActive(false);
			_t.Find("Info/plusInfo").gameObject.SetActive(false);
			_t.Find("Info/Maker").gameObject.SetActive(false);
		}
		component3.text = text2;
		// Loads the frame picked above: the default name for non-equipment, or the color-based
		// name for equipment.
		Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + text, null, delegate(Texture t, object p) {
			_t.Find("Info/Item/ItemFrame").GetComponent<UITexture>().mainTexture = t;
		});
	}

	/// <summary>
	/// Each full 5 levels adds one tck_1 star, and the remainder adds tck_2 stars after them. For
	/// example, level 12 gives tck_1 at children 0 and 1 and tck_2 at 2 and 3. The child index is
	/// passed as the load parameter so each callback knows its star. Indexes of 5 or more are
	/// skipped, so at most five stars show. Level 0 returns before Stars is activated.
	/// </summary>
	private void SetUI_Level(short _level, Transform _t) {
		Transform Level = _t.Find("Info/Item/Stars");
		if (_level == 0) {
			return;
		}
		int num = _level / 5;
		for (int i = 0; i < num; i++) {
			Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", i, delegate(UIAtlas a, object p) {
				if ((int)p < 5) {
					Level.GetChild((int)p).GetComponent<UISprite>().atlas = a;
					Level.GetChild((int)p).GetComponent<UISprite>().spriteName = "tck_1";
					Level.GetChild((int)p).gameObject.SetActive(true);
				}
			});
		}
		int num2 = num;
		int num3 = (int)(_level - num * 5);
		for (int j = 0; j < num3; j++) {
			Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", num2, delegate(UIAtlas a, object p) {
				if ((int)p < 5) {
					Level.GetChild((int)p).GetComponent<UISprite>().atlas = a;
					Level.GetChild((int)p).GetComponent<UISprite>().spriteName = "tck_2";
					Level.GetChild((int)p).gameObject.SetActive(true);
				}
			});
			num2++;
		}
		Level.gameObject.SetActive(true);
	}

	/// <summary>
	/// For typeIds 11651 through 11656 inclusive, use is refused when the sum of the six role stats
	/// is at least the role level. For example, level 20 with a sum of 20 is refused. All other
	/// items go straight to Use with the slot.
	/// </summary>
	private void UseItem(GameObject go, params object[] _param) {
		if (this.pps.eqInfo.itemCount.typeId >= 11651 && this.pps.eqInfo.itemCount.typeId <= 11656) {
			getRoleInfo roleInfo = Singleton<GameData>.Instance._roleInfo;
			if ((int)(roleInfo.feat + roleInfo.agi + roleInfo.lucky + roleInfo.mag + roleInfo.str + roleInfo.vit) >= Singleton<GameData>.Instance._roleInfo.lv) {
				DDOLSingleton<UI_MsgBox>.Instance.NewBox("您不能再使用该药水啦");
				return;
			}
			this.pps.Use(this.pps.eqInfo.slot);
		} else {
			this.pps.Use(this.pps.eqInfo.slot);
		}
	}

	/// <summary>
	/// When the slot is in the bag or fashion area, this equips. The job must match or be 0, and
	/// the item level must not exceed the role level; then Onput gets the item type as its second
	/// argument. When checkOnPut holds, this unequips into the slot from getFashionEmptySlot or
	/// getBagEmptySlot, where 0 means none is free. Failed job or level checks return without
	/// closing the popup; every other path closes it.
	/// </summary>
	private void OnPutEQ(GameObject go, params object[] _param) {
		if (Singleton<GameData>.Instance.checkInBag(this.pps.eqInfo.slot) || Singleton<GameData>.Instance.checkInFashion(this.pps.eqInfo.slot)) {
			structDefine.equipInfo equipInfo = (structDefine.equipInfo)this.pps.eqInfo;
			if (equipInfo.job == Singleton<GameData>.Instance._roleInfo.job || equipInfo.job == (dataDefine.JOB)0) {
				if ((int)equipInfo.lv <= Singleton<GameData>.Instance._roleInfo.lv) {
					this.pps.Onput(this.pps.eqInfo.slot, (ushort)this.pps.eqInfo.iType);
				} else {
					DDOLSingleton<UI_MsgBox>.Instance.NewBox("等级不足");
					return;
				}
			} else {
				DDOLSingleton<UI_MsgBox>.Instance.NewBox("职业不符");
				return;
			}
		} else if (Singleton<GameData>.Instance.checkOnPut(this.pps.eqInfo.slot)) {
			if (this.pps.eqInfo.iType == dataDefine.ITEMTYPE.itFASHION) {
				if (Singleton<GameData>.Instance._roleInfo.getFashionEmptySlot() == 0) {
					DDOLSingleton<UI_MsgBox>.Instance.NewBox("时装满了");
				} else {
					this.pps.Onput(this.pps.eqInfo.slot, Singleton<GameData>.Instance._roleInfo.getFashionEmptySlot());
				}
			} else if (Singleton<GameData>.Instance._roleInfo.getBagEmptySlot() == 0) {
				DDOLSingleton<UI_MsgBox>.Instance.NewBox("背包满了");
			} else {
				this.pps.Onput(this.pps.eqInfo.slot, Singleton<GameData>.Instance._roleInfo.getBagEmptySlot());
			}
		}
		Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_POPITEMINFO);
	}

	/// <summary>
	/// Only items above level 1 can be split, and only after confirming. Confirm calls Split, then
	/// closes the message box and the popup. Cancel closes just the message box.
	/// </summary>
	private void SplitEQ(GameObject go, params object[] _param) {
		structDefine.equipInfo equipInfo = (structDefine.equipInfo)this.pps.eqInfo;
		if ((int)equipInfo.lv > 1) {
			DDOLSingleton<UI_MsgBox>.Instance.NewBox("确定分解该物品吗", delegate(UI_MsgBox x) {
				this.pps.Split(this.pps.eqInfo.slot);
				x.Close();
				Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_POPITEMINFO);
			}, delegate(UI_MsgBox x) {
				x.Close();
			});
		} else {
			DDOLSingleton<UI_MsgBox>.Instance.NewBox("该物品不能被分解");
		}
	}

	/// <summary>
	/// Moves the item to the other side of bag and warehouse. It first looks for a non-equipment
	/// item with the same typeId already there (a typeId of 0 means none was found) and targets
	/// that slot; otherwise it targets an empty slot. A result of 0 means the side is full: a
	/// message is shown and the method returns without closing the popup.
	/// </summary>
	private void FRQC(GameObject go, params object[] _param) {
		if (Singleton<GameData>.Instance.checkInBag(this.pps.eqInfo.slot)) {
			if (Singleton<GameData>.Instance._roleInfo.getWareHouseItemByTypeId(this.pps.eqInfo.itemCount.typeId).itemCount.typeId != 0 && !Singleton<GameData>.Instance._roleInfo.getWareHouseItemByTypeId(this.pps.eqInfo.itemCount.typeId).isEquip) {
				this.pps.Onput(this.pps.eqInfo.slot, Singleton<GameData>.Instance._roleInfo.getWareHouseItemByTypeId(this.pps.eqInfo.itemCount.typeId).slot);
			} else {
				if (Singleton<GameData>.Instance._roleInfo.getWareHouseEmptySlot() == 0) {
					DDOLSingleton<UI_MsgBox>.Instance.NewBox("你的仓库已经满了");
					return;
				}
				this.pps.Onput(this.pps.eqInfo.slot, Singleton<GameData>.Instance._roleInfo.getWareHouseEmptySlot());
			}
		} else if (Singleton<GameData>.Instance.checkInWareHouse(this.pps.eqInfo.slot)) {
			if (Singleton<GameData>.Instance._roleInfo.getItemByTypeId(this.pps.eqInfo.itemCount.typeId).itemCount.typeId != 0 && !Singleton<GameData>.Instance._roleInfo.getItemByTypeId(this.pps.eqInfo.itemCount.typeId).isEquip) {
				this.pps.Onput(this.pps.eqInfo.slot, Singleton<GameData>.Instance._roleInfo.getItemByTypeId(this.pps.eqInfo.itemCount.typeId).slot);
			} else {
				if (Singleton<GameData>.Instance._roleInfo.getBagEmptySlot() == 0) {
					DDOLSingleton<UI_MsgBox>.Instance.NewBox("你的背包已经满了");
					return;
				}
				this.pps.Onput(this.pps.eqInfo.slot, Singleton<GameData>.Instance._roleInfo.getBagEmptySlot());
			}
		}
		Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_POPITEMINFO);
	}

	/// <summary>
	/// true gives the higher label positions used by every equipment layout in initData.
	/// </summary>
	private void SetType(bool flag) {
		if (flag) {
			base.transform.Find("Info/plusInfo").localPosition = new Vector3(-7f, -44f, 0f);
			base.transform.Find("Info/reMake").localPosition = new Vector3(0f, -115.2f, 0f);
			base.transform.Find("Info/Maker").localPosition = new Vector3(0f, -161.8f, 0f);
		} else {
			base.transform.Find("Info/plusInfo").localPosition = new Vector3(0f, -65f, 0f);
			base.transform.Find("Info/reMake").localPosition = new Vector3(0f, -171f, 0f);
			base.transform.Find("Info/Maker").localPosition = new Vector3(0f, -222f, 0f);
		}
	}

	private void SetType(ref string _attr1, ref string _attr2) {
		if (_attr1.Length > _attr2.Length) {
			while (_attr1.Length > _attr2.Length) {
				_attr2 += "　";
			}
		} else if (_attr1.Length < _attr2.Length) {
			while (_attr1.Length < _attr2.Length) {
				_attr1 += "　";
			}
		}
	}

	/// <summary>
	/// A 3-character name gets a space after each character. A 2-character name gets two full-width
	/// spaces between its characters. A 4-character name is kept as is. Any other length returns an
	/// empty string.
	/// </summary>
	private string SetTypeName(string s) {
		char[] array = s.ToCharArray();
		string text = string.Empty;
		if (array.Length == 3) {
			text += array[0];
			text += " ";
			text += array[1];
			text += " ";
			text += array[2];
			text += " ";
		}
		if (array.Length == 4) {
			text = s;
		}
		if (array.Length == 2) {
			text += array[0];
			text += "　　";
			text += array[1];
		}
		return text;
	}

	/// <summary>
	/// Looks up dItem with the item type as key. If an entry exists, it fills the nested copy with
	/// it and compares each base attribute against the equipped attribute of the same type, quality
	/// bonus included. jt1 marks the shown item higher and jt2 lower; equal values show no arrow.
	/// For example, 50+2 against 48+0 gives jt1. The panel then moves 246 right to make room.
	/// </summary>
	private void ShowCompare() {
		Transform transform = base.transform.Find("UI_PopupInfo_Panel(Clone)");
		structDefine.equipInfo equipInfo = (structDefine.equipInfo)this.pps.eqInfo;
		if (Singleton<GameData>.Instance._roleInfo.dItem.ContainsKey((ushort)equipInfo.iType)) {
			transform.gameObject.SetActive(true);
			structDefine.itemInfo eqInfo = Singleton<GameData>.Instance._roleInfo.dItem[(ushort)equipInfo.iType];
			this.SetItemInfo(eqInfo, transform);
			structDefine.equipInfo equipInfo2 = (structDefine.equipInfo)eqInfo;
			if (equipInfo.base_attr1.type == equipInfo2.base_attr1.type) {
				if (equipInfo.base_attr1.val + equipInfo.getQualityBase1() > equipInfo2.base_attr1.val + equipInfo2.getQualityBase1()) {
					this.SetCompare(true, base.transform.Find("Info/plus1").GetComponent<UISprite>());
				} else if (equipInfo.base_attr1.val + equipInfo.getQualityBase1() < equipInfo2.base_attr1.val + equipInfo2.getQualityBase1()) {
					this.SetCompare(false, base.transform.Find("Info/plus1").GetComponent<UISprite>());
				}
			} else if (equipInfo.base_attr1.type == equipInfo2.base_attr2.type) {
				if (equipInfo.base_attr1.val + equipInfo.getQualityBase1() > equipInfo2.base_attr2.val + equipInfo2.getQualityBase2()) {
					this.SetCompare(true, base.transform.Find("Info/plus1").GetComponent<UISprite>());
				} else if (equipInfo.base_attr1.val + equipInfo.getQualityBase1() < equipInfo2.base_attr2.val + equipInfo2.getQualityBase2()) {
					this.SetCompare(false, base.transform.Find("Info/plus1").GetComponent<UISprite>());
				}
			}
			if (equipInfo.base_attr2.type == equipInfo2.base_attr1.type) {
				if (equipInfo.base_attr2.val + equipInfo.getQualityBase2() > equipInfo2.base_attr1.val + equipInfo2.getQualityBase1()) {
					this.SetCompare(true, base.transform.Find("Info/plus2").GetComponent<UISprite>());
				} else if (equipInfo.base_attr2.val + equipInfo.getQualityBase2() < equipInfo2.base_attr1.val + equipInfo2.getQualityBase1()) {
					this.SetCompare(false, base.transform.Find("Info/plus2").GetComponent<UISprite>());
				}
			} else if (equipInfo.base_attr2.type == equipInfo2.base_attr2.type) {
				if (equipInfo.base_attr2.val + equipInfo.getQualityBase2() > equipInfo2.base_attr2.val + equipInfo2.getQualityBase2()) {
					this.SetCompare(true, base.transform.Find("Info/plus2").GetComponent<UISprite>());
				} else if (equipInfo.base_attr2.val + equipInfo.getQualityBase2() < equipInfo2.base_attr2.val + equipInfo2.getQualityBase2()) {
					this.SetCompare(false, base.transform.Find("Info/plus2").GetComponent<UISprite>());
				}
			}
			base.transform.localPosition = new Vector3(246f, 0f, 0f);
		}
	}

	/// <summary>
	/// true selects jt1 and false selects jt2. The arrow is shown either way.
	/// </summary>
	private void SetCompare(bool falg, UISprite us) {
		if (falg) {
			us.spriteName = "jt1";
		} else {
			us.spriteName = "jt2";
		}
		us.gameObject.SetActive(true);
	}

	/// <summary>
	/// objs[0] is the changed item. Only a matching slot updates the count, and a count of 1 or
	/// less empties the label.
	/// </summary>
	private void cbItemChange(object[] objs) {
		structDefine.itemInfo itemInfo = (structDefine.itemInfo)objs[0];
		if (itemInfo.slot == this.pps.eqInfo.slot) {
			UILabel component = base.transform.Find("Info/Item/Num").GetComponent<UILabel>();
			if (itemInfo.itemCount.count > 1) {
				component.text = itemInfo.itemCount.count.ToString();
			} else {
				component.text = string.Empty;
			}
		}
	}

	/// <summary>
	/// objs[0] is the deleted slot as a ushort. The popup closes when that slot is the one on
	/// display.
	/// </summary>
	private void cbItemDel(object[] objs) {
		ushort value = (ushort)objs[0];
		if (value == this.pps.eqInfo.slot) {
			Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_POPITEMINFO);
		}
	}

	/// <summary>
	/// Chooses the layout and buttons in initData. Some values are handled only for equipment or
	/// only for non-equipment items.
	/// </summary>
	public enum ItemCanUse {
		None,
		NSY,
		FRQC,
		XX,
		ZBFJ
	}

	public enum MaskShowType {
		SHOW,
		HIDE
	}

	/// <summary>
	/// Everything initData needs: the item, the layout choice, the mask choice and the action
	/// callbacks. Each callback gets the item's slot first. Onput's second argument is either a
	/// destination slot or, when equipping from the bag or fashion area, the item type.
	/// </summary>
	public struct PoPupStruct {
		public structDefine.itemInfo eqInfo;

		public UI_PopupInfo_Panel.ItemCanUse canUse;

		public Action<ushort> Use;

		public Action<ushort, ushort> Onput;

		public Action<ushort> Split;

		public UI_PopupInfo_Panel.MaskShowType maskShowType;
	}
}
