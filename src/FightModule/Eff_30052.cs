/*
 * Plays a single-hit area effect over the camp opposite the attacker at sort order 10, with its
 * height fixed rather than taken from the area position. The attack event calls OnHurt(1, 1), and
 * the end of anim_1 calls OnEnd and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FightModule
{
    public class Eff_30052 : FightEffect
    {
        private SpinePlugin sp;
        public Eff_30052() : base()
        {

        }

        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            sp = (SpinePlugin)this.gameObject.GetComponent<SpinePlugin>();
            sp.SetSortOrder(10);

            Vector3 targetV3 = Vector3.zero; ;
            // Blue takes the red area position and Red the blue one; any other camp leaves
            // Vector3.zero, so x starts at 0.
            if (obj.pos.camp == FightObjCamp.Blue)
            {
                targetV3 = StagePos.v3_posAOE_red;
            }
            else if (obj.pos.camp == FightObjCamp.Red)
            {
                targetV3 = StagePos.v3_posAOE_blue;
            }

            // Only x comes from the area position; y is always -1.5, and z becomes -|z| - 0.01.
            targetV3 = new Vector3(targetV3.x, -1.5f, targetV3.z < 0 ? targetV3.z - 0.01f : (targetV3.z * -1) - 0.01f);
            transform.position = targetV3;

            this.gameObject.SetActive(true);

            sp.onAttackEvent = delegate () {
                OnHurt(1, 1);
            };

            //播放特效
            PlayEffect.Play(EFFECT_TYPE.sd_skill2);

            // PlayEffect.Play(EFFECT_TYPE.sd_skill2) has already been called by this point, before
            // the Spine animation starts, so it does not wait for any attack event.
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str) {
                OnEnd();
                GameObject.Destroy(this.gameObject);
            }, "anim_1"));
        }
    }
}
