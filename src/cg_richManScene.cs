/*
 * Loads the rich-man scene through a richManScene component already on the "richManScene" object
 * and reports 1.0 after its background is set. loaded looks the component up again to create the
 * grid.
 */
using System;
using UnityEngine;
using Common;

public class cg_richManScene : _BaseScreen {

	public cg_richManScene()
	{

	}

	public override void load(Action<float> _position_cb)
	{
		richManScene rms = GameObject.Find("richManScene").GetComponent<richManScene>();
		rms.SetBg (() => {
			_position_cb(1.0f);
		});
	}

	public override void loaded()
	{
		Singleton<LoadingMgr>.Instance.Hide(ShowLoadingType.BLACK);

		richManScene rms = GameObject.Find("richManScene").GetComponent<richManScene>();
		rms.CreateGrid ();
	}
}
