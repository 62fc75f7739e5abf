/*
 * Plays a one-shot Spine animation at sort order 10 on a fixed area position chosen by the
 * caster's camp. Each attack event reports OnHurt(1, 1) and then calls ShowHarmValue.Show, but
 * only if an OnHurt handler exists. Completion calls OnEnd if set and destroys the GameObject.
 */
using UnityEngine;
namespace FightModule
{
    public class Eff_11535 : FightEffect
    {
        SpinePlugin sp;

        public Eff_11535()
        {
        }
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT o = obj;
            if (o == null) { OnEnd(); return; }

            sp = gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(10);
            Vector3 v = Vector3.zero;
            // Blue and Red casters use StagePos.v3_posAOE_blue and StagePos.v3_posAOE_red
            // respectively. Any other camp leaves Vector3.zero, which ends up at z = -0.01.
            if (obj.pos.camp == FightObjCamp.Blue)
            {
                v = StagePos.v3_posAOE_blue;
            }
            else if (obj.pos.camp == FightObjCamp.Red)
            {
                v = StagePos.v3_posAOE_red;
            }
            v = new Vector3(v.x, v.y, v.z < 0 ? v.z - 0.01f : v.z * -1f - 0.01f);
            transform.position = v;
            gameObject.SetActive(true);

            sp.onAttackEvent = delegate ()
            {
                if (OnHurt != null)
                {
                    OnHurt(1, 1);
                    // The harm display is called on every attack event, right after its hit is
                    // reported.
                    ShowHarmValue.Show();
                }
            };

            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str)
            {
                if (OnEnd != null)
                {
                    OnEnd();
                }
                Destroy(gameObject);
            }, new string[] { "anim_1" }));
        }
    }
}
