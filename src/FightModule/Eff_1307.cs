/*
 * Plays "anim_1" once at the target, raised in proportion to the acting unit's skeleton height and
 * mirrored when the target is Blue. It reports one hit on the attack event, and a null acting unit
 * ends it at once.
 */
using System;
using UnityEngine;
namespace FightModule
{
    public class Eff_1307 : FightEffect
    {
        SpinePlugin sp;
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            var gfo = obj;
            if (gfo == null)
            {
                OnEnd();
                return;
            }

            sp = base.gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);
            if (target.camp == FightObjCamp.Blue)
            {
                base.transform.localEulerAngles = new Vector3(0, 180, 0);
            }
            Vector3 v3 = target.ToVector3();
            // A height of 200 lifts y by 200 / 2 * 0.005 = 0.5; the height comes from obj's
            // skeleton, not this effect's.
            v3 = new Vector3(v3.x, v3.y + obj.sp.GetHight() / 2f * 0.005f, v3.z < 0 ? v3.z - 0.01f : v3.z * -1f - 0.01f);
            this.transform.position = v3;
            this.gameObject.SetActive(true);
            sp.onAttackEvent = () =>
            {
                OnHurt(1, 1);
            };

            sp.play(new SPINE_PLUGIN_ANIM_INFO(
                SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                (string str) =>
                {
                    OnEnd();
                    UnityEngine.Object.Destroy(gameObject);
                },
                new string[] {"anim_1"}));
        }
    }
}
