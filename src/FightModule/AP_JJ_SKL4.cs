/*
 * Plays "skill3" with one full hit at the attack event and a sound effect at each sound event.
 * When "skill3" finishes, the part ends and the sound handler is cleared.
 */
using Common;
using UnityEngine;

namespace FightModule {
  public class AP_JJ_SKL4 : AnimPart_Attack {
    public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {

      gfo.sp.onAttackEvent = () => {
        OnHurt(1, 1);
      };

      gfo.sp.onSoundEvent = () => {
        PlayEffect.Play(EFFECT_TYPE.FIGHT_TYJZ);
      };

      gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
        SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
        str => {
          if (str == "skill3") {
            OnEnd();
            gfo.sp.onSoundEvent = null;
          }
        },
        "skill3", "idle"
      )
      );
    }
  }
}
