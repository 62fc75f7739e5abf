/*
 * Runs a screen that moves the quality level of one equipment piece onto another. When enabled, it
 * builds a scrollable list of rows, one per equipment piece that passes a level, slot and type
 * filter. The first row clicked becomes the source and the next valid click becomes the target;
 * two attribute panels show each choice. The inherit button passes both slots to cb_inherit.
 * Server replies arrive through cmdAssign: cb_qualityChange refreshes a row, and cb_Ok plays a
 * success animation and resets the selection. sourceInfo, targerInfo, needCoinNum and the two item
 * lists are shared state that every reset path clears together.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class WeaponInheritScript : MonoBehaviour
{
	public UITexture bg_inherit;

	public UIPanel left_Panel;

	public GameObject inheritBtn;

	public UILabel coinLabel;

	public UILabel qualityLabel;

	public InheritItem inheritItem;

	public InheritAttriItem attriItem;

	public SpinePlugin successSp;

	public UIPanel tipPanel;

	/// <summary>
	/// Receives the source slot and then the target slot. It is only called from InheritBtnClick
	/// once every check has passed.
	/// </summary>
	public Action<byte, byte> cb_inherit;

	/// <summary>
	/// Holds one row per eligible equipment piece, ordered by slot. The rows are rebuilt in each
	/// OnEnable and destroyed in OnDisable.
	/// </summary>
	private List<InheritItem> inheritItemList = new List<InheritItem>();

	private List<InheritAttriItem> attriItemList = new List<InheritAttriItem>();

	/// <summary>
	/// Holds the rows that share the source's iType, in display order. SortByType appends without
	/// clearing, so each reset path clears this list first.
	/// </summary>
	private List<InheritItem> sortItemList = new List<InheritItem>();

	private UIScrollView scrollView;

	/// <summary>
	/// Null means no source is chosen yet. InheritItemCLick only accepts a target while this is
	/// set.
	/// </summary>
	private structDefine.equipInfo sourceInfo;

	private structDefine.equipInfo targerInfo;

	/// <summary>
	/// The coin cost worked out when the source is picked. It stays zero while no source is chosen.
	/// </summary>
	private int needCoinNum;

	/// <summary>
	/// Awake runs once, so the two attribute panels are created only here, while the rows are
	/// recreated on every enable. The two handlers registered here are unregistered as the same
	/// pair in OnDestroy.
	/// </summary>
	private void Awake()
	{
		Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/weaponST/tjp_ccdi", delegate(Texture t, object p)
		{
			bg_inherit.mainTexture = t;
		});
		Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/weaponST/kuang", delegate(Texture t, object p)
		{
			tipPanel.transform.Find("Di").GetComponent<UITexture>().mainTexture = t;
		});
		Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/npc_lh/20511", delegate(Texture t, object p)
		{
			tipPanel.transform.Find("smithPic").GetComponent<UITexture>().mainTexture = t;
		});
		CreateInheritAttriItem();
		scrollView = left_Panel.GetComponent<UIScrollView>();
		UIEventListener.Get(inheritBtn).SetHande(InheritBtnClick);
		Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_equipQualityChange, cb_qualityChange);
		Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_equipQualityMove, cb_Ok);
	}

	private void OnDestroy()
	{
		Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_equipQualityChange, cb_qualityChange);
		Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_equipQualityMove, cb_Ok);
	}

	/// <summary>
	/// obj[0] is a success flag; a false result leaves the selection as it is. The animation's sort
	/// order is set five above this panel so it draws on top.
	/// </summary>
	private void cb_Ok(object[] obj)
	{
		bool flag = (bool)obj[0];
		successSp.SetSortOrder(base.transform.GetComponent<UIPanel>().sortingOrder + 5);
		if (flag)
		{
			successSp.gameObject.SetActive(true);
			successSp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate
			{
				// The close handler is attached only after the animation finishes, so it can't be
				// dismissed partway through.
				UIEventListener.Get(successSp.transform.Find("BoxCollider")).SetHande(CloseSp);
			}, "anim_1"));
			ClearAttrItem();
			sortItemList.Clear();
			sourceInfo = null;
			targerInfo = null;
			qualityLabel.text = string.Empty;
			coinLabel.text = string.Empty;
			needCoinNum = 0;
			for (int i = 0; i < inheritItemList.Count; i++)
			{
				inheritItemList[i].BeSelected(false);
				inheritItemList[i].gameObject.SetActive(true);
				inheritItemList[i].transform.localPosition = new Vector3(0f, 167 - 95 * i, 0f);
				inheritItemList[i].SetAlpha(inheritItemList[i].info.qualityLv <= 0);
				// SortByType disabled the source row's collider, so it is re-enabled here to make
				// that row clickable again.
				inheritItemList[i].gameObject.GetComponent<BoxCollider>().enabled = true;
			}
			scrollView.ResetPosition();
		}
	}

	private void CloseSp(GameObject go, params object[] _params)
	{
		successSp.gameObject.SetActive(false);
	}

	/// <summary>
	/// Replaces the data of every row whose slot matches the changed equipment and re-dims it if
	/// its quality dropped to zero or below.
	/// </summary>
	private void cb_qualityChange(object[] obj)
	{
		structDefine.equipInfo equipInfo = (structDefine.equipInfo)obj[0];
		for (int i = 0; i < inheritItemList.Count; i++)
		{
			if (equipInfo.slot == inheritItemList[i].info.slot)
			{
				inheritItemList[i].InitData(equipInfo);
				inheritItemList[i].SetAlpha(equipInfo.qualityLv <= 0);
			}
		}
	}

	/// <summary>
	/// Checks run in order: no callback or no source does nothing, then a missing target or too few
	/// coins shows a message. A source with zero quality silently does nothing. The coin check
	/// compares current coins against the cost fixed when the source was picked.
	/// </summary>
	private void InheritBtnClick(GameObject go, params object[] _params)
	{
		if (cb_inherit != null && sourceInfo != null)
		{
			if (targerInfo == null)
			{
				DDOLSingleton<UI_MsgBox>.Instance.NewBox("请选择传承目标");
			}
			else if (Singleton<GameData>.Instance._roleInfo.coins < needCoinNum)
			{
				DDOLSingleton<UI_MsgBox>.Instance.NewBox("铜钱不足");
			}
			else if (sourceInfo.qualityLv > 0)
			{
				cb_inherit((byte)sourceInfo.slot, (byte)targerInfo.slot);
			}
		}
	}

	/// <summary>
	/// After rebuilding the rows, this repeats the same eligibility filter and returns at the first
	/// match with the tip hidden. Only when nothing qualifies is the tip shown and the source
	/// panel's picture turned on.
	/// </summary>
	private void OnEnable()
	{
		CreateInheritItem();
		foreach (KeyValuePair<ushort, structDefine.itemInfo> item in Singleton<GameData>.Instance._roleInfo.dItem)
		{
			if (item.Value.isEquip)
			{
				structDefine.equipInfo equipInfo = (structDefine.equipInfo)item.Value;
				if (equipInfo.lv >= 10 && equipInfo.slot < Singleton<GameData>.Instance._ldb.getConfigInfo().bagIndexBegin + Singleton<GameData>.Instance._ldb.getConfigInfo().maxBagCount && (byte)equipInfo.iType < 7)
				{
					tipPanel.gameObject.SetActive(false);
					return;
				}
			}
		}
		tipPanel.gameObject.SetActive(true);
		attriItemList[0].ShowPic(true);
	}

	private void CreateInheritAttriItem()
	{
		// Index 0 is the source panel at x -193 and index 1 is the target panel at x 138.5.
		// SetFlag(i == 0) is what AttriItemCLick later reads back as isSoure.
		for (int i = 0; i < 2; i++)
		{
			InheritAttriItem inheritAttriItem = UnityEngine.Object.Instantiate(attriItem);
			inheritAttriItem.transform.parent = base.transform.Find("Right");
			inheritAttriItem.transform.localScale = Vector3.one;
			inheritAttriItem.transform.localPosition = new Vector3((i == 0) ? (-193f) : 138.5f, 60f, 0f);
			inheritAttriItem.gameObject.SetActive(true);
			inheritAttriItem.SetFlag(i == 0);
			UIEventListener.Get(inheritAttriItem.gameObject).SetHande(AttriItemCLick);
			attriItemList.Add(inheritAttriItem);
		}
	}

	/// <summary>
	/// Clicking the source panel drops both choices and restores the full list. Clicking the target
	/// panel drops only the target and deselects the rows, so the list stays filtered by the
	/// source's type.
	/// </summary>
	private void AttriItemCLick(GameObject go, params object[] _params)
	{
		InheritAttriItem component = go.GetComponent<InheritAttriItem>();
		if (component.isSoure && sourceInfo != null)
		{
			sourceInfo = null;
			targerInfo = null;
			attriItemList[0].Clear();
			attriItemList[1].Clear();
			attriItemList[0].ShowPic(true);
			attriItemList[1].ShowPic(false);
			SortByType(null);
		}
		else if (!component.isSoure && sourceInfo != null && targerInfo != null)
		{
			targerInfo = null;
			attriItemList[1].Clear();
			attriItemList[1].ShowPic(true);
			for (int i = 0; i < inheritItemList.Count; i++)
			{
				inheritItemList[i].BeSelected(false);
			}
		}
	}

	/// <summary>
	/// With a source, rows of any other iType are hidden and the matching rows are stacked from the
	/// top. For example, with rows of types A, B and A and a source of type A, rows 0 and 2 are
	/// placed at y 167 and 72. The source row is dimmed and its collider disabled so it can't be
	/// picked as its own target. With null, every row is shown, deselected and re-dimmed by
	/// quality.
	/// </summary>
	private void SortByType(structDefine.equipInfo sInfo)
	{
		if (sInfo != null)
		{
			for (int i = 0; i < inheritItemList.Count; i++)
			{
				if (inheritItemList[i].info.iType == sInfo.iType)
				{
					sortItemList.Add(inheritItemList[i]);
				}
				else
				{
					inheritItemList[i].gameObject.SetActive(false);
				}
			}
			for (int i = 0; i < sortItemList.Count; i++)
			{
				sortItemList[i].transform.localPosition = new Vector3(0f, 167 - 95 * i, 0f);
				if (sortItemList[i].info.slot == sInfo.slot)
				{
					sortItemList[i].SetAlpha(true);
					sortItemList[i].gameObject.GetComponent<BoxCollider>().enabled = false;
				}
				else
				{
					sortItemList[i].SetAlpha(false);
				}
			}
		}
		else
		{
			sortItemList.Clear();
			qualityLabel.text = string.Empty;
			coinLabel.text = string.Empty;
			needCoinNum = 0;
			for (int i = 0; i < inheritItemList.Count; i++)
			{
				inheritItemList[i].BeSelected(false);
				inheritItemList[i].gameObject.SetActive(true);
				inheritItemList[i].transform.localPosition = new Vector3(0f, 167 - 95 * i, 0f);
				inheritItemList[i].SetAlpha(inheritItemList[i].info.qualityLv <= 0);
				inheritItemList[i].gameObject.GetComponent<BoxCollider>().enabled = true;
			}
		}
		scrollView.ResetPosition();
	}

	/// <summary>
	/// Builds the rows from equipment with lv at least 10, a slot below bagIndexBegin + maxBagCount
	/// and an iType byte below 7. Each row sits 95 units below the previous one, starting at y 167.
	/// </summary>
	private void CreateInheritItem()
	{
		Dictionary<ushort, structDefine.itemInfo> dItem = Singleton<GameData>.Instance._roleInfo.dItem;
		List<structDefine.equipInfo> list = new List<structDefine.equipInfo>();
		foreach (KeyValuePair<ushort, structDefine.itemInfo> item in dItem)
		{
			if (item.Value.isEquip)
			{
				structDefine.equipInfo value = (structDefine.equipInfo)item.Value;
				if (value.lv >= 10 && value.slot < Singleton<GameData>.Instance._ldb.getConfigInfo().bagIndexBegin + Singleton<GameData>.Instance._ldb.getConfigInfo().maxBagCount && (byte)value.iType < 7)
				{
					list.Add(value);
				}
			}
		}
		list.Sort(delegate(structDefine.equipInfo x, structDefine.equipInfo y)
		{
			int result = 0;
			result = x.slot.CompareTo(y.slot);
			return result;
		});
		for (int j = 0; j < list.Count; j++)
		{
			InheritItem inheritItem = UnityEngine.Object.Instantiate(this.inheritItem);
			inheritItem.transform.parent = left_Panel.transform;
			inheritItem.transform.localScale = Vector3.one;
			inheritItem.transform.localPosition = new Vector3(0f, 167 - 95 * j, 0f);
			inheritItem.InitData(list[j]);
			inheritItem.SetAlpha(list[j].qualityLv <= 0);
			inheritItem.gameObject.SetActive(true);
			UIEventListener.Get(inheritItem.gameObject).SetHande(InheritItemCLick);
			// Holding the icon opens the item popup for that row's equipment, and releasing it
			// closes the popup.
			UIEventListener.Get(inheritItem.transform.Find("icon")).onPress = itemIconOnpress;
			inheritItemList.Add(inheritItem);
		}
		scrollView.ResetPosition();
	}

	private void itemIconOnpress(GameObject go, bool state)
	{
		if (state)
		{
			Singleton<uiMgr>.Instance.showUi<UI_PopupInfo_Panel>(uiDefine.UI_TYPE.UI_POPITEMINFO, delegate(_baseUi ui)
			{
				UI_PopupInfo_Panel.PoPupStruct o = new UI_PopupInfo_Panel.PoPupStruct
				{
					eqInfo = go.transform.parent.GetComponent<InheritItem>().info,
					canUse = UI_PopupInfo_Panel.ItemCanUse.None
				};
				ui.initData(o);
				ui.transform.localPosition = new Vector3(50f, -20f, 0f);
			});
		}
		else
		{
			Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_POPITEMINFO);
		}
	}

	/// <summary>
	/// The first valid click sets the source; rows with quality zero or below are refused. Later
	/// clicks set or replace the target, which needs a level at least the source's and a quality
	/// strictly lower. For example, source quality 3 against target quality 3 is refused. An early
	/// return leaves the current row highlight unchanged.
	/// </summary>
	private void InheritItemCLick(GameObject go, params object[] _params)
	{
		InheritItem component = go.GetComponent<InheritItem>();
		if (sourceInfo == null)
		{
			if (component.info.qualityLv <= 0)
			{
				DDOLSingleton<UI_MsgBox>.Instance.NewBox("0品质的不能传承");
				return;
			}
			sourceInfo = component.info;
			attriItemList[0].InitData(sourceInfo);
			attriItemList[0].ShowPic(false);
			attriItemList[1].ShowPic(true);
			qualityLabel.text = "传承品质 +" + sourceInfo.qualityLv;
			needCoinNum = Singleton<GameData>.Instance.getEquipQualityMoveToNeedCoins((byte)sourceInfo.qualityLv);
			// NGUI color tags make the cost white when affordable and red otherwise; "[-]" ends
			// the color.
			string text = (Singleton<GameData>.Instance._roleInfo.coins >= needCoinNum) ? "[ffffff]" : "[f60000]";
			coinLabel.text = text + needCoinNum + "[-]";
			SortByType(sourceInfo);
		}
		else if (sourceInfo != null)
		{
			if (sourceInfo.lv > component.info.lv)
			{
				DDOLSingleton<UI_MsgBox>.Instance.NewBox("传承目标的等级不能低于传承装备的等级");
				return;
			}
			if (sourceInfo.qualityLv <= component.info.qualityLv)
			{
				DDOLSingleton<UI_MsgBox>.Instance.NewBox("传承装备的品质必须大于传承目标的品质");
				return;
			}
			targerInfo = component.info;
			attriItemList[1].InitData(targerInfo);
			attriItemList[1].ShowPic(false);
		}
		for (int i = 0; i < inheritItemList.Count; i++)
		{
			if (inheritItemList[i].info.slot == component.info.slot)
			{
				inheritItemList[i].BeSelected(true);
			}
			else
			{
				inheritItemList[i].BeSelected(false);
			}
		}
	}

	/// <summary>
	/// Destroying the rows makes the next OnEnable rebuild them from the current inventory. The
	/// attribute panels are kept but cleared.
	/// </summary>
	private void OnDisable()
	{
		ClearInheritItem();
		ClearAttrItem();
		sortItemList.Clear();
		sourceInfo = null;
		targerInfo = null;
		qualityLabel.text = string.Empty;
		coinLabel.text = string.Empty;
		needCoinNum = 0;
	}

	private void ClearInheritItem()
	{
		for (int i = 0; i < inheritItemList.Count; i++)
		{
			// Unity's Destroy removes objects at the end of the frame, but the list is emptied
			// straight away so the stale rows are no longer referenced.
			UnityEngine.Object.Destroy(inheritItemList[i].gameObject);
		}
		inheritItemList.Clear();
	}

	private void ClearAttrItem()
	{
		for (int i = 0; i < attriItemList.Count; i++)
		{
			attriItemList[i].Clear();
			attriItemList[i].ShowPic(false);
		}
	}
}
