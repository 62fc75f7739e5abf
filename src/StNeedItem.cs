/*
 * Shows one material needed for strengthening: a fixed background and frame, the material's icon,
 * and an owned/needed count. The count is set inside the icon load callback, so it is updated only
 * after the icon texture loads.
 */
using UnityEngine;
using Common;

public class StNeedItem : MonoBehaviour
{
    public UITexture diPic;
    public UITexture framePic;
    public UITexture iconPic;
    public UILabel numLabel;


    void Awake()
    {
        resLoad.Instance.loadResAsync<Texture>("Icon/item/itemkuang1", null, (t, go) =>
        {
            diPic.mainTexture = t;
        });
        resLoad.Instance.loadResAsync<Texture>("Icon/item/itemkuang2", null, (t, go) =>
        {
            framePic.mainTexture = t;
        });
    }

    public void InitData( ushort needTypeId, short needNum)
    {
        resLoad.Instance.loadResAsync<Texture>("Icon/item/" + needTypeId, null, (t, obj) =>
            {
                iconPic.mainTexture = t;
                string color = enoughItem(needTypeId, needNum) ? "[ffffff]" : "[F60000]";
                // With 6 owned and 4 needed, the label reads "[ffffff]6/4[-]"; with fewer than 4
                // owned it turns red.
                numLabel.text = color + GameData.Instance._roleInfo.getItemByTypeId(needTypeId).itemCount.count + "/" + needNum.ToString() + "[-]";
            });
        Debug.Log("强化材料：" + needTypeId);
    }

    bool enoughItem(ushort typeId, short needNum)
    {
        structDefine.itemInfo _ii = GameData.Instance._roleInfo.getItemByTypeId(typeId);
        // A count equal to the need passes, and only a smaller count fails.
        if (_ii.itemCount.count < needNum)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
}
