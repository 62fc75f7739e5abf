/*
 * Plays a one-shot Spine animation at the caster's own position, raised by half the caster's Spine
 * height times 0.005. Each attack event reports OnHurt(1, 1) if a handler is set. When the
 * animation finishes, OnEnd runs if set and the GameObject is destroyed.
 */
using UnityEngine;
namespace FightModule
{
    public class Eff_11538 : FightEffect
    {
        SpinePlugin sp;

        public Eff_11538()
        {
        }
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT o = obj;
            if (o == null) { OnEnd(); return; }

            sp = gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            // The target is not used, and both the anchor and the height come from the caster.
            Vector3 v = obj.pos.ToVector3();
            // A caster height of 180 gives a lift of 0.45, and z = 2 gives -2.01.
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
