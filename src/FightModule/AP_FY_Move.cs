/*
 * Walks a fighter to the attack position computed for skill sklId, looping walk while an added
 * objMove carries it there, then signals OnEnd and switches to looping idle on arrival.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FightModule
{
    public class AP_FY_Move : AnimPart_Move
    {

        public override void Play(AnimPartInterface api,FIGHT_OBJECT gfo, StagePos target, uint sklId)
        {
            FIGHT_OBJECT targetObj = api.GetGoFightObj(target);
            Vector3 tarPos = Vector3.zero;
            // With nobody at the target slot, the slot's own stage coordinates are used; otherwise
            // the occupant's current world position.
            if(targetObj == null)
            {
                tarPos = fm_calc.CalcSklAttackPos(gfo.pos, target.ToVector3(), target.camp, sklId);
            }
            else
            {
                tarPos = fm_calc.CalcSklAttackPos(gfo.pos, targetObj.tf_p.position, target.camp, sklId);
            }
            // A fresh objMove is added on every call, and its waypoint list holds only the single
            // computed attack position.
            objMove om = gfo.sp.gameObject.AddComponent<objMove>();
            List<Vector3> lis = new List<Vector3>();
            lis.Add(tarPos);
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string st)
            {

            }, new[] { "walk" }));
            om.Move(lis, 12, true, delegate()
            {
                OnEnd();
                gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string st)
                {

                }, new[] { "idle" }));
            });
        }
    }
}
