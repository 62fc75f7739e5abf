/*
 * Plays a one-shot Spine animation lifted above the target position by half the caster's Spine
 * height scaled by 0.005. Attack events each report OnHurt(1, 1) if a handler is present. When the
 * animation ends, OnEnd is called if set and the GameObject is destroyed.
 */
using UnityEngine;
namespace FightModule
{
    public class Eff_11524 : FightEffect
    {
        SpinePlugin sp;

        public Eff_11524()
        {
        }
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT o = obj;
            // A null caster triggers OnEnd and an early return, since the height lookup below
            // needs obj.sp.
            if (o == null) { OnEnd(); return; }

            sp = gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            Vector3 v = target.ToVector3();
            // For example, a height of 120 adds 0.3 to y, and z = 0 becomes -0.01.
            v = new Vector3(v.x, v.y + (obj.sp.GetHight() / 2) * 0.005f, v.z < 0 ? v.z - 0.01f : v.z * -1f - 0.01f);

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
