/*
 * Keeps a single selection marker that is created on first use and then moved under whichever
 * transform is selected.
 */
using UnityEngine;

public class UI_SelectItem : Common.DDOLSingleton<UI_SelectItem>
{
    GameObject thisObj;

    public void Select(Transform tran,Vector3 pos ,Vector3 scal)
    {
        if (thisObj != null)
        {
            Set(tran, pos, scal);
        }
        else
        {
            // The first call loads the texture and builds an 80×80 UI texture on the UI layer,
            // then places it.
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/sgzf_04_gx", null, delegate(Texture t, object go)
            {
                GameObject goo = new GameObject();
                Common.COM.SetLayer(goo.transform, "UI");
                goo.name = "select";
                UITexture _texture = goo.AddComponent<UITexture>();
                _texture.mainTexture = t;
                _texture.depth = 100;
                _texture.width = 80;
                _texture.height = 80;
                thisObj = goo;
                Set(tran, pos, scal);
            });
        }
 
    }

    public void HideSelect()
    {
        if (thisObj != null)
            thisObj.SetActive(false);
    }

    /// <summary>
    /// Does nothing until the marker exists. Otherwise it reparents, positions and scales the
    /// marker and reactivates it, undoing HideSelect.
    /// </summary>
    void Set(Transform tran, Vector3 pos, Vector3 scal)
    {
        if (thisObj == null)
            return;
        thisObj.transform.parent = tran;
        thisObj.transform.localPosition = pos;
        thisObj.transform.localScale = scal;
        thisObj.SetActive(true);
    }
}
