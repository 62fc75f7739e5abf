/*
 * Loops anim_1 on a fight object as a buff. It turns the effect 180° about Y for the Red camp,
 * parents it under tf_p and calls OnEnd without waiting for the loop.
 */
using UnityEngine;

namespace FightModule
{
    public class Buff_10005 : FightEffect
    {
        SpinePlugin sp = null;
        public Buff_10005()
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
            // Local position is set after parenting, so it is measured from tf_p.
            transform.SetParent(obj.tf_p.transform);
            Vector3 pos = obj.pos.ToVector3();
            // pos.z 0 gives -0.01 and pos.z -1.5 gives -1.51.
            transform.localPosition = new Vector3(0,0, (pos.z < 0.0f ? pos.z - 0.01f : pos.z * -1.0f-0.01f));
            gameObject.SetActive(true);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string str)
            {
               
            }, "anim_1"));
            OnEnd();
        }
    }
}
