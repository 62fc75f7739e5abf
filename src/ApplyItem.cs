/*
 * Shows one applicant row. Awake wires the agree button, loads the frame texture and shared atlas,
 * and applies the shared font. InitData fills head, level, name and power from a positional object
 * array and stores the applicant id, which a click on agree passes to AgreeJionFunc.
 */
using UnityEngine;
using System;

public class ApplyItem : MonoBehaviour {
    public UITexture headBg;
    public UITexture headPic;
    public UILabel lvLabel;
    public UILabel nameLabel;
    public Transform powContent;
    public GameObject agreeBtn;
    /// <summary>
    /// Set by the owner and called with the stored applicant id; a null value makes the click do
    /// nothing.
    /// </summary>
    public Action<uint> AgreeJionFunc;
    uint applyerId;

    
    void Awake() {
        UIEventListener.Get(agreeBtn).SetHande(AgreeBtnClick);
        resLoad.Instance.loadResAsync<Texture>("Icon/item/itemkuang1", null, (texture, p) => {
            headBg.mainTexture = texture;
        });
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (atlas, p) => {
            transform.Find("Content/Pow").GetComponent<UISprite>().atlas = atlas;
            transform.Find("Content/PlayerHeadBg/Lv/Pic").GetComponent<UISprite>().atlas = atlas;
        });
        setLabelFont(transform, GameData.Instance._font2);
    }
    /// <summary>
    /// Recurses depth-first, so labels nested at any depth get the font, not only direct children.
    /// </summary>
    void setLabelFont(Transform t, Font font) {
        for (int i = 0; i < t.childCount; i++) {
            UILabel l = t.GetChild(i).GetComponent<UILabel>();
            if (l != null) {
                l.trueTypeFont = font;
            }
            setLabelFont(t.GetChild(i), font);
        }
    }

    void AgreeBtnClick(GameObject go, params object[] _params) {
        if (AgreeJionFunc != null) AgreeJionFunc(applyerId);
    }

    /// <summary>
    /// Expects obj[0] as ushort head id, obj[1] as short level, obj[2] as string name, obj[3] as
    /// int power and obj[4] as uint id; the casts unbox, so any other boxed type throws
    /// InvalidCastException.
    /// </summary>
    public void InitData(object[] obj) {
        resLoad.Instance.loadResAsync<Texture>("Icon/head/fight_" + (ushort)obj[0], null, (texture, p) => {
            headPic.mainTexture = texture;
        });
        lvLabel.text = ((short)obj[1]).ToString();
        nameLabel.text = (string)obj[2];
        var num = powContent.gameObject.AddComponent<NumToPicTool>();
        num.SetNum((int)obj[3]);
        applyerId = (uint)obj[4];
    }
    public uint ApplyId {
        get { return applyerId; }
    }
}
