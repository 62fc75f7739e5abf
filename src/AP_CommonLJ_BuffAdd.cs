/*
 * Loads buff effect 13002 and moves it under a new empty object named buff_13002(Clone) parented
 * to gfo.tf_p, then plays it on the target; OnEnd fires on finish or null load.
 */
using UnityEngine;
using FightModule;

public class AP_CommonLJ_BuffAdd : AnimPart_Attack
{
	public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
	{
		BuffPlayer.Load(13002, delegate(FightEffect eff)
		{
			if (eff == null)
			{
				OnEnd();
				return;
			}
			GameObject buff = new GameObject();
			buff.name = "buff_13002(Clone)";
			buff.transform.SetParent(gfo.tf_p);
			eff.transform.SetParent(buff.transform);
			eff.OnEnd = () => { OnEnd(); };
			eff.Play(gfo, target);
		});
	}
}
