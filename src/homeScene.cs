/*
 * Builds and runs a home scene on top of cityScene. LoadModel chains asynchronous loads of the
 * egg, house, live area, study and plate spines, so they appear in a fixed order and cb fires only
 * after the last one. Tapping a building plays touch and pop animations and usually walks the
 * player role there with RoleMove, which then opens the matching panel. Egg state follows
 * eggMakeEndTime: the hatchTimeDown coroutine calls setEggState every frame to pick the egg
 * animation and the countdown text, and server command callbacks registered in Init and removed in
 * Destroy restart or end that countdown. setExplore clones reward bubbles from the homeCircle
 * template, which initSceneSpine must load first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using structDefine;
using System;
using Common;
using dataDefine;
using UItool;
using Object = UnityEngine.Object;

public class homeScene : cityScene {

	/// <summary>
	/// Set when the egg spine is instantiated in LoadModel and cleared in Destroy; setEggState does
	/// nothing while it is null.
	/// </summary>
	private SpinePlugin eggSpine;
	/// <summary>
	/// Countdown label object, a child of a UIPanel holder attached to the egg; its UILabel text is
	/// written by setEggState, hatchTimeDown and cbGetnewPet.
	/// </summary>
	private GameObject hatchTime;
	/// <summary>
	/// Inactive template loaded by initSceneSpine; setExplore clones it once per reward bubble, so
	/// initSceneSpine has to finish before setExplore runs.
	/// </summary>
	private SpinePlugin homeCircle;
	/// <summary>
	/// Name of the egg loop started last; setEggState compares against it so it does not restart
	/// the same loop every frame, and eggClickEf returns to it after a pop animation.
	/// </summary>
	private string lastAnim;

	/// <summary>
	/// Five fixed local positions filled in Init; bubble j in setExplore uses entry j, which is why
	/// bubbles are capped at five.
	/// </summary>
	private List<Vector3> lsCirclePos = new List<Vector3>();
	/// <summary>
	/// Live bubble objects; setExplore destroys and rebuilds them, and the collect animation's
	/// callback destroys and clears them.
	/// </summary>
	private List<GameObject> lsHomeCircle = new List<GameObject>();

	protected override void SetSelfRole ()
	{
		base.SetSelfRole ();
		// The base call must run first because it sets up selfRoleInfo.sp; only then is the role's
		// spine sort order set to 1.
		selfRoleInfo.sp.SetSortOrder(1);
	}

	protected override void LoadModel(Action cb)
	{
		// Each load starts inside the callback of the previous one, so the objects are created in
		// the order egg, house, live, study, plate. cb is called only from the innermost callback,
		// so if any load never calls back, cb never runs.
		Singleton<resLoad>.Instance.loadResAsync<Transform>("Prefab/spine/ui/homeScene/homespine",null,delegate(Transform sp,object s) {
			sp = Object.Instantiate(sp) as Transform;
			sp.transform.parent = transform;
			sp.transform.localPosition = new Vector3(0,0,65);

			Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/homeScene/20608",null,delegate(SpinePlugin sp2 ,object s2) {
				sp2 = Object.Instantiate(sp2) as SpinePlugin;

				eggSpine = sp2;

				sp2.transform.parent = transform;
				// lsGatePos needs at least three entries here: index 0 places the egg, 1 the study
				// spine and 2 the plate.
				sp2.transform.localPosition = new Vector3(lsGatePos[0].x,lsGatePos[0].y,70);
				sp2.transform.localScale = new Vector3(0.5f,0.5f,0.5f);

				long endTime = Singleton<GameData>.Instance._roleInfo.eggMakeEndTime;
				long now = (long)COM.getTimeStamp();

				// Hatching already finished (end time set and passed) clears the guide; hatching
				// still running forces guide step 3; an end time of 0 leaves the guide alone.
				// Example: endTime 1000, now 1200 gives -200, so ClearInit runs.
				if (endTime != 0 && endTime - now < 0)
				{
					GuideMgr.Instance.ClearInit ();
				}
				else if (endTime > 0)
				{
					GuideMgr.Instance.SetCurStep = 3;
				}

				// 注册引导
				BtnGuideRegisterMgr.Instance.Register(sp2.gameObject, "10007,1|10007,3");

				// On release the egg plays its pop animation and reports the click to the guide.
				// The role then walks to the egg's x and calls hatchPet on arrival. Pressing only
				// plays the touch animation.
				re.RegisterUpEvent(sp2.transform, sp2, delegate(object p) 
				{
					SpinePlugin _eggSpine = (SpinePlugin)p;
					eggClickEf(_eggSpine, false);
					GuideMgr.Instance.SpineButtonClick("10007,1|10007,3");
					RoleMove(sp2.transform.localPosition.x, hatchPet, false);
				});

				re.RegisterDownEvent(sp2.transform, sp2, delegate(object p) {
					SpinePlugin _eggSpine = (SpinePlugin)p;
					eggClickEf(_eggSpine, true);
				});

				// The outer holder carries its own UIPanel on layer 5 because an NGUI label needs
				// a UIPanel ancestor to be drawn. The inner hatchTime object holds the label,
				// scaled to 0.03 to suit the egg's world space.
				hatchTime = new GameObject("hatchTime");
				hatchTime.transform.SetLayer("UI");

				GameObject _hatchTime = new GameObject("hatchTime");
				UIPanel _panel = _hatchTime.AddComponent<UIPanel>();
				_hatchTime.layer = 5;
				_panel.depth = 0;
				_hatchTime.transform.SetParent(sp2.transform);
				_hatchTime.transform.localPosition = Vector3.zero;
				_hatchTime.transform.localScale = Vector3.one;

				hatchTime.transform.SetParent(_hatchTime.transform);
				hatchTime.transform.localPosition = Vector3.zero;
				hatchTime.transform.localScale = new Vector3(0.03f,0.03f,0.03f);

				hatchTime.AddComponent<UILabel>().trueTypeFont = Singleton<GameData>.Instance._font2;
				hatchTime.GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeFreely;
				hatchTime.GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline8;

				// Started by name so that the StopCoroutine("hatchTimeDown") calls elsewhere can
				// stop it; Unity's string form of StopCoroutine only stops coroutines that were
				// started by string.
				StartCoroutine("hatchTimeDown");

				setBuildingInfo(transform.Find("Egg/Name"),transform.Find("Egg/Name/Lab"),"孵化处");

				Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/homeScene/house",null,delegate(SpinePlugin sp1,object p1) {
					sp1 = Object.Instantiate(sp1) as SpinePlugin;

					sp1.transform.parent = transform.Find("House");
					sp1.transform.localPosition = Vector3.zero;

					// Events are registered on the House anchor rather than on the spine, and
					// RoleMove walks to the anchor's localPosition.x.
					Transform _house = transform.Find("House");

					sp1.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
						delegate(string name) {},
						"idle"));

					// A press plays touch once with LOOP_TYPE.NONE; a release queues pop and then
					// idle with LOOPLAST.
					re.RegisterDownEvent(_house.transform, sp1, delegate(object o) {
						SpinePlugin _sp1 = (SpinePlugin)o;
						_sp1.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,null,
							"touch"));
					});

					re.RegisterUpEvent(_house, sp1, delegate(object o) {
						SpinePlugin _sp1 = (SpinePlugin)o;
						_sp1.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,null,
							"pop","idle"));
						RoleMove(_house.localPosition.x,showWareHouse,false);
					});

					setBuildingInfo(transform.Find("House/Name"),transform.Find("House/Name/Lab"),"仓库");

					Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/homeScene/live",null,delegate(SpinePlugin sp3,object p3) {
						sp3 = Object.Instantiate(sp3) as SpinePlugin;

						sp3.transform.parent = transform.Find("Live");
						sp3.transform.localPosition = Vector3.zero;

						Transform _live = transform.Find("Live");

						sp3.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
							delegate(string name) {},
							"idle"));

						re.RegisterDownEvent(_live, sp3, delegate(object o) {
							SpinePlugin _sp3 = (SpinePlugin)o;
							_sp3.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,null,
								"touch"));
						});

						re.RegisterUpEvent(_live, sp3, delegate(object o) {
							SpinePlugin _sp3 = (SpinePlugin)o;
							_sp3.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,null,
								"pop","idle"));

							// The live area opens NPC dialog 20611 right away, without walking the
							// role there.
							new npcSay_button().showNpcSay (20611);
						});
							
						// 注册引导
						BtnGuideRegisterMgr.Instance.RegisterArrowTarget(_live.gameObject, "10102");

						setBuildingInfo(transform.Find("Live/Name"),transform.Find("Live/Name/Lab"),"生活区");
						Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/homeScene/20609",null,delegate(SpinePlugin hs,object _hs) {
							hs = Object.Instantiate(hs) as SpinePlugin;

							hs.transform.parent = transform.Find("Study");
							// The spine sits under the Study anchor, so its release handler walks
							// to hs.transform.parent's x rather than the spine's own local x.
							hs.transform.localPosition = new Vector3(lsGatePos[1].x,lsGatePos[1].y,lsGatePos[1].y);

							// 注册引导
							BtnGuideRegisterMgr.Instance.RegisterArrowTarget(hs.gameObject, "10032");

							// The skin name is the role's job number as text, for example a job
							// value of 2 selects skin "2".
							hs.SetSkin(((int)Singleton<GameData>.Instance._roleInfo.job).ToString());

							hs.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
								delegate(string name) {},
								"idle"));

							re.RegisterDownEvent(hs.transform, hs, delegate(object h) {
								SpinePlugin _study = (SpinePlugin)h;
								_study.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null,
									"touch"));
							});

							re.RegisterUpEvent(hs.transform, hs, delegate(object h) {
								SpinePlugin _study = (SpinePlugin)h;
								_study.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null,
									"pop","idle"));
								RoleMove(hs.transform.parent.localPosition.x, showKongFu, false);
							});

							setBuildingInfo(transform.Find("Study/Name"),transform.Find("Study/Name/Lab"),"武学修炼");

							// The plate is the last step and uses loadRes with a plain Object
							// callback, and cb is called only after it has been placed.
							Singleton<resLoad>.Instance.loadRes("Prefab/spine/ui/homeScene/20610",delegate(Object hs2){
								GameObject _plate = (GameObject)Instantiate(hs2);
								_plate.transform.parent = transform;
								_plate.transform.localPosition = new Vector3(lsGatePos[2].x,lsGatePos[2].y,lsGatePos[2].y);
								cb();
							});
						});
					});
				});
			});
		});
	}

	protected override void Init ()
	{
		base.Init ();
		// Requests hatch, sign-in and collect info; each reply goes to the matching deal_recv
		// handler.
		sendPack.GetHatchInfo(true,delegate(uint _s,ParsePack _p,deal_recv _d) {
			_d.fn_0x31_0x13(_p,_s);
		});

		sendPack.GetSigninInfo(true,delegate(uint _s,ParsePack _p,deal_recv _d) {
			_d.fn_0x31_0x0F(_p,_s);
		});

		sendPack.GetCollectInfo(true,delegate(uint _s,ParsePack _p,deal_recv _d) {
			_d.fn_0x31_0x18(_p,_s);
		});

		// These are the bubble positions in order; bubble 0 goes at the first one.
		lsCirclePos.Add(new Vector3(5.17f, 1.62f, 0f));
		lsCirclePos.Add(new Vector3(5.89f, 1.19f, 0f));
		lsCirclePos.Add(new Vector3(6.17f, 2.13f, 0f));
		lsCirclePos.Add(new Vector3(7.00f, 1.36f, 0f));
		lsCirclePos.Add(new Vector3(7.69f, 2.26f, 0f));

		// Each Register has an UnRegister with the same delegate in Destroy; a new command needs
		// both, or its callback stays registered after the scene ends.
		Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_eggMaking, cbEggMaking);
		Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_getNewPet, cbGetnewPet);
		Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_getWorkReward, cbgetWorkReward);
		Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.gd_lWork, cbWork);

		UIRoot.list[0].GetComponent<UIPanel> ().sortingOrder = 2;
	}

	protected override void Destroy()
	{
		base.Destroy ();
		Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_eggMaking, cbEggMaking);
		Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_getNewPet, cbGetnewPet);
		Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_getWorkReward, cbgetWorkReward);
		Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.gd_lWork, cbWork);

		// Runs after the base teardown and drops the references to the spawned egg, label and
		// template.
		eggSpine = null;
		hatchTime = null;
		homeCircle = null;
	}

	public void setBg(Action cb)
	{
		// The background is set first, then the wheel sprite. The wheel coroutine starts only
		// after its sprite is assigned, and cb runs after both loads.
		Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/homeScene/homeScene",null,delegate(Sprite sp,object p) {
			transform.Find("Bg").GetComponent<SpriteRenderer>().sprite = sp;
			Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/homeScene/wheel",null,delegate(Sprite sp2,object p2) {
				transform.Find("Wheel").GetComponent<SpriteRenderer>().sprite = sp2;
				StartCoroutine(wheel());
				cb();
			});
		});
	}

	public void initSceneSpine(Action cb)
	{
		// Keeps the role's x and z and moves only its parent to y -1.4.
		selfRoleInfo.parent.transform.localPosition = new Vector3(selfRoleInfo.parent.transform.localPosition.x,
			-1.4f,selfRoleInfo.parent.transform.localPosition.z);

		guidePosY = -21.4f;

		Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/homeScene/homeCircle",null,delegate(SpinePlugin hc,object _hc) {
			homeCircle = Object.Instantiate(hc) as SpinePlugin;
			// The template is hidden so that only the clones made by setExplore appear; cb is
			// null-checked here.
			homeCircle.gameObject.SetActive(false);
			if (cb != null)
				cb();
		});
	}

	public void initDoor(Action cb)
	{
		// The door is placed at a fixed position. On release it plays village_2 and then loops
		// village_1, and MoveToObj walks the role to the door and calls intoMainScene when it
		// arrives.
		Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/door", null, delegate (SpinePlugin sp, object o) {
			sp = Object.Instantiate(sp) as SpinePlugin;
			sp.transform.parent = this.transform;
		    sp.transform.localPosition = new Vector3(-11.42f, -0.84f, -0.84f);
		    sp.transform.localScale = Vector3.one;
		    sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,null,"village_1"));

		    re.RegisterUpEvent(sp.transform, sp,delegate(object p) {
		    	SpinePlugin _sp = (SpinePlugin)p;
		    	_sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,null,
					"village_2","village_1"));
				MoveMgr.MoveToObj(selfRoleInfo.self.transform,_sp.transform,selfRoleInfo.sp,intoMainScene,7);
		    });

			// The name sprite is parented to the door's xg_z bone so it moves with that bone, and
			// it is drawn at alpha 200 of 255. cb waits for this second load.
			Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/ui/shared/csm_yxc", null, delegate (Sprite x, object y)
			{
				GameObject name = new GameObject("Name");
				name.transform.SetParent(sp.getBone("xg_z").transform);

				name.AddComponent<SpriteRenderer>().sprite = x;
				name.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 200);
				name.transform.localPosition = new Vector3 (0.68f,0f, -0.1f);

				cb ();
			});
		});
	}

	private void intoMainScene()
	{
		// The map id is built from chapter 101 and gate -11. Casting sbyte -11 to byte wraps it to
		// 245.
		MAPID _m = new MAPID();
		sbyte gate = -11;
		_m.chapter = 101;
		_m.gate = (byte)gate;
		
		// The scene changes only if fn_0x35_0x01 accepts the reply. The black loading screen is
		// shown first, and mainScene is loaded in its callback.
		sendPack.moveTo(_m.mapId,true,true,delegate(uint _s,ParsePack _p,deal_recv _d) {
			if (!_d.fn_0x35_0x01(_p,_s))
				return;
			
			Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK,delegate() {
				DDOLSingleton<changeScreen>.Instance.change<cg_mainScene>("mainScene",null);
			});
		});
	}

	public void setEggState()
	{
		// time is the remaining seconds as an int. With the lastAnim guards, play is called only
		// when the stage changes. Examples: 60 gives dan_1, 40 gives dan_2, 20 gives dan_3, 10
		// gives dan_4, and an end time already passed gives dan_4. At exactly 45, 30 or 15 no
		// branch matches, so the current loop keeps playing.
		long endTime = Singleton<GameData>.Instance._roleInfo.eggMakeEndTime;
		long now = (long)COM.getTimeStamp();

		int time = (int)(endTime - now);

		if (eggSpine != null)
		{
			if (endTime <= now && lastAnim != "dan_4")
			{
				eggSpine.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null,
					"dan_4"));
				lastAnim = "dan_4";
			}
			else if (time > 45 && lastAnim != "dan_1")
			{
				eggSpine.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null,
					"dan_1"));
				lastAnim = "dan_1";
			}
			else if (time < 45 && time > 30 && lastAnim != "dan_2")
			{
				eggSpine.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null,
					"dan_2"));
				lastAnim = "dan_2";
			}
			else if (time < 30 && time > 15 && lastAnim != "dan_3")
			{
				eggSpine.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null,
					"dan_3"));
				lastAnim = "dan_3";
			}
			else if (time < 15 && lastAnim != "dan_4")
			{
				eggSpine.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null,
					"dan_4"));
				lastAnim = "dan_4";
			}
			else if (time <= 0)
			{
				StopCoroutine("hatchTimeDown");
			}

			// The label shows the fixed collect text once time is 0 or less, and HH:MM:SS
			// otherwise; 3725 seconds shows "01:02:05".
			string getDown = SecondsToStr(endTime - now);

			if (time <= 0)
				hatchTime.GetComponent<UILabel> ().text = "可领取";
			else
				hatchTime.GetComponent<UILabel> ().text = getDown;
		}
	}

	public void setExplore()
	{
		// Returns early until the current main task id reaches 10119; in that case existing
		// bubbles are left as they are.
		if (Singleton<GameData>.Instance._roleInfo.taskMgr.GetCurMainTaskId() < 10119)
		{
			return;
		}

		// Old bubbles are destroyed first, so repeated calls replace them instead of stacking new
		// ones.
		for (int i = 0; i < lsHomeCircle.Count; i++)
		{
			Destroy(lsHomeCircle[i]);
		}

		lsHomeCircle.Clear ();

		string skinName = string.Empty;
		List<itemCount> lsRewards = Singleton<GameData>.Instance._roleInfo.work.lsReward;
		// All bubbles share one skin: p2 when work.timeIsFull is true, otherwise p1.
		if (Singleton<GameData>.Instance._roleInfo.work.timeIsFull)
			skinName = "p2";
		else
			skinName = "p1";

		Debug.Log (lsRewards.Count);

		// i is min(reward count, 5), so 7 rewards give 5 bubbles and rewards after the fifth get
		// none. j indexes both lsCirclePos and lsRewards.
		for (int i = lsRewards.Count >= 5 ? 5 : lsRewards.Count, j = 0; j < i; j++)
		{
			Vector3 _p = lsCirclePos [j];
			SpinePlugin _s = Instantiate(homeCircle);
			_s.transform.SetParent(transform);
			_s.transform.localPosition = _p;
			_s.gameObject.SetActive(true);
			_s.SetSkin(skinName);
			_s.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,delegate(string name) {},"anim_1"));
			lsHomeCircle.Add(_s.gameObject);
			// The bubble object is passed as user data so that a load finishing later still sets
			// the texture on that same bubble's icon bone.
			Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + lsRewards[j].typeId,_s.gameObject, delegate(Texture t,System.Object _t) {
				GameObject go = (GameObject)_t;
				go.GetComponent<SpinePlugin>().getBone("icon").transform.Find("Panel/icon").GetComponent<UITexture>().mainTexture = t;
			});

			// Tapping any bubble's qp bone sends one collect request and plays anim_2 on every
			// bubble. Each bubble's end callback runs the same teardown; after the first one
			// clears the list, the rest find it empty.
			re.RegisterUpEvent(_s.getBone("qp").transform, _s.getBone("qp"), delegate(object p) {
				sendPack.getWorkReward(false,null);
				for (int k = 0; k < lsHomeCircle.Count; k++)
				{
					lsHomeCircle[k].GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string name) {
						lsHomeCircle.ForEach(delegate(GameObject lsgo) {
							Destroy (lsgo);
						});
						lsHomeCircle.Clear ();
					}, "anim_2"));
				}
			});
		}
	}

	private void hatchPet()
	{
		// Three cases. An end time of 0 means nothing is hatching: show a message if there are no
		// eggs, otherwise open the hatch panel, whose callback sends Hatch for the chosen slot. A
		// passed end time means the pet can be collected. Otherwise the player is offered a
		// diamond payment.
		long endTime = Singleton<GameData>.Instance._roleInfo.eggMakeEndTime;
		long now = (long)COM.getTimeStamp();

		if (endTime == 0)
		{
			if (Singleton<GameData> .Instance.getEggCount() <= 0)
			{
				DDOLSingleton<UI_MsgBox>.Instance.NewBox("身上还没有宠物蛋哦!");
			}
			else
			{
				Singleton<uiMgr>.Instance.showUi<UI_EggHatch_Panel>(uiDefine.UI_TYPE.UI_EGGHATCH,delegate(_baseUi ui) {
					UI_EggHatch_Panel.EGGHATCH_DATA _d = new UI_EggHatch_Panel.EGGHATCH_DATA();
					_d.selfInfo = Singleton<GameData>.Instance._roleInfo;
					_d.cb_Hatch = delegate(ushort slot)
					{
						sendPack.Hatch(slot,true,null);
					};
					ui.initData(_d);
				});
			}
		}
		else if (endTime - now < 0)
		{
			// Collecting is blocked once the pet count reaches petCanHave, for example 10 pets
			// with room for 10.
			if (Singleton<GameData>.Instance._roleInfo.dPet.Count >= Singleton<GameData>.Instance._roleInfo.petCanHave)
			{
				DDOLSingleton<UI_MsgBox>.Instance.NewBox("宠物已满 无法领取");
			}
			else
			{
				sendPack.GetHatchPet(true,null);
			}
		}
		else
		{
			// The cost is worked out once when the box opens; confirming checks the diamond
			// balance and the pet capacity again at click time.
			int needDiamond = Singleton<GameData>.Instance.getDiamondByEndTime(endTime);

			DDOLSingleton<UI_MsgBox>.Instance.NewBox (string.Format ("确定花费" + needDiamond + "元宝领取宠物吗?"), delegate(UI_MsgBox uiBox) {

				if(Singleton<GameData>.Instance._roleInfo.diamond<needDiamond)
				{
					DDOLSingleton<UI_MsgBox>.Instance.NewBox("元宝不足 请充值");
				}
				else if (Singleton<GameData> .Instance._roleInfo.dPet.Count >= Singleton<GameData> .Instance._roleInfo.petCanHave)
				{
					DDOLSingleton<UI_MsgBox>.Instance.NewBox ("宠物已满 无法领取");
				}
				else
				{
					sendPack.GetHatchPet (true, null);
					// The same id is passed to close in cbGetnewPet. The countdown is stopped so
					// it no longer rewrites the label.
					Singleton<showWaiting>.Instance.show (300, 0x80000002);
					StopCoroutine ("hatchTimeDown");
					uiBox.Close ();
				}

			}, delegate(UI_MsgBox uibox) {
				uibox.Close ();
			});
		}
	}

	private void eggClickEf(SpinePlugin sp,bool isDown)
	{
		// While nothing is hatching (end time 0), a press plays touch_1 and a release plays pop_1;
		// otherwise touch_2 and pop_2. After the pop, the egg returns to lastAnim.
		long endTime = Singleton<GameData>.Instance._roleInfo.eggMakeEndTime;
		long now = (long)COM.getTimeStamp();

		if (isDown)
		{
			if (endTime == 0)
				sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,delegate (string name) {},
					"touch_1"));
			else
				sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,delegate (string name) {},
					"touch_2"));
		}
		else
		{
			if(endTime == 0)
				sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate (string name) {},
					"pop_1",lastAnim));
			else
				sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate (string name) {},
					"pop_2",lastAnim));
		}
	}

	private void showCompound()
	{
		// The compound panel opens only if at least one STONE, HERBAL or FUR material is held; its
		// callback sends Compound with the chosen type and number.
		if (Singleton<GameData>.Instance._roleInfo.getMatByEtype(E_MATTYPE.STONE).Count == 0 &&
		   Singleton<GameData>.Instance._roleInfo.getMatByEtype(E_MATTYPE.HERBAL).Count == 0 &&
		   Singleton<GameData>.Instance._roleInfo.getMatByEtype(E_MATTYPE.FUR).Count == 0)
		{
			DDOLSingleton<UI_MsgBox>.Instance.NewBox ("您当前无材料可合成");
		}
		else
		{
			Singleton<uiMgr>.Instance.showUi<UI_Compound_Panel> (uiDefine.UI_TYPE.UI_COMPOUND, delegate(_baseUi ui) {
				UI_Compound_Panel.CompoundStruct _cs = new UI_Compound_Panel.CompoundStruct ();
				_cs.Compound = delegate(ushort type, ushort num) {
					sendPack.Compound (type, num, true, null);
				};
				ui.initData (_cs);
			});
		}
	}

	private void showKongFu()
	{
		// The panel's study button sends PracticeUpgrade with the chosen slot and price.
		Singleton<uiMgr>.Instance.showUi<UI_KongFuStudy_Panel>(uiDefine.UI_TYPE.UI_KONGFUSTUDY,delegate(_baseUi ui) {
			UI_KongFuStudy_Panel.KONGFU_DATA _p = new UI_KongFuStudy_Panel.KONGFU_DATA();
			_p.selfInfo = Singleton<GameData>.Instance._roleInfo;
			_p.btn_Study = delegate(ushort slot,ushort price){
					sendPack.PracticeUpgrade(slot,price,true,null);
			};
			ui.initData(_p);
		});
	}

	private void showWareHouse()
	{
		Singleton<uiMgr>.Instance.showUi<UI_Warehouse_Panel>(uiDefine.UI_TYPE.UI_WAREHOUSE,delegate(_baseUi ui) {
			UI_Warehouse_Panel.WareHouseStruct _s = new UI_Warehouse_Panel.WareHouseStruct();
            // Collects the items whose slot checkInBag accepts, sorts them, and lets CalcChange
            // send the slot swaps. List.Sort is not stable, so items that compare equal may come
            // out in any order.
            _s.SortOrder = delegate()
            {
                List<itemInfo> lsItem = new List<itemInfo>();
                foreach (itemInfo item in Singleton<GameData>.Instance._roleInfo.dItem.Values)
                {
                    if (Singleton<GameData>.Instance.checkInBag(item.slot))
                    {
                        lsItem.Add(item);
                    }
                }

                lsItem.Sort(delegate(itemInfo a, itemInfo b)
                {
                    if ((byte)a.iType < (byte)b.iType)
                        return -1;
                    if ((byte)a.iType > (byte)b.iType)
                        return 1;

                    // Equipment is compared by job and then by level only when both items are
                    // equipment; the casts depend on isEquip items being equipInfo.
                    if (a.isEquip && b.isEquip)
                    {
                        if ((byte)((equipInfo)a).job < (byte)((equipInfo)b).job)
                            return -1;
                        if ((byte)((equipInfo)a).job > (byte)((equipInfo)b).job)
                            return 1;
                        if (((equipInfo)a).lv < ((equipInfo)b).lv)
                            return -1;
                        if (((equipInfo)a).lv > ((equipInfo)b).lv)
                            return 1;
                    }
                    
                    return 0;
                });

                CalcChange(lsItem);
            };

            ui.initData(_s);
		});
	}

    /// <summary>
    /// 按排序结果交换背包格子
    /// </summary>
    public void CalcChange(List<itemInfo> lsItem)
    {
        // Walks bag slots 20 to 59. Slot i should hold the sorted item at index i-20. Example: if
        // the first sorted item is in slot 25, then at i=20 find returns 25, the copy swaps the
        // contents of 20 and 25, and the pair 20 to 25 is recorded.
        Dictionary<ushort, ushort> dChange = new Dictionary<ushort, ushort>();
        // Swaps are made on a copy, so the role's own dItem stays unchanged and later find calls
        // see the earlier swaps.
        Dictionary<ushort, itemInfo> dItem = new Dictionary<ushort, itemInfo>(Singleton<GameData>.Instance._roleInfo.dItem);
        for (ushort i = 20; i < 60; i++)
        {
            ushort find_val = find(lsItem, dItem, i);
            // 65535 means there is no sorted item for this slot, so slots past the end of the list
            // are left as they are.
            if (i != find_val && find_val != 65535)
            {
                itemInfo tmp1 = null;
                itemInfo tmp2 = null;
                if (dItem.ContainsKey(i))
                {
                    tmp1 = dItem[i];
                }
                if (dItem.ContainsKey(find_val))
                {
                    tmp2 = dItem[find_val];
                }
                if (tmp1 != null)
                {
                    dItem[find_val] = tmp1;
                }
                else
                {
                    dItem.Remove(find_val);
                }
                if (tmp2 != null)
                {
                    dItem[i] = tmp2;
                }
                else
                {
                    dItem.Remove(i);
                }

                // Each slot i is visited once, so Add never meets a duplicate key.
                dChange.Add(i, find_val);
            }
        }

        // Each recorded swap was worked out against the copy after the earlier swaps, so the
        // requests describe a sequence of moves.
        foreach (ushort i in dChange.Keys)
        {
            sendPack.ItemChangeSlot(dChange[i], i, true);
        }
    }

    /// <summary>
    /// 查找key
    /// </summary>
    public ushort find(List<itemInfo> lsItem, Dictionary<ushort, itemInfo> dItem, ushort begin)
    {
        // Turns the slot into a list index (slot 20 gives 0) and searches dItem by reference for
        // that item. Returns 65535 if the index is past the list or the item is not found.
        begin -= 20;
        if (lsItem.Count > begin)
        {
            itemInfo item = lsItem[begin];
            foreach (KeyValuePair<ushort, itemInfo> pair in dItem)
            {
                if (item == pair.Value)
                {
                    return pair.Key;
                }
            }
        }

        return 65535;
    }


    #region 协议回调
    private void cbEggMaking(object[] cmd)
	{
		// Hatching has started: the hatch panel is closed and the countdown is restarted.
		Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_EGGHATCH);
		StartCoroutine("hatchTimeDown");
	}

	private void cbGetnewPet(object[] cmd)
	{
		// Clears the label and plays dan_5 and then dan_6. The get-pet panel opens and the waiting
		// overlay closes only when the callback reports dan_5.
		Singleton<cmdAssign>.Instance.sendCmd(cmdAssign.CMD.fc_taskNewPet);
		petInfo _pet = (petInfo)cmd[0];
		hatchTime.GetComponent<UILabel>().text = string.Empty;
		eggSpine.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,delegate (string animstr) {
			if (animstr == "dan_5")
			{
				Singleton<uiMgr>.Instance.showUi<UI_GetPet_Panel>(uiDefine.UI_TYPE.UI_GETPET,delegate(_baseUi ui) {
					UI_GetPet_Panel.getPet_DATA _d = new UI_GetPet_Panel.getPet_DATA();
					_d.petInfo = _pet;
					ui.initData(_d);
					Singleton<showWaiting>.Instance.close(0x80000002);
				});
			}
		},"dan_5","dan_6"));
		lastAnim = "dan_6";
	}

	private void cbgetWorkReward(object[] cmd)
	{
		// cmd[0] holds the collected items, shown as item gain popups.
		List<itemCount> _ic = (List<itemCount>)cmd[0];
		Singleton<UI_ItemPlusMgr>.Instance.NewPlus(_ic);
	}

	private void cbWork(object[] cmd)
	{
	}
	#endregion

	#region private fun

	private void setBuildingInfo(Transform bg,Transform info,string text)
	{
		// The marker sprite loads asynchronously, while the label is set right away. [FFDD87] is
		// an NGUI color tag that colors the text.
		Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/ui/shared/mark1",null,delegate(Sprite sp,object p) {
			bg.GetComponent<SpriteRenderer>().sprite = sp;
		});
		info.localPosition = new Vector3(-0.009f,0.023f,-1f);
		info.GetComponent<UILabel>().trueTypeFont = Singleton<GameData>.Instance._font2;
		info.GetComponent<UILabel>().fontSize = 22;
		info.GetComponent<UILabel>().effectColor = new Color32(49,37,37,255);
		info.GetComponent<UILabel>().text = "[FFDD87]" + text;
	}

	public static string SecondsToStr(long seconds)
	{
		// Example: 3725 gives "01:02:05". Hours do not wrap, so 90000 gives "25:00:00".
		string h = (seconds / 3600).ToString ("00");
		string m = (seconds % 3600 / 60).ToString ("00");
		string s = (seconds % 3600 % 60).ToString ("00");

		return h + ":" + m + ":" + s;
	}

	#endregion

	#region private lie_1
	private IEnumerator hatchTimeDown()
	{
		// endTime is read once when the coroutine starts. If it is 0 or less, the egg shows dan_6
		// with an empty label and the coroutine ends; otherwise setEggState runs once per frame.
		long endTime = Singleton<GameData> .Instance._roleInfo.eggMakeEndTime;
		while (true)
		{
			if (endTime <= 0)
			{
				eggSpine.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,null,
					"dan_6"));
				lastAnim = "dan_6";
				hatchTime.GetComponent<UILabel>().text = string.Empty;
				break;
			}

			setEggState();
			yield return 0;
		}
	}

	private IEnumerator wheel()
	{
		while (true)
		{
			// Turns the wheel 5 degrees per second clockwise about z, scaled by deltaTime, until
			// the scene is destroyed.
			transform.Find("Wheel").Rotate(new Vector3(0, 0, -5) * Time.deltaTime,Space.Self);
			yield return 0;
		}
	}

	#endregion

	#region private lie_2
	protected override void HitFloor()
	{
		// On a left-click press, the click is ignored if the UI camera's ray hits a collider, or
		// if the main camera's ray hits anything outside layer 5. Otherwise only clicks with world
		// y between -22.25 and -20.25 move the role.
		if(Input.GetMouseButtonDown(0))
		{
			Camera _c = UIRoot.list[0].GetComponentInChildren<Camera>();
			Ray _r = _c.ScreenPointToRay(Input.mousePosition);
			RaycastHit _hit = new RaycastHit();
			if (Physics.Raycast(_r, out _hit))
			{
				return;
			}

			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(ray,out hit) && hit.transform!=null && hit.transform.gameObject.layer!=5)
			{
				return;
			}

			Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if (pos.y > -22.25f && pos.y < -20.25f)
			{
				MoveMgr.ShowFindWayAni(false, delegate()
				    {
				        
				    });
                float stopTarget = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
                // Clamps the target x to between -10 and 6.6; a click at x 8 walks the role to
                // 6.6.
                if (stopTarget < -10.0f)
                {
                    stopTarget = -10.0f;
                }
                else if (stopTarget > 6.6f)
                {
                    stopTarget = 6.6f;
                }
				RoleMove(stopTarget,null,true);
			}
		}
	}
	#endregion
}
