/*
 * Loops anim_1 as a buff under a fight object's tf_p, offset toward negative x and up in
 * proportion to the object's Spine height, and calls OnEnd at once.
 */
using UnityEngine;

namespace FightModule
{
    public class Buff_12002 : FightEffect
    {
        SpinePlugin sp = null;
        public Buff_12002()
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
            Vector3 pos = obj.pos.ToVector3();
            // With a height of 260, x is -1.04 and y is 2.0; z is always -0.01 or lower.
            transform.localPosition = new Vector3(-(obj.sp.GetHight() / 250f),obj.sp.GetHight() / 130.0f, (pos.z < 0.0f ? pos.z - 0.01f : pos.z * -1.0f-0.01f));
            gameObject.SetActive(true);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string str)
            {
               
            }, "anim_1"));
            OnEnd();
        }
    }
}
