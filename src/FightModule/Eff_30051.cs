/*
 * Plays a single-hit effect at the target's position, raised by a fraction of the attacker's
 * GetHight result. The attack event calls OnHurt(1, 1), and the end of anim_1 calls OnEnd and
 * destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FightModule
{
    public class Eff_30051 : FightEffect
    {
        private SpinePlugin sp;
        public Eff_30051() : base()
        {

        }

        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT srcFb = obj;
            // Without an attacker, OnEnd is called and the method returns before any positioning
            // or activation.
            if (srcFb == null)
            {
                OnEnd();
                return;
            }

            sp = (SpinePlugin)this.transform.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            Vector3 v3 = target.ToVector3();
            // The height divides by 600, so 300 raises y by 0.5; z folds to -|z| - 0.01.
            v3 = new Vector3(v3.x, v3.y  + obj.sp.GetHight() / 600f, v3.z < 0 ? v3.z - 0.01f : (v3.z * -1) - 0.01f);
            transform.position = v3;

            sp.onAttackEvent = delegate () {
                OnHurt(1, 1);
            };

            this.gameObject.SetActive(true);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str) {
                OnEnd();
                GameObject.Destroy(this.gameObject);
            }, "anim_1"));
        }
    }
}
