/*
 * Moves a fighter to an attack spot beside its target, or back to its own slot, and ends the move
 * part on arrival. A fighter whose last animation was "dead" ends at once without moving.
 */
using UnityEngine;
using System.Collections.Generic;
using FightModule;

public class AP_Monster_Move : AnimPart_Move {
  public override void Play(AnimPartInterface api, FIGHT_OBJECT gfo, StagePos target, uint sklId) {

    Vector3 targetPos = Vector3.zero;
    if (gfo.sp.getLastAnimName() == "dead") {
      OnEnd();
      return;
    }

    FIGHT_OBJECT targetFo = api.GetGoFightObj(target);
    // When the fighter is away from the target, the spot is computed from the target object's live
    // transform position if that object exists, otherwise from the target slot. When the fighter
    // is on the target slot, the destination is its own slot.
    if (gfo.pos != target) {
      if (targetFo != null) {
        targetPos = fm_calc.CalcJobAttackPos(gfo.pos, targetFo.tf_p.position, target.camp, gfo.typeId);
      } else {
        targetPos = fm_calc.CalcJobAttackPos(gfo.pos, target.ToVector3(), target.camp, gfo.typeId);
      }
    } else {
      targetPos = gfo.pos.ToVector3();
    }

    // Only z is set at once, to the destination's z, before the move starts.
    gfo.tf_p.localPosition = new Vector3(gfo.tf_p.localPosition.x, gfo.tf_p.localPosition.y, targetPos.z);

    var path = new List<Vector3>();
    path.Add(targetPos);
    // On arrival, OnEnd runs first. After that come the facing change and the final position snap.
    MoveMgr.Move(gfo.tf_p, path, gfo.sp, () => {
      OnEnd();
      // Arriving at its own slot sets the camp facing: Red is turned 180 degrees about y, and Blue
      // is reset to zero rotation.
      if (targetPos == gfo.pos.ToVector3()) {
        if (gfo.pos.camp == FightObjCamp.Red) {
          gfo.sp.transform.localEulerAngles = new Vector3(0, 180, 0);
        } else if (gfo.pos.camp == FightObjCamp.Blue) {
          gfo.sp.transform.localEulerAngles = Vector3.zero;
        }
      }
      gfo.tf_p.localPosition = targetPos;
    }, 12f, false
    );
  }
}
