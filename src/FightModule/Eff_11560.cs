/*
 * Plays a one-shot Spine animation at the caster's own stage position. One hit is reported per
 * attack event through OnHurt(1, 1), and completion calls OnEnd and then destroys the GameObject.
 */
using UnityEngine;
namespace FightModule
{
    public class Eff_11560 : FightEffect
    {
        SpinePlugin sp;
        public Eff_11560()
        {

        }
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            sp = transform.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            // The target argument is ignored. A caster z of 2 places the effect at -2.01.
            Vector3 v = obj.pos.ToVector3();
            v = new Vector3(v.x, v.y, v.z < 0 ? v.z - 0.01f : v.z * -1f - 0.01f);

            transform.position = v;

            // OnHurt and OnEnd are called without null checks, so both must be assigned before the
            // animation runs.
            sp.onAttackEvent = delegate ()
            {
                OnHurt(1, 1);
            };

            gameObject.SetActive(true);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str)
            {
                OnEnd();
                Destroy(gameObject);
            }, new string[] { "anim_1" }));
        }
    }
}
