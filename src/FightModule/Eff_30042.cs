/*
 * Plays a three-hit area effect over the camp opposite the attacker at sort order 10. The attack
 * events call OnHurt with a running count out of 3, and ShowHarmValue.Show runs on the last one.
 * When anim_1 ends, OnEnd is called only if set, and the object is destroyed either way.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FightModule
{
    public class Eff_30042 : FightEffect
    {
        private SpinePlugin sp;
        public Eff_30042() : base()
        {

        }
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT srcFb = obj;
            // A null attacker triggers OnEnd straight away and skips activation and destruction.
            if (srcFb == null)
            {
                OnEnd();
                return;
            }

            sp = (SpinePlugin)this.gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(10);

            Vector3 targetV3 = Vector3.zero; ;
            // Blue maps to the red area position and Red to the blue one; any other camp leaves
            // Vector3.zero.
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
            int k = 0;
            // Successive events pass (1,3), (2,3) and (3,3) because k persists in the closure
            // across the single play.
            sp.onAttackEvent = delegate () {
                k += 1;
                OnHurt(k, 3);

                if(k==3)
                {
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
