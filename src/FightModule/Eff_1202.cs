/*
 * Plays "anim_1" once at the target, facing the other way for a Red attacker, and splits damage
 * across two attack events. After the second event it shows the harm values; on completion it
 * calls OnEnd and destroys itself.
 */
using System;
using UnityEngine;
namespace FightModule
{
    public class Eff_1202 : FightEffect
    {
        SpinePlugin sp;
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            sp = base.gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);
            Vector3 v3 = target.ToVector3();
            v3 = new Vector3(v3.x, v3.y, v3.z < 0 ? v3.z - 0.01f : v3.z * -1f - 0.01f);
            // obj must be non-null here, because obj.pos is read without a check.
            if (obj.pos.camp == FightObjCamp.Red)
            {
                sp.transform.localEulerAngles = new Vector3(0, 180, 0);
            }
            sp.transform.position = v3;
            this.gameObject.SetActive(true);
            // cnt lives in the closure, so hit indices go 1 then 2; a third event would report
            // OnHurt(3, 2) without showing the values again.
            int cnt = 0;
            sp.onAttackEvent = () =>
            {
                cnt++;
                if (OnHurt != null)
                {
                    OnHurt(cnt, 2);
                }
                if (cnt == 2)
                    ShowHarmValue.Show();
            };
            sp.play(new SPINE_PLUGIN_ANIM_INFO(
                SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                (string str) =>
                {
                    if (OnEnd != null)
                    {
                        OnEnd();
                    }
                    UnityEngine.Object.Destroy(gameObject);
                },
                new string[] {"anim_1"}));
        }
    }
}
