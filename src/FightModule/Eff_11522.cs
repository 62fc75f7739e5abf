/*
 * Plays a one-shot Spine animation at the caster's own stage position rather than the target's.
 * Each attack event reports OnHurt(1, 1) if a handler exists. Completion calls OnEnd if set and
 * destroys the GameObject.
 */
using UnityEngine;
namespace FightModule
{
    public class Eff_11522 : FightEffect
    {
        SpinePlugin sp;

        public Eff_11522()
        {
        }
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT o = obj;
            if (o == null) { OnEnd(); return; }

            sp = gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            // The target argument is ignored, and the caster's position is the anchor.
            Vector3 v = obj.pos.ToVector3();
            // Depth is made negative with a 0.01 margin: 0.8 becomes -0.81.
            v = new Vector3(v.x, v.y, v.z < 0 ? v.z - 0.01f : v.z * -1f - 0.01f);

            transform.position = v;
            gameObject.SetActive(true);

            sp.onAttackEvent = delegate ()
            {
                if (OnHurt != null)
                {
                    OnHurt(1, 1);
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
