/*
 * Plays "anim_1" once at the target position and reports one hit on the attack event. OnHurt and
 * OnEnd are checked for null, and the object is destroyed after the clip either way.
 */
using System;
using UnityEngine;
namespace FightModule
{
    public class Eff_1404 : FightEffect
    {
        SpinePlugin sp;
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            sp = base.gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);
            Vector3 v3 = target.ToVector3();
            // A z of 1 maps to -1.01, and a z of -1 also maps to -1.01.
            v3 = new Vector3(v3.x, v3.y, v3.z < 0 ? v3.z - 0.01f : v3.z * -1f - 0.01f);
            this.transform.position = v3;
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
