/*
 * Builds a row of three team slots and shows their combined fight value and the leader's name.
 * InitData first destroys the old slots, creates three TeamPlayer copies keyed 1 to 3 as empty,
 * then refills the occupied keys. It sums fight value and requests each character model, attaching
 * it to its slot when loaded. Each slot copies the two callbacks when it is created, so they must
 * be set before InitData. OnDisable tears the slots down again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using structDefine;

public class MidContent : MonoBehaviour {

	public GameObject player;

	public GameObject powContent;
	public UILabel nameLabel;

	/// <summary>
	/// Slot number 1–3 to its instance; filled by InitData, emptied by Clear.
	/// </summary>
	private Dictionary<byte,TeamPlayer> teamPlayerDic = new Dictionary<byte, TeamPlayer>();
	public Action<uint> TickPlayerFunc; 
	public Action<uint> BuyEmployVitFunc; 
	public void InitData(Dictionary<byte,structDefine.teamInfo.pInfo> _playerDic,int depth,bool selfIsLeader,byte leaderPos){
		Clear();
		//放3个位置
		int pow = 0;
		for(byte i = 1;i<=3;i++){
			TeamPlayer tp = Instantiate(player).GetComponent<TeamPlayer>();
			// A default pInfo has objId 0, so every slot starts out shown as empty.
			tp.InitData(new teamInfo.pInfo(),selfIsLeader,leaderPos,i,depth+3);
			tp.TickFunc = TickPlayerFunc;
			tp.BuyEmployVit = BuyEmployVitFunc;
			tp.transform.parent = transform;
			// x = -500 + 220*(i-1) places the slots at -500, -280 and -60.
			tp.transform.localPosition = new Vector3(-500 + 220 * (i - 1) ,- 7,0);
			tp.transform.localScale = Vector3.one;
			tp.gameObject.SetActive(true);
			teamPlayerDic.Add(i,tp);
		}
		//设置位置信息
		foreach(KeyValuePair<byte,teamInfo.pInfo> kv in _playerDic){
			// Keys of _playerDic must be 1–3; any other key throws KeyNotFoundException here.
			teamPlayerDic[kv.Key].InitData(kv.Value,selfIsLeader,leaderPos,kv.Key,depth+3);
			pow += (int)kv.Value.fightVal;
		}
		//放置模型
		foreach(KeyValuePair<byte,teamInfo.pInfo> kv in _playerDic){
			new createObject().createRole(Common.Singleton<GameData>.Instance.JobToTypeId(kv.Value.job),kv.Value.fashionId,
			                              kv.Value.objId,(createObject.OBJECT_INFO info)=>{
				// The load callback finds its slot by matching the loaded object's id to a
				// player's objId.
				foreach(KeyValuePair<byte,teamInfo.pInfo> kv2 in _playerDic){
					if(kv2.Value.objId == info.id){
						info.parent.layer = 5;
						info.parent.transform.parent = teamPlayerDic[kv2.Key].transform;
						info.parent.transform.localPosition = new Vector3(0,-45.6f,0);
						info.parent.transform.localScale = Vector3.one * 100;
						//播放idle动作
						info.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,null,new string[]{"idle"}));
						info.sp.gameObject.layer = 5;
						info.sp.SetSortOrder(depth + kv.Key);
						info.sp.SetSkin(kv2.Value.weaponId.ToString());
						info.sp.setWeaponEffect((byte)kv2.Value.weaponLight);
						break;
					}
				}
			});
		}
		// Skipped for an empty team; otherwise leaderPos must be a key in _playerDic.
		if(_playerDic.Count > 0){
			NumToPicTool ntp = powContent.GetComponent<NumToPicTool>();
			if(ntp == null)ntp = powContent.AddComponent<NumToPicTool>();
			ntp.SetNum(pow);
			nameLabel.trueTypeFont = Common.Singleton<GameData>.Instance._font2;
			nameLabel.text = "[FFDC7D][8ee250]"+_playerDic[leaderPos].name + "[-]的队伍[-]";
		}
	}
	
	/// <summary>
	/// Slots are destroyed on disable, so showing the row again needs another InitData.
	/// </summary>
	void OnDisable(){
		Clear();
	}

	void Clear(){
		foreach(KeyValuePair<byte,TeamPlayer> kv in teamPlayerDic){
			Destroy(kv.Value.gameObject);
		}
		teamPlayerDic.Clear();
	}

}
