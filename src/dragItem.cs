/*
 * Lets a UI item be dragged. When a drag starts, a copy of the item is parented under a shared
 * "touchParent" panel at depth 800 and Update moves it to the pointer every frame. On release a
 * raycast finds the object under the pointer, the touch callback gets that object and the item one
 * frame later, and the copy is destroyed. Pressing down sends the item to the info callback one
 * frame later.
 */
using UnityEngine;
using System.Collections;
using System;

public class dragItem : MonoBehaviour {

	private GameObject _cloneGo;
	private structDefine.itemInfo _itemInfo;
	private Action<GameObject,structDefine.itemInfo> _notify_touch;
	private Action<structDefine.itemInfo> _notify_itemInfo;
	Transform _parent;
	void Start () {
		
		//设置touchParent
		_parent = UIRoot.list [0].transform.Find ("touchParent");
		if (_parent == null) {
			_parent =new GameObject ("touchParent").transform;
			_parent.gameObject.layer=LayerMask.NameToLayer("UI");
			_parent.parent =UIRoot.list [0].transform;
			_parent.localPosition=Vector3.zero;
			_parent.localScale=Vector3.one;
			UIPanel p = _parent.gameObject.AddComponent<UIPanel> ();
			p.sortingOrder=800;
			p.depth=800;
		}
	}

	void Update () {
		if (_cloneGo != null) {
			_cloneGo.transform.position =UICamera.mainCamera.ScreenToWorldPoint(UnityEngine.Input.mousePosition);
		}
	}

	public void initTouch(BoxCollider boxCld,structDefine.itemInfo iInfo,Action<GameObject,structDefine.itemInfo> touchCb,Action<structDefine.itemInfo> infoCb=null){
		_itemInfo = iInfo;
		_notify_touch = touchCb;
		_notify_itemInfo = infoCb;
		// Without a touch callback no listeners are hooked, so the info callback never fires
		// either.
		if (_notify_touch != null) {
			UIEventListener.Get (boxCld.gameObject).onPress =onPress;
			UIEventListener.Get (boxCld.gameObject).onDragStart =onDragStart;
		}
	}

	private void onPress(GameObject go,bool state){
		if (true == state) {
			StartCoroutine(n_Info(_itemInfo));
		}else{
			RaycastHit hit;
			Ray ray = UICamera.mainCamera.ScreenPointToRay(UnityEngine.Input.mousePosition);
			// If the ray hits nothing, no callback runs, but the copy is still destroyed.
			if(Physics.Raycast(ray,out hit))
			{
				StartCoroutine(notice(hit.collider.gameObject,_itemInfo));
			}
			GameObject.Destroy(_cloneGo);
			_cloneGo=null;
		}
	}

	private void onDragStart(GameObject go,params object[] _params){
		
		//创建克隆体
		_cloneGo = Instantiate (this.gameObject) as GameObject;
		// The copy's collider is turned off so that the release raycast can hit what lies under
		// the pointer.
		if (_cloneGo.GetComponent<BoxCollider> () != null) {
			_cloneGo.GetComponent<BoxCollider>().enabled = false;
		}
		_cloneGo.transform.parent = _parent;
		_cloneGo.transform.localScale = Vector3.one;
	}

	IEnumerator notice(GameObject g,structDefine.itemInfo i){
		//等到绘制完成后进行通知
		yield return null;
		if (_notify_touch != null) {
			_notify_touch(g,i);
		}
	}
	
	IEnumerator n_Info(structDefine.itemInfo i){
		//等到绘制完成后进行通知
		yield return null;
		if (_notify_itemInfo != null) {
			_notify_itemInfo(i);
		}
	}
	
}
