/*
 * Plays a one-shot hurt effect on a fight object. It loads the common_BD spine prefab, parents a
 * copy with sort order 11, raises it by a small share of its own height, and plays anim_1 once.
 * Then it calls onend and destroys the copy. If loading yields nothing, it only logs a message.
 */
using System;
using UnityEngine;

public class HurtEff
{
	public static void ShowHurtEff(FightModule.FIGHT_OBJECT gfo, FightModule.OnEndEvent onend)
	{
		Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/common_BD", null, delegate(SpinePlugin s, object go)
		{
			if (s == null)
			{
				Debug.Log("受伤特效加载空了");
			}
			else
			{
				SpinePlugin _sp = UnityEngine.Object.Instantiate<SpinePlugin>(s);
				_sp.name = "HurtEff";
				_sp.SetSortOrder(11);
				_sp.transform.SetParent(gfo.tf_p);
				Vector3 zero = Vector3.zero;
				// The offset is height / 2 × 0.005; for example, a height of 400 lifts the effect
				// by 1.
				zero = new Vector3(zero.x, zero.y + _sp.GetHight() / 2f * 0.005f, zero.z);
				_sp.transform.localPosition = zero;
				_sp.transform.localScale = Vector3.one;
				_sp.gameObject.SetActive(true);
				_sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate(string str)
				{
					onend();
					UnityEngine.Object.Destroy(_sp.gameObject);
				}, new string[]
				{
					"anim_1"
				}));
			}
		});
	}
}
