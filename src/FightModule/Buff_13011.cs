/*
 * Loops anim_1 as a buff under a fight object's tf_p, lifted by the object's Spine height divided
 * by 200, and calls OnEnd immediately.
 */
using UnityEngine;

namespace FightModule
{
    public class Buff_13011 : FightEffect
    {
        SpinePlugin sp = null;
        public Buff_13011()
        { }

        public override void Play(FIGHT_OBJECT obj, StagePos target) 
        {
            if (obj == null)
            {
                    // Without an object, nothing is placed and the effect just ends.
                    OnEnd();
            return;
            }
            sp = this.gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);
            transform.SetParent(obj.tf_p.transform);
            Vector3 pos = obj.pos.ToVector3();
            // A height of 300 gives y 1.5; z is -|pos.z| - 0.01.
            transform.localPosition = new Vector3(0,obj.sp.GetHight() / 200.0f, (pos.z < 0.0f ? pos.z - 0.01f : pos.z * -1.0f-0.01f));
            gameObject.SetActive(true);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string str)
            {
               
            }, "anim_1"));
            OnEnd();
        }
    }
}
