/*
 * One row of the task panel list. Awake starts async loads for the background, frame and coin
 * atlas, maps task types to sprite names, wires the click and press handlers and sets fonts.
 * InitData then fills the row from a UI_Task_Panel.TaskInfo and puts it in one of three states:
 * finished, unlocked, or locked by level. GoHandler toggles this row's detail area and re-stacks
 * every sibling row. GetRewardHandler passes the task id to GetRewardFunc once progress reaches
 * the target.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TaskItem : MonoBehaviour {

	 /// <summary>
	 /// Filled in Awake with Main, Daily and Week only. InitData indexes it with info.type, so any
	 /// other type throws KeyNotFoundException there.
	 /// </summary>
	 Dictionary<Task.TaskType,string> typeDic=new Dictionary<Task.TaskType,string>();

	public UI_Task_Panel.TaskInfo info;

	/// <summary>
	/// Assigned by the owner and invoked with info.taskId from GetRewardHandler.
	/// </summary>
	public Action<ushort> GetRewardFunc;

	private void Awake(){

		// The normal background is applied as soon as it arrives. The selected one is only stored,
		// for Selected to use.
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/friend/hy_01_xxt",null,(t,p)=>{bgNormal = t;bg.mainTexture = t;});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/friend/hy_02_xxt",null,(t,p)=>{bgSelect = t;});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang1",null,(t, go)=>{itemDi.mainTexture=t;di.mainTexture=t;});
		Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared",null,(atlas, p)=>{coinPic.atlas=atlas;});

		typeDic.Add(Task.TaskType.Main,"rw_07_rw3");
		typeDic.Add(Task.TaskType.Daily,"rw_05_rw1");
		typeDic.Add(Task.TaskType.Week,"rw_06_rw2");
		UIEventListener.Get(goBtn).SetHande(GoHandler);
		UIEventListener.Get(cangetPic.gameObject).SetHande(GetRewardHandler);
		
		setLabelFont(this.transform, Common.Singleton<GameData>.Instance._font2);



		// Both press and release reach itemInfOnPress. A press opens the item popup and a release
		// closes it.
		UIEventListener.Get(itemIcon.gameObject).onPress = itemInfOnPress;
	}
	//find all label to set font
	void setLabelFont(Transform t,Font font){
		for (int i = 0; i < t.childCount; i++) {
			
			UILabel ul = (UILabel)t.GetChild(i).GetComponent<UILabel>();
			if(ul != null){
				ul.trueTypeFont = font;
			}
			setLabelFont(t.GetChild(i),font);
		} 
	}

	void GetRewardHandler(GameObject go, params object[] _params){

		// No reward is requested until nowCount has reached maxCount.
		if(info.nowCount >= info.maxCount){
			if(GetRewardFunc!=null)GetRewardFunc(info.taskId);
		}
	}

	void GoHandler(GameObject go, params object[] _params){
		// Read before toggling, so it records whether this row was open before the click.
		bool dbIsAct = Des.gameObject.activeSelf;
		ShowDes(!dbIsAct);
		Transform tParent = this.transform.parent;
		// Rows are stacked from y=206 downward, 97 units each. When this row opens, an extra slot
		// follows it for its detail, and every other row's detail is hidden. For example, opening
		// the second of three rows puts them at 206, 109 and -85. Closing puts them at 206, 109
		// and 12. A lone row is not moved.
		if(tParent.childCount > 1){
			int count = 0;
			for(int i = 0;i<tParent.childCount;i++){
				tParent.GetChild(i).transform.localPosition = new Vector3(0,206-count*97);
				if(!dbIsAct){
					if(tParent.GetChild(i) == this.transform){
						//点击的是这个item
						count += 1;	
					}else{
						tParent.GetChild(i).GetComponent<TaskItem>().ShowDes(false);
					}
				}
				count += 1;
			}
		}

	}

	public void InitData(UI_Task_Panel.TaskInfo _info){
		info = _info;
		icon.spriteName = _info.iconPic;
		// Throws if info.type is not one of the three keys added in Awake.
		typePic.spriteName = typeDic[info.type];
		nameLabel.text = info.taskName;
		desLabel.text = info.des;
		if(info.taskReward == null){
			rewardContent.gameObject.SetActive(false);
		}else{
			// Any price type other than coins shows the diamond sprite. The sprite is resized to
			// its native size and then scaled to 0.41.
			coinPic.spriteName = info.price_type==dataDefine.PRICE_TYPE.PRICE_COINS?"coins":"diamond";
			coinPic.MakePixelPerfect();
			coinPic.transform.localScale=Vector3.one*0.41f;
			coinLabel.text = info.coins.ToString();
			expLabel.text = info.exp.ToString();
			// A typeId of 0 hides the item frame. Otherwise the icon is loaded from a path ending
			// in the typeId. itemInfOnPress later parses that texture's name back as a ushort.
			if(info.taskReward.typeId == 0){
				itemDi.gameObject.SetActive(false);
			}else{
				Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/"+info.taskReward.typeId,null,(t, go)=>{itemIcon.mainTexture=t;itemName.text = "x"+info.taskReward.count;});
			}
		}
		
		// A nowCount of -1 marks a finished task. Both buttons and the condition are hidden, a
		// fixed text and the complete sprite are shown, and the whole row fades to alpha 0.58.
		if(info.nowCount == -1){
			cangetPic.gameObject.SetActive(false);
			goBtn.SetActive(false);
			progressLabel.gameObject.SetActive(true);
			progressLabel.text = "已完成";
			completPic.gameObject.SetActive(true);
			conditionLabel.gameObject.SetActive(false);		
			this.transform.GetComponent<UIWidget>().alpha = 0.58f;
		}else{
			completPic.gameObject.SetActive(false);
			// A row whose openLv is above the role's level is locked. It hides its buttons,
			// progress and description and shows the required level instead.
			if(info.openLv <= Common.Singleton<GameData>.Instance._roleInfo.lv){		
				conditionLabel.gameObject.SetActive(false);
				progressLabel.gameObject.SetActive(true);
				// Once the target is reached, the progress text is replaced by the claim sprite.
				// Otherwise progress reads, for example, "2/5", and goBtn keeps its current active
				// state.
				if(info.nowCount >= info.maxCount){
					//directReward
					goBtn.SetActive(false);
					cangetPic.gameObject.SetActive(true);
					progressLabel.gameObject.SetActive(false);
				}else{
					cangetPic.gameObject.SetActive(false);

					progressLabel.text = info.nowCount+"/"+info.maxCount;
					
				}
			}else{
				goBtn.SetActive(false);
				cangetPic.gameObject.SetActive(false);
				progressLabel.gameObject.SetActive(false);
				desLabel.gameObject.SetActive(false);
				conditionLabel.gameObject.SetActive(true);
				conditionLabel.text = info.openLv+"级可接受";
			}
		}

	}

	#region 点击函数
	
	public UITexture bg;
	public UITexture di;
	
	public UISprite icon;
	public UISprite typePic;
	public UILabel nameLabel;
	
	public Transform rewardContent;
	public UISprite coinPic;
	public UILabel coinLabel;
	public UILabel expLabel;
	public UILabel desLabel;
	public UITexture itemDi;
	public UITexture itemIcon;
	public UILabel itemName;
	
	public UISprite cangetPic;
	public UISprite completPic;
	
	public GameObject goBtn;
	
	public UILabel progressLabel;
	public UILabel conditionLabel;
	
	public Transform Des;
	
	Texture bgNormal;
	Texture bgSelect;


	public void Selected(bool selected){
		bg.mainTexture = selected ? bgSelect : bgNormal;
	}
	
	
	public void ShowDes(bool flag){
		Des.gameObject.SetActive(flag);
	}
	
	void itemInfOnPress(GameObject go,bool flag){
		// Parsed on both press and release. ushort.Parse throws FormatException if the texture
		// name is not a number.
		ushort typeid =  ushort.Parse(go.GetComponent<UITexture>().mainTexture.name);
		
		if(flag){
			Common.Singleton<uiMgr>.Instance.showUi<UI_SmallPopInfo_Panel>(uiDefine.UI_TYPE.UI_SMALLPOPINFO,(ui)=>{
				UI_SmallPopInfo_Panel.SmallPopInfoStruct ss = new UI_SmallPopInfo_Panel.SmallPopInfoStruct();
				ss.typeId = typeid;
				ui.initData(ss);
				
				var posss = go.transform.position;
				// Places the popup 0.52 world units to the left of the icon, at the same height
				// and depth.
				ui.transform.position = new Vector3(posss.x-0.52f,posss.y,posss.z);
			});
		}else{
			Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SMALLPOPINFO);
		}
	}
	#endregion
}
