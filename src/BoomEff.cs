/*
 * Asynchronously loads the common_BX Spine prefab, instantiates it under the fighter's transform
 * at a height-based offset, plays anim_1 once, then calls onend and destroys the instance.
 */
using UnityEngine;

public class BoomEff
{

	public static void ShowHealEff(FightModule.FIGHT_OBJECT gfo, FightModule.OnEndEvent onend)
	{
		Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/common_BX", null, delegate (SpinePlugin s, object go)
		{
			// On a null load the method only logs and returns, so onend is not called on this
			// path.
			if (s == null)
			{
				Debug.Log("受伤特效加载空了");
				return;
			}
			SpinePlugin _sp = Object.Instantiate(s);
			_sp.name = "BoomEff";
			_sp.SetSortOrder(11);
			_sp.transform.SetParent(gfo.tf_p);
			Vector3 pos = Vector3.zero;
			// The vertical offset is GetHight() divided by 200 in local units; a height of 400
			// places the effect 2 units up.
			pos = new Vector3(pos.x,pos.y + (gfo.sp.GetHight()/200),pos.z);
			_sp.transform.localPosition = pos;
			_sp.transform.localScale = Vector3.one;
			_sp.gameObject.SetActive(true);
			_sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,delegate(string str) {
				onend();
				GameObject.Destroy(_sp.gameObject);
			}, new[] {"anim_1"}));
		});

	}
}
