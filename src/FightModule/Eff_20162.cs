/*
 * Plays an effect across the three slots of the camp opposite the attacker. This object and two
 * clones of it stand at slots 3, 2 and 1. The clones loop anim_1 while the original plays anim_1
 * once. The original's attack event calls OnHurt(1, 1) and ShowHarmValue.Show. When the original's
 * single play ends, it calls OnEnd and destroys all three objects, so the clones last exactly as
 * long as the original's animation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FightModule
{
    public class Eff_20162 : FightEffect
    {
        private SpinePlugin sp;
        public Eff_20162() : base()
        {

        }

        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            sp = (SpinePlugin)this.gameObject.GetComponent<SpinePlugin>();
            // Both clones are copied from this object before its sort order, position or event
            // handler are set, and each clone then gets its own sort order and position below.
            var anim = GameObject.Instantiate(sp.gameObject);
            var anim1 = GameObject.Instantiate(sp.gameObject);
            sp.SetSortOrder(10);

            var v3_z3 = Vector3.zero;
            var v3_z2 = Vector3.zero;
            var v3_z1 = Vector3.zero;
            // A Blue attacker uses the red slots and a Red attacker uses the blue slots; any other
            // camp leaves all three positions at Vector3.zero.
            if (obj.pos.camp == FightObjCamp.Blue)
            {
                v3_z3 = StagePos.v3_pos3_red;
                v3_z2 = StagePos.v3_pos2_red;
                v3_z1 = StagePos.v3_pos1_red;
            }
            else if (obj.pos.camp == FightObjCamp.Red)
            {
                v3_z3 = StagePos.v3_pos3_blue;
                v3_z2 = StagePos.v3_pos2_blue;
                v3_z1 = StagePos.v3_pos1_blue;
            }

            transform.position = v3_z3;
            anim.transform.position = v3_z2;
            anim1.transform.position = v3_z1;


            this.gameObject.SetActive(true);
            anim.SetActive(true);
            anim1.SetActive(true);


            sp.onAttackEvent = delegate () {
                OnHurt(1, 1);
                ShowHarmValue.Show();
            };

            SpinePlugin sp1 = anim.GetComponent<SpinePlugin>();
            SpinePlugin sp2 = anim1.GetComponent<SpinePlugin>();

            sp1.SetSortOrder(10);
            sp1.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,delegate(string str) { }, "anim_1"));

            sp2.SetSortOrder(10);
            sp2.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string str) { }, "anim_1"));

            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str) {
                OnEnd();
                GameObject.Destroy(this.gameObject);
                GameObject.Destroy(anim);
                GameObject.Destroy(anim1);
            }, "anim_1"));
        }
    }
}
