/*
 * Loads an effect at once and lets it drive the skill: its hits go to OnHurt and its end goes to
 * OnEnd. A failed load applies one hit and ends the skill.
 */
using UnityEngine;
using Common;

namespace FightModule
{
    public class AP_Monster_WZZBSkill : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            EffectPlayer.Load(11571, delegate(FightEffect eff)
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
                    OnEnd();
                };

                eff.Play(gfo, target);
            });

            // Only a caster with this typeId also plays skill1 once. The empty callback means this
            // clip has no say in when the skill ends.
            if (gfo.typeId == 20034)
            {
                gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate(string s)
                {
                }, new string[] { "skill1" }));
            }
           
        }
    }
}
