/*
 * Plays skill1 then idle and, on the attack event, loads effect 1202, clones it, and plays the
 * original at slot 1 and the clone at slot 2 of the opposing camp. Hurt ticks and the effect half
 * of the two-step countdown come from the clone alone; the part ends once skill1 and the clone
 * have both finished.
 */
using UnityEngine;

namespace FightModule
{
    public class AP_FY_SKL2 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            int wait = 2;


            gfo.sp.onAttackEvent = delegate ()
            {
                EffectPlayer.Load(1202, delegate (FightEffect eff)
                {
                    // A failed load reports one full hit (1 of 1) and ends the part directly,
                    // skipping the countdown.
                    if (null == eff)
                    {
                        OnHurt(1, 1);
                        OnEnd();
                        return;
                    }
                    // Instantiate gives a second instance so two targets can be played at once;
                    // only the clone's OnHurt and OnEnd are wired here.
                    GameObject obj = GameObject.Instantiate(eff.gameObject);
                    FightEffect feff = obj.GetComponent<FightEffect>();
                    feff.OnHurt = delegate (int cur, int count) {
                        OnHurt(cur, count);
                    };
                    feff.OnEnd = () => {
                        wait--;
                        if (wait == 0)
                        {
                            OnEnd();
                        }
                    };
                    // Targets are the first two slots of the other camp; a caster whose camp is
                    // neither Blue nor Red leaves both null.
                    StagePos s1 = null, s2 = null;
                    if(gfo.pos.camp == FightObjCamp.Blue)
                    {
                        s1 = new StagePos(FightObjCamp.Red, 1);
                        s2 = new StagePos(FightObjCamp.Red, 2);
                    }
                    else if (gfo.pos.camp == FightObjCamp.Red)
                    {
                        s1 = new StagePos(FightObjCamp.Blue, 1);
                        s2 = new StagePos(FightObjCamp.Blue, 2);
                    }
                    eff.Play(gfo, s1);
                    feff.Play(gfo,s2);
                });
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
                       SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate (string str)
                       {
                           if (str == "skill1")
                           {
                               wait--;
                               if (wait == 0)
                               {
                                   OnEnd();

                               }
                           }
                       }, new[] { "skill1","idle" }));
        }
    }

}
