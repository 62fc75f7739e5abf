/*
 * Runs the team screen: initData takes a TeamInfo of callbacks and team data, passes those
 * callbacks to the TeamListPanel, MidContent and CreateTeamPanel children, and builds a dictionary
 * of occupied member slots keyed by position that both children render. Between onShow and onHide
 * it registers the same seven cmdAssign handlers, and those handlers rebuild or refresh the
 * children when the team changes, join requests or hires arrive, or vit values change. The
 * isLeader field is set by initData and TeamRoleChange(bool), and later roster changes read it to
 * choose the leader or normal layout. MidContent receives uiDepth, which stays 0 unless
 * setSortOrder ran before initData.
 */
using System;
using System.Collections.Generic;

using UnityEngine;



public class UI_CreateTeam_Panel
	:_baseUi 
{
	//组队面板
	MidContent midContent;
	/// <summary>
	/// The three child panels are found in Awake, so setSortOrder and initData only work after
	/// Awake has run.
	/// </summary>
	TeamListPanel teamlistPanel;
	CreateTeamPanel createTeamPanel;

	//道具面板显示时需要用到的
	private	Action<byte,byte> GetTeamIteminfoListFunc;
	/// <summary>
	/// Kept from TeamInfo so the no-team and in-team paths of initData can pass them to
	/// TeamListPanel.InitData; roster updates later pass null instead.
	/// </summary>
	private	Action<uint,Action<structDefine.petInfo>> GetPetInfoFunc;
	private	Action CloseUIFunc;

	/// <summary>
	/// Base sort order saved by setSortOrder and given to MidContent.InitData as its depth.
	/// </summary>
	int uiDepth = 0;
	/// <summary>
	/// Everything the panel needs from its opener, passed boxed through initData. Most callbacks
	/// are invoked without null checks, so the caller has to fill them.
	/// </summary>
	public struct TeamInfo{
		public uint selfId ;
		public bool isLeader ;
		public Action<string,Action<bool>> cb_createTeam ;
		public Action  cb_leaveTeam ;
		public Action<uint> cb_applyJionTeam ;
		public Action<uint> cb_agreeJionTeam;
		public Action<List<uint>> cb_clearAllApply ;
		public structDefine.teamInfo teamInfo ;
		public Action<uint> cb_tickplayer ;
		public Action CloseUI ;
		public Action<byte,byte> cb_getTeamIteminfoList;
		public Action<uint,Action<structDefine.petInfo>> cb_getPetinfo;
		public Action cb_requestApplyList;
		public Action cb_buzhen;
		public Action<dataDefine.JOB> cb_requestEmploy;
		public Action<uint>cb_employTheOne;
        public Action cb_GetTeamVit;
        public Action<uint> cb_buyEmployerVit;
    }
	TeamInfo info ;
	/// <summary>
	/// Survives across roster messages, because TeamRoleChange(object[]) does not recompute it from
	/// the message.
	/// </summary>
	bool isLeader = false;
	void Awake(){

		// The loads finish asynchronously and each one assigns its sprite atlas or texture only
		// when its callback runs. The child lookups below run straight away.
		Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas> ("Share/Atlas/ui_shared", null, (UIAtlas atlas, object p)=>{
			transform.Find("Bg/LeftTop").GetComponent<UISprite>().atlas = atlas;
			transform.Find("Bg/BackBtn").GetComponent<UISprite>().atlas = atlas;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/team/zd_beij", null, (Texture t, object p)=>{
			transform.Find("Bg").GetComponent<UITexture>().mainTexture = t;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/shared/ditu_s", null, (Texture t, object p)=>{
			transform.Find("Bg/Top").GetComponent<UITexture>().mainTexture = t;
		});
		midContent = transform.Find ("MidContent").GetComponent<MidContent> ();
		teamlistPanel = transform.Find ("TeamListPanel").GetComponent<TeamListPanel> ();
		createTeamPanel = transform.Find ("CreateTeamPanel").GetComponent<CreateTeamPanel> ();

		UIEventListener.Get (transform.Find ("Bg/BackBtn")).SetHande (CloseHandler);

	}
	private void CloseHandler( GameObject go,object[] _params){
		// The list's scroll view is reset before the close callback is called. If CloseUI was not
		// supplied, pressing the back button only resets the list.
		teamlistPanel.ResetScrollView();
		if(CloseUIFunc!=null){
			CloseUIFunc();
		}

	}
	public override void initRes (Action<UnityEngine.Object> cb_finished)
	{
		cb_finished (this);
	}
	public override void onShow ()
	{
		Common.Singleton<cmdAssign>.Instance.Register (cmdAssign.CMD.nf_teamRoleChange,TeamRoleChange);
		Common.Singleton<cmdAssign>.Instance.Register (cmdAssign.CMD.nf_queryJoinTeam,queryJoinTeam);
		Common.Singleton<cmdAssign>.Instance.Register (cmdAssign.CMD.gd_teamInfo,teamInfo);
		Common.Singleton<cmdAssign>.Instance.Register (cmdAssign.CMD.nf_fightPetChange,fightPetChange);
		Common.Singleton<cmdAssign>.Instance.Register (cmdAssign.CMD.gd_employInfo,EmployInfo);
		Common.Singleton<cmdAssign>.Instance.Register (cmdAssign.CMD.fc_buyEmployerVit,cb_EmployVit);
		Common.Singleton<cmdAssign>.Instance.Register (cmdAssign.CMD.fc_getTeamVit,cb_refreshVit);
    }
	public override void onHide ()
	{
		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.nf_teamRoleChange,TeamRoleChange);
		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.nf_queryJoinTeam,queryJoinTeam);
		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.gd_teamInfo,teamInfo);
		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.nf_fightPetChange,fightPetChange);
		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.gd_employInfo,EmployInfo);
		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.fc_buyEmployerVit,cb_EmployVit);
		Common.Singleton<cmdAssign>.Instance.UnRegister (cmdAssign.CMD.fc_getTeamVit,cb_refreshVit);
    }
	/// <summary>
	/// Nested panels get rising depths while every sortingOrder stays the same, so each inner layer
	/// draws above its parent. For example, sortOrder 10 gives the list depth 11, its sub-panels
	/// 12, the apply items 13, the employ panel 14, the employ items 15 and the create-team panel
	/// 16.
	/// </summary>
	public override void setSortOrder (int sortOrder)
	{
		uiDepth = sortOrder;
		GetComponent<UIPanel>().depth = sortOrder;
		GetComponent<UIPanel>().sortingOrder = sortOrder;
		teamlistPanel.GetComponent<UIPanel>().depth = sortOrder+1;
		teamlistPanel.GetComponent<UIPanel>().sortingOrder = sortOrder;
		teamlistPanel.transform.Find("LeaderOnlinePanel").GetComponent<UIPanel>().depth = sortOrder+2;
		teamlistPanel.transform.Find("LeaderOnlinePanel").GetComponent<UIPanel>().sortingOrder = sortOrder;
		teamlistPanel.transform.Find("OffLinePanel").GetComponent<UIPanel>().depth = sortOrder+2;
		teamlistPanel.transform.Find("OffLinePanel").GetComponent<UIPanel>().sortingOrder = sortOrder;
        teamlistPanel.transform.Find("MemberPanel").GetComponent<UIPanel>().depth = sortOrder+2;
		teamlistPanel.transform.Find("MemberPanel").GetComponent<UIPanel>().sortingOrder = sortOrder;
		teamlistPanel.transform.Find("ApplyPanel").GetComponent<UIPanel>().depth = sortOrder+2;
		teamlistPanel.transform.Find("ApplyPanel").GetComponent<UIPanel>().sortingOrder = sortOrder;
		teamlistPanel.transform.Find("ApplyPanel/ApplyItemParent").GetComponent<UIPanel>().depth = sortOrder+3;
		teamlistPanel.transform.Find("ApplyPanel/ApplyItemParent").GetComponent<UIPanel>().sortingOrder = sortOrder;
		teamlistPanel.transform.Find("EmployPanel").GetComponent<UIPanel>().depth = sortOrder+4;
		teamlistPanel.transform.Find("EmployPanel").GetComponent<UIPanel>().sortingOrder = sortOrder;
		teamlistPanel.transform.Find("EmployPanel/EmployItemParent").GetComponent<UIPanel>().depth = sortOrder+5;
		teamlistPanel.transform.Find("EmployPanel/EmployItemParent").GetComponent<UIPanel>().sortingOrder = sortOrder;
		createTeamPanel.GetComponent<UIPanel>().depth = sortOrder+6;
		createTeamPanel.GetComponent<UIPanel>().sortingOrder = sortOrder;
	}
	public override void initData (object data)
	{
		// Unboxing cast, which throws InvalidCastException if data is not a TeamInfo.
		info = (TeamInfo)data;
		//  设置跳转接口
		CloseUIFunc = info.CloseUI ;
		GetTeamIteminfoListFunc = info.cb_getTeamIteminfoList;
		GetPetInfoFunc = info.cb_getPetinfo;
		teamlistPanel.LeaveTeamFunc = info.cb_leaveTeam;
		// These lambdas read the info field when they are called, so a later initData changes what
		// they invoke. Agreeing to a join request also removes that applicant's row from the list
		// at once.
		teamlistPanel.ApplyJionFunc =(uint teamid)=>{
			info.cb_applyJionTeam(teamid);
		} ;
		teamlistPanel.AgreeJionFunc =(uint playerid)=>{
			info.cb_agreeJionTeam(playerid);
			teamlistPanel.DeleteApplyItem(playerid);
		} ;
		teamlistPanel.ClearAllApplyFunc =(List<uint> list)=>{
			info.cb_clearAllApply(list);
		} ;
		teamlistPanel.BuzhenFunc = info.cb_buzhen ;
		teamlistPanel.RequestEmploy = info.cb_requestEmploy;
		teamlistPanel.EmployTheOne = info.cb_employTheOne;
		midContent.TickPlayerFunc = info.cb_tickplayer;
		midContent.BuyEmployVitFunc = info.cb_buyEmployerVit;
		//  初始化 rpanel
		Dictionary<byte,structDefine.teamInfo.pInfo> dPinfo = new Dictionary<byte,structDefine.teamInfo.pInfo>();

		// A non-empty player list is treated as being in a team. Leaders also request the pending
		// applications and the JJ employ list.
		if(info.teamInfo.lsPlayerInfo.Count>0)
		{
			isLeader=info.isLeader;
			if(info.isLeader)
			{
				teamlistPanel.isLeader();
				info.cb_requestApplyList();
				RequestJJEmploy();
			}
			else
			{
				teamlistPanel.isNormal();
			}
			midContent.gameObject.SetActive(true);
			byte i_leader = 0;
			// The team id is the leader's player id, so this finds the leader's slot, which MidContent
			// and TeamListPanel take as leaderPos.
			uint leaderId =info.teamInfo.teamId;

			for (int i=0; i<info.teamInfo.lsPlayerInfo.Count; i++) {
			if(leaderId==info.teamInfo.lsPlayerInfo[i].objId)
					i_leader = info.teamInfo.lsPlayerInfo[i].pos;
			}

			// Empty slots (objId 0) are skipped. Two members with the same pos would make
			// Dictionary.Add throw ArgumentException.
			for (int i=0; i<info.teamInfo.lsPlayerInfo.Count; i++) {
				if(info.teamInfo.lsPlayerInfo[i].objId!=0)
					dPinfo.Add(info.teamInfo.lsPlayerInfo[i].pos,info.teamInfo.lsPlayerInfo[i]);
			}
			
			midContent.InitData(dPinfo,uiDepth,info.isLeader,i_leader);
			teamlistPanel.InitData(dPinfo,info.teamInfo.dPet,info.teamInfo.lsPlayerInfo[0].pos,GetTeamIteminfoListFunc,GetPetInfoFunc);
            // Unlike the other callbacks, the team vit request is optional. When it is set, its
            // reply arrives through cb_refreshVit.
            if (info.cb_GetTeamVit != null)
            {
                info.cb_GetTeamVit();
            }
        }
		else
		{
			//没队伍
			teamlistPanel.noTeam();
			// With no team the dictionary stays empty and 1 is passed as the leader position.
			teamlistPanel.InitData(dPinfo,info.teamInfo.dPet,1,GetTeamIteminfoListFunc,GetPetInfoFunc);
		}

		// Set in both branches. Opening the create-team form fills it with the player's role name
		// and hands it the create callback.
		teamlistPanel.CreateTeamFunc =()=>{
			createTeamPanel.gameObject.SetActive(true);
			createTeamPanel._CreateTeamFunc = info.cb_createTeam;
			createTeamPanel.InitData(Common.Singleton<GameData>.Instance._roleInfo.name,this);
		};
	}

	#region 分割线
	/// <summary>
	/// Handles a roster update. It counts the occupied slots, and zero means the player no longer
	/// has a team.
	/// </summary>
	private void TeamRoleChange(object[] obj){//队伍角色发生改变
		int num = 0;
		structDefine.teamInfo tInfo = (structDefine.teamInfo)obj [0];
		List<structDefine.teamInfo.pInfo> list = tInfo.lsPlayerInfo;
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i].objId != 0)
                num++;
        }

        if(num==0)//没队伍
		{
			isLeader=false;
			teamlistPanel.noTeam();
			midContent.gameObject.SetActive(false);
			teamlistPanel.ClearMemberIdList();
			teamlistPanel.Clear();
			// After the team is cleared, the item info list callback runs twice, with second
			// argument 0 and then 1.
			info.cb_getTeamIteminfoList((byte)0,(byte)0);
			info.cb_getTeamIteminfoList((byte)0,(byte)1);
			return ;
		}

		if(isLeader)
		{
		}
		else
		{
			teamlistPanel.isNormal();
		}
		
		byte i_leader = 0;
		uint leaderId =tInfo.teamId;
		for (int i=0; i<tInfo.lsPlayerInfo.Count; i++) {
			if(leaderId==tInfo.lsPlayerInfo[i].objId)
				i_leader = tInfo.lsPlayerInfo[i].pos;
		}

		Dictionary<byte,structDefine.teamInfo.pInfo> dinfo = new Dictionary<byte, structDefine.teamInfo.pInfo> ();
		for (int i=0; i<list.Count; i++) {
			if(list[i].objId!=0)
			{
				byte pos = list[i].pos;
				dinfo.Add(pos,list[i]);
			}
		}
		// The roster is rebuilt from the message with the leader's slot. Null is passed for the
		// item and pet callbacks.
		teamlistPanel.InitData(dinfo,tInfo.dPet,i_leader,null,null);
		teamlistPanel.ShowEmployFlag ();
		midContent.gameObject.SetActive(true);
		midContent.InitData(dinfo,uiDepth,isLeader,i_leader);

	}
	/// <summary>
	/// Runs after the team creation result. A false result changes nothing. On success the player
	/// becomes the only member, as leader in slot 1, built from GameData's role info.
	/// </summary>
	public void TeamRoleChange(bool ok ){
		if(ok)
		{
			isLeader=true;
			Dictionary<byte,structDefine.teamInfo.pInfo> dinfo= new Dictionary<byte,structDefine.teamInfo.pInfo>();
			// This local info is role data and hides the TeamInfo field, so the dPet below comes
			// from the role's own team info.
			getRoleInfo info = Common.Singleton<GameData>.Instance._roleInfo;
			structDefine.teamInfo.pInfo pinfo1 = new structDefine.teamInfo.pInfo(info.playerid,1,false,false,
			                                                                     Common.Singleton<GameData>.Instance.getVipLv(),(ushort)info.strength,true,0,
			                                                                     info.bossCount,info.job,(ushort)info.lv,
			                                                                     info.createPinfo().wLight,info.createPinfo().weapon,
			                                                                     info.createPinfo().ornament,
			                                                                     info.createPinfo().fashion,
			                                                                     (uint)info.createPinfo().fightVal,
			                                                                     info.mapId.mapId,
			                                                                     info.name);
			dinfo.Add(1,pinfo1);
			midContent.InitData(dinfo,uiDepth,isLeader,1);
			midContent.gameObject.SetActive(true);
			teamlistPanel.isLeader();
			teamlistPanel.InitData(dinfo,info.teamInfo.dPet,1,null,null);
			RequestJJEmploy();
		}
	}
	/// <summary>
	/// Asks for the hireable JJ-job players and switches the list to its employ view. The reply
	/// arrives through EmployInfo.
	/// </summary>
	private void RequestJJEmploy(){//机甲Employ

		info.cb_requestEmploy(dataDefine.JOB.JOB_JJ);
		teamlistPanel.JJEmploy();

	}
	private void queryJoinTeam(object[] obj){//查询申请列表
		teamlistPanel.ApplyJoin(obj);
	}

	/// <summary>
	/// Payload is the team list followed by a bool that TeamListPanel receives as isDrill.
	/// </summary>
	private void teamInfo(object[] obj){//队伍列表信息
		List<structDefine.teamInfo> list = (List<structDefine.teamInfo>)obj [0];
        bool isDrill =(bool) obj[1];
        teamlistPanel.ShowTeam(list,isDrill);
	}

	private void fightPetChange(object[] obj){ 
		uint _playerid =(uint) obj [0];
		structDefine.petInfo _pet =(structDefine.petInfo) obj [1];	
		teamlistPanel.PetChang( _playerid,_pet);
	}

	private void EmployInfo(object[] obj){
		List<structDefine.playerInfo> list =(List<structDefine.playerInfo>)obj [0];
		teamlistPanel.CreateEmployItem (list);
		teamlistPanel.ShowEmployFlag ();
	}
	/// <summary>
	/// Payload is success, player id and new vit. The vit is only shown when the purchase
	/// succeeded.
	/// </summary>
	private void cb_EmployVit(object[] obj){
		bool ok = (bool)obj [0];
		uint _playerid =(uint) obj [1];
		ushort vit =(ushort) obj [2];
		if (ok) {
			teamlistPanel.RefreshEmployVit(_playerid,vit);
		}
	}
	/// <summary>
	/// Ignores its payload and re-reads every member's vit from GameData's current team info.
	/// </summary>
	private void cb_refreshVit(object[] obj){
		List<structDefine.teamInfo.pInfo> list = Common.Singleton<GameData>.Instance._roleInfo.teamInfo.lsPlayerInfo;
		for (int i=0; i<list.Count; i++) {
			teamlistPanel.RefreshEmployVit(list[i].objId,list[i].vit);
		}
	}
	#endregion
}
