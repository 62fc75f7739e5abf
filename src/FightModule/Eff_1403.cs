/*
 * Plays "anim_1" once at the target, turned 180 degrees about Y for a Red attacker, with
 * null-checked hit and end callbacks. The object is destroyed when the clip ends.
 */
using System;
using UnityEngine;

namespace FightModule
{
    public class Eff_1403 : FightEffect
    {
        SpinePlugin sp;
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            sp = base.gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);
            Vector3 v3 = target.ToVector3();
            // obj is read without a null check, so it must be present; sp sits on this game
            // object, so rotating sp.transform rotates the effect itself.
            if (obj.pos.camp == FightObjCamp.Red)
            {
                sp.transform.localEulerAngles = new Vector3(0, 180, 0);
            }
            v3 = new Vector3(v3.x, v3.y, v3.z < 0 ? v3.z - 0.01f : v3.z * -1f - 0.01f);
            sp.transform.position = v3;
            this.gameObject.SetActive(true);
            sp.onAttackEvent = () =>
            {
                if (OnHurt != null)
                    OnHurt(1, 1);
            };
            sp.play(new SPINE_PLUGIN_ANIM_INFO(
                SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                (string str) =>
                {
                    if (OnEnd != null)
                        OnEnd();
                    UnityEngine.Object.Destroy(gameObject);
                },
                new string[] {"anim_1"}));
        }
    }
}
