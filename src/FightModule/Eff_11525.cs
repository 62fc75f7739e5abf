/*
 * Plays a one-shot Spine animation raised by half the caster's Spine height times 0.005 above the
 * target position. Each attack event sends a running hit number and a total to OnHurt; the total
 * is 2 when FIGHT_MODEL.DoubleResult(obj.typeId) is true and 1 otherwise. After hit 2 of 2,
 * ShowHarmValue.Show is called. Completion calls OnEnd if set and destroys the GameObject.
 */
using UnityEngine;
namespace FightModule
{
    public class Eff_11525 : FightEffect
    {
        SpinePlugin sp;

        public Eff_11525()
        {
        }
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT o = obj;
            if (o == null) { OnEnd(); return; }

            sp = gameObject.GetComponent<SpinePlugin>(); 
            sp.SetSortOrder(0);

            Vector3 v = target.ToVector3();
            v = new Vector3(v.x, v.y + (obj.sp.GetHight() / 2) * 0.005f, v.z < 0 ? v.z - 0.01f : v.z * -1f - 0.01f);

            // sp sits on this GameObject, so moving sp.transform moves the effect itself.
            sp.transform.position = v;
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
                    // The counter is local to this Play call and is captured by the closure: a
                    // double result produces OnHurt(1, 2) and then OnHurt(2, 2).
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
                Destroy(gameObject);
            }, new string[] { "anim_1" }));
        }
    }
}
