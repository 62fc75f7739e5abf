/*
 * Plays "skill1", reporting one full hit at the attack event and a sound effect at each sound
 * event. When "skill1" finishes, it ends the part and clears the sound handler.
 */
using UnityEngine;
using Common;

namespace FightModule {
  public class AP_JJ_SKL2 : AnimPart_Attack {
    public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
    {

      gfo.sp.onAttackEvent = () =>
      {
        OnHurt(1, 1);
      };

      gfo.sp.onSoundEvent = () =>
      {
        PlayEffect.Play(EFFECT_TYPE.FIGHT_TYJZ);
      };

      gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
        SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
        str =>
        {
          if (str == "skill1")
          {
            OnEnd();
            gfo.sp.onSoundEvent = null;
          }
        },
        "skill1", "idle"
      )
      );
    }
  }
}
