/*
 * Chains two animations: the acting unit first plays "dead" once, and only when that finishes does
 * this effect move onto the unit, scale to 1.2 and play "anim_1". The effect's attack event
 * reports the single hit and returns the unit's skeleton to a looping "idle". The end of "anim_1"
 * calls OnEnd and destroys the effect.
 */
using System;
using UnityEngine;
namespace FightModule
{
    public class Eff_11591 : FightEffect
    {
        SpinePlugin sp;
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            // With a null obj neither animation starts, so nothing here calls OnEnd.
            if (obj != null)
            {
                obj.sp.play(
                    new SPINE_PLUGIN_ANIM_INFO(
                        SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                        (string s) =>
                        {
                            // Component lookup, placement and activation all wait inside this
                            // completion callback, so the effect is not positioned or activated
                            // until "dead" ends.
                            sp = transform.GetComponent<SpinePlugin>();
                            sp.SetSortOrder(0);
                            Vector3 v3 = obj.pos.ToVector3();
                            // Both signs give the same result here: z = 2 and z = -2 each become
                            // -2.01.
                            v3 = new Vector3(v3.x, v3.y, v3.z < 0 ? v3.z - 0.01f : v3.z * -1f - 0.01f);
                            this.transform.position = v3;
                            this.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                            sp.onAttackEvent = () =>
                            {
                                OnHurt(1, 1);
                                obj.sp.play(
                                    new SPINE_PLUGIN_ANIM_INFO(
                                        SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
                                        (string s2) => { },
                                        new string[]{"idle"}
                                        )
                                    );
                            };
                            gameObject.SetActive(true);
                            sp.play(new SPINE_PLUGIN_ANIM_INFO(
                                SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                                (string str) =>
                                {
                                    OnEnd();
                                    UnityEngine.Object.Destroy(gameObject);
                                },
                                new string[] {"anim_1"}));
                        },
                        new string[]{"dead"}
                        )
                    );
            }
        }
    }
}
