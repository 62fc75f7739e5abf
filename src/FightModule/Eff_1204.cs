/*
 * Shows an area effect over the side opposite the attacker using two Spine objects: this one plays
 * "anim_1" once, while a clone loops "anim_2". Hits 1 to 3 come from the main skeleton's attack
 * events, with harm values shown after the third. Both objects are destroyed when "anim_1" ends.
 */
using System;
using UnityEngine;
namespace FightModule
{
    public class Eff_1204 : FightEffect
    {
        SpinePlugin sp;
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            sp = base.gameObject.GetComponent<SpinePlugin>();
            // The clone is taken before SetSortOrder(10), and its own plugin is later set to 0, so
            // the two layers end up at different sort orders.
            var go2 = GameObject.Instantiate(sp.gameObject) as GameObject;
            sp.SetSortOrder(10);
            Vector3 v3 = Vector3.zero;
            // A Blue attacker uses the red AOE position and a Red attacker uses the blue one; any
            // other camp keeps Vector3.zero.
            if (obj.pos.camp == FightObjCamp.Blue)
            {
                v3 = StagePos.v3_posAOE_red;
            }
            else if (obj.pos.camp == FightObjCamp.Red)
            {
                v3 = StagePos.v3_posAOE_blue;
            }
            v3 = new Vector3(v3.x, v3.y, v3.z < 0 ? v3.z - 0.01f : v3.z * -1f - 0.01f);
            this.transform.position = v3;

            go2.transform.position = new Vector3(v3.x, v3.y, 1);
            this.gameObject.SetActive(true);
            go2.SetActive(true);
            int cnt = 0;
            sp.onAttackEvent = () =>
            {
                cnt++;
                OnHurt(cnt, 3);
                if (cnt == 3)
                    ShowHarmValue.Show();
            };


            SpinePlugin otherPlug = go2.GetComponent<SpinePlugin>();
            otherPlug.SetSortOrder(0);
            otherPlug.play(new SPINE_PLUGIN_ANIM_INFO(
                SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
                (string str) => { },
                new string[] {"anim_2"}));

            sp.play(new SPINE_PLUGIN_ANIM_INFO(
                SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                (string str) =>
                {
                    OnEnd();
                    UnityEngine.Object.Destroy(gameObject);
                    UnityEngine.Object.Destroy(go2);
                },
                new string[] {"anim_1"}));
        }
    }
}
