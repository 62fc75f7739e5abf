/*
 * Plays "skill5", reports one full hit (1 of 1) at the attack event, and ends the part when
 * "skill5" finishes; no separate effect is loaded.
 */
namespace FightModule {
  public class AP_FY_SKL6 : AnimPart_Attack {
    public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {

      gfo.sp.onAttackEvent = () => {
        OnHurt(1, 1);
      };
      gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
        SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
        str => {
          if (str == "skill5") {
            OnEnd();
          }
        },
        "skill5",
        "idle"
      )
      );
    }
  }
}
