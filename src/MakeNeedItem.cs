/*
 * Shows one material needed for making: a fixed background and frame, the material's icon, and an
 * owned/needed count. The count is written only inside the icon load callback, so the label keeps
 * its old text until the icon arrives.
 */
using UnityEngine;
using Common;

public class MakeNeedItem : MonoBehaviour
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
                string color = enoughItem(needTypeId, needNum) ? "[ffffff]" : "[f60000]";
                // The count is white when enough is owned and red otherwise; owning 3 with 5
                // needed gives "[f60000]3/5[-]".
                numLabel.text = color + GameData.Instance._roleInfo.getItemByTypeId(needTypeId).itemCount.count + "/" + needNum.ToString() + "[-]";
            });
        Debug.Log("打造材料：" + needTypeId);
    }

    /// <summary>
    /// Owning exactly the needed number counts as enough.
    /// </summary>
    bool enoughItem(ushort typeId, short needNum)
    {
        structDefine.itemInfo _ii = GameData.Instance._roleInfo.getItemByTypeId(typeId);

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
