/*
 * Plays a one-shot Spine animation at the target's stage position with its z driven negative.
 * Attack events report OnHurt(1, 1) when a handler is attached, and completion calls OnEnd if set
 * before destroying the GameObject.
 */
using UnityEngine;
namespace FightModule
{
    public class Eff_11526 : FightEffect
    {
        SpinePlugin sp;

        public Eff_11526()
        {
        }
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT o = obj;
            // If there is no caster, OnEnd is called and nothing else happens.
            if (o == null) { OnEnd(); return; }

            sp = gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            Vector3 v = target.ToVector3();
            // A z of 3 maps to -3.01, and a z of -0.5 maps to -0.51.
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
