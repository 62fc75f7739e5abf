/*
 * Plays a one-shot heal effect at the fight object's pivot. It loads the common_JX spine prefab,
 * parents a copy under the object with sort order 11, plays anim_1 once, then calls onend and
 * destroys the copy. If loading yields nothing, it only logs a message and onend is not called.
 */
using System;
using UnityEngine;

public class HealEff
{
	public static void ShowHealEff(FightModule.FIGHT_OBJECT gfo, FightModule.OnEndEvent onend)
	{
		Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/common_JX", null, delegate(SpinePlugin s, object go)
		{
			if (s == null)
			{
				Debug.Log("受伤特效加载空了");
			}
			else
			{
				SpinePlugin _sp = UnityEngine.Object.Instantiate<SpinePlugin>(s);
				_sp.name = "HealEff";
				_sp.SetSortOrder(11);
				_sp.transform.SetParent(gfo.tf_p);
				Vector3 zero = Vector3.zero;
				// The position stays at the pivot with no height offset, unlike the hurt and
				// energy effects.
				zero = new Vector3(zero.x, zero.y, zero.z);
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
