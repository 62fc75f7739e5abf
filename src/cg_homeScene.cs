/*
 * Builds the home scene by adding a homeScene component to the existing "homeScene" object. Setup
 * runs as nested callbacks, so each step starts only after the previous one calls back:
 * background, config 103, own role, camera bounds, spine, main UI, chat, guide notice, explore,
 * then doors. Only the final doors callback reports 1.0 to _position_cb.
 */
using System;
using UnityEngine;
using Common;

public class cg_homeScene : _BaseScreen {
	private static Action bip;

	public cg_homeScene()
	{

	}

	public override void load(Action<float> _position_cb)
	{
		homeScene hs = GameObject.Find("homeScene").AddComponent<homeScene>();
		hs.setBg(() => {
			hs.LoadConfig(103, () => {
				hs.CreateSelfRole(true, () => {
					cameraFollow _fllower = Camera.main.transform.GetComponent<cameraFollow>();
					// If the main camera has no cameraFollow, the bounds are skipped and loading
					// continues.
					if(_fllower != null)
					{
						ldbDefine.cityConfig _cityConfig = Singleton<GameData>.Instance._ldb.getCityConfig(dataDefine.CRTY_CHAPTER.CHAPTER_CRTY2);
						_fllower.maxBound = (float)_cityConfig.maxX;
						_fllower.minBound = (float)_cityConfig.minX;
					}
					
					hs.initSceneSpine(() => {
						Singleton<uiMainControl>.Instance.showUiMain(()=>{
							Singleton<uiMainControl>.Instance.showChat(()=>{
								GuideMgr.Instance.SceneLoadFinish(hs);
								hs.setExplore();
								hs.initDoor(()=>{
									_position_cb(1.0f);
								});
							});
						}, hs);
					});

				});
			});
		});
	}

	public override void loaded()
	{
		DDOLSingleton<AudioMgr>.Instance.PlayMusic("Audio/bg/mainScene");
		Singleton<LoadingMgr>.Instance.Hide(ShowLoadingType.BLACK);
		MoveMgr.ShowFindWayAni(false, ()=>{});
	}




}
