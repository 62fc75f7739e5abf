/*
 * Builds the city scene on the existing "CityScene" object with the same nested-callback chain as
 * the other scene loaders. It uses config 102 and the CHAPTER_CRTY3 city bounds, then sets up
 * doors, mission marks and NPC missions before reporting 1.0.
 */
using System;
using UnityEngine;
using Common;


public class cg_lwcScene : _BaseScreen {

	public cg_lwcScene()
	{

	}

	public override void load(Action<float> _position_cb)
	{
		lwcScene ls = GameObject.Find("CityScene").AddComponent<lwcScene>();
		ls.setBg(() => {
			ls.LoadConfig(102, () => {
				ls.CreateSelfRole(true, () => {
				cameraFollow _fllower = Camera.main.transform.GetComponent<cameraFollow>();
				if(_fllower != null)
					{
						ldbDefine.cityConfig _cityConfig = Singleton<GameData>.Instance._ldb.getCityConfig(dataDefine.CRTY_CHAPTER.CHAPTER_CRTY3);
						_fllower.maxBound = (float)_cityConfig.maxX;
						_fllower.minBound = (float)_cityConfig.minX;
					}
					Singleton<uiMainControl>.Instance.showUiMain(()=>{
						Singleton<uiMainControl>.Instance.showChat(()=>{
							ls.initDoor(() => {
								ls.initMissionMark(() => {
									ls.getNPCMission(() => {
										// Passes null to SceneLoadFinish, unlike the home and main
										// loaders, which pass their scene component.
										GuideMgr.Instance.SceneLoadFinish(null);
										_position_cb(1.0f);
									});
								});
							});
						});
					}, ls);

				});
			});
		});
	}

	public override void loaded()
	{
		DDOLSingleton<AudioMgr>.Instance.PlayMusic("Audio/bg/LWCscene");
		Singleton<LoadingMgr>.Instance.Hide(ShowLoadingType.BLACK);
	}





}
