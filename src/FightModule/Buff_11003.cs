/*
 * Places a looping anim_1 effect in world space at the AOE point of the side opposite the fight
 * object, and renames its object. OnEnd is never called, even for a null object.
 */
using UnityEngine;

namespace FightModule
{
    public class Buff_11003 : FightEffect
    {
        SpinePlugin sp = null;
        public Buff_11003()
        { }

        public override void Play(FIGHT_OBJECT obj, StagePos target) 
        {
            if (obj == null)
            {
                return;
            }
            sp = this.gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);
            sp.gameObject.name = "Buff_QSY";
            Vector3 vPos = Vector3.zero;
            // Blue picks the red AOE point and Red picks the blue one. Any other camp leaves vPos
            // at zero, so the effect lands at (0, -0.5, 10).
            if (obj.pos.camp == FightObjCamp.Blue)
            {
                vPos = StagePos.v3_posAOE_red;
            }
            else if (obj.pos.camp == FightObjCamp.Red)
            {
                vPos = StagePos.v3_posAOE_blue;
            }
            sp.transform.position = new Vector3(vPos.x, vPos.y - 0.5f, 10f);
            gameObject.SetActive(true);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string str)
            {
               
            }, "anim_1"));
        }
    }
}
