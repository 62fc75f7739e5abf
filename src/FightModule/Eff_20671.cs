/*
 * Plays a two-hit effect at the target's position. The attack events call OnHurt with a running
 * count out of 2, and the end of anim_1 calls OnEnd and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FightModule
{
    public class Eff_20671 : FightEffect
    {
        private SpinePlugin sp;

        public Eff_20671() : base()
        {

        }

        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            sp = (SpinePlugin)this.transform.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            Vector3 v3 = target.ToVector3();
            // z folds to -|z| - 0.01, so -1 and 1 both become -1.01.
            v3 = new Vector3(v3.x, v3.y, v3.z < 0 ? v3.z - 0.01f : (v3.z * -1) - 0.01f);
            transform.position = v3;

            this.gameObject.SetActive(true);

            int k = 0;
            // k is captured by the delegate, so the calls pass (1,2) and then (2,2), and
            // ShowHarmValue.Show runs only on the second.
            sp.onAttackEvent = delegate ()
            {
                k += 1;
                OnHurt(k, 2);

                if (k == 2)
                {
                    ShowHarmValue.Show();
                }
            };

            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str) {
                OnEnd();
                GameObject.Destroy(this.gameObject);
            }, "anim_1"));
        }
    }
}
