/*
 * Base for move parts. Play takes an AnimPartInterface, a fighter, a target position and a skill
 * id, and the class also carries its own public sklId field and an OnEnd callback.
 */
using UnityEngine;

namespace FightModule
{
    public abstract class AnimPart_Move : AnimPart
    {
        public OnEndEvent OnEnd;
        public uint sklId;
        public abstract void Play(AnimPartInterface api, FIGHT_OBJECT gfo, StagePos target, uint sklId);
        protected AnimPart_Move() : base() { }
        protected override AnimPartType GetAnimPartType() { return AnimPartType.Move; }
    }
}
