/*
 * Shows six level slots, for levels 10 to 60, holding the role's attached items, each with two
 * attribute values, plus attribute totals and a spine figure. initUI must run first: it stores
 * urp, which every other method reads, builds the slot icons, loads the figure and wires the
 * buttons. dQInfo keys are levels, and (key-10)/10 gives the slot index, so key 30 lands in index
 * 2. Confirming an attach stores attachSlot from the weapon level and calls urp.dr.qiHun.
 * cbRefreshEff then plays a light effect whose event starts the per-slot effect and bone change.
 * The slot effect's event runs the caller's callback.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using structDefine;

public class xfs_Panel : MonoBehaviour {

	public Transform iconPrefab;
	public Transform desPrefab;
	public Transform totalAdd;
	public Transform spinePos;
	public Transform des;
	public Transform btn_attach;
	public Transform btn_look;
	public Transform mask;
	public UIPanel addPanel;
	public UILabel coefficientVal;
	public Transform btn_add;

	List<GameObject> lsGos = new List<GameObject>();
	List<GameObject> lsDes = new List<GameObject>();

	/// <summary>
	/// Filled in Awake from children named 0 to 5. Index i holds the slot for level i*10+10.
	/// </summary>
	public Transform [] arr_slots = new Transform [6];
	SpinePlugin sp;
	SpinePlugin spLight;
	SpinePlugin spVal;
	/// <summary>
	/// Set from the weapon level when an attach is confirmed. While it is 0, cbRefreshEff's event
	/// does nothing.
	/// </summary>
	int attachSlot = 0;

	UI_RoleInfo_Panel urp;
	static UI_MsgBox.MsgBoxAction djm;

	void Awake(){
		for (int i = 0; i < 6; i++) {
			arr_slots[i] = this.transform.Find (i.ToString ());
		}

		// spLight and spVal are two separate copies of the same prefab. Each stays hidden until
		// its effect plays.
		Singleton<resLoad>.Instance.loadResAsync<SpinePlugin> ("Prefab/spine/ui/qh",null,(q,_q)=>{
			spLight = Instantiate(q);
			spLight.gameObject.SetActive(false);
			spVal = Instantiate(q);
			spVal.gameObject.SetActive(false);
		});

		Singleton<resLoad>.Instance.loadResAsync<UIAtlas> ("Share/Atlas/ui_shared",null,(a,p)=>{
			btn_add.GetComponent<UISprite>().atlas = a;
		});

		// Puts the add panel 5 above the grandparent panel in both sorting order and depth so it
		// draws on top.
		addPanel.sortingOrder = this.transform.parent.parent.GetComponent<UIPanel> ().sortingOrder + 5;
		addPanel.depth = this.transform.parent.parent.GetComponent<UIPanel> ().depth + 5;


	}

	/// <summary>
	/// Inits the user interface.
	/// </summary>
	/// <param name="_urp">Urp.</param>
	public void initUI(UI_RoleInfo_Panel _urp,bool flag){

		// With flag false, the call is ignored once urp is set. With flag true, it always
		// proceeds.
		if (!flag && urp != null) {
			return;
		}

		urp = _urp;

		Singleton<resLoad>.Instance.loadResAsync<SpinePlugin> ("Prefab/spine/ui/qh",null,(q,_q)=>{
			sp = Instantiate(q);
			// The animation name is bs_ followed by the job's numeric value.
			sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "bs_" + (byte)urp.dr.roleInfo.job));
			sp.transform.SetParent(spinePos);
			sp.transform.localPosition = Vector3.zero;
			sp.transform.localScale = Vector3.one * 100;

			sp.SetSortOrder(urp.GetComponent<UIPanel>().sortingOrder + 2);
			foreach (var key in urp.dr.roleInfo.QihunInfo.dQInfo.Keys)
			{   
				// The attach slot is 1-based: key 10 gives 1 and key 60 gives 6, which selects
				// bone B_1 through B_6 in setSpCount.
				int attachSlot = (key - 10) / 10 + 1;
				setSpCount(attachSlot); 

			}
		});

		for (int i = 0; i < 6; i++) {
			GameObject go = Instantiate (iconPrefab.gameObject);
			lsGos.Add (go);
			go.transform.SetParent (arr_slots [i]);
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.transform.Find ("lv").GetComponent<UILabel> ().text = (i * 10 + 10).ToString () + "级";
			go.transform.Find ("lv").gameObject.SetActive (true);

			go.gameObject.SetActive (true);
			// Icon objects are named by their level, 10 to 60.
			go.name = (i * 10 + 10).ToString ();
		}


		// JJ and SR show the physics total block, FY and YH show magic, and any other job shows
		// neither.
		switch(urp.dr.roleInfo.job){
		case dataDefine.JOB.JOB_JJ:
		case dataDefine.JOB.JOB_SR:
			totalAdd.Find ("physics").gameObject.SetActive (true);
			break;
		case dataDefine.JOB.JOB_FY:
		case dataDefine.JOB.JOB_YH:
			totalAdd.Find ("magic").gameObject.SetActive (true);
			break;
		default:
			break;
		}

		 
		refreshInfos ();
		refreshcoefficientVal ();

		UIEventListener.Get (btn_attach).SetHande (attachClick);
		UIEventListener.Get (btn_look).onPress = lookPress;
		UIEventListener.Get (btn_add).SetHande (addClick);

		BtnGuideRegisterMgr.Instance.Register (btn_attach.gameObject, "10024,6");
		BtnGuideRegisterMgr.Instance.Register(btn_add.gameObject, "10136,2");

	}

	public void refreshcoefficientVal(){
		coefficientVal.text = urp.dr.roleInfo.QihunInfo.coefficient + "%";
	}

	/// <summary>
	/// Refreshs the info.
	/// </summary>
	public void refreshInfos(){
		
		// Sums the first and second attribute of every attached entry. Each entry needs at least
		// two attributes in lsAttr.
		double att1 = 0;
		double att2 = 0;
		foreach (var Idx in urp.dr.roleInfo.QihunInfo.dQInfo.Keys)
		{
			lsGos[(Idx-10)/10].transform.Find("lv").gameObject.SetActive(false);
			Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/"+urp.dr.roleInfo.QihunInfo.dQInfo[Idx].typeId,null,(Texture i,object _i)=>{
				lsGos[(Idx-10)/10].transform.Find("icon").GetComponent<UITexture>().mainTexture = i; 
				lsGos[(Idx-10)/10].transform.Find("icon").gameObject.SetActive(true);
			});
			GameObject go = Instantiate(desPrefab.gameObject);
			lsDes.Add(go);
			// Any earlier descriptions in the slot are destroyed first, so calling this again
			// leaves one description per slot.
			if(arr_slots[(Idx-10)/10].Find("des").childCount != 0){
				arr_slots[(Idx-10)/10].Find("des").DestroyChildren();
			}
			go.transform.SetParent(arr_slots[(Idx-10)/10].Find("des"));
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;

			for (int i = 1; i <= 2; i++) {
				go.transform.Find("att"+i).GetComponent<UILabel>().text = Singleton<GameData>.Instance._ldb.getAttrName(urp.dr.roleInfo.QihunInfo.dQInfo[Idx].lsAttr[i-1].type)+":";
				go.transform.Find("att"+i+"/val").GetComponent<UILabel>().text = urp.dr.roleInfo.QihunInfo.dQInfo[Idx].lsAttr[i-1].val.ToString();
			}

			go.gameObject.SetActive(true);
			att1+= urp.dr.roleInfo.QihunInfo.dQInfo[Idx].lsAttr[0].val;
			att2+= urp.dr.roleInfo.QihunInfo.dQInfo[Idx].lsAttr[1].val;

		}
		totalAdd.Find ("val1").GetComponent<UILabel> ().text = att1.ToString();
		totalAdd.Find ("val2").GetComponent<UILabel> ().text = att2.ToString();
	}

	/// <summary>
	/// Does nothing until the spLight copy has loaded. The light effect hides itself when it
	/// completes. Its event plays the slot effect and updates the bone only when attachSlot is set.
	/// </summary>
	public   void cbRefreshEff(System.Action cb){

		if (spLight != null) {
			spLight.transform.SetParent(spinePos);
			spLight.transform.localPosition = Vector3.zero;
			spLight.transform.localScale = Vector3.one * 100;
			spLight.SetSortOrder(urp.GetComponent<UIPanel>().sortingOrder + 3);
			
			spLight.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (name) => {
				spLight.gameObject.SetActive(false);
			}, "anim_1"));
			spLight.onAttackEvent = () => {
				if (attachSlot != 0) {
					playChangeSp (attachSlot, cb);
					setSpCount (attachSlot);
				}

			};
			spLight.gameObject.SetActive(true);
		}

	}


	/// <summary>
	/// Attaches the click.
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="_params">_params.</param>
	void attachClick(GameObject go, params object[] _params){
		if (urp.dr.roleInfo.getItemBySlot (1) == null) {
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox ("身上未装备武器");
			return;
		}

		equipInfo eq = (equipInfo)urp.dr.roleInfo.getItemBySlot (1);
		// Weapons below level 10 are rejected, which also keeps eq.lv/10 from giving slot 0.
		if (eq.lv < 10) {
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox ("一级武器不允许吸附");
			return;
		}

		Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox ("确定吸附身上的武器吗" ,(x)=> {
			// Level maps to slot by integer division: a level 35 weapon gives slot 3.
			attachSlot = eq.lv/10;
			if(urp.dr.qiHun != null)
				urp.dr.qiHun ();
			// The mask stays on until the slot effect in playChangeSp finishes.
			mask.gameObject.SetActive(true);
			x.Close(); 

		},(y)=>{
			y.Close();
		});

	}

	/// <summary>
	/// Looks the press.
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="state">If set to <c>true</c> state.</param>
	void lookPress(GameObject go, bool state){
		if (urp.dr.roleInfo.getItemBySlot (1) == null) {
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox ("未装备武器");
			return;
		}
		// Pressing shows the weapon's info popup, and releasing closes it.
		if (state) {
			Common.Singleton <uiMgr>.Instance.showUi<UI_PopupInfo_Panel> (uiDefine.UI_TYPE.UI_POPITEMINFO, (_baseUi ui) => {
				UI_PopupInfo_Panel.PoPupStruct _ps = new UI_PopupInfo_Panel.PoPupStruct();
				_ps.canUse = UI_PopupInfo_Panel.ItemCanUse.None;
				_ps.eqInfo = urp.dr.roleInfo.getItemBySlot(1);
				ui.initData(_ps);
			});
		} else {
			Common.Singleton <uiMgr>.Instance.closeUi (uiDefine.UI_TYPE.UI_POPITEMINFO);
		}
	}

	void addClick(GameObject go, params object[] _params){

		// The panel opens only if at least one of the same three type ids that xfsAdd_Panel lists
		// has a nonzero count.
		if (Common.Singleton<GameData>.Instance._roleInfo.getItemByTypeId (11088).itemCount.count == 0 &&
			Common.Singleton<GameData>.Instance._roleInfo.getItemByTypeId (11089).itemCount.count == 0 &&
			Common.Singleton<GameData>.Instance._roleInfo.getItemByTypeId (11090).itemCount.count == 0) {
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox ("身上没有吸附药");
			return;
		}
		addPanel.gameObject.SetActive (true);
		// The add panel's use button then calls urp.dr.useQihunStone with the chosen item's slot.
		addPanel.GetComponent<xfsAdd_Panel> ().use = urp.dr.useQihunStone;
	}

	/// <summary>
	/// Destroys the icons, descriptions and figure created by initUI and refreshInfos. spLight and
	/// spVal are kept.
	/// </summary>
	public void deleteGo(){
		for (int i = 0; i < lsGos.Count; i++) {
			Destroy (lsGos [i].gameObject);
		}
		lsGos.Clear ();
		for (int i = 0; i < lsDes.Count; i++) {
			Destroy (lsDes [i].gameObject);
		}
		lsDes.Clear ();
		if (sp != null)
			Destroy (sp.gameObject);
	}

	void playChangeSp(int attachSlot,System.Action cb){
		if (spVal != null) {
			// attachSlot is 1-based, so slot 1 places the effect under arr_slots[0]. Even slots
			// get the effect mirrored by a 180 degree Y rotation.
			spVal.transform.SetParent(arr_slots[attachSlot-1]);
			spVal.transform.localPosition = Vector3.zero;
			spVal.transform.localScale = Vector3.one * 100;
			spVal.transform.localRotation =  attachSlot%2 == 0 ?Quaternion.Euler(0, 180, 0):Quaternion.Euler(0, 0, 0);
			spVal.SetSortOrder(urp.GetComponent<UIPanel>().sortingOrder + 3);
			
			// Finishing this animation hides the mask that attachClick turned on.
			spVal.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (name) => {
				mask.gameObject.SetActive(false);
				spVal.gameObject.SetActive(false);
			}, "anim_2"));
			spVal.onAttackEvent = () => {
				if(cb != null)
					cb();
			};
			spVal.gameObject.SetActive(true);
		}
	}

	void setSpCount(int attachSlot){
		if (sp != null && attachSlot != 0) {
			// In Override mode the bone follows its GameObject transform. With position, rotation
			// and zPosition turned off, only the scale of 1 set below applies.
			sp.getBone ("B_" + attachSlot).GetComponent<Spine.Unity.SkeletonUtilityBone> ().zPosition = false;
			sp.getBone ("B_" + attachSlot).GetComponent<Spine.Unity.SkeletonUtilityBone> ().position = false;
			sp.getBone ("B_" + attachSlot).GetComponent<Spine.Unity.SkeletonUtilityBone> ().rotation = false;
			sp.getBone ("B_" + attachSlot).GetComponent<Spine.Unity.SkeletonUtilityBone> ().mode = Spine.Unity.SkeletonUtilityBone.Mode.Override;
			sp.getBone ("B_" + attachSlot).transform.localScale = Vector3.one;
		}
	}
}
