/*
 * A popup that shows one pet skill and lets the player discard it by spending a configured item.
 * InitData stores the pet and slot and fills the icon, name, character-type label, description,
 * cost icon, cost amount and owned count. The forget button first checks that the bag holds the
 * configured item. It then asks for confirmation, hides the panel and passes the stored pet id and
 * slot to ForgetSkillFunc. Holding the cost icon shows a small item tip next to it, and releasing
 * closes the tip.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Common;
using dataDefine;
using structDefine;

public class ForgetSkill : MonoBehaviour
{
    public UITexture bg;
    public UITexture skillIcon;
    public UILabel skillName;
    public UILabel skillType;
    public UILabel skillDes;
    public UILabel needNumlable;
    public UITexture needItemIcon;
    public UITexture needItemBg;
    public GameObject fogetBtn;
    public UILabel hasNumLabel;

    /// <summary>
    /// Receives the pet id and slot index only after the player confirms; if it is unset,
    /// confirming just hides the panel.
    /// </summary>
    public Action<uint, byte> ForgetSkillFunc;
    private petInfo _info;
    private byte _index;

    /// <summary>
    /// Filled in Awake with the four character types; InitData throws KeyNotFoundException for a
    /// skill whose character is not one of these keys.
    /// </summary>
    Dictionary<PETCHARACTER, string> characterDic = new Dictionary<PETCHARACTER, string>();
       
    void Awake()
    {
		UIEventListener.Get(transform.Find("Bg/Mask")).SetHande(CLoseUI);
		UIEventListener.Get(fogetBtn).SetHande(ForgetSkillHandler);
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/playerInfo/cw_08_ywjn", null, (Texture t,object p) =>
            {
                bg.mainTexture = t;
            });

        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang7", null, (Texture t, object p) =>
            {
                needItemBg.mainTexture = t;
            });
		Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas atlas, object p) =>
		{
		});
		UIEventListener.Get(needItemIcon.gameObject).onPress = itemInfOnPress;
        skillName.trueTypeFont = Singleton<GameData>.Instance._font2;
        skillType.trueTypeFont = Singleton<GameData>.Instance._font2;
        skillDes.trueTypeFont = Singleton<GameData>.Instance._font2;
        needNumlable.trueTypeFont = Singleton<GameData>.Instance._font2;
        characterDic.Add(PETCHARACTER.CHARACTER_ALL, "全能型");
        characterDic.Add(PETCHARACTER.CHARACTER_WISDOM, "智慧型");
        characterDic.Add(PETCHARACTER.CHARACTER_FEROCITY, "凶猛型");
        characterDic.Add(PETCHARACTER.CHARACTER_STEADY, "稳重型");
    }

    private void ForgetSkillHandler(GameObject go, params object[] _params)
    {
        // With none of the configured item owned, the panel closes after the message and no
        // confirmation is shown.
        if (Singleton<GameData>.Instance._roleInfo.getItemByTypeId(Singleton<GameData>.Instance._ldb.getConfigInfo().delPetSkillNeedItem).itemCount.count == 0) 
        {
			DDOLSingleton<UI_MsgBox>.Instance.NewBox("背包里没有忘却丹");
			gameObject.SetActive(false);
            return;
        }
		// The panel is hidden before the callback runs; cancelling only closes the box and leaves
		// the panel open.
		DDOLSingleton<UI_MsgBox>.Instance.NewBox("确定忘却这个技能吗?", (x) =>
		{
			gameObject.SetActive(false);
			x.Close();
			if (ForgetSkillFunc != null)
			{
				ForgetSkillFunc(_info.id, _index);
			}

		}, (y) =>
		{
			y.Close();
		});
    }

	private void CLoseUI(GameObject go, params object[] _params)
	{
		gameObject.SetActive(false);
	}

    public void InitData(petInfo info, ushort skillId,byte index)
    {
        _info = info;
        _index = index;
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/skill/" + skillId, null, (Texture t, object p) =>
            {
                skillIcon.mainTexture = t;
            });

        ldbDefine.PETSKILL_DES _skillDes = Singleton<GameData>.Instance._ldb.getPetSkillDes(skillId);
        skillName.text = _skillDes.name;
        // Slot 0 is labelled active and every other slot passive, matching PetAttribute, which
        // puts the active skill in slot 0.
        skillType.text = characterDic[Singleton<GameData>.Instance._ldb.getPetSkillDes(skillId).character] + "技能" + "  " + (index == 0 ? "主动" : "被动");
        skillDes.text = _skillDes.des;


        ushort itemtypeId = 0;
        short num = 0;
        // Both values come back through ref parameters and stay 0 if the call leaves them
        // untouched.
        Singleton<GameData>.Instance.getForgetPetSkillNeedItem(ref itemtypeId, ref num);

        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + itemtypeId, null, (Texture t, object p) =>
            {
                needItemIcon.mainTexture = t;
            });
        // A cost of 1 renders as "x", a tab, then "1".
        needNumlable.text = "x\t" + num.ToString();

		// The owned count is looked up by the config item type, the same lookup the forget button
		// checks.
		int myNum = Singleton<GameData>.Instance._roleInfo.getItemByTypeId(Singleton<GameData>.Instance._ldb.getConfigInfo().delPetSkillNeedItem).itemCount.count;
		// The hex tag and the closing "[-]" are NGUI colour markup around the owned count.
		hasNumLabel.text = "[5ae76b]" + "( 拥有: " + myNum + " )" + "[-]";

    }

	private void itemInfOnPress(GameObject go, bool flag)
	{
		// The type id is read back from the icon texture's name, so this relies on the icon loaded
		// from "Icon/item/" plus the type id keeping that numeric name; a non-numeric name makes
		// ushort.Parse throw.
		ushort _typeid = ushort.Parse(go.GetComponent<UITexture>().mainTexture.name);
		if (flag)
		{
			Singleton<uiMgr>.Instance.showUi<UI_SmallPopInfo_Panel>(uiDefine.UI_TYPE.UI_SMALLPOPINFO, (_baseUi ui) =>
			{
				UI_SmallPopInfo_Panel.SmallPopInfoStruct _s = new UI_SmallPopInfo_Panel.SmallPopInfoStruct();
				_s.typeId = _typeid;
				ui.initData(_s);
				Vector3 pos = go.transform.position;
				// The tip is offset 0.5 world units left and 0.27 up from the pressed icon.
				ui.transform.position = new Vector3(pos.x - 0.5f, pos.y + 0.27f, pos.z);
			});
		}
		else 
		{
			Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SMALLPOPINFO);
		}
	}
}
