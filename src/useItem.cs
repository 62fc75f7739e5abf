/*
 * Shows one required item as a framed icon, a bracketed name and a have/need count.
 */
using UnityEngine;
using Common;
public class useItem : MonoBehaviour
{
    public UITexture bg;
    public UITexture icon;
    public UILabel nameLab;
    public UILabel countLab;
    public ushort typeId;
    /// <summary>
    /// initData also loads the frame texture, while resetNum reuses the existing frame and only
    /// reloads the icon and text.
    /// </summary>
    public void initData(ushort _typeId, int needCount, int haveCount)
    {
        typeId = _typeId;
        resLoad.Instance.loadResAsync<Texture>("Icon/item/itemkuang2", null, (Texture b, object p) => { bg.mainTexture = b; });
        resLoad.Instance.loadResAsync<Texture>("Icon/item/" + typeId, null, (Texture i, object p) => { icon.mainTexture = i; });
        nameLab.text = "<" + GameData.Instance._ldb.getItemDes(typeId).itemName + ">";
        // For example, haveCount 3 and needCount 5 show as 3/5.
        countLab.text = haveCount + "/" + needCount;
    }

    public void resetNum(ushort _typeId, int needCount, int haveCount)
    {
        typeId = _typeId;
        resLoad.Instance.loadResAsync<Texture>("Icon/item/" + typeId, null, (Texture i, object p) => { icon.mainTexture = i; });
        countLab.text = haveCount + "/" + needCount;
        nameLab.text = "<" + GameData.Instance._ldb.getItemDes(typeId).itemName + ">";
    }
}
