/*
 * Plays a one-shot Spine animation at 1.5x scale, raised about half the caster's height above the
 * target position. Each attack event goes to OnHurt as (hit number, total hits), where the total
 * is 2 when FIGHT_MODEL.DoubleResult accepts the caster's typeId and 1 otherwise. After the second
 * of two hits, ShowHarmValue.Show is called. On completion, OnEnd runs if set, and then the
 * GameObject is destroyed.
 */
using UnityEngine;
namespace FightModule
{
    public class Eff_11501 : FightEffect
    {
        SpinePlugin sp;

        public Eff_11501()
        {
        }
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT o = obj;
            if (o == null) { OnEnd(); return; }

            sp = gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            Vector3 v = target.ToVector3();
            // The lift comes from the caster's Spine height: a height of 200 gives (200 / 2) *
            // 0.005 = 0.5 units. A non-negative z becomes its negation minus 0.01.
            v = new Vector3(v.x, v.y + (obj.sp.GetHight() / 2) * 0.005f, v.z < 0 ? v.z - 0.01f : v.z * -1f - 0.01f);

            transform.position = v;
            transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            gameObject.SetActive(true);

            // damageCount is captured by the attack-event closure, so it keeps counting across
            // every event of this Play call.
            int damageCount = 0;
            int count = 1;
            if(FIGHT_MODEL.DoubleResult(obj.typeId)) {
                count = 2;
            }

            sp.onAttackEvent = delegate ()
            {
                if (OnHurt != null)
                {
                    damageCount++;
                    OnHurt(damageCount, count);
                    // This fires only on the second hit of a double result, for example OnHurt(2,
                    // 2). A single-hit result never reaches it.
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
