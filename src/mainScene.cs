/*
 * Builds and drives a town scene: it loads five building animations, two NPCs, a hidden guide
 * ground marker, three door animations and the background sprites, and it wires tap handlers that
 * walk the player role to the object and then open a panel, show NPC dialogue or change scene.
 * LoadModel counts its eight pending loads in modelCounter and runs its callback once all have
 * reported back. initDoor chains its three door loads so its callback runs only after the last
 * door exists. Task manager events, subscribed in Init and removed in Destroy, refresh the NPC
 * quest marks and door tinting, and a role level-up command unlocks buildings whose open level has
 * just been reached. setNPCMark clones missionMark and setDoorIsOpen tints the door fields, so
 * initMissionMark and initDoor must finish before any task event arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using UnityEngine.UI;
using structDefine;

/// <summary>
/// Scene subclass of cityScene; the lifecycle hooks Init, Destroy and LoadModel are overrides, and
/// the public set-up methods each take a callback so a caller can run them in sequence.
/// </summary>
public class mainScene: cityScene {

	/// <summary>
	/// Loads still pending in LoadModel; each queued load adds one and each load callback removes
	/// one through CheckModelCounter.
	/// </summary>
	int modelCounter;

	/// <summary>
	/// Door animations created by initDoor and re-tinted by setDoorIsOpen; they are null until
	/// their load callbacks have run.
	/// </summary>
	SpinePlugin sp_lwc;
	SpinePlugin sp_jy;
	SpinePlugin sp_fb;

	/// <summary>
	/// Inactive template loaded by initMissionMark, cloned by setNPCMark for each NPC that needs a
	/// mark.
	/// </summary>
	GameObject missionMark;

	/// <summary>
	/// Per-NPC mark clones, created lazily by setNPCMark through a ref argument so that the clone
	/// is kept here and reused on the next refresh.
	/// </summary>
	GameObject mark_20501;
	GameObject mark_20502;

	/// <summary>
	/// Fixed Talk-condition queries for the two NPC ids, passed to the task manager on every mark
	/// refresh.
	/// </summary>
	Task.TaskEventArgs te_20501 = new Task.TaskEventArgs () { type = Task.E_ConditionType.Talk, typeId = 20501 };
	Task.TaskEventArgs te_20502 = new Task.TaskEventArgs () { type = Task.E_ConditionType.Talk, typeId = 20502 };
	/// <summary>
	/// NPC objects assigned when their prefabs load in LoadModel; a mark clone is parented under
	/// them.
	/// </summary>
	GameObject npc_20501;
	GameObject npc_20502;

	/// <summary>
	/// Runs base set-up first, then requests sign-in info, listens for role level-ups and
	/// subscribes to four task manager events; Destroy undoes each registration.
	/// </summary>
	protected override void Init () {
		base.Init ();
		// The reply packet and status are handed straight to the receive handler for that packet
		// type.
		sendPack.GetSigninInfo (true, (uint s, ParsePack p, deal_recv d) => {
			d.fn_0x31_0x0F (p, s);
		});

		Common.Singleton<cmdAssign>.Instance.Register (cmdAssign.CMD.fc_roleLvup, cbRoleLvUp);

		// Get, update and finish all route to setNPCMark overloads chosen by argument type; cancel
		// routes to cancelTask.
		Common.Singleton<GameData>.Instance._roleInfo.taskMgr.getEvent += new System.EventHandler<Task.TaskGetArgs> (setNPCMark);
		Common.Singleton<GameData>.Instance._roleInfo.taskMgr.updateEvent += new System.EventHandler<Task.TaskUpdateEventArgs> (setNPCMark);
		Common.Singleton<GameData>.Instance._roleInfo.taskMgr.finishEvent += new System.EventHandler<Task.TaskFinishArgs> (setNPCMark);
		Common.Singleton<GameData>.Instance._roleInfo.taskMgr.cancelEvent += new System.EventHandler<Task.TaskFinishArgs> (cancelTask);
	}

	/// <summary>
	/// Mirrors Init so that the task manager singleton, which outlives this scene, holds no
	/// handlers pointing at it after it is destroyed.
	/// </summary>
	protected override void Destroy () {
		base.Destroy ();
		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.fc_roleLvup, cbRoleLvUp);

		// Removing a newly constructed delegate works because C# delegate equality compares target
		// and method, so it matches the instance added in Init.
		Common.Singleton<GameData>.Instance._roleInfo.taskMgr.getEvent -= new System.EventHandler<Task.TaskGetArgs> (setNPCMark);
		Common.Singleton<GameData>.Instance._roleInfo.taskMgr.updateEvent -= new System.EventHandler<Task.TaskUpdateEventArgs> (setNPCMark);
		Common.Singleton<GameData>.Instance._roleInfo.taskMgr.finishEvent -= new System.EventHandler<Task.TaskFinishArgs> (setNPCMark);
		Common.Singleton<GameData>.Instance._roleInfo.taskMgr.cancelEvent -= new System.EventHandler<Task.TaskFinishArgs> (cancelTask);

		// References are dropped so the scene no longer holds onto these objects once it is torn
		// down.
		missionMark = null;
		mark_20501 = null;
		mark_20502 = null;
		npc_20501 = null;
		npc_20502 = null;
		sp_lwc = null;
		sp_jy = null;
		sp_fb = null;
	}

	/// <summary>
	/// Decrements the pending count and calls cb once it reaches exactly zero. Example: eight loads
	/// raise the count to 8, and only the eighth callback takes it to 0 and fires cb; a null cb is
	/// skipped.
	/// </summary>
	void CheckModelCounter (System.Action cb) {
		modelCounter--;
		if (modelCounter == 0 && cb != null) {
			cb ();
		}
	}

	/// <summary>
	/// Queues eight loads, each raising modelCounter first: five buildings, two NPCs and the guide
	/// ground marker. The order in which callbacks arrive is not fixed, so cb must not rely on any
	/// one of them running last.
	/// </summary>
	protected override void LoadModel (System.Action cb) {
		//天命殿

		modelCounter++;
		Common.Singleton<resLoad>.Instance.loadResAsync ("Prefab/spine/ui/mainScene/20604", null, (SpinePlugin sp, object n) => {
			// The buildings decrement before they are set up, whereas the two NPC loads below
			// decrement at the end of their callbacks.
			CheckModelCounter (cb);
			sp = Instantiate (sp) as SpinePlugin;
			sp.transform.parent = transform.Find ("MainScene_Layer1");
			sp.transform.localPosition = new Vector3 (lsGatePos [1].x, lsGatePos [1].y, 71f);
			sp.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "idle"));
			// Pressing plays the one-shot touch animation; the SpinePlugin comes back through the
			// boxed object argument given at registration.
			re.RegisterDownEvent (sp.transform, sp, (object p) => {
				SpinePlugin p1 = (SpinePlugin)p;
				p1.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, "touch"));
			});
			// Releasing plays pop followed by idle, then walks the role to the building's x and
			// opens its screen once the move completes.
			re.RegisterUpEvent (sp.transform, sp, (object p) => {
				SpinePlugin p1 = (SpinePlugin)p;
				p1.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null, "pop","idle"));
				RoleMove (sp.transform.localPosition.x, () => {
					Common.Singleton<uiMainControl>.Instance.showFightSport();
				});
			});

			// Compares the role level with the open level stored under the building id as a string
			// key; a missing key makes the dictionary lookup throw.
			int roleLv = Common.Singleton<GameData>.Instance._roleInfo.lv;
			int openLv = Common.Singleton<GameData>.Instance._ldb.getConfigInfo ().dOpenLv [20604.ToString ()];

			string jobName = null;
			// Locked case, e.g. role level 8 and open level 15: the building is greyed to 120/255,
			// its collider is disabled so taps never reach the handlers above, and the label shows
			// "15" with the unlock suffix. cbRoleLvUp reverses all three when the level reaches
			// 15.
			if(roleLv < openLv){
				sp.setColor ((Color)new Color32 (120, 120, 120, 255));
				sp.gameObject.GetComponent<BoxCollider> ().enabled = false;
				jobName = openLv.ToString ();
			}else{
				jobName = Common.Singleton<GameData>.Instance._ldb.getJobInfo (20604).name;
			}

			// The Name node gets the background sprite and the Lab node gets the text.
			setBuildingInfo (roleLv < openLv, transform.Find ("MainScene_Layer1/Menu_Arena/Name"), transform.Find ("MainScene_Layer1/Menu_Arena/Name/Lab"), jobName);
		} 
		);

		//天梯殿
		modelCounter++;
		// Same pattern as the first building; a completed move opens the rank panel through
		// initRankList.
		Common.Singleton<resLoad>.Instance.loadResAsync ("Prefab/spine/ui/mainScene/20602", null, (SpinePlugin sp, object n) => {
			CheckModelCounter (cb);
			sp = Instantiate (sp) as SpinePlugin;
			sp.transform.parent = transform.Find ("MainScene_Layer1");
			sp.transform.localPosition = new Vector3 (lsGatePos [2].x, lsGatePos [2].y, 71f);
			sp.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "idle"));
			re.RegisterDownEvent (sp.transform, sp, (object p) => {
				SpinePlugin p1 = (SpinePlugin)p;
				p1.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, "touch"));
			});
			re.RegisterUpEvent (sp.transform, sp, (object p) => {
				SpinePlugin p1 = (SpinePlugin)p;
				p1.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null, "pop","idle"));
				RoleMove (sp.transform.localPosition.x, () => {
					initRankList ();
				});
			});
	
			int roleLv = Common.Singleton<GameData>.Instance._roleInfo.lv;
			int openLv = Common.Singleton<GameData>.Instance._ldb.getConfigInfo ().dOpenLv [20602.ToString ()];
			
			string jobName = null;
			if(roleLv < openLv){
				sp.setColor ((Color)new Color32 (120, 120, 120, 255));
				sp.gameObject.GetComponent<BoxCollider> ().enabled = false;
				jobName = openLv.ToString ();
			}else{
				jobName = Common.Singleton<GameData>.Instance._ldb.getJobInfo (20602).name;
			}
			
			setBuildingInfo (roleLv < openLv, transform.Find ("MainScene_Layer1/Menu_RankingList/Name"), transform.Find ("MainScene_Layer1/Menu_RankingList/Name/Lab"), jobName);
		} 
		);

		//繁塔殿
		modelCounter++;
		// Same pattern; a completed move opens the monster tower UI.
		Common.Singleton<resLoad>.Instance.loadResAsync ("Prefab/spine/ui/mainScene/20605", null, (SpinePlugin sp, object n) => {
			CheckModelCounter (cb);
			sp = Instantiate (sp) as SpinePlugin;
			sp.transform.parent = transform.Find ("MainScene_Layer1");
			sp.transform.localPosition = new Vector3 (lsGatePos [3].x, lsGatePos [3].y, 3.05f);
			sp.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "idle"));
			re.RegisterDownEvent (sp.transform, sp, (object p) => {
				SpinePlugin p1 = (SpinePlugin)p;
				p1.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, "touch"));
			});
			re.RegisterUpEvent (sp.transform, sp, (object p) => {
				SpinePlugin p1 = (SpinePlugin)p;
				p1.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null, "pop","idle"));
				RoleMove (sp.transform.localPosition.x, () => {
					Common.Singleton<uiMainControl>.Instance.InitMonsterTower ();
				});
			});

			int roleLv = Common.Singleton<GameData>.Instance._roleInfo.lv;
			int openLv = Common.Singleton<GameData>.Instance._ldb.getConfigInfo ().dOpenLv [20605.ToString ()];
			
			string jobName = null;
			if(roleLv < openLv){
				sp.setColor ((Color)new Color32 (120, 120, 120, 255));
				sp.gameObject.GetComponent<BoxCollider> ().enabled = false;
				jobName = openLv.ToString ();
			}else{
				jobName = Common.Singleton<GameData>.Instance._ldb.getJobInfo (20605).name;
			}
			
			setBuildingInfo (roleLv < openLv, transform.Find ("MainScene_Layer1/Menu_Pagoda/Name"), transform.Find ("MainScene_Layer1/Menu_Pagoda/Name/Lab"), jobName);
		} 
		);

		//大蛋殿
		modelCounter++;
		// Same pattern, but the move callback is empty, so tapping only plays the animation and
		// walks the role over.
		Common.Singleton<resLoad>.Instance.loadResAsync ("Prefab/spine/ui/mainScene/20601", null, (SpinePlugin sp, object n) => {
			CheckModelCounter (cb);
			sp = Instantiate (sp) as SpinePlugin;
			sp.transform.parent = transform.Find ("MainScene_Layer1");
			sp.transform.localPosition = new Vector3 (lsGatePos [4].x, lsGatePos [4].y, 1.95f);
			sp.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "idle"));
			re.RegisterDownEvent (sp.transform, sp, (object p) => {
				SpinePlugin p1 = (SpinePlugin)p;
				p1.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, "touch"));
			});
			re.RegisterUpEvent (sp.transform, sp, (object p) => {
				SpinePlugin p1 = (SpinePlugin)p;
				p1.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null, "pop","idle"));
				RoleMove (sp.transform.localPosition.x, () => {
				});
			});

			int roleLv = Common.Singleton<GameData>.Instance._roleInfo.lv;
			int openLv = Common.Singleton<GameData>.Instance._ldb.getConfigInfo ().dOpenLv [20601.ToString ()];
			
			string jobName = null;
			if(roleLv < openLv){
				sp.setColor ((Color)new Color32 (120, 120, 120, 255));
				sp.gameObject.GetComponent<BoxCollider> ().enabled = false;
				jobName = openLv.ToString ();
			}else{
				jobName = Common.Singleton<GameData>.Instance._ldb.getJobInfo (20601).name;
			}
			
			setBuildingInfo (roleLv < openLv, transform.Find ("MainScene_Layer1/Menu_Guild/Name"), transform.Find ("MainScene_Layer1/Menu_Guild/Name/Lab"), jobName);
		} 
		);

		//演武堂
		modelCounter++;
		// Same pattern; a completed move opens the trial UI.
		Common.Singleton<resLoad>.Instance.loadResAsync ("Prefab/spine/ui/mainScene/20603", null, (SpinePlugin sp, object n) => {
			CheckModelCounter (cb);
			sp = Instantiate (sp) as SpinePlugin;
			sp.transform.parent = transform.Find ("MainScene_Layer1");
			sp.transform.localPosition = new Vector3 (lsGatePos [5].x, lsGatePos [5].y, 0.87f);
			sp.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "idle"));
			re.RegisterDownEvent (sp.transform, sp, (object p) => {
				SpinePlugin p1 = (SpinePlugin)p;
				p1.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, "touch"));
			});
			re.RegisterUpEvent (sp.transform, sp, (object p) => {
				SpinePlugin p1 = (SpinePlugin)p;
				p1.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null, "pop","idle"));
				RoleMove (sp.transform.localPosition.x, () => {
					Common.Singleton<uiMainControl>.Instance.initTrial ();
				});
			});

			int roleLv = Common.Singleton<GameData>.Instance._roleInfo.lv;
			int openLv = Common.Singleton<GameData>.Instance._ldb.getConfigInfo ().dOpenLv [20603.ToString ()];
			
			string jobName = null;
			if(roleLv < openLv){
				sp.setColor ((Color)new Color32 (120, 120, 120, 255));
				sp.gameObject.GetComponent<BoxCollider> ().enabled = false;
				jobName = openLv.ToString ();
			}else{
				jobName = Common.Singleton<GameData>.Instance._ldb.getJobInfo (20603).name;
			}
			
			setBuildingInfo (roleLv < openLv, transform.Find ("MainScene_Layer1/Menu_Trials/Name"), transform.Find ("MainScene_Layer1/Menu_Trials/Name/Lab"), jobName);
		} 
		);

		modelCounter++;
		// The NPC is parented to the scene root rather than the layer node, and after the move
		// completes it shows the NPC's dialogue and broadcasts the clicked object's name.
		Common.Singleton<resLoad>.Instance.loadResAsync ("Prefab/object/20501", null, (SpinePlugin sp, object s) => {
			sp = Instantiate (sp) as SpinePlugin;
			// Kept for setNPCMark, which parents the quest mark under this object.
			npc_20501 = sp.gameObject;
			sp.transform.parent = transform;
			sp.transform.localPosition = new Vector3 (lsGatePos [6].x, lsGatePos [6].y, -0.49f);
			sp.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "idle"));
			re.RegisterDownEvent (sp.transform, sp, (object p) => {
				SpinePlugin p1 = (SpinePlugin)p;
				p1.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, "touch"));
			});
			re.RegisterUpEvent (sp.transform, sp, (object p) => {
				SpinePlugin p1 = (SpinePlugin)p;
				p1.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null, "pop","idle"));
				RoleMove (sp.transform.localPosition.x, () => {
					new npcSay_button ().showNpcSay (20501);					
					Common.Singleton<cmdAssign>.Instance.sendCmd (cmdAssign.CMD.fc_clickOneNPC, sp.gameObject.name);
				});
			});

			// Lets the guide system point an arrow at this NPC for the step keyed "10003".
			BtnGuideRegisterMgr.Instance.RegisterArrowTarget (sp.gameObject, "10003");

			// Adds the floating name and job labels read from the job table for this id.
			setJobInfo (sp,  Common.Singleton<GameData>.Instance._ldb.getJobInfo (20501).name,  Common.Singleton<GameData>.Instance._ldb.getJobInfo (20501).job, new Quaternion (0f, 0f, 0f, 0f));
			// Decremented last, so this NPC is fully built before it can be the load that releases
			// cb.
			CheckModelCounter (cb);
		} 
		);

		modelCounter++;
		// Second NPC; it doubles as a guide button for step "10001,3", so its release handler also
		// drives guide state.
		Common.Singleton<resLoad>.Instance.loadResAsync ("Prefab/object/20502", null, (SpinePlugin sp, object s) => {
			sp = Instantiate (sp) as SpinePlugin;
			npc_20502 = sp.gameObject;
			sp.transform.parent = transform;
			sp.transform.localPosition = new Vector3 (lsGatePos [7].x, lsGatePos [7].y, lsGatePos[7].y);
			sp.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "idle"));

			// Registers the NPC under the guide key that SpineButtonClick reports below.
			BtnGuideRegisterMgr.Instance.Register (sp.gameObject, "10001,3");

			re.RegisterDownEvent (sp.transform, sp, (object p) => {
				SpinePlugin p1 = (SpinePlugin)p;
				p1.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, "touch"));
			});
			re.RegisterUpEvent (sp.transform, sp, (object p) => {
				//引导时，经常误点旗帜。
				//只在新手引导的时候使用...
				if (GuideMgr.Instance.DoingTaskId == 10001) {
					// Floor taps are switched off only while guide task 10001 is running; the move
					// callback turns them back on unconditionally.
					HitFloorDisable (true);
				}

				// Hides the guide mask before the walk so it does not cover the screen while the
				// role is moving.
				GuideMgr.Instance.ShowGuideMask (false);

				SpinePlugin p1 = (SpinePlugin)p;
				p1.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null, "pop","idle"));
				RoleMove (sp.transform.localPosition.x, () => {

					//开始接任务。
					HitFloorDisable(false);
					// Reports the guided click only after the role arrives, so the guide advances
					// once the walk is over.
					GuideMgr.Instance.SpineButtonClick ("10001,3");

					new npcSay_button ().showNpcSay (20502);
					Common.Singleton<cmdAssign>.Instance.sendCmd (cmdAssign.CMD.fc_clickOneNPC, sp.gameObject.name);
				});
			});
			
			setJobInfo (sp,  Common.Singleton<GameData>.Instance._ldb.getJobInfo (20502).name,  Common.Singleton<GameData>.Instance._ldb.getJobInfo (20502).job, new Quaternion (0f, 0f, 0f, 0f));
			CheckModelCounter (cb);
		} 
		);

		modelCounter++;
		// Loaded through loadRes, not loadResAsync; it still goes through the shared counter like
		// the async loads.
		Common.Singleton<resLoad>.Instance.loadRes ("Prefab/spine/ui/xszyClickGround", (Object _obj) => {
			CheckModelCounter (cb);
			GameObject obj = Instantiate (_obj) as GameObject;
			obj.name = "xszyClickGround";
			// Starts hidden; the guide system is expected to show it through the "10001,1"
			// registration.
			obj.SetActive (false);
			obj.transform.parent = transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3 (7.79f, -1.56f, 0f);

			BtnGuideRegisterMgr.Instance.Register (obj, "10001,1");

			// The tap disables floor taps and hides the mask, walks the role to the marker, then
			// restores floor taps, reports the guide step and hides the marker again.
			re.RegisterUpEvent (obj.transform,obj, (object p) => {
				HitFloorDisable (true);

				GuideMgr.Instance.ShowGuideMask (false);

				RoleMove (obj.transform.localPosition.x, () => {

					HitFloorDisable (false);
					GuideMgr.Instance.SpineButtonClick ("10001,1");
					obj.SetActive (false);

				}, false);
			});
		}
		);
	}

	/// <summary>
	/// Adds two UI-layer labels as children of sp: the name at local y 2.2 in yellow with font size
	/// 22, and the job at y 1.9 in white with font size 18. Both are scaled to 0.01, resize freely
	/// with their text and use an eight-way outline.
	/// </summary>
	void setJobInfo (SpinePlugin sp, string _name, string _job, Quaternion rotation) {
		GameObject nameObj = new GameObject ("name");
		Common.COM.SetLayer (nameObj.transform, "UI");
		GameObject jobObj = new GameObject ("type");
		Common.COM.SetLayer (jobObj.transform, "UI");
		UILabel nameLab = nameObj.AddComponent<UILabel> ();
		UILabel typeLab = jobObj.AddComponent<UILabel> ();
		
		// SetParent keeps world placement by default, so the local position, scale and rotation
		// are set after parenting to take effect in sp's space.
		nameObj.transform.SetParent (sp.transform);
		nameObj.transform.localPosition = new Vector3 (0f, 2.2f, 0f);
		nameObj.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
		nameObj.transform.localRotation = rotation;
		jobObj.transform.SetParent (sp.transform);
		jobObj.transform.localPosition = new Vector3 (0f, 1.9f, 0f);
		jobObj.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
		jobObj.transform.localRotation = rotation;
		
		nameLab.trueTypeFont = Common.Singleton<GameData>.Instance._font2;
		nameLab.fontSize = 22;
		nameLab.text = _name;
		nameLab.overflowMethod = UILabel.Overflow.ResizeFreely;
		nameLab.effectStyle = UILabel.Effect.Outline8;
		nameLab.effectColor = new Color32 (79, 79, 79, 255);
		nameLab.effectDistance = new Vector2 (2f, 2f);
		nameLab.color = new Color32 (255, 255, 0, 255);
		
		typeLab.trueTypeFont = Common.Singleton<GameData>.Instance._font2;
		typeLab.fontSize = 18;
		typeLab.text = _job;
		typeLab.overflowMethod = UILabel.Overflow.ResizeFreely;
		typeLab.effectStyle = UILabel.Effect.Outline8;
		typeLab.effectColor = new Color32 (64, 64,64, 255);
		typeLab.effectDistance = new Vector2 (2f, 2f);
		typeLab.color = new Color32 (255, 255, 255, 255);
	}

	/// <summary>
	/// Single-label variant of setJobInfo that places the name at y 1.9 and leaves the rotation
	/// unchanged.
	/// </summary>
	void setNameInfo (SpinePlugin sp, string _name) {
		GameObject nameObj = new GameObject ("name");
		Common.COM.SetLayer (nameObj.transform, "UI");
		UILabel nameLab = nameObj.AddComponent<UILabel> ();
		
		nameObj.transform.SetParent (sp.transform);
		nameObj.transform.localPosition = new Vector3 (0f, 1.9f, 0f);
		nameObj.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);

		nameLab.trueTypeFont = Common.Singleton<GameData>.Instance._font2;
		nameLab.fontSize = 22;
		nameLab.text = _name;
		nameLab.overflowMethod = UILabel.Overflow.ResizeFreely;
		nameLab.effectStyle = UILabel.Effect.Outline8;
		nameLab.effectColor = new Color32 (79, 79, 79, 255);
		nameLab.effectDistance = new Vector2 (2f, 2f);
		nameLab.color = new Color32 (255, 255, 0, 255);
	}

	/// <summary>
	/// Picks the background and text style by lock state. Locked uses mark2, a size 20 font and the
	/// text followed by the unlock suffix; unlocked uses mark1, size 22 and the plain text. Both
	/// prefix an NGUI colour tag. The label is changed only inside the sprite callback, so it keeps
	/// its old look until the load returns.
	/// </summary>
	void setBuildingInfo (bool isLock, Transform bg, Transform info, string text) {
		if (isLock) {
			Common.Singleton<resLoad>.Instance.loadResAsync ("BigBg/ui/shared/mark2", null, (Sprite sp, System.Object p) => {
				bg.GetComponent<SpriteRenderer> ().sprite = sp;
				info.localPosition = new Vector3 (-0.015f, 0.017f, -1f);
				info.GetComponent<UILabel> ().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
				info.GetComponent<UILabel> ().fontSize = 20;
				info.GetComponent<UILabel> ().effectColor = new Color32 (75, 29, 29, 255);
				// When locked, text holds the open level number, not a name.
				info.GetComponent<UILabel> ().text = "[FFFFFF]" + text + "级解锁";
			}
			);
		} else {
			Common.Singleton<resLoad>.Instance.loadResAsync ("BigBg/ui/shared/mark1", null, (Sprite sp, System.Object p) => {
				bg.GetComponent<SpriteRenderer> ().sprite = sp;
				info.localPosition = new Vector3 (-0.009f, 0.023f, -1f);
				info.GetComponent<UILabel> ().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
				info.GetComponent<UILabel> ().fontSize = 22;
				info.GetComponent<UILabel> ().effectColor = new Color32 (49, 37, 37, 255);
				info.GetComponent<UILabel> ().text = "[FFDD87]" + text;
			}
			);
		}
	}

	/// <summary>
	/// Starts the loads for the background, midground, clouds, trees and other scenery sprites,
	/// plus one scene prefab, each assigning to a fixed child path. cb runs right after the loads
	/// are started, without waiting for their callbacks, and it must not be null.
	/// </summary>
	public void setBg (System.Action cb) {
		Common.Singleton<resLoad>.Instance.loadResAsync ("BigBg/mainScreen/beijing", null, (Sprite sp, System.Object p) => {
			transform.Find ("MainScene_Layer3").GetComponent<SpriteRenderer> ().sprite = sp;
		});

		Common.Singleton<resLoad>.Instance.loadResAsync ("BigBg/mainScreen/zhongjing", null, (Sprite sp, System.Object p) => {
			transform.Find ("MainScene_Layer2").GetComponent<SpriteRenderer> ().sprite = sp;
		});

		Common.Singleton<resLoad>.Instance.loadResAsync ("BigBg/mainScreen/beijing_2", null, (Sprite sp, System.Object p) => {
			transform.Find ("MainScene_Layer2/bg2").GetComponent<SpriteRenderer> ().sprite = sp;
		});

		Common.Singleton<resLoad>.Instance.loadResAsync ("BigBg/mainScreen/yun_1", null, (Sprite sp, System.Object p) => {
			transform.Find ("MainScene_Layer1/yun_1").GetComponent<SpriteRenderer> ().sprite = sp;
		});

		Common.Singleton<resLoad>.Instance.loadResAsync ("BigBg/mainScreen/yun_2", null, (Sprite sp, System.Object p) => {
			transform.Find ("MainScene_Layer1/yun_2").GetComponent<SpriteRenderer> ().sprite = sp;
		});

		Common.Singleton<resLoad>.Instance.loadResAsync ("BigBg/mainScreen/yun_3", null, (Sprite sp, System.Object p) => {
			transform.Find ("MainScene_Layer1/yun_3").GetComponent<SpriteRenderer> ().sprite = sp;
		});
			
		// The scene prefab is instantiated under Layer1 at z -2.97 with unit scale.
		Common.Singleton<resLoad>.Instance.loadRes ("Prefab/spine/scene/CJ_qj", (Object p) => {
			GameObject obj = Instantiate (p) as GameObject;
			obj.transform.SetParent (transform.Find ("MainScene_Layer1"));
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3 (0, 0, -2.97f);
		});

		Common.Singleton<resLoad>.Instance.loadResAsync ("BigBg/mainScreen/shu", null, (Sprite sp, System.Object p) => {
			transform.Find ("MainScene_Layer1/shu_1").GetComponent<SpriteRenderer> ().sprite = sp;
		});

		Common.Singleton<resLoad>.Instance.loadResAsync ("BigBg/mainScreen/shu_5", null, (Sprite sp, System.Object p) => {
			transform.Find ("MainScene_Layer1/shu_2").GetComponent<SpriteRenderer> ().sprite = sp;
		});

		Common.Singleton<resLoad>.Instance.loadResAsync ("BigBg/mainScreen/JY", null, (Sprite sp, System.Object p) => {
			transform.Find ("MainScene_Layer1/JiaYuan").GetComponent<SpriteRenderer> ().sprite = sp;
		});

		Common.Singleton<resLoad>.Instance.loadResAsync ("BigBg/mainScreen/qiangjiao", null, (Sprite sp, System.Object p) => {
			transform.Find ("MainScene_Layer1/JiaYuan/qiang").GetComponent<SpriteRenderer> ().sprite = sp;
		});

		Common.Singleton<resLoad>.Instance.loadResAsync ("BigBg/mainScreen/XIAshan", null, (Sprite sp, System.Object p) => {
			transform.Find ("MainScene_Layer1/XiaShan").GetComponent<SpriteRenderer> ().sprite = sp;
		});

		Common.Singleton<resLoad>.Instance.loadResAsync ("BigBg/mainScreen/qiao_q", null, (Sprite sp, System.Object p) => {
			transform.Find ("MainScene_Layer1/qiao_q").GetComponent<SpriteRenderer> ().sprite = sp;
		});

		cb ();
	}

	/// <summary>
	/// Moves the role's parent to y -1.75, keeping x and z, and sets guidePosY. cb is optional
	/// here.
	/// </summary>
	public void initScenePos (System.Action cb) {
		selfRoleInfo.parent.transform.localPosition = new Vector3 (selfRoleInfo.parent.transform.localPosition.x, -1.75f, selfRoleInfo.parent.transform.localPosition.z);

		guidePosY = -21.6f;
		if (cb != null)
			cb ();
	}

	/// <summary>
	/// Creates three door objects from one prefab, each started inside the previous door's
	/// callback, and calls cb only after the third is set up. Each door picks its own animation
	/// pair and click target, and is greyed until its main-task condition is met.
	/// </summary>
	public void initDoor (System.Action cb) {
		Common.Singleton<resLoad>.Instance.loadResAsync ("Prefab/spine/ui/door", null, (SpinePlugin sp, object o) => {
			sp = Instantiate (sp) as SpinePlugin;
			// Stored so setDoorIsOpen can re-tint this door when task state changes.
			sp_fb = sp;
			sp.transform.parent = transform;
			sp.transform.localPosition = new Vector3 (12.8f, -1.74f, -1.74f);
			sp.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "map_1"));

			BtnGuideRegisterMgr.Instance.RegisterArrowTarget (sp.gameObject, "10002");

			re.RegisterUpEvent (sp.transform, sp, (object p) => {
				SpinePlugin p1 = p as SpinePlugin;
				p1.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null, "map_2", "map_1"));
				RoleMove (sp.transform.localPosition.x, () => {
					intoChapter ();
				});
			});

			// Attaches a sign sprite to the door's "xg_z" bone so it follows the animation, at
			// alpha 200 of 255.
			Common.Singleton<resLoad>.Instance.loadResAsync<Sprite> ("BigBg/ui/shared/csm_sj", null, (Sprite x, System.Object y) => {
				GameObject txt = new GameObject ("Name");
				txt.transform.SetParent (sp.getBone ("xg_z").transform);
				txt.AddComponent<SpriteRenderer> ().sprite = x;
				txt.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 200);
				txt.transform.localPosition = new Vector3 (0.68f, 0f, -0.1f);
			});

			// At a current main task id of 10001 or lower, this door is greyed, and intoChapter
			// refuses entry under the same condition.
			if(Common.Singleton<GameData>.Instance._roleInfo.taskMgr.GetCurMainTaskId () <= 10001)
				sp.setColor ((Color)new Color32 (120, 120, 120, 255));
			else {
				sp.setColor (new Color(1,1,1,1));
			}

			// Nested so sp_jy and sp_lwc are assigned in order and cb waits for every door.
			Common.Singleton<resLoad>.Instance.loadResAsync ("Prefab/spine/ui/door", null, (SpinePlugin sp3, object o3) => {
				sp3 = Instantiate (sp3) as SpinePlugin;
				sp_jy = sp3;
				sp3.transform.parent = transform;
				sp3.transform.localPosition = new Vector3 (-13f, -1.74f, -1.74f);
				sp3.transform.localScale = new Vector3 (1f, 1f, 1f);
				sp3.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "home_1"));

				BtnGuideRegisterMgr.Instance.RegisterArrowTarget (sp3.gameObject, "10007|10102|10032");

				re.RegisterUpEvent (sp3.transform, sp3, (object p3) => {
					SpinePlugin p = p3 as SpinePlugin;
					p.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null, "home_2", "home_1"));
					// This door uses MoveMgr.MoveToObj toward the door transform instead of
					// RoleMove on x, then enters the home scene with no task check.
					MoveMgr.MoveToObj (selfRoleInfo.self.transform, sp3.transform, selfRoleInfo.sp, () => {
						intoHomeScene ();
					});
				});

				Common.Singleton<resLoad>.Instance.loadResAsync<Sprite> ("BigBg/ui/shared/csm_jy", null, (Sprite x, System.Object y) => {
					GameObject txt = new GameObject ("Name");
					txt.transform.SetParent (sp3.getBone ("xg_z").transform);
					txt.AddComponent<SpriteRenderer> ().sprite = x;
					txt.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 200);
					txt.transform.localPosition = new Vector3 (0.68f, 0f, -0.1f);
				});

				if(Common.Singleton<GameData>.Instance._roleInfo.taskMgr.GetCurMainTaskId () <= 10001)
					sp3.setColor ((Color)new Color32 (120, 120, 120, 255));
				else {
					sp3.setColor (new Color(1,1,1,1));
				}
				// The third door is placed at 0.8 scale, higher up on the screen.
				Common.Singleton<resLoad>.Instance.loadResAsync ("Prefab/spine/ui/door", null, (SpinePlugin sp2, object o2) => {
					sp2 = Instantiate (sp2) as SpinePlugin;
					sp_lwc = sp2;
					sp2.transform.parent = transform;
					sp2.transform.localPosition = new Vector3 (11.72f, 0.84f, 0.84f);
					sp2.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
					sp2.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "city_1"));
					re.RegisterUpEvent (sp2.transform, sp2, (object p2) => {
						SpinePlugin p = p2 as SpinePlugin;
						p.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null, "city_2", "city_1"));
						MoveMgr.MoveToObj (selfRoleInfo.self.transform, sp2.transform, selfRoleInfo.sp, () => {
							intoLiwuCheneg ();
						});
					});

					Common.Singleton<resLoad>.Instance.loadResAsync<Sprite> ("BigBg/ui/shared/csm_lwc", null, (Sprite x, System.Object y) => {
						GameObject txt = new GameObject ("Name");
						txt.transform.SetParent (sp2.getBone ("xg_z").transform);
						txt.AddComponent<SpriteRenderer> ().sprite = x;
						txt.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 200);
						txt.transform.localPosition = new Vector3 (0.68f, 0f, -0.1f);
					});

					// Its threshold is strict: it stays grey below 10021, matching the guard in
					// intoLiwuCheneg.
					if(Common.Singleton<GameData>.Instance._roleInfo.taskMgr.GetCurMainTaskId () < 10021)
						sp2.setColor ((Color)new Color32 (120, 120, 120, 255));
					else {
						sp2.setColor (new Color(1,1,1,1));
					}

					// The only call to cb in initDoor, so a failed load at any level means cb is
					// never called.
					cb ();
				});
			});
		});
	}

	/// <summary>
	/// Loads the mark template, keeps it inactive and calls cb; setNPCMark needs missionMark set
	/// before it runs.
	/// </summary>
	public void initMissionMark (System.Action cb) {
		Common.Singleton<resLoad>.Instance.loadResAsync ("Prefab/spine/scene/missionMark", null, (SpinePlugin m, object _m) => {
			m = Instantiate (m) as SpinePlugin;
			missionMark = m.gameObject;
			m.transform.parent = transform;
			// The template stays hidden, so only clones shown by setNPCMark appear.
			m.gameObject.SetActive (false);

			cb ();
		}
		);
	}

	/// <summary>
	/// Asks the server to move to the highest configured open chapter and, on success, shows a
	/// black loading screen and changes to the chapter scene. It returns silently at a main task id
	/// of 10001 or lower.
	/// </summary>
	void intoChapter () {
		if(Common.Singleton<GameData>.Instance._roleInfo.taskMgr.GetCurMainTaskId () <= 10001)
			return;
		MAPID mapInfo = new MAPID ();

		byte openChapter = Common.Singleton<GameData>.Instance._roleInfo.openChapter;
		// Steps down until a chapter config exists. Example: openChapter 9 with no config for 9 or
		// 8 stops at 7, which the next check turns into 6; if none exist it stops at 0.
		while (openChapter > 0 && (null == Common.Singleton<GameData>.Instance._ldb.getChapterConfigInfo (openChapter)))
			--openChapter;

		// Chapter 7 itself is never used as the target and is replaced by 6.
		if (7 == openChapter) {
			--openChapter;
		}

		mapInfo.chapter = openChapter;
		mapInfo.flag = 1;

		// The response handler's result gates the scene change, so a failed move leaves the player
		// in this scene.
		sendPack.moveTo (mapInfo.mapId,true,true, (uint s, ParsePack p, deal_recv d) => {
			if (!d.fn_0x35_0x01 (p, s))
				return;

			Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK,
				 () => {
					Common.DDOLSingleton<changeScreen>.Instance.change<cg_chapterScene> ("chapterScene");
				}
			);
		});
	}

	/// <summary>
	/// Shows a message box and stops below main task 10021; otherwise it moves to chapter 102 and
	/// changes scene like intoChapter.
	/// </summary>
	void intoLiwuCheneg () {
		if (Common.Singleton<GameData>.Instance._roleInfo.taskMgr.GetCurMainTaskId () < 10021) {
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox ("暂时还有其他事情没完成，不能前往");
			return;
		}
		MAPID mapInfo = new MAPID ();

		mapInfo.chapter = 102; 
		// The unchecked double cast stores -10 as the byte 246.
		mapInfo.gate = unchecked ((byte)(sbyte)(-10));

		sendPack.moveTo (mapInfo.mapId,true,true, (uint s, ParsePack p, deal_recv d) => {
			if (!d.fn_0x35_0x01 (p, s))
				return;

			Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK,
				 () => {
					Common.DDOLSingleton<changeScreen>.Instance.change<cg_lwcScene> ("lwcScene");
				}
			);
		});
	}

	/// <summary>
	/// Same as intoLiwuCheneg for chapter 103 and the home scene, but with no task gate.
	/// </summary>
	void intoHomeScene () {
		MAPID mapInfo = new MAPID ();

		mapInfo.chapter = 103; 
		mapInfo.gate = unchecked ((byte)(sbyte)(-10));

		sendPack.moveTo (mapInfo.mapId,true,true, (uint s, ParsePack p, deal_recv d) => {
			if (!d.fn_0x35_0x01 (p, s))
				return;

			Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK,
				 () => {
					Common.DDOLSingleton<changeScreen>.Instance.change<cg_homeScene> ("homeScene");
				}
			);
		});
	}

	/// <summary>
	/// Opens the rank panel and gives it the player's own info and a callback for switching tabs.
	/// </summary>
	void initRankList () {
		Common.Singleton<uiMgr>.Instance.showUi<UI_Rank_Panel> (uiDefine.UI_TYPE.UI_RANK_PANEL, (_baseUi ui) => {
			UI_Rank_Panel.Rank_DATA _data = new UI_Rank_Panel.Rank_DATA ();
			_data.selfInfo = Common.Singleton<GameData>.Instance._roleInfo.createPinfo ();
			// For each rank type the cached dictionary is sent to listeners through the
			// gd_rankInfo command when it is non-empty; otherwise the server is asked, so an empty
			// cache always leads to a request.
			_data.cb_rankType = (dataDefine.RANK_TYPE type) => {
				switch (type) {
				case dataDefine.RANK_TYPE.RANK_FIGHTVAL:
					if (Common.Singleton<GameData>.Instance._dFightValRank.Count > 0) {
						rankInfo _info = new rankInfo ();
						_info.dicPlayerVal = Common.Singleton<GameData>.Instance._dFightValRank;
						_info.rType = dataDefine.RANK_TYPE.RANK_FIGHTVAL;
						Common.Singleton<cmdAssign>.Instance.sendCmd (cmdAssign.CMD.gd_rankInfo, _info);
					} else {
						sendPack.GetRankInfo (dataDefine.RANK_TYPE.RANK_FIGHTVAL, true);
					}
					break;
				case dataDefine.RANK_TYPE.RANK_LV:
					if (Common.Singleton<GameData>.Instance._dLevelRank.Count > 0) {
						rankInfo _info = new rankInfo ();
						_info.dicPlayerVal = Common.Singleton<GameData>.Instance._dLevelRank;
						_info.rType = dataDefine.RANK_TYPE.RANK_LV;
						Common.Singleton<cmdAssign>.Instance.sendCmd (cmdAssign.CMD.gd_rankInfo, _info);
					} else {
						sendPack.GetRankInfo (dataDefine.RANK_TYPE.RANK_LV, true);
					}
					break;
				case dataDefine.RANK_TYPE.RANK_PVP:
					if (Common.Singleton<GameData>.Instance._dSportRank.Count > 0) {
						rankInfo _info = new rankInfo ();
						_info.dicPlayerVal = Common.Singleton<GameData>.Instance._dSportRank;
						_info.rType = dataDefine.RANK_TYPE.RANK_PVP;
						Common.Singleton<cmdAssign>.Instance.sendCmd (cmdAssign.CMD.gd_rankInfo, _info);
					} else {
						sendPack.GetRankInfo (dataDefine.RANK_TYPE.RANK_PVP, true);
					}
					break;
				}
			};

			// initData runs inside the showUi callback, so the data is bound only once the panel
			// instance exists.
			ui.initData (_data);
		});
	}

	/// <summary>
	/// Unlocks each building whose open level equals the new role level: it restores the tint,
	/// re-enables the collider and switches the label to the unlocked style with the job name.
	/// Because the check is equality, only the level that exactly matches triggers the unlock.
	/// </summary>
	void cbRoleLvUp (object[] param) {
		string jobName;
		int roleLv = Common.Singleton<GameData>.Instance._roleInfo.lv;
		int player_20604 = Common.Singleton<GameData>.Instance._ldb.getConfigInfo ().dOpenLv [20604.ToString ()];
		int player_20602 = Common.Singleton<GameData>.Instance._ldb.getConfigInfo ().dOpenLv [20602.ToString ()];
		int player_20605 = Common.Singleton<GameData>.Instance._ldb.getConfigInfo ().dOpenLv [20605.ToString ()];
		int player_20601 = Common.Singleton<GameData>.Instance._ldb.getConfigInfo ().dOpenLv [20601.ToString ()];
		int player_20603 = Common.Singleton<GameData>.Instance._ldb.getConfigInfo ().dOpenLv [20603.ToString ()];

		if (roleLv == player_20604) {
			jobName = Common.Singleton<GameData>.Instance._ldb.getJobInfo (20604).name;
			// Instantiate names clones "<prefab>(Clone)", so this finds the building created in
			// LoadModel; Find returns null if it has not loaded yet.
			transform.Find ("MainScene_Layer1/20604(Clone)").GetComponent<SpinePlugin> ().setColor ((Color)new Color (1, 1, 1, 1));
			transform.Find ("MainScene_Layer1/20604(Clone)").GetComponent<BoxCollider> ().enabled = true;
			setBuildingInfo (false, transform.Find ("MainScene_Layer1/Menu_Arena/Name"), transform.Find ("MainScene_Layer1/Menu_Arena/Name/Lab"), jobName);
		}

		if (roleLv == player_20602) {
			jobName = Common.Singleton<GameData>.Instance._ldb.getJobInfo (20602).name;
			transform.Find ("MainScene_Layer1/20602(Clone)").GetComponent<SpinePlugin> ().setColor ((Color)new Color (1, 1, 1, 1));
			transform.Find ("MainScene_Layer1/20602(Clone)").GetComponent<BoxCollider> ().enabled = true;
			setBuildingInfo (false, transform.Find ("MainScene_Layer1/Menu_RankingList/Name"), transform.Find ("MainScene_Layer1/Menu_RankingList/Name/Lab"), jobName);
		}

		if (roleLv == player_20605) {
			jobName = Common.Singleton<GameData>.Instance._ldb.getJobInfo (20605).name;
			transform.Find ("MainScene_Layer1/20605(Clone)").GetComponent<SpinePlugin> ().setColor ((Color)new Color (1, 1, 1, 1));
			transform.Find ("MainScene_Layer1/20605(Clone)").GetComponent<BoxCollider> ().enabled = true;
			setBuildingInfo (false, transform.Find ("MainScene_Layer1/Menu_Pagoda/Name"), transform.Find ("MainScene_Layer1/Menu_Pagoda/Name/Lab"), jobName);
		}

		if (roleLv == player_20601) {
			jobName = Common.Singleton<GameData>.Instance._ldb.getJobInfo (20601).name;
			transform.Find ("MainScene_Layer1/20601(Clone)").GetComponent<SpinePlugin> ().setColor ((Color)new Color (1, 1, 1, 1));
			transform.Find ("MainScene_Layer1/20601(Clone)").GetComponent<BoxCollider> ().enabled = true;
			setBuildingInfo (false, transform.Find ("MainScene_Layer1/Menu_Guild/Name"), transform.Find ("MainScene_Layer1/Menu_Guild/Name/Lab"), jobName);
		}

		if (roleLv == player_20603) {
			jobName = Common.Singleton<GameData>.Instance._ldb.getJobInfo (20603).name;
			transform.Find ("MainScene_Layer1/20603(Clone)").GetComponent<SpinePlugin> ().setColor ((Color)new Color (1, 1, 1, 1));
			transform.Find ("MainScene_Layer1/20603(Clone)").GetComponent<BoxCollider> ().enabled = true;
			setBuildingInfo (false, transform.Find ("MainScene_Layer1/Menu_Trials/Name"), transform.Find ("MainScene_Layer1/Menu_Trials/Name/Lab"), jobName);
		}
	}

	/// <summary>
	/// Re-applies the door tint rules from initDoor to the stored door references, which must all
	/// be set.
	/// </summary>
	void setDoorIsOpen () {
		if(Common.Singleton<GameData>.Instance._roleInfo.taskMgr.GetCurMainTaskId () <= 10001) {
			sp_fb.setColor ((Color)new Color32 (120, 120, 120, 255));
			sp_jy.setColor ((Color)new Color32 (120, 120, 120, 255));
		}
		else {
			sp_fb.setColor (new Color(1,1,1,1));
			sp_jy.setColor (new Color(1,1,1,1));
		}

		if(Common.Singleton<GameData>.Instance._roleInfo.taskMgr.GetCurMainTaskId () < 10021)
			sp_lwc.setColor ((Color)new Color32 (120, 120, 120, 255));
		else {
			sp_lwc.setColor (new Color(1,1,1,1));
		}
	}

	/// <summary>
	/// Asks the task manager which tasks match args. With no matches, or none of them satisfied by
	/// CheckFinishOthers, any existing mark is hidden. If any is satisfied, a mark is cloned from
	/// missionMark under NPC at (0, 2.7, -2.7) the first time, and re-activated afterwards.
	/// </summary>
	void setNPCMark (Task.TaskEventArgs args, ref GameObject Mark, GameObject NPC) {
		List<ushort> _taskList = new List<ushort> ();
		// The empty list created above is replaced by the returned list, and a null return would
		// throw on Count.
		_taskList = Common.Singleton<GameData>.Instance._roleInfo.taskMgr.CheckIsTask (args);

		if (_taskList.Count == 0) {
			if (Mark != null)
				Mark.gameObject.SetActive (false);
		} else {
			List<bool> isMark = new List<bool> ();
			for (int idx = 0; idx < _taskList.Count; ++idx) {
				bool _isFinish = Common.Singleton<GameData>.Instance._roleInfo.taskMgr.CheckFinishOthers (_taskList [idx], args.typeId);
				isMark.Add (_isFinish);
			}
			
			// One satisfied task is enough to show the mark.
			if (isMark.Contains (true)) {
				// Mark is passed by ref, so a new clone is written back to the caller's field and
				// reused next time.
				if (Mark == null) {
					Mark = Instantiate (missionMark);
					Mark.transform.parent = NPC.transform;
					Mark.transform.localPosition = new Vector3 (0f, 2.7f, -2.7f);
					Mark.SetActive (true);
				} else {
					Mark.SetActive (true);
				}
			} else {
				if (Mark != null)
					Mark.gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Refreshes both NPC marks once, then calls cb synchronously.
	/// </summary>
	public void getNPCMission (System.Action cb) {
		setNPCMark (te_20501, ref mark_20501, npc_20501);
		setNPCMark (te_20502, ref mark_20502, npc_20502);

		cb ();
	}

	/// <summary>
	/// Task-get handler: refreshes both marks and the door tints.
	/// </summary>
	void setNPCMark (object sender, Task.TaskGetArgs e) {
		setNPCMark (te_20501, ref mark_20501, npc_20501);
		setNPCMark (te_20502, ref mark_20502, npc_20502);

		setDoorIsOpen ();
	}

	/// <summary>
	/// Task-update handler, with the same refresh as the get handler.
	/// </summary>
	void setNPCMark (object sender, Task.TaskUpdateEventArgs e) {
		setNPCMark (te_20501, ref mark_20501, npc_20501);
		setNPCMark (te_20502, ref mark_20502, npc_20502);

		setDoorIsOpen ();
	}

	void setNPCMark (object sender, Task.TaskFinishArgs e) {
		// Finishing task 10235 switches to the dreamLand scene behind a black loading screen and
		// skips the mark and door refresh.
		if(e.taskID == 10235){
			Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK,
				 () => {
					Common.DDOLSingleton<changeScreen>.Instance.change<cg_dreamLand> ("dreamLand");
				}
			);	
			return;
		}

		setNPCMark (te_20501, ref mark_20501, npc_20501);
		setNPCMark (te_20502, ref mark_20502, npc_20502);

		setDoorIsOpen ();
	}

	/// <summary>
	/// Subscribed to cancelEvent in Init; its body is empty, so a cancelled task triggers no mark
	/// or door refresh here.
	/// </summary>
	void cancelTask (object sender, Task.TaskFinishArgs e) {
	}
}
