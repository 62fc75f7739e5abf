/*
 * Loops anim_1 as a buff at a fixed local (0, 0, -0.01) under a fight object's tf_p, ignoring the
 * object's stage position, and calls OnEnd immediately.
 */
using UnityEngine;

namespace FightModule
{
    public class Buff_13015 : FightEffect
    {
        SpinePlugin sp = null;
        public Buff_13015()
        { }

        public override void Play(FIGHT_OBJECT obj, StagePos target) 
        {
            if (obj == null)
            {
                    OnEnd();
            return;
            }
            sp = this.gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);
            transform.SetParent(obj.tf_p.transform);
            Vector3 pos = Vector3.zero;
            // Because pos is zero, only the -0.01 term of the z rule contributes.
            transform.localPosition = new Vector3(pos.x,pos.y, (pos.z < 0.0f ? pos.z - 0.01f : pos.z * -1.0f-0.01f));
            gameObject.SetActive(true);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string str)
            {
               
            }, "anim_1"));
            OnEnd();
        }
    }
}
