/*
 * Plays "skill6" and, at its attack event, loads an effect, clones it, and plays the two copies at
 * slots 1 and 2 of the opposing camp. Only the first copy has hit and end handlers, so the part
 * ends after both "skill6" and that copy finish.
 */
using UnityEngine;
using Common;

namespace FightModule {
  public class AP_FY_SKL7 : AnimPart_Attack {
    public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {

      int wait = 2;
      gfo.sp.onAttackEvent = () => {
        EffectPlayer.Load(1207, (FightEffect eff) => {
          // With no effect, one full hit is reported and the part ends. Wait stays at 2, so the
          // later "skill6" end only takes it to 1.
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

          GameObject effObj = GameObject.Instantiate(eff.gameObject) as GameObject;
          FightEffect eff2 = effObj.GetComponent<FightEffect>();

          StagePos _target1 = null;
          StagePos _target2 = null;
          // A caster in neither camp leaves both targets null.
          if (gfo.pos.camp == FightObjCamp.Blue) {
            _target1 = new StagePos(FightObjCamp.Red, 1);
            _target2 = new StagePos(FightObjCamp.Red, 2);
          } else if (gfo.pos.camp == FightObjCamp.Red) {
            _target1 = new StagePos(FightObjCamp.Blue, 1);
            _target2 = new StagePos(FightObjCamp.Blue, 2);
          }

          eff.Play(gfo, _target1);
          eff2.Play(gfo, _target2);
        }

      );
      };
      gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
        SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
        str => {
          if (str == "skill6") {
            wait--;
            if (0 == wait) {
              OnEnd();
            }
          }
        },
        "skill6",
        "idle"
      )
      );
    }
  }
}
