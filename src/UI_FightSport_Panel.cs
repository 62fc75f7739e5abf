/*
 * Arena matchmaking panel. It shows the player's name, level, job sprite, fight value drawn as
 * digit sprites, scores, win rate, a role model and coins, and it lets the player start or cancel
 * matching only between 20:30 and 21:30 server time. initRes must finish first, because it creates
 * the match animation and the four pvp Spine animations that setPVPRoles and setSortOrder use.
 * initData takes a boxed FightSport_DATA, and the callbacks inside it are how the panel hands
 * matching and closing to outside code. onShow and onHide add and remove the coin-count command
 * handler, and onHide also removes the generated digits and role model.
 */
using UnityEngine;
using System.Collections;
using dataDefine;

public class UI_FightSport_Panel : _baseUi {
	UIPanel mainPanel;
	Transform leftInfo;
	Transform fightValGrid;
	Transform fightValPrefab;
	Transform btn_Close;
	Transform btn_Rules;
	Transform btn_Match;
	Transform btn_Store;
	Transform lab;
	Transform spinePos;
	SpinePlugin matchSp;
	/// <summary>
	/// Clone of the lab label that shows the seconds spent matching; it exists only while a match
	/// is running.
	/// </summary>
	GameObject countDown;
	Coroutine co_countDown;
	SpinePlugin pvp1;
	SpinePlugin pvp2;
	SpinePlugin pvp3;
	SpinePlugin pvp4;
	/// <summary>
	/// Replaced by the struct passed to initData; until then every callback is null, so every
	/// callback check is skipped.
	/// </summary>
	FightSport_DATA data = new FightSport_DATA();
	/// <summary>
	/// Seconds gathered toward the next one-second tick in Update.
	/// </summary>
	float totalTime;
	/// <summary>
	/// True from a successful match click until a cancel or onHide; it drives the resend timer in
	/// Update.
	/// </summary>
	bool isMatch;
	/// <summary>
	/// Ticks left before cb_MatchOther fires again.
	/// </summary>
	int resend_time=10;
	/// <summary>
	/// Seconds shown by the countdown label; set back to 0 when matching stops.
	/// </summary>
	int time;
	/// <summary>
	/// Filled by the caller and passed boxed to initData, which unboxes a copy into data.
	/// </summary>
	public struct FightSport_DATA
	{
		public string selfName;
		public int selfLevel;
		public JOB selfJob;
		public int selfFightVal;
		public uint selfId;
		public string selfSkin;
		public byte selfWeaponEf;

		public int curScores;
		public float winRate;
		public int bestScores;
		public int coin;
        /// <summary>
        /// 关闭ui回调
        /// </summary>
        public System.Action cb_Close;
        /// <summary>
        /// 生成对手角色回调
        /// </summary>
        public System.Action cb_MatchOther;
        /// <summary>
        /// 点击匹配回调
        /// </summary>
        public System.Action cb_Match;
        /// <summary>
        /// 取消匹配回调
        /// </summary>
        public System.Action cb_CancelMatch;
	}

	/// <summary>
	/// Runs before Start, so every cached transform is ready when initUI and the button handlers
	/// use them.
	/// </summary>
	void Awake()
	{
		mainPanel=transform.GetComponent<UIPanel>();
		leftInfo=transform.Find("LeftInfo");
		fightValGrid=leftInfo.Find("FightVal/Grid");
		fightValPrefab=leftInfo.Find("FightVal/PowerLab");
		btn_Close=transform.Find("Btn_Close/Icon");
		btn_Rules=transform.Find("Btn_Rules");
		btn_Match=transform.Find("Btn_Match");
		btn_Store=transform.Find("Btn_Store");
		lab=transform.Find("lab");
		spinePos=transform.Find("spinePos");
		btn_Close.GetComponent<UIEventTrigger>().onRelease.Add(new EventDelegate(new EventDelegate.Callback(close_Click)));
		btn_Match.GetComponent<UIEventTrigger>().onRelease.Add(new EventDelegate(new EventDelegate.Callback(match_Click)));
		btn_Store.GetComponent<UIEventTrigger>().onRelease.Add(new EventDelegate(new EventDelegate.Callback(store_Click)));
		btn_Rules.GetComponent<UIEventTrigger>().onRelease.Add(new EventDelegate(new EventDelegate.Callback(rules_Click)));
	}

	void Start () {
		initUI();
	}
	/// <summary>
	/// While matching, counts whole seconds and fires cb_MatchOther when resend_time has run down:
	/// starting at 10 it reaches 0 after ten ticks, so the first call comes on the 11th second and
	/// later calls every 10 seconds (reset to 10, then decremented to 9 on the same tick).
	/// </summary>
	void Update () {
		if(isMatch)
		{
			totalTime+=Time.deltaTime;
			if(totalTime>=1)
			{
				if(resend_time<=0)
				{
					if(data.cb_MatchOther!=null)
						data.cb_MatchOther();                    
					resend_time=10;
				}
				resend_time--;				
				// Reset to 0 rather than reduced by 1, so the part of a frame past the second is
				// dropped.
				totalTime=0;
			}
		}
		else{
			// Leaving match mode resets both counters, so the next match again waits the full
			// cycle.
			totalTime=0;
			resend_time=10;	
		}
	}
	void initUI()
	{
		// Each background texture loads asynchronously and is set on its UITexture whenever it
		// arrives; the panel does not wait for these loads.
		Common.Singleton<resLoad>.Instance.loadResAsync ("BigBg/ui/sportFight/jjc_sbian", null, delegate(Texture t, object n) {
			transform.Find("Bg/TopBg").GetComponent<UITexture>().mainTexture=t;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync ("BigBg/ui/sportFight/jjc_beijing", null, delegate(Texture t, object n) {
			transform.Find("Bg/MidBg").GetComponent<UITexture>().mainTexture=t;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync ("BigBg/ui/sportFight/jjc_dibian", null, delegate(Texture t, object n) {
			transform.Find("Bg/BottomBg").GetComponent<UITexture>().mainTexture=t;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync ("BigBg/ui/sportFight/jjc_rwk", null, delegate(Texture t, object n) {
			transform.Find("LeftInfo/Bg").GetComponent<UITexture>().mainTexture=t;
		});		
		Common.Singleton<resLoad>.Instance.loadResAsync ("BigBg/ui/shared/zhan_value", null, delegate(Texture t, object n) {
			transform.Find("LeftInfo/FightVal/Bg").GetComponent<UITexture>().mainTexture=t;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared",null,delegate(UIAtlas _atlas, object p) {
			leftInfo.Find("Lv").GetComponent<UISprite>().atlas=_atlas;
			leftInfo.Find("Job").GetComponent<UISprite>().atlas=_atlas;
			leftInfo.Find("FightVal").GetComponent<UISprite>().atlas=_atlas;
			btn_Rules.GetComponent<UISprite>().atlas=_atlas;
			btn_Close.GetComponent<UISprite>().atlas=_atlas;
			btn_Close.parent.GetComponent<UISprite>().atlas=_atlas;
		});

		setFont(transform);		
	}
	/// <summary>
	/// Needs the pvp objects that initRes creates, so it must not run before initRes has reported
	/// completion.
	/// </summary>
	void setPVPRoles()
	{
		pvp1.gameObject.SetActive(true);
		pvp2.gameObject.SetActive(true);
		pvp3.gameObject.SetActive(true);
		pvp4.gameObject.SetActive(true);
		pvp1.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string t) {}, "attack1"));
		pvp2.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string t) {}, "attack1"));
		pvp3.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string t) {}, "anim_1"));
		pvp4.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string t) {}, "anim_1"));
	}
	/// <summary>
	/// 打开ui函数
	/// </summary>
	/// <param name="_data">数据</param>
	public override void initData(object _data)
	{
		data=(FightSport_DATA)_data;
		leftInfo.Find("Name").GetComponent<UILabel>().text=data.selfName;
		leftInfo.Find("Lv/Val").GetComponent<UILabel>().text=data.selfLevel.ToString();
		UISprite _jobSP = leftInfo.Find("Job").GetComponent<UISprite>();
		// The job byte is written once, so a job value of 3 yields the sprite name "job3".
		_jobSP.spriteName="job"+(byte)data.selfJob;
		// One sprite per decimal digit, 15 units apart: a fight value of 1234 gives jjc_1, jjc_2,
		// jjc_3 and jjc_4 at x 0, 15, 30 and 45. clear removes these clones, so opening the panel
		// again does not stack a second row.
		for(int i=0;i<data.selfFightVal.ToString().Length;i++)
		{
			GameObject _go=NGUITools.AddChild(fightValGrid.gameObject,fightValPrefab.gameObject);
			_go.transform.GetComponent<UISprite>().spriteName="jjc_"+data.selfFightVal.ToString()[i];
			_go.SetActive(true);
			_go.transform.localPosition=new Vector3(i*15,0);
			// _go is declared inside the loop, so each callback sets the atlas on its own digit
			// and not on the last one.
			Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared",null,delegate(UIAtlas _atlas, object n) {
				_go.GetComponent<UISprite>().atlas=_atlas;
			});
		}		
		leftInfo.Find("CurRank/Val").GetComponent<UILabel>().text=data.curScores.ToString();
		// The rate is a fraction: 0.4567 becomes "45.7%", and exactly 0 is shown as "0%".
		leftInfo.Find("WinRate/Val").GetComponent<UILabel>().text=data.winRate==0?("0%"):((data.winRate*100).ToString("F1")+"%");
		leftInfo.Find("BestRank/Val").GetComponent<UILabel>().text=data.bestScores.ToString();

		ushort _tId=Common.Singleton<GameData>.Instance.JobToTypeId(data.selfJob);
		createRole(_tId, data.selfId, data.selfSkin, data.selfWeaponEf, leftInfo.Find("RolePos"), "idle_city", Quaternion.Euler(0,180,0));
		transform.Find("coins/Val").GetComponent<UILabel>().text=data.coin.ToString();
		setPVPRoles();
	}

	/// <summary>
	/// Builds a Spine role under parent. The character looks match typeId, skin and weapon effect,
	/// and it uses the local role's EQUIP_BR item type (0 when the slot is missing or empty). The
	/// role is scaled by 100 to fit UI units and drawn just above the panel at sortingOrder+2+idx.
	/// </summary>
	void createRole(ushort typeId, uint id, string roleSkin, byte weaponEf, Transform parent, string aniname, Quaternion rotate, int idx= 0)
	{
		ushort br=0;
		if(Common.Singleton<GameData>.Instance._roleInfo.dItem.ContainsKey((ushort)emEquip.EQUIP_BR)
		&&Common.Singleton<GameData>.Instance._roleInfo.dItem[(ushort)emEquip.EQUIP_BR]!=null)
		{
			br=Common.Singleton<GameData>.Instance._roleInfo.dItem[(ushort)emEquip.EQUIP_BR].itemCount.typeId;
		}

		createObject _creator = new createObject();
		_creator.createRole (typeId, br, id,
			delegate (createObject.OBJECT_INFO objInfo) {
				objInfo.parent.transform.SetParent (parent);
				objInfo.sp.SetSkin(roleSkin);
				objInfo.sp.setWeaponEffect(weaponEf);
				objInfo.sp.transform.localRotation = rotate;
				objInfo.parent.transform.localPosition = Vector3.zero;
				objInfo.parent.transform.localScale = new Vector3(100,100,0);
				objInfo.sp.SetSortOrder(mainPanel.sortingOrder + 2 + idx);
				// Unity cameras filter by layer, so the whole model, children included, must be on
				// the UI layer to be drawn with the panel.
				SetLayer(objInfo.parent.gameObject, "UI");
				objInfo.sp.play(new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string x) {}, aniname));
			}
		);
	}
    /// <summary>
    /// Walks the hierarchy depth first, so every descendant gets the layer and not only the direct
    /// children.
    /// </summary>
    void SetLayer(GameObject go, string layer)
    {
		int _layer=LayerMask.NameToLayer(layer);
        go.layer=_layer;
        for (int i = 0; i < go.transform.childCount; ++i )
        {
            var child = go.transform.GetChild(i).gameObject;
            child.gameObject.layer=_layer;
            SetLayer(child, layer);
        }
    }
	/// <summary>
	/// Closing during a match first asks for confirmation; confirming cancels the match, removes
	/// the counter and then calls cb_Close, while declining only closes the message box.
	/// </summary>
	void close_Click()
	{
		if(isMatch)
		{
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("正在匹配对手中,确定退出吗?",delegate(UI_MsgBox msg) {
				btn_Match.GetComponent<UISprite>().spriteName="jjc_aj2";
                if (data.cb_CancelMatch != null)
                    data.cb_CancelMatch();
				// matchSp is null until initRes has loaded it; in that case the counter and
				// coroutine were never created, so there is nothing to stop.
				if(matchSp!=null)
				{
					matchSp.gameObject.SetActive(false);
					matchSp.stop();
					StopCoroutine(co_countDown);
					Destroy(countDown);
				}
				time=0;				
				if(data.cb_Close!=null)
					data.cb_Close();
				msg.Close();
			},delegate(UI_MsgBox msg) {
				msg.Close();
			});
		}
		else if(data.cb_Close!=null)
			data.cb_Close();
	}	
	void rules_Click()
	{
		Common.Singleton<uiMgr>.Instance.showUi<UI_FightRules_Panel>(uiDefine.UI_TYPE.FIGHT_SPORT_RULES_UI,delegate(_baseUi ui) {
			UI_FightRules_Panel.RuleType _ruleType=UI_FightRules_Panel.RuleType.FightSport;
			ui.initData(_ruleType);
		});
	}
	void store_Click()
	{
		Common.Singleton<uiMgr>.Instance.showUi<UI_Shop_Panel>(uiDefine.UI_TYPE.SHOP_UI,delegate(_baseUi ui) {
			UI_Shop_Panel.ShopStruct _shopStruct=new UI_Shop_Panel.ShopStruct();
			// The shop is opened with shopType 2, and each purchase from it is sent against the
			// SHOP_SPORTS shop.
			_shopStruct.shopType = 2;
			_shopStruct.cb_buy=delegate(UI_Shop_Panel.devStruct buy) {
				sendPack.ShopBuy(SHOP.SHOP_SPORTS, buy.typeId, buy.itemCount, buy.price, buy.pType, true);
			};

			ui.initData(_shopStruct);
		});
	}
	/// <summary>
	/// Asks the server for its time on every click and checks the open window inside the reply, so
	/// the device clock plays no part.
	/// </summary>
	void match_Click()
	{		
        sendPack.GetSvrTime(false, delegate(uint sn, ParsePack _data, deal_recv _dr)
        {
            // The reply is handed to fn_0x31_0x06 before GameData._serverTime is read below.
            _dr.fn_0x31_0x06(_data, sn);            
            System.DateTime now;
            now = Common.COM.ConvertTimeToDateTime((ulong)Common.Singleton<GameData>.Instance._serverTime);
            System.TimeSpan d3 = new System.TimeSpan(now.Hour, now.Minute, now.Second);
            Debug.Log(d3.ToString());

            // Open means at or after 20:30:00 and close means at or after 21:30:00, so the window
            // is [20:30, 21:30): 21:29:59 passes and 21:30:00 is refused.
            bool isOpen = System.TimeSpan.Compare(d3, new System.TimeSpan(20, 30, 0)) > -1 ? true : false;
            bool isClose = System.TimeSpan.Compare(d3, new System.TimeSpan(21, 30, 0)) >= 0 ? true : false;
            if (isOpen && !isClose)
            {                
                // The same button toggles between match and cancel, depending on isMatch.
                if (isMatch)
                {
                    btn_Match.Find("lab").GetComponent<UISprite>().spriteName = "jjc_aj5";
                    if (data.cb_CancelMatch != null)
                        data.cb_CancelMatch();
                    if (matchSp != null)
                    {
                        matchSp.gameObject.SetActive(false);
                        matchSp.stop();
                        StopCoroutine(co_countDown);
                        Destroy(countDown);
                    }
                    time = 0;
                    isMatch = false;
                }
                else
                {
                    btn_Match.Find("lab").GetComponent<UISprite>().spriteName = "jjc_aj6";
                    if (data.cb_Match != null)
                        data.cb_Match();
                    if (matchSp != null)
                    {
                        matchSp.gameObject.SetActive(true);
                        //计时器
                        GameObject go = (GameObject)Instantiate(lab.gameObject);
                        countDown = go;
                        // Parenting to bone Z_2 makes the counter follow the animation; the 0.01
                        // scale cancels the ×100 scale set on matchSp in initRes.
                        countDown.transform.SetParent(matchSp.getBone("Z_2").transform);
                        countDown.transform.localPosition = Vector3.zero;
                        countDown.transform.localScale = Vector3.one * 0.01f;
                        // Sorting order +1 and depth +2 above the match animation keep the numbers
                        // drawn on top of it.
                        countDown.GetComponent<UIPanel>().sortingOrder = matchSp.GetSortingOrder() + 1;
                        countDown.GetComponent<UIPanel>().depth = matchSp.GetSortingOrder() + 2;
                        countDown.SetActive(true);
                        co_countDown = StartCoroutine(countDownVal());
                        matchSp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate (string n) { }, "anim_1", "anim_2"));
                    }
                    isMatch = true;
                }
            }
            else {
                Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("活动在20:30—21:30开启");
            }
        });
	}
	/// <summary>
	/// Handler for the nf_sportsNum command; cmd[0] carries the new coin count as an int.
	/// </summary>
	void cbSportsChange(object[] cmd)
	{
		int _val=(int)cmd[0];
		transform.Find("coins/Val").GetComponent<UILabel>().text=_val.ToString();
	}
	/// <summary>
	/// Adds one to time each second and shows it; it runs until a cancel stops it by handle.
	/// </summary>
	IEnumerator countDownVal()
	{
		while (true) {
			yield return new WaitForSeconds(1f);
			time++;
			countDown.transform.Find("val").GetComponent<UILabel>().text=time.ToString();
		}
	}
	/// <summary>
	/// Called from onHide, so a shown-again panel starts with no digits, no role model and isMatch
	/// false.
	/// </summary>
	void clear()
	{
		NGUITools.DestroyChildren(fightValGrid);
		NGUITools.DestroyChildren(leftInfo.Find("RolePos"));
		isMatch=false;
	}
	/// <summary>
	/// The five Spine loads are chained, each starting in the previous one's callback, so
	/// cb_finished fires only after all of them exist. Each is parented to spinePos, scaled ×100,
	/// placed on layer 5 (Unity's built-in UI layer) and hidden.
	/// </summary>
	public override void initRes(System.Action<UnityEngine.Object> cb_finished)
	{
		Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/match", null, delegate(SpinePlugin m, object _m) {
			matchSp=Instantiate<SpinePlugin>(m);
			matchSp.transform.parent=spinePos;
			matchSp.transform.localPosition=Vector3.zero;
			matchSp.transform.localScale=Vector3.one*100;
			matchSp.gameObject.layer=5;
			matchSp.gameObject.SetActive(false);
			Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/pvp1", null, delegate(SpinePlugin j, object _j) {
				pvp1=Instantiate<SpinePlugin>(j);
				pvp1.transform.parent=spinePos;
				pvp1.transform.localPosition=new Vector3(37,-130);
				pvp1.transform.localScale=Vector3.one*100;
				pvp1.gameObject.layer=5;
				pvp1.gameObject.SetActive(false);
				Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/pvp2", null, delegate(SpinePlugin f, object _f) {
					pvp2=Instantiate<SpinePlugin>(f);
					pvp2.transform.parent=spinePos;
					pvp2.transform.localPosition=new Vector3(-163,-130);
					pvp2.transform.localScale=Vector3.one*100;
					pvp2.gameObject.layer=5;
					pvp2.gameObject.SetActive(false);
					Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/pvp3", null, delegate(SpinePlugin s, object _s) {
						pvp3=Instantiate<SpinePlugin>(s);
						pvp3.transform.parent=spinePos;
						pvp3.transform.localPosition=new Vector3(278,-130);
						pvp3.transform.localScale=Vector3.one*100;
						pvp3.gameObject.layer=5;
						pvp3.gameObject.SetActive(false);
						Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/pvp4", null, delegate(SpinePlugin y, object _y) {
							pvp4=Instantiate<SpinePlugin>(y);
							pvp4.transform.parent=spinePos;
							pvp4.transform.localPosition=new Vector3(-46,-16);
							pvp4.transform.localScale=Vector3.one*100;
							pvp4.gameObject.layer=5;
							pvp4.gameObject.SetActive(false);
							cb_finished(this);
						});
					});
				});
			});
		});
	}
	public override void onHide()
	{
		clear();
		// Pairs with the Register in onShow, so a hidden panel no longer updates its coin label.
		Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_sportsNum,cbSportsChange);
	}
	public override void onShow()
	{
		Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_sportsNum,cbSportsChange);
	}
	/// <summary>
	/// The panel gets depth sortOrder+1. The match animation sits at +10, above the pvp figures at
	/// +2 to +4 and the role model at +2.
	/// </summary>
	public override void setSortOrder(int sortOrder)
	{
		mainPanel.depth=sortOrder+1;
		mainPanel.sortingOrder=sortOrder;
		if(matchSp!=null)
		{
			matchSp.SetSortOrder(sortOrder+10);
		}
		// pvp4 is the last object created in the initRes chain, so its presence means pvp1 to pvp3
		// exist as well.
		if(pvp4!=null)
		{
			pvp1.SetSortOrder(sortOrder+3);
			pvp2.SetSortOrder(sortOrder+4);
			pvp3.SetSortOrder(sortOrder+2);
			pvp4.SetSortOrder(sortOrder+2);
		}
	}
}
