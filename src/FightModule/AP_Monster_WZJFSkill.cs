/*
 * Plays a monster skill made only of an effect, loaded at once with no caster animation. The
 * effect's hit and end callbacks go straight to OnHurt and OnEnd.
 */
using UnityEngine;
using Common;

namespace FightModule
{
    public class AP_Monster_WZJFSkill : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            EffectPlayer.Load(11580, delegate(FightEffect eff)
            {
                //特效没加载出来，直接结束
                if (null == eff)
                {
                    // A failed load still applies one hit, then ends the skill.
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
                    OnEnd();
                };

                eff.Play(gfo, target);
            });
        }
    }
}
