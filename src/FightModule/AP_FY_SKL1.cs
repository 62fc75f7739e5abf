/*
 * Plays attack1 then idle and, when the animation raises its attack event, loads effect 1201 at
 * the target and forwards its hurt ticks. The part ends only once both the attack1 clip and the
 * effect have finished, tracked by a shared countdown.
 */
using UnityEngine;

namespace FightModule
{
	public class AP_FY_SKL1 : AnimPart_Attack
	{
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // Countdown of two: one for attack1 finishing, one for the effect's OnEnd; whichever
            // brings it to 0 calls OnEnd.
            int wait = 2;
          

            // Assigned before play starts, so the event raised during attack1 finds this handler.
            gfo.sp.onAttackEvent = delegate ()
            {
                EffectPlayer.Load(1201, delegate (FightEffect eff)
                {
                    // If the effect fails to load, a single full hit (1 of 1) is reported and the
                    // part ends directly, bypassing the countdown.
                    if (null == eff)
                    {
                        OnHurt(1, 1);
                        OnEnd();
                        return;
                    }
                    eff.OnHurt = delegate (int cur, int count)
                    {
                        OnHurt(cur, count);
                    };
                    eff.OnEnd = ()=>{
                        wait--;
                        if (wait == 0)
                        {
                            OnEnd();
                        }
                    };
                    eff.Play(gfo, target);
                });
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
                       SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate (string str)
                   {
                       if (str == "attack1")
                       {
                           wait--;
                           if (wait == 0)
                           {
                               OnEnd();

                           }
                       }
                   }, new[] { "attack1", "idle" }));
        }
    }
}
