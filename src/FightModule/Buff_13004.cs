/*
 * Parents a looping anim_1 buff under a fight object's tf_p at a fixed local (0, 0, -0.01) and
 * calls OnEnd right away.
 */
using UnityEngine;

namespace FightModule
{
    public class Buff_13004 : FightEffect
    {
        SpinePlugin sp = null;
        public Buff_13004()
        { }

        public override void Play(FIGHT_OBJECT obj, StagePos target) 
        {
            if (obj == null)
            {
                    // A null object skips setup and only ends the effect.
                    OnEnd();
            return;
            }
            sp = this.gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);
            transform.SetParent(obj.tf_p.transform);
            Vector3 pos = Vector3.zero;
            // pos is zero here, so the z rule always yields -0.01.
            transform.localPosition = new Vector3(pos.x,pos.y, (pos.z < 0.0f ? pos.z - 0.01f : pos.z * -1.0f-0.01f));
            gameObject.SetActive(true);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string str)
            {
               
            }, "anim_1"));
            OnEnd();
        }
    }
}
