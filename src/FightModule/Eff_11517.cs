/*
 * Plays a one-shot Spine animation at the target position when a target is given. Each attack
 * event reports a single hit to OnHurt if one is attached. On completion, OnEnd runs if set,
 * ShowHarmValue.Show is called, and the GameObject is destroyed.
 */
using UnityEngine;
namespace FightModule
{
    public class Eff_11517 : FightEffect
    {
        SpinePlugin sp;

        public Eff_11517()
        {
        }
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT o = obj;
            if (o == null) { OnEnd(); return; }

            sp = gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            // With a null target, the effect keeps whatever position it already had and still
            // plays.
            if (target != null)
            {
                Vector3 v = target.ToVector3();
                // A target z of 1 becomes -1.01, and a z of -1 becomes -1.01 too.
                transform.position = new Vector3(v.x, v.y, v.z < 0 ? v.z - 0.01f : v.z * -1f - 0.01f);
            }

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
                ShowHarmValue.Show();
                Destroy(gameObject);
            }, new string[] { "anim_1" }));
        }
    }
}
