/*
 * Runs the board HUD: initData takes a richManData of callbacks and the dice Spine, the buttons
 * call those callbacks, and commands registered in onShow refresh the dice count and score labels.
 * Holding the throw button stops camera dragging and pins the dice to the pointer. Releasing
 * throws it toward the pointer and disables the button until DisableDiceBtn(true) is called.
 */
using UnityEngine;




public class UI_RichMan_Panel : _baseUi
{
	/// <summary>
	/// Null callbacks are skipped when invoked; diceSpine and hasNum are read without a check.
	/// </summary>
	public struct richManData
	{
		public System.Action backFunc;
		public System.Action buyDiceFunc;
		public System.Action throwDice;
		public System.Action<Vector3> addDiceForce;
		public SpinePlugin diceSpine;
		public int hasNum;
	}

	public GameObject backBtn;
	public GameObject buyDiceBtn;
	public GameObject throwDiceBtn;
	public UILabel numLabel;
	public UILabel jifenLabel;
	public GameObject shopBtn;
	private ldbDefine.RichManMapInfo mapInfo;
	bool pressDice = false;
	richManData _data;
	public override void initRes(System.Action<UnityEngine.Object> cb_finished)
	{
		cb_finished(this);
	}

	public override void onShow()
	{
		cmdAssign.Instance.Register(cmdAssign.CMD.fc_throwTheDice,cb_throwDic);
		cmdAssign.Instance.Register(cmdAssign.CMD.fc_buyDice,cb_buyDic);
		cmdAssign.Instance.Register(cmdAssign.CMD.nf_checkerBoardScore,cbCheckerBoardScoreChange);
	}
	
	public override void onHide()
	{
		cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_throwTheDice,cb_throwDic);
		cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_buyDice,cb_buyDic);
		cmdAssign.Instance.UnRegister(cmdAssign.CMD.nf_checkerBoardScore,cbCheckerBoardScoreChange);
	}

	void cb_throwDic(object[] obj)
	{
		numLabel.text = GameData.Instance._roleInfo.checkerboardInfo.canUseTime.ToString ();
	}

	void cb_buyDic(object[] obj)
	{
		numLabel.text = GameData.Instance._roleInfo.checkerboardInfo.canUseTime.ToString ();
	}

	void cbCheckerBoardScoreChange(object[] param)
	{
		jifenLabel.text = GameData.Instance._roleInfo.checkerboardInfo.score.ToString();
	}

	public override void setSortOrder(int sortOrder)
	{
	}

	// Use this for initialization
	void Awake()
	{
		UIEventListener.Get (backBtn).SetHande (BackClickFunc);
		UIEventListener.Get (buyDiceBtn).SetHande (BuyDiceFunc);
		UIEventListener.Get (throwDiceBtn).onPress = OnPressDice;
		UIEventListener.Get (shopBtn).SetHande (OpenShop);
		// The role's checkerboardId must exist in the map table, or the dictionary indexer throws.
		byte id = GameData.Instance._roleInfo.checkerboardInfo.checkerboardId;
		mapInfo = GameData.Instance._ldb.getRichManMapInfo [id.ToString ()];
		setFont(transform);
	}
	
	// 按下扔骰子按钮
	void OnPressDice(GameObject go, bool state)
	{
		// On press with no uses left, a message shows and dragging stays off until release, which
		// then returns before throwing.
		if (state) {
			UnityEngine.Camera.main.GetComponent<RichManTouch>().CanDragCamera(false);
			if (GameData.Instance._roleInfo.checkerboardInfo.canUseTime <= 0) {
				Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("本日次数用完了");
				return;
			}
			_data.diceSpine.gameObject.SetActive(true);
			_data.diceSpine.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (animName) => {
				
			}, "anim_1"));
			pressDice = true;
		} else {
			UnityEngine.Camera.main.GetComponent<RichManTouch>().CanDragCamera(true);
			pressDice = false;
			if (GameData.Instance._roleInfo.checkerboardInfo.canUseTime <= 0) {
				return;
			}
			if (_data.throwDice != null) {
				_data.throwDice();
			}
			// The direction runs from the button to the pointer in UI-camera world space and is
			// scaled by 1000; a pointer 0.2 right of the button gives an x force of 200.
			Vector3 dir = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition) - throwDiceBtn.transform.position;
			if (_data.addDiceForce != null) {
				_data.addDiceForce(dir * 1000);
			}
			_data.diceSpine.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (animName) => {
				
			}, "attack"));
			// The argument is written straight to the collider's enabled flag, so false blocks
			// further presses.
			DisableDiceBtn(false);
		}
	}

	public void DisableDiceBtn(bool disable)
	{
		throwDiceBtn.GetComponent<BoxCollider>().enabled = disable;
	}

	/// <summary>
	/// Each frame while held, the dice follows the main-camera pointer position at z 0, and its
	/// Rigidbody2D velocity is zeroed so it carries no earlier motion.
	/// </summary>
	void Update()
	{
		if (pressDice) {
			Vector3 screenPos = UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition);
			_data.diceSpine.transform.position = new Vector3(screenPos.x, screenPos.y, 0);
			_data.diceSpine.transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		}
	}

	// 返回按钮点击事件
	void BackClickFunc(GameObject go, object[] _params)
	{
		if (_data.backFunc != null) {
			_data.backFunc();
		}
	}
	
	// 点击购买位移点数
	void BuyDiceFunc(GameObject go, object[] _params)
	{
		// Only the diamond check runs here; the purchase itself is left to buyDiceFunc.
		if (GameData.Instance._roleInfo.diamond < mapInfo.cost) {
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("元宝不足");
			return;
		}
		if (_data.buyDiceFunc != null) {
			_data.buyDiceFunc();
		}
	}
	
	// 打开商店
	void OpenShop(GameObject go, object[] _params)
	{
		// The shop needs VIP level 1 or more; purchases go to sendPack.ShopBuy with the
		// checkerboard shop type.
		if (GameData.Instance.getVipLv() >= 1) {
			uiMgr.Instance.showUi<UI_Shop_Panel>(uiDefine.UI_TYPE.UI_RICH_MAN_SHOP, (ui) => 
			                                     {
				UI_Shop_Panel.ShopStruct shop;
				shop = new UI_Shop_Panel.ShopStruct();
				shop.shopType = 3;
				shop.cb_buy = delegate(UI_Shop_Panel.devStruct buy) {
					sendPack.ShopBuy(dataDefine.SHOP.SHOP_CHECKERBPARD,buy.typeId,buy.itemCount,buy.price,buy.pType,true);
				};
				ui.initData(shop);
			});
		}else {
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("积分商店要VIP1级开放");
		}
	}
	
	public override void initData(object data)
	{
		_data = (richManData)data;
		// The count starts from hasNum and is later refreshed from checkerboardInfo.canUseTime by
		// the throw and buy commands.
		numLabel.text = _data.hasNum.ToString();
		jifenLabel.text = GameData.Instance._roleInfo.checkerboardInfo.score.ToString ();
	}
}
