/*
 * Loops Spine clip anim_1 as a buff on a fight object. The effect is turned for the Red camp,
 * parented under tf_p, and OnEnd is reported at once.
 */
using UnityEngine;

namespace FightModule
{
    public class Buff_10004 : FightEffect
    {
        SpinePlugin sp = null;
        public Buff_10004()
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
           if(obj.pos.camp==FightObjCamp.Red)
            {
                transform.localEulerAngles = new Vector3(0, 180, 0);
            }
            transform.SetParent(obj.tf_p.transform);
            Vector3 pos = obj.pos.ToVector3();
            // Z ends up at -0.01 or lower: pos.z 2 gives -2.01 and pos.z -3 gives -3.01.
            transform.localPosition = new Vector3(0,0, (pos.z < 0.0f ? pos.z - 0.01f : pos.z * -1.0f-0.01f));
            gameObject.SetActive(true);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string str)
            {
               
            }, "anim_1"));
            // This is called straight after play, so the caller is not held up by the looping
            // clip.
            OnEnd();
        }
    }
}
