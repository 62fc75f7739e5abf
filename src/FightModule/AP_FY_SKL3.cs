/*
 * Plays skill2 then idle and, when the animation raises its attack event, loads effect 1203 at the
 * target and forwards its hurt ticks. The part ends only once both the skill2 clip and the effect
 * have finished, tracked by a shared countdown.
 */
using UnityEngine;

namespace FightModule
{
    public class AP_FY_SKL3 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // Countdown of two: one for skill2 finishing, one for the effect's OnEnd; whichever
            // brings it to 0 calls OnEnd.
            int wait = 2;


            gfo.sp.onAttackEvent = delegate ()
            {
                EffectPlayer.Load(1203, delegate (FightEffect eff)
                {
                    if (null == eff)
                    {
                        // A failed load reports one full hit (1 of 1) and ends the part directly,
                        // skipping the countdown.
                        OnHurt(1, 1);
                        OnEnd();
                        return;
                    }
                    eff.OnHurt = delegate (int cur, int count) {
                        OnHurt(cur, count);
                    };
                    eff.OnEnd = () => {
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
                           if (str == "skill2")
                           {
                               wait--;
                               if (wait == 0)
                               {
                                   OnEnd();

                               }
                           }
                       }, new[] { "skill2","idle" }));
        }
    }
}
