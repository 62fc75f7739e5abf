/*
 * Plays a single-hit area effect over the camp opposite the attacker, at sort order 10. The attack
 * event calls OnHurt(1, 1), and the end of anim_1 calls OnEnd and destroys the object. obj must be
 * non-null, since its camp is read directly.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FightModule
{
    public class Eff_30011 : FightEffect
    {
        private SpinePlugin sp;
        public Eff_30011() : base()
        {

        }

        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            sp = (SpinePlugin)this.gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(10);

            Vector3 targetV3 = Vector3.zero; ;
            // Blue attackers get the red area position and Red attackers the blue one; any other
            // camp leaves Vector3.zero.
            if (obj.pos.camp == FightObjCamp.Blue)
            {
                targetV3 = StagePos.v3_posAOE_red;
            }
            else if (obj.pos.camp == FightObjCamp.Red)
            {
                targetV3 = StagePos.v3_posAOE_blue;
            }
            // z becomes -|z| - 0.01: an area z of 0.5 gives -0.51.
            targetV3 = new Vector3(targetV3.x, targetV3.y, targetV3.z < 0 ? targetV3.z - 0.01f : (targetV3.z * -1) - 0.01f);
            transform.position = targetV3;

            this.gameObject.SetActive(true);

            sp.onAttackEvent = delegate () {
                OnHurt(1, 1);
            };

            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str) {
                OnEnd();
                GameObject.Destroy(this.gameObject);
            }, "anim_1"));

        }
    }
}
