/*
 * Plays an area effect over the camp opposite the attacker. This object plays anim_1 once at sort
 * order 10 while a clone loops anim_2 at sort order 0. The original's attack event calls OnHurt(1,
 * 1) and ShowHarmValue.Show. When anim_1 ends, OnEnd runs and both objects are destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FightModule
{
    public class Eff_20273 : FightEffect
    {
        private SpinePlugin sp;

        public Eff_20273() : base()
        {

        }

        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            sp = (SpinePlugin)this.gameObject.GetComponent<SpinePlugin>();
            // The clone is copied before this object's sort order, position and handler are set.
            var anim = GameObject.Instantiate(sp.gameObject);
            sp.SetSortOrder(10);
            var v3 = Vector3.zero;

            // A Blue attacker uses the red area position and a Red attacker the blue one; any
            // other camp leaves Vector3.zero.
            if(obj.pos.camp == FightObjCamp.Blue)
            {
                v3 = StagePos.v3_posAOE_red;
            }
            else if(obj.pos.camp == FightObjCamp.Red)
            {
                v3 = StagePos.v3_posAOE_blue;
            }

            v3 = new Vector3(v3.x, v3.y, v3.z < 0 ? v3.z - 0.01f : (v3.z * -1) - 0.01f);
            transform.position = v3;
            // The clone shares x and y but is fixed at z = 1, while this object sits at -|z| -
            // 0.01.
            anim.transform.position = new Vector3(v3.x, v3.y, 1);

            this.gameObject.SetActive(true);
            anim.SetActive(true);

            sp.onAttackEvent = delegate () {
                OnHurt(1, 1);
                ShowHarmValue.Show();
            };

            SpinePlugin sp1 = anim.GetComponent<SpinePlugin>();
            sp1.SetSortOrder(0);

            // The looping clone has no end of its own; it is removed only by the original's end
            // callback.
            sp1.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string str) { }, "anim_2"));

            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str) {
                OnEnd();
                GameObject.Destroy(this.gameObject);

                GameObject.Destroy(anim);
            }, "anim_1"));
        }
    }
}
