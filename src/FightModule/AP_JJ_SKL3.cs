/*
 * Plays "skill2", whose two attack events report hits 1 of 2 and then 2 of 2, and the harm value
 * is shown after the second. A sound effect plays at each sound event, and the part ends when
 * "skill2" finishes.
 */
using Common;
using UnityEngine;

namespace FightModule
{
    public class AP_JJ_SKL3 : AnimPart_Attack
    {
        private int curAttack = 0;

        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {

            gfo.sp.onAttackEvent = () =>
            {
                curAttack++;
                OnHurt(curAttack, 2);
                if (curAttack == 2)
                {
                    ShowHarmValue.Show();
                }
            };
            // This is reset before playing, since the field otherwise keeps its count from the
            // previous cast.
            curAttack = 0;

            gfo.sp.onSoundEvent = () =>
            {
                PlayEffect.Play(EFFECT_TYPE.FIGHT_TYJZ);
            };

            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
              SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
              str =>
              {
                  if (str == "skill2")
                  {
                      OnEnd();
                      gfo.sp.onSoundEvent = null;
                  }
              },
              "skill2", "idle"
            )
            );
        }
    }
}
