/*
 * Shows one daily question picked at random from the pool matching the role's job and level band,
 * and tags each answer button with whether it is correct. A click shows the correct or error view,
 * reports a correct answer, calls closeCb and closes the panel 1.5 seconds later. While shown,
 * fc_dayAnswer shows the gained exp as an item popup.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using dataDefine;
using structDefine;
using ldbDefine;

public class UI_Question_Panel:_baseUi {

	Transform Question;
	Transform Result;

	public Action closeCb;
	DAYQUESTIONTYPE condition1;
	/// <summary>
	/// Stays ROLE until the role reaches level 10, and the filter below never matches ROLE.
	/// </summary>
	DAYQUESTIONTYPE condition2 = DAYQUESTIONTYPE.ROLE;
	
	private void Awake() {
		Question = transform.Find("Question");
		Result = transform.Find("Result");
	}
	
	public override void initData (object data)	{
		// data must be the close Action; it runs both on the close button and after an answer.
		closeCb = (Action)data;
		List<DayQuestion.questionStruct> list = GameData.Instance._ldb.getQuestionList;
		switch (GameData.Instance._roleInfo.job) 
		{
		// Any other job leaves condition1 unchanged.
		case JOB.JOB_JJ:condition1 = DAYQUESTIONTYPE.JJ;break;
		case JOB.JOB_FY:condition1 = DAYQUESTIONTYPE.FY;break;
		case JOB.JOB_SR:condition1 = DAYQUESTIONTYPE.SR;break;
		case JOB.JOB_YH:condition1 = DAYQUESTIONTYPE.YH;break;
		}
		// Walks 0, 10, ... 100 and keeps the highest band reached, capped at LEVEL60; level 37
		// ends on LEVEL30 and breaks at i = 40.
		for (int i = 0; i <= 100; i+=10) 
		{
			if (i <= GameData.Instance._roleInfo.lv)
			{
				switch (i) 
				{
				case 10:
					condition2 = DAYQUESTIONTYPE.LEVEL10;
					break;
				case 20:
					condition2 = DAYQUESTIONTYPE.LEVEL20;
					break;
				case 30:
					condition2 = DAYQUESTIONTYPE.LEVEL30;
					break;
				case 40:
					condition2 = DAYQUESTIONTYPE.LEVEL40;
					break;
				case 50:
					condition2 = DAYQUESTIONTYPE.LEVEL50;
					break;
				case 60:
					condition2 = DAYQUESTIONTYPE.LEVEL60;
					break;
				}
			}else
			{
				break;
			}
		}

		List<DayQuestion.questionStruct> tempList = new List<DayQuestion.questionStruct>();
		// Keeps NORMAL questions, the job's questions and the current band's questions; ROLE
		// questions skip the band test.
		for (int i = 0; i < list.Count; i++) {
			if (list[i].type == DAYQUESTIONTYPE.NORMAL)
			tempList.Add(list[i]);
			if (list[i].type == condition1)
			tempList.Add(list[i]);
			if (list[i].type == DAYQUESTIONTYPE.ROLE)
			continue;
			if (list[i].type == condition2)
			tempList.Add(list[i]);

		}
		System.Random rd = new System.Random();
		// The upper bound of Next is exclusive, so index lies in 0..Count-1; an empty pool makes
		// tempList[index] throw.
		int index = rd.Next(0, tempList.Count);
		DayQuestion.questionStruct singleQuestion = tempList[index];
		transform.Find("Question/Question").GetComponent<UILabel>().text = singleQuestion.topic;
		Transform Answer = transform.Find("Question/Answer");
		// Buttons beyond the answer count are left untouched; correctness is matched by answer
		// text, so repeated text marks every matching button correct.
		for (int i = 0; i < Answer.childCount; i++) {
			if (i < singleQuestion.lsAnswers.Count)
			{
				Answer.GetChild(i).transform.Find("Lab").GetComponent<UILabel>().text = singleQuestion.lsAnswers[i];
				if (singleQuestion.lsAnswers[i] == singleQuestion.answer) {
					UIEventListener.Get(Answer.GetChild(i).gameObject).SetHande(answerClick,true);
				}else{
					UIEventListener.Get(Answer.GetChild(i).gameObject).SetHande(answerClick,false);
				}
			}
		}
	}
	
	/// <summary>
	/// Textures arrive asynchronously, but cb_finished runs right away, so the panel can appear
	/// before its art is set.
	/// </summary>
	public override void initRes (Action<UnityEngine.Object> cb_finished)
	{
		//题库 背景
		resLoad.Instance.loadResAsync<Texture>("BigBg/ui/question/dt_di",null,delegate(Texture t, object go) {
			transform.Find("Question/Fram/BG").GetComponent<UITexture>().mainTexture = t;
		});
		//边框上
		resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangs2",null,delegate(Texture t, object go) {
			transform.Find("Question/Fram/Head").GetComponent<UITexture>().mainTexture = t;
		});
		//边框下
		resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangx2",null,delegate(Texture t, object go) {
			transform.Find("Question/Fram/Foot").GetComponent<UITexture>().mainTexture = t;
		});
		//标题
		resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/titles",null,delegate(Texture t, object go) {
			transform.Find("Question/Fram/Title").GetComponent<UITexture>().mainTexture = t;
		});
		//对错
		resLoad.Instance.loadResAsync<Texture>("BigBg/ui/popTick/tck_k8",null,delegate(Texture t, object go) {
			transform.Find("Result/correct").GetComponent<UITexture>().mainTexture = t;
			transform.Find("Result/error").GetComponent<UITexture>().mainTexture = t;

		});
		resLoad.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao",null,delegate(Texture t, object p) {
			transform.Find("Question/Mask").GetComponent<UITexture>().mainTexture = t;
		});
		//关闭按钮
		resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared",null,delegate(UIAtlas _a,object go) {
			UISprite sp = transform.Find("Question/Fram/Close").GetComponent<UISprite>();
			sp.atlas = _a;
			sp.spriteName = "close1";
			// The close handler is attached only once the atlas has loaded.
			UIEventListener.Get(sp.gameObject).SetHande(Close);

		});
		cb_finished(this);
		setFont(transform);
	}
	
	/// <summary>
	/// Resets to the question view so the next showing starts from the question.
	/// </summary>
	public override void onHide ()
	{
		cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_dayAnswer,cbDayAnswoer);
		Question.gameObject.SetActive(true);
		Result.gameObject.SetActive(false);

	}
	
	public override void onShow ()
	{
		cmdAssign.Instance.Register(cmdAssign.CMD.fc_dayAnswer,cbDayAnswoer);
	}
	
	public override void setSortOrder (int sortOrder) 
	{
		UIPanel p = transform.GetComponent<UIPanel>();
		p.sortingOrder = sortOrder;
		p.depth = sortOrder;
	}

	void Close(GameObject go,params object[] _params) {
		closeCb();
		uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_QUESTION);
	}

	void answerClick(GameObject go,params object[] _params) 
	{
		// _params[0] is the correctness flag bound in initData.
		bool flag = (bool)_params[0];
		showResult(flag);
	}

	void showResult (bool flag) {
		Question.gameObject.SetActive(false);
		Result.gameObject.SetActive(true);
		if (flag) 
		{
			Result.Find("correct").gameObject.SetActive(true);
			Result.Find("error").gameObject.SetActive(false);
			// Only a correct answer is reported through sendPack.
			sendPack.AnswerCorrect(true);
		}else{
			Result.Find("correct").gameObject.SetActive(false);
			Result.Find("error").gameObject.SetActive(true);
		}
		// closeCb runs at once here, before the delayed close.
		closeCb();
		StartCoroutine(close());

	}

	IEnumerator close() {
		yield return new WaitForSeconds(1.5f);
		uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_QUESTION);
	}

	void cbDayAnswoer(object[] objs)
	{
		// objs[0] is the exp amount, narrowed to short for the item popup.
		int exp = (int)objs[0];
		short type = (short)objs[1];//此处只是为了显示答题的提示 与逻辑无关

		itemCount item = new itemCount(22222, (short)exp);
		UI_ItemPlusMgr.Instance.NewPlus(item);
	}

}
