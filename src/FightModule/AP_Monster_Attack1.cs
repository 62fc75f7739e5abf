/*
 * Plays "attack1" with one full hit at the attack event and the fighter type's attack sound at
 * each sound event. When "attack1" finishes, the part ends and the sound handler is cleared.
 */
namespace FightModule {
  public class AP_Monster_Attack1 : AnimPart_Attack {
    public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {

      gfo.sp.onAttackEvent = () => {
        OnHurt(1, 1);
      };

      gfo.sp.onSoundEvent = () =>
      {
        FightAudioMgr.PlayAttack(gfo.typeId);
      };

      gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
        SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,
        str => {
          if (str == "attack1") {
            OnEnd();
            gfo.sp.onSoundEvent = null;
          }
        },
        "attack1",
        "idle"
      )
      );
    }
  }
}
