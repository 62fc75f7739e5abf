/*
 * Plays "attack2" and, at its attack event, loads an effect and makes two more copies of it. A
 * coroutine then plays the three copies in turn at slots 1, 2 and 3 of the opposing camp, 0.1
 * seconds apart. Only the third copy reports hits and ends, so the part ends once both "attack2"
 * and that copy have finished.
 */
using System.Collections.Generic;
using Common;
using System.Collections;

namespace FightModule {
  public class AP_Monster_ZHFLSkill : AnimPart_Attack {

    /// <summary>
    /// The copies, their targets and the caster are kept in fields so that playEff, which takes no
    /// arguments, can reach them.
    /// </summary>
    private FightEffect eff = null;
    private FightEffect eff2 = null;
    private FightEffect eff3 = null;

    private StagePos target1;
    private StagePos target2;
    private StagePos target3;

    private FIGHT_OBJECT gfo;

    public override void Play(FIGHT_OBJECT _gfo, StagePos target, StagePos src) {

      int wait = 2;
      gfo = _gfo;
      gfo.sp.onAttackEvent = () => {
        EffectPlayer.Load(11515, (FightEffect _eff) => {
          // With no effect, one full hit is reported and the part ends. Wait stays at 2, so the
          // later "attack2" end only brings it to 1.
          if (null == _eff) {
            OnHurt(1, 1);
            OnEnd();
            return;
          }

          eff = _eff;
          UnityEngine.GameObject effObj2 = UnityEngine.GameObject.Instantiate(eff.gameObject) as UnityEngine.GameObject;
          eff2 = effObj2.GetComponent<FightEffect>();

          UnityEngine.GameObject effObj3 = UnityEngine.GameObject.Instantiate(eff.gameObject) as UnityEngine.GameObject;
          eff3 = effObj3.GetComponent<FightEffect>();

          eff3.OnHurt = (int cur, int count) => {   //伤害
            OnHurt(cur, count);
          };

          eff3.OnEnd = () => {
            wait--;
            if (0 == wait) {
              OnEnd();
            }
          };

          // A caster in neither camp keeps whatever targets the fields already hold, which is null
          // on the first cast.
          if (gfo.pos.camp == FightObjCamp.Blue) {
            target1 = new StagePos(FightObjCamp.Red, 1);
            target2 = new StagePos(FightObjCamp.Red, 2);
            target3 = new StagePos(FightObjCamp.Red, 3);
          } else if (gfo.pos.camp == FightObjCamp.Red) {
            target1 = new StagePos(FightObjCamp.Blue, 1);
            target2 = new StagePos(FightObjCamp.Blue, 2);
            target3 = new StagePos(FightObjCamp.Blue, 3);
          }

          // The three copies get distinct sort orders: the first gets 10, the third 11 and the
          // second 12.
          eff.GetComponent<SpinePlugin>().SetSortOrder(10);
          eff2.GetComponent<SpinePlugin>().SetSortOrder(12);
          eff3.GetComponent<SpinePlugin>().SetSortOrder(11);


          //延时播特效
          DDOLSingleton<comStart>.Instance.StartCoroutine(playEff());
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

    /// <summary>
    /// The first copy starts at once, the second after 0.1 seconds and the third after about 0.2
    /// seconds. The third copy, which is the one that ends the part, is therefore the last to
    /// start.
    /// </summary>
    IEnumerator playEff() {
      eff.Play(gfo, target1);
      yield return new UnityEngine.WaitForSeconds(0.1f);
      eff2.Play(gfo, target2);
      yield return new UnityEngine.WaitForSeconds(0.1f);
      eff3.Play(gfo, target3);
    }
  }
}
