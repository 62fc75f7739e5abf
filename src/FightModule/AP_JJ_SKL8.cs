/*
 * Plays "skill7" and, at the attack event, loads an effect that plays at the target and reports
 * the hits. The part ends only once both the animation and the effect have finished, counted down
 * by wait.
 */
using UnityEngine;
using Common;

namespace FightModule {
  public class AP_JJ_SKL8 : AnimPart_Attack {
    public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {

      int wait = 2;
      gfo.sp.onAttackEvent = () => {
        EffectPlayer.Load(1108, (FightEffect eff) => {
          // With no effect, one full hit is reported and the part ends. Wait stays at 2, so the
          // later "skill7" end only brings it to 1.
          if (null == eff) {
            OnHurt(1, 1);
            OnEnd();
            return;
          }

          eff.OnHurt = (int cur, int count) => {   //伤害
            OnHurt(cur, count);
          };

          eff.OnEnd = () => {
            wait--;
            if (0 == wait) {
              OnEnd();
            }
          };

          eff.Play(gfo, target);
        }

      );
      };
      gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
        SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
        str => {
          if (str == "skill7") {
            wait--;
            if (0 == wait) {
              OnEnd();
            }
          }
        },
        "skill7",
        "idle"
      )
      );
    }
  }
}
