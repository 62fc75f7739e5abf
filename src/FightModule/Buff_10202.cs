/*
 * Loops anim_1 as a buff under a fight object's tf_p and calls OnEnd right away. Its depth rule
 * differs for non-negative z.
 */
using UnityEngine;

namespace FightModule
{
    public class Buff_10202 : FightEffect
    {
        SpinePlugin sp = null;
        public Buff_10202()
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
            // Negative z moves 0.01 lower, but non-negative z is negated and then raised by 0.01:
            // pos.z 2 gives -1.99 and pos.z 0 gives 0.01.
            transform.localPosition = new Vector3(0,0, (pos.z < 0.0f ? pos.z - 0.01f : pos.z * -1.0f+0.01f));
            gameObject.SetActive(true);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string str)
            {
               
            }, "anim_1"));
            OnEnd();
        }
    }
}
