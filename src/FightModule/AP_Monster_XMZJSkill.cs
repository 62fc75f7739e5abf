/*
 * Each attack event of the attack1 animation reports one hit, and the last hit loads an effect
 * that plays at the target. The skill finishes only when that effect and attack1 are both done.
 */
using UnityEngine;
using Common;

namespace FightModule
{
    public class AP_Monster_XMZJSkill : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            int num = 0;

            // There are two expected hits if DoubleResult is true for this type, otherwise one.
            int count = 1;
            if (FIGHT_MODEL.DoubleResult(gfo.typeId))
            {
                count = 2;
            }

            // Effect end and attack1 each subtract one, and the second to come ends the skill.
            int wait = 2;
            gfo.sp.onAttackEvent = delegate()
            {
                // Example with count 2: the first event gives OnHurt(1, 2), and the second gives
                // OnHurt(2, 2) plus the effect load.
                num++;
                OnHurt(num, count);
                if (num == count)
                {
                    EffectPlayer.Load(11502, delegate(FightEffect eff)
                    {
                        //生存者啊，被特效卡住，不能就此掉线
                        if (eff == null)
                        {
                            OnEnd();
                            return;
                        }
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
                }
            };

            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate(string str)
            {
                if (str == "attack1")
                {
                    wait--;
                    if (wait == 0)
                    {
                        OnEnd();
                    }
                }
            }, new string[] { "attack1", "idle" }));
        }
    }
}
