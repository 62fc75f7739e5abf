/*
 * Plays a single-hit effect at the target's position. The attack event calls OnHurt(1, 1), and the
 * end of anim_1 calls OnEnd and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FightModule
{
    public class Eff_20371 : FightEffect
    {
        private SpinePlugin sp;
        public Eff_20371() : base()
        {

        }

        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            sp = (SpinePlugin)this.gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            Vector3 v3Target = target.ToVector3();
            // z becomes -|z| - 0.01: a target at z = 0 ends up at -0.01.
            v3Target = new Vector3(v3Target.x, v3Target.y, v3Target.z < 0 ? v3Target.z - 0.01f : (v3Target.z * -1) - 0.01f);
            transform.position = v3Target;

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
