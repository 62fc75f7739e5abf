/*
 * Starts the attack2 animation, whose attack event loads an effect aimed at the target. The
 * effect's hits go to OnHurt, and a failed load applies one hit and ends the skill at once.
 */
using UnityEngine;
using Common;

namespace FightModule
{
    public class AP_Monster_WZTLSkill : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // Holds the completions still owed, effect end and attack2. Both callbacks decrement
            // it, and whichever one comes second takes it to 0 and ends the skill.
            int wait = 2;
            gfo.sp.onAttackEvent = delegate() {
                EffectPlayer.Load(11526, delegate(FightEffect eff)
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
