/*
 * Runs a guided tour of the exchange screen. It fills the buy list from four fixed sample entries,
 * lays out sale slots that stay locked until a VIP level taken from config, and lists the player's
 * backpack items. initRes loads the mask and item-frame textures in a nested chain and reports
 * readiness only at the end. initData then reads those frame textures while it builds the grids
 * and starts the NPC dialogs. Each dialog's background click opens the next step: first the sale
 * tab, then closing this screen. onHide empties the buy and backpack grids so the next initData
 * can rebuild them.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class UI_ExchangeTeach_Panel :_baseUi {

	/// <summary>
	/// The panels and transforms below are cached in Awake from fixed child paths. If a path is
	/// missing, Find returns null and the chained GetComponent call throws.
	/// </summary>
	private UIPanel mainPanel;
	private UIPanel typePanel;
	private UIPanel buyItemsPanel;
	private UIPanel saleItemsPanel;
	private UIPanel bpItemsPanel;
	private UIPanel noticePanel;
	private UITable table;
	private Transform highLight;
	private Transform mask;
	private Transform underBg;
	private Transform topBg;
	private Transform bottomBg;
	private Transform titleBg;
	private Transform buyPanel;
	private Transform buyUnderBg;
	private Transform salePanel;
	private Transform saleUnderBg;
	private Transform btn_Buy;
	private Transform btn_Sale;
	public Transform btn_equip;
	public Transform btn_pet;
	public Transform btn_other;
	public Transform btn_weapon;
	public Transform btn_egg;
	public Transform btn_Sother;
	private Transform btn_close;
	private Transform buyItemPrefab;
	private Transform saleItemPrefab;
	private Transform bpItemPrefab;
	private Transform buyGrid;
	private Transform saleGrid;
	private Transform bpGrid;
	private Transform btn_salething;
	private Transform btn_getCoins;
	private Transform btn_buything;
	private Transform btn_getBack;
	private Transform btn_reSale;
	/// <summary>
	/// The five frame textures stay null until the initRes chain reaches their callbacks. Anything
	/// built before that gets no frame texture.
	/// </summary>
	private Texture noneFrame;
	private Texture whiteFrame;
	private Texture greenFrame;
	private Texture blueFrame;
	private Texture purpleFrame;
	private Texture buyItemBg;
	private Texture buyItemChooseBg;
	private Texture saleItemBg;
	private Texture saleItemChooseBg;
	/// <summary>
	/// Set only by the first lock-texture load that completes in initUI. Until then each new sale
	/// slot starts its own load.
	/// </summary>
	private Texture lockItemBg;
	private Texture canSaleItemBg;
	private UIAtlas sharedAtlas;
	private const int equipidx = 6;
	private const int petidx = 4;
	private const int otheridx = 8;
	public UIScrollBar scrollBar;
	public float barVal = 0f;
	private Transform[] arr_AllItems = new Transform[18];
	/// <summary>
	/// initUI writes one entry per VIP unlock level in config. More than five configured levels
	/// would overflow this array and throw IndexOutOfRangeException.
	/// </summary>
	private Transform[] arr_SaleItems = new Transform[5];
	private UI_Exchange_Panel.EXCHANGE_DATA _data = default(UI_Exchange_Panel.EXCHANGE_DATA);
	/// <summary>
	/// Filled with four sample entries in Awake. initData reads indexes 0 to 3, so at least four
	/// must be present.
	/// </summary>
	private List<item> lsItems = new List<item>();

	/// <summary>
	/// Sample listing shown in the buy grid. typeId selects the icon under "Icon/item/", and the
	/// other fields are copied as text into labels.
	/// </summary>
	public struct item
	{
		public ushort typeId;
		public string name;
		public string price;
		public string count;
		public string time;
	}

	/// <summary>
	/// Awake only resolves child references and seeds sample data. Nothing here depends on loaded
	/// textures.
	/// </summary>
	private void Awake()
	{
		this.mainPanel = transform.GetComponent<UIPanel> ();
		this.typePanel = transform.Find ("buyPanel/typePanel").GetComponent<UIPanel> ();
		this.buyItemsPanel = transform.Find ("buyPanel/itemsPanel").GetComponent<UIPanel> ();
		this.saleItemsPanel = transform.Find ("salePanel/itemsPanel").GetComponent<UIPanel> ();
		this.bpItemsPanel = transform.Find ("salePanel/backpackPanel").GetComponent<UIPanel> ();
		this.noticePanel = transform.Find ("getBackOrReSale").GetComponent<UIPanel> ();
		this.table = transform.Find ("buyPanel/typePanel/table").GetComponent<UITable> ();
		this.highLight = transform.Find ("salePanel/backpackPanel/highLight");
		this.mask = transform.Find ("Mask");
		this.underBg = transform.Find ("Bg/underBg");
		this.topBg = transform.Find ("Bg/topBg");
		this.bottomBg = transform.Find ("Bg/bottomBg");
		this.titleBg = transform.Find ("Bg/titleBg");
		this.buyPanel = transform.Find ("buyPanel");
		this.buyUnderBg = buyPanel.Find ("underBg");
		this.salePanel = transform.Find ("salePanel");
		this.saleUnderBg = salePanel.Find ("underBg");
		this.btn_Buy = transform.Find ("btn_buy");
		this.btn_Sale = transform.Find ("btn_sale");
		this.btn_close = transform.Find ("btn_close");
		this.btn_salething = salePanel.Find ("btn_salething");
		this.btn_buything = buyPanel.Find ("btn_buything");
		this.btn_getCoins = salePanel.Find ("btn_getCoins");
		this.btn_getBack = noticePanel.transform.Find ("btn_getBack");
		this.btn_reSale = noticePanel.transform.Find ("btn_reSale");
		this.buyItemPrefab = buyPanel.Find ("itemsPanel/itemPrefab");
		this.saleItemPrefab = salePanel.Find ("itemsPanel/itemPrefab");
		this.bpItemPrefab = salePanel.Find ("backpackPanel/frame");
		this.buyGrid = buyPanel.Find ("itemsPanel/Grid");
		this.saleGrid = salePanel.Find ("itemsPanel/Grid");
		this.bpGrid = salePanel.Find ("backpackPanel/Grid");
		// The four sample listings. All have count 1, price 1000 and the same remaining time, and
		// only name and icon differ.
		lsItems.Add (new item{ typeId = 10002,name="受绳",count="1",price="1000",time="23:59:59"});
		lsItems.Add (new item{ typeId = 10022,name="分水犀",count="1",price="1000",time="23:59:59"});
		lsItems.Add (new item{ typeId = 10042,name="诵白",count="1",price="1000",time="23:59:59"});
		lsItems.Add (new item{ typeId = 10062,name="古则",count="1",price="1000",time="23:59:59"});

	}

	void Start()
	{
		initUI ();
	}

	/// <summary>
	/// Each background and item texture is assigned in its own async callback, so the panel may
	/// draw briefly without them. The sale slots are built synchronously at the end.
	/// </summary>
	private void initUI()
	{
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/exchange/pmh_24_di", null, (Texture _tt, object _obj) => {
			this.underBg.GetComponent<UITexture>().mainTexture = _tt;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/shared/kuangs1", null, (Texture _tt, object _obj) => {
			this.topBg.GetComponent<UITexture>().mainTexture = _tt;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/shared/kuangx1", null, (Texture _tt, object _obj) => {
			this.bottomBg.GetComponent<UITexture>().mainTexture = _tt;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/shared/titleb", null, (Texture _tt, object _obj) => {
			this.titleBg.GetComponent<UITexture>().mainTexture = _tt;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/exchange/pmh_22_di1", null, (Texture _tt, object _obj) => {
			this.buyUnderBg.GetComponent<UITexture>().mainTexture = _tt;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/exchange/pmh_23_di2", null, (Texture _tt, object _obj) => {
			this.saleUnderBg.GetComponent<UITexture>().mainTexture = _tt;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/exchange/pmh_07_xk", null, (Texture _tt, object _obj) => {
			this.buyItemBg = _tt;
			this.buyItemPrefab.GetComponent<UITexture>().mainTexture = _tt;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/exchange/pmh_08_xk", null, (Texture _tt, object _obj) => {
			this.buyItemChooseBg = _tt;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/exchange/pmh_01_jmk", null, (Texture _tt, object _obj) => {
			this.canSaleItemBg = _tt;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/exchange/pmh_04_jmk", null, (Texture _tt, object _obj) => {
			this.saleItemBg = _tt;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/exchange/pmh_05_jmk", null, (Texture _tt, object _obj) => {
			this.saleItemChooseBg = _tt;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/exchange/pmh_tck", null, (Texture _tt, object _obj) => {
			this.noticePanel.transform.Find("bg").GetComponent<UITexture>().mainTexture = _tt;
		});
		// The shared atlas is stored for setItemLevel, which gives it to every star it clones.
		// Star clones made before this callback runs get a null atlas.
		Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas> ("Share/Atlas/ui_shared", null, (UIAtlas _at, object _obj) => {
			this.sharedAtlas = _at;
			this.btn_close.GetComponent<UISprite>().atlas = _at;
			this.buyPanel.Find("coins/icon").GetComponent<UISprite>().atlas = _at;
			salePanel.Find("getCoins/coins/icon").GetComponent<UISprite>().atlas = _at;
			buyItemPrefab.Find("frame/star").GetComponent<UISprite>().atlas = _at;
			saleItemPrefab.Find("frame/star").GetComponent<UISprite>().atlas = _at;
			bpItemPrefab.Find("star").GetComponent<UISprite>().atlas = _at;
		});
		setFont (transform);
		this.buyPanel.gameObject.SetActive (true);

		// One locked slot is created per entry of lsVipLvOpenSaleCount. That entry's value is the
		// VIP level shown on the slot's label.
		for (int i = 0; i < Common.Singleton<GameData>.Instance._ldb.getConfigInfo().lsVipLvOpenSaleCount.Count; i++) 
		{
			GameObject _go = Object.Instantiate (saleItemPrefab.gameObject);
			_go.name = i.ToString();
			arr_SaleItems[i] = _go.transform;
			// The texture load is async, so lockItemBg usually stays null for the rest of this
			// loop. Each slot then issues its own load, and the callback paints the slot passed in
			// as state.
			if (lockItemBg == null)
			{
				Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/exchange/pmh_00_jmk", _go, (Texture _tt, object _code) => {
					this.lockItemBg = _tt;
					(_code as GameObject).GetComponent<UITexture>().mainTexture = _tt;
				});
			}
			else
			{
				_go.GetComponent<UITexture>().mainTexture = this.lockItemBg;
			}
			// Builds the lock caption around the configured VIP level and makes the label visible.
			_go.transform.Find("lockVal").GetComponent<UILabel>().text = "VIP等级" + Common.Singleton<GameData>.Instance._ldb.getConfigInfo().lsVipLvOpenSaleCount[i] + "解锁";
			_go.transform.Find ("lockVal").gameObject.SetActive (true);
			// Assigning parent keeps the world scale, so localScale is reset to one afterwards to
			// fit the grid.
			_go.transform.parent = saleGrid;
			_go.transform.localScale = Vector3.one;
			_go.SetActive(true);
		}
		// The grid lays out only after all slots are parented. Without Reposition they would
		// overlap at the prefab position.
		this.saleGrid.GetComponent<UIGrid> ().Reposition ();
	}

	/// <summary>
	/// The child scroll panels sit one step above the main panel and the notice popup two steps
	/// above. This keeps the popup drawn over the lists. Sorting order and depth are kept equal on
	/// each panel.
	/// </summary>
	public override void setSortOrder(int sortOrder)
	{
		this.mainPanel.sortingOrder = sortOrder;
		this.mainPanel.depth = sortOrder;
		this.typePanel.sortingOrder = this.mainPanel.sortingOrder + 1;
		this.typePanel.depth = this.mainPanel.depth + 1;
		this.buyItemsPanel.sortingOrder = this.mainPanel.sortingOrder + 1;
		this.buyItemsPanel.depth = this.mainPanel.depth + 1;
		this.saleItemsPanel.sortingOrder = this.mainPanel.sortingOrder + 1;
		this.saleItemsPanel.depth = this.mainPanel.depth + 1;
		this.bpItemsPanel.sortingOrder = this.mainPanel.sortingOrder + 1;
		this.bpItemsPanel.depth = this.mainPanel.depth + 1;
		this.noticePanel.sortingOrder = this.mainPanel.sortingOrder + 2;
		this.noticePanel.depth = this.mainPanel.depth + 2;
	}

	/// <summary>
	/// Fills the coin labels, the buy grid and the backpack grid, then opens the first tutorial
	/// dialog. It relies on initRes having stored the frame textures.
	/// </summary>
	public override void initData(object pdata)
	{
		// pdata must box an EXCHANGE_DATA; any other type makes the cast throw.
		this._data = (UI_Exchange_Panel.EXCHANGE_DATA)pdata;
		this.buyPanel.Find ("coins/val").GetComponent<UILabel> ().text = Common.Singleton<GameData>.Instance._roleInfo.coins.ToString ();
		salePanel.Find("getCoins/coins/val").GetComponent<UILabel>().text = Common.Singleton<GameData>.Instance._roleInfo.tradeCoins.ToString();
		for (int i = 0; i < 4; i++) 
		{
			// Each clone is named by its index in lsItems.
			GameObject _go = Object.Instantiate(this.buyItemPrefab.gameObject);
			_go.name = i.ToString();
			_go.transform.Find("frame").GetComponent<UITexture>().mainTexture = this.whiteFrame;
			// The clone is passed as the state argument, and the icon callback paints the clone it
			// receives.
			Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + this.lsItems[i].typeId,_go, (Texture _tt, object _code) =>
			                                                        {
				(_code as GameObject).transform.Find("frame/icon").GetComponent<UITexture>().mainTexture = _tt;
			});
			_go.transform.Find("name").GetComponent<UILabel>().text = this.lsItems[i].name;
			_go.transform.Find("count").GetComponent<UILabel>().text = this.lsItems[i].count;
			_go.transform.Find("price").GetComponent<UILabel>().text = this.lsItems[i].price;
			_go.transform.Find("time").GetComponent<UILabel>().text = this.lsItems[i].time;
			_go.transform.SetParent(buyGrid);
			_go.transform.localScale = Vector3.one;
			_go.SetActive(true);
			// Reposition runs after every clone, so the final layout is the one done after the
			// fourth item.
			this.buyGrid.GetComponent<UIGrid>().Reposition();
		}
		// Chain of three dialogs, each opened from the previous one's BackGroundClickFunc. Dialog
		// one (two lines) is followed by switching the tabs to sale. Dialog two (two lines) is
		// followed by closing this tutorial screen. Dialog three (four lines) closes the NPC talk
		// when clicked.
		Common.Singleton<uiMgr>.Instance.showUi<UI_NPCTalk_Panel> (uiDefine.UI_TYPE.UI_NPCTALK, (_baseUi ui) => {
			UI_NPCTalk_Panel.NpcTalkStruct data = new UI_NPCTalk_Panel.NpcTalkStruct();
			List<global::UI_NPCTalk_Panel.NpcIdSay> list = new List<UI_NPCTalk_Panel.NpcIdSay>();
			list.Add(new UI_NPCTalk_Panel.NpcIdSay
			         {
						npcId = 20514,
						npcSay = "点击左侧按钮可以选择你需要物品种类。"
					});
			list.Add (new UI_NPCTalk_Panel.NpcIdSay{ npcId = 20514, npcSay = "点击右侧物品可以选择你需要的物品和数量，点击下方购买。"
			});
			data.NpcIdSayList = list;
			// Swaps the tab highlights and panels to the sale side before showing the sale
			// instructions. This is the reverse of the default state that onHide restores.
			data.BackGroundClickFunc = () => {
				this.transform.Find("buy/light").gameObject.SetActive(false);
				this.transform.Find("buy/dark").gameObject.SetActive(true);
				this.transform.Find("sale/light").gameObject.SetActive(true);
				this.transform.Find("sale/dark").gameObject.SetActive(false);
				buyPanel.gameObject.SetActive(false);
				salePanel.gameObject.SetActive(true);
				Common.Singleton<uiMgr>.Instance.showUi<UI_NPCTalk_Panel> (uiDefine.UI_TYPE.UI_NPCTALK, (_baseUi ui_1) => {
					UI_NPCTalk_Panel.NpcTalkStruct data_1 = new UI_NPCTalk_Panel.NpcTalkStruct();
					List<global::UI_NPCTalk_Panel.NpcIdSay> list_1 = new List<UI_NPCTalk_Panel.NpcIdSay>();
					list_1.Add(new UI_NPCTalk_Panel.NpcIdSay
					         {
						npcId = 20514,
						npcSay = "点击右侧背包物品可以选择你需要卖的物品，点击下方寄卖。"
					});
					list_1.Add(new UI_NPCTalk_Panel.NpcIdSay
					           {
						npcId = 20514,
						npcSay = "左侧物品栏有物品的具体信息，点击物品可以下架。"
					});
					data_1.NpcIdSayList = list_1;
					data_1.BackGroundClickFunc = () => {
						// This screen is closed before the follow-up dialog opens, so the last
						// callbacks run with the exchange screen already closed.
						Common.Singleton<uiMgr>.Instance.closeUi (uiDefine.UI_TYPE.UI_EXCHANGETEACH);
						Common.Singleton<uiMgr>.Instance.showUi<UI_NPCTalk_Panel> (uiDefine.UI_TYPE.UI_NPCTALK, (_baseUi ui_2) => {
							UI_NPCTalk_Panel.NpcTalkStruct data_2 = new UI_NPCTalk_Panel.NpcTalkStruct();
							List<global::UI_NPCTalk_Panel.NpcIdSay> list_2 = new List<UI_NPCTalk_Panel.NpcIdSay>();
							list_2.Add(new UI_NPCTalk_Panel.NpcIdSay
							         {
								npcId = 20514,
								npcSay = "对了少侠，我能拜托你一件事吗？"
							});
							list_2.Add(new UI_NPCTalk_Panel.NpcIdSay
							           {
								npcId = 20514,
								npcSay = "我这人来人往的实在走不开，昨个上午有个人来我这里吃饭，结果粗心眼把包裹落下了。"
							});
							list_2.Add(new UI_NPCTalk_Panel.NpcIdSay
							           {
								npcId = 20514,
								npcSay = "这包裹的主人名叫李大闯，现在应该还没离开黎武城，你能帮我给他送去吗？"
							});
							// The last line uses npcId -1, unlike the 20514 used by every other
							// line in the chain.
							list_2.Add(new UI_NPCTalk_Panel.NpcIdSay
							           {
								npcId = -1,
								npcSay = "没有问题，举手之劳。"
							});
							data_2.NpcIdSayList = list_2;
							data_2.BackGroundClickFunc = () => {
								Common.Singleton<uiMgr>.Instance.closeUi (uiDefine.UI_TYPE.UI_NPCTALK);
							};
							data_2.ButtonInfoList = new List<string>();
							// The third dialog's data is passed to the panel instance received by
							// the first showUi callback. data_1 further down is passed to that
							// same instance.
							ui.initData(data_2);
						});
					};
					data_1.ButtonInfoList = new List<string>();
					ui.initData(data_1);
				});
			};
			data.ButtonInfoList = new List<string>();
			ui.initData(data);
		});
		// Only items whose slot lies in the range 20 to 99 inclusive get a backpack cell. The cell
		// is named after the item's key in dItem.
		foreach (ushort _itemid in Common.Singleton<GameData>.Instance._roleInfo.dItem.Keys) 
		{
			if (Common.Singleton<GameData>.Instance._roleInfo.dItem[_itemid].slot >= 20
			    && Common.Singleton<GameData>.Instance._roleInfo.dItem[_itemid].slot < 100) {
				GameObject _go = Object.Instantiate (this.bpItemPrefab.gameObject);
				_go.name = _itemid.ToString();
				Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("Icon/item/" + Common.Singleton<GameData>.Instance._roleInfo.dItem [_itemid].itemCount.typeId, _go, (Texture _tt, object _code) => {
					(_code as GameObject).transform.Find ("icon").GetComponent<UITexture>().mainTexture = _tt;
				});
				// Equipment is cast to structDefine.equipInfo for its enhancement level and
				// colour. A colour frame and stars are shown instead of a count.
				if (Common.Singleton<GameData>.Instance._roleInfo.dItem[_itemid].isEquip == true)
				{
					setItemLevel(_go.transform,(Common.Singleton<GameData>.Instance._roleInfo.dItem[_itemid] as structDefine.equipInfo).getIntensify());
					switch ((Common.Singleton<GameData>.Instance._roleInfo.dItem[_itemid] as structDefine.equipInfo).getItemColor())
					{
					case dataDefine.ITEM_COLOR.COLOR_WHITE:
					// Any colour not listed below shares the white frame with COLOR_WHITE.
					default:
						_go.GetComponent<UITexture>().mainTexture = this.whiteFrame;
						break;
					case dataDefine.ITEM_COLOR.COLOR_GREEN:
						_go.GetComponent<UITexture>().mainTexture = this.greenFrame;
						break;
					case dataDefine.ITEM_COLOR.COLOR_BLUE:
						_go.GetComponent<UITexture>().mainTexture = this.blueFrame;
						break;
					case dataDefine.ITEM_COLOR.COLOR_PURPLE:
						_go.GetComponent<UITexture>().mainTexture = this.purpleFrame;
						break;
					}
				}
				else
				{
					// Non-equipment gets the neutral frame and a visible stack count.
					_go.GetComponent<UITexture>().mainTexture = this.noneFrame;
					setItemCount(_go.transform,Common.Singleton<GameData>.Instance._roleInfo.dItem[_itemid].itemCount.count);
				}
				_go.transform.parent = bpGrid;
				_go.transform.localScale = Vector3.one;
				_go.SetActive(true);
			}
		}
		// An immediate Reposition plus repositionNow asks the grid to lay out again on its next
		// update. ResetPosition then returns the backpack scroll view to its start.
		this.bpGrid.GetComponent<UIGrid> ().Reposition ();
		this.bpGrid.GetComponent<UIGrid> ().repositionNow = true;
		this.bpItemsPanel.GetComponent<UIScrollView> ().ResetPosition ();
	}

	/// <summary>
	/// Draws one "tck_1" star per full five levels, then one "tck_2" star per leftover level,
	/// spaced 10 units apart from x = -26. Example: level 12 gives two tck_1 stars at -26 and -16,
	/// then two tck_2 stars at -6 and 4. Zero returns early. For a negative level both loops are
	/// skipped.
	/// </summary>
	private void setItemLevel(Transform go,short _level)
	{
		if (_level == 0)
			return;
		int _levelCount = _level / 5;
		for (int levelCount = 0; levelCount < _levelCount; levelCount++) 
		{
			GameObject _levelgo = Object.Instantiate(go.Find("star").gameObject);
			_levelgo.GetComponent<UISprite>().atlas = this.sharedAtlas;
			_levelgo.transform.parent = go.Find("starPos").transform;
			_levelgo.transform.localPosition = new Vector3 (-26 + levelCount * 10, 27.7f, 0f);
			_levelgo.transform.localScale = Vector3.one;
			_levelgo.GetComponent<UISprite>().spriteName = "tck_1";
			_levelgo.gameObject.SetActive(true);
		}
		int _remainderCount = _level - _levelCount * 5; 
		for (int remainderCount = 0; remainderCount < _remainderCount; remainderCount++)
		{
			GameObject _remaindergo = Object.Instantiate(go.Find("star").gameObject);
			_remaindergo.GetComponent<UISprite>().atlas = this.sharedAtlas;
			_remaindergo.transform.parent = go.Find("starPos").transform;
			// When _levelCount is 0 both branches give the same x, because the added offset is
			// zero.
			if (_levelCount > 0)
			{
				_remaindergo.transform.localPosition = new Vector3 (-26 + _levelCount * 10 + remainderCount * 10, 27.7f, 0f);
			}
			else
			{
				_remaindergo.transform.localPosition = new Vector3 (-26 + remainderCount * 10, 27.7f, 0f);
			}
			_remaindergo.transform.localScale = Vector3.one;
			_remaindergo.GetComponent<UISprite>().spriteName = "tck_2";
			_remaindergo.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Writes the stack count into the cell's count label and shows it, since the label starts
	/// hidden in the prefab.
	/// </summary>
	private void setItemCount(Transform go,short _count)
	{
		go.Find("count").GetComponent<UILabel>().text = _count.ToString();
		go.Find ("count").gameObject.SetActive (true);
	}

	/// <summary>
	/// Each load starts inside the previous one's callback, so the seven textures arrive in a fixed
	/// order. cb_finished fires only after the last one. If any load never calls back, the panel
	/// never reports ready.
	/// </summary>
	public override void initRes(System.Action<Object> cb_finished)
	{
		// One mask texture is shared by the main mask and the notice popup's mask.
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/shared/zhezhao", null, (Texture _tt, object _obj) => {
			this.mask.GetComponent<UITexture>().mainTexture = _tt;
			noticePanel.transform.Find("mask").GetComponent<UITexture>().mainTexture = _tt;
			Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang2",null, (Texture _tt_2, object _obj_2) => {
				this.noneFrame = _tt_2;
				// noneFrame is also shown behind the notice popup's icon.
				noticePanel.transform.Find("icon/bg").GetComponent<UITexture>().mainTexture = _tt_2;
				Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang7",null, (Texture _tt_3, object _obj_3) => {
					this.whiteFrame = _tt_3;
					Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang3",null, (Texture _tt_4, object _obj_4) => {
						this.greenFrame = _tt_4;
						Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang4",null, (Texture _tt_5, object _obj_5) => {
							this.blueFrame = _tt_5;
							Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang5",null, (Texture _tt_6, object _obj_6) => {
								this.purpleFrame = _tt_6;
								Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/sgzf_04_gx",null, (Texture _tt_7, object _obj_7) => {
									this.highLight.GetComponent<UITexture>().mainTexture = _tt_7;
										cb_finished.Invoke(this);
								});
							});
						});
					});
				});
			});
		});
	}

	/// <summary>
	/// The tabs are restored to their default state, with buy lit and sale dark. The buy and
	/// backpack grids are emptied because initData fills them again every time the screen is shown.
	/// </summary>
	public override void onHide()
	{
		this.transform.Find("buy/light").gameObject.SetActive(true);
		this.transform.Find("buy/dark").gameObject.SetActive(false);
		this.transform.Find("sale/light").gameObject.SetActive(false);
		this.transform.Find("sale/dark").gameObject.SetActive(true);
		buyPanel.gameObject.SetActive (true);
		salePanel.gameObject.SetActive (false);
		// Only the buy and backpack grids are cleared. The sale grid's locked slots, built once
		// from Start, are kept.
		NGUITools.DestroyChildren (buyGrid);
		NGUITools.DestroyChildren (bpGrid);
	}

	public override void onShow()
	{

	}
}
