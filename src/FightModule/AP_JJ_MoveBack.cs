/*
 * Plays "fly_2" followed by "idle" and ends the move part once "fly_2" finishes. A fighter whose
 * last animation was "dead" ends at once.
 */
using UnityEngine;

namespace FightModule {
  public class AP_JJ_MoveBack : AnimPart_Move {
    public override void Play(AnimPartInterface api, FIGHT_OBJECT gfo, StagePos target, uint sklId) {

      FIGHT_OBJECT targetFo = api.GetGoFightObj(target);
      if (gfo.sp.getLastAnimName() == "dead") {
        OnEnd();
        return;
      }
      Vector3 pos = Vector3.zero;
      // With no target object, or when the fighter stands on the target slot, the spot is based on
      // the target slot rather than the target's transform.
      if (null == targetFo || gfo.pos == target) {
        pos = fm_calc.CalcSklAttackPos(gfo.pos, target.ToVector3(), target.camp, sklId);
      } else {
        pos = fm_calc.CalcSklAttackPos(gfo.pos, targetFo.tf_p.position, target.camp, sklId);
      }
      gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
        SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
        str => {
          if (str == "fly_2") {
            OnEnd();
          }
        },
        "fly_2",
        "idle"
      ));
    }
  }
}
