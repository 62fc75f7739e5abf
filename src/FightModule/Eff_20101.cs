/*
 * Plays "anim_1" once at the target and reports one hit on the attack event. It calls
 * PlayEffect.Play with FIGHT_TYFS each time the skeleton raises its sound event, and a null acting
 * unit calls OnEnd without playing.
 */
using System;
using UnityEngine;
namespace FightModule
{
    public class Eff_20101 : FightEffect
    {
        SpinePlugin sp;
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            FIGHT_OBJECT gfo = obj;
            if (gfo == null)
            {
                OnEnd();
                return;
            }
            sp = transform.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);
            Vector3 v3 = target.ToVector3();
            // A z of -2 becomes -2.01.
            v3 = new Vector3(v3.x, v3.y, v3.z < 0 ? v3.z - 0.01f : v3.z * -1f - 0.01f);
            this.transform.position = v3;
            sp.onAttackEvent = () =>
            {
                OnHurt(1, 1);
            };

            gameObject.SetActive(true);
            // Unlike the hit handler, this one has no counter, so every sound event repeats the
            // call.
            sp.onSoundEvent = () =>
            {
                PlayEffect.Play(EFFECT_TYPE.FIGHT_TYFS);
            };
            sp.play(new SPINE_PLUGIN_ANIM_INFO(
                SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                (string str) =>
                {
                    OnEnd();
                    UnityEngine.Object.Destroy(gameObject);
                },
                new string[] {"anim_1"}));
        }
    }
}
