/*
 * Loads buff effect 12036 and plays it on the target; OnEnd fires when it finishes, or directly if
 * loading yields null.
 */
using UnityEngine;
using FightModule;

public class AP_CommonGZ_BuffAdd : AnimPart_Attack
{
	public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
	{

		BuffPlayer.Load(12036, delegate(FightEffect eff)
		{
			if (eff == null)
			{
				OnEnd();
				return;
			}
			eff.OnEnd = () => { OnEnd(); };
			eff.Play(gfo, target);
		});
	}
}
