/*
 * Plays a single-hit effect above the attacker's own position, raised by a value taken from the
 * attacker. The attack event calls OnHurt(1, 1), and the end callback calls OnEnd and destroys the
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FightModule
{
    public class Eff_20463 : FightEffect
    {
        private SpinePlugin sp;
        public Eff_20463() : base()
        {

        }

        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT srcFb = obj;
            // With no attacker, OnEnd fires at once and this object is never activated or
            // destroyed.
            if (srcFb == null)
            {
                OnEnd();
                return;
            }

            sp = (SpinePlugin)this.transform.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);

            Vector3 objV3 = obj.pos.ToVector3();
            // The y value rises by GetHight() / 100, so a result of 250 adds 2.5; z is folded to
            // -|z| - 0.01.
            transform.position = new Vector3(objV3.x, objV3.y + obj.sp.GetHight() / 100f, objV3.z < 0 ? objV3.z - 0.01f : (objV3.z * -1) - 0.01f);

            sp.onAttackEvent = delegate () {
                OnHurt(1, 1);
            };

            this.gameObject.SetActive(true);
            // Uses LOOPLAST rather than NONE, and the end callback is still the only place OnEnd
            // is called.
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate (string str) {
                OnEnd();
                GameObject.Destroy(this.gameObject);
            }, "anim_1"));
        }
    }
}
