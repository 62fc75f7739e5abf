/*
 * Plays "attack2" and, at the attack event, loads an effect that plays at the target and reports
 * hits. The part ends only after both the animation and the effect finish, as wait counts down
 * from 2.
 */
using UnityEngine;

namespace FightModule {
  public class AP_Monster_ZHSQSkill : AnimPart_Attack {
    public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {

      int wait = 2;
      gfo.sp.onAttackEvent = () => {
        EffectPlayer.Load(11512, (FightEffect eff) => {
          // With no effect, one full hit is reported and the part ends. Wait stays at 2, so the
          // later "attack2" end only brings it to 1.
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
          if (str == "attack2") {
            wait--;
            if (0 == wait) {
              OnEnd();
            }
          }
        },
        "attack2",
        "idle"
      )
      );
    }
  }
}
