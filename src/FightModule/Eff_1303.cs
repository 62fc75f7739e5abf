/*
 * A single-hit Spine effect at the target position: one play of "anim_1", then OnHurt(1, 1) on its
 * attack event, then OnEnd and destruction. With a null acting unit, only OnEnd runs.
 */
using System;
using UnityEngine;
namespace FightModule
{
    public class Eff_1303 : FightEffect
    {
        SpinePlugin sp;
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT gfo = obj;
            if (gfo == null)
            {
                OnEnd();
                return;
            }
            sp = base.gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);
            Vector3 v3 = target.ToVector3();
            // Both branches give a negative z: -0.2 becomes -0.21, and 0.2 also becomes -0.21.
            v3 = new Vector3(v3.x, v3.y, v3.z < 0 ? v3.z - 0.01f : v3.z * -1f - 0.01f);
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
