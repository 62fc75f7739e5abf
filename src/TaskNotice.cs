/*
 * A lazily created singleton that shows in-world notices for task events. Init subscribes Finish
 * and GetNewTask to the role's task manager events. Both handlers go through LoadPanel, which
 * builds the notice panel on first use and then runs their callback. Finish plays a banner
 * animation for table entries with update 2, plays the completion effect and sends the money, exp
 * and job item rewards on. GetNewTask stacks a cloned notice row for each new task and clears them
 * all after ten seconds.
 */
using System;
using UnityEngine;
using Task;
using System.Collections;
using System.Collections.Generic;
using ldbDefine;
using structDefine;

public class TaskNotice
{
	GameObject panel;
	List<Transform> lsTaskNameLabs = new List<Transform>();

	List<GameObject> objList = new List<GameObject>();
	private static TaskNotice _instance;
	public static TaskNotice Instance
	{
		get { 
			if(_instance == null)
				_instance = new TaskNotice();
			return _instance;
		}
	}
	public TaskNotice(){
		
	}

	public void Init(){
		// Subscribes through _instance, so Instance must have been read first. Each extra Init
		// call adds the handlers again, and each notice is then shown once per subscription.
		Common.Singleton<GameData>.Instance._roleInfo.taskMgr.finishEvent += _instance.Finish;
		Common.Singleton<GameData>.Instance._roleInfo.taskMgr.getEvent += _instance.GetNewTask;
	}

	void Finish(object sender, TaskFinishArgs e)
	{
		LoadPanel(()=>{
			// Only entries with update 2 get the animated banner. The others go straight to the
			// effect and the rewards.
			byte update = Common.Singleton<GameData>.Instance._ldb.getTaskStructByTaskId(e.taskID).update;
			if(update == 2){
				var sp = panel.transform.Find("task").GetComponent<SpinePlugin>();
				if(!sp.gameObject.activeSelf){
					sp.gameObject.SetActive(true);
				}
				// When the one-shot "anim_1" ends, the banner hides and every label created for it
				// is destroyed. Labels from overlapping finishes are therefore cleared together.
				sp.play( new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,(ani)=>{
					
					sp.gameObject.SetActive(false);
					for(int i = 0 ; i < lsTaskNameLabs.Count; i++){
						GameObject.Destroy(lsTaskNameLabs[i].gameObject);
					}
					lsTaskNameLabs.Clear();

				},"anim_1"));
				
				var label = new GameObject().AddComponent<UILabel>();
				lsTaskNameLabs.Add(label.transform);
				
				Common.COM.SetLayer(label.transform,"UI");
				
				// Parenting the label to the "wz_z" bone makes it follow the animation. The 0.01
				// scale fits the world-space panel.
				label.transform.parent = sp.getBone("wz_z").transform;
				label.transform.localPosition = Vector3.zero;
				label.transform.localScale = Vector3.one*0.01f;
				label.trueTypeFont =Common.Singleton<GameData>.Instance._font2;
				label.fontSize = 24;
				label.effectStyle = UILabel.Effect.Outline8;
				label.effectColor = new Color(0,0,0);
				label.overflowMethod = UILabel.Overflow.ResizeFreely;
				
				label.text = "[fff2ac]"+Common.Singleton<GameData>.Instance._ldb.getTaskStructByTaskId(e.taskID).taskName+"[-]";
			}
			PlayEffect.Play(EFFECT_TYPE.TASK_OK);
			//reward item
			TaskStruct _taskStruct = Common.Singleton<GameData>.Instance._ldb.getTaskStructByTaskId(e.taskID);



			//奖励物品
			Dictionary<string, itemCount> lsRewardItem = _taskStruct.reward.dicItems;
			itemCount ic = new itemCount ();
			// A moneyType of 1 or 2 chooses the type id; any other value leaves typeId at its
			// default. Money and exp are cast to short, so in the default unchecked context values
			// above 32767 wrap to negative.
			if(_taskStruct.reward.moneyType == 1){
				ic.typeId = 11097;//金币
			}else if(_taskStruct.reward.moneyType == 2){
				ic.typeId = 11098;//钻石
			}
			ic.count = (short)_taskStruct.reward.money;

			itemCount ic1 = new itemCount ();
			ic1.typeId = 22222;//经验
			ic1.count = (short)_taskStruct.reward.exp;

			List<itemCount> plusResult = new List<itemCount>();
			plusResult.Add(ic);
			plusResult.Add(ic1);

			string str = "0";
			// The role's job selects a reward key from "1" to "4", and any other job uses "0".
			// Only a key present in the dictionary adds a job item.
			switch(Common.Singleton<GameData>.Instance._roleInfo.job){
			case dataDefine.JOB.JOB_JJ:
				str = "1";
				break;
			case dataDefine.JOB.JOB_FY:
				str = "2";
				break;
			case dataDefine.JOB.JOB_SR:
				str = "3";
				break;
			case dataDefine.JOB.JOB_YH:
				str = "4";
				break;
			}
			if(lsRewardItem.ContainsKey(str)){
				plusResult.Add(lsRewardItem[str]);

			}
			//结果大于0才显示
			if(plusResult.Count>0){
				

				// plusResult always holds the money and exp entries here, so NewPlus receives them
				// every time.
				Common.Singleton<UI_ItemPlusMgr>.Instance.NewPlus(plusResult);
			}
		});
	}

	void GetNewTask(object sender, TaskGetArgs e){

		// Tasks that are already owned produce no notice.
		if(!e.owned){
			LoadPanel(()=>{
				var newGO = panel.transform.Find ("taskUpdate").gameObject;
				
				Task.Task newAddTask = e.newTask;
				
				//添加新任务信息
				var nullGameObject = GameObject.Instantiate(newGO) as GameObject;
				nullGameObject.SetActive(true);
				nullGameObject.transform.parent = newGO.transform.parent;
				// Each clone sits 42 units above the template for every row already shown. For
				// example, the third notice is placed at +84.
				nullGameObject.transform.localPosition = newGO.transform.localPosition + new Vector3(0,objList.Count*42,0);
				nullGameObject.transform.localScale = Vector3.one;
				objList.Add(nullGameObject);
				
				(nullGameObject.transform.Find("Lab1").GetComponent<UILabel>()).trueTypeFont = Common.Singleton<GameData>.Instance._font2;
				(nullGameObject.transform.Find("Lab2").GetComponent<UILabel>()).trueTypeFont = Common.Singleton<GameData>.Instance._font2;
				(nullGameObject.transform.Find("taskName").GetComponent<UILabel>()).trueTypeFont = Common.Singleton<GameData>.Instance._font2;
				(nullGameObject.transform.Find("taskName").GetComponent<UILabel>()).text = newAddTask.name;
				
				(nullGameObject.transform.Find("taskDescribe").GetComponent<UILabel>()).trueTypeFont = Common.Singleton<GameData>.Instance._font2;
				(nullGameObject.transform.Find("taskDescribe").GetComponent<UILabel>()).text = newAddTask.describe;
				
				// Each new task starts its own ten-second timer. The first timer to end removes
				// every row, including rows added after it started.
				Common.DDOLSingleton<Common.comStart>.Instance.StartCoroutine(HideNotice());
			});
		}
	}

	void LoadPanel(Action loadFinish){

		// The first call loads and builds the panel; further calls reuse it, also calls made before
		// the load finishes.
		if (panel == null) {
			Common.Singleton<resLoad>.Instance.loadRes ("Prefab/ui/Task/TaskNoticePanel", (p) => {
				// A callback that finds the panel already built skips instantiation, so only one
				// panel is created.
				if (panel != null) {
					loadFinish();
					return;
				}
				panel = UnityEngine.Object.Instantiate (p) as GameObject;
				UnityEngine.Object.DontDestroyOnLoad(panel);
				// Needs a scene object named "DDOLGameObject". The 0.0027 scale sizes the UI panel
				// for world space.
				panel.transform.parent = GameObject.Find("DDOLGameObject").transform;
				panel.transform.localPosition = new Vector3(0, 10.65f,0);
				panel.transform.localScale = Vector3.one * 0.0027f;
				
				loadFinish();
			});
			
		} else {
			
			loadFinish();
		}
	}
	
	IEnumerator HideNotice(){
		yield return new WaitForSeconds(10);

		// Destroys every notice row shown so far and empties the list, so the next notice starts
		// again at the template's position.
		for (int i = 0; i < objList.Count; i++) {
			GameObject.Destroy(objList[i]);
		}
		objList.Clear();
	}
}
