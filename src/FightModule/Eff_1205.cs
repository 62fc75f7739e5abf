/*
 * Plays "anim_1" once at the target, with one hit per attack event. A null acting unit makes it
 * call OnEnd and return without playing.
 */
using System;
using UnityEngine;
namespace FightModule
{
    public class Eff_1205 : FightEffect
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
            // A z of 0 becomes -0.01.
            v3 = new Vector3(v3.x, v3.y, v3.z < 0 ? v3.z - 0.01f : v3.z * -1f - 0.01f);
            this.transform.position = v3;
            this.gameObject.SetActive(true);
            // The total is fixed at 1 while cnt keeps counting, so a first event gives OnHurt(1,
            // 1) and a second would give OnHurt(2, 1).
            int cnt = 0;
            sp.onAttackEvent = () =>
            {
                cnt++;
                OnHurt(cnt, 1);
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
