/*
 * Overlays sight markers for the current fight skill and turns pointer input into a target choice.
 * initRes makes a hidden sight template. initData clones it onto positions chosen by the skill's
 * attack-position kind. Each clone is named "-1" for a group hit, or with a position number
 * "1"–"6" for a single pick. Update reads these names back: while the mouse is held it reports the
 * positions to highlight, and on release it reports the chosen target through clickTarget. onHide
 * destroys the clones so the next initData starts empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Common;

public class showTarget : _baseUi {
    public Transform btn_Cancel;
    public UIPanel sightPos;

    /// <summary>
    /// Arguments for initData: curSkill.sd.SAP picks the marker layout, and selfPos.pos is used for
    /// self-only skills. The callbacks are optional and skipped when null.
    /// </summary>
    public struct SHOWTARGET_DATA {
        public FightModule.StagePos selfPos;
        public fightScene.FIGHT_SKILL curSkill;
        public Action<uint> clickTarget;
        public Action<List<uint>> curTarget;
        public Action cb_close;
    }

    private SHOWTARGET_DATA data = new SHOWTARGET_DATA();
    private UIPanel mainPanel;
    /// <summary>
    /// Hidden template cloned by setSightPos. It stays null until initRes completes, and until then
    /// no markers are placed.
    /// </summary>
    private GameObject sp_sight;
    /// <summary>
    /// Positions to highlight, passed to curTarget. The list is cleared and refilled each time the
    /// pointer reaches a new collider.
    /// </summary>
    private List<uint> lsNeedLightPos = new List<uint>();
    /// <summary>
    /// Kept as a field, so the hit from the last raycast is still available when the button is
    /// released.
    /// </summary>
    private RaycastHit rh = new RaycastHit();
    /// <summary>
    /// Collider object under the pointer at the last recompute. It stops the highlight list from
    /// being rebuilt every frame over the same marker.
    /// </summary>
    private GameObject rayGo;
    /// <summary>
    /// Marker clones created by setSightPos, which onHide destroys.
    /// </summary>
    private List<GameObject> lsSightGo = new List<GameObject>();

    void Awake() {
        mainPanel = transform.GetComponent<UIPanel>();
        // Clicking the panel background or Cancel both just call cb_close.
        UIEventListener.Get(transform).SetHande(new UIEventListener.VoidDelegate(closeClick));
        UIEventListener.Get(btn_Cancel).SetHande(new UIEventListener.VoidDelegate(closeClick));
    }

    /// <summary>
    /// Group skills get markers named "-1". "Any" skills get one marker per position named "4"–"6"
    /// (other side) or "1"–"3" (own side), matching what Update expects. Skill kinds not listed
    /// place nothing.
    /// </summary>
    public override void initData(object _data) {
        data = (SHOWTARGET_DATA)_data;
        switch (data.curSkill.sd.SAP) {
            case dataDefine.SKILL_ATK_POS.SKILL_POINT_OTHER_12:
                setSightPos(BLUE_SIGHT_POS.v3_pos1_blue,"-1", "red");
                setSightPos(BLUE_SIGHT_POS.v3_pos2_blue,"-1", "red");
                break;
            case dataDefine.SKILL_ATK_POS.SKILL_POINT_OTHER_ALL:
                setSightPos(BLUE_SIGHT_POS.v3_pos1_blue,"-1", "red");
                setSightPos(BLUE_SIGHT_POS.v3_pos2_blue,"-1", "red");
                setSightPos(BLUE_SIGHT_POS.v3_pos3_blue,"-1", "red");
                break;
            case dataDefine.SKILL_ATK_POS.SKILL_POINT_OTHER_ANY:
                setSightPos(BLUE_SIGHT_POS.v3_pos1_blue,"4", "red");
                setSightPos(BLUE_SIGHT_POS.v3_pos2_blue,"5", "red");
                setSightPos(BLUE_SIGHT_POS.v3_pos3_blue,"6", "red");
                break;
            // A self-only skill marks only the caster's own slot. A position outside 1–3 places
            // nothing.
            case dataDefine.SKILL_ATK_POS.SKILL_POINT_SELF:
                switch (data.selfPos.pos) {
                    case 1:
                        setSightPos(RED_SIGHT_POS.v3_pos1_red,"-1", "blue");
                        break;
                    case 2:
                        setSightPos(RED_SIGHT_POS.v3_pos2_red,"-1", "blue");
                        break;
                    case 3:
                        setSightPos(RED_SIGHT_POS.v3_pos3_red,"-1", "blue");
                        break;
                    default:
                        break;
                }
                break;
            case dataDefine.SKILL_ATK_POS.SKILL_POINT_SELF_12:
                setSightPos(RED_SIGHT_POS.v3_pos1_red, "-1", "blue");
                setSightPos(RED_SIGHT_POS.v3_pos2_red, "-1", "blue");
                break;
            case dataDefine.SKILL_ATK_POS.SKILL_POINT_SELF_ALL:
                setSightPos(RED_SIGHT_POS.v3_pos1_red, "-1", "blue");
                setSightPos(RED_SIGHT_POS.v3_pos2_red, "-1", "blue");
                setSightPos(RED_SIGHT_POS.v3_pos3_red, "-1", "blue");
                break;
            case dataDefine.SKILL_ATK_POS.SKILL_POINT_SELF_ANY:
                setSightPos(RED_SIGHT_POS.v3_pos1_red, "1", "blue");
                setSightPos(RED_SIGHT_POS.v3_pos2_red, "2", "blue");
                setSightPos(RED_SIGHT_POS.v3_pos3_red, "3", "blue");
                break;
        }
    }

    /// <summary>
    /// Loads the sight prefab synchronously, keeps one inactive instance as the template, and then
    /// reports this panel as ready.
    /// </summary>
    public override void initRes(Action<UnityEngine.Object> cb_finished) {
        Singleton<resLoad>.Instance.loadRes("Prefab/fight/sight", _sp => {
            GameObject go = UnityEngine.Object.Instantiate(_sp) as GameObject;
            sp_sight = go;
            go.transform.SetParent(transform);
            // Layer 5 is Unity's built-in UI layer.
            go.gameObject.layer = 5;
            go.gameObject.SetActive(false);
            cb_finished(this);
        });
    }

    /// <summary>
    /// Polls the mouse directly instead of using NGUI events. Holding the button updates the
    /// highlight, and releasing it commits the choice.
    /// </summary>
    void Update() {

        if(Input.GetMouseButton(0)) {
            Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
            bool isClick = Physics.Raycast(ray, out rh);
            // The list is only rebuilt when the pointer moves onto a different collider. Staying
            // on one marker sends nothing more.
            if(isClick && rayGo != rh.collider.gameObject) {
                rayGo = rh.collider.gameObject;
                // Any collider name that does not match the skill's markers leaves the list empty,
                // and the empty list is still sent to curTarget.
                lsNeedLightPos.Clear();
                switch (data.curSkill.sd.SAP) {
                    case dataDefine.SKILL_ATK_POS.SKILL_POINT_OTHER_12:
                        switch (rayGo.name) {
                            case "-1":
                                lsNeedLightPos.Add(4);
                                lsNeedLightPos.Add(5);
                                break;
                            default:
                                lsNeedLightPos.Clear();
                                break;
                        }
                        break;
                    case dataDefine.SKILL_ATK_POS.SKILL_POINT_OTHER_ALL:
                        switch (rayGo.name) {
                            case "-1":
                                lsNeedLightPos.Add(4);
                                lsNeedLightPos.Add(5);
                                lsNeedLightPos.Add(6);
                                break;
                            default:
                                lsNeedLightPos.Clear();
                                break;
                        }
                        break;
                    case dataDefine.SKILL_ATK_POS.SKILL_POINT_OTHER_ANY:
                        switch (rayGo.name) {
                            case "4":
                                lsNeedLightPos.Add(4);
                                break;
                            case "5":
                                lsNeedLightPos.Add(5);
                                break;
                            case "6":
                                lsNeedLightPos.Add(6);
                                break;
                            default:
                                lsNeedLightPos.Clear();
                                break;
                        }
                        break;
                    case dataDefine.SKILL_ATK_POS.SKILL_POINT_SELF:
                        if (rayGo.name == "-1") {
                            // The caster's slot number is turned into a uint by way of its string
                            // form.
                            lsNeedLightPos.Add(uint.Parse(data.selfPos.pos.ToString()));
                        } else {
                            lsNeedLightPos.Clear();
                        }
                        break;
                    case dataDefine.SKILL_ATK_POS.SKILL_POINT_SELF_12:
                        switch (rayGo.name) {
                            case "-1":
                                lsNeedLightPos.Add(1);
                                lsNeedLightPos.Add(2);
                                break;
                            default:
                                lsNeedLightPos.Clear();
                                break;
                        }
                        break;
                    case dataDefine.SKILL_ATK_POS.SKILL_POINT_SELF_ALL:
                        switch (rayGo.name) {
                            case "-1":
                                lsNeedLightPos.Add(1);
                                lsNeedLightPos.Add(2);
                                lsNeedLightPos.Add(3);
                                break;
                            default:
                                lsNeedLightPos.Clear();
                                break;
                        }
                        break;
                    case dataDefine.SKILL_ATK_POS.SKILL_POINT_SELF_ANY:
                        switch (rayGo.name) {
                            case "1":
                                lsNeedLightPos.Add(1);
                                break;
                            case "2":
                                lsNeedLightPos.Add(2);
                                break;
                            case "3":
                                lsNeedLightPos.Add(3);
                                break;
                            default:
                                lsNeedLightPos.Clear();
                                break;
                        }
                        break;
                    default:
                        break;
                }
                if(data.curTarget != null) {
                    data.curTarget(lsNeedLightPos);
                }
            }
        }
        if(Input.GetMouseButtonUp(0)) {
            lsNeedLightPos.Clear();
            // A null collider counts as an empty name, which falls to the default case.
            switch (rh.collider != null ? rh.collider.name : string.Empty) {
                case "1":
                case "4":
                case "2":
                case "5":
                case "3":
                case "6":
                    // Single-target markers map both sides onto slots 1–3: "5" gives 5 − 3 = 2,
                    // and "2" stays 2.
                    int index = int.Parse(rh.collider.name);
                    int i = index > 3 ? index - 3 : index;
                    if(data.clickTarget != null) {
                        data.clickTarget(uint.Parse(i.ToString()));
                    }
                    break;
                // A group marker reports 255 instead of a slot number.
                case "-1":
                    if(data.clickTarget != null) {
                        data.clickTarget(255);
                    }
                    break;
                // Releasing anywhere other than a marker reports 0.
                default:
                    if(data.clickTarget != null) {
                        data.clickTarget(0);
                    }
                    break;
            }
        }
    }

    private void closeClick(GameObject go, params object[] _params) {
        if(data.cb_close != null) {
            data.cb_close();
        }
    }

    /// <summary>
    /// Destroys every marker clone and resets the hover state, so the next show lays out markers
    /// and highlights from scratch.
    /// </summary>
    public override void onHide() {
        for(int i = 0; i < lsSightGo.Count;i++) {
            Destroy(lsSightGo[i]);
        }
        lsSightGo.Clear();
        lsNeedLightPos.Clear();
        rayGo = null;
    }

    public override void onShow() {

    }

    /// <summary>
    /// Stacks the layers: the panel is at sortOrder, the marker panel one above, and the template
    /// widget's depth is set above both.
    /// </summary>
    public override void setSortOrder(int sortOrder) {
        mainPanel.sortingOrder = sortOrder;
        mainPanel.depth = sortOrder + 1;
        sightPos.sortingOrder = sortOrder + 1;
        sightPos.depth = sortOrder + 2;
        if(sp_sight != null) {
            sp_sight.transform.Find("widget").GetComponent<UIWidget>().depth = sortOrder + 3;
        }
    }

    /// <summary>
    /// Clones the template under sightPos at pos and names it so that Update can identify it. It
    /// plays the looping animation named by spName, which is "red" or "blue" here.
    /// </summary>
    private void setSightPos(Vector3 pos, string name, string spName) {
        if(sp_sight != null) {
            GameObject go = GameObject.Instantiate(sp_sight.gameObject);
            // The name is the only link from a clicked collider back to its target meaning.
            go.name = name;
            go.transform.SetParent(sightPos.transform);
            go.transform.localPosition = pos;
            go.transform.localScale = new Vector3(100,100,100);
            go.transform.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(
                SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
                _e => {
                }, spName));
            go.SetActive(true);
            lsSightGo.Add(go);
        }
    }
}
