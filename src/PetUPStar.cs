/*
 * Drives a pet upgrade panel with four tabs: reset, growth, star-up and aptitude. InitData stores
 * the pet, then resetCount enables or greys out each action button from item stock and remaining
 * uses, and initUseItem builds or refreshes four item slots whose clicks switch the visible tab.
 * Confirmed actions do not change data here; they raise PetUpStarFunc or PetuseItem for outside
 * code. That code is expected to call RefreshAptitude or resetCount once the pet changes.
 * PlayXiuxingSp chains two spine animations and then runs a callback.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using structDefine;
using dataDefine;

public class PetUPStar : MonoBehaviour
{
	public UITexture bg;
	public UILabel upStardes;
	public Transform spParent;
	public UITexture refreshIcon;
	public UITexture upStarIcon;
	public UITexture growUpIcon;
	public UITexture aptitudeIcon;
	public Transform btn_Refresh;
	public Transform btn_UpSatr;
	public Transform btn_GrowUp;
	public Transform btn_Aptitude;
	public GameObject s_maxSatr;
	public UILabel growDesLable;
	public UILabel aptitudeDesLable;
	public Transform refreshParent;
	public Transform upStarParent;
	public Transform growUpParent;
	public Transform aptitudeParent;
	public UITexture selected;
	public useItem useItem;
	public Transform itemPanel;
	/// <summary>
	/// Both spine instances are created in Awake's async callbacks, so they stay null until their
	/// prefabs have loaded.
	/// </summary>
	private SpinePlugin xiuxingSp;
	private SpinePlugin xiuxingLightSp;

	/// <summary>
	/// Item counts used by one reset, growth or aptitude action. They feed both the stock check in
	/// hasEnoughItem and the count passed to PetuseItem.
	/// </summary>
	private short needRefresh = 1;

	private short needGrowUp = 1;

	private short needAptitude = 1;

	/// <summary>
	/// Field initializers run when the component is constructed, so the config data in GameData
	/// must already be loaded by then.
	/// </summary>
	private ushort refreshIconId = GameData.Instance._ldb.getConfigInfo().resetPetNeedItem;
	private ushort growUpIconId = GameData.Instance._ldb.getConfigInfo().strengthenPetGrowNeedItem;
	private ushort aptitudeIconId = GameData.Instance._ldb.getConfigInfo().addPetAptitudeNeedItem;

	/// <summary>
	/// Raised with the pet id after star-up is confirmed.
	/// </summary>
	public System.Action<uint> PetUpStarFunc;
	/// <summary>
	/// Raised with the pet id, the bag slot of the consumed item and the count to use.
	/// </summary>
	public System.Action<uint, ushort, ushort> PetuseItem;

	private petInfo info;
	private bool enoughItem;
	private bool enoughRefresh;
	private bool enoughGrowUp;
	private bool enoughAptitude;

	private ushort jingpoId;

	private List<useItem> lsUseItem = new List<useItem>();

	/// <summary>
	/// Runs each time the panel is enabled, so a new random tip is shown every time. Next(n) yields
	/// an index from 0 to n-1.
	/// </summary>
	private void OnEnable()
	{
		System.Random rd = new System.Random();
		int r = rd.Next(GameData.Instance._ldb.getPetUpStarTipsList.Count);
		upStardes.text = GameData.Instance._ldb.getPetUpStarTipsList[r];
	}

	private void Awake()
	{
		// All four action buttons and the four item icons are wired once, in Awake, not on every
		// enable.
		UIEventListener.Get(btn_UpSatr).SetHande(UpStarClick);
		UIEventListener.Get(btn_Refresh).SetHande(RefreshClick);
		UIEventListener.Get(btn_GrowUp).SetHande(GrowUpClick);
		UIEventListener.Get(btn_Aptitude).SetHande(AptitudeClick);

		UIEventListener.Get(refreshIcon.transform).onPress = itemInfOnPress;
		UIEventListener.Get(upStarIcon.transform).onPress = itemInfOnPress;
		UIEventListener.Get(growUpIcon.transform).onPress = itemInfOnPress;
		UIEventListener.Get(aptitudeIcon.transform).onPress = itemInfOnPress;

		//按钮图片
		resLoad.Instance.loadResAsync<Texture>("BigBg/ui/playerInfo/cw_05_sx", null,
			(Texture t, object p) =>
			{
				bg.mainTexture = t;
			});
		resLoad.Instance.loadResAsync<Texture>("Icon/item/11405", null,
			 (Texture t, object p) =>
			 {
				 refreshIcon.mainTexture = t;
			 });
		resLoad.Instance.loadResAsync<Texture>("Icon/item/11406", null,
			(Texture t, object p) =>
			{
				growUpIcon.mainTexture = t;
			});
		resLoad.Instance.loadResAsync<Texture>("Icon/item/11404", null,
			(Texture t, object p) =>
			{
				aptitudeIcon.mainTexture = t;
			});
		resLoad.Instance.loadResAsync<Texture>("Icon/item/sgzf_04_gx", null,
			(Texture t, object p) =>
			{
				selected.mainTexture = t;
			});
        //修行特效
        resLoad.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/petSkill/xiuxing", null,
            (SpinePlugin sp, object p) =>
            {
                // The loaded prefab is cloned and parked under spParent, hidden until
                // PlayXiuxingSp needs it.
                xiuxingSp = UnityEngine.Object.Instantiate(sp) as SpinePlugin;
                xiuxingSp.transform.parent = spParent;
                xiuxingSp.transform.localScale = Vector3.one*100;
                xiuxingSp.transform.localPosition = new Vector3(-447.79f, 98.49f, 0f);
                xiuxingSp.gameObject.SetActive(false);
            });
        resLoad.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/petSkill/xiuxingLight", null,
            (SpinePlugin sp, object p) =>
            {
                xiuxingLightSp = UnityEngine.Object.Instantiate(sp) as SpinePlugin;
                xiuxingLightSp.transform.parent = spParent;
                xiuxingLightSp.transform.localScale = Vector3.one * 100;
                xiuxingLightSp.transform.localPosition = new Vector3(0f, 224f, 0f);
                xiuxingLightSp.gameObject.SetActive(false);
            });
	}

	#region Button Action
	void UpStarClick(GameObject go, params object[] _params)
	{
		if (info != null)
		{
			// Star 3 counts as the cap here, matching resetCount, which hides the star-up button
			// and shows s_maxSatr at 3.
			if (info.star >= 3)
			{
				DDOLSingleton<UI_MsgBox>.Instance.NewBox("宠物已经满星,无法升星");
				return;
			}
			DDOLSingleton<UI_MsgBox>.Instance.NewBox("确定升星吗",
			(UI_MsgBox b) =>
			{
				if (null != PetUpStarFunc)
				{
					PetUpStarFunc(info.id);
				}
				// Enables the "shade" object under the grandparent. Only the star-up and reset
				// confirmations do this.
				transform.parent.parent.Find("shade").gameObject.SetActive(true);
				b.Close();
			},
			(UI_MsgBox b) =>
			{
				b.Close();
			});
		}

	}

	void RefreshClick(GameObject go, params object[] _params)
	{
		// The bag item is looked up before the null check; its slot is read only inside the
		// confirm callback.
		var item = GameData.Instance._roleInfo.getItemByTypeId(refreshIconId);
		if (info != null)
		{
            DDOLSingleton<UI_MsgBox>.Instance.NewBox(ERROR.SHOW_PET_RESET1,
            (UI_MsgBox b) =>
            {
                if (null != PetuseItem)
                {
                    PetuseItem(info.id, item.slot, (ushort)needRefresh);
                }
                transform.parent.parent.Find("shade").gameObject.SetActive(true);
                b.Close();
            },
            (UI_MsgBox b) =>
            {
                b.Close();
            });
		}
	}

	void GrowUpClick(GameObject go, params object[] _params)
	{
		var item = GameData.Instance._roleInfo.getItemByTypeId(growUpIconId);
		if (info != null)
		{
			if (info.canEatCnt <= 0)
			{
				DDOLSingleton<UI_MsgBox>.Instance.NewBox("强化次数已用完");
				return;
			}
			DDOLSingleton<UI_MsgBox>.Instance.NewBox("确定强化宠物成长吗?",
			(UI_MsgBox b) =>
			{
				if (null != PetuseItem)
				{
					PetuseItem(info.id, item.slot, (ushort)needGrowUp);
				}
				b.Close();
			},
			(UI_MsgBox b) =>
			{
				b.Close();
			});
		}

	}

	void AptitudeClick(GameObject go, params object[] _params)
	{
		var item = GameData.Instance._roleInfo.getItemByTypeId(aptitudeIconId);
		if (info != null)
		{
            // Remaining uses are the star's maximum minus the uses spent. For example, a maximum
            // of 5 with 5 spent gives 0, and the action is refused.
            if (GameData.Instance.getMaxAptitudeUseCount(info.star) - info.aptitudeUseCount <= 0)
			{
				DDOLSingleton<UI_MsgBox>.Instance.NewBox("提升次数已用完");
                return;
			}
			DDOLSingleton<UI_MsgBox>.Instance.NewBox("确定提升宠物资质吗?",
			(UI_MsgBox b) =>
			{
				if (null != PetuseItem)
				{
					PetuseItem(info.id, item.slot, (ushort)needAptitude);
				}
                b.Close();
			},
			(UI_MsgBox b) =>
			{
				b.Close();
			});
		}

	}
	#endregion
    /// <summary>
    /// Plays xiuxingSp once. When it finishes, it is hidden and xiuxingLightSp plays. When that
    /// finishes, spParent is hidden and func runs. If xiuxingSp has not loaded yet, nothing plays
    /// and func is not called.
    /// </summary>
    public void PlayXiuxingSp(System.Action func)
    {
        if(xiuxingSp != null)
        {
            spParent.gameObject.SetActive(true);
            xiuxingSp.gameObject.SetActive(true);
            xiuxingSp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,(string n1)=>
                {
                    xiuxingSp.gameObject.SetActive(false);
                    xiuxingLightSp.gameObject.SetActive(true);
                    xiuxingLightSp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,(string n2)=>
                        {
                            spParent.gameObject.SetActive(false);
                            xiuxingLightSp.gameObject.SetActive(false);
                            if (func != null)
                            {
                                func();
                            }
                            // Clearing func keeps a second completion callback from running it
                            // again.
                            func = null;
                        }),new string[]{ "anim_1"});
                }),new string[]{"anim_1"});
        }
    }

	/// <summary>
	/// Needed before any click handler does anything, since each one checks info first.
	/// </summary>
	public void InitData(petInfo _info)
	{
		info = _info;
		resetCount();
		initUseItem();
	}

	/// <summary>
	/// Counts the active skill unless it reads as -1 when cast to short, then adds each dicSkill
	/// value that is non-negative as a short. For example, an activeSkill of 0xFFFF and values {12,
	/// 0xFFFF, 30} give 0 + 2 = 2.
	/// </summary>
	int SlotNum()
	{
		int skillNum = 0;
		skillNum = (short)info.activeSkill == -1 ? 0 : 1;
		foreach (KeyValuePair<byte, ushort> kvp in info.dicSkill)
		{
			short skilid = (short)kvp.Value;
			if (skilid >= 0)
			{
				skillNum += 1;
			}
		}
		return skillNum;
	}

	//更新按钮显示状态 
	public void resetCount()
	{
		// The star-up material is the pet type's jingpo item. Its required count depends on the
		// current star.
		var petConfig = GameData.Instance._ldb.getPetConfigInfo(info.typeId);
		ushort itemTypeId = petConfig.jingpoTypeId;
		var needStarItemCount = GameData.Instance.getPetStarLvNeedItemCount(info.star);
		enoughItem = hasEnoughItem(itemTypeId, needStarItemCount);

		resLoad.Instance.loadResAsync<Texture>(
			"Icon/item/" + itemTypeId, null,
			(Texture t, object p) =>
			{
				upStarIcon.mainTexture = t;
			});

		// Each button gets a normal sprite when usable and a grey one otherwise. Its BoxCollider
		// is switched in step, so a greyed button ignores clicks.
		btn_UpSatr.GetComponent<UISprite>().spriteName = enoughItem ? "cw_aj1" : "cw_aj5";
		btn_UpSatr.GetComponent<BoxCollider>().enabled = enoughItem;
		s_maxSatr.SetActive(info.star >= 3);
		btn_UpSatr.gameObject.SetActive(info.star < 3);

		enoughRefresh = hasEnoughItem(refreshIconId, needRefresh);
		btn_Refresh.GetComponent<UISprite>().spriteName = enoughRefresh ? "cw_aj2" : "cw_aj6";
		btn_Refresh.GetComponent<BoxCollider>().enabled = enoughRefresh;

		enoughGrowUp = hasEnoughItem(growUpIconId, needGrowUp);
		// Growth needs both enough items and canEatCnt above zero.
		btn_GrowUp.GetComponent<UISprite>().spriteName = enoughGrowUp && info.canEatCnt > 0 ? "cw_aj3" : "cw_aj4";
		btn_GrowUp.GetComponent<BoxCollider>().enabled = enoughGrowUp && info.canEatCnt > 0;
		// The text uses NGUI color markup, where [RRGGBB] starts a color and [-] ends it.
		growDesLable.text = "[F6D1BD]消耗材料提高宠物[834a96]成长值[-]，成长值不受等级影响[-]\r\n[b54242]剩余次数:" + info.canEatCnt +"[-]";
		
		enoughAptitude = hasEnoughItem(aptitudeIconId, needAptitude);
		btn_Aptitude.GetComponent<UISprite>().spriteName = enoughAptitude && (GameData.Instance.getMaxAptitudeUseCount(info.star) - info.aptitudeUseCount > 0) ? "cw_aj7" : "cw_aj8";
		btn_Aptitude.GetComponent<BoxCollider>().enabled = enoughAptitude && (GameData.Instance.getMaxAptitudeUseCount(info.star) - info.aptitudeUseCount > 0);
		aptitudeDesLable.text = "[F6D1BD]消耗资质药可提高宠物[834a96]所有资质[-]，资质不受等级影响[-]\r\n[b54242]剩余次数:" + (GameData.Instance.getMaxAptitudeUseCount(info.star) - info.aptitudeUseCount) + "[-]";
	}

	/// <summary>
	/// info is always replaced, but the display refresh and cb run only when typeId is the aptitude
	/// item.
	/// </summary>
	public void RefreshAptitude(petInfo pInfo, ushort typeId, System.Action cb = null)
	{
		info = pInfo;
		if (typeId == aptitudeIconId)
		{
			resetCount();
			initUseItem();

			if (cb != null)
			{
				cb();
			}
		}
	}

	/// <summary>
	/// Slot order in listType matches the names "0" to "3" that UseItemClick maps to the reset,
	/// growth, star-up and aptitude tabs. The first call creates the slots; later calls only update
	/// counts through resetNum.
	/// </summary>
	public void initUseItem()
	{
		jingpoId = GameData.Instance._ldb.getPetConfigInfo(info.typeId).jingpoTypeId;
		ushort[] listType = {refreshIconId, growUpIconId, jingpoId, aptitudeIconId };
		if (lsUseItem.Count > 0)
		{
			for (int i = 0; i < lsUseItem.Count; i++)
			{
				int neenNum = 0;
				// The jingpo check comes first, so if the jingpo id equals another material's id,
				// the slot uses the star-up count.
				if (listType[i] == jingpoId)
				{
					neenNum = GameData.Instance.getPetStarLvNeedItemCount(info.star);
				}
				else if (listType[i] == refreshIconId)
				{
					neenNum =  needRefresh;
				}
				else if (listType[i] == growUpIconId)
				{
					neenNum = needGrowUp;
				}
				else
				{
					neenNum = needAptitude;
				}

				structDefine.itemInfo myItem = GameData.Instance._roleInfo.getItemByTypeId(listType[i]);
				int itemNum = myItem.itemCount.count;
				lsUseItem[i].resetNum(listType[i], neenNum, itemNum);
			}
		}
		else
		{
			for (int i = 0; i < listType.Length; i++)
			{
				useItem go = GameObject.Instantiate(useItem) as useItem;
				go.transform.SetParent(itemPanel);
				go.name = i.ToString();
				go.transform.localScale = Vector3.one;
				// lsUseItem.Count is the index before the Add, so the slots sit at x = -140, -48,
				// 44 and 136.
				go.transform.localPosition = new Vector3(-140 + lsUseItem.Count * 92, 10, 0);
				lsUseItem.Add(go);
				go.gameObject.SetActive(true);

				structDefine.itemInfo myItem = GameData.Instance._roleInfo.getItemByTypeId(listType[i]);
				int itemNum = myItem.itemCount.count;

				int neenNum = 0;
				if (listType[i] == jingpoId)
				{
					neenNum = GameData.Instance.getPetStarLvNeedItemCount(info.star);
				}
				else if (listType[i] == refreshIconId)
				{
					neenNum = needRefresh;
				}
				else if (listType[i] == growUpIconId)
				{
					neenNum = needGrowUp;
				}
				else
				{
					neenNum = needAptitude;
				}
				go.initData(listType[i], neenNum, itemNum);

				UIEventListener.Get(go.gameObject).SetHande(UseItemClick);
			}
			// Selects slot "0" right after creation, so the panel opens on the reset tab.
			UseItemClick(lsUseItem[0].gameObject);
		}

	}
	/// <summary>
	/// Moves the shared highlight onto the clicked slot and shows only the tab matching the slot's
	/// name. Unknown names leave the tabs unchanged.
	/// </summary>
	private void UseItemClick(GameObject go, params object[] _params)
	{
		selected.transform.SetParent(itemPanel);
		selected.transform.localPosition = go.transform.localPosition;
		selected.gameObject.SetActive(true);

		switch (go.name)
		{
			case "0":
				refreshParent.gameObject.SetActive(true);
				growUpParent.gameObject.SetActive(false);
				upStarParent.gameObject.SetActive(false);
				aptitudeParent.gameObject.SetActive(false);
				break;
			case "1":
				refreshParent.gameObject.SetActive(false);
				growUpParent.gameObject.SetActive(true);
				upStarParent.gameObject.SetActive(false);
				aptitudeParent.gameObject.SetActive(false);
				break;
			case "2":
				refreshParent.gameObject.SetActive(false);
				growUpParent.gameObject.SetActive(false);
				upStarParent.gameObject.SetActive(true);
				aptitudeParent.gameObject.SetActive(false);
				break;
			case "3":
				refreshParent.gameObject.SetActive(false);
				growUpParent.gameObject.SetActive(false);
				upStarParent.gameObject.SetActive(false);
				aptitudeParent.gameObject.SetActive(true);
				break;
			default: break;
		}
	}
	#region 提示功能
	bool hasEnoughItem(ushort itemTypeId, short needNum)
	{

		structDefine.itemInfo myItem = GameData.Instance._roleInfo.getItemByTypeId(itemTypeId);
		// A zero count returns false even when needNum is zero or less.
		if (myItem.itemCount.count == 0)
		{
			return false;
		}
		int itemNum = myItem.itemCount.count;
		return itemNum >= needNum;
	}

	void itemInfOnPress(GameObject go, bool flag)
	{
		// Reads the item type id from the texture's name, so it depends on the icon textures being
		// named by their numeric item id.
		ushort typeid = ushort.Parse(go.GetComponent<UITexture>().mainTexture.name);
		if (flag)
		{
			// Pressing opens the small item popup just left of the icon; releasing closes it.
			Singleton<uiMgr>.Instance.showUi<UI_SmallPopInfo_Panel>(uiDefine.UI_TYPE.UI_SMALLPOPINFO,
				(_baseUi ui) =>
				{
					UI_SmallPopInfo_Panel.SmallPopInfoStruct data;
					data = new UI_SmallPopInfo_Panel.SmallPopInfoStruct();
					data.typeId = typeid;
					ui.initData(data);
					Vector3 p = go.transform.position;
					ui.transform.position = new Vector3(p.x - 0.5f, p.y, p.z);
				});
		}
		else
		{
			Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SMALLPOPINFO);
		}
	}
		#endregion


	/// <summary>
	/// Destroys every slot and empties the list, so the next initUseItem rebuilds the slots and
	/// selects the reset tab again.
	/// </summary>
	public void clear()
	{
		lsUseItem.ForEach((go) =>
		{
			Destroy(go.gameObject);
		});
		lsUseItem.Clear();
	}
}
