/*
 * Shows one piece of equipment as a list entry: icon, color frame, name, quality level, a job
 * label colored by whether it matches the player's job, a worn marker, and a row of stars from the
 * intensify count. Awake attaches a disabled rotation tween to the background and applies the
 * shared font to all labels. SetAlpha dims the entry and BeSelected swaps the background sprite.
 * InitData fills every field and then rebuilds the stars.
 */
using UnityEngine;
using Common;
using System.Collections.Generic;

public class InheritItem : MonoBehaviour
{
    public UISprite bgPic;
    public UITexture framePic;
    public UITexture iconPic;
    public UILabel weaponNameLabel;
    public UILabel qualityLvLabel;
    public UILabel jobLabel;
    public UISprite putonPic;
    public UISprite starPic;

    public structDefine.equipInfo info;

    /// <summary>
    /// The rotation tween is created disabled, and nothing in this class turns it on.
    /// </summary>
    TweenRotation ta;
    List<UISprite> ls_star = new List<UISprite>();

    void Awake()
    {
        ta = bgPic.gameObject.AddComponent<TweenRotation>();
        ta.enabled = false;
        setFont(transform);
    }

    public void SetAlpha(bool bAlpha)
    {
        // Needs a UIWidget on this same object; true draws the entry at half alpha.
        transform.GetComponent<UIWidget>().alpha = bAlpha ? 0.5f : 1;
    }

    public void InitData(structDefine.equipInfo ei)
    {
        info = ei;
        resLoad.Instance.loadResAsync<Texture>("Icon/item/" + ei.itemCount.typeId, null, (t, p) => { iconPic.mainTexture = t; });
        resLoad.Instance.loadResAsync<Texture>("Icon/item/" + GameData.Instance.getFrameName(ei.getItemColor()), null, (t, go) =>
        {
            framePic.mainTexture = t;
        });

        weaponNameLabel.text = GameData.Instance._ldb.getItemDes(ei.itemCount.typeId).itemName;
        qualityLvLabel.text = "+" + ei.qualityLv;
        // A matching job, or a job value of 0, gets the normal color; any other job is shown in
        // red.
        var color = GameData.Instance._roleInfo.job == ei.job || (byte)ei.job == 0 ? "[A78871]" : "[f60000]";
        jobLabel.text = color + GameData.Instance.GetJobName(ei.job) + "[-]";
        // The worn marker shows when the slot index is below the configured start of the bag
        // range.
        putonPic.gameObject.SetActive((ei.slot < GameData.Instance._ldb.getConfigInfo().bagIndexBegin));
        // Every label above is filled before this point, so an item with no intensify still shows
        // fully, with an empty star row.
        int count = ei.getIntensify();
        ClearStar();
        if (count <= 0)
            return;

        // Uses the same five-to-one rule: with count 7 there is one "tck_1" sprite and two plain
        // stars.
        int ban = count / 5;
        int star = count % 5;
        for (int i = 0; i < ban; i++)
        {
            UISprite starObj = GameObject.Instantiate<UISprite>(starPic);
            resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (atlas, _a) =>
            {
                starObj.atlas = atlas;
            });
            starObj.spriteName = "tck_1";
            starObj.transform.parent = starPic.transform.parent;
            starObj.gameObject.SetActive(true);
            starObj.transform.localScale = Vector3.one;
            // Stars here start at x -30 and y 30, stepping 15 units to the right.
            starObj.transform.localPosition = new Vector3(-30 + i * 15, 30, 0);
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
            starObj.transform.localPosition = new Vector3(-30 + i * 15, 30, 0);
            ls_star.Add(starObj);
        }

        // Shifts the row left by 6 units per extra star; with three stars each moves 12 units.
        float setX = ls_star.Count - 1;
        for (short i = 0; i < ls_star.Count; i++)
        {
            ls_star[i].transform.localPosition -= new Vector3(setX * 6, 0, 0);
        }

    }

    public void BeSelected(bool bSelect)
    {
        bgPic.spriteName = bSelect ? "tjp_wpk1" : "tjp_wpk2";
    }

    /// <summary>
    /// Destroys every clone and empties the list, so InitData can rebuild the row from nothing.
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
    /// Sets the font on each descendant UILabel depth-first; the root itself is skipped.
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
