/*
 * Shows teammates who share the local player's map as role models, keeps them in step with move,
 * join/leave and weapon notifications, and draws team chat bubbles over them. Awake subscribes the
 * handlers and OnDestroy removes them. Move notifications and regObjectMove fetch player info and
 * pass it to dealTeamerState, which either reports a move for an existing model or creates one
 * asynchronously. clearTeamPlayer undoes both of those states. Chat waits until the 20 expression
 * sets are loaded into faceIdTexDic.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class teamMgr : MonoBehaviour {

	/// <summary>
	/// Ids whose model creation is still in flight. This blocks a second creation for the same id
	/// and lets clearTeamPlayer cancel a pending one.
	/// </summary>
	List<UInt32> _lsLoadingObject = new List<UInt32>();
	/// <summary>
	/// Teammates whose model is already created, keyed by player id.
	/// </summary>
	Dictionary<UInt32,createObject.OBJECT_INFO> _dTeamerInfo = new Dictionary<UInt32, createObject.OBJECT_INFO>();
	
	/// <summary>
	/// Set by regObjectMove; while it is null, moves and new models are not reported.
	/// </summary>
	Action<createObject.OBJECT_INFO,structDefine.MAPID, Action> _cb_Move;
	Action<createObject.OBJECT_INFO,Action> _cb_Leave;

	//表情图集字典  key:表情id，value:表情被拆分后的图集
	Dictionary<int,List<Texture>> faceIdTexDic = new Dictionary<int, List<Texture>>();

	void Awake()
	{
		Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_objectMove,notify_objMove);
		Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_teamJoin,notify_joinOrLeave);
		Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.ts_chat, this.showTeamChat);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_teamWeaponChange, this.CbTeamWeaponState);
	}

	void OnDestroy()
	{
		Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_objectMove,notify_objMove);
		Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_teamJoin,notify_joinOrLeave);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.ts_chat, this.showTeamChat);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_teamWeaponChange, this.CbTeamWeaponState);
		_dTeamerInfo.Clear ();
	}


	/// <summary>
	/// Stores the move callback, then fetches info for each teammate except id 0 and the local
	/// player. Only teammates whose chapter and flag both match the local map are shown.
	/// </summary>
	public void regObjectMove(Action<createObject.OBJECT_INFO, structDefine.MAPID, Action>cb_Move)
	{ 
		_cb_Move = cb_Move;
		Common.Singleton<GameData>.Instance._roleInfo.teamInfo.lsPlayerInfo.ForEach (p => {
			if(p.objId == 0 || p.objId == Common.Singleton<GameData>.Instance._roleInfo.playerid)
				return;
			sendPack.GetPlayerInfo(p.objId, info =>
			{
				if(info.mapId.chapter == Common.Singleton<GameData>.Instance._roleInfo.mapId.chapter && info.mapId.flag == Common.Singleton<GameData>.Instance._roleInfo.mapId.flag)
				{
					dealTeamerState(info);
				}
			}, true, true);
		});
	}


	public void regObjectLeave(Action<createObject.OBJECT_INFO,Action> cb_Leave)
	{ 
		_cb_Leave = cb_Leave;
	}

	/// <summary>
	/// Taking the id out of the loading list first makes a pending creation destroy its model when
	/// it finishes. For a created model, the leave callback runs before the GameObject is
	/// destroyed.
	/// </summary>
	void clearTeamPlayer(UInt32 playerId)
	{
		_lsLoadingObject.Remove(playerId);
		if (_dTeamerInfo.ContainsKey (playerId)) {
			//回掉
			if(_cb_Leave != null)
			{
				_cb_Leave(_dTeamerInfo[playerId],()=>{ 								
				});	
			}
			Destroy(_dTeamerInfo[playerId].parent);
			_dTeamerInfo.Remove(playerId);
		}
	}

	/// <summary>
	/// Does nothing outside a team. For each online teammate with cached info, other than the local
	/// player, it sends nf_objectMove with the [id, mapId] pair that notify_objMove reads.
	/// </summary>
	void notifyTeamPlayer ()
	{
		if(Common.Singleton<GameData>.Instance._roleInfo.teamInfo.teamId == 0 )
			return;	
		Common.Singleton<GameData>.Instance._roleInfo.teamInfo.lsPlayerInfo.ForEach (pInfo=>{
			//这里是驱动 在服务器刚登陆时没有队伍玩家信息（只包含有id）
			//不是自己 并且 在Common.Singleton<GameData>.Instance._dPlayerInfo[pInfo.objId]存在的消息才可以刷信息
			if (pInfo.objId != Common.Singleton<GameData>.Instance._roleInfo.playerid 
			    && Common.Singleton<GameData>.Instance._dPlayerInfo.ContainsKey(pInfo.objId))
			{
				structDefine.playerInfo p_playerInfo =  Common.Singleton<GameData>.Instance._dPlayerInfo[pInfo.objId];		
					if (!p_playerInfo.isOnLine)
						return;
					Common.Singleton<cmdAssign>.Instance.sendCmd(cmdAssign.CMD.nf_objectMove, new object[]{p_playerInfo.id, p_playerInfo.mapId});
			}
		});
	}

	/// <summary>
	/// Expects [playerId, mapId]; a different chapter from the local one removes the teammate.
	/// </summary>
	void notify_objMove(object [] parem)
	{
		UInt32 playerId = (UInt32)parem [0];
		structDefine.MAPID mapId = (structDefine.MAPID)parem [1];
		structDefine.MAPID cMapId = Common.Singleton<GameData>.Instance._roleInfo.mapId;
		if (mapId.chapter != cMapId.chapter) {
			clearTeamPlayer (playerId);
			return;
		}
		// Within the same chapter, chapters 101 and 102 pass on any flag and other chapters only
		// on flag 2. For example, chapter 105 with flag 1 is removed, while chapter 105 with flag
		// 2 is fetched.
		if (mapId.chapter != 101 && mapId.chapter != 102 && mapId.flag != 2 )
		{
			clearTeamPlayer (playerId);
			return;			
		}
		sendPack.GetPlayerInfo (playerId, pinfo => {
			dealTeamerState(pinfo);
		}, false, true);	
	}

	void notify_joinOrLeave(object [] parem)
	{
		// Only a leave (false) is acted on; joined players appear through move notifications.
		bool bj = (bool)parem [0];
		UInt32 playerid = (UInt32)parem [1];
		if (!bj) {
			clearTeamPlayer (playerid);
		}
	}
	
	void dealTeamerState (structDefine.playerInfo pInfo )
	{
		// While the local player is in chapter 103, no teammate is created or moved.
		if (Common.Singleton<GameData>.Instance._roleInfo.mapId.chapter == 103)
			return;
        if (_dTeamerInfo.ContainsKey(pInfo.id))
        {
            if(_cb_Move != null){
				_cb_Move (_dTeamerInfo [pInfo.id], pInfo.mapId, () => {
				});
			}
        }
        else
        {
			if (_lsLoadingObject.IndexOf(pInfo.id) != -1)
				return;
			_lsLoadingObject.Add (pInfo.id);
			new createObject ().createRole (Common.Singleton<GameData>.Instance.JobToTypeId (pInfo.job), pInfo.fashion, pInfo.id, oi => {
				// The id is gone if the teammate was cleared during loading, so the new model is
				// dropped.
				if (_lsLoadingObject.IndexOf(oi.id) == -1)
				{
					Destroy(oi.parent);
					return;
				}

				//创建名字
				new createObject().setObjectName(oi, pInfo.name);
				//换皮肤
				oi.sp.SetSkin(pInfo.weapon.ToString());
                //换挂点
                oi.sp.setWeaponEffect((byte)pInfo.wLight);
                //挂载 
                //2015-11-20 增加副本
			if(pInfo.mapId.chapter == 101 || pInfo.mapId.chapter == 102)
			{
				   Common.COM.InitSceneModel(oi.parent,transform);
			}else{
				Common.COM.InitUiModel(oi.parent,transform);
			}
			   _dTeamerInfo.Add(oi.id, oi);
				_lsLoadingObject.Remove(oi.id);
				if(_cb_Move != null)
				{
					_cb_Move(oi, pInfo.mapId,()=>{ 
					});
				}
			});
        }
	}
	
	void showTeamChat(object [] parem)
	{
		// Twenty keys means every expression id is loaded; otherwise the bubble is built after
		// loading.
		if (faceIdTexDic.Count >= 20) 
		{
			CreateChat(parem, faceIdTexDic);
		}
		else
		{
			
			loadExpressPic(()=>{
				CreateChat(parem, faceIdTexDic);
			});
		}
	}
	void CreateChat(object [] parem ,Dictionary<int,List<Texture>> facePicDic)
  	{
	        ChatInfo chatInfo = new ChatInfo();
	        // Index 6 must be false. Type, content and sender come from indices 0, 1 and 5, and
	        // only team chat from a shown teammate gets a bubble.
	        if (!(bool)parem[6])
	        {
	            chatInfo.type = (ChatType)parem[0];
	            chatInfo.content = (System.String)parem[1];
	            chatInfo.playerId = System.Convert.ToUInt32(parem[5]);
	            if (chatInfo.type == ChatType.Team)
	            {
					if (_dTeamerInfo.ContainsKey(chatInfo.playerId))
					{
						chatBubble cb = gameObject.GetComponent<chatBubble>();
						if (cb == null) {
							cb = gameObject.AddComponent<chatBubble> ();
						}
						cb.createChat (_dTeamerInfo [chatInfo.playerId].parent, chatInfo.content,
				               facePicDic);
					}
	            }
	        }
  	}

	private void loadExpressPic(Action loadFinish)
	{

		// Loads 3 textures for each of 20 ids; for example, id 101 requests Icon/expression/1011
		// to 1013. The id travels as the load's user data, so each texture is filed under the id
		// of its own request even though faceId_begin keeps changing.
		int faceId_begin = 101;  //图集开始表示，共20个，为101~120
		int picCount = 1;//表情气泡图包总数为：20*3
	  for(int i=0;i<20;i++)
		{//一套表情有三个小表情包icon组成
		  for(int k=1;k<=3;k++)
		   {
		      Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("Icon/expression/"+(faceId_begin*10+k) , faceId_begin,  
                                                              		(Texture t, object _faceId) => {
					int faceId = (int)_faceId;
					if(faceIdTexDic.ContainsKey(faceId))
					{
						faceIdTexDic[faceId].Add(t);
					}
					else
					{
						List<Texture> li = new List<Texture>();
						li.Add(t);
						faceIdTexDic[faceId] = li;
					}
					
		            //判断是否已经加载结束60张图集（20*3）
				   if(picCount >=60)
					   loadFinish();
					picCount++;
				});
		   }
			faceId_begin++;
	    }
	}

    void CbTeamWeaponState(object[] param)
    {    
        UInt32 pid = System.Convert.ToUInt32 (param [0]);
        // Only existing models are updated; the check repeats after the fetch in case the teammate
        // left.
        if (!_dTeamerInfo.ContainsKey (pid))
            return;
        sendPack.GetPlayerInfo(pid,(pInfo)=>{ 
            if (_dTeamerInfo.ContainsKey(pInfo.id))
            {
                //不管创建角色还是仅改变皮肤都需要重新换皮肤
                _dTeamerInfo[pInfo.id].sp.SetSkin(pInfo.weapon.ToString());
                byte wLight = (byte)pInfo.wLight;
                _dTeamerInfo[pInfo.id].sp.setWeaponEffect(wLight);
            }
        }, false, true);
    } 
}
