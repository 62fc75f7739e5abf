/*
 * Sets up the world map on the existing "WorldMap" object, passing it the role's open chapter and
 * the gate mode. gateMode defaults to GATEMODEL_SINGLE, so setMode must run before load to change
 * the title.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Common;

public class cg_worldMap : _BaseScreen {
	private dataDefine.GATE_MODE gateMode = dataDefine.GATE_MODE.GATEMODEL_SINGLE;
	public cg_worldMap()
	{

	}

	public override void load(Action<float> _position_cb)
	{
		worldMap wm = GameObject.Find("WorldMap").AddComponent<worldMap>();
		wm.setBg();
		wm.setOpenChapter(Singleton<GameData>.Instance._roleInfo.openChapter);
		wm.setTitile(gateMode);
		_position_cb(1.0f);
	}

	public void setMode(dataDefine.GATE_MODE gateMode)
	{
		this.gateMode = gateMode;
	}

	public override void loaded()
	{
		Singleton<LoadingMgr>.Instance.Hide(ShowLoadingType.BLACK);
	}

}
