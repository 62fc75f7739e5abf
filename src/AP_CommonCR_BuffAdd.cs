/*
 * Ends immediately without loading anything when the caster's typeId is 20033; otherwise loads
 * buff effect 13015 and plays it on the target, ending when it finishes or fails to load.
 */
using UnityEngine;
using FightModule;

public class AP_CommonCR_BuffAdd : AnimPart_Attack
{
	public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
	{
        if (gfo.typeId == 20033)
        {
            OnEnd();
            return;
        }
		BuffPlayer.Load(13015, delegate(FightEffect eff)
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
