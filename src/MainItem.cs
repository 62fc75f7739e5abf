/*
 * Fills one task-list entry from a Task.Task. Awake gives every descendant UILabel the shared game
 * font. InitData stores the textures passed in, then sets the name, icon, type flag and
 * description. Selected swaps the background between the stored normal and selected textures.
 * InitData must run before Selected, because until then both stored textures are null.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainItem : MonoBehaviour {

	public UITexture bg;
	public UISprite taskIcon;
	public UITexture taskFlag;
	public UILabel taskName;
	public UILabel taskDes;
	public UILabel Des;
	Texture bgNormal;
	Texture bgSelect;
	Texture zxFlag;
	Texture fxFlag;
	public Task.Task info;

	void Awake(){

		setLabelFont (this.transform, Common.Singleton<GameData>.Instance._font2);
	}

	public void InitData(Task.Task mainTaskInfo, Texture _bgNormal,Texture _bgSelect,Texture _zxFlag,Texture _fxFlag){
		
		info = mainTaskInfo;
		bgNormal = _bgNormal;
		bgSelect = _bgSelect;
		zxFlag = _zxFlag;
		fxFlag = _fxFlag;
		// Only Main and Branch tasks get a flag texture, and a null texture is skipped. For any
		// other case taskFlag keeps whatever it showed before.
		switch(mainTaskInfo.type){
		case Task.TaskType.Main:
			if(zxFlag!=null){taskFlag.mainTexture = zxFlag;}
			break;
		case Task.TaskType.Branch:
			if(fxFlag!=null){taskFlag.mainTexture = fxFlag;}
			break;
		default:
			break;
		}
		taskName.text = mainTaskInfo.name;
		taskIcon.spriteName = mainTaskInfo.iconPic;
		var dic = mainTaskInfo.dicTypeTaskCondition;
		taskDes.text = mainTaskInfo.describe;
		// The first Collect or LevelUp condition met in the dictionary's enumeration order adds a
		// progress line. For example, nowAmount 3 and tarAmount 10 give the description followed
		// by "(3/10)". With no such condition the plain description set above stays.
		foreach(KeyValuePair<ushort,Task.TaskCondition> kvp in dic){
			if(kvp.Value.tarCondition.type == Task.E_ConditionType.Collect){
				taskDes.text = mainTaskInfo.describe+"\r\n("+kvp.Value.nowAmount+"/"+kvp.Value.tarCondition.tarAmount+")";
				break;
			}else if(kvp.Value.tarCondition.type == Task.E_ConditionType.LevelUp){
				taskDes.text = mainTaskInfo.describe+"\r\n("+kvp.Value.nowAmount+"/"+kvp.Value.tarCondition.tarAmount+")";
				break;
			}
		}

	}

	//find all label to set font
	void setLabelFont(Transform t,Font font){
		// Walks all descendants depth-first, not only direct children. A UILabel on the root
		// transform itself is not changed.
		for (int i = 0; i < t.childCount; i++) {

			UILabel ul = (UILabel)t.GetChild(i).GetComponent<UILabel>();
			if(ul != null){
				ul.trueTypeFont = font;
			}
			setLabelFont(t.GetChild(i),font);
		} 
	}

	public void Selected(bool selected){
		bg.mainTexture = selected ? bgSelect : bgNormal;
	}

}
