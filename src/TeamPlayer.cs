/*
 * Shows one member slot of a team panel. Awake wires the kick and buy-stamina buttons and sets a
 * font on every label below the slot. The owner must then call InitData, which stores the member
 * record, starts async loads of the shared art and picks which content, buttons and badges are
 * visible. The click handlers do no work themselves: they pass the stored member's objId to the
 * TickFunc or BuyEmployVit callbacks that the owner assigns.
 */
using System;
using UnityEngine;
using Common;
using structDefine;

public class TeamPlayer : MonoBehaviour {

    public UITexture zhanBg;
    public UITexture _light;
    public UISprite powPic;
    public UISprite typePic;
    public UISprite leaderPic;
    public Transform powContent;
    public UIPanel tickBtnContent;
    public UIPanel addTiliContent;
    public UISprite tickBtn;
    public UISprite addTiliBtn;
    public GameObject WaitContent;
    public UILabel nameLabel;
    public UILabel lvLabel;
    public UILabel stateLabel;

    public Action<uint> TickFunc;
    public Action<uint> BuyEmployVit;

    /// <summary>
    /// Set by InitData and read by both click handlers for its objId.
    /// </summary>
    teamInfo.pInfo _info;

    void Awake() {
        UIEventListener.Get(tickBtn.gameObject).SetHande(TickClick);
		UIEventListener.Get(addTiliBtn.gameObject).SetHande(AddTiliClick);
		setFont (transform,Singleton<GameData>.Instance._font2);
    }

	void AddTiliClick(GameObject go,object[] _params){
		if (BuyEmployVit != null) {
			// This price is shown in the confirm box and checked against the player's diamonds.
			// BuyEmployVit runs and the box closes only when the balance is at least the price.
			int diamond = Singleton<GameData>.Instance.getEmployerVit ();
			DDOLSingleton<UI_MsgBox>.Instance.NewBox ("是否话费" + diamond + "元宝购买体力",(UI_MsgBox x)=>{
				if(Singleton<GameData>.Instance._roleInfo.diamond>=(uint)diamond){
					BuyEmployVit(_info.objId);
					x.Close();
				}else{
					DDOLSingleton<UI_MsgBox>.Instance.NewBox("元宝不足");
				}
			} ,(UI_MsgBox y)=>{
				y.Close();
			});
		}
	}

    void TickClick(GameObject go, object[] _params) {
        if(TickFunc!=null) {
            TickFunc(_info.objId);
        }
    }

    public void InitData(teamInfo.pInfo info, bool selfIsLeader, byte leaderPos, byte thePos, int depth) {
        _info = info;
		// Both button panels take the caller's depth as both depth and sorting order, so they draw
		// at the layer the owner picks.
		tickBtnContent.depth = depth;
		tickBtnContent.sortingOrder = depth;
		addTiliContent.depth = depth;
		addTiliContent.sortingOrder = depth;
		Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (atlas, p) =>{
			powPic.atlas = atlas;
			typePic.atlas = atlas;
		});
		Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/zhan_value", null, (t, p) => {
			zhanBg.mainTexture = t;
		});
		Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/team/zd_22_rwbg", null, (t, p) => {
			_light.mainTexture = t;
		});
        // An objId of 0 marks an empty slot: every child is hidden and only WaitContent is shown.
        if (info.objId == 0) {
            for(int i = 0; i < transform.childCount; i++) {
                transform.GetChild(i).gameObject.SetActive(false);
            }
            WaitContent.SetActive(true);
        } else {
            for (int i = 0; i < transform.childCount; i++) {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            WaitContent.SetActive(false);
            typePic.spriteName = "job" + (byte)info.job;
            powContent.gameObject.AddComponent<NumToPicTool>().SetNum((int)info.fightVal);
            nameLabel.text = info.name;
            lvLabel.text = "Lv." + info.lv.ToString();
			// Hired helpers get the helper tag and the buy-stamina button. Other members show
			// online or offline in coloured label markup.
			if (!info.isEmployer) {
				if (info.onLine) {
					stateLabel.text = "[68e55e][在线][-]";
				} else {
					stateLabel.text = "[b6b6b6][离线][-]";
				}
				addTiliContent.gameObject.SetActive (false);
			} else {
				addTiliContent.gameObject.SetActive (true);
				stateLabel.text = "[68e55e][助战][-]";
			}
        }

        // The kick button appears only when the viewer leads and this slot is not the leader's
        // position. The same equality of leaderPos and thePos drives the leader badge below.
        if (selfIsLeader && leaderPos != thePos) {
            tickBtn.gameObject.SetActive(true);
        } else {
            tickBtn.gameObject.SetActive(false);
        }

        if (leaderPos == thePos) {
            leaderPic.gameObject.SetActive(true);
        } else {
            leaderPic.gameObject.SetActive(false);
        }
	}

	/// <summary>
	/// Recurses depth first, so every UILabel at any depth below t gets the font, but t itself is
	/// not checked.
	/// </summary>
	public void setFont(Transform t,Font font){
		if (t == null)
			return;
		for(int i = 0; i < t.childCount; i++) {
			var data = t.GetChild (i).GetComponent<UILabel> ();
			if (data != null) {
				data.trueTypeFont = font;
			}
			setFont (t.GetChild (i),font);
		}
	}
}
