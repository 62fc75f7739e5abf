/*
 * Plays a single-hit effect at the target's position, raised by a fraction of the attacker's
 * GetHight result. The attack event calls OnHurt(1, 1), and the end of anim_1 calls OnEnd and
 * destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FightModule
{
    public class Eff_20661 : FightEffect
    {
        private SpinePlugin sp;

        public Eff_20661() : base()
        {

        }

        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT srcFb = obj;
            // A null attacker ends the effect immediately through OnEnd, leaving the object
            // inactive and undestroyed.
            if (srcFb == null)
            {
                OnEnd();
                return;
            }

            sp = (SpinePlugin)this.transform.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            Vector3 objV3 = target.ToVector3();
            // The height is scaled by 1/500, so 250 raises y by 0.5, while z becomes -|z| - 0.01.
            objV3 = new Vector3(objV3.x, objV3.y + obj.sp.GetHight() / 500f, objV3.z < 0 ? objV3.z - 0.01f : (objV3.z * -1) - 0.01f);
            transform.position = objV3;

            sp.onAttackEvent = delegate () {
                OnHurt(1, 1);
            };

            this.gameObject.SetActive(true);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str) {
                OnEnd();
                GameObject.Destroy(this.gameObject);
            }, "anim_1"));
        }
    }
}
