/*
 * Base for miss parts. Play runs between two stage positions, and the part signals completion only
 * through OnEnd, with no hurt callback.
 */
using UnityEngine;

namespace FightModule
{
    public abstract class AnimPart_Miss : AnimPart
    {
        public OnEndEvent OnEnd;
        public abstract void Play(StagePos obj, StagePos target);
        protected AnimPart_Miss() : base() { }
        protected override AnimPartType GetAnimPartType() { return AnimPartType.Miss; }
    }
}
