/*
 * Loads a fight scene from state stored beforehand. setFightObjects or setVedioInfo must run
 * before load, which builds the scene and fight objects from that state. load clears global buff
 * and effect tables and loads an effect for each living QPD object before reporting progress.
 * loaded then starts a replay or a live fight once the rain transition hides.
 */
using System.Collections.Generic;
using UnityEngine;
using FIGHT;
using Common;

/// <summary>
/// 战斗场景
/// </summary>
public class cg_fightScene : _BaseScreen
{
	private dataDefine.CAMP _selfCamp;
    private dataDefine.FIGHT_ROOM_TYPE _frt;
    private dataDefine.TACTICAL _t1;
    private dataDefine.TACTICAL _t2;
    private fightScene fs;
    private fightRecord _fighrRecord;
    private int _selfRank;
    private int _tarRank;

	//是否是宠物战斗
	private bool _isPetFight;

    //战斗对象
    private List<FIGHT_OBJECT_INFO> _lsObjects = new List<FIGHT_OBJECT_INFO>();
    public override void load(System.Action<float> _position_cb)
    {
        fs = GameObject.Find("fightScene").AddComponent<fightScene>();
		// The fifth argument is whether the team id equals the player id. Objects are created only
		// after initScene calls back.
		fs.initScene(_selfCamp, _frt, GameData.Instance._roleInfo.mapId.chapter, GameData.Instance._roleInfo.mapId.gate, GameData.Instance._roleInfo.teamInfo.teamId == GameData.Instance._roleInfo.playerid, _isPetFight, delegate() {
			fs.initFightObjects(_t1, _t2 , _lsObjects, delegate() {
				//删除当前所有buff与特效
				FightModule.EffectPlayer.eftDict = new FightModule.EffectPlayer.EftDict();
				FightModule.BuffPlayer.buffDict = new FightModule.BuffPlayer.BuffDict();
				bool hasQPD = false;
				bool reported = false;
				for(int i = 0 ; i < _lsObjects.Count; i++)
				{
					if(_lsObjects[i].typeId == (ushort)dataDefine.OBJECT_TYPE_ID.QIN_PING_DAO)
					{
						FIGHT_OBJECT_INFO qpdInfo = _lsObjects[i];
						if(!qpdInfo.isDied)
						{
							hasQPD = true;
							resLoad.Instance.loadResAsync<SpinePlugin>("Prefab/fight/common_QPD", null , delegate(SpinePlugin sp, object go) {
								// Completion is reported even if the effect fails to load. With
								// two live QPD objects it is reported only once.
								if(!reported)
								{
									reported = true;
									_position_cb(1);
								}
								if(sp == null) return;
								SpinePlugin buffObj = GameObject.Instantiate(sp);
								buffObj.gameObject.name = "Buff_QPD";
								buffObj.SetSortOrder((int)FightModule.Layer.Orders.Buff);
								buffObj.transform.position = new Vector3(2.11f, 0.0f, 0.0f);
								buffObj.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate(string s){
								}, "anim_2"));
							});
						}
					}
				}
				// Without a living QPD, progress is reported immediately instead of after the
				// effect load.
				if(!hasQPD)
				{
					_position_cb(1);
				}
			});
		});
    }
	
    public override void loaded()
    {
		AudioMgr.Instance.PlayMusic("Audio/bg/gate1_fight");
		LoadingMgr.Instance.Hide (ShowLoadingType.BLACK, null);
		LoadingMgr.Instance.Hide(ShowLoadingType.EFF_RAIN, delegate() {
			if(_frt == dataDefine.FIGHT_ROOM_TYPE.FIGHT_TYPE_VEDIO)
			{
				// Replay mode uses the stored record and ranks, and every other room type starts a
				// live fight. fs is released after either.
				fs.playVedio(_fighrRecord, _selfRank, _tarRank, 0);
			}
			else
			{
				fs.readyFight();
			}
			fs = null;
		});
		UI_MsgBox.Instance.Close ();
	}
    public void setFightObjects(dataDefine.CAMP selfCamp,dataDefine.FIGHT_ROOM_TYPE frt, dataDefine.TACTICAL t1, dataDefine.TACTICAL t2, List<FIGHT_OBJECT_INFO> ls, bool isPetFight)
    {
        _frt = frt;
        _t1 = t1;
        _t2 = t2;
        _lsObjects = ls;
		_selfCamp = selfCamp;
		_isPetFight = isPetFight;
    }

    public void setVedioInfo(fightRecord fr, int selfNum, int tarNum)
    {
        _frt = dataDefine.FIGHT_ROOM_TYPE.FIGHT_TYPE_VEDIO;
        // Appends to the existing list, red camp first and then blue. It also forces replay mode,
        // while _selfCamp and _isPetFight keep their previous values.
        _lsObjects.AddRange(fr.redCamp.lsObject);
        _lsObjects.AddRange(fr.blueCamp.lsObject);
        _t1 = (dataDefine.TACTICAL)fr.redCamp.tactical;
        _t2 = (dataDefine.TACTICAL)fr.blueCamp.tactical;
        _selfRank = selfNum;
        _tarRank = tarNum;
        _fighrRecord = fr;
    }
}
