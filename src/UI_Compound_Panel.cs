/*
 * Runs a material-compounding panel. Owned stone and fur materials appear as icons in two tabbed
 * grids, the player picks one and sets how many compounds to make with plus/minus buttons or a
 * slider, and the confirm button passes the material typeId and count to the Compound callback
 * received in initData. ItemOnClick and ToggleClick write the selection state (Clickitem, haveNum,
 * needNum, curNum), and Count turns it into the labels, the slider position and canCompound.
 * onShow registers item-count and material-sync command handlers that onHide unregisters; these
 * keep the grids current and play the result animation. The spine effect that CompoundClick and
 * PlayAnim drive exists only after setSortOrder has loaded it.
 */
using UnityEngine;

public class UI_Compound_Panel : _baseUi {
    /// <summary>
    /// Tab state that decides which melting-config typeId range sort and GetMinItem use;
    /// ToggleClick only ever sets STONE or FUR.
    /// </summary>
    enum Cstate
    {
        STONE,
        HEAB,
        FUR,
    }

	/// <summary>
	/// Arrives boxed in initData's data argument; CompoundClick calls Compound with the selected
	/// material's typeId and the chosen compound count.
	/// </summary>
	public struct CompoundStruct {
		public System.Action<ushort,ushort> Compound;
	}

	/// <summary>
	/// Materials consumed per compound, taken from stuffMergeNeedCount when an item is selected;
	/// zero means nothing is selected and makes Count return early.
	/// </summary>
	private ushort needNum;
	/// <summary>
	/// Number of compounds planned, held between 0 and maxNum by Count, ItemOnClick and
	/// SliderValueChange.
	/// </summary>
	private ushort curNum;
	/// <summary>
	/// Owned count of the selected material; zero also makes Count return early.
	/// </summary>
	private short haveNum = 0;
	/// <summary>
	/// Per-compound cap from maxMakeStuffCount, read once in Awake.
	/// </summary>
	private int maxNum;

	/// <summary>
	/// Written only by Count: true when haveNum covers curNum times needNum, and CompoundClick
	/// stops while it is false.
	/// </summary>
	private bool canCompound = false;

	private Cstate curState = Cstate.STONE;

	private CompoundStruct cs ;
	private UILabel CurNum;
	private UITexture Item_T;
	private UILabel ItemName;
	private UILabel Coin;
	private UILabel ItemDes;
	private UILabel HaveNum;
	private UISlider _Slider;

	Transform Item;
	Transform StoneGrid;
	Transform FurGrid;
	Transform NPCSay;
	Transform compoundEff;
	GameObject boxClider;
	UITexture bg;
	Texture bg1;
	Texture bg2;

	/// <summary>
	/// Currently selected material; null after a ToggleClick reset or after cbItemChange sees its
	/// count reach zero.
	/// </summary>
	structDefine.itemInfo Clickitem;

	/// <summary>
	/// Starts async loads for the frame, background, NPC, mask and coin-icon art, caches widget
	/// references and binds button handlers. bg1 becomes the visible background once it arrives,
	/// while bg2 is only stored for ChangeBg(false).
	/// </summary>
	void Awake()
	{
		bg = transform.FindChild("BG").GetComponent<UITexture>();
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/Shared/kuangs2",null,(Texture t,object p)=>{
			transform.FindChild("Frame/Head").GetComponent<UITexture>().mainTexture = t;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/Shared/kuangx2",null,(Texture t,object p)=>{
			transform.FindChild("Frame/Foot").GetComponent<UITexture>().mainTexture = t;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/Shared/titles",null,(Texture t,object p)=>{
			transform.FindChild("Frame/Head/Title/bg").GetComponent<UITexture>().mainTexture = t;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/compound/hc_11_dt",null,(t,p)=>{
			bg1 = t;
			bg.mainTexture = bg1;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/compound/hc_12_bt",null,(t,p)=>{
			bg2 = t;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/npc_lh/20502",null,(t,p)=>{
			transform.FindChild("NPC").GetComponent<UITexture>().mainTexture = t;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao",null,(t,p)=>{
			transform.FindChild("Mask").GetComponent<UITexture>().mainTexture=t;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared",null,(UIAtlas a,object go)=>{
			transform.FindChild("Right/Coin/type").GetComponent<UISprite>().atlas=a;
			transform.FindChild("Right/Coin/type").GetComponent<UISprite>().spriteName="coins";
		});
		maxNum = Common.Singleton<GameData>.Instance._ldb.getConfigInfo().maxMakeStuffCount;
		
		Item_T = transform.FindChild("Left/Item").GetComponent<UITexture>();
		CurNum = this.transform.FindChild("Right/NeedNum").GetComponent<UILabel>();
		ItemName = this.transform.FindChild("Left/ItemName").GetComponent<UILabel>();
		Coin = this.transform.FindChild("Right/Coin").GetComponent<UILabel>();
		ItemDes = this.transform.FindChild("Left/ItemDes").GetComponent<UILabel>();
		HaveNum = transform.FindChild("Right/Num").GetComponent<UILabel>();
		_Slider = transform.FindChild("Right/Slider").GetComponent<UISlider>();
		Item = transform.FindChild ("BP/Item");
		StoneGrid = transform.FindChild ("BP/Stone/Grid");
		FurGrid = transform.FindChild ("BP/Fur/Grid");
		NPCSay = transform.FindChild("NPC");
		boxClider= transform.FindChild("boxClider").gameObject;

		// Minus and Plus share Count, which tells them apart by GameObject name, so these children
		// must stay named "Minus" and "Plus"; ToggleClick likewise relies on the toggle names
		// "Stone" and "Fur".
		UIEventListener.Get(transform.FindChild("Right/Btn_Compound")).SetHande(CompoundClick);
		UIEventListener.Get(transform.FindChild("Btn_Close")).SetHande(CloseUI);
		UIEventListener.Get(transform.FindChild("Right/Minus")).SetHande(Count);
		UIEventListener.Get(transform.FindChild("Right/Plus")).SetHande(Count);
		UIEventListener.Get(transform.FindChild("Toggles/Stone")).SetHande(ToggleClick);
		UIEventListener.Get(transform.FindChild("Toggles/Fur")).SetHande(ToggleClick);

		//新手指引
		BtnGuideRegisterMgr.Instance.Register(transform.FindChild("Right/Btn_Compound").gameObject,"10102,1");
        BtnGuideRegisterMgr.Instance.Register(transform.FindChild("Btn_Close").gameObject, "10102,2");
	}

	/// <summary>
	/// A null data argument keeps the previously stored callback. The slider thumb is wired to the
	/// slider's press and drag handlers, the grids are built, the change listener is added after
	/// GetDataUI, and then ToggleClick picks a tab and resets the selection.
	/// </summary>
	public override void initData (object data)
	{
		if(data!=null){
			cs = ((CompoundStruct)data);
		}
		System.Collections.Generic.List<structDefine.itemInfo> lis = Common.Singleton<GameData>.Instance._roleInfo.getMatByEtype(dataDefine.E_MATTYPE.STONE);
		System.Collections.Generic.List<structDefine.itemInfo> lif = Common.Singleton<GameData>.Instance._roleInfo.getMatByEtype(dataDefine.E_MATTYPE.FUR);
		_Slider.thumb = _Slider.transform.FindChild("thumb");
        UIEventListener uel = UIEventListener.Get(_Slider.transform.FindChild("thumb"));
        uel.onPress += _Slider.OnPressForeground;
        uel.onDrag += _Slider.OnDragForeground;
		GetDataUI();
		_Slider.onChange.Add(new EventDelegate(SliderValueChange));
		setFont(transform);
		_Slider.value = 1;
		// The Stone tab is preferred. Fur opens only when there are no stone entries, and when
		// both lists are empty no tab is clicked here.
		if(Common.Singleton<GameData>.Instance._roleInfo.getMatByEtype(dataDefine.E_MATTYPE.STONE).Count>0)
		{
			ToggleClick(transform.FindChild("Toggles/Stone").gameObject);
		}
		else if(Common.Singleton<GameData>.Instance._roleInfo.getMatByEtype(dataDefine.E_MATTYPE.FUR).Count>0)
		{
			ToggleClick(transform.FindChild("Toggles/Fur").gameObject);
		}
	}


	/// <summary>
	/// Skins the close button, tab divider, slider and plus/minus buttons from the shared atlas.
	/// cb_finished is called only inside the load callback, so the caller is notified after the
	/// sprites are assigned.
	/// </summary>
	public override void initRes (System.Action<Object> cb_finished)
	{
		Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared",null,(UIAtlas _a,object go)=>{
			Transform _close = transform.FindChild("Btn_Close");
			_close.GetComponent<UISprite>().atlas = _a;
			_close.GetComponent<UISprite>().spriteName = "close1";
			
			Transform _line = transform.FindChild("Toggles/Line");
			_line.GetComponent<UISprite>().atlas = _a;
			_line.GetComponent<UISprite>().spriteName = "js__0008_yqx";
			
			Transform _slider = transform.FindChild("Right/Slider");
			_slider.GetComponent<UISprite>().atlas = _a;
			_slider.GetComponent<UISprite>().spriteName = "sltd";
			
			Transform _fore = transform.FindChild("Right/Slider/Fore");
			_fore.GetComponent<UISprite>().atlas = _a;
			_fore.GetComponent<UISprite>().spriteName = "sd_18_slt";
			
			Transform _thumb = transform.FindChild("Right/Slider/thumb");
			_thumb.GetComponent<UISprite>().atlas = _a;
			_thumb.GetComponent<UISprite>().spriteName = "sd_19_sld";
			
			Transform _minus = transform.FindChild("Right/Minus");
			_minus.GetComponent<UISprite>().atlas = _a;
			_minus.GetComponent<UISprite>().spriteName = "pmh_24_-";
			
			Transform _plus = transform.FindChild("Right/Plus");
			_plus.GetComponent<UISprite>().atlas = _a;
			_plus.GetComponent<UISprite>().spriteName = "pmh_24_+";
			cb_finished(this);
		});
	}

	/// <summary>
	/// Unregisters the two handlers onShow registers, destroys the grid icons so the next initData
	/// rebuilds them from inventory, and zeroes curNum.
	/// </summary>
	public override void onHide ()
	{
		Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_itemCount,cbItemChange);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_materSync, cbMaterSync);
		ClearUI ();
		curNum = 0;
	}

	public override void onShow ()
	{

		Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_itemCount,cbItemChange);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_materSync, cbMaterSync);
	}

	/// <summary>
	/// Keeps sortingOrder and depth equal to the given order and loads the compound spine prefab on
	/// the first call. The child named "compound" serves as the guard, so later calls skip the
	/// load; compoundEff is assigned only in this callback.
	/// </summary>
	public override void setSortOrder (int sortOrder)
	{
		transform.GetComponent<UIPanel>().sortingOrder = sortOrder;
		transform.GetComponent<UIPanel>().depth = sortOrder;
		if(transform.FindChild("compound") == null)
		{
			Common.Singleton<resLoad>.Instance.loadRes("Prefab/spine/ui/compound",(Object obj)=>
			{
				if(obj!=null)
				{
					GameObject goth =  Instantiate(obj) as GameObject;
					goth.name="compound";
					// Layer 5 is Unity's built-in UI layer.
					goth.layer=5;
					goth.transform.SetParent(this.transform);
					goth.transform.localScale = new Vector3(100f,100f,100f);
					goth.transform.localPosition = new Vector3(-169.3f,116.5f,0f);
					SpinePlugin sp = goth.GetComponent<SpinePlugin>();
					// One above the panel, so the effect renders over the panel's widgets; it
					// starts inactive until PlayAnim shows it.
					sp.SetSortOrder(transform.GetComponent<UIPanel>().sortingOrder + 1);
					goth.SetActive(false);
					compoundEff = goth.transform;
				}
			});
		}
	}

	/// <summary>
	/// Fills both grids by cloning the Item template once for each material with a positive count;
	/// entries at 0 or below get no icon. Each clone is named with its typeId so cbItemChange and
	/// sort can find it by name, and its click handler receives the itemInfo as objs[0].
	/// </summary>
	void GetDataUI(){
		System.Collections.Generic.List<structDefine.itemInfo> lis = Common.Singleton<GameData>.Instance._roleInfo.getMatByEtype(dataDefine.E_MATTYPE.STONE);
		System.Collections.Generic.List<structDefine.itemInfo> lif = Common.Singleton<GameData>.Instance._roleInfo.getMatByEtype(dataDefine.E_MATTYPE.FUR);
		for (int i=0;i<lis.Count;i++) {
			structDefine.itemInfo ite = lis[i];
			if(ite.itemCount.count<=0)
			{
				continue;
			}
			GameObject go = NGUITools.AddChild(StoneGrid.gameObject,Item.gameObject);
			go.SetActive(true);
			go.name = ite.itemCount.typeId.ToString();

			// The clone is passed as the load's user object, so each callback sets the texture on
			// its own icon.
			Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/"+ite.itemCount.typeId.ToString(),go,(Texture t,object _go)=>{
				GameObject _go1 = (GameObject)_go;
				_go1.GetComponent<UITexture>().mainTexture = t;
			});
			// A count of 1 leaves the template's Num label text unchanged.
			if(ite.itemCount.count>1)
			{
				go.transform.FindChild("Num").GetComponent<UILabel>().text = ite.itemCount.count.ToString();
			}
			UIEventListener.Get(go).SetHande(ItemOnClick,new object[]{ite});

		}
		for (int i=0;i<lif.Count;i++) {
			structDefine.itemInfo ite = lif[i];
			if(ite.itemCount.count<=0){continue;}
			GameObject go = NGUITools.AddChild(FurGrid.gameObject,Item.gameObject);
			go.SetActive(true);
			go.name = ite.itemCount.typeId.ToString();

			Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/"+ite.itemCount.typeId.ToString(),go,(Texture t,object _go)=>{
				GameObject _go1 = (GameObject)_go;
				_go1.GetComponent<UITexture>().mainTexture = t;
			});
			if(ite.itemCount.count>1)
			{
				go.transform.FindChild("Num").GetComponent<UILabel>().text = ite.itemCount.count.ToString();
			}
			UIEventListener.Get(go).SetHande(ItemOnClick,new object[]{ite});
			
		}
		
		sort(StoneGrid.GetComponent<UIGrid>(),Cstate.STONE);
		sort(FurGrid.GetComponent<UIGrid>(),Cstate.FUR);
	}

	/// <summary>
	/// Resets every selection field and label and clears the slider, then shows the tab's panels.
	/// An empty material list switches to the NPC message with bg2 and the panels hidden. Otherwise
	/// the item with the lowest in-range typeId is selected and the grid's first child is
	/// highlighted; sort normally places that same typeId first. The pressed toggle is then forced
	/// on, which also covers the programmatic calls from initData.
	/// </summary>
	void ToggleClick(GameObject go,params object[] objs){
		CurNum.text = HaveNum.text = ItemDes.text = ItemName.text = string.Empty;
		Clickitem = null;
		curNum = 0;
		needNum = 0;
		haveNum = 0;
		_Slider.value = 0;
		Item_T.mainTexture = null;
		NPCSay.gameObject.SetActive (false);

		ChangeBg(true);
		System.Collections.Generic.List<structDefine.itemInfo> lis = Common.Singleton<GameData>.Instance._roleInfo.getMatByEtype(dataDefine.E_MATTYPE.STONE);
		System.Collections.Generic.List<structDefine.itemInfo> lih = Common.Singleton<GameData>.Instance._roleInfo.getMatByEtype(dataDefine.E_MATTYPE.HERBAL);
		System.Collections.Generic.List<structDefine.itemInfo> lif = Common.Singleton<GameData>.Instance._roleInfo.getMatByEtype(dataDefine.E_MATTYPE.FUR);
		if(go.name == "Stone"){
			curState = Cstate.STONE;
			if(lis.Count == 0)
			{
				NPCSay.gameObject.SetActive(true);
				ChangeBg(false);
			}
			else
			{
				ItemOnClick(StoneGrid.GetChild(0).gameObject,lis[GetMinItem(lis,curState)]);
			}
		}
		if(go.name == "Fur"){
			curState = Cstate.FUR;
			if(lif.Count == 0)
			{
				NPCSay.gameObject.SetActive(true);
				ChangeBg(false);
			}
			else
			{
				ItemOnClick(FurGrid.GetChild(0).gameObject,lif[GetMinItem(lif,curState)]);
			}
		}
		go.GetComponent<UIToggle>().Set(true);
	}

	/// <summary>
	/// Checks run in this order: a selection exists, its typeId is non-zero, the count is non-zero,
	/// there is enough material (canCompound), and there are enough coins. Only when all of them
	/// pass is the large image faded, the effect looped and the request sent.
	/// </summary>
	void CompoundClick(GameObject go,params object[] objs){
		if(Clickitem == null){
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("你没有选中物品");
			return;
		}
		if(Clickitem.itemCount.typeId == 0){
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("你没有选中物品");
			return;

		}
		if(curNum == 0){
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("不合法的数量");
			return;
		}
		if(!canCompound){
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("你的材料不够");
			return;
		}
		// Cost is curNum times stuffMergeNeedCoin. For example, 3 compounds at 200 coins each need
		// 600, so a player holding 599 coins fails this check.
		if(curNum *Common.Singleton<GameData>.Instance._ldb.getConfigInfo().stuffMergeNeedCoin >Common.Singleton<GameData>.Instance._roleInfo.coins){
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("金币不足");
			return;
		}
		// Fades the result image to alpha 0 over 0.5 s; PlayAnim's completion fades it back, and
		// CloseUI resets it to 1.
		TweenAlpha.Begin(Item_T.gameObject,0.5f,0);
		SpinePlugin sp = compoundEff.GetComponent<SpinePlugin>();
		sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,(string s)=>{},"anim_1"));
        // The result comes back through fc_materSync, which cbMaterSync handles.
        cs.Compound(Clickitem.itemCount.typeId, curNum);

	}

	/// <summary>
	/// With go null (from ItemOnClick or SliderValueChange), curNum is left as it is and only the
	/// derived display is refreshed. Minus stops at 0, and Plus stops at maxNum with a message.
	/// </summary>
	void Count(GameObject go,params object[] objs)
	{	
		if(needNum == 0 || haveNum == 0)
			return;
		if(go!=null)
		{
			if(go.name == "Minus"){
				if(curNum>=1)
				{
					curNum--;
				}
			}else if(go.name == "Plus"){
				if(curNum>=maxNum)
				{
					Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("一次最多只能合成"+maxNum+"个");
				}
				else
				{
					curNum++;
				}
			}
		}

		CurNum.text = curNum.ToString() ;
		Coin.text = (curNum*Common.Singleton<GameData>.Instance._ldb.getConfigInfo().stuffMergeNeedCoin).ToString();
		// The requirement is curNum times needNum. With haveNum 12 and needNum 5, curNum 2 needs
		// 10 and passes; curNum 3 needs 15, so the NGUI color tag turns the label red and
		// canCompound is cleared.
		if(haveNum>=curNum*needNum){
			HaveNum.text = "/"+curNum*Common.Singleton<GameData>.Instance._ldb.getConfigInfo().stuffMergeNeedCount;
			canCompound = true;
		}
		else
		{
			HaveNum.text = "[F60000FF]/"+curNum*Common.Singleton<GameData>.Instance._ldb.getConfigInfo().stuffMergeNeedCount;
			canCompound = false;
		}
		// needNum cancels out, so the slider shows curNum/maxNum; for example, curNum 3 with
		// maxNum 10 gives 0.3.
		_Slider.value = (float)(curNum*needNum)/(float)(maxNum * needNum);
	}

	/// <summary>
	/// Restores the image alpha and hides the effect and boxClider before closing, so a close
	/// during an animation does not leave them faded or visible on the next opening.
	/// </summary>
	void CloseUI(GameObject go,params object[] objs)
	{
		Item_T.alpha = 1;
		compoundEff.gameObject.SetActive(false);
		boxClider.SetActive(false);
		Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_COMPOUND);
	}

	/// <summary>
	/// objs[0] must be the material's itemInfo. The panel shows the compound result found through
	/// getCompoundTypeId: its description, its name and a large image loaded by its id. curNum
	/// defaults to the most compounds the stock allows, capped at maxNum.
	/// </summary>
	void ItemOnClick(GameObject go,params object[] objs){
		Common.DDOLSingleton<UI_SelectItem>.Instance.Select(go.transform,Vector3.zero,Vector3.one);
		Clickitem = (structDefine.itemInfo)objs[0];
		haveNum = Clickitem.itemCount.count;
		ushort compundId = Common.Singleton<GameData>.Instance.getCompoundTypeId(Clickitem.itemCount.typeId);
		ldbDefine.ITEM_DES itemdes = Common.Singleton<GameData>.Instance._ldb.getItemDes(Clickitem.itemCount.typeId); 
		ldbDefine.ITEM_DES itemdesb = Common.Singleton<GameData>.Instance._ldb.getItemDes(compundId);
		ItemDes.text  = itemdesb.des;
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/compound/"+compundId+"_big",null,(t,_go)=>{
			Item_T.mainTexture = t;
		});
		needNum = Common.Singleton<GameData>.Instance._ldb.getConfigInfo().stuffMergeNeedCount;
		ItemName.text = itemdesb.itemName;

		// Integer division: haveNum 17 with needNum 5 gives 3 compounds, which becomes 2 when
		// maxNum is 2; haveNum 4 gives 0.
		if(haveNum/needNum>=1)
		{
			curNum = (ushort)(haveNum/needNum);
			if(curNum >= maxNum) { curNum = (ushort)maxNum;}
		} else {
			curNum = 0;
		}
		CurNum.text = curNum.ToString();
		HaveNum.text = "/"+needNum*curNum;
		// Passing null recomputes the labels, coin cost, canCompound and slider without changing
		// curNum.
		Count(null);
	}

	/// <summary>
	/// Unity defers Destroy to the end of the frame, so childCount stays fixed during these loops
	/// and every icon is removed. ChangeBg(false) hides the panels, and the background is then
	/// reset to bg1 for the next opening.
	/// </summary>
	void ClearUI(){
		for (int i=0;i<StoneGrid.childCount;i++) {
			Destroy(StoneGrid.GetChild(i).gameObject);
		}
		
		for (int i=0;i<FurGrid.childCount;i++) {
			Destroy(FurGrid.GetChild(i).gameObject);
		}
		NPCSay.gameObject.SetActive (false);
		ChangeBg(false);
		bg.mainTexture = bg1;
	}
	
	/// <summary>
	/// Maps the slider position to a count: stuffValue = maxNum*needNum*value, capped at the
	/// maximum, plus 0.5, divided by needNum and truncated. With maxNum 10, needNum 5 and value
	/// 0.37 this gives 18.5, then 19, then 3.8, so curNum is 3. needNum 0 yields 0. Stock is not
	/// checked here; Count flags any shortage through canCompound.
	/// </summary>
	void SliderValueChange(){
		float _v = _Slider.value;
		if(_v >= 0) {//进度条
			float stuffValue = maxNum * needNum * _v;
			int newNum = 0;
			if (stuffValue <= 0)
				newNum = 0;
			else {
				if (needNum > 0) {						
					if (stuffValue >= needNum * maxNum)
					stuffValue = needNum * maxNum;
					newNum = (int)((stuffValue + 0.5f) / needNum);
				}
			}	
			curNum = (ushort)newNum;
		
			Count(null);
		}
		
	}

	/// <summary>
	/// Handles nf_itemCount, where obj[0] is an itemInfo holding a typeId and its new count. The
	/// stone and fur lists are scanned for that typeId. A matching icon is updated, or removed when
	/// the count is 0, and a missing icon is created and its grid resorted.
	/// </summary>
	void cbItemChange(object[] obj){
		structDefine.itemInfo ii = (structDefine.itemInfo)obj [0];
		System.Collections.Generic.List<structDefine.itemInfo> lis = Common.Singleton<GameData>.Instance._roleInfo.getMatByEtype(dataDefine.E_MATTYPE.STONE);
		System.Collections.Generic.List<structDefine.itemInfo> lif = Common.Singleton<GameData>.Instance._roleInfo.getMatByEtype(dataDefine.E_MATTYPE.FUR);

		for (int i=0;i<lis.Count;i++) {
			if(ii.itemCount.typeId == lis[i].itemCount.typeId){
				Transform go = StoneGrid.FindChild(lis[i].itemCount.typeId.ToString());
				if(go!=null)
				{
					if(ii.itemCount.count > 0)
					{
						// Stores the new count in the list entry so later selections read it.
						lis[i].itemCount.count = ii.itemCount.count;
						go.FindChild("Num").GetComponent<UILabel>().text = ii.itemCount.count.ToString();
						// Re-running ItemOnClick on the selected item refreshes haveNum and
						// recomputes curNum from the new stock; with no selection, the lowest-id
						// stone is selected instead.
						if(Clickitem != null){
							if(Clickitem.itemCount.typeId == ii.itemCount.typeId){
								ItemOnClick(go.gameObject,lis[i]);
							}
						}
						else
						{
							if(lis.Count != 0)
							{
								ItemOnClick(StoneGrid.GetChild(0).gameObject,lis[GetMinItem(lis,curState)]);
							}
						}
					}
					else
					{
						// Removes the list entry and its icon, and drops the selection if it
						// pointed at this material.
						lis.Remove(lis[i]);
						Destroy(StoneGrid.FindChild(ii.itemCount.typeId.ToString()).gameObject);
						if(Clickitem != null && Clickitem.itemCount.typeId == ii.itemCount.typeId){
							Clickitem = null;
						}
					}
				}
				else
				{
					GameObject item = NGUITools.AddChild(StoneGrid.gameObject,Item.gameObject);
					item.SetActive(true);
					item.name = ii.itemCount.typeId.ToString();
					
					Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/"+ii.itemCount.typeId.ToString(),item,(Texture t,object _go)=>{
						GameObject _go1 = (GameObject)_go;
						_go1.GetComponent<UITexture>().mainTexture = t;
					});
					if(ii.itemCount.count>1)
					{
						item.transform.FindChild("Num").GetComponent<UILabel>().text = ii.itemCount.count.ToString();
					}
					// ii is passed directly; params places it in objs[0], just like the array form
					// in GetDataUI.
					UIEventListener.Get(item).SetHande(ItemOnClick,ii);
					sort(StoneGrid.GetComponent<UIGrid>(),Cstate.STONE);
				}
			}
		}
		// The same handling for the fur grid, where the fallback selection uses the FUR range.
		for (int i=0;i<lif.Count;i++) {
			if(ii.itemCount.typeId == lif[i].itemCount.typeId){
				Transform go = FurGrid.FindChild(lif[i].itemCount.typeId.ToString());
				if(go!=null)
				{
					if(ii.itemCount.count > 0)
					{
						lif[i].itemCount.count = ii.itemCount.count;
						go.FindChild("Num").GetComponent<UILabel>().text = ii.itemCount.count.ToString();
						if(Clickitem != null){
							if(Clickitem.itemCount.typeId == ii.itemCount.typeId){
								ItemOnClick(go.gameObject,lif[i]);
							}
						}
						else
						{
							if(lif.Count != 0)
							{
								ItemOnClick(FurGrid.GetChild(0).gameObject,lif[GetMinItem(lif,Cstate.FUR)]);
							}
						}
					}
					else
					{
						lif.Remove(lif[i]);
						Destroy(FurGrid.FindChild(ii.itemCount.typeId.ToString()).gameObject);
						if(Clickitem != null && Clickitem.itemCount.typeId == ii.itemCount.typeId){
							Clickitem = null;
						}
					}
				}
				else
				{
					GameObject item = NGUITools.AddChild(FurGrid.gameObject,Item.gameObject);
					item.SetActive(true);
					item.name = ii.itemCount.typeId.ToString();
					
					Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/"+ii.itemCount.typeId.ToString(),item,(Texture t,object _go)=>{
						GameObject _go1 = (GameObject)_go;
						_go1.GetComponent<UITexture>().mainTexture = t;
					});
					if(ii.itemCount.count>1)
					{
						item.transform.FindChild("Num").GetComponent<UILabel>().text = ii.itemCount.count.ToString();
					}
					UIEventListener.Get(item).SetHande(ItemOnClick,ii);
					sort(FurGrid.GetComponent<UIGrid>(),Cstate.FUR);
				}
			}
		}
	}
    /// <summary>
    /// Handles fc_materSync, where obj[0] is the itemCount produced by a compound. A null value is
    /// ignored; otherwise its animation plays and the item is passed to UI_ItemPlusMgr.NewPlus.
    /// </summary>
    void cbMaterSync(object[] obj)
    {
        structDefine.itemCount type = (structDefine.itemCount)obj[0];
        if (type != null)
        {
            PlayAnim(type.typeId);
            Common.Singleton<UI_ItemPlusMgr>.Instance.NewPlus(type);
        }

    }
    /// <summary>
    /// With only a default case, every typeId takes the same path: boxClider and the effect are
    /// shown, the spine skin named by the typeId is applied, and anim_2 plays once.
    /// </summary>
    void PlayAnim(ushort typeId)
    {
        switch (typeId.ToString())
        {
            default:
                boxClider.gameObject.SetActive(true);
                compoundEff.gameObject.SetActive(true);
                SpinePlugin sp = compoundEff.GetComponent<SpinePlugin>();
                sp.SetSkin(typeId.ToString());
                sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (string str) =>
                {
                    // Runs when anim_2 finishes: hides the effect and boxClider again and fades
                    // the result image back to alpha 1 in 0.15 s, undoing CompoundClick's fade.
                    compoundEff.gameObject.SetActive(false);
                    boxClider.gameObject.SetActive(false);
					TweenAlpha.Begin(Item_T.gameObject,0.15f,1);
                }, "anim_2"));
                break;
        }
    }

	/// <summary>
	/// true shows the material view (bg1 with BP, Left and Right visible); false shows the empty
	/// view behind the NPC message (bg2 with them hidden). It assigns whatever bg1 or bg2 holds at
	/// call time.
	/// </summary>
	void ChangeBg(bool flag){
		if(flag){
			bg.mainTexture = bg1;
			transform.FindChild("BP").gameObject.SetActive(true);
			transform.FindChild("Left").gameObject.SetActive(true);
			transform.FindChild("Right").gameObject.SetActive(true);
		}else{
			bg.mainTexture = bg2;
			transform.FindChild("BP").gameObject.SetActive(false);
			transform.FindChild("Left").gameObject.SetActive(false);
			transform.FindChild("Right").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Orders a grid's icons by typeId within the tab's melting-config range. Each id from Rmin to
	/// Rmax that is found by name is moved to sibling index id−Rmin, which clamps to the last slot
	/// when there are fewer children. With Rmin 100 and icons 105, 101: 101 goes to index 1, then
	/// 105 goes to index 5, clamped to last, giving 101, 105.
	/// </summary>
	void sort(UIGrid _ug,Cstate curState) {
		ushort Rmin = 0;
		ushort Rmax = 0;
		if(curState == Cstate.STONE)
		{
			Rmin = Common.Singleton<GameData>.Instance._ldb.getMeltingConfig().stone_Rang.begin_value;
			Rmax = Common.Singleton<GameData>.Instance._ldb.getMeltingConfig().stone_Rang.end_value;
		}
		else if(curState == Cstate.HEAB)
		{
			Rmin = Common.Singleton<GameData>.Instance._ldb.getMeltingConfig().herbal_Rang.begin_value;
			Rmax = Common.Singleton<GameData>.Instance._ldb.getMeltingConfig().herbal_Rang.end_value;
		}
		else if(curState == Cstate.FUR)
		{
			Rmin = Common.Singleton<GameData>.Instance._ldb.getMeltingConfig().fur_Rang.begin_value;
			Rmax = Common.Singleton<GameData>.Instance._ldb.getMeltingConfig().fur_Rang.end_value;
		}
		
		for (ushort i=Rmin;i<=Rmax;i++) {
			Transform _gameObject = _ug.transform.FindChild(i.ToString());
			if(_gameObject != null)
			{
				_gameObject.SetSiblingIndex(i-Rmin);//父物体的顺序
			}
		}
		//重新调整物件位置
		_ug.Reposition();   
		//将物件位置调整信息传送到下一帧
		_ug.repositionNow = true;
	}

	/// <summary>
	/// Returns the index of the smallest typeId not above the range end; ties go to the later
	/// entry, and 0 is returned when no entry qualifies. For example, with ids 305, 302, 310 and
	/// end 320, 305 and then 302 become the minimum and 310 is skipped, so the result is 1.
	/// </summary>
	int GetMinItem(System.Collections.Generic.List<structDefine.itemInfo> lii,Cstate curstate){
		int  Area = 0;
		if(curstate == Cstate.STONE)
		{
			Area = Common.Singleton<GameData>.Instance._ldb.getMeltingConfig().stone_Rang.end_value;
		}
		else if(curstate == Cstate.HEAB)
		{
			Area = Common.Singleton<GameData>.Instance._ldb.getMeltingConfig().herbal_Rang.end_value;
		}
		else if(curstate == Cstate.FUR)
		{
			Area = Common.Singleton<GameData>.Instance._ldb.getMeltingConfig().fur_Rang.end_value;
		}

		int minIndex = 0;
		for (int i=0;i<lii.Count;i++) {
			if(lii[i].itemCount.typeId<=Area){
				Area = lii[i].itemCount.typeId;
				minIndex = i;
			}
		}
		return minIndex;
	}
}
