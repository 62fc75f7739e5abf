/*
 * Fills a target slot by loading a frame texture onto this object's UITexture and, asynchronously,
 * the head icon for the given id onto child "Icon".
 */
using Common;
using UnityEngine;

public class TargetItem : MonoBehaviour
{
    public void InitData(ushort id)
    {
        Singleton<resLoad>.Instance.loadResAsync("Icon/item/cwk", null, delegate (Texture t, object go)
        {
            base.transform.GetComponent<UITexture>().mainTexture = t;
        });
        Singleton<resLoad>.Instance.loadResAsync("Icon/head/fight_" + id, null, delegate (Texture t, object p)
        {
            base.transform.Find("Icon").GetComponent<UITexture>().mainTexture = t;
        });
    }
}
