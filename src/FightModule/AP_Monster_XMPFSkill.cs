/*
 * Plays a monster attack1 whose attack events each report a hit. Once the final hit lands, an
 * effect is loaded and played at the target. Ending waits for both that effect and the attack1
 * clip.
 */
using UnityEngine;
using Common;

namespace FightModule
{
    public class AP_Monster_XMPFSkill : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            int num = 0;

            // This is 2 for monster types where DoubleResult holds, otherwise 1.
            int count = 1;
            if (FIGHT_MODEL.DoubleResult(gfo.typeId))
            {
                count = 2;
            }

            // The effect's end and the attack1 report each remove one, and the later of the two
            // calls OnEnd.
            int wait = 2;
            gfo.sp.onAttackEvent = delegate()
            {
                // With count 1, a single event reports OnHurt(1, 1) and loads the effect right
                // away. With count 2, the load waits for the second event.
                num++;
                OnHurt(num, count);
                if (num == count)
                {
                    EffectPlayer.Load(11501, delegate(FightEffect eff)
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
