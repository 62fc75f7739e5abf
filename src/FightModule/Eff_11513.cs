/*
 * Plays a one-shot Spine animation at the target position, mirrored by a 180-degree Y rotation
 * when the target is in the Red camp. One hit is reported per attack event as OnHurt(1, 1). When
 * the animation finishes, OnEnd runs and the GameObject is destroyed.
 */
using UnityEngine;
namespace FightModule
{
    public class Eff_11513 : FightEffect
    {
        SpinePlugin sp;

        public Eff_11513()
        {
        }
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT o = obj;
            if (o == null) { OnEnd(); return; }

            sp = gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);
            // The rotation is set before the position, and the two are independent, so reordering
            // them changes nothing.
            if (target.camp == FightObjCamp.Red)
            {
                transform.localEulerAngles = new Vector3(0, 180, 0); ;
            }

            Vector3 v = target.ToVector3();
            // z is forced negative with a 0.01 margin, for example 0.5 becomes -0.51.
            v = new Vector3(v.x, v.y, v.z < 0 ? v.z - 0.01f : v.z * -1f - 0.01f);

            transform.position = v;
            gameObject.SetActive(true);

            sp.onAttackEvent = delegate ()
            {
                OnHurt(1, 1);
            };

            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str)
            {
                OnEnd();
                Destroy(gameObject);
            }, new string[] { "anim_1" }));
        }
    }
}
