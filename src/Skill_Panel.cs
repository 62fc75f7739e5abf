/*
 * Runs a character's skill page: it clones eight skill slots from a template, shows each skill as
 * learned, unlockable or locked, shows a selected skill's description and upgrade cost, and sends
 * upgrade requests. Init builds the slots once, then a coroutine one frame later fills them
 * through SetSkillInfo and reselects a slot. SkillClick stores the selection in the curSelectSkill
 * fields, which SkillLvUp validates against before calling SkillUp. cbSkillLvUp plays feedback and
 * repaints through the same two methods. A slot is found either by its position name "SkillN" or,
 * in GetSkillTran, by its icon texture's name matching the skill id.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Common;

public class Skill_Panel : MonoBehaviour
{
	Transform button_Skill1;    
	Transform button_SkillLvUp;
	/// <summary>
	/// Slot number of the selection, 1 to 8; 0 means nothing has been selected yet, which _Init
	/// uses to pick the first slot.
	/// </summary>
	private int curSelectSkillPos;
	private int curSelectSkillLv;
	private ushort curSelectSkillId;
	public Transform SkillSelect;
	private UI_RoleInfo_Panel urp;
	/// <summary>
	/// Set to true on every Init call, including calls that return early; nothing in this class
	/// reads it.
	/// </summary>
	public bool initState;
	
    void Awake()
    {
		button_SkillLvUp = transform.Find("Upgrade_Button");
		UIEventListener.Get(button_SkillLvUp).SetHande(SkillLvUp);
		BtnGuideRegisterMgr.Instance.Register(button_SkillLvUp.gameObject, "10015,3|10017,3");	
    }
	/// <summary>
	/// Local position of slot i inside SkillIcon_List for i from 1 to 8; any other i gets
	/// Vector3.zero.
	/// </summary>
	Vector3 getPos(int i)
	{
		Vector3 v = Vector3.zero;
		switch(i)
		{
		case 1:
			 v = new Vector3(102.1f,-334.3f,0f);
			break;
		case 2:
			v = new Vector3(119f,-235f,0f);
			break;
		case 3:
			v = new Vector3(29.4f,-422f,0f);
			break;
		case 4:
			v = new Vector3(101.7f,-136.7f,0f);
			break;
		case 5:
			v = new Vector3(-71.6f,-464.2f,0f);
			break;
		case 6:
			v = new Vector3(-343.5f,-124.2f,0f);
			break;
		case 7:
			v = new Vector3(-278.3f,-46.6f,0f);
			break;
		case 8:
			v = new Vector3(-358.3f,-221f,0f);
			break;
		}
		return v;
	}
	/// <summary>
	/// flag表示刷新技能panel的标志
	/// </summary>
    public void Init(UI_RoleInfo_Panel _urp,bool flag)
    {
		// With flag false and a panel already bound, Init does nothing more, so a rebuild only
		// happens on first use or through Refresh.
		initState = true;
		if (!flag && urp != null) {
			return;
		}
			
		urp = _urp;
		GameObject Skill = transform.Find ("SkillItem").gameObject;
		// The unlock animation and its lock-label panel sort one and two steps above the owning
		// role panel so they draw over it.
		Skill.transform.Find ("Mask_Toggel/deblock").GetComponent<SpinePlugin> ().SetSortOrder(urp.gameObject.GetComponent<UIPanel>().sortingOrder + 1);
		Skill.transform.Find ("Mask_Toggel/deblock/panel").GetComponent<UIPanel> ().sortingOrder = urp.gameObject.GetComponent<UIPanel> ().sortingOrder + 1;
		Skill.transform.Find ("Mask_Toggel/deblock/panel").GetComponent<UIPanel> ().depth = urp.gameObject.GetComponent<UIPanel> ().sortingOrder + 2;
		GameObject skillIconList = transform.Find ("SkillIcon_List").gameObject;
		if (SkillSelect == null) {
			SkillSelect = transform.Find ("rotate");
		}
		// Slots are cloned only while the list is empty, so later calls reuse the existing eight
		// and skip re-registering handlers.
		if (skillIconList.transform.childCount <= 0) {
			for (int i = 0; i < 8; i++) {
				GameObject add = NGUITools.AddChild (skillIconList, Skill);
				add.name = "Skill" + (i + 1);
				add.transform.localPosition = getPos (i + 1);
				// Slots 1 and 6 (i is 0 and 5) are drawn 10% larger than the rest.
				if (i == 0 || i == 5) {
					add.transform.localScale = new Vector3 (1.1f, 1.1f, 1.1f);
				} else {
					add.transform.localScale = Vector3.one;
				}
				add.SetActive (true);

				// The handler's params are the skill id for this job and slot, then the slot
				// number; SkillClick unboxes them as ushort and int.
				UIEventListener.Get (transform.Find ("SkillIcon_List/Skill" + (i + 1))).SetHande (SkillClick, GameData.Instance.getSkillId (GameData.Instance._roleInfo.job, (byte)(i + 1)), i + 1);
				if (i == 0) {
					BtnGuideRegisterMgr.Instance.Register (transform.Find ("SkillIcon_List/Skill" + (i + 1)).gameObject, "10015,2");	
				}
				if (i == 1) {
					BtnGuideRegisterMgr.Instance.Register (transform.Find ("SkillIcon_List/Skill" + (i + 1)).gameObject, "10017,2");	
				}
			}
		}
		// The coroutine runs on comStart rather than on this component.
		comStart.Instance.StartCoroutine (_Init ());
    }
	IEnumerator _Init()
	{
		// Waits one frame before filling the slots, after the clones from Init exist.
		yield return null;
		SetSkillInfo(urp.dr);
		button_Skill1 = transform.Find ("SkillIcon_List/Skill1");
		// With no earlier selection, the first skill key is shown in slot 1; otherwise the earlier
		// skill is reselected through its icon texture. Both only run while this panel is active.
		if (curSelectSkillPos == 0) {
			if (transform.gameObject.activeSelf) {
				SkillClick (button_Skill1.gameObject, urp.dr.roleInfo.dSkillInfo.Keys.First (), 1);
			}
		} else {
			if (transform.gameObject.activeSelf) {
				SkillClick (GetSkillTran (curSelectSkillId).gameObject, curSelectSkillId, curSelectSkillPos);
			}
		}
	}

	/// <summary>
	/// Assumes the dictionary keys come in slot order: the n-th key fills Skill(n).
	/// </summary>
	void SetSkillInfo(UI_RoleInfo_Panel.D_RoleInfo d_roleInfo)
	{
		//角色技能表现 //技能id有序
		int pos = 0;
		foreach (ushort id in d_roleInfo.roleInfo.dSkillInfo.Keys){
			transform.Find("SkillIcon_List/Skill"+(pos+1)+"/LvSprite/LV_Label").GetComponent<UILabel>().text = d_roleInfo.roleInfo.dSkillInfo[id].ToString();
			// The slot index goes in as user data because the callback may run after pos has moved
			// on; the lambda reads p, not pos.
			resLoad.Instance.loadResAsync<Sprite>("Icon/skill/"+id,pos,delegate(Sprite t, object p) {
				UITexture ut = transform.Find("SkillIcon_List/Skill"+((int)p+1)+"/SkillIcon").GetComponent<UITexture>();
				ut.mainTexture = t.texture;
			});
			// Level above 0 means learned. At level 0, a role level at or above learnLv makes the
			// slot clickable with a looping unlock animation. A lower role level blanks the level
			// label, shows the required level, and disables the collider.
			if(d_roleInfo.roleInfo.dSkillInfo[id]!=0){
				transform.Find("SkillIcon_List/Skill"+((int)pos+1)).GetComponent<BoxCollider>().enabled = true;
				transform.Find("SkillIcon_List/Skill"+(pos+1)+"/Mask_Toggel").gameObject.SetActive(false);
				transform.Find("SkillIcon_List/Skill"+(pos+1)+"/LvSprite").gameObject.SetActive(true);
				transform.Find("SkillIcon_List/Skill"+(pos+1)+"/Select_Toggel").GetComponent<UISprite>().spriteName = "js__0013_jig";

			}else{
				if(d_roleInfo.roleInfo.lv >= GameData.Instance._ldb.getSkillDesInfo(id).learnLv){
					transform.Find("SkillIcon_List/Skill"+(pos+1)+"/Mask_Toggel/deblock/panel/Lock").GetComponent<UILabel>().text = "可解锁";
					SpinePlugin deblock = transform.Find("SkillIcon_List/Skill"+(pos+1)+"/Mask_Toggel/deblock").GetComponent<SpinePlugin>();
					if(deblock != null){
						deblock.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string s) => {}, new string[]{"anim_1"}));
					}
					transform.Find("SkillIcon_List/Skill"+(pos+1)).GetComponent<BoxCollider>().enabled = true;
					transform.Find("SkillIcon_List/Skill"+(pos+1)+"/Select_Toggel").GetComponent<UISprite>().spriteName = "js__0013_jig";
					transform.Find("SkillIcon_List/Skill"+(pos+1)+"/LvSprite").gameObject.SetActive(false);
					transform.Find("SkillIcon_List/Skill"+(pos+1)+"/Mask_Toggel").gameObject.SetActive(true);
				}else{
					transform.Find("SkillIcon_List/Skill"+(pos+1)+"/LvSprite/LV_Label").GetComponent<UILabel>().text = string.Empty;
					transform.Find("SkillIcon_List/Skill"+(pos+1)+"/Mask_Toggel/deblock/panel/Lock").GetComponent<UILabel>().text = GameData.Instance._ldb.getSkillDesInfo(id).learnLv +"级解锁";
					transform.Find("SkillIcon_List/Skill"+(pos+1)).GetComponent<BoxCollider>().enabled = false;
				}
			}

			// Advanced once per key, whatever the skill's state.
			pos++;
				
		}
	}
	/// <summary>
	/// Fills the detail area for one skill. _params must be a boxed ushort id followed by a boxed
	/// int slot; other boxed types throw on unboxing.
	/// </summary>
	void SkillClick(GameObject go,params object[] _params)
	{
		//技能描述
		//技能属性
		
		if (go != null) {
			// Moves the selection marker under the clicked slot; a null go keeps the marker where
			// it was but still updates the details.
			SkillSelect.SetParent (go.transform);
			SkillSelect.localPosition = Vector3.zero;
			SkillSelect.localScale = Vector3.one;
		}
		curSelectSkillId = (ushort)_params [0];
		int pos = (int)_params [1];

		curSelectSkillPos = pos;

		short lv = urp.dr.roleInfo.dSkillInfo[curSelectSkillId];
		curSelectSkillLv = lv;
        //技能等级
		transform.Find("SkillIcon_Sprite/Sprite/LV_Label").GetComponent<UILabel>().text = lv.ToString();
		PlayAni (pos);
		// Slots 6 to 8 are defensive skills. They have no upgrade button or cost; instead they
		// list the skills their level follows. Only one or two linked skills are handled; other
		// counts leave the Upneed children as they were.
		if (pos > 5) {//防御位技能
			transform.Find("SkillIcon_Sprite/Type/Lab").GetComponent<UILabel>().text = "防御位技能";

			transform.Find("Gold").gameObject.SetActive(false);

			button_SkillLvUp.gameObject.SetActive(false);

			List<ushort> l = GameData.Instance._ldb.getSkillDesInfo(curSelectSkillId).learnNeedSkill;
			transform.Find("Upneed").gameObject.SetActive(true);
			if(l.Count == 1)
			{
				GameObject go2 = transform.Find("Upneed/One").gameObject;
				go2.gameObject.SetActive(true);
				go2.GetComponent<UILabel>().text = GameData.Instance._ldb.getSkillDesInfo(l[0]).name;
				// Clicking a linked skill's name jumps to that skill through LabOnClick.
				UIEventListener.Get(go2).SetHande(LabOnClick,l[0]);
				transform.Find("Upneed/Two").gameObject.SetActive(false);
				transform.Find("Upneed/Lab").GetComponent<UILabel>().text = "（等级提升和"+GameData.Instance._ldb.getSkillDesInfo(l[0]).name+"同步）";
			}else if(l.Count == 2)
			{
				GameObject ogo = transform.Find("Upneed/Two").gameObject;
				ogo.gameObject.SetActive(true);
				ogo.transform.Find("Skill1").GetComponent<UILabel>().text = GameData.Instance._ldb.getSkillDesInfo(l[0]).name;
				ogo.transform.Find("Skill2").GetComponent<UILabel>().text = GameData.Instance._ldb.getSkillDesInfo(l[1]).name;

				UIEventListener.Get(ogo.transform.Find("Skill1")).SetHande(LabOnClick,l[0]);
				UIEventListener.Get(ogo.transform.Find("Skill2")).SetHande(LabOnClick,l[1]);

				transform.Find("Upneed/One").gameObject.SetActive(false);
				transform.Find("Upneed/Lab").GetComponent<UILabel>().text = "（等级提升和"+GameData.Instance._ldb.getSkillDesInfo(l[0]).name+","+GameData.Instance._ldb.getSkillDesInfo(l[1]).name+"同步）";
			}
			
			
		} else {
			transform.Find("SkillIcon_Sprite/Type/Lab").GetComponent<UILabel>().text = "攻击位技能";

			int coins = 0;
			int exp = 0;
			
			//技能按钮
			transform.Find("Gold").gameObject.SetActive(true);

			button_SkillLvUp.gameObject.SetActive(true);


			transform.Find("Upneed").gameObject.SetActive(false);
			

			// Cost is computed for the current level; each label turns red when the role's coins
			// or exp fall short.
			GameData.Instance.getRoleSkillUpNeedExpAndCoins(curSelectSkillId,(short)curSelectSkillLv,ref coins,ref exp);
			
			UILabel ucoinsLab = transform.Find("Gold/Value_Coins").GetComponent<UILabel>();
			UILabel uexpLab = transform.Find("Gold/Value_Exp").GetComponent<UILabel>();
			ucoinsLab.text = (coins).ToString();
			uexpLab.text = (exp).ToString();
			if(urp.dr.roleInfo.coins >= coins){
				ucoinsLab.effectColor = new Color(116/255f,87/255f,65/255f);
				ucoinsLab.color = new Color(1f,1f,1f);

			}else
			{
				ucoinsLab.effectColor = new Color(104/255f,58/255f,59/255f);
				ucoinsLab.color = new Color(246/255f,0/255f,0/255f);
			}
			if(urp.dr.roleInfo.exp >= exp)
			{
				uexpLab.GetComponent<UILabel>().effectColor = new Color(116/255f,87/255f,65/255f);
				uexpLab.GetComponent<UILabel>().color = new Color(1,1,1f);
			}else
			{
				uexpLab.GetComponent<UILabel>().effectColor = new Color(104/255f,58/255f,59/255f);
				uexpLab.GetComponent<UILabel>().color = new Color(246/255f,0/255f,0/255f);
			}
			// Re-enables the upgrade button that SkillLvUp disables before sending a request.
			button_SkillLvUp.GetComponent<BoxCollider>().enabled = true;
		}

        resLoad.Instance.loadResAsync<Texture>("Icon/Skill/"+curSelectSkillId,null,delegate(Texture _t, object g) {
			transform.Find("SkillIcon_Sprite/SkillIcon").GetComponent<UITexture>().mainTexture = _t;
		});
		
		ldbDefine.SKILL_DES skillDes = GameData.Instance._ldb.getSkillDesInfo(curSelectSkillId);
		transform.Find("SkillIcon_Sprite/SkillName_Label").GetComponent<UILabel>().text = skillDes.name;
		
		// The description is indented with a space and an ideographic space, and its formulas are
		// evaluated at the current level.
		transform.Find("SkillExplain2_Label").GetComponent<UILabel>().text = " \u3000"+ChatString.ParseMathStr(skillDes.des,curSelectSkillLv,true);
		resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared",null,delegate(UIAtlas a, object g) {
			transform.Find("Gold/Coins").GetComponent<UISprite>().atlas = a;
		});

		string str = string.Empty;
		// Every extra line is prefixed with a newline, so the joined text also starts with one.
		for(int i=0; i<skillDes.lsDes.Count;i++){
			str+="\n"+skillDes.lsDes[i];
		}
		transform.Find("SkillExplain_Label").GetComponent<UILabel>().text = ChatString.ParseMathStr(str,curSelectSkillLv,true);
	}
	/// <summary>
	/// Checks run in order: a valid slot, skill level below role level, and, for any skill but the
	/// first key, a level below the job's slot-1 skill. Exp and coins come last. The first failure
	/// shows a message and stops.
	/// </summary>
	void SkillLvUp(GameObject go,params object[] _params)
	{
		if (curSelectSkillPos > 8 || curSelectSkillPos <=0) {
			UI_MsgBox.Instance.NewBox("请选择需要升级的技能");
			return;
		}

		if (curSelectSkillLv >= urp.dr.roleInfo.lv) {
			UI_MsgBox.Instance.NewBox("你的人物等级不足");
			return;
		}
		if(curSelectSkillId != urp.dr.roleInfo.dSkillInfo.Keys.First()){
			if(curSelectSkillLv >= urp.dr.roleInfo.dSkillInfo[GameData.Instance.getSkillId(urp.dr.roleInfo.job,1)]){
				UI_MsgBox.Instance.NewBox("你的主技能等级不足");
				return;
			}

		}
		//判断技能点
		int coins = 0;
		int exp = 0;
		GameData.Instance.getRoleSkillUpNeedExpAndCoins(curSelectSkillId,(short)curSelectSkillLv,ref coins,ref exp);
		if(urp.dr.roleInfo.exp < exp){
			UI_MsgBox.Instance.NewBox("你的经验不足");
			return;
		}
		if(urp.dr.roleInfo.coins < coins)
		{
			UI_MsgBox.Instance.NewBox("你的金币不足");
			return;
		}

        // Disabling the clicked button blocks repeat requests until SkillClick turns it back on.
        go.GetComponent<BoxCollider>().enabled = false;
        urp.dr.SkillUp(curSelectSkillId);
    }
	public void cbSkillLvUp(ushort skillId)
	{
		// Level 1 means the skill was just unlocked. The lock panel is hidden and anim_2 plays
		// once; the repaint waits for its completion callback. This branch finds the slot through
		// curSelectSkillId, not skillId.
		if (urp.dr.roleInfo.dSkillInfo[skillId]  ==1) {
			GetSkillTran (curSelectSkillId).Find ("Mask_Toggel/deblock/panel").gameObject.SetActive (false);
			GetSkillTran (curSelectSkillId).Find ("Mask_Toggel/deblock").GetComponent<SpinePlugin> ().play (
				new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (string s) => {
					SetSkillInfo(urp.dr);
					SkillClick (GetSkillTran (curSelectSkillId).gameObject, curSelectSkillId, curSelectSkillPos);
				}, new string[]{"anim_2"}));
			PlayEffect.Play(EFFECT_TYPE.JN_UNLOCK);
		}else{
			resLoad.Instance.loadRes("Prefab/spine/ui/skill_up",delegate(UnityEngine.Object obj) {
				GameObject go = MonoBehaviour.Instantiate(obj)as GameObject;
				go.transform.SetParent(GetSkillTran(skillId));
				go.transform.localPosition = Vector3.zero;
				// The spawned upgrade effect is scaled by 100 and sorted two steps above the role
				// panel, one above the unlock animation. It destroys itself when anim_1 reports
				// back.
				go.transform.localScale =new Vector3(100f,100f,100f);
				SpinePlugin sp = go.GetComponent<SpinePlugin>();
				sp.SetSortOrder(urp.gameObject.GetComponent<UIPanel>().sortingOrder + 2);
				sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (string name)=>{
					if(name == "anim_1") 
						Destroy(sp.gameObject);
				}, new string[]{"anim_1"}));
			});
			// Unlike the unlock branch, the repaint here does not wait for the effect to load or
			// finish.
			SetSkillInfo(urp.dr);
			SkillClick (GetSkillTran (curSelectSkillId).gameObject, curSelectSkillId, curSelectSkillPos);
			
		}


	}
	
	/// <summary>
	/// Forces a full Init with the panel already bound, which also restarts the delayed fill and
	/// reselection.
	/// </summary>
	public void Refresh()
	{
		Init(urp,true);
	}
	/// <summary>
	/// Each job's array holds idle at 0 and one animation per slot at 1 to 8. For example, slot 3
	/// plays "skill2", then idle as the last entry. Index 0 picks a random entry instead.
	/// </summary>
	void PlayAni(int skillIndex)
	{
		string[] JJAni = new string[]{"idle","attack1","skill1","skill2","skill3","skill4","skill5","skill6","skill7"};
		string[] FYAni = new string[]{"idle","attack1","skill1","skill2","skill3","skill4","skill5","skill6","skill7"};
		string[] SRAni = new string[]{"idle","attack1","skill1","skill2","skill3_1","skill4_1","skill5","skill6","skill7"};
		string[] YHAni = new string[]{"idle","attack1","skill1","skill2","skill3","skill4","skill5","skill6","skill7"};


		string[] playAnis = null;

		switch(urp.dr.roleInfo.job)
        {
		case dataDefine.JOB.JOB_JJ:
			playAnis = JJAni;
			break;
		case dataDefine.JOB.JOB_FY:
			playAnis = FYAni;
			break;
		case dataDefine.JOB.JOB_SR:
			playAnis = SRAni;
			break;
		case dataDefine.JOB.JOB_YH:
			playAnis = YHAni;
			break;
		default:
			Debug.Log("职业错误");
			break;

        }
		// Only indexes above the array length (9) are rejected, so slot numbers 1 to 8 always
		// index in range.
		if (skillIndex > playAnis.Length) {
			return;
		}
		if (skillIndex == 0) {
			int index = UnityEngine.Random.Range(0,playAnis.Length);
			SPINE_PLUGIN_ANIM_INFO info = new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string s) => {}, new string[]{playAnis[index], playAnis[0]});
			urp.Actor.sp.play(info);
		} else {
			// Only this branch checks for a missing actor animator.
			if (urp.Actor.sp != null){
				SPINE_PLUGIN_ANIM_INFO info = new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string s) => {}, new string[]{playAnis[skillIndex], playAnis[0]});
				urp.Actor.sp.play(info);
			}

		}
	}
	void LabOnClick(GameObject go, params object[] ob)
	{
		ushort skillId  = (ushort)ob[0];
		if (urp.dr.roleInfo.lv >= GameData.Instance._ldb.getSkillDesInfo(skillId).learnLv) {
			Transform skillput = transform.Find("SkillIcon_List");
			// Every slot whose icon texture name matches is selected in turn, without stopping at
			// the first match.
			for(int i =0;i < skillput.childCount;i++)
			{
				string name = skillput.GetChild(i).Find(("SkillIcon")).GetComponent<UITexture>().mainTexture.name;
				if(name == skillId.ToString())
				{
					SkillClick(skillput.GetChild(i).gameObject,skillId,i+1);
				}
			}
		} else {
			UI_MsgBox.Instance.NewBox("该技能还没解锁");
		}
		
	}
	/// <summary>
	/// Returns the slot whose icon texture is named with the id's decimal digits. It only works
	/// once the icons have loaded with such names, and it returns null when no slot matches.
	/// </summary>
	Transform GetSkillTran(ushort id)
    {
		Transform skillput = transform.Find("SkillIcon_List");
		for(int i =0;i < skillput.childCount;i++)
		{
			string name = skillput.GetChild(i).Find(("SkillIcon")).GetComponent<UITexture>().mainTexture.name;
			if(name == id.ToString())
			{
				return skillput.GetChild(i);
			}
		}
		return null;
	}

	}
