/*
 * Base for every scene behaviour that shows the player's own role. On Awake it adds a ray-event
 * manager and a team manager, registers server-command handlers and a task event, and queries the
 * quiz activity time. OnDestroy tears those registrations down. CreateSelfRole builds the role
 * model and its quiz bubble. It then calls the subclass's SetSelfRole, and later equip, strengthen
 * and costume commands re-skin that model in place. Pausing or quitting the app schedules local
 * notifications, and resuming or regaining focus cancels them. Team, login, level-up and
 * join-fight events raise message boxes or panels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;
using Task;

/// <summary>
/// Subclasses supply CbTeamMove and SetSelfRole, and may extend Init and Destroy if they call the
/// base versions so the registrations stay paired.
/// </summary>
public abstract class baseScene : MonoBehaviour{
	/// <summary>
	/// Filled in Init. Destroy clears its events and sets it to null, so code running after Destroy
	/// must not use it.
	/// </summary>
	public RayEventMgr re;
	protected teamMgr tm;
	/// <summary>
	/// Set only inside the createRole callback. Equip changes replace it with an empty instance and
	/// then rebuild it.
	/// </summary>
	public createObject.OBJECT_INFO selfRoleInfo;
	/// <summary>
	/// The bubble object created by setBubble over the role. ShowQuestion's reset callback needs it
	/// to be set.
	/// </summary>
	public GameObject question;

	/// <summary>
	/// Checked by ShowQuestion and reset to false when a quiz finishes.
	/// </summary>
	private bool isClick = false;

	void Awake()
	{
		Init ();
	}

	void OnDestroy()
	{
		AudioFactory.Instance.DestroyAudioSource ();
		Destroy ();
	}

	/// <summary>
	/// Going to the background schedules the reminders, and coming back cancels every pending local
	/// notification.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		if(pauseStatus){
			Notify ();
		}else{
			LocalNotify.Cancel ();
		}
	}

	void OnApplicationFocus(bool hasFocus){
		// Runs on every focus change, both gaining and losing focus.
		sendPack.keepConnect (null);
		if(hasFocus){
			LocalNotify.Cancel ();
		}
	}

	void OnApplicationQuit()
	{
		Notify ();
	}

	/// <summary>
	/// Schedules three independent reminders. Each one decides for itself whether and when to fire.
	/// </summary>
	void Notify(){
		StrenghNotify ();
		HatchEgg ();
		RemindExploreNotify ();
	}

	//体力推送
	void StrenghNotify(){
		int strenth = GameData.Instance._roleInfo.strength;
		int maxStrengthenth = GameData.Instance.getSelfMaxFatigue ();
		int time = 0;
		// When strength is already at or above the cap, a fixed delay of 30*60 is used instead of
		// the refill time.
		if (strenth >= maxStrengthenth) {
			time = 30 * 60;
		}else{
			// Delay is the missing points times the per-point refill time, e.g. max 100, strength
			// 40, fatigueUpdataTime 60 gives 60*60 = 3600.
			time = (maxStrengthenth - strenth) * GameData.Instance._ldb.getConfigInfo ().fatigueUpdataTime;
		}
		LocalNotify.Onece ("体力满了", "你的体力满了快去玩去",time);
	}
	//宠物召唤推送
	void HatchEgg(){
		long hatchTime = GameData.Instance._roleInfo.eggMakeEndTime;
		// An end time of 0 means no egg is hatching, so no notification is scheduled.
		if (hatchTime == 0 )return;
		long currTime = (long)COM.getTimeStamp ();
		// Delay is the end timestamp minus now, e.g. end 1000 and now 400 give 600.
		int interVal = (int)(hatchTime - currTime);
		LocalNotify.Onece ("宠物孵化", "宠物孵化成功了", interVal);
	}
	//生活挂级推送
	void RemindExploreNotify(){
		structDefine.leaveWork work = GameData.Instance._roleInfo.work;
		// Reminds after 600 only when work is neither exploring nor full.
		if (!work.isExploreing && !work.timeIsFull) {
			int interval = 600;
			LocalNotify.Onece ("生活挂机", "亲别忘记生活挂机哦", interval);
		}
	}

	#region virtual function
	protected virtual void Init()
	{
		// Both components must exist before CbJoinGate and regObjectMove below, which use tm and
		// the registrations.
		re = transform.gameObject.AddComponent<RayEventMgr> ();
		tm = transform.gameObject.AddComponent<teamMgr> ();
		CbJoinGate ();
		tm.regObjectMove (CbTeamMove);

		// Each registration here has a matching UnRegister in Destroy. Adding one means adding its
		// removal too.
		Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_itemSlotChange, CbEquipState);
		Common.Singleton<cmdAssign>.Instance.Register (cmdAssign.CMD.fc_weaponStrengthen, CbWeaponStrengthen);
		Common.Singleton<cmdAssign>.Instance.Register (cmdAssign.CMD.nf_teamJoin, CbLeaveTeam);
		Common.Singleton<cmdAssign>.Instance.Register (cmdAssign.CMD.nf_onAndOffLine, CbOnAndOffLine);
		Common.Singleton<cmdAssign>.Instance.Register (cmdAssign.CMD.fc_roleLvup, cbRoleLvUp);
		Common.Singleton<cmdAssign>.Instance.Register (cmdAssign.CMD.fc_xifuQihun, cbQiHunInfo);
		GameData.Instance._roleInfo.taskMgr.prepareFinishEvent += setGiveWeapon;
		// Shows the first-login panel, then reads the quiz activity window into Common.comStart.
		firstLogin ();
		GetQuestionInfo ();
	}

	protected virtual void Destroy()
	{
		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.nf_itemSlotChange, CbEquipState);
		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.fc_weaponStrengthen, CbWeaponStrengthen);
		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.nf_teamJoin, CbLeaveTeam);
		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.nf_onAndOffLine, CbOnAndOffLine);

		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.fc_roleLvup, cbRoleLvUp);
		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.fc_xifuQihun, cbQiHunInfo);
		// Also removes the JoinGateFight listener that CbJoinGate added in Init.
		JoinGateFight.Instance.clearListen();

		re.ClearDownEvent ();
		re.ClearUpEvent ();
		re = null;
		GameData.Instance._roleInfo.taskMgr.prepareFinishEvent -= setGiveWeapon;
	}
	#endregion
	protected abstract void CbTeamMove (createObject.OBJECT_INFO info, structDefine.MAPID mapId, System.Action cb);
	protected abstract void SetSelfRole ();

	public void CreateSelfRole(bool InScene,System.Action cb){
		// The model comes from the job, and the TOU slot's item typeId, or 0 if empty, is passed
		// to createRole as its second argument.
		ushort modelId = GameData.Instance.JobToTypeId (GameData.Instance._roleInfo.job);
		createObject co = new createObject ();

		ushort weaponId = 0;
		if((GameData.Instance._roleInfo.dItem.ContainsKey((ushort)(byte)structDefine.ITEM_SLOT.TOU)) && (GameData.Instance._roleInfo.dItem[(ushort)(byte)structDefine.ITEM_SLOT.TOU]!=null))
			weaponId = GameData.Instance._roleInfo.dItem[(ushort)(byte)structDefine.ITEM_SLOT.TOU].itemCount.typeId;

		// Everything below runs in createRole's callback, so selfRoleInfo is only valid once it
		// fires. cb is invoked last.
		co.createRole (modelId, weaponId,GameData.Instance._roleInfo.playerid, (x) => {
			selfRoleInfo = x;
			// InScene picks scene placement over UI placement. Callers pass chapter > 100 or
			// false.
			if(InScene){
				COM.InitSceneModel (selfRoleInfo.parent, transform);
			}else{
				COM.InitUiModel (selfRoleInfo.parent, transform);
			}
			structDefine.itemInfo item =  GameData.Instance._roleInfo.getItemBySlot((ushort)structDefine.ITEM_SLOT.WEAPON);
			structDefine.equipInfo weapon = null;
			if(item!= null && item.isEquip){
				weapon = (structDefine.equipInfo)item;
			}
			// With no equipped weapon the skin falls back to "0". Otherwise the weapon's typeId is
			// the skin name and its light level is the effect.
			if(weapon == null){
				selfRoleInfo.sp.SetSkin("0");
			}else{
				selfRoleInfo.sp.SetSkin(weapon.itemCount.typeId.ToString());
				byte l = (byte)weapon.getWeaponLight();
				selfRoleInfo.sp.setWeaponEffect(l);
			}

			co.setObjectName(selfRoleInfo,GameData.Instance._roleInfo.name);
            //增加问题
            co.setBubble(selfRoleInfo , (go) =>
            {
                question = go;

                // Releasing a press on the bubble opens the quiz through ShowQuestion.
                re.RegisterUpEvent(question.transform, null, p =>
                {
                    ShowQuestion(null);
                });

                // With no cooldown the label and timer are cleared and the mask emptied.
                if (Common.comStart.resend_time == 0)
                {
                    question.transform.Find("Lab").GetComponent<UILabel>().text = "";
                    question.transform.Find("Time").GetComponent<UITexture>().alpha = 0f;
                    question.transform.Find("Mask").GetComponent<UITexture>().fillAmount = 0f;

                }
                else
                {
                    // Mask fill is the remaining cooldown over the configured interval, e.g.
                    // resend_time 10 and questionSpace 20 give 0.5.
                    question.transform.Find("Mask").GetComponent<UITexture>().fillAmount = Common.comStart.resend_time * (1.0f / GameData.Instance._ldb.getConfigInfo().questionSpace);
                }
            });

			SetSelfRole();
			cb();
		});
	}


	#region 在线 离线
	private void CbOnAndOffLine(object[] parem){
		// Ignored when the player is not in a team (teamId 0). Otherwise it announces the online
		// or offline change for a team member other than the player.
		if (GameData.Instance._roleInfo.teamInfo.teamId != 0) {
			bool isOnLine = (bool)parem [0];
			uint playerId = (uint)parem [1];
			List<structDefine.teamInfo.pInfo> lsInfo = GameData.Instance._roleInfo.teamInfo.lsPlayerInfo;
			for (int i = 0; i < lsInfo.Count; i++) {
				if (lsInfo [i].objId == playerId && GameData.Instance._roleInfo.playerid != playerId) {
					if (isOnLine) {
						UI_MsgBox.Instance.NewBox ("玩家[FF0000FF]" + GameData.Instance._dPlayerInfo [playerId].name + "[-]上线了");	
					} else {
						UI_MsgBox.Instance.NewBox ("玩家[FF0000FF]" + GameData.Instance._dPlayerInfo [playerId].name + "[-]下线了");
					}
				}
			}
		}
	}

	private void CbLeaveTeam(object[] parem){
		// parem[0] true means a player joined and false means a player left. parem[1] is the
		// player id. The name is shown only if that player is known locally.
		bool addOrExit = (bool)parem [0];
		uint playerId = ((uint)parem [1]);
		if (addOrExit) {
			if (GameData.Instance._dPlayerInfo.ContainsKey (playerId)) {
				UI_MsgBox.Instance.NewBox ("玩家[FF0000FF]" + GameData.Instance._dPlayerInfo [playerId].name + "[-]加入队伍");
			}
		} else {
			if (GameData.Instance._dPlayerInfo.ContainsKey (playerId)) {
				UI_MsgBox.Instance.NewBox ("玩家[FF0000FF]" + GameData.Instance._dPlayerInfo [playerId].name + "[-]离开队伍");
			}
		}
		// When the player themselves left while in chapterScene on a map with flag 2, they are
		// moved to chapter 102 and the lwcScene is loaded.
		if(!addOrExit && playerId == GameData.Instance._roleInfo.playerid){
			if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "chapterScene" && GameData.Instance._roleInfo.mapId.flag == 2){
				structDefine.MAPID map = new structDefine.MAPID ();
				map.chapter = 102;
				sendPack.moveTo (map.mapId, true, true, delegate(uint seq, ParsePack pp, deal_recv response) {
					// If the server rejects the move, the scene is not changed.
					if(!response.fn_0x35_0x01(pp, seq))return;
					LoadingMgr.Instance.Show(ShowLoadingType.BLACK, delegate() {
						changeScreen.Instance.change<cg_lwcScene>("lwcScene", null);
					});
				});
			}
		}
	}
	#endregion

	#region 装备状态
	/// <summary>
	/// param[0] is the old slot and param[1] the new slot. Nothing happens unless the new slot
	/// holds an item, and moves where both slots are 20 or higher are ignored.
	/// </summary>
	private void CbEquipState(object[] param){
		
		ushort oldSlot = (ushort)param [0];
		ushort newSlot = (ushort)param [1];
		if (GameData.Instance._roleInfo.dItem.ContainsKey (newSlot)) {
			if (newSlot >= 20 && oldSlot >= 20) {
				return;				
			}

			// Re-applies skin and weapon effect from slot 1, in the same way as CreateSelfRole.
			System.Action setWeapon = delegate () {
				structDefine.itemInfo item = GameData.Instance._roleInfo.getItemBySlot (1);
				structDefine.equipInfo weapon = null;
				if (item != null && item.isEquip) {
					weapon = (structDefine.equipInfo)item;
				}
				if (weapon == null) {
					selfRoleInfo.sp.SetSkin ("0");
					selfRoleInfo.sp.setWeaponEffect (0);
				} else {
					selfRoleInfo.sp.SetSkin (weapon.itemCount.typeId.ToString());
					byte l = (byte)weapon.getWeaponLight ();
					selfRoleInfo.sp.setWeaponEffect (l);
				}
			};

			// A change in the TOU slot destroys the model and the camera follow component, then
			// rebuilds the role with setWeapon as completion.
			if (newSlot == (int)structDefine.ITEM_SLOT.TOU) {
				GameObject.Destroy (selfRoleInfo.parent.gameObject);
				cameraFollow cf = Camera.main.transform.GetComponent<cameraFollow> ();
				if (cf != null) {
					GameObject.Destroy (cf);
				}
				selfRoleInfo = new createObject.OBJECT_INFO ();
				CreateSelfRole (GameData.Instance._roleInfo.mapId.chapter > 100 , setWeapon);
			}
			if (oldSlot == (int)structDefine.ITEM_SLOT.TOU) {
				GameObject.Destroy (selfRoleInfo.parent.gameObject);
				cameraFollow cf = Camera.main.transform.GetComponent<cameraFollow> ();
				if (cf != null) {
					GameObject.Destroy (cf);
				}
				selfRoleInfo = new createObject.OBJECT_INFO ();
				CreateSelfRole (GameData.Instance._roleInfo.mapId.chapter > 100 , setWeapon);
			}
			// Changes touching slot 1 but not TOU only re-skin the existing model.
			if ((oldSlot == 1 || newSlot == 1) && newSlot != (int)structDefine.ITEM_SLOT.TOU && oldSlot != (int)structDefine.ITEM_SLOT.TOU) {
				setWeapon ();
			}
		} 

	}
	#endregion

	#region 强化
	/// <summary>
	/// The strengthen command's parameters are not read. The weapon is re-read from the slot and
	/// the skin and effect are reapplied.
	/// </summary>
	private void CbWeaponStrengthen(object[] param){
		
		structDefine.itemInfo item =  GameData.Instance._roleInfo.getItemBySlot((ushort)structDefine.ITEM_SLOT.WEAPON);
		structDefine.equipInfo weapon = null;
		if(item!= null && item.isEquip){
			weapon = (structDefine.equipInfo)item;
		}
		if(weapon == null){
			selfRoleInfo.sp.SetSkin("0");
			selfRoleInfo.sp.setWeaponEffect(0);
		}else{
			selfRoleInfo.sp.SetSkin(weapon.itemCount.typeId.ToString());
			byte l = (byte)weapon.getWeaponLight();
			selfRoleInfo.sp.setWeaponEffect(l);
		}
	}
	#endregion

	#region rolelvup
	private void cbRoleLvUp(object[] param){
		int currLv = GameData.Instance._roleInfo.lv;
		// Unlock levels are looked up by fixed string keys in dOpenLv.
		int jjc = GameData.Instance._ldb.getConfigInfo().dOpenLv["20604"];
		int fuben = GameData.Instance._ldb.getConfigInfo().dOpenLv["20602"];
		int zyt = GameData.Instance._ldb.getConfigInfo().dOpenLv["20605"];
		int zhangong = GameData.Instance._ldb.getConfigInfo().dOpenLv["20601"];
		int sl = GameData.Instance._ldb.getConfigInfo().dOpenLv["20603"];
		PlayRoleLevelUpAnim ();

		// A panel appears only when the new level equals an unlock level exactly, so each feature
		// is announced once on reaching it.
		if (currLv == jjc) {
			uiMgr.Instance.showUi<UI_Deblocking_Panel> (uiDefine.UI_TYPE.UI_DEBLOCKINGPANEL, delegate(_baseUi ui) {
				UI_Deblocking_Panel.DeblockType deblockingType = new UI_Deblocking_Panel.DeblockType();
				deblockingType.type = UI_Deblocking_Panel.deblockType.jjc;
				ui.initData(deblockingType);
			});
		}
		if(currLv == zyt){
			uiMgr.Instance.showUi<UI_Deblocking_Panel> (uiDefine.UI_TYPE.UI_DEBLOCKINGPANEL, delegate(_baseUi ui) {
				UI_Deblocking_Panel.DeblockType deblockingType = new UI_Deblocking_Panel.DeblockType();
				deblockingType.type = UI_Deblocking_Panel.deblockType.zyt;
				ui.initData(deblockingType);
			});
		}
		if(currLv == sl){
			uiMgr.Instance.showUi<UI_Deblocking_Panel> (uiDefine.UI_TYPE.UI_DEBLOCKINGPANEL, delegate(_baseUi ui) {
				UI_Deblocking_Panel.DeblockType deblockingType = new UI_Deblocking_Panel.DeblockType();
				deblockingType.type = UI_Deblocking_Panel.deblockType.sl;
				ui.initData(deblockingType);
			});
		}
	}

	private void PlayRoleLevelUpAnim(){
		// The loaded animation is placed at the role, played once and destroyed when "anim_1"
		// reports back. The level-up effect is played alongside.
		resLoad.Instance.loadRes ("Prefab/spine/ui/roleLvup", (UnityEngine.Object obj) =>{
			GameObject animObj = UnityEngine.Object.Instantiate(obj) as GameObject;
			animObj.transform.position = selfRoleInfo.parent.transform.position;
			SpinePlugin sp = animObj.GetComponent<SpinePlugin>();
			sp.SetSortOrder(1);
			sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate(string name) {
				if(name == "anim_1"){
					GameObject.Destroy(sp.gameObject);
				}
			}, "anim_1"));
		});
		PlayEffect.Play (EFFECT_TYPE.LEVELUP);
	}
	#endregion

	#region 戏服 器魂
	private void cbQiHunInfo(object[] param){
		bool isOpen = (bool)param[0];
		// Only opening resets the skin to "0" and the effect to 0. A false parameter leaves the
		// model unchanged.
		if (isOpen) {
			selfRoleInfo.sp.SetSkin ("0");
			selfRoleInfo.sp.setWeaponEffect (0);
		}
	}
	#endregion

	#region 加入战斗
	private void CbJoinGate(){
		// Each gate offer asks for confirmation. The box closes only if CheckStrength passes, and
		// then the join request is sent.
		JoinGateFight.Instance.listen (gate => {
			UI_MsgBox.Instance.NewBox ("是否加入房间?", delegate(UI_MsgBox x) {
				if(GameData.Instance._roleInfo.CheckStrength(gate)){
					x.Close();
					sendPack.JoinGateFight (true, delegate(uint seq, ParsePack pp, deal_recv response) {
						// A successful reply opens the team wait view. A failed reply reports that
						// the fight has already started.
						if(response.fn_0x35_0x31(pp, seq)){
							uiMainControl.Instance.showTeamWait();
						}else{
							UI_MsgBox.Instance.NewBox("对战已经开始，无法加入");
						}
					});
				}else{
					UI_MsgBox.Instance.NewBox(dataDefine.ERROR.FIGHT_JOINGATE_CHARPTER);
				}
			}, delegate(UI_MsgBox x) {
				x.Close();
			});
		});
	}
	#endregion

	#region give weapon
	private void setGiveWeapon(object sender,Task.TaskFinishArgs e){
		// Opens the give-weapon panel for the finishing task. Its ok callback forwards the chosen
		// type, count and slots to RequestFinishTask for that task.
		uiMgr.Instance.showUi<UI_GiveWeapon_Panel> (uiDefine.UI_TYPE.UI_GIVEWEAPON, delegate(_baseUi _give) {
			UI_GiveWeapon_Panel.GIVEWEAPON_DATA give_data = new UI_GiveWeapon_Panel.GIVEWEAPON_DATA ();
			give_data.taskId = e.taskID;
			give_data.close = delegate() {
				uiMgr.Instance.closeUi (uiDefine.UI_TYPE.UI_GIVEWEAPON);
			};
			give_data.ok = delegate(TaskType type, byte typeCount, List<ushort> lsSlot) {
				GameData.Instance._roleInfo.taskMgr.RequestFinishTask (e.taskID, type, typeCount, lsSlot);
			};
			_give.initData (give_data);
		});
	}
	#endregion

	/// <summary>
	/// 第一次登陆的情况
	/// </summary>
	private void firstLogin(){
		if (GameData.Instance.isFirstLogin) {
			// The flag is cleared before the guide check, so the panel is skipped for good if a
			// guide task is active at first login.
			GameData.Instance.isFirstLogin = false;
			//引导过程中不打开新年活动
			if(GuideMgr.Instance.DoingTaskId > 0){
				return;
			}
			// The panel is parented to the first UIRoot and reset to zero position and unit scale.
			resLoad.Instance.loadRes("Prefab/ui/NewYear/UI_NewYear_Panel",delegate(UnityEngine.Object x) {
				GameObject go = UnityEngine.Object.Instantiate(x) as GameObject;
				go.transform.SetParent(UIRoot.list[0].transform);
				go.transform.localPosition =  Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.SetActive(true);
			});
		}
	}

	/// <summary>
	/// The go and objs parameters are not used. Calls while a cooldown is running do nothing.
	/// </summary>
	public void ShowQuestion(GameObject go, params object[] objs)
    {
        //时间没到不必弹出问卷
        if (Common.comStart.resend_time > 0)
        {
            return;
        }  

            // Runs when the quiz panel ends: it starts a 20 cooldown, fills the mask and sets
            // questionEnd.
            System.Action cb = delegate
            {
                Common.comStart.resend_time = 20;
                question.transform.Find("Mask").GetComponent<UITexture>().fillAmount = 1.0f;
                Common.comStart.questionEnd = true;
                isClick = false;
            };

        if (isClick == false)
        {
            // Requires level 10 or higher and fewer answers today than questionMaxCount, and shows
            // a message box otherwise.
            if (GameData.Instance._roleInfo.lv >= 10)
            {
                if (GameData.Instance._roleInfo.dayTask.dayAnsweredConut >= GameData.Instance._ldb.getConfigInfo().questionMaxCount)
                {
                    UI_MsgBox.Instance.NewBox("您当日答题次数已满");
                }
                else
                {
                    uiMgr.Instance.showUi<UI_Question_Panel>(uiDefine.UI_TYPE.UI_QUESTION, ui =>
                    {
                        ui.initData(cb);
                    });
                }
            }
            else
            {
                UI_MsgBox.Instance.NewBox("您未满10级");
            }
        }
    }
    /// <summary>
    /// 获得答题时间
    /// </summary>
    private void GetQuestionInfo()
    {
        var answertList = GameData.Instance._ldb.getActivitys;
        for (int a = 0; a < answertList.Count; ++a)
        {
            // Reads the quiz activity's "begin-end" time string split on '-'. If several
            // activities share the name, the last one wins.
            if (answertList[a].name == "答题")
            {
               string[] time = answertList[a].time.Split('-');
               Common.comStart.begintime = System.Convert.ToDateTime(time[0]);
               Common.comStart.endtime =  System.Convert.ToDateTime(time[1]);
            }
        }

    }

}
