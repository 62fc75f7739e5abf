/*
 * Plays a one-shot energy effect on a fight object. It loads the fire spine prefab, places a copy
 * under the object raised by a third of its height, and plays anim_1 once. When that ends it calls
 * onend and destroys the copy. If loading yields nothing, it logs a message and calls onend at
 * once, so the caller still gets its finish signal.
 */
using System;
using UnityEngine;

public class Energy
{
	public static void ShowEnergy(FightModule.FIGHT_OBJECT gfo, FightModule.OnEndEvent onend, int hp , int atkNum , int atkCount)
	{
		Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/fire", null, delegate(SpinePlugin s, object go)
		{
			if (s == null)
			{
				Debug.Log("能量加载空了");
				onend();
			}
			else
			{
				SpinePlugin _sp = UnityEngine.Object.Instantiate<SpinePlugin>(s);
				_sp.name = "energy";
				_sp.SetSortOrder(10);
				_sp.transform.SetParent(gfo.tf_p);
				Vector3 zero = Vector3.zero;
				// The height is scaled by 1/3 × 0.01; for example, a height of 300 lifts the
				// effect by 1.
				zero = new Vector3(zero.x, zero.y + _sp.GetHight() / 3f * 0.01f, zero.z);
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
