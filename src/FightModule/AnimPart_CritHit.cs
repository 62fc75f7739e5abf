/*
 * Derives from the Hurt part and keeps its Play and callbacks, but reports its type as CritHit.
 */
using UnityEngine;

namespace FightModule
{
    public abstract class AnimPart_CritHit : AnimPart_Hurt
    {
        protected AnimPart_CritHit() : base() { }
        protected override AnimPartType GetAnimPartType() { return AnimPartType.CritHit; }
    }
}
