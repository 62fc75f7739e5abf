/*
 * Plays "attack1" as a two-hit attack: the attack events report 1 of 2 and then 2 of 2, and the
 * harm value is shown after the second. Each sound event plays the type's attack sound, and the
 * part ends when "attack1" finishes.
 */
namespace FightModule {
  public class AP_Monster_Attack1_2 : AnimPart_Attack {
    public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {

      int curNum = 0;
      gfo.sp.onAttackEvent = () => {
        curNum++;
        OnHurt(curNum, 2);
        if (curNum == 2) {
          ShowHarmValue.Show();
        }
      };
      gfo.sp.onSoundEvent = () =>
      {
        FightAudioMgr.PlayAttack(gfo.typeId);
      };
      curNum = 0;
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
