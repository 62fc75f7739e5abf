/*
 * Plays "attack1", reporting each attack event as the next hit and playing a sound effect at each
 * sound event. The part ends when "attack1" finishes.
 */
using UnityEngine;
using Common;

namespace FightModule {
  public class AP_JJ_SKL1 : AnimPart_Attack {
    private int curAttack = 0;

    public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {

      gfo.sp.onAttackEvent = () => {
        curAttack ++;
        OnHurt(curAttack, 1);
      };

      gfo.sp.onSoundEvent = () => {
        PlayEffect.Play(EFFECT_TYPE.FIGHT_TYJZ);
      };

      // This is reset before playing because the field keeps its count from the previous cast; the
      // first hit is then reported as 1.
      curAttack = 0;
      gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
        SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
        str => {
          if (str == "attack1") {
            OnEnd();
            gfo.sp.onSoundEvent = null;
          }
        },
        "attack1", "idle"
      )
      );
    }
  }
}
