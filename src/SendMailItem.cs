/*
 * Holds one outgoing-mail attachment slot: an item, a quantity and the bag slot it came from.
 * InitData, with add true or false, moves the quantity between 1 and the stack size, switches to a
 * new item, or empties the slot through Clear. It then redraws the icon, frame and stars.
 * ClearStar runs on every redraw so stars from the previous item do not pile up.
 */
using UnityEngine;
using System.Collections.Generic;

public class SendMailItem : MonoBehaviour
{
    public structDefine.itemInfo info;
    public UISprite starPic;
    public UILabel numLabel;
    public ushort num;
    public ushort slot;

    private List<UISprite> starList = new List<UISprite>();

    public void InitData(structDefine.itemInfo _info, bool add)
    {
        // Adding to an empty slot starts the quantity at 1.
        if (info == null && add)
        {
            slot = _info.slot;
            num = 1;
        }
        else if (info != null && _info.slot == info.slot)
        {
            // For the same bag slot, adding raises the quantity up to the stack size, so a stack
            // of 3 goes 1, 2, 3, 3. Removing lowers it, and at 0 the whole slot is emptied without
            // a redraw.
            if (add)
            {
                slot = _info.slot;
                num++;
                if (num >= _info.itemCount.count)
                {
                    num = (ushort)_info.itemCount.count;
                }
            }
            else
            {
                num--;
                if (num < 1)
                {
                    Clear();
                    return;
                }
            }
        }
        else
        {
            // Any other case, such as an item from a different bag slot, replaces the content and
            // starts again at 1.
            num = 1;
            slot = _info.slot;
        }
        
        info = _info;
        ClearStar();
        numLabel.text = num.ToString();

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + _info.itemCount.typeId, null, (t, go) =>
        {
            transform.Find("ItemPic").GetComponent<UITexture>().mainTexture = t;
        });
        if (info.isEquip)
        {
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + Common.Singleton<GameData>.Instance.getFrameName(((structDefine.equipInfo)_info).getItemColor()), null, (t, go) =>
            {
                transform.Find("Frame").GetComponent<UITexture>().mainTexture = t;
            });
            ShowWeapSTLv(((structDefine.equipInfo)info).getIntensify());
        }
        else
        {
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang2", null, (t, go) =>
            {
                transform.Find("Frame").GetComponent<UITexture>().mainTexture = t;
            });
        }
    }

    void ShowWeapSTLv(short lv)
    {
        if (lv <= 0)
        {
            return;
        }
        // Each full 5 levels becomes a tck_1 star, and each leftover level keeps starPic's sprite;
        // every star sits 13 units right of the last. Level 12 gives two tck_1 stars at 0 and 13,
        // then two more at 26 and 39.
        int num = lv / 5;
        int yu = lv % 5;
        
        for (int i = 0; i < num; i++)
        {
            UISprite star = GameObject.Instantiate(starPic) as UISprite;
            star.spriteName = "tck_1";
            star.transform.parent = starPic.transform.parent;
            star.gameObject.SetActive(true);
            star.transform.localScale = Vector3.one;
            star.transform.localPosition = new Vector3(i * 13, 0, 0);
            starList.Add(star);
            Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (atlas,p) =>
            {
                star.atlas = atlas;
            });
        }


        for (int i = 0; i < yu; i++)
        {
            UISprite star = GameObject.Instantiate(starPic) as UISprite;
            star.transform.parent = starPic.transform.parent;
            star.gameObject.SetActive(true);
            star.transform.localScale = Vector3.one;
            star.transform.localPosition = new Vector3(starList.Count * 13, 0, 0);
            starList.Add(star);
            Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (atlas, p) =>
            {
                star.atlas = atlas;
            });
        }
    }


    void ClearStar()
    {
        for (int i = 0; i < starList.Count; i++)
        {
            Destroy(starList[i].gameObject);
        }
        starList.Clear();
    }
    /// <summary>
    /// Resets the data and textures so the next InitData call with add true takes the empty-slot
    /// path.
    /// </summary>
    public void Clear()
    {
        ClearStar();
        info = null;
        num = 0;
        slot = 0;
        transform.Find("ItemPic").GetComponent<UITexture>().mainTexture = null;
        transform.Find("Frame").GetComponent<UITexture>().mainTexture = null;
        numLabel.text = string.Empty;
    }
}
