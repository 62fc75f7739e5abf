/*
 * Loads an effect as soon as the skill starts. Once the effect is ready, it installs the attack
 * hook and lets the effect's hit callback start the attack1 animation. Attack events report hits,
 * one or two depending on monster type. The skill ends after both the effect and attack1 have
 * finished.
 */
using UnityEngine;
using Common;

namespace FightModule
{
    public class AP_Monster_XMJZSkill : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            int wait = 2;
            int num = 0;
            EffectPlayer.Load(11504, delegate(FightEffect eff)
            {
                if (null == eff)
                {
                    // This branch runs before any attack hook exists, so num is still 0 in these
                    // calls.
                    if (FIGHT_MODEL.DoubleResult(gfo.typeId))
                    {
                        OnHurt(num, 2);
                        if (num == 2)
                        {
                            ShowHarmValue.Show();
                        }
                    }
                    else
                    {
                        OnHurt(num, 1);
                    }

                    OnEnd();
                    return;
                }

                gfo.sp.onAttackEvent = delegate()
                {
                    // With DoubleResult, the first event reports OnHurt(1, 2), and the second
                    // reports OnHurt(2, 2) followed by ShowHarmValue.Show(). Otherwise each event
                    // reports OnHurt(num, 1).
                    num++;
                    if (FIGHT_MODEL.DoubleResult(gfo.typeId))
                    {
                        OnHurt(num, 2);
                        if (num == 2)
                        {
                            ShowHarmValue.Show();
                        }
                    }
                    else
                    {
                        OnHurt(num, 1);
                    }
                };

                // The effect's hit values are not forwarded. Instead, each hit callback starts
                // attack1 then idle, and the attack1 report counts toward wait.
                eff.OnHurt = delegate(int cur, int count)
                {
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
                };

                // The effect's end is the other completion owed, and whichever of the two arrives
                // second calls OnEnd.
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
    }
}
