/*
 * Plays anim_1 and anim_2 in LOOPLAST mode in world space at a target stage position and calls
 * OnEnd at once. It reads only the target for placement.
 */
using UnityEngine;

namespace FightModule
{
    public class Buff_13501 : FightEffect
    {
        SpinePlugin sp = null;
        public Buff_13501()
        { }

        public override void Play(FIGHT_OBJECT obj, StagePos target) 
        {
            sp = this.gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);
            Vector3 pos = target.ToVector3();
            // z becomes -|z| - 0.01, so -4 gives -4.01.
            pos = new Vector3(pos.x, pos.y, (pos.z < 0.0f ? pos.z - 0.01f : pos.z * -1.0f -0.01f));
            transform.position = pos;
            gameObject.SetActive(true);
            // Assigning replaces any attack-event handler already on this plugin with one that
            // does nothing.
            sp.onAttackEvent = delegate ()
            {
                
            };
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate (string str)
            {
                
            }, "anim_1","anim_2"));
            OnEnd();
        }
    }
}
