/*
 * Plays "anim_1" once at the target, lifted by this effect's own skeleton height, and reports one
 * hit on the attack event. On completion it calls OnEnd and destroys itself; with no acting unit
 * it only calls OnEnd.
 */
using System;
using UnityEngine;
namespace FightModule
{
    public class Eff_1401 : FightEffect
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
            // The lift uses sp, this effect's own plugin, divided by 300, so a height of 150 adds
            // 0.5 to y.
            v3 = new Vector3(v3.x, v3.y + sp.GetHight() / 300f, v3.z < 0 ? v3.z - 0.01f : v3.z * -1f - 0.01f);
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
