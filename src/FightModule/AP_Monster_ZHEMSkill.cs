using UnityEngine;
using Common;

namespace FightModule
{
    /// <summary>
    /// Plays a single effect without an attacker motion. Its hits and its end map directly onto
    /// this skill's hits and end.
    /// </summary>
    public class AP_Monster_ZHEMSkill : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // The load starts immediately rather than at an attack event, because no motion is
            // played.
            EffectPlayer.Load(11552, delegate(FightEffect eff)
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
        }
    }
}
