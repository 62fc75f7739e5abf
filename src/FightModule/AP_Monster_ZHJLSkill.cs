using UnityEngine;
using Common;

namespace FightModule
{
    /// <summary>
    /// Plays a single effect at the target without an attacker motion. The effect's hit and end
    /// callbacks are forwarded unchanged.
    /// </summary>
    public class AP_Monster_ZHJLSkill : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            EffectPlayer.Load(11560, delegate(FightEffect eff)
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
