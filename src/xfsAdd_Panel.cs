/*
 * Shows a popup with item cells for three fixed item type ids and lets the player pick one to use.
 * OnEnable waits for a frame texture, then builds one cell per id with initExpItem and fills
 * counts, icons and click handlers from the role's bag items with initData. It also subscribes to
 * two server commands. Clicking a cell moves the select marker onto it and stores that item in
 * info. The use button passes info.slot to the use callback set by the opener. OnDisable destroys
 * the cells, clears the selection and unsubscribes from both commands.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using System;

public class xfsAdd_Panel : MonoBehaviour {

	public UITexture bg;
	public GameObject xfsItem;
	public GameObject useBtn;
	public UITexture select;

	public UILabel val;

	/// <summary>
	/// Cell order follows this list: index i sets the cell's x position and is the ItemList index
	/// that initData and the icon load callback use.
	/// </summary>
	List<ushort> ItemIdList = new List<ushort>() { 11088, 11089, 11090 };
	List<GameObject> ItemList = new List<GameObject>();

	public Action<ushort> use;

	ushort id;

	structDefine.itemInfo info;

	/// <summary>
	/// Texture loads here are asynchronous, so the bg, mask and select textures appear whenever
	/// their callbacks fire.
	/// </summary>
	void Awake(){
		
		UIEventListener.Get (transform).SetHande(Close);
		UIEventListener.Get (useBtn).SetHande (UseBtnClick);
		BtnGuideRegisterMgr.Instance.Register (useBtn.gameObject, "10136,4");

		setLabelFont (transform, GameData.Instance._font2);

		Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/playerInfo/cw_09_jy", null, (t, p) => {
			bg.GetComponent<UITexture> ().mainTexture = t;
		});

		Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/shared/zhezhao", null, (t, go) => {
			transform.Find ("Bg/Mask").GetComponent<UITexture> ().mainTexture = t;
		});

		Singleton<resLoad>.Instance.loadResAsync<Texture> ("Icon/item/sgzf_04_gx", null, (t, go) => {
			select.mainTexture = t;
		});

	}

	void Close(GameObject go, object[] _params){
		// The select marker goes back under the panel before hiding. Otherwise it would be
		// destroyed along with its cell when OnDisable runs Clear.
		select.transform.SetParent (transform);
		select.gameObject.SetActive (false);
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Walks the hierarchy depth-first and sets the font on every UILabel below t. The label on t
	/// itself is not changed.
	/// </summary>
	void setLabelFont(Transform t,Font font){
		
		for (int i = 0; i < t.childCount; i++) {
			UILabel l = t.GetChild (i).GetComponent<UILabel> ();
			if (l != null) {
				l.trueTypeFont = font;
			}

			setLabelFont (t.GetChild (i), font);

		}

	}

	/// <summary>
	/// Checks run in order: nothing selected, then a coefficient at or above 60. Only after both
	/// pass is use invoked, and nothing happens if use is unset.
	/// </summary>
	void UseBtnClick(GameObject go, params object[] _params){

		if (info == null) {
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox ("请选择要使用的物品");
			return;
		}

		if (GameData.Instance._roleInfo.QihunInfo.coefficient >= 60) {
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox ("系数已达最高");
			return;
		}
			
		if (use != null) {
			use (info.slot);
		}
	}

	/// <summary>
	/// Cell names are the item type ids, so parsing the name gives the key into diclocal. initData
	/// registers this handler only on cells whose id it also adds to diclocal.
	/// </summary>
	void ItemClick(GameObject go, params object[] _params){
		select.transform.SetParent (go.transform);
		select.transform.localPosition = Vector3.zero;
		select.gameObject.SetActive (true);
		id = ushort.Parse (go.name);
		info = diclocal [id];
		Debug.Log (id);
	}


	void OnEnable(){
		
		// Cells are built only after this texture arrives, because each cell is a copy of xfsItem
		// and takes the texture set on it at that moment.
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("Icon/item/itemkuang2", null, (t, go) => {
			xfsItem.transform.Find("FramePic").GetComponent<UITexture>().mainTexture = t;

			initExpItem ();
			initData ();
		});

		Common.Singleton<cmdAssign>.Instance.Register (cmdAssign.CMD.fc_useQiHunStone, useStone);
		Common.Singleton<cmdAssign>.Instance.Register (cmdAssign.CMD.nf_itemCount, cbItemCount);
	}

	void OnDisable(){
		Clear ();
	}

	void initExpItem(){

		for (int i = 0; i < ItemIdList.Count; i++) {

			GameObject go = Instantiate (xfsItem);
			go.name = ItemIdList [i].ToString();
			go.gameObject.SetActive (true);
			go.transform.parent = transform;
			go.transform.localScale = Vector3.one;

			// With three ids, the x positions are -155, -5 and 145.
			go.transform.localPosition = new Vector3 (-155 + i % 3 * 150, 0, 0);
			go.transform.Find ("NameLabel").GetComponent<UILabel> ().text = GameData.Instance._ldb.getItemDes (ItemIdList [i]).itemName;
			go.transform.Find ("NumLable").GetComponent<UILabel> ().text = string.Empty;

			go.transform.Find ("AddExpLabel").GetComponent<UILabel> ().text = "+" + GameData.Instance._ldb.getItemDes (ItemIdList [i]).effect;

			ItemList.Add (go);

		}
	}

	Dictionary<ushort, structDefine.itemInfo> itemDic;

	void initData(){

		// The label shows the coefficient minus 10: a coefficient of 35 shows +25.
		val.text = "+" + (GameData.Instance._roleInfo.QihunInfo.coefficient-10).ToString();



		itemDic = GameData.Instance._roleInfo.dItem;

		foreach (var key in itemDic.Keys) {
			
			// Only items in bag slots count. An item whose typeId matches a listed id fills that
			// cell, and diclocal keeps the first such item found per type.
			if (GameData.Instance.checkInBag (itemDic [key].slot)) {

				for (int i = 0; i < ItemIdList.Count; i++) {
					if (itemDic [key].itemCount.typeId == ItemIdList [i]) {
						if(!diclocal.ContainsKey(itemDic [key].itemCount.typeId))
                            diclocal.Add (itemDic [key].itemCount.typeId, itemDic [key]); 

						// The cell index i is passed as the load's user data, so the callback
						// picks the right cell after the loop has moved on.
						Singleton<resLoad>.Instance.loadResAsync<Texture> ("Icon/item/" + itemDic [key].itemCount.typeId, i,(t,go)=>{
							ItemList[(int)go].transform.Find("IconTexture").GetComponent<UITexture>().mainTexture = t;
						});

						ItemList [i].transform.Find ("NumLable").GetComponent<UILabel> ().text = "x" +  itemDic [key].itemCount.count;
						ItemList [i].transform.Find ("IconSprite").gameObject.SetActive (false);

						UIEventListener.Get (ItemList [i]).SetHande (ItemClick);

						// Only the first cell is registered with the guide.
						if (i == 0)
							BtnGuideRegisterMgr.Instance.Register (ItemList [i].gameObject, "10136,3");
					}
				}
			}
		}
	}

	void Clear(){

		for (int i = 0; i < ItemList.Count; i++) {
			Destroy (ItemList [i].gameObject);
		}
		ItemList.Clear ();
		diclocal.Clear ();
		id = 0;
		info = null;
		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.fc_useQiHunStone, useStone);
		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.nf_itemCount, cbItemCount);
	}
		
	/// <summary>
	/// Maps a type id to the owned item chosen for that cell. ItemClick reads from it, while Clear
	/// and cbItemCount remove entries.
	/// </summary>
	Dictionary<ushort, structDefine.itemInfo> diclocal = new Dictionary<ushort, structDefine.itemInfo> (); 

	void useStone(object[] cmd){
		if (GameData.Instance._roleInfo.QihunInfo.coefficient >= 60) {
			// At or above 60 the label is pinned to +50, the same value the minus-10 rule gives at
			// exactly 60.
			val.text = "+50";
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox ("系数已达最高");
		} else {
			val.text = "+" + (GameData.Instance._roleInfo.QihunInfo.coefficient-10).ToString();
		}
	}

	void cbItemCount(object[] cmd){
		// cmd[0] is the changed item, and cells are matched by name against its typeId. A count of
		// 0 empties the cell, clears the current selection wherever it is, and removes the cell's
		// click handler and diclocal entry. Any other count only updates the count text.
		structDefine.itemInfo info = (structDefine.itemInfo)cmd [0];
		for (int i = 0; i < ItemList.Count; i++) {
			if(ItemList[i].name == info.itemCount.typeId.ToString()){
				if (info.itemCount.count == 0) {
					ItemList [i].transform.Find ("NumLable").GetComponent<UILabel> ().text = string.Empty;
					ItemList [i].transform.Find ("IconSprite").gameObject.SetActive (true);
					id = 0;
					this.info = null;
					select.gameObject.SetActive (false);
					UIEventListener.Get (ItemList [i]).SetHande (null);
					diclocal.Remove (info.itemCount.typeId);
				} else {
					ItemList [i].transform.Find ("NumLable").GetComponent<UILabel> ().text = "x" +  info.itemCount.count;
					ItemList [i].transform.Find ("IconSprite").gameObject.SetActive (false);
				}
			}
		}
	}

}
