/*
 * Skill description popup. Awake loads its mask and frame textures and lets a tap on the mask
 * close the popup. initData then fills in the icon, name, type label and description from the
 * skill table entry for the given id.
 */
using System;
using UnityEngine;
using Common;
using structDefine;

/// <summary>
/// 技能说明弹窗
/// </summary>
public class UI_PopSkillInfo_Panel : _baseUi
{
    /// <summary>
    /// These textures do not depend on the skill shown, so they are loaded once per instance here.
    /// </summary>
    private void Awake()
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("BigBg/shared/zhezhao", null, (t, p) =>
        {
            transform.Find("Mask").GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("BigBg/ui/petInfo/cwxx_jxd", null, (t, p) =>
        {
            transform.Find("Bg").GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("BigBg/ui/petInfo/cw_16_xx", null, (t, p) =>
        {
            transform.Find("Skill").GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("BigBg/ui/petInfo/js_0023_cjk2", null, (t, p) =>
        {
            transform.Find("Skill/SkilldI").GetComponent<UITexture>().mainTexture = t;
        });
        UIEventListener.Get(transform.Find("Mask")).SetHande(Close);
        setFont(transform);
    }
    public override void initData(object data)
    {
        // data must be a boxed ushort; unboxing a boxed int or any other type throws
        // InvalidCastException.
        ushort skillType = (ushort)data;
        ldbDefine.PETSKILL_DES psd = GameData.Instance._ldb.getPetSkillDes(skillType);
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/skill/" + skillType, null, (t, p) =>
        {
            transform.Find("Skill/SkillIcon").GetComponent<UITexture>().mainTexture = t;
        });
        transform.Find("SkillNameLabel").GetComponent<UILabel>().text = psd.name;
        string name = string.Empty;
        // A character not listed here leaves name empty, so the label holds only the " 主动" or "
        // 被动" suffix.
        switch (psd.character)
        {
            case dataDefine.PETCHARACTER.CHARACTER_CLEVER:
                name = "智慧型技能";
                break;
            case dataDefine.PETCHARACTER.CHARACTER_FEROCIOUS:
                name = "凶猛型技能";
                break;
            case dataDefine.PETCHARACTER.CHARACTER_STRONG:
                name = "稳重型技能";
                break;
            case dataDefine.PETCHARACTER.CHARACTER_ALL:
                name = "全能型技能";
                break;
        }
        // skillType 0 appends " 主动" and every other value appends " 被动". For example,
        // CHARACTER_CLEVER with skillType 0 gives "智慧型技能 主动".
        name += psd.skillType == 0 ? " 主动" : " 被动";
        transform.Find("SkillTypeLabel").GetComponent<UILabel>().text = name;
        transform.Find("SkillDesLabel").GetComponent<UILabel>().text = psd.des;
    }
    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        // There are no resources to wait for, so the finish callback runs immediately.
        cb_finished(this);
    }
    public override void onHide()
    {
    }

    public override void onShow()
    {
    }

    public override void setSortOrder(int sortOrder)
    {
        UIPanel panel = GetComponent<UIPanel>();
        panel.sortingOrder = sortOrder;
        panel.depth = sortOrder;
    }

    /// <summary>
    /// Closes through uiMgr by popup type rather than by hiding this object directly.
    /// </summary>
    private void Close(GameObject go, params object[] objs)
    {
        uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_POPSKILLINFO);
    }
}
