/*
 * Plays a one-shot Spine animation at 2x scale, raised by half the caster's Spine height times
 * 0.005 above the target position. Attack events are numbered and passed to OnHurt with a total of
 * 2 when FIGHT_MODEL.DoubleResult(obj.typeId) holds, otherwise 1. ShowHarmValue.Show is called
 * once the second of two hits has been reported. Completion calls OnEnd, if set, and destroys the
 * GameObject.
 */
using UnityEngine;
namespace FightModule
{
    public class Eff_11502 : FightEffect
    {
        SpinePlugin sp;

        public Eff_11502()
        {
        }
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT o = obj;
            if (o == null) { OnEnd(); return; }

            sp = gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            Vector3 v = target.ToVector3();
            // For example, a target z of 1.5 becomes -1.51, and a caster height of 100 lifts the
            // effect by 0.25.
            v = new Vector3(v.x, v.y + (obj.sp.GetHight() / 2) * 0.005f, v.z < 0 ? v.z - 0.01f : v.z * -1f - 0.01f);

            transform.position = v;
            transform.localScale = new Vector3(2f, 2f, 2f);
            gameObject.SetActive(true);

            int damageCount = 0;
            int count = 1;
            if (FIGHT_MODEL.DoubleResult(obj.typeId))
            {
                count = 2;
            }
            sp.onAttackEvent = delegate ()
            {
                if (OnHurt != null)
                {
                    // The counter advances only when an OnHurt handler is attached, so with no
                    // handler ShowHarmValue.Show is never reached.
                    damageCount++;
                    OnHurt(damageCount, count);
                    if (count == 2 && damageCount == 2)
                    {
                        ShowHarmValue.Show();
                    }
                }
            };

            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str)
            {
                if (OnEnd != null)
                {
                    OnEnd();
                }
                Destroy(this.gameObject);
            }, new string[] { "anim_1" }));
        }
    }
}
