/*
 * Shows one hireable player. InitData stores the playerInfo and shows head, level, name, power and
 * a cost of level × 500. SetFlag compares that player with the current team list and shows either
 * the hired flag or the employ button. Clicking employ checks team size and duplicates, then opens
 * a confirmation box; confirming re-checks coins and passes the player id to EmployTheOne.
 */
using UnityEngine;
using System;
using structDefine;
using System.Collections.Generic;

public class EmployItem : MonoBehaviour {
    public UITexture headBg;
    public UITexture headPic;
    public UILabel lvLabel;
    public UILabel nameLabel;
    public Transform powContent;
    public GameObject employBtn;
    public UISprite coinPic;
    public UILabel coinLabel;
    public UISprite flagPic;
    playerInfo info;
    public Action<uint> EmployTheOne;
    void Awake() {
        UIEventListener.Get(employBtn).SetHande(EmployBtnClick);
        resLoad.Instance.loadResAsync<Texture>("Icon/item/itemkuang1", null, (texture, p) => {
            headBg.mainTexture = texture;
        });
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (atlas, p) => {
            transform.Find("Content/Pow").GetComponent<UISprite>().atlas = atlas;
            transform.Find("Content/PlayerHeadBg/Lv/Pic").GetComponent<UISprite>().atlas = atlas;
            coinPic.atlas = atlas;
        });
        setLabelFont(transform, GameData.Instance._font2);
    }
    void setLabelFont(Transform t, Font font) {
        for (int i = 0; i < t.childCount; i++) {
            UILabel l = t.GetChild(i).GetComponent<UILabel>();
            if (l != null) {
                l.trueTypeFont = font;
            }
            setLabelFont(t.GetChild(i), font);
        }
    }

    void EmployBtnClick(GameObject go, params object[] _params) {
        teamInfo _info = GameData.Instance._roleInfo.teamInfo;
        int count = 0;
        // Only slots with objId above zero count as filled, so empty entries in lsPlayerInfo are
        // ignored; three or more filled slots block hiring.
        for (int i = 0; i < _info.lsPlayerInfo.Count; i++) {
            if (_info.lsPlayerInfo[i].objId > 0) {
                count++;
            }
        }
        if (count >= 3) {
            UI_MsgBox.Instance.NewBox("队伍已满!");
            return;
        }
        for (int i = 0; i < _info.lsPlayerInfo.Count; i++) {
            if (info.id == _info.lsPlayerInfo[i].objId) {
                UI_MsgBox.Instance.NewBox("不能重复雇佣");
                return;
            }
        }
        // Cost is level × 500; a level 12 player, for example, costs 6000. It is shown here and
        // checked again on confirm.
        UI_MsgBox.Instance.NewBox("是否花铜钱[ffffff]" + info.lv * 500 + "[-]雇佣  [117bb1]" + info.name + "[-]",
            (x) => {
                // Coins are read when the player confirms, not when the box opened; on a shortage
                // the confirm box stays open and a second message box appears.
                if (GameData.Instance._roleInfo.coins >= info.lv * 500) {
                    if (EmployTheOne != null) EmployTheOne(info.id);
                    x.Close();
                } else {
                    UI_MsgBox.Instance.NewBox("铜钱不足");
                }
            }, (y) => {
                y.Close();
            });
    }
    public void InitData(playerInfo _info) {
        info = _info;
        resLoad.Instance.loadResAsync<Texture>("Icon/head/fight_" + GameData.Instance.JobToTypeId(info.job), null, (texture, p) => {
            headPic.mainTexture = texture;
        });
        lvLabel.text = info.lv.ToString();
        nameLabel.text = info.name;
        // Requires a NumToPicTool already attached to powContent; ApplyItem adds its own instead.
        powContent.gameObject.GetComponent<NumToPicTool>().SetNum(info.fightVal);
        coinLabel.text = (info.lv * 500).ToString();
    }
    public void SetFlag() {
        // Returns without change if InitData hasn't run yet.
        if (info == null) return;
        List<teamInfo.pInfo> list = GameData.Instance._roleInfo.teamInfo.lsPlayerInfo;
        for (int i = 0; i < list.Count; i++) {
            // Matches by name, while the employ click checks duplicates by id.
            if (list[i].name == info.name) {
                flagPic.gameObject.SetActive(true);
                employBtn.SetActive(false);
                return;
            }
        }
        flagPic.gameObject.SetActive(false);
        employBtn.SetActive(true);
    }
}
