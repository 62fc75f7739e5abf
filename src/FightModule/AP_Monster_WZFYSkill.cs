/*
 * Plays a monster attack in which the attack2 animation runs and its attack event loads an effect.
 * The effect plays at the target and passes each hit to OnHurt. If the effect fails to load, one
 * hit is applied and the skill ends at once.
 */
using UnityEngine;
using Common;

namespace FightModule
{
    public class AP_Monster_WZFYSkill : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // Counts the two completions still owed, the effect's end and the attack2 report. Both
            // closures share this counter, so whichever arrives second takes it to 0 and calls
            // OnEnd, in either order.
            int wait = 2;
            gfo.sp.onAttackEvent = delegate()
            {
                EffectPlayer.Load(11523, delegate(FightEffect eff)
                {
                    //特效没加载出来，直接结束
                    if (null == eff)
                    {
                        OnHurt(1, 1);
                        OnEnd();
                        return;
                    }

                    eff.OnHurt = delegate(int cur, int count)
                    {
                        OnHurt(cur, count);
                    };

                    eff.OnEnd = delegate()
                    {
                        wait--;
                        if (wait == 0)
                        {
                            OnEnd();
                        }
                    };

                    eff.Play(gfo, target);
                });
            };

            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate(string str)
            {
                if (str == "attack2")
                {
                    wait--;
                    if (wait == 0)
                    {
                        OnEnd();
                    }
                }
            }, new string[] { "attack2", "idle" }));
        }
    }
}
