/*
 * Plays a one-shot Spine animation at the target's stage position, pushed to a negative z. Attack
 * events report OnHurt(1, 1) when a handler is attached. When the animation finishes, OnEnd runs
 * if set, ShowHarmValue.Show is called, and the GameObject is destroyed.
 */
using UnityEngine;
namespace FightModule
{
    public class Eff_11518 : FightEffect
    {
        SpinePlugin sp;

        public Eff_11518()
        {
        }
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT o = obj;
            if (o == null) { OnEnd(); return; }

            sp = gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            Vector3 v = target.ToVector3();
            // z = 2 yields -2.01, and z = -2 yields -2.01, so both sides map to the same negative
            // depth.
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
                // ShowHarmValue.Show runs once per effect, after OnEnd, whether or not any attack
                // event occurred.
                ShowHarmValue.Show();
                Destroy(gameObject);
            }, new string[] { "anim_1" }));
        }
    }
}
