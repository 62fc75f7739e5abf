using UnityEngine;
using Common;

namespace FightModule
{
    /// <summary>
    /// Plays a motion-only attack with no effect: one hit at the attack event, then the end.
    /// </summary>
    public class AP_Monster_WZQYSkill : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            gfo.sp.onAttackEvent = delegate()
            {
                OnHurt(1, 1);
            };

            // The callback ignores which clip finished. OnEnd runs only on the first clip
            // completion the player reports.
            bool ended = false;
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate(string str)
            {
                if (ended)
                    return;
                ended = true;
                OnEnd();
            }, new string[] { "attack2", "idle" }));
        }
    }
}
