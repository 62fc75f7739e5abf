/*
 * Shows one row of a team list: leader portrait, name and level, description, member count out of
 * 3, and a join button. Awake wires the button and loads the frame and atlas. InitData stores the
 * team id and sets the join sprite. A click disables the button, switches to the applied sprite
 * and reports the id through both callbacks. HasApply gives the same applied look without any
 * callback.
 */
using UnityEngine;
using structDefine;
using System;

public class TeamItem : MonoBehaviour {

	public UISprite selectPic;
	public UITexture headPic;
	public UILabel teamNameLabel;
	public UILabel desLabel;
	public UILabel numLabel;
	public UISprite jionBtn;
	public UISprite lvDi;
	public UILabel lvLabel;
	public UITexture headBg;

	public Action<uint> _BtnClickFunc;
	/// <summary>
	/// Stays 0 until InitData runs, so an earlier click reports 0.
	/// </summary>
	private uint teamId = 0;
	public Action<uint> ApplyJion;
	void Awake(){
		UIEventListener.Get(jionBtn.gameObject).SetHande(new UIEventListener.VoidDelegate(BtnClick));
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang1",null,(Texture texture,System.Object p)=>{
			headBg.mainTexture = texture;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared",null,(UIAtlas atlas,System.Object p)=>{
			lvDi.atlas = atlas;
		});
	}

	/// <summary>
	/// Calls ApplyJion before _BtnClickFunc; either may be null and is then skipped.
	/// </summary>
	void BtnClick(GameObject go,params object[] _params){
		//申请后按钮变灰
		jionBtn.GetComponent<BoxCollider>().enabled = false;
		jionBtn.spriteName = "zd_06_ysq";
		if(ApplyJion != null)ApplyJion(teamId);
		if(_BtnClickFunc != null)_BtnClickFunc(teamId);
	}
	public void InitData(uint _teamId,string leaderName,dataDefine.JOB leaderJob,int leaderLv,string des,int memberNum){
		teamId = _teamId;
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/head/fight_"+Common.Singleton<GameData>.Instance.JobToTypeId(leaderJob),null,(Texture texture,System.Object p)=>{
			headPic.mainTexture = texture;
		});
		teamNameLabel.text = leaderName + "的队伍";
		lvLabel.text = leaderLv.ToString();
		desLabel.text = des;
		// Shows members against a fixed maximum of 3, e.g. "2/3".
		numLabel.text = memberNum+"/"+3;
		jionBtn.spriteName = "zd_07_sqjr";
		setLabelFont(transform,Common.Singleton<GameData>.Instance._font2);
	}

	void setLabelFont(Transform t,Font font){
		for(int i=0;i<t.childCount;i++){
			UILabel l =  t.GetChild(i).GetComponent<UILabel>();
			if(l != null){
				l.trueTypeFont = font;
			}
			setLabelFont(t.GetChild(i),font);
		}
	}

	/// <summary>
	/// Marks a team already applied to; unlike BtnClick it raises no callback.
	/// </summary>
	public void HasApply(){
		jionBtn.GetComponent<BoxCollider>().enabled = false;
		jionBtn.spriteName = "zd_06_ysq";
	}

	public uint TeamID{
		get{
			return teamId;
		}
	}
}
