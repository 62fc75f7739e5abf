/*
 * Shows one item slot: Awake loads the shared background and frame textures, and InitData stores
 * the item info, loads its icon by type id and shows its count.
 */
using UnityEngine;
using Common;

public class EquipMakeBook : MonoBehaviour 
{
    public UITexture bg;
    public UITexture frame;
	public UITexture icon;
    public UILabel num;

    public structDefine.itemInfo info;

	// Use this for initialization
	void Awake () 
    {
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang1", null, (Texture t, object go) => { bg.mainTexture = t; });
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang2", null, (Texture t, object go) => { frame.mainTexture = t; });
	}

	public void InitData(structDefine.itemInfo _info)
	{
        info = _info;

        // The icon path is Icon/item/ plus the numeric type id; the texture arrives later, but the
        // count label is set at once.
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + _info.itemCount.typeId, null, (Texture t, object go) => { icon.mainTexture = t; });
        num.text = _info.itemCount.count.ToString();
	}
}
