/*
 * Form for creating a team. Awake loads the backgrounds and close-button atlas, hooks both buttons
 * and applies the shared font. InitData must run before create is clicked, because it stores the
 * panel that receives the result. On create, the description and a completion callback go to
 * _CreateTeamFunc and the form hides; that callback later forwards the success flag to
 * TeamRoleChange.
 */
using UnityEngine;
using System;

public class CreateTeamPanel : MonoBehaviour {
    public UITexture bg;
    public UITexture bg1;
    public UIInput teamName;
    public UIInput desc;
    public GameObject closeBtn;
    public GameObject createBtn;
    /// <summary>
    /// Receives the description text and a callback that takes the success flag.
    /// </summary>
    public Action<string, Action<bool>> _CreateTeamFunc;
    UI_CreateTeam_Panel ui_createTeam_Panel;

    void Awake() {
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/team/zd_14_zbd", null, (t, p) => {
            bg.mainTexture = t;
        });
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/team/zd_15_dwxx", null, (t,p) => {
            bg1.mainTexture = t;
        });
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (atlas, p) => {
            closeBtn.transform.GetComponent<UISprite>().atlas = atlas;
        });
        UIEventListener.Get(closeBtn).SetHande(CloseBtnClick);
        UIEventListener.Get(createBtn).SetHande(CreateBtnClick);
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

    void CloseBtnClick(GameObject go, params object[] _params) {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Prefills the name field with the player's name and clears the description on each open.
    /// </summary>
    public void InitData(string playerName, UI_CreateTeam_Panel _ui_createTeam_Panel) {
        teamName.value = playerName;
        desc.value = string.Empty;
        ui_createTeam_Panel = _ui_createTeam_Panel;
    }

    void CreateBtnClick(GameObject go, params object[] _params) {
        // Trim makes whitespace-only input count as empty, so it also gets the default text.
        if (desc.value.Trim() == string.Empty) {
            desc.value = "这家伙很懒,什么都没写 --!";
        }
        if (_CreateTeamFunc != null) {
            _CreateTeamFunc(desc.value,(ok)=> {
                ui_createTeam_Panel.TeamRoleChange(ok);
            });
            // The form hides only when a handler is set; otherwise the click at most fills in the
            // default description.
            gameObject.SetActive(false);
        }
    }
}
