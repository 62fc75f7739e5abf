/*
 * Plays a three-hit effect on the target. The object is placed at the target's position with its z
 * pushed negative. Each attack event calls OnHurt with a running count out of 3, and the end of
 * anim_1 calls OnEnd and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FightModule
{
	public class Eff_20171 : FightEffect
	{
        private SpinePlugin sp;

        public Eff_20171() : base()
		{

		}
		public override void Play(FIGHT_OBJECT obj, StagePos target)
		{
            FIGHT_OBJECT srcFb = obj;
            // With no attacker the effect ends at once: OnEnd still fires, but this object is
            // neither activated nor destroyed.
            if (srcFb == null)
            {
                OnEnd();
                return;
            }

            sp = this.transform.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            Vector3 targetv3 = target.ToVector3();
            // Both branches give -|z| - 0.01, so z = 2 and z = -2 each become -2.01, and the
            // result is always negative.
            targetv3 = new Vector3(targetv3.x, targetv3.y, targetv3.z < 0 ? targetv3.z - 0.01f : (targetv3.z * -1) - 0.01f);
            transform.position = targetv3;

            int k = 0;
            // k lives in the closure, so successive events pass (1,3), (2,3) and (3,3), and the
            // harm value is shown only on the third.
            sp.onAttackEvent = delegate () {
                k += 1;
                OnHurt(k, 3);

                if(k == 3)
                {
                    ShowHarmValue.Show();
                }
            };

            this.gameObject.SetActive(true);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str) {
                OnEnd();
                GameObject.Destroy(this.gameObject);
            }, "anim_1"));
        }
    }
}
