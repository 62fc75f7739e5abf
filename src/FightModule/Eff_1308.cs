/*
 * Plays "anim_1" once at the AOE position of the side opposite the attacker. On its attack event
 * it reports one hit and loads effect 11003 through BuffPlayer, playing it with the same unit and
 * target. A null acting unit only triggers OnEnd.
 */
using System;
using UnityEngine;
namespace FightModule
{
    public class Eff_1308 : FightEffect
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
            Vector3 v3 = Vector3.zero;

            // A Blue attacker picks the red AOE position and a Red attacker picks the blue one;
            // any other camp leaves v3 at zero, so z becomes -0.01.
            if (gfo.pos.camp == FightObjCamp.Blue)
            {
                v3 = StagePos.v3_posAOE_red;
            }
            else if (gfo.pos.camp == FightObjCamp.Red)
            {
                v3 = StagePos.v3_posAOE_blue;
            }
            v3 = new Vector3(v3.x, v3.y, v3.z < 0 ? v3.z - 0.01f : v3.z * -1f - 0.01f);
            this.transform.position = v3;

            this.gameObject.SetActive(true);

            sp.onAttackEvent = () =>
            {
                OnHurt(1, 1);
                BuffPlayer.Load(
                    11003,
                    (FightEffect eff) =>
                    {
                        // A load that yields null is skipped, and each attack event starts its own
                        // load.
                        if (eff == null) return;
                        eff.Play(gfo, target);
                    }
                    );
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
