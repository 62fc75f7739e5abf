/*
 * Displays one inventory cell. InitData sets the item and loads its icon, an equipment-only colour
 * frame and a background. Clear empties the cell, and clicks on an empty cell are ignored.
 */
using System;
using dataDefine;
using Common;
using UnityEngine;
using structDefine;

public class PackageItem : MonoBehaviour
{
    public UITexture iconDi;
    public UITexture iconFrame;
    public UITexture iconPic;
    public UILabel numLabel;
    public Action<PackageItem> cb_click;
    public itemInfo iInfo;
    private void Awake()
    {
        // The cell's own UITexture gets the plain frame, separate from iconDi and iconFrame.
        UIEventListener.Get(gameObject).SetHande(Click);

        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/itemkuang1", null, delegate (UnityEngine.Texture t, object p)
         {
             transform.GetComponent<UITexture>().mainTexture = t;
         });


    }

    /// <summary>
    /// Passes the whole cell to cb_click so the listener can read iInfo. A cell emptied by Clear
    /// (iInfo null) raises no callback.
    /// </summary>
    void Click(GameObject go, object[] _params)
    {
        if (iInfo == null)
            return;

        if (cb_click != null)
        {
            cb_click(this);
        }
    }

    public void InitData(itemInfo item)
    {
        iInfo = item;
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/" + item.itemCount.typeId, null, delegate(UnityEngine.Texture texture, object p)
        {
            iconPic.mainTexture = texture;
        });

        // Only equipment gets a colour frame. iconFrame is reset for other items and by Clear.
        if (item.isEquip)
        {
            Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/" + Common.Singleton<GameData>.Instance.getFrameName((((equipInfo)item)).getItemColor()), null, delegate (UnityEngine.Texture t, object p)
            {
                iconFrame.mainTexture = t;
            });
        }
        else
        {
            iconFrame.mainTexture = null;
        }
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/itemkuang2", null, delegate (UnityEngine.Texture t, object p)
            {
                iconDi.mainTexture = t;
            });
        
        // Shows the stack count from itemCount.count.
        numLabel.text = item.itemCount.count.ToString();
    }

    /// <summary>
    /// Clears every texture and the count, including the iconDi background that InitData loads, so
    /// the cell looks empty.
    /// </summary>
    public void Clear()
    {
        iInfo = null;
        iconPic.mainTexture = null;
        iconDi.mainTexture = null;
        iconFrame.mainTexture = null;
		numLabel.text = string.Empty;
    }
}
