/*
 * Plays a one-shot Spine animation at the target position, turned 180 degrees on Y when the target
 * is in the Blue camp. The effect is lifted by the effect's own Spine height divided by 200. One
 * hit is reported per attack event as OnHurt(1, 1). At the end, OnEnd runs and the GameObject is
 * destroyed.
 */
using UnityEngine;
namespace FightModule
{
    public class Eff_11511 : FightEffect
    {
        SpinePlugin sp;

        public Eff_11511()
        {
        }
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT o = obj;
            if (o == null) { OnEnd(); return; }

            sp = gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            Vector3 v = target.ToVector3();
            if (target.camp == FightObjCamp.Blue)
            {
                transform.localEulerAngles = new Vector3(0, 180, 0); ;
            }
            // The lift uses this effect's own SpinePlugin, not the caster's: a height of 200 gives
            // 1 unit. A z of 4 becomes -4.01.
            v = new Vector3(v.x, v.y + sp.GetHight() / 200, v.z < 0 ? v.z - 0.01f : v.z * -1f - 0.01f);
            transform.position = v;
            gameObject.SetActive(true);

            sp.onAttackEvent = delegate ()
            {
                // OnHurt and OnEnd are invoked without a null check, so both must be assigned
                // before the events fire.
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
