/*
 * Creates the role-selection scene from scratch: a new "selectRole" root holding a selectRole
 * component, plus a "bg" child with a SpriteRenderer. It then fetches roles and initializes the
 * scene, stepping LoadingMgr progress from 0.1 to 0.2 to 1.
 */
using System;
using UnityEngine;
using Common;

public class cg_selectRole : _BaseScreen {
	public cg_selectRole()
	{

	}

	public override void load(Action<float> _position_cb)
	{
		GameObject _root = new GameObject("selectRole");
		selectRole sr = _root.AddComponent<selectRole>();
		GameObject _bg = new GameObject("bg");
		_bg.transform.parent = _root.transform;
		_bg.AddComponent<SpriteRenderer>();
		sr.setBg();
		Singleton<LoadingMgr>.Instance.SetProgress(0.1f);
		sr.getSelectRole(() => {
			Singleton<LoadingMgr>.Instance.SetProgress(0.2f);
			sr.initScene(() => {
				Singleton<LoadingMgr>.Instance.SetProgress(1f);
				_position_cb(1.0f);
			});
		});
	}

	public override void loaded()
	{
		Common.DDOLSingleton<UI_Broadcast>.Instance.Init ();
		Common.DDOLSingleton<golbalCmdListen>.Instance.Init ();
		Singleton<LoadingMgr>.Instance.Hide(ShowLoadingType.LOADING);
	}

}
