using System;
using UnityEngine;
namespace FightModule
{
    /// <summary>
    /// Plays "anim_1" once at the acting unit and reports one hit on the attack event, then ends
    /// and destroys itself.
    /// </summary>
    public class Eff_11595 : FightEffect
    {
        SpinePlugin sp;
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            sp = base.transform.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);
            Vector3 v3 = obj.pos.ToVector3();
            // Example: z = 4 becomes -4.01, as does z = -4.
            v3 = new Vector3(v3.x, v3.y, v3.z < 0 ? v3.z - 0.01f : v3.z * -1f - 0.01f);
            this.transform.position = v3;
            sp.onAttackEvent = () =>
            {
                OnHurt(1, 1);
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
        }
    }
}
