/*
 * Runs anim_1 on this effect and anim_2 on a clone of its object, both in world space at a fight
 * object's stage position and 0.1 either side in z. OnEnd waits on anim_1's callback.
 */
using UnityEngine;

namespace FightModule
{
    public class Buff_13003 : FightEffect
    {
        SpinePlugin sp = null;
        public Buff_13003()
        { }

        public override void Play(FIGHT_OBJECT obj, StagePos target) 
        {
            if (obj == null)
            {
                    OnEnd();
            return;
            }
            sp = this.gameObject.GetComponent<SpinePlugin>();
            // The clone shares this object's parent and has its own SpinePlugin, so each can be
            // sorted and played separately.
            var lhandFire = GameObject.Instantiate(sp.gameObject);
            lhandFire.transform.SetParent(sp.transform.parent);
            var rhandFire = lhandFire.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);
            rhandFire.SetSortOrder(0);
            Vector3 pos = obj.pos.ToVector3();
            // World positions are used, so neither one's parent shifts it.
            sp.transform.position = new Vector3(pos.x, pos.y, pos.z - 0.1f);
            rhandFire.transform.position = new Vector3(pos.x, pos.y, pos.z + 0.1f);
            gameObject.SetActive(true);
            lhandFire.SetActive(true);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string str)
            {
                OnEnd();
            }, "anim_1"));
            rhandFire.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate (string str)
            {
               
            }, "anim_2"));
        }
    }
}
