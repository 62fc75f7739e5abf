/*
 * Plays a one-shot Spine animation wherever the GameObject already is, without repositioning it.
 * The animation is rotated 180 degrees on Y when the caster, not the target, is in the Red camp.
 * Attack events report OnHurt(1, 1) if set, and completion calls OnEnd if set, then
 * ShowHarmValue.Show, then destroys the GameObject.
 */
using UnityEngine;
namespace FightModule
{
    public class Eff_11516 : FightEffect
    {
        SpinePlugin sp;

        public Eff_11516()
        {
        }
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT o = obj;
            if (o == null) { OnEnd(); return; }

            sp = gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            // The camp comes from the caster's own position, so the target argument is not used at
            // all.
            if (o.pos.camp == FightObjCamp.Red)
            {
                transform.localEulerAngles = new Vector3(0, 180, 0); ;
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
