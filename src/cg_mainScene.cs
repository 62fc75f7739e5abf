/*
 * Builds the main scene on the existing "MainScene" object through nested callbacks: background,
 * config 101, own role, camera bounds from CHAPTER_CRTY1, scene positions, main UI with chat,
 * guide notice, doors, mission marks, then NPC missions. _position_cb gets 1.0 only after
 * getNPCMission calls back, so any step that never calls back stalls loading.
 */
using System;
using UnityEngine;
using Common;

public class cg_mainScene : _BaseScreen {

	public cg_mainScene()
	{

	}

	public override void load(Action<float> _position_cb)
	{
		mainScene ms = GameObject.Find("MainScene").AddComponent<mainScene>();
		ms.setBg(() => {
			ms.LoadConfig(101, () => {
				ms.CreateSelfRole(true, () => {
				// The camera limits are the city config's minX and maxX, cast to float.
				cameraFollow _fllower = Camera.main.transform.GetComponent<cameraFollow>();
				if(_fllower != null)
					{
						ldbDefine.cityConfig _cityConfig = Singleton<GameData>.Instance._ldb.getCityConfig(dataDefine.CRTY_CHAPTER.CHAPTER_CRTY1);
						_fllower.maxBound = (float)_cityConfig.maxX;
						_fllower.minBound = (float)_cityConfig.minX;
					}
					ms.initScenePos(() => {
						Singleton<uiMainControl>.Instance.showUiMain(()=>{

							Singleton<uiMainControl>.Instance.showChat(()=>{
								GuideMgr.Instance.SceneLoadFinish(ms);
								ms.initDoor(() => {
									ms.initMissionMark(() => {
										ms.getNPCMission(() => {
											_position_cb(1.0f);
										});
									});
								});
							});
						}, ms);
					});

				});
			});
		});
	}

	public override void loaded()
	{
		DDOLSingleton<AudioMgr>.Instance.PlayMusic("Audio/bg/mainScene");
		Singleton<LoadingMgr>.Instance.Hide(ShowLoadingType.BLACK);
	}

}
