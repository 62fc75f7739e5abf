/*
 * Plays a one-shot Spine animation at the target's stage position, with z moved to a negative
 * value. Each attack event reports a single hit with OnHurt(1, 1), and completion calls OnEnd and
 * then destroys the GameObject.
 */
using UnityEngine;
namespace FightModule
{
    public class Eff_11514 : FightEffect
    {
        SpinePlugin sp;

        public Eff_11514()
        {
        }
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT o = obj;
            // Without a caster, only OnEnd is called and the method returns.
            if (o == null) { OnEnd(); return; }

            sp = gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            Vector3 v = target.ToVector3();
            // For example, a z of 2.5 becomes -2.51, while a z of -2.5 becomes -2.51 as well.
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
