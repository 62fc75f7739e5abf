/*
 * Plays "attack2". At the attack event it loads an effect that plays at the target and reports
 * hits, and each sound event plays the type's second attack sound. The part ends once both the
 * animation and the effect have finished.
 */
using Common;

namespace FightModule {
  public class AP_Monster_Attack2 : AnimPart_Attack {
    public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {

      int wait = 2;
      gfo.sp.onAttackEvent = () => {
        EffectPlayer.Load(20101, (FightEffect eff) => {
          // With no effect, one full hit is reported and the part ends. Wait is left at 2, so the
          // later "attack2" end only takes it to 1.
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
      gfo.sp.onSoundEvent = () =>
      {
        FightAudioMgr.PlayAttack2(gfo.typeId);
      };
      gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
        SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
        str => {
          if (str == "attack2") {
            wait--;
            if (0 == wait) {
              OnEnd();
            }
            // The sound handler is cleared whenever "attack2" finishes, whether or not the effect
            // has ended yet.
            gfo.sp.onSoundEvent = null;
          }
        },
        "attack2",
        "idle"
      )
      );
    }
  }
}
