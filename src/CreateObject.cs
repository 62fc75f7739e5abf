/*
 * Builds scene objects and roles from Spine prefabs, then adds name labels and a speech bubble to
 * them. Each create method makes an empty parent GameObject at once and asks resLoad to load a
 * SpinePlugin prefab asynchronously, passing an OBJECT_INFO as user data. The callback
 * instantiates the prefab under that parent, starts a fade-in and reports the completed
 * OBJECT_INFO to cb_finished. The label and bubble methods attach children to OBJECT_INFO.parent.
 */
using UnityEngine;
using System.Collections;

public class createObject
{
	public struct OBJECT_INFO
	{
		public GameObject parent;
		public GameObject self;
		public uint id;
		public SpinePlugin sp;
	}
	
	public createObject ()
	{
	}

	public void createObj (ushort typeId, uint id, System.Action<OBJECT_INFO> cb_finished)
	{
		OBJECT_INFO objInfo = new OBJECT_INFO ();
		objInfo.parent = new GameObject ("obj_" + typeId);
		objInfo.id = id;

		System.Action<SpinePlugin, object> myCb = (SpinePlugin sp, object info) =>
		{
			// OBJECT_INFO is a struct, so this unboxed copy is the only one that receives sp and
			// self; the caller's local objInfo never gets them.
			OBJECT_INFO i_nfo = (OBJECT_INFO)info;
			sp = GameObject.Instantiate (sp) as SpinePlugin;

			i_nfo.sp = sp;
			i_nfo.self = sp.gameObject;
			sp.transform.parent = i_nfo.parent.transform;
			sp.StartCoroutine(showObject(sp));

			cb_finished (i_nfo);
		};
		Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/object/" + typeId, objInfo, myCb);
	}

	public void createRole (ushort typeId, ushort fashion, uint id, System.Action<OBJECT_INFO> cb_finished)
	{
		// Example: typeId 12 with fashion 3 loads "Prefab/object/12_3" under a parent named
		// "obj_12_3"; fashion 0 loads "Prefab/object/12".
		string postfix = typeId.ToString ();
		if (fashion != 0) {
			postfix = typeId + "_" + fashion;
		}
			
		OBJECT_INFO objInfo = new OBJECT_INFO ();
		objInfo.parent = new GameObject ("obj_" + postfix);
		objInfo.id = id;
		System.Action<SpinePlugin, object> myCb = (SpinePlugin sp, object info) =>
		{
			OBJECT_INFO i_nfo = (OBJECT_INFO)info;
			sp = GameObject.Instantiate (sp) as SpinePlugin;

			i_nfo.sp = sp;
			i_nfo.self = sp.gameObject;
			sp.transform.parent = i_nfo.parent.transform;
			sp.StartCoroutine(showObject(sp));

			cb_finished (i_nfo);
		};
		Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/object/" + postfix, objInfo, myCb);
	}

	public void createPreludeObj(ushort typeId, uint id, System.Action<OBJECT_INFO> cb_finished)
	{
		
		OBJECT_INFO objInfo = new OBJECT_INFO ();
		// Example: typeId 12 loads "Prefab/prelude/12_xz", but the parent is named just "obj_12".
		string postfix = typeId + "_xz";
		objInfo.parent = new GameObject ("obj_" + typeId);
		objInfo.id = id;
		System.Action<SpinePlugin, object> myCb = (SpinePlugin sp, object info) =>
		{
			OBJECT_INFO i_nfo = (OBJECT_INFO)info;
			sp = GameObject.Instantiate (sp) as SpinePlugin;
			
			i_nfo.sp = sp;
			i_nfo.self = sp.gameObject;
			sp.transform.parent = i_nfo.parent.transform;
			sp.StartCoroutine(showObject(sp));
			
			cb_finished (i_nfo);
		};
		Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/prelude/" + postfix, objInfo, myCb);
	}


	public void setObjectName (OBJECT_INFO objInfo, string name)
	{
		// 创建物体名
		GameObject _name = new GameObject ("name");
		Common.COM.SetLayer (_name.transform, "UI");
		UILabel nameLabel = _name.AddComponent<UILabel> ();
		_name.transform.parent = objInfo.parent.transform;
		_name.transform.localPosition = new Vector3 (0, 2.47f, 0);
		// A scale of 0.01 turns the label's pixel units into world units, so the 24-point text is
		// about 0.24 units tall.
		_name.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
		
		nameLabel.depth = 1;
		nameLabel.trueTypeFont = Common.Singleton<GameData>.Instance._font2;
		nameLabel.fontSize = 24;
		nameLabel.text = name;
		nameLabel.effectStyle = UILabel.Effect.Outline8;
		nameLabel.effectColor = new Color32 (62, 68, 68, 255);
		nameLabel.effectDistance = new Vector2 (2f, 2f);
		nameLabel.color = new Color32 (255, 255, 255, 255);
		nameLabel.overflowMethod = UILabel.Overflow.ResizeFreely;

	}

	public void setBubble (OBJECT_INFO objInfo, System.Action<GameObject> cb)
	{
		// cb receives the bubble only after the load finishes, placed 2.9 units up, above the name
		// and group labels.
		Common.Singleton<resLoad>.Instance.loadRes ("Prefab/ui/bubble/bubble", (Object go) => {
			GameObject goIns = GameObject.Instantiate(go) as GameObject;
			goIns.transform.SetParent(objInfo.parent.transform);
			goIns.transform.Find("Lab").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
			goIns.transform.localPosition = new Vector3(0,2.9f,0);
			goIns.transform.localScale = Vector3.one * 0.01f;
			cb(goIns);
		});
	}

	public void setObjectGroupName (OBJECT_INFO objInfo, string name)
	{
		// 创建群名
		GameObject _name = new GameObject ("group");
		UILabel nameLabel = _name.AddComponent<UILabel> ();
		_name.transform.parent = objInfo.parent.transform;
		// Sits at 2.75, between the name label and the bubble; unlike setObjectName, this method
		// does not set the UI layer.
		_name.transform.localPosition = new Vector3 (0, 2.75f, 0);
		_name.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);

		nameLabel.depth = 1;
		nameLabel.trueTypeFont = Common.Singleton<GameData>.Instance._font2;
		nameLabel.fontSize = 18;
		// The label text is the name argument wrapped in "<>".
		nameLabel.text = "<" + name + ">";
		nameLabel.effectStyle = UILabel.Effect.Outline8;
		nameLabel.effectColor = new Color32 (28, 53, 113, 255);
		nameLabel.effectDistance = new Vector2 (2f, 2f);
		nameLabel.color = new Color32 (168, 200, 255, 255);
		nameLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
	}

	System.Collections.IEnumerator showObject (SpinePlugin sp)
	{
		// Alpha doubles each step: 0.02, 0.04 up to 0.64, then 1.28, which is clamped to 1 and
		// ends the fade after seven steps.
		float alphi = .01f;
		while (true) {
			alphi += alphi;
			sp.setAlpha (alphi);
			if (alphi >= 1f) {
				sp.setAlpha (1);
				break;
			}
			yield return null;
		}
	}
}
