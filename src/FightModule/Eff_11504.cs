/*
 * Plays a one-shot Spine animation above the target position, offset upward by half the caster's
 * Spine height scaled by 0.005. Each attack event reports (hit number, total) to OnHurt, where the
 * total is 2 if FIGHT_MODEL.DoubleResult matches the caster's typeId. After hit 2 of 2,
 * ShowHarmValue.Show is called. When the animation ends, OnEnd runs if present and the GameObject
 * is destroyed.
 */
using System;
using UnityEngine;
namespace FightModule
{
    public class Eff_11504 : FightEffect
    {
        SpinePlugin sp;

        public Eff_11504()
        {
        }
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT o = obj;
            if (o == null) { OnEnd(); return; }

            sp = gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            Vector3 v = target.ToVector3();
            // With a caster height of 160, the lift is 80 * 0.005 = 0.4. A target z of 0 becomes
            // -0.01.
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
                    // damageCount lives in the closure and is shared by successive attack events
                    // of this one animation.
                    damageCount++;
                    OnHurt(damageCount, count);
                    if (count == 2 && damageCount == 2)
                    {
                        ShowHarmValue.Show();
                    }
                }
            };

            // The completion callback is wrapped in an explicit Action<string>, and its string
            // argument is ignored.
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, new Action<string>((str) =>
            {
                if (OnEnd != null)
                {
                    OnEnd();
                }
                Destroy(gameObject);
            }), new string[] { "anim_1" }));
        }
    }
}
