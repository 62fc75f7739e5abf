/*
 * Shows one piece of equipment in a selectable slot: its icon, a frame chosen by item color, a
 * colored name with its quality level, two base attributes, and a row of star sprites built from
 * the intensify count. Awake loads the selection highlight, attaches a disabled fading tween to
 * it, and applies the shared font to every label below this object. InitData fills the display and
 * rebuilds the stars, ShowPic toggles the highlight, and Clear blanks the slot. Textures and the
 * star atlas arrive through asynchronous load callbacks, so they can appear after these methods
 * return.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

public class InheritAttriItem : MonoBehaviour
{
    public UITexture selectPic;
    public UILabel weaponNameLabel;
    public UITexture framePic;
    public UITexture iconPic;
    public UILabel attriNameLabel_1;
    public UILabel attriValLabel_1;
    public UILabel attriNameLabel_2;
    public UILabel attriValLabel_2;
    public UISprite starPic;

    /// <summary>
    /// Holds the equipment last passed to InitData, so the owner can read which item this slot
    /// shows.
    /// </summary>
    public structDefine.equipInfo info;
    public bool isSoure;

    TweenAlpha ta;
    /// <summary>
    /// Holds the star clones made by CreateStar, so ClearStar can destroy them before the next
    /// rebuild.
    /// </summary>
    List<UISprite> ls_star = new List<UISprite>();

    void Awake()
    {
        resLoad.Instance.loadResAsync<Texture>("Icon/item/sgzf_04_gx", null, (t, p) =>
           {
               selectPic.mainTexture = t;
           });
        // Once enabled, the tween fades the highlight from alpha 1 to 0 and back over one second
        // per leg; it stays disabled until ShowPic(true).
        ta = selectPic.gameObject.AddComponent<TweenAlpha>();
        ta.from = 1;
        ta.to = 0;
        ta.style = UITweener.Style.PingPong;
        ta.duration = 1;
        ta.enabled = false;
        // Runs once, so labels added under this object later keep their own font.
        setFont(transform);
    }

    public void InitData(structDefine.equipInfo ei)
    {
        info = ei;
        resLoad.Instance.loadResAsync<Texture>("Icon/item/" + ei.itemCount.typeId, null, (t, p) =>
            {
                iconPic.mainTexture = t;
            });
        resLoad.Instance.loadResAsync<Texture>("Icon/item/" + GameData.Instance.getFrameName(ei.getItemColor()), null, (t, go) =>
        {
            framePic.mainTexture = t;
        });

        // The color prefix is closed by the trailing "[-]" tag; with qualityLv 3 the text ends in
        // "  +3[-]".
        weaponNameLabel.text = GameData.Instance.getItemColor(ei.getItemColor()) + GameData.Instance._ldb.getItemDes(ei.itemCount.typeId).itemName + "  +" + ei.qualityLv + "[-]";
        attriNameLabel_1.text = GameData.Instance._ldb.getAttrName(ei.base_attr1.type);
        attriValLabel_1.text = ei.base_attr1.val.ToString();
        attriNameLabel_2.text = GameData.Instance._ldb.getAttrName(ei.base_attr2.type);
        attriValLabel_2.text = ei.base_attr2.val.ToString();
        // Stars are rebuilt from the intensify count on each call.
        CreateStar(ei);
    }

    public void SetFlag( bool _isSoure)
    {
        isSoure = _isSoure;
    }

    public void ShowPic(bool bShow)
    {
        // The highlight is activated before the tween starts, so hiding the object stops the fade
        // from showing.
        selectPic.gameObject.SetActive(bShow);

        if (bShow)
        {
            ta.enabled = true;
            ta.PlayForward();
        }
        else
        {
            // Resetting before disabling leaves the highlight at alpha 1, so the next show starts
            // from full opacity.
            ta.ResetToBeginning();
            ta.enabled = false;
        }
    }


    /// <summary>
    /// Blanks the text and textures but keeps info, the flag and the highlight state.
    /// </summary>
    public void Clear()
    {
        weaponNameLabel.text = string.Empty;
        attriNameLabel_1.text = string.Empty;
        attriValLabel_1.text = string.Empty;
        attriNameLabel_2.text = string.Empty;
        attriValLabel_2.text = string.Empty;
        iconPic.mainTexture = null;
        framePic.mainTexture = null;

        ClearStar();
    }

    /// <summary>
    /// Splits the count into groups of five: each full group becomes one sprite named "tck_1", and
    /// each leftover point becomes a clone with starPic's own sprite. With count 12, ban is 2 and
    /// star is 2, so four sprites are made.
    /// </summary>
    void CreateStar(structDefine.equipInfo ei)
    {
        int count = ei.getIntensify();
        // Clearing first keeps repeated calls from piling up stars; a count of zero or less leaves
        // the row empty.
        ClearStar();
        if (count <= 0)
            return;

        int ban = count / 5;
        int star = count % 5;
        for (int i = 0; i < ban; i++)
        {
            UISprite starObj = GameObject.Instantiate<UISprite>(starPic);
            // starObj is declared inside the loop, so each callback sets the atlas on its own
            // clone.
            resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (atlas, _a) =>
            {
                starObj.atlas = atlas;
            });
            starObj.spriteName = "tck_1";
            starObj.transform.parent = starPic.transform.parent;
            starObj.gameObject.SetActive(true);
            starObj.transform.localScale = Vector3.one;
            starObj.transform.localPosition = new Vector3(-23 + i * 15, 69, 0);
            ls_star.Add(starObj);
        }
        for (int i = 0; i < star; i++)
        {
            UISprite starObj = GameObject.Instantiate<UISprite>(starPic);
            resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (atlas, _a) =>
            {
                starObj.atlas = atlas;
            });
            starObj.transform.parent = starPic.transform.parent;
            starObj.gameObject.SetActive(true);
            starObj.transform.localScale = Vector3.one;
            starObj.transform.localPosition = new Vector3(-23 + i * 15, 69, 0);
            ls_star.Add(starObj);
        }

        // Shifts the row left by 6 units for each star after the first; with four stars each moves
        // 18 units left.
        float setX = ls_star.Count - 1;
        for (short i = 0; i < ls_star.Count; i++)
        {
            ls_star[i].transform.localPosition -= new Vector3(setX * 6, 0, 0);
        }
    }

    /// <summary>
    /// Destroy in Unity takes effect at the end of the frame, but the list is emptied at once, so a
    /// rebuild in the same frame starts from an empty list.
    /// </summary>
    void ClearStar()
    {
        for (int i = 0; i < ls_star.Count; i++)
        {
            GameObject.Destroy(ls_star[i].gameObject);
        }
        ls_star.Clear();
    }

    void setFont(Transform t)
    {
        setLabelFont(t, GameData.Instance._font2);
    }

    /// <summary>
    /// Walks every descendant depth-first and sets the font on each one that has a UILabel; the
    /// root passed in is not checked itself.
    /// </summary>
    void setLabelFont(Transform t, Font font)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            UILabel lb = t.GetChild(i).GetComponent<UILabel>();

            if (lb != null)
            {
                lb.trueTypeFont = font;
            }

            setLabelFont(t.GetChild(i), font);
        }
    }

}
