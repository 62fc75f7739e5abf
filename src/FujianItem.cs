/*
 * Shows one mail attachment slot. The base texture always loads; a nonzero type id also loads a
 * white-color frame and the item icon.
 */
using UnityEngine;

public class FujianItem : MonoBehaviour
{
    public UITexture di;
    public UITexture frame;
    public UITexture itemPic;
    public void SetItemPic(structDefine.itemCount iteminfo)
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang1", null, (t, p) =>
        {
            di.mainTexture = t;
        });
        // Type id 0 means no attachment. The icon is cleared, but any frame already set stays.
        if (iteminfo.typeId == 0)
        {
            itemPic.mainTexture = null;
            return;
        }
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + Common.Singleton<GameData>.Instance.getFrameName(dataDefine.ITEM_COLOR.COLOR_WHITE), null, (t, go) =>
        {
            frame.GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + iteminfo.typeId, null, (t, p) =>
        {
            itemPic.mainTexture = t;
        });
    }
}
