/*
 * Shows one equipment entry as a clickable cell: SetEquip stores the entry, loads its icon and
 * quality frame, writes the count and rebuilds the row of level marks under the Level child, and a
 * click hands the cell itself to EquipitemClick.
 */
using System;
using UnityEngine;
using Common;
using structDefine;

public class PopBPEquipItem : MonoBehaviour 
{
	/// <summary>
	/// Receives this cell when it is clicked; nothing happens while no handler is set.
	/// </summary>
	public Action<PopBPEquipItem> EquipitemClick;
	public equipInfo info;
	void Awake () 
	{
		UIEventListener.Get (gameObject).SetHande (CellOnClick, info);
	}
	private void CellOnClick (GameObject go, params object[] _params)
	{
		if (EquipitemClick != null)
			EquipitemClick( (this) );
	}

	public void SetEquip(equipInfo _eq)
	{
		// A null entry leaves the previous icon, count and marks as they were.
		if (_eq == null) return ;
		info = _eq;
		resLoad.Instance.loadResAsync<Texture>("Icon/item/" + _eq.itemCount.typeId,
		null, (t, go)=>{
			transform.GetComponent<UITexture>().mainTexture = t;
		});
		resLoad.Instance.loadResAsync<Texture>("Icon/item/" + GameData.Instance.getFrameName(_eq.getItemColor()),
		null, (t, go)=>{
			transform.Find ("Frame").GetComponent<UITexture>().mainTexture = t;
		});
		if (_eq.itemCount.count > 1)
		{
			transform.Find ("Num").GetComponent<UILabel> ().text = _eq.itemCount.count.ToString ();
		}
		else
		{
			transform.Find ("Num").GetComponent<UILabel> ().text = string.Empty;
		}
		// Every mark is hidden first, so marks from an earlier, higher level do not remain.
		ClearUI_Level (transform.Find ("Level"));
		SetUI_Level (transform.Find("Level"), _eq.getIntensify());
	}

	private void ClearUI_Level (Transform Level)
	{
		for (int i = 0; i < Level.childCount; i++)
		{
			Level.GetChild (i).gameObject.SetActive (false);
		}
		Level.gameObject.SetActive (false);
	}

	private void SetUI_Level(Transform Level, short _level)
	{
		// At level 0 the Level object stays hidden from ClearUI_Level.
		if (_level == 0) return;
		// Each five levels make one tck_1 mark and the remainder adds tck_2 marks after them;
		// level 7 gives tck_1 on child 0 and tck_2 on children 1 and 2. The child index travels as
		// the load's user parameter, and indexes from 5 up are skipped.
		var _big = _level / 5;
		for (var index = 0; index < _big; index++)
		{
			resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", index,
			(a, p)=>{
				if ((int)p < 5)
				{
					Level.GetChild ((int)p).GetComponent<UISprite> ().atlas = a;
					Level.GetChild ((int)p).GetComponent<UISprite> ().spriteName = "tck_1";
					Level.GetChild ((int)p).gameObject.SetActive (true);
				}
			});
		}
		int _smallObj = _big;
		var _small = _level - _big * 5;
		for (var index = 0; index < _small; index++)
		{
			resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", _smallObj,
			(a, p)=>{
				if ((int)p < 5)
				{
					Level.GetChild ((int)p).GetComponent<UISprite> ().atlas = a;
					Level.GetChild ((int)p).GetComponent<UISprite> ().spriteName = "tck_2";
					Level.GetChild ((int)p).gameObject.SetActive (true);
				}
			});
			_smallObj++;
		}
		Level.gameObject.SetActive (true);
	}
}
