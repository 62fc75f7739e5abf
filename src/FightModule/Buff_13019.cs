/*
 * Plays anim_1 and anim_2 in LOOPLAST mode as a buff under a fight object's tf_p at local x and y
 * 0, then calls OnEnd without waiting for either clip.
 */
using UnityEngine;

namespace FightModule
{
    public class Buff_13019 : FightEffect
    {
        SpinePlugin sp = null;
        public Buff_13019()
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
            // pos.z 1.2 gives a local z of -1.21.
            transform.localPosition = new Vector3(0,0, (pos.z < 0.0f ? pos.z - 0.01f : pos.z * -1.0f-0.01f));
            gameObject.SetActive(true);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate (string str)
            {
               
            }, "anim_1","anim_2"));
            OnEnd();
        }
    }
}
