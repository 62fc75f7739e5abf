/*
 * Plays a one-shot Spine animation at the target's stage position with its depth pushed to a
 * negative z. Each attack event reports OnHurt(1, 1), and finishing the animation calls OnEnd and
 * destroys the GameObject.
 */
using UnityEngine;
namespace FightModule
{
    public class Eff_11512 : FightEffect
    {
        SpinePlugin sp;

        public Eff_11512()
        {
        }
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT o = obj;
            // A null caster ends the effect immediately through OnEnd; the object is left neither
            // activated nor destroyed.
            if (o == null) { OnEnd(); return; }

            sp = gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            Vector3 v = target.ToVector3();
            // Only z changes: 3 becomes -3.01, and -1 becomes -1.01.
            v = new Vector3(v.x, v.y, v.z < 0 ? v.z - 0.01f : v.z * -1f - 0.01f);
            transform.position = v;
            gameObject.SetActive(true);

            sp.onAttackEvent = delegate ()
            {
                OnHurt(1, 1);
            };

            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str)
            {
                OnEnd();
                Destroy(gameObject);
            }, new string[] { "anim_1" }));
        }
    }
}
