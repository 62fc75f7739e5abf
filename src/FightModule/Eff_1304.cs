/*
 * Plays "anim_1" once at the target and splits the damage over two attack events, showing harm
 * values after the second. With a null acting unit it just calls OnEnd.
 */
using System;
using UnityEngine;
namespace FightModule
{
    public class Eff_1304 : FightEffect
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
            Vector3 v3 = target.ToVector3();
            v3 = new Vector3(v3.x, v3.y, v3.z < 0 ? v3.z - 0.01f : v3.z * -1f - 0.01f);
            this.transform.position = v3;
            this.gameObject.SetActive(true);
            // cnt is captured by the handler, so the events report OnHurt(1, 2) then OnHurt(2, 2),
            // and only the second calls ShowHarmValue.Show.
            int cnt = 0;
            sp.onAttackEvent = () =>
            {
                cnt++;
                OnHurt(cnt, 2);
                if (cnt == 2)
                    ShowHarmValue.Show();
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
