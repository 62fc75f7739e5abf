/*
 * Plays anim_1 once as a buff under a fight object's tf_p at local (0, 1, -0.01). It destroys its
 * own object when the clip's callback fires, and OnEnd is never called.
 */
using UnityEngine;

namespace FightModule
{
    public class Buff_13014 : FightEffect
    {
        SpinePlugin sp = null;
        public Buff_13014()
        { }

        public override void Play(FIGHT_OBJECT obj, StagePos target) 
        {
            if (obj == null)
            {
                return;
            }
            sp = this.gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);
            transform.SetParent(obj.tf_p.transform);
            Vector3 pos = Vector3.zero;
            transform.localPosition = new Vector3(pos.x,1, (pos.z < 0.0f ? pos.z - 0.01f : pos.z * -1.0f-0.01f));
            gameObject.SetActive(true);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str)
            {
                // sp lives on this effect's own object, so this removes the effect itself.
                GameObject.Destroy(sp.gameObject);
            }, "anim_1"));
        }
    }
}
