/*
 * As a buff part, it plays "skill4", reports one full hit (1 of 1) at the attack event, and ends
 * when "skill4" finishes.
 */
using UnityEngine;

namespace FightModule {
  public class AP_JJ_SKL5 : AnimPart_Buff {
    public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {

      gfo.sp.onAttackEvent = () => {
        OnHurt(1, 1);
      };
      gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
        SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
        str => {
          if (str == "skill4") {
            OnEnd();
          }
        },
        "skill4",
        "idle"
      )
      );
    }
  }
}
