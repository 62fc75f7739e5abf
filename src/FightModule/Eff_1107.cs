/*
 * Plays anim_1 once at a target stage position, turned when the target is Red, and calls OnHurt(1,
 * 1) on the clip's attack event. On the clip's callback it calls OnEnd and then destroys its own
 * object.
 */
using UnityEngine;

namespace FightModule
{
    public class Eff_1107 : FightEffect
    {
        SpinePlugin sp = null;
        public Eff_1107()
        { }

        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT owner = obj;
            // The fight object is only checked here; placement uses the target.
            if (owner == null)
            {
                OnEnd();
                return;
            }

            sp = this.gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            Vector3 pos = target.ToVector3();
            // z becomes -|z| - 0.01, so 2 gives -2.01.
            pos = new Vector3(pos.x, pos.y, (pos.z < 0.0f ? pos.z - 0.01f : pos.z * -1.0f - 0.01f));
            if (target.camp == FightObjCamp.Red)
            {
                transform.localEulerAngles = new Vector3(0, 180, 0);
            }
            transform.position = pos;
            gameObject.SetActive(true);
            sp.onAttackEvent = delegate ()
            {
                OnHurt(1, 1);
            };
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str)
            {
                OnEnd();
                GameObject.Destroy(gameObject);
            }, "anim_1"));
        }
    }
}
