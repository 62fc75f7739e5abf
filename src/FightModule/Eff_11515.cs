/*
 * Plays a one-shot Spine animation at the target position without setting a sort order. Each
 * attack event reports OnHurt(1, 1) if a handler exists. When the animation ends, OnEnd runs if
 * set, ShowHarmValue.Show is called, and the GameObject is destroyed.
 */
using UnityEngine;
namespace FightModule
{
    public class Eff_11515 : FightEffect
    {
        SpinePlugin sp;

        public Eff_11515()
        {
        }
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT o = obj;
            if (o == null) { OnEnd(); return; }

            sp = gameObject.GetComponent<SpinePlugin>();

            Vector3 v = target.ToVector3();
            v = new Vector3(v.x, v.y, v.z < 0 ? v.z - 0.01f : v.z * -1f - 0.01f);

            // sp is a component of this GameObject, so sp.transform is this object's own
            // transform.
            sp.transform.position = v;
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
                // The harm display runs after OnEnd and before destruction, regardless of how many
                // attack events fired.
                ShowHarmValue.Show();
                Destroy(gameObject);
            }, new string[] { "anim_1" }));
        }
    }
}
