/*
 * Plays a single-hit effect at the target's position. The attack event calls OnHurt(1, 1), and
 * when anim_1 finishes the effect calls OnEnd and destroys its own game object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FightModule
{
    public class Eff_20271 : FightEffect
    {
        private SpinePlugin sp;
        public Eff_20271() : base()
        {

        }

        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            sp = (SpinePlugin)this.gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            Vector3 targetv3 = target.ToVector3();
            // Folds z to -|z| - 0.01, so z = 4 and z = -4 both give -4.01.
            targetv3 = new Vector3(targetv3.x, targetv3.y, targetv3.z < 0 ? targetv3.z - 0.01f : (targetv3.z * -1) - 0.01f);
            transform.position = targetv3;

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
