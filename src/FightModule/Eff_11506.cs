/*
 * Plays a one-shot Spine animation raised above the target position by half the caster's Spine
 * height times 0.005. Attack events are counted and reported to OnHurt with a total of 1 or 2,
 * chosen by FIGHT_MODEL.DoubleResult on the caster's typeId. ShowHarmValue.Show follows the second
 * hit of a double result. At the end, OnEnd runs if assigned and the GameObject is destroyed.
 */
using UnityEngine;
namespace FightModule
{
    public class Eff_11506 : FightEffect
    {
        SpinePlugin sp;

        public Eff_11506()
        {
        }
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT o = obj;
            if (o == null) { OnEnd(); return; }

            sp = gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            Vector3 v = target.ToVector3();
            // A caster height of 300 lifts the effect by 0.75, and a target z of 2 becomes -2.01.
            v = new Vector3(v.x, v.y + (obj.sp.GetHight() / 2) * 0.005f, v.z < 0 ? v.z - 0.01f : v.z * -1f - 0.01f);

            transform.position = v;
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
                    damageCount++;
                    OnHurt(damageCount, count);
                    // Single-hit results skip this branch, so ShowHarmValue.Show is not called
                    // from this effect in that case.
                    if (count == 2 && damageCount == 2)
                    {
                        ShowHarmValue.Show();
                    }
                }
            };

            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str) {
            if (OnEnd != null)
                {
                    OnEnd();
                }
                Destroy(this.gameObject);
            }, new string[] { "anim_1" }));
        }
    }
}
