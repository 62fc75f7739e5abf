/*
 * Parents a buff under a fight object's tf_p at local (0, 0, -0.01), plays anim_1 and anim_2 in
 * LOOPLAST mode, and calls OnEnd without waiting.
 */
using UnityEngine;

namespace FightModule
{
    public class Buff_13009 : FightEffect
    {
        SpinePlugin sp = null;
        public Buff_13009()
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
            // With pos fixed at zero, the object's stage position has no effect on placement.
            transform.localPosition = new Vector3(pos.x,pos.y, (pos.z < 0.0f ? pos.z - 0.01f : pos.z * -1.0f-0.01f));
            gameObject.SetActive(true);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate (string str)
            {
               
            }, "anim_1","anim_2"));
            OnEnd();
        }
    }
}
