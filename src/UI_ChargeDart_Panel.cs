/*
 * Drives a two-tab panel. The yabiao tab shows one card per entry of the ChargeDart table, and
 * while a run is active (escortInfo.startTime non-zero) it shows a moving cart with a countdown
 * instead. The jiebiao tab shows spine figures and a button that asks the server for a match.
 * initRes loads textures, spines and an atlas asynchronously and calls cb_finished once six
 * counted loads finish; initData builds the cards and opens the yabiao tab, and setSortOrder needs
 * the spine objects initRes created. onShow registers five server callbacks and onHide removes
 * them; those callbacks refresh the cached escortInfo and rebuild the current tab through
 * ToggleClick, while the field flag keeps the countdown coroutine alive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_ChargeDart_Panel : _baseUi
{
    #region 这坨组
	private UITexture bg;
	private Transform yabiaoContent;
	private UILabel coinLab;
	private UILabel diamondLab;
	/// <summary>
	/// Highlight frame; DartOnPress reparents it under the pressed card, so onHide must move it
	/// back to the panel before the cards are destroyed.
	/// </summary>
	private Transform selected;
	/// <summary>
	/// Match animation created hidden in initRes; jiebiaoClick plays it and cbPlunderDart hides it
	/// when the server reports nothing to match.
	/// </summary>
	private SpinePlugin matchSp;
	private UISprite Btn;
	private Transform jiebiaoShengYu;

	private GameObject yabiao;
	private GameObject yabiaoLight;
	private GameObject jiebiaoLight;
	private GameObject _yabiaozhong;
	private GameObject jiebiao;

	/// <summary>
	/// Backgrounds swapped into bg: t1 for the card list, t2 for the jiebiao tab, t3 for a run in
	/// progress; each stays null until its load in initRes completes.
	/// </summary>
	private Texture t1;
	private Texture t2;
	private Texture t3;
	/// <summary>
	/// Loop condition of StrengthRecover: ToggleClick sets it true before starting the coroutine,
	/// and finishing, closing or abandoning a run sets it false so the loop exits on its next
	/// one-second tick.
	/// </summary>
	private bool flag = true;
    /// <summary>
    /// Base sort order from setSortOrder; spines created later (the fight clone and the result
    /// animation) use sort + 8 so they draw above the ones ordered at +1 to +6.
    /// </summary>
    private int sort;
	/// <summary>
	/// Duration of the current run, taken from the table entry for eci.dartType; it is compared
	/// with elapsed timestamp differences and formatted as seconds by covTime.
	/// </summary>
	private ulong time;

	/// <summary>
	/// Cached escortInfo from GameData; it is re-read in initData, cbGetDartBox and after each
	/// result animation, and startTime != 0 is the test for an active run throughout.
	/// </summary>
	private structDefine.escortInfo eci;
	/// <summary>
	/// Keyed by the strings "0", "1" and "2"; SelectDart and RefreshCount look entries up by
	/// turning an int index into a string, so those keys must exist.
	/// </summary>
	private Dictionary<string, ldbDefine.ChargeDartAward> dcda;
	/// <summary>
	/// Found by name in Awake; activityInfo1 gates card 2 and activityInfo2 gates the jiebiao tab
	/// through checkActivity, which needs it non-null.
	/// </summary>
	private ldbDefine.ActivityInfo activityInfo1;
	private ldbDefine.ActivityInfo activityInfo2;

	private void Awake()
	{
		// Each path must match the prefab hierarchy; Find returns null for a missing child and the
		// following GetComponent or gameObject access then throws.
		bg = transform.Find ("BG").GetComponent<UITexture> ();
		Btn = transform.Find ("Buttom/KaiShiYaBiao").GetComponent<UISprite> ();
		yabiaoContent = transform.Find ("Content/yabiao");
		selected = transform.Find ("Selected");
		coinLab = transform.Find ("Head/Coins/Value").GetComponent<UILabel> ();
		diamondLab = transform.Find ("Head/Diamond/Value").GetComponent<UILabel> ();
		yabiao = transform.Find ("Content/yabiao").gameObject;
		_yabiaozhong = transform.Find ("Content/yabiaozhong").gameObject;
		yabiaoLight = transform.Find ("Toggle/yabiao/Light").gameObject;
		jiebiaoLight = transform.Find ("Toggle/jiebiao/Light").gameObject;
		jiebiao = transform.Find ("Content/jiebiao").gameObject;
		jiebiaoShengYu = transform.Find ("Buttom/JieBiaoLab");


		UIEventListener.Get (transform.Find ("Fram/BG/Back")).SetHande (Close);
		UIEventListener.Get (transform.Find ("Toggle/yabiao")).SetHande (ToggleClick);
		UIEventListener.Get (transform.Find ("Toggle/jiebiao")).SetHande (ToggleClick);
		UIEventListener.Get (transform.Find ("Buttom/GuiZe")).SetHande (ruleClick);

		// Scans every activity; if two share a name the later one wins, and a name with no match
		// leaves its field null.
		var actDic = Common.Singleton<GameData>.Instance._ldb.getActivitys;
		for (int i = 0; i < actDic.Count; i++) 
		{
			if (actDic [i].name == "押镖") 
			{
				activityInfo1 = actDic [i];
			}

			if (actDic [i].name == "劫镖") 
			{
				activityInfo2 = actDic [i];
			}
		}

	}

	public override void initData (object data)
	{
		eci = Common.Singleton<GameData>.Instance._roleInfo.escortInfo;

		coinLab.text = Common.Singleton<GameData>.Instance._roleInfo.coins.ToString ();
		diamondLab.text = Common.Singleton<GameData>.Instance._roleInfo.diamond.ToString ();
		// Shows the remaining jiebiao count from escortInfo next to the bottom button.
		jiebiaoShengYu.Find ("Value").GetComponent<UILabel> ().text = eci.canPlunderCount.ToString ();

		// Hidden template card; each table entry gets an active clone under Content/yabiao, placed
		// 360 units apart on x (0, 360, 720 for three entries).
		var prefab = transform.Find ("Content/biaoche").gameObject;
		dcda = Common.Singleton<GameData>.Instance._ldb.getChargeDartDic;

		// i counts clones in the dictionary's enumeration order; it, not the key, is what the
		// click handler receives and what SelectDart turns back into a key.
		int i = 0;
		foreach (var _d in dcda.Keys)
		{
			var go = NGUITools.AddChild (yabiaoContent.gameObject, prefab);
			go.name = _d;
			go.transform.localPosition = new Vector3 (360 * i, 0, 0);
			go.SetActive (true);

			string pinzhi = string.Empty;
			string pinjia = "yb_pj3";
			string beijing = "yb_bc1";

			UISprite jiangli = go.transform.Find ("award/Item").GetComponent<UISprite>();
			UILabel jiangliCount = go.transform.Find ("award/CountValue").GetComponent<UILabel>();

			// Keys 0 and 1 show a fixed "x 5" reward, and key 2 gets its reward text from the
			// level tiers below. The count label is the table limit minus times already used, e.g.
			// canUseCount 3 and dartATime 1 give "2".
			if (_d == "0") 
			{
				pinjia = "yb_pj3";
				beijing = "yb_bc1";
				pinzhi = "x 5";
				jiangli.spriteName = "diamond_m";
				jiangliCount.text = (dcda [_d].canUseCount - eci.dartATime).ToString ();
			}
			else if (_d == "1")
			{
				pinjia = "yb_pj2";
				beijing = "yb_bc2";
				pinzhi = "x 5";
				jiangli.spriteName = "fatigue";
				jiangliCount.text = (dcda [_d].canUseCount - eci.dartBTime).ToString ();
			}
			else if (_d == "2")
			{
				pinjia = "yb_pj1";
				beijing = "yb_bc3";
				jiangli.spriteName = "coins_m";
				jiangliCount.text = (dcda [_d].canUseCount - eci.dartCTime).ToString ();

			}
			go.transform.Find ("bcType").GetComponent<UISprite> ().spriteName = pinjia;

			// The card is passed as the loader's user object and recovered in the callback, so the
			// texture lands on that card's bc child.
			Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/ChargeDart/" + beijing, go, (Texture t, object _go) => 
			{
				(_go as GameObject).transform.Find("bc").GetComponent<UITexture>().mainTexture = t;
			});

			string coin = string.Empty;
			// Price types other than coins or diamonds leave the sprite name empty.
			switch (dcda [_d].type) 
			{
			case dataDefine.PRICE_TYPE.PRICE_COINS:
				coin = "coins_m";
				break;
			case dataDefine.PRICE_TYPE.PRICE_DIAMOND:
				coin = "diamond_m";
				break;
			}
			go.transform.Find ("coin").GetComponent<UISprite> ().spriteName = coin;

			string coinValue = dcda [_d].cost.ToString ();
			if (_d == "2") 
			{
				// Walks j = 0, 10, ..., 90 and keeps the last tier not above the role level,
				// capped at 60: level 35 ends on case 30 (cost 1500, reward x 9000), level 75 on
				// case 60. Below level 10 no case matches, so the table cost stays and the reward
				// text stays empty. SelectDart and cbFinishDartbox repeat this tier table and must
				// stay in step with it.
				for (int j = 0; j < 100; j += 10) 
				{
					if (j <= Common.Singleton<GameData>.Instance._roleInfo.lv) 
					{
						switch (j) 
						{
						case 10:
							coinValue = "500";
							pinzhi = "x 3000";
							break;
						case 20:
							coinValue = "1000";
							pinzhi = "x 6000";
							break;
						case 30:
							coinValue = "1500";
							pinzhi = "x 9000";
							break;
						case 40:
							coinValue = "2000";
							pinzhi = "x 12000";
							break;
						case 50:
							coinValue = "2500";
							pinzhi = "x 15000";
							break;
						case 60:
							coinValue = "3000";
							pinzhi = "x 18000";
							break;
						}
					}
				}

				// The lock overlay and its time text show whenever the activity exists; the actual
				// time check happens in SelectDart.
				if (activityInfo1 != null) 
				{
					go.transform.Find ("Lock").gameObject.SetActive (true);
					go.transform.Find ("Lock/LockLab").GetComponent<UILabel>().text = "每日(" + activityInfo1.time +")开启";
				}

			}
			go.transform.Find ("coin/value").GetComponent<UILabel> ().text = coinValue;

			go.transform.Find ("award/Value").GetComponent<UILabel> ().text = pinzhi;

			// Click selects with index i; press moves the highlight frame onto the card.
			UIEventListener.Get (go).SetHande (SelectDart, i);
			UIEventListener.Get (go).onPress = DartOnPress;

			i++;
		}


		// BtnClick
		UIEventListener.Get (Btn.gameObject).SetHande (jiebiaoClick);

		// Opens the yabiao tab; this only takes effect while yabiaoLight is inactive, because
		// ToggleClick returns early when that tab is already lit.
		ToggleClick (transform.Find("Toggle/yabiao").gameObject, null);

	}

	public override void initRes (System.Action<Object> cb_finished)
	{
       
		// None of the texture loads below are counted, so cb_finished can fire before they arrive;
		// textures and sprites set on the template card Content/biaoche reach the clones only if
		// they have arrived before initData copies it.
		setFont (this.transform);

        //内容
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/ChargeDart/yb_ybbj", null, (Texture t, object go) => 
			{
				t1 = t;
				this.bg.mainTexture = t;
			});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/fight_bg/fight_bg_102_1", null, (Texture t, object go) => 
			{
				t2 = t;
			});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/ChargeDart/yb_ybdt", null, (Texture t, object go) => 
			{
				t3 = t;
			});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/ChargeDart/yb_ddi", null, (Texture t, object go) => 
			{
				transform.Find("Fram/Top").GetComponent<UITexture>().mainTexture = t;
			});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/sportFight/jjc_dibian", null, (Texture t, object go) => 
			{
				transform.Find("Fram/Buttom").GetComponent<UITexture>().mainTexture = t;
			});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/ChargeDart/yb_ybg", null, (Texture t, object go) => 
			{
				transform.Find("Content/biaoche").GetComponent<UITexture>().mainTexture = t;
			});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/ChargeDart/yb_xz1", null, (Texture t, object go) => 
			{
				selected.GetComponent<UITexture>().mainTexture = t;
			});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/ChargeDart/yb_xz2", null, (Texture t, object go) =>
        {
				transform.Find("Content/biaoche/Lock").GetComponent<UITexture>().mainTexture = t;
			});



        //spine
		int count = 6;
		// count tracks the six spine and atlas loads; each callback decrements it and whichever
		// one reaches zero calls cb_finished, whatever order they complete in.
		Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin> ("Prefab/ui/ChargeDart/bc", null, (SpinePlugin bc, object go2) =>
        {
            // One instance stays under yabiaozhong/Biaoche as the running cart; three clones go
            // into the jiebiao content as bc, bc (1) and bc (2), names that setSortOrder and
            // ToggleClick look up.
            var _bc = GameObject.Instantiate<SpinePlugin>(bc); 
            _bc.gameObject.name = "bc";
            _bc.transform.SetParent(_yabiaozhong.transform.Find("Biaoche"));
            _bc.transform.localEulerAngles = new Vector3(0, 180, 0);
            _bc.transform.localScale = Vector3.one * 120;
            _bc.transform.localPosition = Vector3.zero;

            var go3 = NGUITools.AddChild(jiebiao.gameObject, _bc.gameObject);
            go3.name = "bc";
            go3.transform.localScale = Vector3.one * 120;
            go3.transform.localPosition = new Vector3(-386, -156, 0);
            go3.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate(string s) { }, "anim_1"));

            var go4 = NGUITools.AddChild(jiebiao.gameObject, _bc.gameObject);
            go4.name = "bc (1)";
            go4.transform.localScale = Vector3.one * 100;
            go4.transform.localPosition = new Vector3(-85, 85, 0);
            go4.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate(string s) { }, "anim_1"));
			
            var go5 = NGUITools.AddChild(jiebiao.gameObject, _bc.gameObject);
            go5.name = "bc (2)";
            go5.transform.localScale = Vector3.one * 120;
            go5.transform.localPosition = new Vector3(13, 71, 0);
            go5.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate(string s) { }, "y_2"));

			count--;
			if (count == 0)
			{
				cb_finished (this);
			}
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin> ("Prefab/object/20117", null, (SpinePlugin r3, object go5) =>
        {
            var go6 = GameObject.Instantiate<SpinePlugin>(r3);
            go6.gameObject.name = "20117";
            go6.transform.SetParent(jiebiao.transform);
            go6.transform.localScale = Vector3.one * 100;
            // Layer 5 is Unity's built-in UI layer.
            go6.gameObject.layer = 5;
            go6.transform.localPosition = new Vector3(282, -153, 0);
            go6.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate(string s) { }, "idle"));

			count--;
			if (count == 0)
			{
				cb_finished (this);
			}
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin> ("Prefab/object/20003", null, (SpinePlugin r2, object go4) =>
        {
            var go7 = GameObject.Instantiate<SpinePlugin>(r2);
            go7.gameObject.name = "20003";
            go7.transform.SetParent(jiebiao.transform);
            go7.transform.localScale = Vector3.one * 100;
            go7.transform.localPosition = new Vector3(472, -39, 0);
            go7.gameObject.layer = 5;
			go7.SetSkin("0");
			go7.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate(string s) { }, "idle"));

			count--;
			if (count == 0)
			{
				cb_finished (this);
			}
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin> ("Prefab/object/20001", null, (SpinePlugin r1, object go3) =>
        {
            var go8 = GameObject.Instantiate<SpinePlugin>(r1);
            go8.gameObject.name = "20001";
            go8.transform.SetParent(jiebiao.transform);
            go8.transform.localEulerAngles = new Vector3(0, 180, 0);
            go8.transform.localScale = Vector3.one * 100;
            go8.transform.localPosition = new Vector3(-115, -150, 0);
            go8.gameObject.layer = 5;
            go8.SetSkin("0");
			go8.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate(string s) { }, "idle"));

			count--;
			if (count == 0)
			{
				cb_finished (this);
			}

		});

		//atlas
		Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas> ("Share/Atlas/ui_shared", null, (UIAtlas _a, object go) => 
		{
			var bj = transform.Find("Fram/BG").GetComponent<UISprite>();
			bj.atlas = _a;
			bj.spriteName = "jjc_bx";

			var fh = transform.Find("Fram/BG/Back").GetComponent<UISprite>();
			fh.atlas = _a;
			fh.spriteName = "ditu_fhjt";

			var coin = transform.Find("Content/biaoche/coin").GetComponent<UISprite>();
            coin.atlas = _a;
            coin.spriteName = "coins_m";

            var rule = transform.Find("Buttom/GuiZe").GetComponent<UISprite>();
            rule.atlas = _a;
            rule.spriteName = "button3";

            var sp = transform.Find("Head/Coins").GetComponent<UISprite>();
			sp.atlas = _a;
			sp.spriteName = "coins";

			var sp1 = transform.Find("Head/Diamond").GetComponent<UISprite>();
			sp1.atlas = _a;
			sp1.spriteName = "diamond";

			var sp2 = transform.Find("Line/Line2").GetComponent<UISprite>();
			sp2.atlas = _a;
			sp2.spriteName = "js__0008_yqx";

			var sp3 = transform.Find("Content/biaoche/award/Item").GetComponent<UISprite>();
			sp3.atlas = _a;

			count--;
			if (count == 0)
			{
				cb_finished (this);
			}
		});

		Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/match", null, (SpinePlugin m, object _m) => 
		{
			// Kept hidden until used; jiebiaoClick plays it and a failed match hides it again.
			matchSp = GameObject.Instantiate(m) as SpinePlugin;
			matchSp.transform.parent = transform;
			matchSp.transform.localPosition = Vector3.zero;
			matchSp.transform.localScale = Vector3.one * 100;
			matchSp.gameObject.layer = 5;
			matchSp.gameObject.SetActive(false);

			count--;
			if (count == 0)
			{
				cb_finished (this);
			}
		});

	}

	public override void onHide()
	{
		// The highlight may be a child of a card, so moving it back first keeps it from being
		// destroyed with the cards. Destroy is deferred to the end of the frame, so childCount
		// does not shrink during the loop and every clone is reached.
		selected.SetParent (this.transform);
		selected.gameObject.SetActive(false);

		for (int i = 0; i < yabiaoContent.childCount; i++) 
		{
			Destroy (yabiaoContent.GetChild (i).gameObject);
		}

		// Each UnRegister mirrors a Register in onShow with the same handler, so these callbacks
		// stop reaching the panel while it is hidden.
		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.fc_getDartbox, cbGetDartBox);
		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.fc_finishDartbox, cbFinishDartbox);
		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.fc_plunderDart, cbPlunderDart);
		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.nf_coins, cbCoins);
		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.nf_diamond, cbDiamond);
	}

	public override void onShow()
	{
		Common.Singleton<cmdAssign>.Instance.Register (cmdAssign.CMD.fc_getDartbox, cbGetDartBox);
		Common.Singleton<cmdAssign>.Instance.Register (cmdAssign.CMD.fc_finishDartbox, cbFinishDartbox);
		Common.Singleton<cmdAssign>.Instance.Register (cmdAssign.CMD.fc_plunderDart, cbPlunderDart);
		Common.Singleton<cmdAssign>.Instance.Register (cmdAssign.CMD.nf_coins, cbCoins);
		Common.Singleton<cmdAssign>.Instance.Register (cmdAssign.CMD.nf_diamond, cbDiamond);
	}

	private void cbCoins(params object[] objs)
	{
		// The payload is unboxed straight to int, so the sender must box an int; any other numeric
		// type throws.
		int coin = (int)objs [0];
		coinLab.text = coin.ToString ();
	}

	private void cbDiamond(params object[] objs)
	{
		int diamond = (int)objs [0];
		diamondLab.text = diamond.ToString ();
	}

	public override void setSortOrder(int sortOrder)
	{
		sort = sortOrder;
		UIPanel p = transform.GetComponent<UIPanel> ();
		p.sortingOrder = sortOrder;
		p.depth = sortOrder;

		// ----------Spine----------
		Transform _spine = transform.Find ("Content/jiebiao");
		// The six jiebiao spines get sortOrder + 1 to + 6 in this fixed stacking; the names must
		// match those given in initRes, so this call needs those loads completed.
		_spine.Find ("bc (1)").GetComponent<SpinePlugin> ().SetSortOrder (sortOrder + 1);

		_spine.Find ("bc (2)").GetComponent<SpinePlugin> ().SetSortOrder (sortOrder + 2);

		_spine.Find ("bc").GetComponent<SpinePlugin> ().SetSortOrder (sortOrder + 3);

		_spine.Find ("20001").GetComponent<SpinePlugin> ().SetSortOrder (sortOrder + 4);

		_spine.Find ("20003").GetComponent<SpinePlugin> ().SetSortOrder (sortOrder + 5);

		_spine.Find ("20117").GetComponent<SpinePlugin> ().SetSortOrder (sortOrder + 6);

		transform.Find ("Content/yabiaozhong/Biaoche/bc").GetComponent<SpinePlugin> ().SetSortOrder (sortOrder + 1);
	}
	#endregion

    #region 关闭界面
    void Close(GameObject go, params object[] _params)
	{
		// With a run in progress, the back button asks for confirmation and ends the run instead
		// of closing; the panel closes only when no run is active.
		if (eci.startTime != 0) 
		{
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox ("当前正在押镖，确认结束押镖吗？", (UI_MsgBox ok) => 
			{
				// Clearing flag stops the countdown coroutine before the finish request is sent.
				flag = false;
				sendPack.finishDartbox(true);
				ShowResult("anim_3", ()=> 
				{
					// The light is cleared first because ToggleClick ignores the yabiao toggle
					// while it is lit; this forces the tab to rebuild from the new state.
					yabiaoLight.gameObject.SetActive(false);
					ToggleClick(transform.Find("Toggle/yabiao").gameObject, null);
				});
				ok.Close();
			}, (UI_MsgBox cancel) => 
			{
				cancel.Close();
			});
			return;
		}

		Common.Singleton<uiMgr>.Instance.closeUi (uiDefine.UI_TYPE.UI_CHARGEDART);
	}
	#endregion

	void DartOnPress(GameObject go, bool flag)
	{
		if (flag) 
		{
			// The parameter flag is the press state and hides the field; only a press-down moves
			// the frame, placed 8 units below the card centre.
			selected.SetParent (go.transform);
			selected.localPosition = new Vector3 (0, -8, 0);
			selected.gameObject.SetActive (true);
		}
	}

    #region 押镖
    void SelectDart (GameObject go, params object[] _params )
    {
		// The index comes from initData's click registration; it picks the used-count to compare
		// and the table key to read.
		var DartType = (int)_params [0];

		int count = 0;
		if (DartType == 0) 
		{
			count = eci.dartATime;
		}
		else if (DartType == 1)
		{
			count = eci.dartBTime;
		}
		else if (DartType == 2)
		{
			count = eci.dartCTime;
			// Card 2 is refused outside activityInfo1's time window before any dialog appears.
			if (!checkActivity (activityInfo1))
				return;
		}

		// Limits and costs are checked inside the confirm callback, after the player accepts;
		// count was read when the card was clicked.
		Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox ("确定押镖吗？", (UI_MsgBox ok) => 
		{
			if (count >= Common.Singleton<GameData>.Instance._ldb.getChargeDartDic [DartType.ToString ()].canUseCount) 
			{
				Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox ("次数已满");
				return;
			}


			// Type 0 is paid in diamonds and type 1 in coins at the table cost; type 2 uses the
			// level tier cost below instead.
			if (DartType == 0)
			{
				if (Common.Singleton<GameData>.Instance._roleInfo.diamond < Common.Singleton<GameData>.Instance._ldb.getChargeDartDic [DartType.ToString ()].cost) 
				{
					Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox ("元宝不足");
					return;
				}
			}
			else if (DartType == 1)
			{
				if (Common.Singleton<GameData>.Instance._roleInfo.coins < Common.Singleton<GameData>.Instance._ldb.getChargeDartDic [DartType.ToString ()].cost) 
				{
					Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox ("金币不足");
					return;
				}
			}
			else if (DartType == 2)
			{
				int coin = 0;
				// Same tiers as initData: level 42 ends on case 40 and needs 2000 coins; below
				// level 10 coin stays 0 and the check always passes.
				for (int i = 0; i < 100; i += 10) 
				{
					if (i <= Common.Singleton<GameData>.Instance._roleInfo.lv) 
					{
						switch (i) 
						{
						case 10:
							coin = 500;
							break;
						case 20:
							coin = 1000;
							break;
						case 30:
							coin = 1500;
							break;
						case 40:
							coin = 2000;
							break;
						case 50:
							coin = 2500;
							break;
						case 60:
							coin = 3000;
							break;
						}
					}
				}
			
				if (Common.Singleton<GameData>.Instance._roleInfo.coins < coin)
				{
					Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox ("金币不足");
					return;
				}
			}

			// The view is not changed here; cbGetDartBox rebuilds it when the server answers.
			sendPack.getDartbox ((byte)DartType);
			ok.Close ();
		}, (UI_MsgBox cancel) =>
		{
			cancel.Close ();
		});

	}

	private bool checkActivity(ldbDefine.ActivityInfo _activityInfo)
	{
		bool flag = true;
		// Only the time of day is compared, so the window repeats daily.
		System.DateTime now = Common.COM.ConvertTimeToDateTime (Common.COM.getTimeStamp ());
		System.TimeSpan n = new System.TimeSpan (now.Hour, now.Minute, now.Second);

		// time must read start-end with one '-' separator, each part parseable by
		// Convert.ToDateTime, and only hour, minute and second are kept. Both ends are inclusive:
		// with 12:00-14:00, 14:00:00 passes and 14:00:01 fails. start must not be later than end
		// for any moment to pass.
		string[] time = _activityInfo.time.Split ('-');
		System.DateTime start = System.Convert.ToDateTime (time [0]);
		System.DateTime end = System.Convert.ToDateTime (time [1]);

		int start_value = System.TimeSpan.Compare (n, new System.TimeSpan(start.Hour,start.Minute,start.Second));
		int end_value = System.TimeSpan.Compare (n, new System.TimeSpan (end.Hour, end.Minute, end.Second));

		if (start_value >= 0 && end_value <= 0) 
		{
		}
		else 
		{
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox ("活动开启时间为" + _activityInfo.time);
			flag = false;
		}

		return flag;

	}
	#endregion

	public void ToggleClick(GameObject go, params object[] _params)
	{
		// The branch is chosen by the clicked object's name, so the toggle objects must keep the
		// names yabiao and jiebiao.
		if ((go).name == "yabiao") 
		{
			// Returning while already lit avoids starting a second countdown coroutine; callers
			// that need a rebuild clear yabiaoLight first.
			if (yabiaoLight.activeSelf)
				return;

			Btn.gameObject.SetActive(false);
			jiebiaoShengYu.gameObject.SetActive(false);

			if (eci.startTime != 0) 
			{
				yabiao.SetActive (false);
				_yabiaozhong.SetActive (true);

				bg.mainTexture = t3;

				time = dcda [eci.dartType.ToString ()].costTime;

				SpinePlugin bc = transform.Find("Content/yabiaozhong/Biaoche/bc").GetComponent<SpinePlugin>();

				// The cart animation follows dartCount: 1 plays anim_3, 2 anim_2, 3 anim_1; any
				// other count leaves the current animation.
				if (eci.dartCount == 1)
				{
					bc.play (
						new SPINE_PLUGIN_ANIM_INFO(
							SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
							delegate(string s) { }, "anim_3"));
				}
				else if (eci.dartCount == 2)
				{
					bc.play (
						new SPINE_PLUGIN_ANIM_INFO(
							SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
							delegate(string s) { }, "anim_2"));
				}
				else if (eci.dartCount == 3) 
				{
					bc.play (
						new SPINE_PLUGIN_ANIM_INFO(
							SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
							delegate(string s) { }, "anim_1"));
				}

				flag = true;
				StartCoroutine(StrengthRecover());

				// The cart travels its path over the remaining time, e.g. a 600-second run started
				// 200 seconds ago gets 400.
				Move (time - (Common.COM.getTimeStamp () - eci.startTime));
			} 
			else 
			{
				yabiao.SetActive (true);
				_yabiaozhong.SetActive (false);

				bg.mainTexture = t1;

				// Clearing flag stops any coroutine left from an earlier run.
				flag = false;

				RefreshCount ();
			}
			yabiaoLight.gameObject.SetActive (true);
			jiebiaoLight.gameObject.SetActive (false);

			jiebiao.gameObject.SetActive (false);

		} 
		else if ((go).name == "jiebiao") 
		{
			// The jiebiao tab opens only inside activityInfo2's window; outside it a message is
			// shown and the current tab stays.
			if (!checkActivity (activityInfo2))
				return;

			if (eci.startTime != 0) 
			{
				Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox ("您正在押镖，确认放弃当前镖车去劫镖吗？", (UI_MsgBox ok) => 
				{
					// Abandoning a run stops the countdown and sends a finish request before
					// switching.
					flag = false;
					sendPack.finishDartbox(true);
					ToggleJiebiao();
					ok.Close();
				}, (UI_MsgBox cancel) => 
				{
					cancel.Close();
				});
			}
			else 
			{
				ToggleJiebiao ();
			}
			
		}
	}

	private void ToggleJiebiao()
	{
		bg.mainTexture = t2;

		// The bottom button becomes the jiebiao action (jiebiaoClick, set in initData), resized to
		// its sprite and moved to the lower right.
		Btn.spriteName = "yb_aj4";
		Btn.MakePixelPerfect ();
		Btn.transform.localPosition = new Vector3 (519, -250, 0);
		Btn.gameObject.SetActive(true);

		yabiao.SetActive (false);
		_yabiaozhong.SetActive (false);
		yabiaoLight.SetActive (false);
		jiebiaoLight.SetActive (true);
		jiebiao.SetActive (true);
		jiebiaoShengYu.gameObject.SetActive (true);
	}

	private void RefreshCount()
	{
		// Child i of the card list is matched to counter i and table key i, so the clones must
		// have been created in key order 0, 1, 2.
		for (int i = 0; i < yabiao.transform.childCount; i++) 
		{
			UILabel count = yabiao.transform.GetChild (i).Find ("award/CountValue").GetComponent<UILabel>();
			int c = 0;
			switch (i) 
			{
			case 0:
				c = eci.dartATime;
				break;
			case 1:
				c = eci.dartBTime;
				break;
			case 2:
				c = eci.dartCTime;
				break;
			}
			count.text = (dcda[i.ToString()].canUseCount - c).ToString ();
		}
	}

	IEnumerator StrengthRecover()
    {
		while (flag)
        {
			// The cast makes the remainder signed for this test; reaching zero sends the finish
			// request, shows the done label and ends the loop.
			if ((int)(time - (Common.COM.getTimeStamp () - eci.startTime)) <= 0) 
			{
				sendPack.finishDartbox(true);
				transform.Find("Content/yabiaozhong/Biaoche/Time/Label").GetComponent<UILabel>().text = "已完成";
				flag = false;
			} 
			else 
			{
				// Fires only when elapsed seconds equal 30% or 60% of the duration exactly, e.g.
				// seconds 180 and 360 of a 600-second run, and only when those products are whole;
				// type 2 runs skip it.
				if (Common.COM.getTimeStamp () - eci.startTime == time * 0.3 || Common.COM.getTimeStamp () - eci.startTime == time * 0.6) 
				{
					if (eci.dartType != 2)
					{
						// Clones the running cart as a fight effect above the other spines; its
						// callback sends requestDartFight when reported with the name y_1, and the
						// animation then loops on y_2.
						var go9 = NGUITools.AddChild(transform.Find("Content/yabiaozhong/Biaoche").gameObject, transform.Find("Content/yabiaozhong/Biaoche/bc").gameObject);
						go9.transform.localScale = Vector3.one * 120;

						SpinePlugin bc_fight = go9.GetComponent<SpinePlugin>();
						bc_fight.SetSortOrder (sort + 8);

						bc_fight.play (
							new SPINE_PLUGIN_ANIM_INFO(
								SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
								delegate(string s) 
								{
									if (s == "y_1") 
									{
										sendPack.requestDartFight (true);
									}
								}, "y_1","y_2"));
					}
				}
				transform.Find("Content/yabiaozhong/Biaoche/Time/Label").GetComponent<UILabel>().text = covTime(time - (Common.COM.getTimeStamp () - eci.startTime));
			}
			yield return new WaitForSeconds(1.0f);
		}
	}

	/// <summary>
	/// Formats as mm:ss within the hour, dropping whole hours: 3725 gives 02:05.
	/// </summary>
	private string covTime(ulong seconds)
	{
		var s = string.Empty;
		s += (seconds % 3600 / 60).ToString ("00") + ":" + (seconds % 3600 % 60).ToString ("00");
		return s;
	}

	private void cbGetDartBox(params object[] objs)
	{
		// Re-reads escortInfo once the server accepts a new run, then clears the light so
		// ToggleClick rebuilds the tab into the running view.
		eci = Common.Singleton<GameData>.Instance._roleInfo.escortInfo;

		yabiaoLight.gameObject.SetActive (false);
		ToggleClick (transform.Find("Toggle/yabiao").gameObject, null);
	}

	private void cbFinishDartbox(params object[] objs)
	{
		bool flag = (bool)objs[0];

		string anim = string.Empty;
		if (flag)
		{
			anim = "anim_1";
			// The reward shown is worked out here: types 0 and 1 give 5 of a fixed item id, type 2
			// a level-tier amount from the same tiers as initData; other types leave the item
			// empty.
			structDefine.itemCount awardItem = new structDefine.itemCount();

			switch (eci.dartType) 
			{
			case 0:
				awardItem.typeId = 11192;
				awardItem.count = 5;
				break;
			case 1:
				awardItem.typeId = 33333;
				awardItem.count = 5;
				break;
			case 2:
				awardItem.typeId = 11097;
				for (int i = 0; i < 100; i += 10) 
				{
					if (i <= Common.Singleton<GameData>.Instance._roleInfo.lv) 
					{
						switch (i) 
						{
						case 10:
							awardItem.count = 3000;
							break;
						case 20:
							awardItem.count = 6000;
							break;
						case 30:
							awardItem.count = 9000;
							break;
						case 40:
							awardItem.count = 12000;
							break;
						case 50:
							awardItem.count = 15000;
							break;
						case 60:
							awardItem.count = 18000;
							break;
						}
					}
				}

				break;
			}

			float rate = 0;
			// The reward shrinks with times plundered: 0 keeps it, 1 gives 70%, 2 gives 40%, and
			// any other count leaves rate 0. A level-45 type 2 run plundered once gives 12000 *
			// 0.7 = 8400, then cast to short.
			switch (eci.plunderedCount)
			{
			case 0:
				rate = 1;
				break;
			case 1:
				rate = 0.7f;
				break;
			case 2:
				rate = 0.4f;
				break;
			}

			awardItem.count = (short)(awardItem.count * rate);

			Common.Singleton<UI_ItemPlusMgr>.Instance.NewPlus (awardItem);
		}
		else 
		{
			anim = "anim_3";
		}

		// The rebuild runs from the result animation's callback: it refreshes escortInfo and
		// reopens the lit tab, clearing the yabiao light first, otherwise going through the
		// jiebiao time check.
		ShowResult(anim,()=> 
		{
			eci = Common.Singleton<GameData>.Instance._roleInfo.escortInfo;

			if (yabiaoLight.activeSelf) 
			{
				yabiaoLight.gameObject.SetActive(false);
				ToggleClick (transform.Find("Toggle/yabiao").gameObject, null);
			}
			else
			{
				ToggleClick (transform.Find("Toggle/jiebiao").gameObject, null);
			}
		});

		// The cart is reset to its start point at once, before the animation ends, so the next
		// Move starts from there.
		transform.Find ("Content/yabiaozhong/Biaoche").localPosition = new Vector3 (-386, -191, 0);
	}

	private void cbPlunderDart(params object[] objs)
	{
		// Only a false payload is handled: it shows a message and hides the match animation.
		bool flag = (bool)objs [0];
		if (!flag) 
		{
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox ("没有可劫的镖");
			matchSp.gameObject.SetActive (false);
		}
	}

    #region 接镖
    private void jiebiaoClick(GameObject go, params object[] _param)
    {
		// Sends the match request and plays anim_1 then anim_2, looping the last, until a failed
		// match hides it.
		sendPack.plunderDart (true);
		matchSp.play (new SPINE_PLUGIN_ANIM_INFO (
			SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, 
			delegate(string s) 
			{
				
			},"anim_1","anim_2"));
    }
    #endregion

    #region 规则
	private void ruleClick(GameObject go, params object[] _param)
    {
        // Defaults to the yabiao rules; the type reaches the rules panel through initData once it
        // is shown.
        UI_FightRules_Panel.RuleType type = UI_FightRules_Panel.RuleType.YaBiao;
        if (yabiaoLight.activeSelf)
        {
            type = UI_FightRules_Panel.RuleType.YaBiao;
        }
        else if (jiebiaoLight.activeSelf)
        {
            type = UI_FightRules_Panel.RuleType.JieBiao;
        }
        Common.Singleton<uiMgr>.Instance.showUi<UI_FightRules_Panel>(uiDefine.UI_TYPE.UI_FIGHTRULES, delegate(_baseUi ui)
        {
            ui.initData(type);
        });
    }
    #endregion


    #region 押镖返回结果界面

    void Move(float time)
    {
        // The cart goes from its current position through three fixed points.
        List<Vector3> path = new List<Vector3>();
        path.Add(new Vector3(-134, -191, 0));
		path.Add(new Vector3(16, 49, 0));
        path.Add(new Vector3(464, -191, 0));

		// distance, including the leg from the current position to the first point, feeds only the
		// debug log; the speed passed to objMove is 972 / (time + 4), e.g. 3 for a 320-second
		// remainder.
		float distance = Vector3.Distance (new Vector3 (-134, -191, 0), new Vector3 (16, 49, 0));
		distance += Vector3.Distance (new Vector3 (16, 49, 0), new Vector3 (464, -191, 0));
		distance += Vector3.Distance (transform.Find("Content/yabiaozhong/Biaoche").localPosition, path[0]);

        var _move = transform.Find("Content/yabiaozhong/Biaoche").gameObject.GetComponent<objMove>();
        // objMove is added on first use and reused afterwards.
        if (_move == null)
        {
            _move = transform.Find("Content/yabiaozhong/Biaoche").gameObject.AddComponent<objMove>();
        }        
		Debug.Log ("距离是" + distance  + "时间" + time + "速度？" + distance /time/2);
		_move.Move(path, (float)972/(float)(time+4), false, delegate() {
        });
    }

    void ShowResult(string animName, System.Action cb)
    {
		// Loads a fresh result spine on each call, parented without changing its local values and
		// drawn at sort + 8.
		Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin> ("Prefab/spine/ui/bc_jg", null, (SpinePlugin sp, object go) =>
        {
			var _sp = GameObject.Instantiate<SpinePlugin> (sp);
			_sp.transform.SetParent (transform, false);
			_sp.transform.localScale = Vector3.one * 100;
			_sp.gameObject.SetActive (true);
            _sp.SetSortOrder(sort + 8);
			// cb goes to the spine's onAttackEvent, so the caller's follow-up runs when the spine
			// raises that event rather than when loading finishes; the play callback destroys the
			// instance.
			_sp.onAttackEvent = cb;
			_sp.play (new SPINE_PLUGIN_ANIM_INFO (
				SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, 
				delegate(string s) 
				{
					Destroy (_sp.gameObject);
				}, animName));
		});
    }

    #endregion
}
