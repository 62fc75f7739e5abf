/*
 * Loops anim_1 as a buff on a fight object's tf_p at a local depth of -|pos.z| - 0.01 and calls
 * OnEnd immediately after play.
 */
using UnityEngine;

namespace FightModule
{
    public class Buff_12036 : FightEffect
    {
        SpinePlugin sp = null;
        public Buff_12036()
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
            // Only the z of the object's stage position is used; x and y stay 0 relative to tf_p.
            Vector3 pos = obj.pos.ToVector3();
            transform.localPosition = new Vector3(0,0, (pos.z < 0.0f ? pos.z - 0.01f : pos.z * -1.0f-0.01f));
            gameObject.SetActive(true);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string str)
            {
               
            }, "anim_1"));
            OnEnd();
        }
    }
}
