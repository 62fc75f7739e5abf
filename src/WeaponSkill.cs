/*
 * Displays one of an equipment item's two skill slots: index 1 reads attr1 and any other index
 * reads attr2. A slot whose attribute type is ATTR_TYPE_NULL hides itself and ignores clicks.
 * Otherwise it shows the skill name, its strengthen level and a description filled with the
 * attribute value. IsMaxSTLv and clicks rely on the info and index stored by InitData.
 */
using UnityEngine;
using dataDefine;
using structDefine;
using LitJson;

public class WeaponSkill : MonoBehaviour {

    public GameObject content;
    public UISprite skillDiPic;
    public UILabel skillNameLabel;
    public UILabel stLvLabel;
    public UILabel desLabel;

    public System.Action<byte> ClickFunc;

    byte index;
    bool hasSkill = false;

    equipInfo info;
    
    void Awake() {
        UIEventListener.Get(gameObject).SetHande(ClickHandler);
    }

    private void ClickHandler(GameObject go, object[] _params) {
        // hasSkill stops clicks on empty slots from reaching ClickFunc.
        if (ClickFunc != null && hasSkill) ClickFunc(index);
    }

    public void InitData(equipInfo _info,byte _index) {
        info = _info;
        index = _index;
        //判断有没有技能

        ATTR_TYPE temType = _index == 1 ? _info.attr1.type : _info.attr2.type;
        if (temType == ATTR_TYPE.ATTR_TYPE_NULL) {//没有技能
            this.gameObject.SetActive(false);
            content.SetActive(false);
            BeSelected(false);
            hasSkill = false;
            return;
        }
        else {
            this.gameObject.SetActive(true);
        }

        string skillName = Common.Singleton<GameData>.Instance._ldb.getAttrDes(temType,_info.job).name;
        content.SetActive(true);
        hasSkill = true;
        skillNameLabel.text = skillName;
        //满级
        if (_index == 1) {
            // Max means the value equals lv / 10 under integer division. For example, lv 35 gives
            // 3, so a val of 3 shows "max" and a val of 2 shows "强化2".
            stLvLabel.text = _info.lv / 10 == _info.attr1.val ? "max" : "强化" + _info.attr1.val;
        }
        else {
            stLvLabel.text = _info.lv / 10 == _info.attr2.val ? "max" : "强化" + _info.attr2.val;
        }

        string desStr = Common.Singleton<GameData>.Instance._ldb.getAttrDes(_index == 1 ? _info.attr1.type : _info.attr2.type, _info.job).des;
        // The description template gets the same attribute value that the level label uses.
        desLabel.text = ChatString.ParseMathStr(desStr, _index == 1 ? _info.attr1.val : _info.attr2.val, true);
    }

    public bool IsMaxSTLv() {
        if (index == 1) {
            return info.lv / 10 == info.attr1.val;
        }
        else {
            return info.lv / 10 == info.attr2.val;
        }
    }

    public void BeSelected(bool bSelect) {
        // Selection only swaps the slot's frame sprite.
        skillDiPic.spriteName = bSelect ? "wqqh_06_jnk" : "wqqh_05_jnk";
    }
}
