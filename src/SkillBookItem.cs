/*
 * Shows one skill-book cell. Awake loads the frame, background and selection textures. InitData
 * shows the item's icon and name, or hides the name plate when given null. BSelecte toggles the
 * highlight.
 */
using UnityEngine;
using Common;
using structDefine;

public class SkillBookItem : MonoBehaviour
{
	public UITexture di;
	public UITexture selectePic;
	public UITexture itemDi;
	public UITexture icon;
	public GameObject nameDi;
	public UILabel nameLabel;
	public itemInfo info;

	private void Awake()
	{
		nameLabel.trueTypeFont = GameData.Instance._font2;
		resLoad.Instance.loadResAsync<Texture>("Icon/item/wpyyd", null,
			(Texture t, object p) =>
			{
				itemDi.GetComponent<UITexture>().mainTexture = t;
			});

		resLoad.Instance.loadResAsync<Texture>("Icon/item/itemkuang1", null
			, (Texture t, object go) =>
			{
				di.mainTexture = t;
			});

		resLoad.Instance.loadResAsync<Texture>("Icon/item/sgzf_04_gx", null,
			(Texture t, object p) =>
			{
				selectePic.mainTexture = t;
			});
	}

	/// <summary>
	/// With null, the stored info becomes null and only the name plate is hidden. The previous icon
	/// texture stays.
	/// </summary>
	public void InitData(itemInfo _info)
	{
		info = _info;
		if (info != null)
		{
			resLoad.Instance.loadResAsync<Texture>("Icon/item/" + _info.itemCount.typeId, null,
				(Texture t, object p) =>
				{
					icon.mainTexture = t;
				});
			// The name comes from the item description table, keyed by the same type id as the
			// icon path.
			nameLabel.text = GameData.Instance._ldb.getItemDes(_info.itemCount.typeId).itemName;
			nameDi.SetActive(true);
		}
		else
		{
			nameDi.SetActive(false);
		}
	}

	public void BSelecte(bool bSelecte)
	{
		selectePic.gameObject.SetActive(bSelecte);
	}
}
