/*
 * Fills a reward slot by loading a shared frame texture onto this object's UITexture and,
 * asynchronously, the icon for the item id onto child "Icon".
 */
using Common;
using UnityEngine;

public class RewardItem : MonoBehaviour
{
    public void InitData(ushort id)
    {
        Singleton<resLoad>.Instance.loadResAsync("Icon/item/itemkuang1", null, delegate (Texture t, object go)
        {
            base.transform.GetComponent<UITexture>().mainTexture = t;
        });
        Singleton<resLoad>.Instance.loadResAsync("Icon/item/" + id, null, delegate (Texture t, object p)
        {
            base.transform.Find("Icon").GetComponent<UITexture>().mainTexture = t;
        });
    }
}
