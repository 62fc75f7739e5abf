/*
 * Plays a single-hit area effect over the camp opposite the attacker. The attack event calls
 * OnHurt(1, 1) and ShowHarmValue.Show, and the end of anim_1 calls OnEnd and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FightModule
{
    public class Eff_20372 : FightEffect
    {
        private SpinePlugin sp;
        public Eff_20372() : base()
        {

        }

        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            sp = (SpinePlugin)this.gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            var v3Target = Vector3.zero;

            // Blue attackers use the red area position and Red ones the blue position; any other
            // camp leaves Vector3.zero.
            if (obj.pos.camp == FightObjCamp.Blue)
            {
                v3Target = StagePos.v3_posAOE_red;
            }
            else if (obj.pos.camp == FightObjCamp.Red)
            {
                v3Target = StagePos.v3_posAOE_blue;
            }

            // The x value is offset by +2 from the area position, and z is folded to -|z| - 0.01,
            // so (0, y, 1) becomes (2, y, -1.01).
            v3Target = new Vector3(v3Target.x + 2, v3Target.y, v3Target.z < 0 ? v3Target.z - 0.01f : (v3Target.z * -1) - 0.01f);
            transform.position = v3Target;

            this.gameObject.SetActive(true);

            sp.onAttackEvent = delegate () {
                OnHurt(1, 1);
                ShowHarmValue.Show();
            };

            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str) {
                OnEnd();
                GameObject.Destroy(this.gameObject);
            }, "anim_1"));

        }
    }
}
