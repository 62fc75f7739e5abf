/*
 * Fills one team slot with a player's portrait, level, name, fight value and vitality, plus a
 * companion's portrait, name, stars, level and type when one is present. Awake starts the
 * shared-atlas load for the level, power, type and vitality sprites and sets the font on every
 * label beneath the object. InitData runs MemberData and then shows or hides the leader flag.
 * RefreshVit later rewrites only the vitality text. It reads the player kept by MemberData, so
 * MemberData must have run first for the cap to match the player on screen.
 */
using UnityEngine;
using structDefine;
using System;
using System.Collections.Generic;

public class MemberItem : MonoBehaviour {

	public GameObject playerContent;
	//主角
	public UITexture playerHeadBg;
	public UITexture playerHeadPic;
	public UISprite lvPic;
	public UILabel lvLabel;
	public UILabel playerNameLabel;
	public UISprite powPic;
	public GameObject powContent;
	//伙伴
	public GameObject petContent;
	public UITexture petHeadBg;
	public UITexture petHeadPic;
	public UILabel petNameLabel;
	public Transform starParent;
	public UILabel petlvLabel;
	public UISprite petlvPic;
	public UISprite star;
	public UISprite typePic;
	public UISprite leaderFlagPic;
	public UISprite tiliPic;
	public UILabel tiliLabel;

	/// <summary>
	/// Sprite names indexed by companion character minus one, so character 1 picks the first entry
	/// and 3 the third.
	/// </summary>
	private List<string> petType = new List<string>(){dataDefine.CHARACTER.character1.ToString(),dataDefine.CHARACTER.character2.ToString(),dataDefine.CHARACTER.character3.ToString()};
	/// <summary>
	/// Last non-empty player passed to MemberData; RefreshVit uses it to choose how the vitality
	/// cap is computed.
	/// </summary>
	private structDefine.teamInfo.pInfo pinfo;
	void Awake(){
		// Sprites keep their current atlas until this callback delivers the shared one.
		Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared",null,(UIAtlas atlas,System.Object p)=>{
			lvPic.atlas = atlas;
			powPic.atlas = atlas;
			typePic.atlas = atlas;
			petlvPic.atlas = atlas;
			tiliPic.atlas = atlas;
		});
		setLabelFont(transform,Common.Singleton<GameData>.Instance._font2);
	}
	public void InitData(structDefine.teamInfo.pInfo playerinfo,structDefine.petInfo petInfo,byte leaderPos,byte selfPos){
		MemberData(playerinfo,petInfo);
		// The flag shows only when this slot is the leader's, e.g. leaderPos 2 and selfPos 2.
		leaderFlagPic.gameObject.SetActive(leaderPos == selfPos);
	}
	/// <summary>
	/// 成员信息
	/// </summary>
	public void MemberData(structDefine.teamInfo.pInfo playerinfo,structDefine.petInfo petInfo){
		//没有人
		if(playerinfo.objId == 0){
			playerContent.SetActive(false);
			petContent.SetActive(false);
			return;
		}
		playerContent.SetActive(true);
		//玩家数据
		pinfo = playerinfo;
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/head/fight_"+Common.Singleton<GameData>.Instance.JobToTypeId(playerinfo.job),null,(Texture texture,System.Object p)=>{
			playerHeadPic.mainTexture = texture;
		});
		// The same frame texture backs both the player and companion portraits.
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang1",null,(Texture texture,System.Object p)=>{
			playerHeadBg.mainTexture = texture;
			petHeadBg.mainTexture = texture;
		});
		lvLabel.text = playerinfo.lv.ToString();
		playerNameLabel.text = playerinfo.name;
		powContent.AddComponent<NumToPicTool>().SetNum((int)playerinfo.fightVal);
		// The cap has three cases: an employer uses its level with VIP 0, the local player uses
		// its own cap, and others use level and their VIP level; the text reads like "30/120".
		if(playerinfo.isEmployer){
			tiliLabel.text = playerinfo.vit.ToString() + "/" + Common.Singleton<GameData>.Instance.getMaxFatigue((short)playerinfo.lv,0);
		}else if(playerinfo.objId == Common.Singleton<GameData>.Instance._roleInfo.playerid){
			tiliLabel.text = playerinfo.vit.ToString() + "/" + Common.Singleton<GameData>.Instance.getSelfMaxFatigue();
		}else{
			tiliLabel.text = playerinfo.vit.ToString() + "/" + Common.Singleton<GameData>.Instance.getMaxFatigue((short)playerinfo.lv,playerinfo.vipLv);
		}
		//宠物数据
		if(petInfo != null && petInfo.id > 0 && !playerinfo.isEmployer){
			Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/head/fight_"+petInfo.typeId,null,(Texture texture,System.Object p)=>{
				petHeadPic.mainTexture = texture;
			});
			petNameLabel.text = Common.Singleton<GameData>.Instance._ldb.getJobName(petInfo.typeId);
			// One star per companion star, cloned from the template and spaced 15 units apart with
			// rising depth; three stars sit at x 0, 15 and 30.
			for(int i=0;i<petInfo.star;i++){
				UISprite sp = Instantiate(star.gameObject).GetComponent<UISprite>();
				sp.gameObject.SetActive(true);
				sp.transform.parent = starParent;
				sp.transform.localPosition = new Vector3(15 * i,0,0);
				sp.transform.localScale = Vector3.one;
				sp.depth = sp.depth + i;
				Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared",null,(UIAtlas atlas,System.Object p)=>{
					sp.atlas = atlas;
				});
			}
			petlvLabel.text = Common.Singleton<GameData>.Instance.getPetLv(petInfo.exp).ToString();
			typePic.spriteName = petType[(byte)petInfo.character - 1];
			petContent.SetActive(true);
		}else{
			petContent.SetActive(false);
		}
	}
	/// <summary>
	/// Depth-first walk over every descendant of t, not t itself, giving each label the font.
	/// </summary>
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
	/// Uses the same three-way cap choice as MemberData, but with the vitality value passed in.
	/// </summary>
	public void RefreshVit(ushort vit){
		if(pinfo.isEmployer){
			tiliLabel.text = vit + "/" + Common.Singleton<GameData>.Instance.getMaxFatigue((short)pinfo.lv,0);
		}else if(pinfo.objId == Common.Singleton<GameData>.Instance._roleInfo.playerid){
			tiliLabel.text = vit + "/" + Common.Singleton<GameData>.Instance.getSelfMaxFatigue();
		}else{
			tiliLabel.text = vit + "/" + Common.Singleton<GameData>.Instance.getMaxFatigue((short)pinfo.lv,pinfo.vipLv);
		}
	}
}
