/*
 * Plays "skill4" and, at the attack event, loads an effect that plays at the target and reports
 * hits. The part ends once both the animation and the effect finish, as wait counts down from 2.
 */
namespace FightModule {
  public class AP_FY_SKL5 : AnimPart_Attack {
    public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {

      int wait = 2;
      gfo.sp.onAttackEvent = () => {
        EffectPlayer.Load(1205, (FightEffect eff) => {
          // With no effect, one full hit is reported and the part ends. Wait is left at 2, so the
          // later "skill4" end only takes it to 1.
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
          if (str == "skill4") {
            wait--;
            if (0 == wait) {
              OnEnd();
            }
          }
        },
        "skill4",
        "idle"
      )
      );
    }
  }
}
