/*
 * Loads buff effect 13501 and plays it at src rather than target; OnEnd fires when it finishes, or
 * directly if loading yields null.
 */
using UnityEngine;
using FightModule;

public class AP_CommonKH_BuffAdd : AnimPart_Attack
{
	public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
	{

		BuffPlayer.Load(13501, delegate(FightEffect eff)
		{
			if (eff == null)
			{
				OnEnd();
				return;
			}
			eff.OnEnd = () => { OnEnd(); };
			eff.Play(gfo, src);
		});
	}
}
