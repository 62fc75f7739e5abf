/*
 * Plays a single-hit area effect over the camp opposite the attacker at sort order 10. Unlike most
 * effects here, both callbacks are null-checked. With no OnHurt set, ShowHarmValue.Show is skipped
 * as well. With no OnEnd set, the object is still destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FightModule
{
    public class Eff_20663 : FightEffect
    {
        private SpinePlugin sp;
        public Eff_20663() : base()
        {

        }

        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            // A null attacker calls OnEnd directly, without the null check used later, and returns
            // before any setup.
            FIGHT_OBJECT srcFb = obj;
            if (srcFb == null)
            {
                OnEnd();
                return;
            }

            sp = (SpinePlugin)this.gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(10);

            Vector3 targetV3 = Vector3.zero; ;
            // A Blue attacker uses the red area position and a Red attacker the blue one; any
            // other camp keeps Vector3.zero.
            if (obj.pos.camp == FightObjCamp.Blue)
            {
                targetV3 = StagePos.v3_posAOE_red;
            }
            else if (obj.pos.camp == FightObjCamp.Red)
            {
                targetV3 = StagePos.v3_posAOE_blue;
            }
            targetV3 = new Vector3(targetV3.x, targetV3.y, targetV3.z < 0 ? targetV3.z - 0.01f : (targetV3.z * -1) - 0.01f);
            transform.position = targetV3;

            this.gameObject.SetActive(true);

            sp.onAttackEvent = delegate () {
                // ShowHarmValue.Show sits inside this check, so it runs only when a hurt handler
                // exists.
                if (OnHurt != null)
                {
                    OnHurt(1, 1);
                    ShowHarmValue.Show();
                }
            };

            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str) {
                if (OnEnd != null)
                {
                    OnEnd();
                }
                GameObject.Destroy(this.gameObject);
            }, "anim_1"));
        }
    }
}
