/*
 * Plays the attack2 animation, and its attack event loads an effect that strikes the target and
 * forwards hits to OnHurt. If the effect cannot be loaded, one hit is applied and the skill ends
 * immediately.
 */
using UnityEngine;
using Common;

namespace FightModule
{
    public class AP_Monster_WZZRSkill : AnimPart_Attack
    {

        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // Shared by the effect's OnEnd and the attack2 callback, each of which subtracts one.
            // Whichever completion arrives second drops it to 0 and calls OnEnd, whatever the
            // order.
            int wait = 2;
            gfo.sp.onAttackEvent = delegate()
            {
                EffectPlayer.Load(11522, delegate(FightEffect eff)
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
