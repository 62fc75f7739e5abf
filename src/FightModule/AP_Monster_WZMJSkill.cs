/*
 * Plays a monster attack with no effect at all. The attack2 animation's attack event applies a
 * single hit, and the attack2 report through the play callback ends the skill.
 */
using UnityEngine;
using Common;

namespace FightModule
{
    public class AP_Monster_WZMJSkill : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            gfo.sp.onAttackEvent = delegate()
            {
                OnHurt(1, 1);
            };

            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate(string str)
            {
                if (str == "attack2")
                {
                    OnEnd();
                }
            }, new string[] { "attack2", "idle" }));
        }
    }
}
