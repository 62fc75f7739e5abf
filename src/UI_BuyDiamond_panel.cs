/*
 * Runs the diamond recharge screen. Awake loads the background textures, wires the buttons and
 * creates an embedded web view. initRes builds one purchase row per configured price and reports
 * readiness through its callback. initData fills in VIP progress, the month card's remaining days
 * and the card's reward items from the passed BuyDiamond struct. setSortOrder layers the
 * sub-panels and attaches looping spine effects. Clicking a row or the month-card buy button fills
 * a payment page request and loads it in the web view, which is shown once loaded and hidden when
 * the page posts an event message.
 */
using UnityEngine;
using System;
using Common;

public class UI_BuyDiamond_panel : _baseUi 
{
	/// <summary>
	/// Caller-supplied input for initData: curTime is the month card's end timestamp, compared with
	/// COM.getTimeStamp and treated as seconds by the day math, and curVipExp is the player's
	/// current VIP experience.
	/// </summary>
	public struct BuyDiamond
	{
		public ulong curTime;
		public int curVipExp;
		public System.Action buy;
		public System.Action showVIPInfo;
	}

	/// <summary>
	/// Set by initData; ShowVIPInfoPanel calls its showVIPInfo action, so initData must run before
	/// the VIP button is pressed.
	/// </summary>
	BuyDiamond buy;

	UIGrid Content;

	/// <summary>
	/// Row template that initRes clones once per price; it receives its own eff child before
	/// cloning, so every clone carries one.
	/// </summary>
	GameObject Item;

    UniWebView uwebView;

    /// <summary>
    /// Month card config read in initData; its cardItems fill the CardInfo grid slots.
    /// </summary>
    ldbDefine.monthCard mc;

	void Awake()
	{
		// Each load is asynchronous and assigns its texture to a fixed child path when it arrives,
		// so these widgets can briefly show no texture.
		resLoad.Instance.loadResAsync<Texture>("BigBg/ui/buyDiamond/beijing", null, (t, p) => {
			transform.Find("Bg").GetComponent<UITexture>().mainTexture = t;
		});

		resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/ditu_s", null, (t, go) => {
			transform.Find("Top").GetComponent<UITexture>().mainTexture = t;
		});

		resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/ditu_x", null, (t, go) => {
			transform.Find("Bottom").GetComponent<UITexture>().mainTexture = t;
		});

		resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (a, go) => {

			UISprite jiao = transform.Find("Top/jiao").GetComponent<UISprite>();
			jiao.atlas = a;
			jiao.spriteName = "jjc_bx";

			UISprite back = transform.Find("Top/back").GetComponent<UISprite>();
			back.atlas = a;
			back.spriteName = "ditu_fhjt";
		});

		//LeftUp
		resLoad.Instance.loadResAsync<Texture>("BigBg/ui/buyDiamond/cz_20_ykcz", null, (t, go) => {
			transform.Find("LeftUp/Bg").GetComponent<UITexture>().mainTexture = t;
		});

		//LeftDown
		resLoad.Instance.loadResAsync<Texture>("BigBg/ui/buyDiamond/cz_42_ykcz", null, (t, go) => {
			transform.Find("LeftDown/Btn_Vip").GetComponent<UITexture>().mainTexture = t;
		});

		resLoad.Instance.loadResAsync<Texture>("BigBg/ui/buyDiamond/cz_41_ykcz", null, (t, go) => {
			transform.Find("LeftDown/Btn_Vip/lab").GetComponent<UITexture>().mainTexture = t;
		});

		resLoad.Instance.loadResAsync<Texture>("BigBg/ui/buyDiamond/cz_43_ykcz", null, (t, go) => {
			transform.Find("LeftDown/Bg").GetComponent<UITexture>().mainTexture = t;
		});

		//CardInfo
		resLoad.Instance.loadResAsync<Texture>("BigBg/ui/buyDiamond/cz_45_di", null, (t, go) => {
			transform.Find("CardInfo/BG").GetComponent<UITexture>().mainTexture = t;
		});

		resLoad.Instance.loadResAsync<Texture>("BigBg/ui/buyDiamond/cz_44_nr", null, (t, go) => {
			transform.Find("CardInfo/Info").GetComponent<UITexture>().mainTexture = t;
		});

		resLoad.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, (t, p) => {
			transform.Find("CardInfo/Mask").GetComponent<UITexture>().mainTexture = t;
		});

		resLoad.Instance.loadResAsync<Texture>("Icon/item/itemkuang2", null, (t3, go4) => {
			transform.Find("CardInfo/Grid/Item0/Fram").GetComponent<UITexture>().mainTexture = t3;
			transform.Find("CardInfo/Grid/Item1/Fram").GetComponent<UITexture>().mainTexture = t3;
			transform.Find("CardInfo/Grid/Item2/Fram").GetComponent<UITexture>().mainTexture = t3;
			transform.Find("CardInfo/Grid/Item3/Fram").GetComponent<UITexture>().mainTexture = t3;
		});

		Content		= transform.Find("Right/Content").GetComponent<UIGrid> ();
		Item		= transform.Find("Right/Item").gameObject;

		UIEventListener.Get (transform.Find ("Top/back")).SetHande (CloseUI);
		UIEventListener.Get (transform.Find ("LeftDown/Btn_Vip")).SetHande (ShowVIPInfoPanel);

		// The extra argument reaches CardInfoPanel as obj[0]: true from LeftUp opens the card
		// details, and false from the mask closes them.
		UIEventListener.Get (transform.Find ("LeftUp")).SetHande (CardInfoPanel, true);
		// The "monthCard" marker tells Buy to take the month-card branch instead of treating the
		// argument as a numeric price from a row.
		UIEventListener.Get (transform.Find ("CardInfo/Btn_Buy")).SetHande (Buy, "monthCard");
		UIEventListener.Get (transform.Find ("CardInfo/Mask")).SetHande (CardInfoPanel, false);

        // One web view per panel, reused for every purchase; its load and message events drive
        // showing and hiding the payment page.
        uwebView = gameObject.AddComponent<UniWebView>();
        uwebView.OnLoadComplete += OnLoadComplete;
        uwebView.OnReceivedMessage += OnReceivedMessage;

        uwebView.toolBarShow = true;
	}

	public override void initData(System.Object data)
	{
		// An unboxing cast, so anything other than a BuyDiamond throws InvalidCastException.
		buy = (BuyDiamond)data;

		//vip等级和经验条数据
		short vipLvCount = GameData.Instance.getVipLv();
		int vipExpCount = GameData.Instance.getVipNextLvNeedExp(vipLvCount);
		//天数
		int day = (int)((long)(buy.curTime - COM.getTimeStamp())/3600/24);
		// A count that is not a multiple of 10 is raised by one: 29 becomes 30, 30 stays 30, and
		// -2 becomes -1 before the clamp below turns it into 0.
		day = (day % 10 == 0) ? day : (day + 1);
		day = day < 1 ? 0 : day;

		transform.Find("LeftDown/DayLabel").GetComponent<UILabel>().text = day.ToString();

		//下一级还需充值
		transform.Find("LeftDown/NextNeedLabel").GetComponent<UILabel>().text = "下一级还需充值" + (vipExpCount-buy.curVipExp) + "元宝";

		transform.Find("LeftDown/Panel/ProgressLabel").GetComponent<UILabel>().text = buy.curVipExp + "/" + vipExpCount;

		// Casting to float gives the slider a fraction: 250/1000 yields 0.25 instead of integer 0.
		transform.Find("LeftDown/Slide").GetComponent<UISlider>().value = (float)buy.curVipExp/vipExpCount;

		transform.Find("LeftDown/Btn_Vip/Vip").GetComponent<UISprite> ().spriteName = "cz_" + vipLvCount;

        mc = GameData.Instance._ldb.getMcInfo();
		
        Transform t = transform.Find("CardInfo/Grid");

        // Assumes CardInfo/Grid has at least as many children as cardItems; GetChild throws past
        // the last child, and Awake frames only Item0 to Item3.
        for (int i = 0; i < mc.cardItems.Count; i++ )
        {
            GameObject go = t.GetChild(i).gameObject;

            // The slot GameObject is passed as load context and cast back in the callback, so each
            // texture lands on its own slot.
            resLoad.Instance.loadResAsync<Texture>("Icon/item/" + mc.cardItems[i].typeId, go, (Texture t2, object _go) => {

				GameObject go2 = (GameObject)_go;

                go2.GetComponent<UITexture>().mainTexture = t2;
            });

			// Pressing shows the item popup and releasing closes it, through itemInfOnPress.
			UIEventListener.Get(go).onPress = itemInfOnPress;

            go.transform.Find("Num").GetComponent<UILabel>().text = mc.cardItems[i].count.ToString();

            go.transform.Find("Name").GetComponent<UILabel>().text = mc.cardItems[i].itemName.ToString();
        }
	}

	public override void initRes(System.Action<UnityEngine.Object> cb_finished)
	{
		// Supplies the month card price and day count for LeftUp, and dDiamondBuy, which maps
		// price strings to total diamonds.
		ldbDefine.diamondBuyConfig dbc = GameData.Instance._ldb.getDiamondBuy ();

		transform.Find("LeftUp/RMBLabel").GetComponent<UILabel>().text = "￥" + dbc.monthCard;

		transform.Find("LeftUp/Time").GetComponent<UILabel>().text = dbc.day.ToString();

		resLoad.Instance.loadResAsync<Texture>("BigBg/ui/buyDiamond/cz_21_xk", null, (t, _go) => {
			
			Item.transform.Find("Bg").GetComponent<UITexture>().mainTexture = t;

			// The effect is parented to the template before any clone is made, so each row copied
			// below has the eff child that the Find further down expects.
			resLoad.Instance.loadRes("Prefab/spine/ui/buyDiamond", (obj) =>
			{
				GameObject eff = UnityEngine.Object.Instantiate(obj) as GameObject;

				eff.name = "eff";

				eff.transform.SetParent(Item.transform);

				eff.transform.localPosition = Vector3.zero;

				eff.transform.localScale = new Vector3(100f, 100f, 100f);

				// i, j and k advance together per row to pick the glow sprite, diamond icon and
				// animation: the first row uses cz_32_bg, cz_26_yb and anim_3, and the second uses
				// cz_33_bg, cz_27_yb and anim_4, in the dictionary's enumeration order.
				int i = 32, j = 26, k = 3;

				foreach(string str in dbc.dDiamondBuy.Keys)
				{
					GameObject go = NGUITools.AddChild(Content.gameObject, Item);

					go.name = str;
					
					// A non-numeric key throws FormatException here; base diamonds are price times
					// ten, so key "6" gives 60.
					double number = Convert.ToDouble(str);

					go.SetActive(true);

					go.transform.Find("YuanBaoPic").GetComponent<UISprite> ().spriteName = "cz_" + j + "_yb";

					go.transform.Find("Light").GetComponent<UISprite> ().spriteName = "cz_" + i + "_bg";

					go.transform.Find("YuanbaoLabel").GetComponent<UILabel>().text = (number*10) + "元宝";
					
					go.transform.Find("RMBLabel").GetComponent<UILabel>().text = "￥" + str;

					go.transform.Find("eff").GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name =>
					{

					}, "anim_" + k));

					// The parsed double becomes the click argument; Buy turns it back into text to
					// look up dDiamondBuy.
					UIEventListener.Get(go).SetHande(Buy, number);
					
					Transform zs = go.transform.Find("State/ZengSongPic");

					// Bonus is the configured total minus the base: price 6 with 66 configured
					// shows a 6-diamond bonus badge, and zero or less hides the badge.
					if(dbc.dDiamondBuy[str] - (number*10) > 0)
					{
						zs.gameObject.SetActive(true);
						
						zs.Find("ZengSongLabel").GetComponent<UILabel>().text = "赠" + (dbc.dDiamondBuy[str] - (number*10)) + "元宝";
					}
					else
					{
						zs.gameObject.SetActive(false);
					}

					i++;
					j++;
					k++;
				}
				
				// Lays out the rows immediately and also flags the grid to lay out again on its
				// next update.
				Content.Reposition ();

				Content.repositionNow = true;

	            setFont(transform);

				// Readiness is reported only after every row exists and fonts are applied.
				cb_finished(this);
			});
		});
	}

	/// <summary>
	/// The base panel gets sortOrder; the spine effects and the VIP progress panel sit two above,
	/// and the card details five above, so they draw over it.
	/// </summary>
	public override void setSortOrder(int sortOrder)
	{
		UIPanel panel = transform.GetComponent<UIPanel>();
		
		panel.sortingOrder = sortOrder;

		panel.depth = sortOrder;

		// 左边
		if(transform.Find("buyDiamond") == null)
		{
			resLoad.Instance.loadRes("Prefab/spine/ui/buyDiamond", (obj) =>
				{
					GameObject eff = UnityEngine.Object.Instantiate(obj) as GameObject;

					eff.name = "buyDiamond";
					
					eff.transform.SetParent(transform);
					
					eff.transform.localPosition = new Vector3 (-286f, 211f-5, 0f);

					eff.transform.localScale = new Vector3(100f, 100f, 100f);
					
					SpinePlugin spine = eff.GetComponent<SpinePlugin>();
					
					spine.SetSortOrder(sortOrder+2);
					
					spine.play(new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name => {}, "anim_1"));
				});
		}
		else
		{
			SpinePlugin spine = transform.Find("buyDiamond").GetComponent<SpinePlugin>();

			spine.SetSortOrder(sortOrder+2);

			spine.play(new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name => {}, "anim_1"));
		}

		// 进度条
		if(transform.Find("LeftDown/Slide/Thumb/eff2") == null)
		{
			resLoad.Instance.loadRes("Prefab/spine/ui/buyDiamond", (obj) =>
			{
				GameObject eff = UnityEngine.Object.Instantiate(obj) as GameObject;

				eff.name = "eff2";
				
				eff.transform.SetParent(transform.Find("LeftDown/Slide/Thumb"));

				eff.transform.localPosition = Vector3.zero;
				
				eff.transform.localScale = new Vector3(100f, 100f, 100f);
				
				SpinePlugin spine = eff.GetComponent<SpinePlugin>();
				
				spine.SetSortOrder(sortOrder+2);
				
				spine.play(new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name => {}, "anim_2"));
			});
		}
		else
		{
			SpinePlugin spine = transform.Find("LeftDown/Slide/Thumb/eff2").GetComponent<SpinePlugin>();

			spine.SetSortOrder(sortOrder+2);
			
			spine.play(new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, name => {}, "anim_2"));
		}

		UIPanel panel_left = transform.Find("LeftDown/Panel").GetComponent<UIPanel>();
		
		panel_left.sortingOrder = sortOrder + 2;
		
		panel_left.depth = 1;

		//右边
		for(int i = 0; i < Content.transform.childCount; i ++ )
		{
			if(Content.GetChild(i).Find("eff") != null)
			{
				Content.GetChild(i).Find("eff").GetComponent<SpinePlugin>().SetSortOrder(sortOrder+2);
			}
		}

		UIPanel panel_card = transform.Find("CardInfo").GetComponent<UIPanel>();

		panel_card.sortingOrder = sortOrder + 5;

		panel_card.depth = sortOrder+5;
	}

	void CloseUI(GameObject go, params object[] obj)
	{
		Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_BUYDIAMOND);
	}

	void ShowVIPInfoPanel(GameObject go, params object[] obj)
	{
		buy.showVIPInfo ();
	}

	void CardInfoPanel(GameObject go, params object[] obj)
	{
		// Throws if the handler was registered without an argument.
		bool show = (bool)obj [0];

		transform.Find ("CardInfo").gameObject.SetActive (show);
	}

	void Buy(GameObject go, params object[] obj)
	{
        // Fills the six placeholders of the payment URL template with amount, player id, area id,
        // item text, item type from config and count, records the amount on the role info, then
        // loads the page.
        ldbDefine.diamondBuyConfig dbc = GameData.Instance._ldb.getDiamondBuy();

        string url = "http://pay.example:9001/recharge?money={0}&player={1}&area={2}&game=山水光记&item={3}&type={4}&count={5}";

        if (obj[0].ToString() == "monthCard")
        {
            string money = dbc.monthCard;
            Common.Singleton<GameData>.Instance._roleInfo.buyDiamond = Convert.ToSingle(money);

            uint roleId = Common.Singleton<GameData>.Instance._roleInfo.playerid;
            int areaId = Common.Singleton<GameData>.Instance._account.areaId;
            string item = "月卡";
            string type = Common.Singleton<GameData>.Instance._ldb.getConfigInfo().monthCard;
            int count = 1;

            uwebView.url = string.Format(url, money, roleId.ToString(), areaId, item, type, count.ToString());

        }
        else
        {
            string money = obj[0].ToString();
            Common.Singleton<GameData>.Instance._roleInfo.buyDiamond = Convert.ToSingle(money);

            uint roleId = Common.Singleton<GameData>.Instance._roleInfo.playerid;
            int areaId = Common.Singleton<GameData>.Instance._account.areaId;
			// For a row, the item text is the configured diamond total and count is that same
			// total; the key is the price turned back into text, so it must match the config key's
			// spelling.
			string item = dbc.dDiamondBuy[money.ToString()] + "元宝";
            string type = Common.Singleton<GameData>.Instance._ldb.getConfigInfo().normalCard;
			string count = dbc.dDiamondBuy[money].ToString();

            uwebView.url = string.Format(url, money, roleId.ToString(), areaId, item, type, count.ToString());
        }

        uwebView.Load();
	}

    /// <summary>
    /// Only the "event" path is handled: any such message hides the web view, and one whose ev is
    /// "finished" shows the waiting overlay first.
    /// </summary>
    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        if (message.path.Equals("event"))
        {
            if (message.args["ev"] == "finished")
            {
                NGUIDebug.Log("finished");

                Common.Singleton<showWaiting>.Instance.show(300f, (uint)0x80000001, key =>
                {

                }); 
            }

            uwebView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
        }
    }

    /// <summary>
    /// The page is shown only after a successful load; a failure with an error message opens a
    /// maintenance message box, and a failure with an empty message does nothing.
    /// </summary>
    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (success)
        {
            uwebView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
        }
        else if (!success && !string.IsNullOrEmpty(errorMessage))
        {
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("冲值网页维护中");
        }
    }

	void itemInfOnPress(GameObject go, bool flag)
	{
		// Reads the item typeId from the icon texture's name, which must be the numeric id used in
		// its load path; this throws if the texture is not loaded yet or its name is not numeric.
		ushort typeid = ushort.Parse(go.GetComponent<UITexture>().mainTexture.name);

		if(flag)
		{
			Common.Singleton<uiMgr>.Instance.showUi<UI_SmallPopInfo_Panel>(uiDefine.UI_TYPE.UI_SMALLPOPINFO, (ui) => {

				UI_SmallPopInfo_Panel.SmallPopInfoStruct spis = new UI_SmallPopInfo_Panel.SmallPopInfoStruct();

				spis.typeId = typeid;

				ui.initData(spis);

				Vector3 pos = go.transform.position;
				
				// World-space offsets place the popup above and to the left of the pressed item.
				ui.transform.position = new Vector3(pos.x-0.5f, pos.y+0.27f, pos.z);
				
			});
		}
		else
		{
			Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SMALLPOPINFO);
		}
	}

	public override void onShow()
	{
	}

	public override void onHide()
	{
	}
}
