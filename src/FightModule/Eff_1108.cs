/*
 * Plays a one-shot Spine animation at the target's stage position. The effect is turned 180
 * degrees on Y when the target is in the Red camp. Each attack event reports a single hit through
 * OnHurt(1, 1), and when the animation finishes OnEnd runs and the effect's GameObject is
 * destroyed.
 */
using UnityEngine;
namespace FightModule
{
    public class Eff_1108 : FightEffect
    {
        SpinePlugin sp;

        public Eff_1108()
        {
        }
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT o = obj;
            // With no caster, OnEnd is invoked at once and the method returns without positioning,
            // activating or destroying the effect.
            if (o == null) { OnEnd(); return; }

            sp = gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            Vector3 v = target.ToVector3();
            // The resulting z is always negative and 0.01 beyond the negated depth: z = 2 becomes
            // -2.01, and z = -3 becomes -3.01.
            v = new Vector3(v.x, v.y, v.z < 0 ? v.z - 0.01f : v.z * -1f - 0.01f);
            if (target.camp == FightObjCamp.Red)
            {
                transform.localEulerAngles = new Vector3(0, 180, 0); ;
            }

            transform.position = v;
            gameObject.SetActive(true);

            sp.onAttackEvent = delegate ()
            {
                OnHurt(1, 1);
            };

            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str)
            {
                OnEnd();
                // OnEnd is called before the GameObject is handed to Destroy.
                Destroy(gameObject);
            }, new string[] { "anim_1" }));
        }
    }
}
